// Stand-in for the Silverlight runtime: brushes, fonts, images, transforms and text runs.
// Nothing is drawn; images keep their source and snapshots remember their element.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows.Markup;

namespace System.Windows.Media
{
    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
    }

    public static class Colors
    {
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
    }

    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1;
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; private set; }
        public override string ToString() => Source;
    }

    /// <summary>A font file or a zip of fonts that text elements may draw from.</summary>
    public class FontSource
    {
        public FontSource(Stream stream) { Stream = stream; }
        internal Stream Stream;
    }

    public abstract class ImageSource : DependencyObject { }

    public abstract class GeneralTransform : DependencyObject
    {
        public abstract Point Transform(Point point);
    }

    public abstract class Transform : GeneralTransform { }

    internal sealed class OffsetTransform : Transform
    {
        private readonly double x, y;
        public OffsetTransform(double x, double y) { this.x = x; this.y = y; }
        public override Point Transform(Point point) => new Point(point.X + x, point.Y + y);
    }

    public abstract class Projection : DependencyObject { }

    public sealed class PlaneProjection : Projection
    {
        public static readonly DependencyProperty RotationYProperty = DependencyProperty.Register("RotationY", typeof(double), typeof(PlaneProjection), null);

        public double RotationY { get => (double)GetValue(RotationYProperty); set => SetValue(RotationYProperty, value); }
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) => reference is UIElement e ? new List<UIElement>(e.VisualChildren).Count : 0;
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => new List<UIElement>(((UIElement)reference).VisualChildren)[childIndex];
        public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.VisualParent;
    }
}

namespace System.Windows.Media.Effects
{
    public abstract class Effect : DependencyObject { }

    public sealed class BlurEffect : Effect
    {
        public double Radius { get; set; } = 5;
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        /// <summary>Keeps the encoded image bytes; nothing is decoded.</summary>
        public void SetSource(Stream streamSource)
        {
            var copy = new MemoryStream();
            streamSource.CopyTo(copy);
            Bytes = copy.ToArray();
        }

        internal byte[] Bytes;
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
    }

    /// <summary>A snapshot of an element: it records which element was rendered.</summary>
    public sealed class WriteableBitmap : BitmapSource
    {
        /// <summary>
        /// The transform is ignored and no pixels are rendered, so only the element is kept,
        /// whereas Silverlight draws the element into the bitmap.
        /// </summary>
        public WriteableBitmap(UIElement element, Transform transform) { Element = element; }

        public UIElement Element { get; private set; }
    }
}

namespace System.Windows.Documents
{
    public abstract class Inline : DependencyObject
    {
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public double FontSize { get; set; } = 11;
        public Media.FontFamily FontFamily { get; set; }
    }

    [ContentProperty("Text")]
    public sealed class Run : Inline
    {
        public string Text { get; set; }
    }

    public sealed class LineBreak : Inline { }

    public sealed class InlineCollection : Collection<Inline> { }
}
