/*
 * Builds and starts storyboards for two transitions: a blur-fade that animates Opacity together
 * with a BlurEffect radius, and a flip that animates a PlaneProjection property together with
 * Opacity. Both go through Add and Begin. Begin records every running storyboard in one shared
 * static list, so StopAll can halt them all at once. Utility turns an object into indented XML
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Xml;
using System.Xml.Serialization;

namespace TransitionCommon
{
    /// <summary>The storyboards of the transitions: blur-fades and flips.</summary>
    public static class AnimationUtil
    {
        private const int FlipMilliseconds = 600;
        /// <summary>
        /// Storyboards begun and not yet completed; Begin adds them and their Completed removes
        /// them.
        /// </summary>
        private static readonly List<Storyboard> running = new List<Storyboard>();

        /// <summary>Fades an element in (made visible first) or out, blurring it while it fades.</summary>
        public static void BlurFadeElement(UIElement element, bool fadeOut, int milliseconds, EventHandler completed)
        {
            if (!fadeOut) element.Visibility = Visibility.Visible;
            BlurEffect blur = new BlurEffect();
            // A new BlurEffect replaces any effect the element had, and it stays on the element
            // after the storyboard ends.
            element.Effect = blur;
            Storyboard sb = new Storyboard();
            // Fading out starts from the current opacity, so an element at 0.5 goes from 0.5 to 0
            // while the blur goes from 0 to 10; fading in always goes from 0 to 1 with the blur
            // from 10 to 0.
            Add(sb, element, new PropertyPath("Opacity"), fadeOut ? element.Opacity : 0, fadeOut ? 0 : 1, milliseconds);
            Add(sb, blur, new PropertyPath("Radius"), fadeOut ? 0 : 10, fadeOut ? 10 : 0, milliseconds);
            Begin(sb, completed);
        }

        /// <summary>Turns an element about the projection property from one angle to another while its opacity changes.</summary>
        public static void FlipElement(UIElement element, object property, double from, double to, double opacityFrom, double opacityTo, EventHandler completed)
        {
            PlaneProjection projection = element.Projection as PlaneProjection;
            if (projection == null) element.Projection = projection = new PlaneProjection();
            Storyboard sb = new Storyboard();
            Add(sb, projection, new PropertyPath(property), from, to, FlipMilliseconds);
            Add(sb, element, new PropertyPath("Opacity"), opacityFrom, opacityTo, FlipMilliseconds);
            Begin(sb, completed);
        }

        /// <summary>Stops every transition still running; their Completed handlers do not run.</summary>
        internal static void StopAll()
        {
            // A stopped storyboard does not run its Completed handlers, including the one that
            // would remove it from the list, so the list is emptied here.
            foreach (Storyboard sb in running.ToArray()) sb.Stop();
            running.Clear();
        }

        private static void Add(Storyboard sb, DependencyObject target, PropertyPath property, double from, double to, int milliseconds)
        {
            DoubleAnimation animation = new DoubleAnimation { From = from, To = to, Duration = TimeSpan.FromMilliseconds(milliseconds) };
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, property);
            sb.Children.Add(animation);
        }

        private static void Begin(Storyboard sb, EventHandler completed)
        {
            // This removal handler is attached before the caller's, so the storyboard has already
            // left the list when the caller's handler runs.
            sb.Completed += (sender, e) => running.Remove(sb);
            if (completed != null) sb.Completed += completed;
            running.Add(sb);
            sb.Begin();
        }
    }

    public static class Utility
    {
        /// <summary>The XmlSerializer form of an object, without declaration or namespaces.</summary>
        public static string SerializeToString(object obj)
        {
            XmlSerializerNamespaces none = new XmlSerializerNamespaces();
            none.Add(string.Empty, string.Empty);
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                new XmlSerializer(obj.GetType()).Serialize(writer, obj, none);
            return text.ToString();
        }
    }
}
