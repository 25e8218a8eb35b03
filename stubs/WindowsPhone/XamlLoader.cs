// Stand-in for the phone's run-time XAML loading (Application.LoadComponent): reads a XAML file
// embedded in the app's assembly onto its component, as shared/DESIGN.md describes.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static readonly Regex Binding = new Regex(@"^\{Binding\s+Path=([\w.]+),\s*Source=\{StaticResource\s+(\w+)\}\}$");

        // The XAML file at path (such as "MainPage.xaml") in the app's assembly, or null.
        internal static XElement Open(Assembly app, string path)
        {
            using (Stream stream = app.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        // resourceLocator is "/Assembly;component/Path.xaml".
        internal static void Load(object component, Uri resourceLocator)
        {
            string locator = resourceLocator.OriginalString;
            string path = locator.Substring(locator.IndexOf(";component/") + ";component/".Length);
            Assembly app = component.GetType().Assembly;
            XElement root = Open(app, path) ?? throw new IOException("The app holds no XAML file " + locator);

            var names = new Dictionary<string, object>();
            if (component is FrameworkElement element)
                element.names = names;
            Fill(component, root, component, names);
        }

        private static void Fill(object target, XElement xaml, object root, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in xaml.Attributes())
                Set(target, attribute, root, names);

            foreach (XElement child in xaml.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    // A property element: read where the stand-in has the property, else skipped.
                    object property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1))?.GetValue(target);
                    foreach (XElement item in child.Elements())
                    {
                        if (property is IDictionary dictionary)
                            dictionary.Add((string)item.Attribute(X + "Key"), Create(item, root, names));
                        else if (property is IList list)
                            list.Add(Create(item, root, names));
                    }
                    continue;
                }

                object created = Activator.CreateInstance(TypeOf(child.Name, root));
                // Children of any other target are built but attached nowhere, whereas the phone's
                // parser places them by the target's content property.
                if (target is Panel panel)
                    panel.Children.Add((UIElement)created);
                else if (target is Pivot pivot)
                    pivot.Items.Add((UIElement)created);
                else if (target is ContentControl control)
                    control.Content = created;
                Fill(created, child, root, names);
            }
        }

        private static object Create(XElement xaml, object root, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(TypeOf(xaml.Name, root));
            Fill(created, xaml, root, names);
            return created;
        }

        // Default xmlns: System.Windows.Controls; clr-namespace:NS;assembly=A: NS in the stand-in;
        // clr-namespace:NS alone: NS in the app's assembly.
        private static Type TypeOf(XName name, object root)
        {
            if (name.NamespaceName == Presentation)
                return typeof(XamlLoader).Assembly.GetType("System.Windows.Controls." + name.LocalName, true);

            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(";assembly=");
            // Any named assembly is read as the stub's own, whichever name it gives.
            Assembly assembly = parts.Length > 1 ? typeof(XamlLoader).Assembly : root.GetType().Assembly;
            return assembly.GetType(parts[0] + "." + name.LocalName, true);
        }

        private static void Set(object target, XAttribute attribute, object root, Dictionary<string, object> names)
        {
            if (attribute.Name == X + "Name")
            {
                ((FrameworkElement)target).Name = attribute.Value;
                names[attribute.Value] = target;
                return;
            }
            // x:Class, x:Key, xmlns and attached properties (Grid.Row, shell:SystemTray.IsVisible).
            if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || attribute.Name.LocalName.Contains('.'))
                return;

            EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
            if (handler != null)
            {
                MethodInfo method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
                return;
            }

            // Theme and layout attributes have no stand-in property and are skipped.
            PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
            if (property == null || !property.CanWrite)
                return;

            Match binding = Binding.Match(attribute.Value);
            if (binding.Success)
            {
                property.SetValue(target, Evaluate(binding.Groups[1].Value, binding.Groups[2].Value));
                return;
            }

            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Properties of any other type, such as numbers, are left unset, whereas the phone's
            // parser converts them through type converters.
            if (type == typeof(string) || type == typeof(object))
                property.SetValue(target, attribute.Value);
            else if (type == typeof(bool))
                property.SetValue(target, bool.Parse(attribute.Value));
            else if (type.IsEnum)
                property.SetValue(target, Enum.Parse(type, attribute.Value));
        }

        // {Binding Path=A.B, Source={StaticResource K}}, evaluated once.
        private static object Evaluate(string path, string key)
        {
            // Only the application's resources are searched; the phone's lookup checks the page
            // and its elements first.
            if (!Application.Current.Resources.TryGetValue(key, out object value))
                throw new InvalidOperationException("Cannot find a Resource with the Name/Key " + key);

            foreach (string name in path.Split('.'))
                value = value.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public).GetValue(value);
            return value;
        }
    }
}
