// Stand-in for the phone's Silverlight runtime (System.Windows): only what the app calls, so that
// its own code runs on .NET. See shared/DESIGN.md.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public Application()
        {
            Current = this;
        }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        /// <summary>
        /// Setting this shows nothing here, because the screen is read from Device.Frame; on the
        /// phone, RootVisual is what the screen shows.
        /// </summary>
        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; }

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

        public event RoutedEventHandler GotFocus;

        public event EventHandler<GestureEventArgs> Tap;

        internal void RaiseGotFocus(RoutedEventArgs e)
        {
            GotFocus?.Invoke(this, e);
        }

        internal void RaiseTap()
        {
            Tap?.Invoke(this, new GestureEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        // The names registered by x:Name when this element is the root of a XAML file.
        internal Dictionary<string, object> names;

        public string Name { get; set; }

        public FrameworkElement Parent { get; internal set; }

        public Cursor Cursor { get; set; }

        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        // The element whose XAML file this element came from (the page), else the top element.
        internal FrameworkElement ScopeRoot
        {
            get
            {
                FrameworkElement e = this;
                while (e.names == null && e.Parent != null)
                    e = e.Parent;
                return e;
            }
        }

        public object FindName(string name)
        {
            object found = null;
            ScopeRoot.names?.TryGetValue(name, out found);
            return found;
        }

        // The elements directly inside this one, in XAML order.
        internal virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { yield break; }
        }

        internal IEnumerable<FrameworkElement> Descendants()
        {
            foreach (FrameworkElement child in LogicalChildren)
            {
                yield return child;
                foreach (FrameworkElement e in child.Descendants())
                    yield return e;
            }
        }
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        // The device prints the message; the user's only answer is OK.
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine("MESSAGE: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// Only stored: no frame rate counter is drawn, as the phone would when this is true.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
