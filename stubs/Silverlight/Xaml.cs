// Part of the Silverlight stand-in: InitializeComponent's work, building an x:Class object's tree from
// its own embedded .xaml at run time.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Load(object root)
        {
            var type = root.GetType();
            // The markup is read from a manifest resource named after the class's full name.
            // Silverlight's InitializeComponent instead loads its .xaml by URI through
            // Application.LoadComponent.
            using (var stream = type.Assembly.GetManifestResourceStream(type.FullName + ".xaml"))
                Fill(root, XElement.Load(stream), root);
            (root as FrameworkElement)?.Flow(null);
        }

        // Attributes become properties, attached properties, events joined to the root's methods, or
        // bindings; child elements become property values, or the element's children or content.
        private static void Fill(object target, XElement element, object root)
        {
            var type = target.GetType();
            // Only the short {Binding Path} form is understood: everything after "{Binding " is
            // taken as the property name. Options that Silverlight accepts, such as Mode=, are
            // therefore not handled.
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && (a.Name.Namespace != X || a.Name.LocalName == "Name")))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                var parts = name.Split('.');
                if (parts.Length == 2)
                {
                    var attached = Property(TypeOf(element.GetDefaultNamespace() + parts[0]), parts[1]);
                    ((DependencyObject)target).SetValue(attached, Parse(value, attached.PropertyType));
                }
                else if (type.GetEvent(name) is EventInfo e)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, value));
                else if (value.StartsWith("{Binding "))
                    ((FrameworkElement)target).Bindings.Add((Property(type, name), value[9..^1].Trim()));
                else
                {
                    var property = type.GetProperty(name);
                    property.SetValue(target, Parse(value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                var parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                    foreach (var item in child.Elements()) Add(target, parts[1], Create(item, root));
                else
                    Add(target, type.GetProperty("Children") != null ? "Children" : "Content", Create(child, root));
            }
        }

        private static void Add(object target, string name, object child)
        {
            var property = target.GetType().GetProperty(name);
            if (property.GetValue(target) is IList list) list.Add(child);
            else property.SetValue(target, child);
        }

        private static object Create(XElement element, object root)
        {
            var created = Activator.CreateInstance(TypeOf(element.Name));
            Fill(created, element, root);
            return created;
        }

        private static Type TypeOf(XName name)
        {
            var space = name.NamespaceName;
            var clrSpace = space.StartsWith("clr-namespace:") ? space.Substring(14) : "System.Windows.Controls";
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clrSpace + "." + name.LocalName)).First(t => t != null);
        }

        private static DependencyProperty Property(Type type, string name) =>
            (DependencyProperty)type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);

        private static object Parse(string value, Type type) =>
            Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
    }
}
