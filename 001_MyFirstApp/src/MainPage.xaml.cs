/*
 * Runs the tap game on the main page. buttonBegin_Click flips IsBegin to start or end a round.
 * ShowPic_onTime picks one of the nine grid images at random, and ShowPic makes it visible and
 * refreshes the score text. Each image's tap handler passes its image to HiddenPic, which
 * collapses it, adds a point and calls ShowPic_onTime again, so one new picture appears per tap.
 * IsBegin and MarkScore are the only state the methods share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MyFirstApp
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        bool IsBegin = false;
        /// <summary>
        /// Tap count for the current round; it is set to 0 only when a round starts, so after a
        /// round ends the score box keeps the last value shown.
        /// </summary>
        int MarkScore = 0;
        public MainPage()
        {
            InitializeComponent();

            // Before any round this reads 分数：0, since MarkScore starts at 0.
            textBox_Score.Text = "分数：" + MarkScore;
            // All nine cells start collapsed, so none can be tapped until a round shows one.
            image9.Visibility = image8.Visibility = image7.Visibility = image6.Visibility = image5.Visibility = image4.Visibility = image3.Visibility = image2.Visibility = image1.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// IsBegin chooses the branch: when true the round ends, otherwise a new round starts with
        /// the score reset and one picture shown.
        /// </summary>
        private void buttonBegin_Click(object sender, RoutedEventArgs e)
        {
            if (IsBegin)
            {
                MessageBox.Show("The End!!!Nooooooo!!!!");
                buttonBegin.Content = "开始";
                IsBegin = false;
                // Collapsing every cell stops scoring, because HiddenPic is reached only through a
                // tap on a visible image.
                image9.Visibility = image8.Visibility = image7.Visibility = image6.Visibility = image5.Visibility = image4.Visibility = image3.Visibility = image2.Visibility = image1.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                MessageBox.Show("Let's Begin!!!有木有!!!");
                buttonBegin.Content = "结束";
                IsBegin = true;
                // The reset comes before ShowPic_onTime so that the score box shows 分数：0 at the
                // start of the round.
                MarkScore = 0;
                ShowPic_onTime();
            }

        }

        private void ShowPic_onTime()
        {
            Random rd = new Random();
            // Next(0, 9) returns 0 to 8, one case per image in row order; for example, 4 shows
            // image5, the centre cell. The pick may repeat the cell just hidden, which then
            // reappears at once.
            switch (rd.Next(0, 9))
            {
                case 0:
                    ShowPic(image1);
                    break;
                case 1:
                    ShowPic(image2);
                    break;
                case 2: ShowPic(image3);
                    break;
                case 3: ShowPic(image4);
                    break;
                case 4: ShowPic(image5);
                    break;
                case 5: ShowPic(image6);
                    break;
                case 6: ShowPic(image7);
                    break;
                case 7: ShowPic(image8);
                    break;
                case 8: ShowPic(image9);
                    break;
            }
        }

        private void ShowPic(Image imageName)
        {
            imageName.Visibility = System.Windows.Visibility.Visible;
            // The score is refreshed here rather than in HiddenPic, so it changes with each new
            // picture and already includes the point HiddenPic just added.
            textBox_Score.Text = "分数：" + MarkScore;
        }

        private void HiddenPic(Image imageName)
        {
            // Collapse comes before ShowPic_onTime so the tapped cell disappears unless the random
            // pick lands on it again; for example, with MarkScore at 3 a tap makes it 4 and the
            // box reads 分数：4.
            imageName.Visibility = System.Windows.Visibility.Collapsed;
            MarkScore++;
            ShowPic_onTime();
        }

        private void image1_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image1);
        }

        private void image2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image2);
        }

        private void image3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image3);
        }

        private void image4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image4);
        }

        private void image5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image5);
        }

        private void image6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image6);
        }

        private void image7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image7);
        }

        private void image8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image8);
        }

        private void image9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HiddenPic(image9);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Navigates by the relative path of Page1.xaml; if navigation fails,
            // RootFrame_NavigationFailed in App runs.
            NavigationService.Navigate(new Uri("/Page1.xaml", UriKind.Relative));
        }
    }
}
