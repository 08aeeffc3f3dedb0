// Stand-in for the Windows Phone 7 platform (Silverlight for Windows Phone): the System.Windows
// types that the two apps use, headless. Nothing is drawn; an element holds its state and raises
// its events.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public class RoutedEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        // The elements that LoadComponent created with an x:Name, when this is the root of a XAML file.
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }

        public event EventHandler<RoutedEventArgs> Loaded;

        public object FindName(string name)
        {
            object element;
            Names.TryGetValue(name, out element);
            return element;
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Reads the XAML embedded under resourceLocator ("/Assembly;component/Page.xaml") into component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }
    }

    public static class MessageBox
    {
        // Prints the caption and message; OKCancel takes the user's answer, ok or cancel, from the next input line.
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            if (button == MessageBoxButton.OK)
            {
                PhoneHost.Output.WriteLine("[" + caption + "] " + messageBoxText);
                return MessageBoxResult.OK;
            }

            PhoneHost.Output.WriteLine("[" + caption + "] " + messageBoxText + " (ok/cancel)");
            return PhoneHost.Input.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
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
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}

namespace System.Windows.Resources
{
    // The study room app's MainPage.xaml.cs imports this namespace and uses none of its members.
    public class StreamResourceInfo { }
}
