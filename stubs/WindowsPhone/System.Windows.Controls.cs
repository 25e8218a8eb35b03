// Stand-in for the phone's Silverlight controls (System.Windows.Controls): only what the app and
// its XAML use, so that its own code runs on .NET. See shared/DESIGN.md.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        // GotFocus bubbles up from the focused control to the page.
        public bool Focus()
        {
            var e = new RoutedEventArgs();
            for (FrameworkElement element = this; element != null; element = element.Parent)
                element.RaiseGotFocus(e);
            // Always true here, even for a hidden control; the Silverlight Focus returns false
            // when focus could not be set.
            return true;
        }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement element)
                    element.Parent = this;
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return content is FrameworkElement element ? new[] { element } : Enumerable.Empty<FrameworkElement>(); }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        // Checking a radio button unchecks the others of its group on the page.
        protected override void OnChecked()
        {
            foreach (RadioButton other in ScopeRoot.Descendants().OfType<RadioButton>())
            {
                // Buttons with no GroupName all match across the page here, while Silverlight
                // groups such buttons by their parent panel.
                if (other != this && other.GroupName == GroupName)
                    other.IsChecked = false;
            }
            base.OnChecked();
        }
    }

    public class CheckBox : ToggleButton
    {
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        private string text = string.Empty;

        public string Text
        {
            get { return text; }
            set
            {
                if (value == text)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        public event TextChangedEventHandler TextChanged;

        // A console shows no selection: typing into the box replaces its whole text anyway.
        public void SelectAll()
        {
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item is FrameworkElement element)
                element.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Children.OfType<FrameworkElement>(); }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        private bool? isChecked = false;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked)
                    return;
                isChecked = value;
                // Only a change to true raises an event here; the Silverlight ToggleButton also
                // raises Unchecked and Indeterminate.
                if (value == true)
                    OnChecked();
            }
        }

        public event RoutedEventHandler Checked;

        protected virtual void OnChecked()
        {
            Checked?.Invoke(this, new RoutedEventArgs());
        }
    }
}
