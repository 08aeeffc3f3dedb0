// Stand-in for the Windows Phone 7 platform: the controls of Silverlight, the phone and its toolkit
// that the two apps' XAML and code use, headless. A control holds its state and raises its events;
// nothing is drawn, and layout or theme attributes are passed over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class ScrollViewer : ContentControl { }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class PasswordBox : Control
    {
        public string Password { get; set; } = "";
    }

    public class SelectionChangedEventArgs : RoutedEventArgs { }

    public class ItemsControl : Control
    {
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }

    public class Selector : ItemsControl
    {
        private int selectedIndex = -1;

        public Selector()
        {
            // Emptied items leave nothing selected; a Pivot or ListPicker selects its first item once it holds one.
            Items.CollectionChanged += delegate
            {
                if (Items.Count == 0)
                    SelectedIndex = -1;
                else if (selectedIndex < 0 && SelectsFirstItem)
                    SelectedIndex = 0;
            };
        }

        internal virtual bool SelectsFirstItem => false;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                    return;

                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem => selectedIndex >= 0 ? Items[selectedIndex] : null;
    }

    public class ListBox : Selector
    {
        /// <summary>
        /// Returns a new list holding at most the one selected item, unlike Silverlight's ListBox,
        /// whose SelectedItems is a live collection that can hold several.
        /// </summary>
        public IList SelectedItems => SelectedItem == null ? new List<object>() : new List<object> { SelectedItem };
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        protected virtual void OnBackKeyPress(CancelEventArgs e) { }

        internal void PressBack(CancelEventArgs e)
        {
            OnBackKeyPress(e);
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        public PhoneApplicationFrame()
        {
            PhoneHost.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Creates the page whose XAML the app embeds under source, as its x:Class names it, and shows it.
        internal bool Navigate(Uri source)
        {
            // The page is created and shown synchronously, with Navigated and then Loaded raised
            // before this returns, unlike the phone, which navigates asynchronously.
            Assembly app = Application.Current.GetType().Assembly;
            Stream xaml = app.GetManifestResourceStream(source.OriginalString.TrimStart('/'));

            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }

            string page = (string)XElement.Load(xaml).Attribute(XamlLoader.X + "Class");
            Content = Activator.CreateInstance(app.GetType(page));
            Navigated?.Invoke(this, new NavigationEventArgs());
            ((FrameworkElement)Content).RaiseLoaded();
            return true;
        }
    }

    public class Pivot : Selector
    {
        internal override bool SelectsFirstItem => true;
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ListPicker : Selector
    {
        internal override bool SelectsFirstItem => true;
    }

    public class ListPickerItem : ContentControl { }

    public class DateTimePickerBase : Control
    {
        public DateTime? Value { get; set; }
    }

    public class DatePicker : DateTimePickerBase { }

    public class TimePicker : DateTimePickerBase { }
}
