/*
 * Builds the mail-reply Office 2003 screen. Localize discards the root menu toolbar and the
 * standard, formatting and question toolbars, then recreates each one from culture-specific data.
 * Each new toolbar is placed at the margin that the constructor read from the markup layout. Child
 * popups are positioned on a shared canvas. Clicking an element navigates to the view named in its
 * Tag, and the home button returns to the parent view and closes any open root menus.
 */
using System.Windows.Controls;
using System.Windows;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    /// <summary>
    /// RootMenu - adds flyout support and "Go to child" navigate in quickstyles.
    /// </summary>
    public partial class RootMenuToolbar_Mail_Reply : Office2003ControlBase
    {
        public RootMenuToolbar_Mail_Reply()
        {
            InitializeComponent();

            // Localize replaces these toolbars with new instances that have default margins, so
            // their layout positions are read here, while the markup-created toolbars still exist.
            rootToolbarMargin = RootMenuToolbarMailReply.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            formatToolbarMargin = FormattingToolbar.Margin;
        }

        /// <summary>
        /// Thickness is a struct, so these hold copies that later margin changes on the toolbars do
        /// not affect. Every call to Localize reuses them.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness formatToolbarMargin;


        /// <summary>
        /// The element is placed at the point's coordinates in ChildPopupCanvas's space.
        /// </summary>
        public override void AddChildWindow(System.Windows.FrameworkElement ele, Point point)
        {
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        #region IOffice2003Control Members

        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_ReplyMail_BG.png");

            // The old toolbar's click handling is detached before it is removed, so it stops
            // reacting once it is replaced.
            RemoveToolBarClickHandling(RootMenuToolbarMailReply);
            this.Word2003.Children.Remove(RootMenuToolbarMailReply);
            RootMenuToolbarMailReply = new Office2003RootMenuToolBar();
            RootMenuToolbarMailReply.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarMailReply.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarMailReply.Margin = rootToolbarMargin;
            Canvas.SetZIndex(RootMenuToolbarMailReply, 20000); //drag menu make another menu show up when click overflow arrow
            this.Word2003.Children.Add(RootMenuToolbarMailReply);
            // Init gets the toolbar's data name and culture before Load fills it.
            RootMenuToolbarMailReply.Init("RootMenuToolbarMailReply", culture);
            RootMenuToolbarMailReply.Load();
            AddToolBarClickHandling(RootMenuToolbarMailReply);

            // The toolbar fields are passed by ref so that each field points to the new toolbar;
            // otherwise it would keep referring to the removed one.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarMailReply", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref FormattingToolbar, "FormattingToolbarMailReply", culture, HorizontalAlignment.Left, formatToolbarMargin);
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarMailReply", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // This is set only after the question toolbar has been recreated, because a new
            // instance would not carry it over.
            QuestionToolbar.BackgroundOff = true;
            
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;
            if (this.ParentView != null) //not go "Back to Welcome", make the "Having trouble?" anchor on the top some
            {
                // Gives the second row a fixed height of 40 pixels and shows the home button.
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Uses the same remove-recreate-reload order as the root toolbar, with caller-supplied
        /// alignment and margin.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// Navigates from this view to the view named by the sender's Tag, so every element wired
        /// to this handler needs a non-null Tag.
        /// </summary>
        private void NavToChild(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement)
            GoToView(Name, string.Empty, ((FrameworkElement)sender).Tag.ToString());
        }



        #endregion

        /// <summary>
        /// If the parent view is not a FrameworkElement, no navigation happens, but the root menus
        /// are still closed.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            FrameworkElement parent = GetParentView() as FrameworkElement;
            if (parent != null)
                GoToView(base.Name, string.Empty, parent.Name);
            RootMenuToolbarMailReply.closeMenus();
        }
    }
}
