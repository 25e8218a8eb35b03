// Stand-in for the phone itself: starts the app, passes on the user's taps, typing and Back key,
// runs each event handler and navigation in turn, sends what escapes them to
// Application.UnhandledException, closes the app, and describes the screen. Used by the phone
// shell (stubs/PhoneShell) and the tests. See shared/DESIGN.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public static class Device
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static int running;

        // The app's frame, made known by the frame itself.
        public static PhoneApplicationFrame Frame { get; internal set; }

        public static bool IsClosed { get; private set; }

        // Creates the app, raises Launching and navigates its frame to its first page.
        public static void Start(Func<Application> createApp)
        {
            pending.Clear();
            IsClosed = false;
            Frame = null;
            PhoneApplicationService.Current = null;
            Run(() =>
            {
                createApp();
                PhoneApplicationService.Current?.RaiseLaunching();
                Frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
        }

        public static void Close()
        {
            if (IsClosed)
                return;
            IsClosed = true;
            pending.Clear();
            PhoneApplicationService.Current?.RaiseClosing();
        }

        // A Button is clicked, a RadioButton checked, a CheckBox toggled, a TextBox focused.
        public static void Tap(string name)
        {
            FrameworkElement element = OnScreen(name);
            if (element == null)
            {
                Console.WriteLine("NOT ON SCREEN: " + name);
                return;
            }
            Run(() =>
            {
                element.RaiseTap();
                if (element is Button button)
                    button.RaiseClick();
                else if (element is RadioButton radio)
                    radio.IsChecked = true;
                else if (element is CheckBox check)
                    check.IsChecked = check.IsChecked != true;
                else if (element is TextBox box)
                    box.Focus();
            });
        }

        // Focuses the TextBox and replaces its text.
        public static void Type(string name, string text)
        {
            if (!(OnScreen(name) is TextBox box))
            {
                Console.WriteLine("NOT ON SCREEN: " + name);
                return;
            }
            Run(() =>
            {
                box.Focus();
                box.Text = text;
            });
        }

        // The phone's Back key.
        public static void Back()
        {
            Run(() => Frame.GoBack());
        }

        // The current page: a "== PageClass ==" line, then each visible element in XAML order.
        public static string Screen()
        {
            var page = (FrameworkElement)Frame.Content;
            var screen = new StringBuilder("== " + page.GetType().Name + " ==\n");
            foreach (FrameworkElement e in Visible(page).Skip(1))
            {
                if (e is TextBlock block)
                    screen.Append(block.Text).Append('\n');
                else if (e is TextBox box)
                    screen.Append(e.Name + " = " + box.Text + "\n");
                else if (e is Button button)
                    screen.Append("[" + e.Name + "] " + button.Content + "\n");
                else if (e is RadioButton radio)
                    screen.Append((radio.IsChecked == true ? "(*) " : "( ) ") + e.Name + " " + radio.Content + "\n");
                else if (e is CheckBox check)
                    screen.Append((check.IsChecked == true ? "[x] " : "[ ] ") + e.Name + " " + check.Content + "\n");
                else if (e is PivotItem item)
                    screen.Append("-- " + item.Header + " --\n");
            }
            return screen.ToString();
        }

        private static FrameworkElement OnScreen(string name)
        {
            return Visible((FrameworkElement)Frame.Content).FirstOrDefault(e => e.Name == name);
        }

        private static IEnumerable<FrameworkElement> Visible(FrameworkElement element)
        {
            if (element.Visibility == Visibility.Collapsed)
                yield break;
            yield return element;
            foreach (FrameworkElement child in element.LogicalChildren)
            {
                foreach (FrameworkElement e in Visible(child))
                    yield return e;
            }
        }

        // Runs what the user or the host set off; what is asked for while it runs is queued and
        // run when it ends. What escapes goes to Application.UnhandledException.
        internal static void Run(Action action)
        {
            if (running > 0)
            {
                action();
                return;
            }
            pending.Enqueue(action);
            while (pending.Count > 0 && !IsClosed)
            {
                Action next = pending.Dequeue();
                running++;
                try
                {
                    next();
                }
                catch (Exception ex)
                {
                    Unhandled(ex);
                }
                finally
                {
                    running--;
                }
            }
        }

        internal static void Queue(Action action)
        {
            if (running > 0)
                pending.Enqueue(action);
            else
                Run(action);
        }

        // Unless a handler sets Handled, the app is closed.
        private static void Unhandled(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            Application.Current?.RaiseUnhandledException(args);
            if (!args.Handled)
                Close();
        }
    }
}
