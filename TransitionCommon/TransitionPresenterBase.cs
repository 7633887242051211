/*
 * Shows a set of registered views, keeps named sequences and plays a sequence with a
 * DispatcherTimer that runs one step per tick. LoadDefaultView places the views and picks the
 * active one. Each step finds its target by name through GetElement and then selects a ribbon tab,
 * highlights a control, reveals a menu or fades in a backstage panel. Every change a step makes is
 * recorded in the highlighted, revealed and backstages lists. ClearAnimations stops playback and
 * transitions but leaves those changes in place; SequenceCleanup undoes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Serialization;
using Infusion.Silverlight.Controls.Ribbon;

namespace TransitionCommon
{
    /// <summary>
    /// A screen of views: it shows them, keeps the sequences, and plays a sequence's steps one
    /// after another.
    /// </summary>
    public class TransitionPresenterBase : UserControl
    {
        /// <summary>
        /// Time between steps. The first step runs one interval after RunSequence, so four steps
        /// run at 500, 1000, 1500 and 2000 ms, and Played is set at the 2500 ms tick.
        /// </summary>
        private const int StepMilliseconds = 500;
        private const int BackstageMilliseconds = 400;

        /// <summary>
        /// Snapshot per source element, kept until RenderElement is asked to capture again.
        /// </summary>
        private readonly Dictionary<FrameworkElement, WriteableBitmap> renders = new Dictionary<FrameworkElement, WriteableBitmap>();
        private readonly List<Control> highlighted = new List<Control>();
        /// <summary>
        /// Each visibility change paired with the value it replaced, in the order made, so cleanup
        /// can restore the values in reverse.
        /// </summary>
        private readonly List<KeyValuePair<UIElement, Visibility>> revealed = new List<KeyValuePair<UIElement, Visibility>>();
        private readonly List<Office2010ControlBase> backstages = new List<Office2010ControlBase>();
        /// <summary>
        /// The timer of the playing sequence; null when none is playing.
        /// </summary>
        private DispatcherTimer stepTimer;
        /// <summary>
        /// The view last made live; a Home step looks in it for the ribbon.
        /// </summary>
        private FrameworkElement activeView;

        public List<TransitionViewMetaData> Views { get; } = new List<TransitionViewMetaData>();

        public List<TransitionSequence> Sequences { get; private set; } = new List<TransitionSequence>();

        /// <summary>Localizes every registered view.</summary>
        public virtual void InitializeViews()
        {
            // Every registered control is cast to ITransitionView and localized with an empty
            // culture.
            foreach (TransitionViewMetaData view in Views)
                ((ITransitionView)view.GetControl()).Localize(string.Empty);
        }

        /// <summary>Reads the sequences from their XmlSerializer form.</summary>
        public void LoadXML(Stream stream)
        {
            // Replaces the whole list, so references to the earlier list no longer see changes.
            Sequences = (List<TransitionSequence>)new XmlSerializer(typeof(List<TransitionSequence>)).Deserialize(stream);
        }

        /// <summary>Puts the sequences' XML on the clipboard.</summary>
        public void SaveXML(string xml)
        {
            Clipboard.SetText(xml);
        }

        /// <summary>The sequence of that name; a new empty one is added when none has it.</summary>
        public TransitionSequence GetSequence(string name)
        {
            // Only the first sequence of a name is ever returned. A name with no match adds an
            // empty sequence, so looking one up also creates it.
            TransitionSequence sequence = Sequences.FirstOrDefault(s => s.Name == name);
            if (sequence == null)
            {
                sequence = new TransitionSequence { Name = name };
                Sequences.Add(sequence);
            }
            return sequence;
        }

        /// <summary>
        /// Plays the steps one after another; when they are done the sequence is marked played.
        /// </summary>
        public void RunSequence(TransitionSequence seq)
        {
            // The earlier timer is stopped so that two sequences never interleave; its sequence is
            // never marked played.
            if (stepTimer != null) stepTimer.Stop();
            // The steps are copied, so editing seq.Items during playback does not change what
            // plays.
            Queue<TransitionSequenceItem> steps = new Queue<TransitionSequenceItem>(seq.Items);
            // The closure stops its own local timer, which stays correct even after stepTimer has
            // been replaced.
            DispatcherTimer timer = stepTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(StepMilliseconds) };
            timer.Tick += (sender, e) =>
            {
                // One step per tick. The tick after the last step marks the sequence played; an
                // empty sequence is marked played at its first tick.
                if (steps.Count > 0)
                {
                    RunStep(steps.Dequeue());
                    return;
                }
                timer.Stop();
                stepTimer = null;
                seq.Played = true;
            };
            timer.Start();
        }

        private void RunStep(TransitionSequenceItem step)
        {
            // Home needs no target; every other command resolves step.Name across all views.
            FrameworkElement element = step.CommandType == TransitionCommandType.Home ? null : GetElement(step.Name);
            switch (step.CommandType)
            {
                case TransitionCommandType.Home:
                    // Home selects the first tab of the first OfficeRibbonBase found depth-first
                    // in the active view. It does nothing when there is no active view or no
                    // ribbon.
                    OfficeRibbonBase ribbon = activeView == null ? null : Descendants(activeView).OfType<OfficeRibbonBase>().FirstOrDefault();
                    if (ribbon != null) ribbon.RibbonControl.SelectedTabIndex = 0;
                    break;
                case TransitionCommandType.SelectTab:
                    Ribbon tabs = (Ribbon)element.Parent;
                    // The index counts only the RibbonTab children of the ribbon, so the third tab
                    // gets index 2 even when other children come before it.
                    tabs.SelectedTabIndex = tabs.Children.OfType<RibbonTab>().ToList().IndexOf((RibbonTab)element);
                    break;
                case TransitionCommandType.Highlight:
                    VisualStateManager.GoToState((Control)element, "Highlighted", true);
                    // Kept so SequenceCleanup can return the control to Normal.
                    highlighted.Add((Control)element);
                    break;
                case TransitionCommandType.ShowMenu:
                    // A panel is revealed itself; any other element reveals its parent, the
                    // container it sits in.
                    Reveal(element is Panel ? element : (FrameworkElement)element.Parent);
                    break;
                case TransitionCommandType.ShowBackstage:
                    Office2010ControlBase panel = (Office2010ControlBase)element;
                    // The panel is made hit-testable before the 400 ms fade-in. OnAnimatedIn is
                    // raised only if the fade completes; a fade stopped by ClearAnimations never
                    // raises it.
                    panel.IsHitTestVisible = true;
                    backstages.Add(panel);
                    AnimationUtil.BlurFadeElement(panel, false, BackstageMilliseconds, (sender, e) => panel.RaiseAnimatedIn());
                    break;
            }
        }

        /// <summary>Shows a menu: it and its collapsed containers are made visible, and the other menus they hold are collapsed.</summary>
        private void Reveal(FrameworkElement menu)
        {
            // Goes through SetVisibility so the change is recorded for cleanup.
            SetVisibility(menu, Visibility.Visible);
            // Walks up logical parents; child holds the element the walk came from.
            for (UIElement child = menu, parent = menu.Parent as UIElement; parent != null; child = parent, parent = (parent as FrameworkElement)?.Parent as UIElement)
            {
                // An ancestor that is already visible is left alone, siblings included, but the
                // walk continues above it.
                if (parent.Visibility == Visibility.Visible) continue;
                SetVisibility(parent, Visibility.Visible);
                // Siblings come from the visual tree. For a menu M in a collapsed container P that
                // also holds menus A and B, P becomes visible and A and B are collapsed, and all
                // three changes are recorded.
                foreach (UIElement other in Children(parent).Where(c => c != child)) SetVisibility(other, Visibility.Collapsed);
            }
        }

        private void SetVisibility(UIElement element, Visibility visibility)
        {
            // Records one entry per call, even for an element already recorded.
            revealed.Add(new KeyValuePair<UIElement, Visibility>(element, element.Visibility));
            element.Visibility = visibility;
        }

        /// <summary>Stops the playing sequence and the transitions still running.</summary>
        public void ClearAnimations()
        {
            if (stepTimer != null) stepTimer.Stop();
            stepTimer = null;
            // Stops every storyboard AnimationUtil is running, not only this presenter's;
            // highlights, menus and panels stay as they are.
            AnimationUtil.StopAll();
        }

        /// <summary>Undoes what the sequence showed: highlights, menus and backstage panels.</summary>
        public void SequenceCleanup()
        {
            // Returns to Normal without a visual transition.
            foreach (Control element in highlighted) VisualStateManager.GoToState(element, "Normal", false);
            highlighted.Clear();
            // Reverse order puts back the oldest value last. An element that started Collapsed,
            // was set Visible and then set Collapsed again gets Visible and then Collapsed, ending
            // as it began.
            for (int i = revealed.Count - 1; i >= 0; i--) revealed[i].Key.Visibility = revealed[i].Value;
            revealed.Clear();
            foreach (Office2010ControlBase panel in backstages)
            {
                // Backstage panels leave at once, without a fade, and OnAnimatedOut is raised for
                // each of them.
                panel.Visibility = Visibility.Collapsed;
                panel.IsHitTestVisible = false;
                panel.RaiseAnimatedOut();
            }
            backstages.Clear();
        }

        /// <summary>
        /// Places each view at its point: the default views shown and hit-testable, the others
        /// hidden, the backstage panels collapsed.
        /// </summary>
        public void LoadDefaultView()
        {
            foreach (TransitionViewMetaData view in Views)
            {
                FrameworkElement control = view.GetControl();
                // The position takes effect when the view sits in a Canvas.
                Canvas.SetLeft(control, view.Location.X);
                Canvas.SetTop(control, view.Location.Y);
                Canvas.SetZIndex(control, view.ZIndex);
                control.Visibility = view.IsBackstage ? Visibility.Collapsed : Visibility.Visible;
                // Views that are not default stay in the tree but are transparent and not
                // hit-testable. When several views are default, the last one becomes active.
                control.Opacity = view.IsDefault ? 1 : 0;
                control.IsHitTestVisible = view.IsDefault;
                if (view.IsDefault) activeView = control;
            }
        }

        /// <summary>A view of that name, else the first element of that name that a view's FindItem finds.</summary>
        public FrameworkElement GetElement(string name)
        {
            // View names are checked first, so a view wins over an item of the same name.
            foreach (TransitionViewMetaData view in Views)
                if (view.GetControl().Name == name) return view.GetControl();
            foreach (TransitionViewMetaData view in Views)
            {
                FrameworkElement control = view.GetControl();
                // 2003 views search their XAML and then their toolbars, and 2010 views search
                // their XAML; other controls are not searched. A match that is not a
                // FrameworkElement is skipped, and the search moves on to the next view.
                DependencyObject item = control is Office2003ControlBase ? ((Office2003ControlBase)control).FindItem(name)
                    : control is Office2010ControlBase ? ((Office2010ControlBase)control).FindItem(name) : null;
                if (item is FrameworkElement) return (FrameworkElement)item;
            }
            return null;
        }

        /// <summary>Shows that view alone.</summary>
        public void ActivateElement(FrameworkElement element)
        {
            foreach (TransitionViewMetaData view in Views)
            {
                // Every view, the default ones included, is hidden and made non-hit-testable
                // before the given one is made live.
                view.GetControl().Visibility = Visibility.Collapsed;
                view.GetControl().IsHitTestVisible = false;
            }
            ActivateView(element);
        }

        /// <summary>Makes a view live: visible, opaque and hit-testable.</summary>
        public void ActivateView(FrameworkElement view)
        {
            view.Visibility = Visibility.Visible;
            // Opacity is set explicitly because LoadDefaultView left views that are not default at
            // 0.
            view.Opacity = 1;
            view.IsHitTestVisible = true;
            activeView = view;
        }

        /// <summary>Shows a snapshot of the source in the image; the snapshot is kept and retaken when capture is true.</summary>
        public void RenderElement(FrameworkElement source, Image image, bool capture)
        {
            WriteableBitmap bitmap;
            // A new bitmap renders the source as it is now; otherwise the cached bitmap is reused
            // even if the source has changed since it was taken.
            if (capture || !renders.TryGetValue(source, out bitmap))
                renders[source] = bitmap = new WriteableBitmap(source, null);
            image.Source = bitmap;
        }

        /// <summary>Hides the drop-downs every 2003 view has opened.</summary>
        public void HideAllChildWindows()
        {
            // Only 2003 views have drop-downs to hide.
            foreach (TransitionViewMetaData view in Views)
                if (view.GetControl() is Office2003ControlBase) ((Office2003ControlBase)view.GetControl()).HideChildWindows();
        }

        internal static IEnumerable<UIElement> Children(DependencyObject element)
        {
            // Direct visual children, each cast to UIElement.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++) yield return (UIElement)VisualTreeHelper.GetChild(element, i);
        }

        /// <summary>
        /// Lazy depth-first, pre-order walk; the Home step depends on this order to take the first
        /// ribbon.
        /// </summary>
        internal static IEnumerable<UIElement> Descendants(DependencyObject element)
        {
            foreach (UIElement child in Children(element))
            {
                yield return child;
                foreach (UIElement d in Descendants(child)) yield return d;
            }
        }
    }
}
