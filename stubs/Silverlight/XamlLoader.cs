// Stand-in for Silverlight's XAML parser: reads a XAML file embedded in an assembly and
// applies it to a component: elements, x:Name, property values, attached values, property
// elements, content and event handlers of the component.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    internal static class XamlLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Shapes",
            "System.Windows.Documents", "System.Windows.Media", "System.Windows.Media.Animation", "System.Windows.Media.Imaging",
        };

        private sealed class Context
        {
            public object Component;
            public NameScope Scope;
            public Assembly LocalAssembly;
        }

        /// <summary>Loads "/Assembly;component/path.xaml" into the component.</summary>
        public static void Load(object component, Uri uri)
        {
            string locator = uri.OriginalString.TrimStart('/');
            int split = locator.IndexOf(";component/", StringComparison.Ordinal);
            Assembly assembly = Assembly.Load(locator.Substring(0, split));
            string resource = locator.Substring(split + ";component/".Length);
            XDocument doc;
            // The XAML is read from a manifest resource named by the path after ';component/', in
            // the assembly named before it. Silverlight's Application.LoadComponent finds the same
            // URI among the assembly's generated resources instead.
            using (Stream stream = assembly.GetManifestResourceStream(resource))
            {
                if (stream == null) throw new IOException("XAML resource not found: " + uri);
                doc = XDocument.Load(stream);
            }
            var context = new Context { Component = component, Scope = new NameScope(), LocalAssembly = component.GetType().Assembly };
            if (component is FrameworkElement fe) fe.OwnScope = context.Scope;
            Apply(component, doc.Root, context);
        }

        private static object Create(XElement element, Context context)
        {
            object instance = Activator.CreateInstance(ResolveType(element.Name, context));
            Apply(instance, element, context);
            return instance;
        }

        private static void Apply(object target, XElement element, Context context)
        {
            if (target is DependencyObject d && d.Scope == null) d.Scope = context.Scope;
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration) continue;
                string name = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName == XamlNamespace)
                {
                    if (name == "Name") SetName(target, attribute.Value, context);
                    continue;
                }
                if (name == "Name" && target is FrameworkElement) { SetName(target, attribute.Value, context); continue; }
                if (name.Contains('.')) { SetAttached(target, element, attribute, context); continue; }
                EventInfo ev = target.GetType().GetEvent(name);
                if (ev != null) { AddHandler(target, ev, attribute.Value, context); continue; }
                PropertyInfo property = target.GetType().GetProperty(name) ?? throw new XamlParseException(target.GetType().Name + " has no property " + name);
                property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }

            var content = new List<object>();
            foreach (XNode node in element.Nodes())
            {
                if (node is XText text && !string.IsNullOrWhiteSpace(text.Value)) content.Add(text.Value.Trim());
                if (!(node is XElement child)) continue;
                string local = child.Name.LocalName;
                if (!local.Contains('.')) { content.Add(Create(child, context)); continue; }
                string owner = local.Substring(0, local.IndexOf('.')), property = local.Substring(local.IndexOf('.') + 1);
                Type ownerType = ResolveType(child.Name.Namespace + owner, context);
                object[] values = child.Elements().Select(e => Create(e, context)).ToArray();
                if (ownerType.IsInstanceOfType(target)) SetMember(target, target.GetType().GetProperty(property), values, child.Elements().ToArray());
                else ownerType.GetMethod("Set" + property).Invoke(null, new[] { target, values.Single() });
            }
            if (content.Count > 0)
            {
                var attr = (ContentPropertyAttribute)Attribute.GetCustomAttribute(target.GetType(), typeof(ContentPropertyAttribute), true)
                    ?? throw new XamlParseException(target.GetType().Name + " takes no content");
                PropertyInfo property = target.GetType().GetProperty(attr.Name);
                SetMember(target, property, content.Select(c => c is string s && property.PropertyType == typeof(Documents.InlineCollection) ? new Documents.Run { Text = s } : c).ToArray(), null);
            }
        }

        /// <summary>Adds values to a collection or dictionary property, or sets a single value.</summary>
        private static void SetMember(object target, PropertyInfo property, object[] values, XElement[] elements)
        {
            object current = property.GetValue(target);
            if (current is IDictionary dictionary)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    XAttribute key = elements?[i].Attribute(XName.Get("Key", XamlNamespace)) ?? elements?[i].Attribute(XName.Get("Name", XamlNamespace));
                    // A child with neither x:Key nor x:Name is keyed by its own type name here.
                    // Silverlight requires a key in a dictionary, except for an implicit Style,
                    // which it keys by its TargetType.
                    dictionary.Add(key?.Value ?? values[i].GetType().Name, values[i]);
                }
            }
            else if (current is IList list && !(property.PropertyType == typeof(object)))
            {
                foreach (object value in values) list.Add(value);
            }
            else
            {
                object value = values.Single();
                property.SetValue(target, value is string s ? Convert(s, property.PropertyType) : value);
            }
        }

        private static void SetName(object target, string name, Context context)
        {
            context.Scope.Register(name, target);
            if (target is FrameworkElement fe) fe.Name = name;
        }

        private static void SetAttached(object target, XElement element, XAttribute attribute, Context context)
        {
            string name = attribute.Name.LocalName, value = attribute.Value;
            int dot = name.IndexOf('.');
            XNamespace ns = attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : attribute.Name.Namespace;
            Type owner = ResolveType(ns + name.Substring(0, dot), context);
            MethodInfo setter = owner.GetMethod("Set" + name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static)
                ?? throw new XamlParseException(owner.Name + " has no attached property " + name);
            setter.Invoke(null, new[] { target, Convert(value, setter.GetParameters()[1].ParameterType) });
        }

        /// <summary>Binds an event to the component's method of that name, private ones included.</summary>
        private static void AddHandler(object target, EventInfo ev, string methodName, Context context)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = context.Component.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(all | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName))
                {
                    Delegate handler = Delegate.CreateDelegate(ev.EventHandlerType, context.Component, method, false);
                    if (handler != null) { ev.AddEventHandler(target, handler); return; }
                }
            }
            throw new XamlParseException(context.Component.GetType().Name + " has no handler " + methodName + " for " + ev.Name);
        }

        private static Type ResolveType(XName name, Context context)
        {
            string ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(';');
                Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : context.LocalAssembly;
                return assembly.GetType(parts[0] + "." + name.LocalName) ?? throw new XamlParseException("Unknown type " + name);
            }
            // Any namespace that is not clr-namespace, the default one included, is ignored here,
            // and the name is tried only in the listed namespaces of this assembly. Silverlight
            // instead resolves a type through the XML namespace it is written in.
            Assembly runtime = typeof(XamlLoader).Assembly;
            foreach (string candidate in DefaultNamespaces)
            {
                Type type = runtime.GetType(candidate + "." + name.LocalName);
                if (type != null && type.IsPublic) return type;
            }
            throw new XamlParseException("Unknown type " + name);
        }

        internal static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(double)) return value == "Auto" ? double.NaN : double.Parse(value, inv);
            if (type == typeof(int)) return int.Parse(value, inv);
            if (type == typeof(bool)) return bool.Parse(value);
            double[] numbers() => value.Split(',', ' ').Where(p => p.Length > 0).Select(p => double.Parse(p, inv)).ToArray();
            if (type == typeof(Thickness))
            {
                double[] n = numbers();
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(Point)) { double[] n = numbers(); return new Point(n[0], n[1]); }
            if (type == typeof(GridLength))
            {
                if (value == "Auto") return GridLength.Auto;
                if (value.EndsWith("*")) return new GridLength(value == "*" ? 1 : double.Parse(value.TrimEnd('*'), inv), GridUnitType.Star);
                return new GridLength(double.Parse(value, inv));
            }
            if (type == typeof(Brush) || type == typeof(SolidColorBrush)) return new SolidColorBrush((Color)Convert(value, typeof(Color)));
            if (type == typeof(Color))
            {
                if (!value.StartsWith("#")) return (Color)typeof(Colors).GetProperty(value).GetValue(null);
                string hex = value.Substring(1);
                if (hex.Length == 6) hex = "FF" + hex;
                uint argb = uint.Parse(hex, NumberStyles.HexNumber);
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }
            if (type == typeof(FontFamily)) return new FontFamily(value);
            if (type == typeof(FontWeight)) return typeof(FontWeights).GetProperty(value).GetValue(null);
            if (type == typeof(Cursor)) return typeof(Cursors).GetProperty(value).GetValue(null);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(value, inv);
            if (type == typeof(Duration)) return value == "Automatic" ? Duration.Automatic : new Duration(TimeSpan.Parse(value, inv));
            if (type == typeof(PropertyPath)) return new PropertyPath(value);
            if (type == typeof(Uri)) return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            throw new XamlParseException("Cannot convert '" + value + "' to " + type.Name);
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }
}
