// Stand-in for the Windows Phone 7 platform: how Application.LoadComponent reads a page's or the
// App's embedded XAML at run time. It creates the elements, sets their attributes, adds children
// (to Children, Items or Content) and hooks each event attribute to that method of the page or App.
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/") + 11);

            using (Stream xaml = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                Fill(component, XElement.Load(xaml), component);
            }
        }

        private static void Fill(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string value = attribute.Value;

                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = value;
                    ((FrameworkElement)root).Names[value] = target;
                }

                // x:Class, xmlns, attached properties such as shell:SystemTray.IsVisible, and {StaticResource ...} are passed over.
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || value.StartsWith("{"))
                    continue;

                EventInfo ev = target.GetType().GetEvent(attribute.Name.LocalName);
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);

                if (ev != null)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, value));
                else if (property != null && property.PropertyType.IsEnum)
                    property.SetValue(target, Enum.Parse(property.PropertyType, value));
                else if (property != null && property.PropertyType.IsAssignableFrom(typeof(string)))
                    property.SetValue(target, value);
            }

            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');

                if (dot < 0)
                {
                    AddChild(target, Create(child, root));
                    continue;
                }

                // A property element, such as <Application.ApplicationLifetimeObjects>, fills that collection
                // (the apps' <Application.Resources> are empty).
                IList items = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1)).GetValue(target) as IList;

                foreach (XElement item in child.Elements())
                    items.Add(Create(item, root));
            }
        }

        private static object Create(XElement element, object root)
        {
            // The default XML namespace holds the controls of System.Windows.Controls; a clr-namespace names its own.
            string ns = element.Name.NamespaceName;
            string name = (ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls") + "." + element.Name.LocalName;
            Type type = typeof(XamlLoader).Assembly.GetType(name) ?? Type.GetType(name, true);

            if (type == typeof(string))
                return element.Value;

            object created = Activator.CreateInstance(type);
            Fill(created, element, root);
            return created;
        }

        private static void AddChild(object parent, object child)
        {
            if (parent is Panel)
                ((Panel)parent).Children.Add((UIElement)child);
            else if (parent is ItemsControl)
                ((ItemsControl)parent).Items.Add(child);
            else
                ((ContentControl)parent).Content = child;
        }
    }
}
