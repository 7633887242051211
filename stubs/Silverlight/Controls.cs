// Stand-in for the Silverlight runtime: the controls and panels the program and its views use.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Silverlight.Hosting;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    /// <summary>Children of a panel; adding sets the parent.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item) { owner.AttachChild(item); base.InsertItem(index, item); }
        protected override void SetItem(int index, UIElement item) { owner.DetachChild(this[index]); owner.AttachChild(item); base.SetItem(index, item); }
        protected override void RemoveItem(int index) { owner.DetachChild(this[index]); base.RemoveItem(index); }
        protected override void ClearItems() { foreach (UIElement e in this) owner.DetachChild(e); base.ClearItems(); }
    }

    public class Control : FrameworkElement
    {
        internal string CurrentState;

        public FontFamily FontFamily { get; set; }
        public FontSource FontSource { get; set; }
        public double FontSize { get; set; } = 11;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public Brush Background { get; set; }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get => content;
            set
            {
                DetachChild(content as UIElement);
                content = value;
                AttachChild(content as UIElement);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren { get { if (content is UIElement e) yield return e; } }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get => content;
            set
            {
                DetachChild(content);
                content = value;
                AttachChild(content);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren { get { if (content != null) yield return content; } }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), new PropertyMetadata(0));

        public static double GetLeft(UIElement element) => (double)element.GetValue(LeftProperty);
        public static void SetLeft(UIElement element, double length) => element.SetValue(LeftProperty, length);
        public static double GetTop(UIElement element) => (double)element.GetValue(TopProperty);
        public static void SetTop(UIElement element, double length) => element.SetValue(TopProperty, length);
        public static void SetZIndex(UIElement element, int value) => element.SetValue(ZIndexProperty, value);
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), new PropertyMetadata(0));

        public Collection<RowDefinition> RowDefinitions { get; } = new Collection<RowDefinition>();
        public Collection<ColumnDefinition> ColumnDefinitions { get; } = new Collection<ColumnDefinition>();

        public static void SetRow(FrameworkElement element, int value) => element.SetValue(RowProperty, value);
        public static void SetColumn(FrameworkElement element, int value) => element.SetValue(ColumnProperty, value);
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get => child;
            set
            {
                DetachChild(child);
                child = value;
                AttachChild(child);
            }
        }

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren { get { if (child != null) yield return child; } }
    }

    [ContentProperty("Inlines")]
    public sealed class TextBlock : FrameworkElement
    {
        public InlineCollection Inlines { get; } = new InlineCollection();

        /// <summary>The runs' text; setting it leaves one run.</summary>
        public string Text
        {
            get => string.Concat(Inlines.OfType<Run>().Select(r => r.Text));
            set
            {
                Inlines.Clear();
                if (!string.IsNullOrEmpty(value)) Inlines.Add(new Run { Text = value });
            }
        }

        public FontFamily FontFamily { get; set; }
        public FontSource FontSource { get; set; }
        public double FontSize { get; set; } = 11;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public TextWrapping TextWrapping { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = string.Empty;
        public bool IsReadOnly { get; set; }
    }

    public sealed class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }

    public class Button : ButtonBase { }

    /// <summary>Navigates to NavigateUri when clicked; the host prints "navigate: URI".</summary>
    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        /// <summary>
        /// This is kept but ignored on click; in Silverlight it names the window or frame the link
        /// opens in.
        /// </summary>
        public string TargetName { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            if (NavigateUri != null) PluginHost.Print("navigate: " + NavigateUri);
        }
    }

    public class ToolTip : ContentControl { }

    public static class ToolTipService
    {
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(object), typeof(ToolTipService), null);
        /// <summary>
        /// This only stores the value, so nothing is shown on hover, unlike Silverlight, which pops
        /// up the tooltip.
        /// </summary>
        public static void SetToolTip(DependencyObject element, object value) => element.SetValue(ToolTipProperty, value);
    }

    public class ProgressBar : RangeBase { }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;

        public ItemCollection Items { get; } = new ItemCollection();

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Items.Clear();
                // Items is a one-time copy: later changes to the source collection are not
                // reflected, and Items stays writable. Silverlight follows a source that raises
                // collection changes and makes Items read-only while ItemsSource is set.
                if (value != null) foreach (object item in value) Items.Add(item);
            }
        }
    }

    public class ItemCollection : Collection<object> { }

    public class ComboBox : Selector { }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>Raises Click on a left button press and release; both mouse events are handled.</summary>
    public class ButtonBase : ContentControl
    {
        private bool pressed;

        public event RoutedEventHandler Click;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            pressed = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (!pressed) return;
            pressed = false;
            OnClick();
        }

        /// <summary>
        /// Click comes only from the left mouse button; there is no ClickMode and no Space or Enter
        /// key handling as in Silverlight's ButtonBase.
        /// </summary>
        protected virtual void OnClick() => Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
    }

    public class ToggleButton : ButtonBase
    {
        public bool? IsChecked { get; set; } = false;

        protected override void OnClick()
        {
            // There is no IsThreeState, and no Checked or Unchecked events are raised, though
            // Silverlight's ToggleButton offers both; here the value just flips.
            IsChecked = !(IsChecked ?? false);
            base.OnClick();
        }
    }

    public class RangeBase : Control
    {
        /// <summary>
        /// The value is stored as given, with no Minimum or Maximum to clamp it as Silverlight's
        /// RangeBase has.
        /// </summary>
        public double Value { get; set; }
    }

    public class Selector : ItemsControl
    {
        private object selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value)) return;
                object old = selectedItem;
                selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(old == null ? new object[0] : new[] { old }, value == null ? new object[0] : new[] { value }));
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public sealed class Rectangle : Shape { }
}
