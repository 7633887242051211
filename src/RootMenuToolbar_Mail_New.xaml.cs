/*
 * Shows a 2003-style new-mail screen whose toolbars are rebuilt on each localization. The
 * constructor saves the margins of the four toolbars declared in XAML. Localize sets the
 * background and texts, then swaps each toolbar for a new instance placed at its saved margin.
 * Each new instance is initialized for the culture and loaded, and its click handling is wired
 * again. The navigation handlers send the view either to the target named in a sender's Tag or to
 * the parent view.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TransitionCommon;
using System.Windows.Browser;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Mail_New : Office2003ControlBase
    {
        /// <summary>
        /// Layout taken from the XAML toolbars, which Localize discards; the rebuilt instances
        /// reuse these margins so their positions do not change.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness formatToolbarMargin;

        public RootMenuToolbar_Mail_New()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the named toolbars exist only after it has
            // run.
            rootToolbarMargin = RootMenuToolbarMailNew.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            formatToolbarMargin = FormattingToolbar.Margin;		
        }

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The element is placed at point in ChildPopupCanvas coordinates through the Canvas
            // attached properties.
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void Localize(string culture)
        {
            this.ImageBackground.Source = TransitionCommon.ConfigManager.GetIcon("Images/Large/2003_NewMail_BG.png");
            TryAnother2.Text = TransitionCommon.LibraryStringManager.GetStringByName("StartOver");

            // Normally we would be able to just call RootMenuToolbarMailNew.Load() to do more localization
            // In this case, we are reloading the toolbar because of its initial z-index
            RemoveToolBarClickHandling(RootMenuToolbarMailNew);
            // Click handling is removed from the old instance before it leaves MailNew2003; the
            // new instance gets it only after Init and Load.
            MailNew2003.Children.Remove(RootMenuToolbarMailNew);
            RootMenuToolbarMailNew = new Office2003RootMenuToolBar();
            RootMenuToolbarMailNew.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarMailNew.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarMailNew.Margin = rootToolbarMargin;
            // A z-index of 20000 stacks the root menu toolbar above siblings in MailNew2003 with
            // lower z-indexes.
            Canvas.SetZIndex(RootMenuToolbarMailNew, 20000);
            MailNew2003.Children.Add(RootMenuToolbarMailNew);
            RootMenuToolbarMailNew.Init("RootMenuToolbarMailNew", culture);
            RootMenuToolbarMailNew.Load();
            AddToolBarClickHandling(RootMenuToolbarMailNew);

            // Each call replaces the field through ref, so afterwards StandardToolbar,
            // FormattingToolbar and QuestionToolbar name the new instances.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarMailNew", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref FormattingToolbar, "FormattingToolbarMailNew", culture, HorizontalAlignment.Left, formatToolbarMargin);
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarMailNew", culture, HorizontalAlignment.Right, questionToolbarMargin);
			
			// Set after the rebuild; set earlier, it would land on the discarded QuestionToolbar
			// instance.
			QuestionToolbar.BackgroundOff = true;
            tbHowToUse.Text = TransitionCommon.LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;
            // The taller second row and the home button appear only when a parent view exists.
            if (ParentView != null)
            {
                this.gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The ref parameter lets this method replace the caller's toolbar field.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            // Normally we would be able to just call QuestionToolbar.Load() to do more localization
            // In this case, we are reloading the toolbar because of HorizontalAlignment change
            RemoveToolBarClickHandling(toolbar);
            MailNew2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            MailNew2003.Children.Add(toolbar);
            // Init gets the bar name and culture before Load runs.
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            // The target view name is read from the sender's Tag.
            FrameworkElement fEle = sender as FrameworkElement;
            if (fEle != null)
                this.GoToView(this.Name, string.Empty, fEle.Tag.ToString());
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            // The view moves only if the parent view is a FrameworkElement, but the root toolbar
            // menus close in both cases.
            FrameworkElement fparent = this.GetParentView() as FrameworkElement;
            if (fparent != null)
                this.GoToView(this.Name, string.Empty, fparent.Name);
            RootMenuToolbarMailNew.closeMenus();
        }
    }
}
