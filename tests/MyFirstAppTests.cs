/*
 * Drives MyFirstApp through Phone, which takes host lines such as "tap NAME" and "back" and keeps
 * the screen printed last, and checks those screens as exact or partial text. Begun launches the
 * app and taps buttonBegin, after which a single image line is expected. ShownImages pulls the
 * names of the images on a screen, so a test can tap whichever image is shown.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class MyFirstAppTests
    {
        const string Header = "[MainPage]\nApplicationTitle: MY APPLICATION\nPageTitle: page name\n";

        /// <summary>
        /// Keeps the lines that start with "image" and cuts each at its first colon, so "image4:
        /// ApplicationIcon.png" gives "image4", in screen order.
        /// </summary>
        static string[] ShownImages(string screen)
        {
            return screen.Split('\n').Where(line => line.StartsWith("image")).Select(line => line.Split(':')[0]).ToArray();
        }

        static Phone Begun()
        {
            var phone = new Phone(typeof(MyFirstApp.App));
            phone.Send("tap buttonBegin");
            return phone;
        }

        [Fact]
        public void LaunchShowsMainPageWithScoreZeroAndNoImage()
        {
            var phone = new Phone(typeof(MyFirstApp.App));

            Assert.Equal(Header + "buttonBegin: 开始\ntextBox_Score: 分数：0\nbutton1: Page1\nhyperlinkButton1: HyperlinkButton\n\n", phone.Screen);
        }

        [Fact]
        public void BeginShowsTheMessageAndOneImage()
        {
            string screen = Begun().Screen;

            Assert.StartsWith("MessageBox: Let's Begin!!!有木有!!!\n" + Header + "buttonBegin: 结束\ntextBox_Score: 分数：0\n", screen);
            Assert.Single(ShownImages(screen));
            Assert.EndsWith(": ApplicationIcon.png\n\n", screen);
        }

        [Fact]
        public void TappingTheShownImageScoresAndTappingAHiddenOneDoesNothing()
        {
            var phone = Begun();

            for (int score = 1; score <= 3; score++)
            {
                phone.Send("tap " + ShownImages(phone.Screen)[0]);
                Assert.Contains("textBox_Score: 分数：" + score + "\n", phone.Screen);
                Assert.Single(ShownImages(phone.Screen));
            }
            string before = phone.Screen;
            // The first of image1 to image9 that is not the shown one. Tapping it must print the
            // same screen again, since a collapsed element takes no tap.
            string hidden = Enumerable.Range(1, 9).Select(i => "image" + i).First(name => name != ShownImages(before)[0]);
            Assert.Equal(before, phone.Send("tap " + hidden));
        }

        [Fact]
        public void EndShowsTheMessageHidesTheImagesAndKeepsTheScore()
        {
            var phone = Begun();
            phone.Send("tap " + ShownImages(phone.Screen)[0]);

            string screen = phone.Send("tap buttonBegin");

            Assert.Equal("MessageBox: The End!!!Nooooooo!!!!\n" + Header + "buttonBegin: 开始\ntextBox_Score: 分数：1\nbutton1: Page1\nhyperlinkButton1: HyperlinkButton\n\n", screen);
        }

        [Fact]
        public void Page1AndBackReturnsToMainPageAsItWasLeft()
        {
            var phone = Begun();
            string left = phone.Send("tap " + ShownImages(phone.Screen)[0]);

            Assert.Equal("[Page1]\nApplicationTitle: MY APPLICATION\nPageTitle: page name\n\n", phone.Send("tap button1"));
            // Back must restore MainPage as it was left, with its score and its shown image, and
            // must not close the app.
            Assert.Equal(left, phone.Send("back"));
            Assert.False(phone.Closed);
        }
    }
}
