// Stand-in for Silverlight's XAML reader (System.Windows.Markup): builds a component's tree from the
// .xaml embedded in its assembly, as Application.LoadComponent does.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// An element names a type of Silverlight's namespaces, or of a clr-namespace prefix; an attribute
    /// sets the property, or wires the component's handler to the event, of its name; x:Name enters
    /// the component's name scope; property elements fill their property and other children the
    /// content property. What the stand-in has no member for is skipped.
    /// </summary>
    internal static class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XName NameAttribute = XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml");

        internal static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            Dictionary<string, object> scope = new Dictionary<string, object>();
            using (Stream xaml = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf(";component/") + 11)))
                Fill(component, XElement.Load(xaml), component, scope);
            if (component is FrameworkElement element) element.NameScope = scope;
        }

        private static void Fill(object target, XElement xml, object component, Dictionary<string, object> scope)
        {
            Type type = target.GetType();
            if (target is Storyboard storyboard) storyboard.NameScope = scope;
            foreach (XAttribute attribute in xml.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == NameAttribute)
                {
                    scope[attribute.Value] = target;
                    if (target is FrameworkElement element) element.Name = attribute.Value;
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None) continue;
                else if (name.Contains('.'))
                {
                    // An attached property, set through its owner's static SetName where there is one.
                    MethodInfo set = FindType(Presentation, name.Split('.')[0], component)?.GetMethod("Set" + name.Split('.')[1]);
                    set?.Invoke(null, new[] { target, Convert(attribute.Value, set.GetParameters()[1].ParameterType) });
                }
                else if (type.GetEvent(name) is EventInfo handled)
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
                else if (type.GetProperty(name) is PropertyInfo property && property.CanWrite)
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            string content = type.GetCustomAttribute<ContentPropertyAttribute>()?.Name;
            foreach (XElement child in xml.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2) FillProperty(target, type.GetProperty(parts[1]), child.Elements(), component, scope);
                else if (content != null) FillProperty(target, type.GetProperty(content), new[] { child }, component, scope);
            }
        }

        /// <summary>
        /// Adds each built element to the property where it holds a collection, else sets it.
        /// </summary>
        private static void FillProperty(object target, PropertyInfo property, IEnumerable<XElement> elements, object component, Dictionary<string, object> scope)
        {
            if (property == null) return;
            foreach (XElement xml in elements)
            {
                Type type = FindType(xml.Name.NamespaceName, xml.Name.LocalName, component);
                if (type == null) continue;
                object value = Activator.CreateInstance(type);
                Fill(value, xml, component, scope);
                if (property.GetValue(target) is IList list) list.Add(value);
                else property.SetValue(target, value);
            }
        }

        private static Type FindType(string xmlNamespace, string name, object component)
        {
            if (xmlNamespace.StartsWith("clr-namespace:"))
                return component.GetType().Assembly.GetType(xmlNamespace.Substring(14).Split(';')[0] + "." + name);
            return typeof(XamlLoader).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name && t.Namespace.StartsWith("System.Windows"));
        }

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(Thickness))
            {
                double[] sides = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Thickness(sides[0], sides[1], sides[2], sides[3]);
            }
            // A named value such as RepeatBehavior's Forever.
            PropertyInfo named = type.GetProperty(value, BindingFlags.Public | BindingFlags.Static);
            if (named != null) return named.GetValue(null);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
