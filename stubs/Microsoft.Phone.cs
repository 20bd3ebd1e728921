/*
 * Stand-in for the Windows Phone shell (Microsoft.Phone.Controls and Microsoft.Phone.Shell), which
 * no machine here has; only the members the apps call or their XAML sets. The frame finds a page by
 * the x:Class of its embedded .xaml, keeps the pages it leaves for Back, and raises Navigated, or
 * NavigationFailed for a page the app does not hold.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Created = this;
        }

        /// <summary>The frame the app made last; the phone navigates it to the start page.</summary>
        internal static PhoneApplicationFrame Created { get; set; }

        internal PhoneApplicationPage Content { get; private set; }

        internal bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            Assembly app = Application.Current.GetType().Assembly;
            string page;
            using (var xaml = app.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
                page = xaml == null ? null : Application.ClassOf(xaml);
            if (page == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            var next = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(page, true));
            if (Content != null)
                backStack.Push(Content);
            Show(next);
            return true;
        }

        internal void GoBack()
        {
            Show(backStack.Pop());
        }

        void Show(PhoneApplicationPage page)
        {
            PhoneApplicationPage left = Content;
            page.NavigationService = new NavigationService(this);
            Content = page;
            if (left != null)
                left.OnNavigatedFrom(new NavigationEventArgs());
            page.OnNavigatedTo(new NavigationEventArgs());
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
