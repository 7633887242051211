// Stand-in for the Silverlight runtime: dependency objects, value types, routed events,
// visual states, message box and clipboard. Plain: no layout, no pixels.
using System.Collections.Generic;
using System.Globalization;
using Silverlight.Hosting;

namespace System.Windows
{
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>The names registered by the XAML load this object belongs to.</summary>
        internal NameScope Scope;

        public Threading.Dispatcher Dispatcher => Deployment.Current.Dispatcher;

        public object GetValue(DependencyProperty dp) => values.TryGetValue(dp, out object v) ? v : dp.DefaultValue;

        /// <summary>
        /// Stores any value as given: the type is not checked against PropertyType and no change
        /// callback runs, whereas Silverlight rejects a value of the wrong type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value) => values[dp] = value;

    }

    public class DependencyProperty
    {
        public string Name { get; private set; }
        public Type OwnerType { get; private set; }
        public Type PropertyType { get; private set; }
        internal object DefaultValue;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            object def = typeMetadata?.DefaultValue;
            if (def == null && propertyType.IsValueType) def = Activator.CreateInstance(propertyType);
            return new DependencyProperty { Name = name, PropertyType = propertyType, OwnerType = ownerType, DefaultValue = def };
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
            => Register(name, propertyType, ownerType, defaultMetadata);
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public object DefaultValue { get; private set; }
    }

    /// <summary>A property to animate: a DependencyProperty or a path such as "(UIElement.Opacity)".</summary>
    public sealed class PropertyPath
    {
        public PropertyPath(object parameter)
        {
            if (parameter is DependencyProperty dp) Property = dp;
            else Path = parameter?.ToString();
        }

        public PropertyPath(string path, params object[] pathParameters) { Path = path; }

        public string Path { get; private set; }
        internal DependencyProperty Property;
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() => X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture);
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public enum GridUnitType { Auto, Pixel, Star }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; HasTimeSpan = true; }
        public TimeSpan TimeSpan { get; private set; }
        public bool HasTimeSpan { get; private set; }
        public static Duration Automatic => new Duration();
        public static implicit operator Duration(TimeSpan timeSpan) => new Duration(timeSpan);
    }

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextWrapping { NoWrap, Wrap }

    public struct FontWeight
    {
        internal FontWeight(int weight) { Weight = weight; }
        internal int Weight;
        public static bool operator ==(FontWeight a, FontWeight b) => a.Weight == b.Weight;
        public static bool operator !=(FontWeight a, FontWeight b) => a.Weight != b.Weight;
        public override bool Equals(object obj) => obj is FontWeight w && w.Weight == Weight;
        public override int GetHashCode() => Weight;
    }

    public static class FontWeights
    {
        public static FontWeight Normal => new FontWeight(400);
        public static FontWeight Bold => new FontWeight(700);
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public static class VisualStateManager
    {
        /// <summary>Records the control's current state; the host shows it in brackets.</summary>
        public static bool GoToState(Controls.Control control, string stateName, bool useTransitions)
        {
            // Records any name and returns true even when the control has no such state, whereas
            // Silverlight returns false when the state is not found in the control's template.
            control.CurrentState = stateName;
            return true;
        }
    }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            // Prints the text and returns OK at once, whereas Silverlight shows a modal dialog and
            // waits for the user.
            PluginHost.Print("message: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public static class Clipboard
    {
        public static void SetText(string text)
        {
            // Accepts text at any time, whereas Silverlight allows this only from a user-initiated
            // event after the user grants clipboard access, and throws a SecurityException
            // otherwise.
            PluginHost.ClipboardText = text;
            PluginHost.Print("clipboard: " + text);
        }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace System.Windows.Ink
{
    /// <summary>Imported by the program, never used.</summary>
    public class Stroke { }
}

namespace System.Windows.Automation.Peers
{
    /// <summary>Imported by the program, never used.</summary>
    public class AutomationPeer { }
}

namespace System.Runtime.InteropServices.Automation
{
    /// <summary>Imported by the program, never used.</summary>
    public static class AutomationFactory { }
}
