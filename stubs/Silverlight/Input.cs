// Stand-in for the Silverlight runtime: mouse events and cursors.
namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
        internal Point Position;

        /// <summary>The mouse position relative to an element (its Canvas offsets taken off).</summary>
        public Point GetPosition(UIElement relativeTo)
        {
            if (relativeTo == null) return Position;
            Point offset = UIElement.RootOffset(relativeTo);
            return new Point(Position.X - offset.X, Position.Y - offset.Y);
        }
    }

    public sealed class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public sealed class Cursor
    {
        internal Cursor(string name) { Name = name; }
        internal string Name;
        public override string ToString() => Name;
    }

    public static class Cursors
    {
        public static Cursor Hand { get; } = new Cursor("Hand");
    }
}
