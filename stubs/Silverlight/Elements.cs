// Stand-in for the Silverlight runtime: the element tree, names, mouse events, Loaded and
// LayoutUpdated. Positions are only the Canvas.Left/Top values added up along the parents.
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>The names registered by one XAML load.</summary>
    internal sealed class NameScope
    {
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();
        public void Register(string name, object item) => names[name] = item;
        public object Find(string name) => names.TryGetValue(name, out object item) ? item : null;
    }

    public class UIElement : DependencyObject
    {
        internal UIElement VisualParent;
        private bool loaded;

        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public bool IsHitTestVisible { get; set; } = true;
        public Projection Projection { get; set; }
        public Media.Effects.Effect Effect { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        internal virtual IEnumerable<UIElement> VisualChildren { get { yield break; } }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            // Only Canvas.Left and Canvas.Top enter the offset, so margins, alignment and render
            // transforms that Silverlight's layout would apply are ignored, and a null visual
            // measures from the root.
            Point a = RootOffset(this), b = visual == null ? new Point() : RootOffset(visual);
            return new OffsetTransform(a.X - b.X, a.Y - b.Y);
        }

        internal static Point RootOffset(UIElement element)
        {
            double x = 0, y = 0;
            for (UIElement e = element; e != null; e = e.VisualParent)
            {
                double left = Canvas.GetLeft(e), top = Canvas.GetTop(e);
                if (!double.IsNaN(left)) x += left;
                if (!double.IsNaN(top)) y += top;
            }
            return new Point(x, y);
        }

        protected virtual void OnMouseLeftButtonDown(MouseButtonEventArgs e) { }
        protected virtual void OnMouseLeftButtonUp(MouseButtonEventArgs e) { }
        protected virtual void OnMouseEnter(MouseEventArgs e) { }
        protected virtual void OnMouseLeave(MouseEventArgs e) { }

        // Class handling first; handlers added with += run while the event is not handled.
        internal void RaiseMouseLeftButtonDown(MouseButtonEventArgs e) { OnMouseLeftButtonDown(e); if (!e.Handled) MouseLeftButtonDown?.Invoke(this, e); }
        internal void RaiseMouseLeftButtonUp(MouseButtonEventArgs e) { OnMouseLeftButtonUp(e); if (!e.Handled) MouseLeftButtonUp?.Invoke(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void RaiseMouseEnter(MouseEventArgs e) { OnMouseEnter(e); MouseEnter?.Invoke(this, e); }
        internal void RaiseMouseLeave(MouseEventArgs e) { OnMouseLeave(e); MouseLeave?.Invoke(this, e); }

        /// <summary>Links a child into the tree; it is loaded when this element is under RootVisual.</summary>
        internal void AttachChild(UIElement child)
        {
            if (child == null) return;
            if (child.VisualParent != null && child.VisualParent != this)
                throw new InvalidOperationException("Element is already the child of another element.");
            child.VisualParent = this;
            FrameworkElement.LayoutDirty = true;
            if (IsLive) child.Load();
        }

        internal void DetachChild(UIElement child)
        {
            if (child == null || child.VisualParent != this) return;
            child.VisualParent = null;
            FrameworkElement.LayoutDirty = true;
        }

        internal bool IsLive
        {
            get
            {
                UIElement top = this;
                while (top.VisualParent != null) top = top.VisualParent;
                return Application.Current != null && top == Application.Current.RootVisual;
            }
        }

        /// <summary>Raises OnApplyTemplate and Loaded once per element, parents first.</summary>
        internal void Load()
        {
            if (!loaded)
            {
                loaded = true;
                if (this is FrameworkElement fe)
                {
                    // OnApplyTemplate runs here once for every FrameworkElement, just before
                    // Loaded, whereas in Silverlight it runs only when a control's template is
                    // applied during layout.
                    fe.OnApplyTemplate();
                    fe.RaiseLoaded();
                }
            }
            foreach (UIElement child in new List<UIElement>(VisualChildren)) child.Load();
        }
    }

    public class FrameworkElement : UIElement
    {
        private static readonly List<KeyValuePair<FrameworkElement, EventHandler>> layoutHandlers = new List<KeyValuePair<FrameworkElement, EventHandler>>();
        internal static bool LayoutDirty;

        /// <summary>The names of the XAML this element loaded as its own content.</summary>
        internal NameScope OwnScope;
        private ResourceDictionary resources;

        public string Name { get; set; }
        public object Tag { get; set; }
        public object DataContext { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        /// <summary>
        /// ActualWidth and ActualHeight echo the set Width and Height, or 0 when unset, instead of
        /// coming from a layout pass.
        /// </summary>
        public double ActualWidth => double.IsNaN(Width) ? 0 : Width;
        public double ActualHeight => double.IsNaN(Height) ? 0 : Height;
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public Cursor Cursor { get; set; }
        /// <summary>
        /// Gives the visual parent, which can differ from Silverlight's logical parent.
        /// </summary>
        public DependencyObject Parent => VisualParent;

        public ResourceDictionary Resources
        {
            get => resources ?? (resources = new ResourceDictionary());
            set => resources = value;
        }

        public event RoutedEventHandler Loaded;

        /// <summary>Handlers run after dispatcher work that changed the element tree.</summary>
        public event EventHandler LayoutUpdated
        {
            add => layoutHandlers.Add(new KeyValuePair<FrameworkElement, EventHandler>(this, value));
            remove => layoutHandlers.RemoveAll(p => p.Key == this && p.Value == value);
        }

        internal static void RaiseLayoutUpdated()
        {
            // Runs only after LayoutDirty is set, as AttachChild and DetachChild do, whereas
            // Silverlight raises LayoutUpdated after every layout pass, size changes included.
            if (!LayoutDirty) return;
            LayoutDirty = false;
            foreach (var pair in layoutHandlers.ToArray()) pair.Value(pair.Key, EventArgs.Empty);
        }

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });

        public virtual void OnApplyTemplate() { }

        /// <summary>Finds a name registered by the XAML load this element belongs to.</summary>
        public object FindName(string name)
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                NameScope scope = (e as FrameworkElement)?.OwnScope ?? e.Scope;
                if (scope != null) return scope.Find(name);
            }
            return null;
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }
}
