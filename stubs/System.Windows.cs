/*
 * Stand-in for Silverlight for Windows Phone (System.Windows and its namespaces), which no machine
 * here has. It holds only the members the apps call or their XAML sets. Application.LoadComponent
 * reads a page's embedded XAML: elements are made from these types, string attributes set
 * properties, event attributes hook the component's methods by name and x:Name registers the
 * element for FindName. Layout, styles, attached properties and {StaticResource ...} are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Phone;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
            Host = new Interop.SilverlightHost();
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public Interop.SilverlightHost Host { get; private set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null)
                UnhandledException(this, e);
        }

        /// <summary>
        /// Loads the XAML embedded in the assembly that resourceLocator names
        /// ("/Assembly;component/Page.xaml") into component, the XAML's root element.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (var xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
                Fill(component, XDocument.Load(xaml).Root, component, null);
        }

        internal static string ClassOf(System.IO.Stream xaml)
        {
            return (string)XDocument.Load(xaml).Root.Attribute(Xaml + "Class");
        }

        static void Fill(object target, XElement element, object component, UIElement parent)
        {
            var ui = target as UIElement;
            if (ui != null)
                ui.Parent = parent;
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.Name == Xaml + "Name" && component is FrameworkElement)
                    ((FrameworkElement)component).Names[attribute.Value] = target;
                if (attribute.Name.Namespace != XNamespace.None || attribute.Value.StartsWith("{"))
                    continue;
                EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                // Only events and properties that take a string are set. Visibility="Collapsed" in
                // XAML therefore leaves the element visible here, unlike Silverlight, which
                // converts the text to the property's type.
                if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else if (property != null && property.CanWrite && property.PropertyType.IsAssignableFrom(typeof(string)))
                    property.SetValue(target, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    Fill(Activator.CreateInstance(TypeOf(child.Name)), child, component, ui);
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1));
                var list = property == null ? null : property.GetValue(target) as IList;
                if (list == null)
                    continue;
                foreach (XElement item in child.Elements())
                {
                    object created = Activator.CreateInstance(TypeOf(item.Name));
                    Fill(created, item, component, null);
                    list.Add(created);
                }
            }
        }

        static Type TypeOf(XName name)
        {
            string space = name.NamespaceName;
            string[] namespaces = space.StartsWith("clr-namespace:")
                ? new[] { space.Substring("clr-namespace:".Length).Split(';')[0] }
                : new[] { "System.Windows.Controls", "System.Windows" };
            foreach (string candidate in namespaces)
            {
                Type type = typeof(Application).Assembly.GetType(candidate + "." + name.LocalName);
                if (type != null)
                    return type;
            }
            throw new InvalidOperationException("The XAML element " + name + " has no type.");
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;

        internal UIElement Parent { get; set; }

        /// <summary>What the phone prints of a visible named element; null prints nothing.</summary>
        internal virtual string Shown
        {
            get { return null; }
        }

        internal bool IsShown
        {
            get { return Visibility == Visibility.Visible && (Parent == null || Parent.IsShown); }
        }

        /// <summary>
        /// Raises MouseLeftButtonDown on this element alone. In Silverlight the event bubbles up
        /// through the parent elements.
        /// </summary>
        internal virtual void Tap()
        {
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this, new MouseButtonEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly OrderedDictionary<string, object> Names = new OrderedDictionary<string, object>();

        public object FindName(string name)
        {
            object found;
            return Names.TryGetValue(name, out found) ? found : null;
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Silverlight shows a modal dialog that blocks until it is dismissed. Here the text is
        /// only printed as a "MessageBox: " line, and the call returns at once.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            PhoneHost.Print("MessageBox: " + messageBoxText);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        /// <summary>
        /// Only stored here, so setting it draws no frame rate counter, unlike the phone.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override string Shown
        {
            get { return Content == null ? null : Content.ToString(); }
        }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal override void Tap()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; }

        internal override string Shown
        {
            get { return Text; }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        internal override string Shown
        {
            get { return Text; }
        }
    }

    public class Image : FrameworkElement
    {
        /// <summary>
        /// A plain string here, where Silverlight's Image.Source is an ImageSource. The XAML's
        /// attribute text is kept and printed as it is.
        /// </summary>
        public string Source { get; set; }

        internal override string Shown
        {
            get { return Source; }
        }
    }

    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }
}

// The pages import these namespaces without using a type from them.
namespace System.Windows.Media
{
    internal static class NamespaceOnly
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class NamespaceOnly
    {
    }
}

namespace System.Windows.Ink
{
    internal static class NamespaceOnly
    {
    }
}
