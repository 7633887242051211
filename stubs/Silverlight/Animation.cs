// Stand-in for the Silverlight runtime: storyboards on the dispatcher's clock. An animation
// sets its From value when it begins and its To value when its Duration is up; then the
// storyboard raises Completed. Nothing is interpolated.
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        public event EventHandler Completed;
        internal void RaiseCompleted() => Completed?.Invoke(this, EventArgs.Empty);

        /// <summary>The time this timeline runs: its Duration, or one second when automatic.</summary>
        internal virtual TimeSpan Length => Duration.HasTimeSpan ? Duration.TimeSpan : TimeSpan.FromSeconds(1);
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);
        private static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), null);

        private object running;

        public Collection<Timeline> Children { get; } = new Collection<Timeline>();

        public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.SetValue(TargetProperty, target);
        public static void SetTargetName(Timeline element, string name) => element.SetValue(TargetNameProperty, name);
        public static string GetTargetName(Timeline element) => (string)element.GetValue(TargetNameProperty);
        public static void SetTargetProperty(Timeline element, PropertyPath path) => element.SetValue(TargetPropertyProperty, path);
        public static PropertyPath GetTargetProperty(Timeline element) => (PropertyPath)element.GetValue(TargetPropertyProperty);

        internal override TimeSpan Length => Duration.HasTimeSpan ? Duration.TimeSpan : (Children.Count == 0 ? TimeSpan.Zero : Children.Max(c => c.Length));

        public void Begin()
        {
            Stop();
            // Only DoubleAnimation children are applied. A nested Storyboard child still counts
            // toward Length, but its own animations never run, unlike in Silverlight.
            foreach (DoubleAnimation a in Children.OfType<DoubleAnimation>())
                if (a.From.HasValue) Apply(a, a.From.Value);
            running = Dispatcher.Schedule(Length, () =>
            {
                running = null;
                foreach (DoubleAnimation a in Children.OfType<DoubleAnimation>())
                    if (a.To.HasValue) Apply(a, a.To.Value);
                RaiseCompleted();
            });
        }

        /// <summary>
        /// This only cancels the pending end step, so values the animations already set stay on
        /// their targets. Silverlight's Stop returns animated properties to their values from
        /// before Begin.
        /// </summary>
        public void Stop()
        {
            if (running != null) Dispatcher.Cancel(running);
            running = null;
        }

        private void Apply(Timeline animation, double value)
        {
            DependencyObject target = (DependencyObject)animation.GetValue(TargetProperty) ?? (DependencyObject)GetValue(TargetProperty);
            string name = GetTargetName(animation) ?? GetTargetName(this);
            if (target == null && name != null) target = (animation.Scope ?? Scope)?.Find(name) as DependencyObject;
            PropertyPath path = GetTargetProperty(animation) ?? GetTargetProperty(this);
            if (target == null || path == null) throw new InvalidOperationException("Animation target is not set.");
            SetPath(target, path, value);
        }

        /// <summary>Sets a DependencyProperty, or walks a path such as "(UIElement.Projection).(PlaneProjection.RotationY)".</summary>
        internal static void SetPath(object target, PropertyPath path, double value)
        {
            string[] names = path.Property != null
                ? new[] { path.Property.Name }
                : Regex.Matches(path.Path, @"\(\w+\.(\w+)\)|(\w+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            for (int i = 0; i < names.Length - 1; i++)
                target = target.GetType().GetProperty(names[i]).GetValue(target);
            PropertyInfo property = target.GetType().GetProperty(names[names.Length - 1]);
            if (property != null) property.SetValue(target, Convert.ChangeType(value, property.PropertyType));
            else ((DependencyObject)target).SetValue(path.Property, value);
        }
    }
}
