// Stand-in for the phone's Microsoft.Phone runtime (pages, frame, pivot, application service, store
// task and licence): only what the app calls, so that its own code runs on .NET. See shared/DESIGN.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using WindowsPhone;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        // The pages navigated away from, kept as they were for GoBack.
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Device.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Navigation is asynchronous on the phone: it is done once the running handler ends.
        public bool Navigate(Uri source)
        {
            Device.Queue(() => Open(source));
            return true;
        }

        // Back on the first page closes the app.
        public void GoBack()
        {
            Device.Queue(() =>
            {
                if (backStack.Count == 0)
                    Device.Close();
                else
                    Show(backStack.Pop());
            });
        }

        private void Open(Uri source)
        {
            string[] parts = source.OriginalString.Split('?', 2);
            Assembly app = Application.Current.GetType().Assembly;
            XElement xaml = XamlLoader.Open(app, parts[0].TrimStart('/'));
            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return;
            }

            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)xaml.Attribute(XamlLoader.X + "Class"), true));
            string query = parts.Length > 1 ? parts[1] : string.Empty;
            foreach (string piece in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = piece.Split('=', 2);
                page.NavigationContext.QueryString[Uri.UnescapeDataString(pair[0])] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : string.Empty;
            }
            page.NavigationService = new NavigationService(this);

            if (Content is PhoneApplicationPage previous)
                backStack.Push(previous);
            Show(page);
        }

        private void Show(PhoneApplicationPage page)
        {
            page.NavigatedTo(new NavigationEventArgs());
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs());
            page.RaiseLoaded();
        }
    }

    public class Pivot : Control
    {
        public Pivot()
        {
            Items = new UIElementCollection(this);
        }

        public UIElementCollection Items { get; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Items.OfType<FrameworkElement>(); }
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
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

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; internal set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

#pragma warning disable CS0067 // The stand-in device never sends the app to the background.
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        internal void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    // Stand-in for the store: it only says that the store's page would open. Nothing is bought.
    public class MarketplaceDetailTask
    {
        public void Show()
        {
            Console.WriteLine("MARKETPLACE: the store's details page of this app would open");
        }
    }
}

namespace Microsoft.Phone.Marketplace
{
    // Stand-in for the store's licence: it answers trial, as for an app that was not bought.
    public sealed class LicenseInformation
    {
        // Only a test's own call may set this (the tests' assembly alone sees it).
        internal static bool Trial { get; set; } = true;

        public bool IsTrial()
        {
            return Trial;
        }
    }
}
