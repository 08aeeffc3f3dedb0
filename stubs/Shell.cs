// Stand-in for the Windows Phone 7 platform: the application service with its lifetime events, and
// PhoneHost, the start that a phone does, headless. PhoneHost creates the App, navigates its frame to
// /MainPage.xaml and raises Launching, then takes the user's actions, one a line, from the input:
//   show                        the selected pivot item's visible controls
//   set NAME PROPERTY VALUE     what a user types or picks: Text, Password, SelectedIndex or Value
//   tap NAME                    a button's Click
//   back                        the back key; when the page doesn't cancel it, the app closes
// At the input's end or that back press it raises Closing and saves the settings.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        // Raised when the phone switches the app away and back; the stand-in never does.
        public event EventHandler<ActivatedEventArgs> Activated { add { } remove { } }

        public event EventHandler<DeactivatedEventArgs> Deactivated { add { } remove { } }

        public event EventHandler<ClosingEventArgs> Closing;

        internal void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public static class PhoneHost
    {
        internal static TextReader Input;
        internal static TextWriter Output;
        internal static PhoneApplicationFrame Frame;

        public static void Run(Type appType, TextReader input, TextWriter output)
        {
            Input = input;
            Output = output;

            // An app's console output goes nowhere on the phone.
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Null);

            try
            {
                Run((Application)Activator.CreateInstance(appType));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        private static void Run(Application app)
        {
            PhoneApplicationService service = app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().First();

            if (!Frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative)))
            {
                Output.WriteLine("cannot navigate to /MainPage.xaml");
                return;
            }

            PhoneApplicationPage page = (PhoneApplicationPage)Frame.Content;
            service.RaiseLaunching();
            string line;

            while ((line = Input.ReadLine()) != null)
            {
                try
                {
                    if (!Act(page, line.Trim().Split(' ', 4)))
                        break;
                }
                catch (Exception ex)
                {
                    // An exception that the app doesn't handle ends it, as on the phone.
                    ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs();
                    app.RaiseUnhandledException(e);

                    if (!e.Handled)
                    {
                        Output.WriteLine("unhandled exception, the app ends: " + ex.Message);
                        return;
                    }
                }
            }

            service.RaiseClosing();
            IsolatedStorageSettings.SaveOnClose();
        }

        // Carries out one action; false when the app closes.
        private static bool Act(PhoneApplicationPage page, string[] words)
        {
            object element = words.Length > 1 ? page.FindName(words[1]) : null;

            if (words[0] == "show")
            {
                Show(page.Content);
            }
            else if (words[0] == "back")
            {
                CancelEventArgs e = new CancelEventArgs();
                page.PressBack(e);
                return e.Cancel;
            }
            else if ((words[0] == "tap" || words[0] == "set") && words.Length > 1 && element == null)
            {
                Output.WriteLine("no control named " + words[1]);
            }
            else if (words[0] == "tap" && element is Button)
            {
                ((Button)element).RaiseClick();
            }
            else if (words[0] == "set" && words.Length > 2)
            {
                if (!Set(element, words[2], words.Length > 3 ? words[3] : ""))
                    Output.WriteLine("cannot set " + string.Join(" ", words.Skip(1)));
            }
            else if (words[0] != "")
            {
                Output.WriteLine("unknown action: " + string.Join(" ", words));
            }

            return true;
        }

        private static bool Set(object element, string property, string value)
        {
            int index;
            DateTime time;

            if (property == "Text" && element is TextBox)
                ((TextBox)element).Text = value;
            else if (property == "Password" && element is PasswordBox)
                ((PasswordBox)element).Password = value;
            else if (property == "SelectedIndex" && element is Selector && int.TryParse(value, out index)
                && index >= -1 && index < ((Selector)element).Items.Count)
                ((Selector)element).SelectedIndex = index;
            else if (property == "Value" && element is DateTimePickerBase
                && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                ((DateTimePickerBase)element).Value = time;
            else
                return false;

            return true;
        }

        // Prints each visible control with its x:Name and what it shows; of a Pivot only the selected item.
        private static void Show(object content)
        {
            FrameworkElement element = content as FrameworkElement;

            if (element == null || element.Visibility == Visibility.Collapsed)
                return;

            string label = (string.IsNullOrEmpty(element.Name) ? element.GetType().Name : element.Name) + ": ";

            switch (element)
            {
                case Pivot pivot:
                    Output.WriteLine("[" + ((PivotItem)pivot.SelectedItem).Header + "]");
                    Show(((PivotItem)pivot.SelectedItem).Content);
                    break;
                case Panel panel:
                    foreach (UIElement child in panel.Children)
                        Show(child);
                    break;
                case ListBox list:
                    Output.WriteLine(label);
                    for (int i = 0; i < list.Items.Count; i++)
                        Output.WriteLine("  " + i + ". " + list.Items[i]);
                    break;
                case Selector picker:
                    Output.WriteLine(label + (picker.SelectedItem is ContentControl ? ((ContentControl)picker.SelectedItem).Content : picker.SelectedItem));
                    break;
                case Button button:
                    Output.WriteLine(label + button.Content);
                    break;
                case ContentControl control:
                    Show(control.Content);
                    break;
                case TextBlock block:
                    Output.WriteLine(label + block.Text);
                    break;
                case TextBox box:
                    Output.WriteLine(label + box.Text);
                    break;
                case PasswordBox password:
                    Output.WriteLine(label + new string('*', password.Password.Length));
                    break;
                case DatePicker date:
                    Output.WriteLine(label + date.Value?.ToString("yyyy-MM-dd"));
                    break;
                case TimePicker time:
                    Output.WriteLine(label + time.Value?.ToString("HH:mm"));
                    break;
            }
        }
    }
}
