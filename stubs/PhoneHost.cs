/*
 * Stand-in for the phone (the host's part of Windows Phone), which no machine here has. It makes
 * the App, navigates the frame the App made to the NavigationPage of the app's
 * Properties/WMAppManifest.xml and raises Launching. Then each line is a touch or a key:
 *   tap NAME   taps the page's element of that x:Name (Click for a button, MouseLeftButtonDown
 *              otherwise); a collapsed element can't be tapped
 *   tap X Y    touches the screen at that point (a Tap gesture for TouchPanel when Tap is enabled)
 *   back       the Back key: back to the previous page, or on the first page OnNavigatedFrom,
 *              Closing and exit
 * Running GameTimers tick between lines, and once after each line; then the screen is printed:
 * the page's visible named elements with their text, content or image source, or, while the
 * graphics device is in sharing mode, the last XNA frame. An exception from the app's code goes to
 * Application.UnhandledException and, left unhandled, closes the app.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Phone
{
    public sealed class PhoneHost
    {
        static PhoneHost current;
        readonly TextWriter output;

        /// <summary>Starts the app of type appType and prints its first screen to output.</summary>
        public PhoneHost(Type appType, TextWriter output)
        {
            current = this;
            this.output = output;
            GameTimer.Running.Clear();
            TouchPanel.Gestures.Clear();
            SharedGraphicsDeviceManager.Current = null;
            PhoneApplicationFrame.Created = null;
            Guard(() =>
            {
                Activator.CreateInstance(appType);
                XDocument manifest;
                using (var stream = appType.Assembly.GetManifestResourceStream("WMAppManifest.xml"))
                    manifest = XDocument.Load(stream);
                string start = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
                PhoneApplicationFrame.Created.Navigate(new Uri("/" + start, UriKind.Relative));
                foreach (PhoneApplicationService service in Services)
                    service.OnLaunching();
            });
            Refresh();
        }

        public bool Closed { get; private set; }

        static PhoneApplicationService[] Services
        {
            get { return Application.Current.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().ToArray(); }
        }

        /// <summary>The phone with standard input and output: lines are read until Back closes the app.</summary>
        public static void Run(Type appType)
        {
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                    lines.Add(read);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            var phone = new PhoneHost(appType, Console.Out);
            while (!phone.Closed && !lines.IsCompleted)
            {
                string line;
                if (lines.TryTake(out line, 10))
                    phone.Line(line);
                else
                    phone.Tick(false);
            }
        }

        internal static void Print(string text)
        {
            current.output.WriteLine(text);
        }

        /// <summary>Acts on one line, ticks the running timers once and prints the screen.</summary>
        public void Line(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float x = 0, y = 0;
            if (words.Length == 2 && words[0] == "tap")
                Guard(() => Tap(words[1]));
            else if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
                Guard(() => Touch(x, y));
            else if (words.Length == 1 && words[0] == "back")
                Guard(Back);
            else
                output.WriteLine("lines: tap NAME | tap X Y | back");
            Refresh();
        }

        void Tap(string name)
        {
            var element = PhoneApplicationFrame.Created.Content.FindName(name) as UIElement;
            if (element == null)
                output.WriteLine("no element " + name);
            else if (element.IsShown)
                element.Tap();
        }

        static void Touch(float x, float y)
        {
            if ((TouchPanel.EnabledGestures & GestureType.Tap) != 0)
                TouchPanel.Gestures.Enqueue(new GestureSample(GestureType.Tap, new Vector2(x, y)));
        }

        void Back()
        {
            PhoneApplicationFrame frame = PhoneApplicationFrame.Created;
            if (frame.CanGoBack)
            {
                frame.GoBack();
                return;
            }
            frame.Content.OnNavigatedFrom(new NavigationEventArgs());
            foreach (PhoneApplicationService service in Services)
                service.OnClosing();
            PrintScreen();
            output.WriteLine("(app closed)");
            Closed = true;
        }

        void Tick(bool all)
        {
            foreach (GameTimer timer in GameTimer.Running.ToArray())
                if (!Closed && (all || timer.Due))
                    Guard(timer.Tick);
        }

        void Refresh()
        {
            Tick(true);
            if (!Closed)
                PrintScreen();
        }

        void PrintScreen()
        {
            var frame = Application.Current.RootVisual as PhoneApplicationFrame;
            PhoneApplicationPage page = frame == null ? null : frame.Content;
            output.WriteLine("[" + (page == null ? "" : page.GetType().Name) + "]");
            SharedGraphicsDeviceManager xna = SharedGraphicsDeviceManager.Current;
            if (xna != null && xna.GraphicsDevice.SharingMode && xna.GraphicsDevice.Frame != null)
            {
                foreach (string draw in xna.GraphicsDevice.Frame)
                    output.WriteLine(draw);
            }
            else if (page != null)
            {
                foreach (var named in page.Names)
                {
                    var element = named.Value as UIElement;
                    if (element != null && element.IsShown && element.Shown != null)
                        output.WriteLine(named.Key + ": " + element.Shown);
                }
            }
            output.WriteLine();
        }

        void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                var e = new ApplicationUnhandledExceptionEventArgs();
                Application.Current.OnUnhandledException(e);
                if (!e.Handled)
                {
                    output.WriteLine("unhandled exception: " + ex.GetType().Name + ": " + ex.Message);
                    Closed = true;
                }
            }
        }
    }
}
