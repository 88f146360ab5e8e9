// Stand-in for Silverlight's XAML loader behind Application.LoadComponent: builds the tree that a page's XAML,
// embedded in its assembly by the XAML step (Silverlight.targets), describes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace Silverlight
{
    static class XamlLoader
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] ElementNamespaces = { "System.Windows.Controls.", "System.Windows.Media.", "System.Windows." };
        static readonly Dictionary<string, XElement> pages = new Dictionary<string, XElement>();

        /// <summary>
        /// The locator is "/Assembly;component/path", the path being the XAML's resource name.
        /// </summary>
        internal static void Load(object component, Uri resourceLocator)
        {
            string locator = resourceLocator.OriginalString;
            if (!pages.TryGetValue(locator, out XElement page))
            {
                string[] parts = locator.TrimStart('/').Split(";component/");
                using (Stream xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
                    page = XElement.Load(xaml ?? throw new ArgumentException("No XAML resource " + locator));
                pages[locator] = page;
            }
            var names = new Dictionary<string, object>();
            Fill(component, page, component, names);
            if (component is FrameworkElement element) element.Names = names;
        }

        /// <summary>
        /// Sets the attributes of the XAML element on target and adds its children. Event attributes are hooked to
        /// the component's own methods, private ones too.
        /// </summary>
        static void Fill(object target, XElement xaml, object component, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in xaml.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != Xaml + "Class"))
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == Xaml + "Name")
                {
                    names[attribute.Value] = target;
                }
                else if (name.Contains('.'))
                {
                    // An attached property such as Canvas.Left.
                    string[] parts = name.Split('.');
                    var property = (DependencyProperty)FindType(parts[0]).GetField(parts[1] + "Property").GetValue(null);
                    ((DependencyObject)target).SetValue(property, Convert(attribute.Value, property.DefaultValue.GetType()));
                }
                else if (target.GetType().GetEvent(name) is EventInfo handled)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in xaml.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    // A property element such as Image.RenderTransform; an empty one sets nothing.
                    XElement value = child.Elements().FirstOrDefault();
                    if (value != null) target.GetType().GetProperty(name.Split('.')[1]).SetValue(target, Create(value, component, names));
                }
                else if (target is Panel panel)
                {
                    // A child that is neither a property element nor inside a Panel is taken as a
                    // UserControl's content; Silverlight places it through the type's content
                    // property, such as Border.Child.
                    panel.Children.Add((UIElement)Create(child, component, names));
                }
                else
                {
                    ((UserControl)target).Content = (UIElement)Create(child, component, names);
                }
            }
        }

        static object Create(XElement xaml, object component, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(FindType(xaml.Name.LocalName));
            Fill(created, xaml, component, names);
            return created;
        }

        static Type FindType(string name)
        {
            // Types are found only in these three namespaces of the stub's own assembly, by bare
            // name; Silverlight resolves an element through its XML namespace mapping, including
            // clr-namespace prefixes.
            return ElementNamespaces.Select(space => typeof(UIElement).Assembly.GetType(space + name)).First(type => type != null);
        }

        static object Convert(string text, Type type)
        {
            // Only image sources, enums and values that ChangeType handles, such as numbers and
            // strings, convert here; Silverlight also applies type converters, for brushes and
            // thicknesses for instance.
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(text, UriKind.Relative));
            if (type.IsEnum) return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
