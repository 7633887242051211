/*
 * Office 2003-style mail screen that rebuilds its three toolbars on each Localize, fills in
 * localized images, labels and tooltips, and routes chosen toolbar buttons and menu items to other
 * views. The constructor records the margins the XAML gave each toolbar, and Localize reuses them
 * when it replaces the root, standard and question toolbars with fresh instances. The hijack
 * tables are walked only after the new toolbars exist, so click redirection attaches to the
 * current instances. SetLeftNav keeps the Mail navigation button marked selected and runs both
 * when the template is applied and at the end of Localize.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Mail : Office2003ControlBase
    {

        //default constructor
        public RootMenuToolbar_Mail()
        {
            InitializeComponent();

            // Captured once from the XAML-created toolbars; each rebuild in Localize assigns these
            // back so the replacement sits where the original did.
            rootToolbarMargin = RootMenuToolbarMail.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;

            VisualStateManager.GoToState(MLeftNavMail, "IsSelected", true);

        }

        /// <summary>
        /// Layout positions read in the constructor and never changed afterwards.
        /// </summary>
        Thickness rootToolbarMargin;
        Thickness questionToolbarMargin;
        Thickness standardToolbarMargin;


        /// <summary>
        ///  Add a popup window to Main Canvas
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="point"></param>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The element becomes a child of ChildPopupCanvas and is placed through the Left and
            // Top attached properties, so point is measured from that canvas's top-left corner.
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Reapplies the left navigation states, first set in the constructor, once the
            // template has been applied.
            SetLeftNav();
          
        }
        /// <summary>
        /// Fix navigation bar icons
        /// </summary>
        public override void SetLeftNav()
        {
            // Calendar and contact are reset to UnSelected and mail set to IsSelected, with
            // transitions; repeating the three calls gives the same end state.
            VisualStateManager.GoToState(MLeftNavCalendar, "UnSelected", true);
            VisualStateManager.GoToState(MLeftNavContact, "UnSelected", true);
            VisualStateManager.GoToState(MLeftNavMail, "IsSelected", true);

        }

        //localize all toolbars
        public override void Localize(string culture)
        {

                // The culture argument only reaches the toolbar Init calls; images come from
                // ConfigManager and strings from LibraryStringManager.
                this.ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_MainMail_Background.png");
                this.LowerLeftBtn.Source = ConfigManager.GetIcon("Images/Large/LowerLeftBtn.jpg");
                this.TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

                // Remove the toolbar to free the existing resource
                RemoveToolBarClickHandling(RootMenuToolbarMail);
                // The old root toolbar is detached from click handling and removed, and the field
                // then points at a new instance that is placed in Word2003 before Init and Load
                // run, the same order UpdateButtonToolBar uses.
                Word2003.Children.Remove(RootMenuToolbarMail);
                RootMenuToolbarMail = new Office2003RootMenuToolBar();
                RootMenuToolbarMail.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                RootMenuToolbarMail.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                RootMenuToolbarMail.Margin = rootToolbarMargin;
                // A ZIndex of 20000 draws the root menu above any sibling in Word2003 with a lower
                // ZIndex.
                Canvas.SetZIndex(RootMenuToolbarMail, 20000);
                Word2003.Children.Add(RootMenuToolbarMail);
                RootMenuToolbarMail.Init("RootMenuToolbarMail", culture);
                RootMenuToolbarMail.Load();
                // Handling is re-added last, mirroring the removal done before the old toolbar was
                // dropped.
                AddToolBarClickHandling(RootMenuToolbarMail);

                // Passed by ref, so StandardToolbar and QuestionToolbar themselves are replaced;
                // the AnimatedElements and HijackButtonClick calls below therefore act on the new
                // standard toolbar.
                UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarMail", culture, System.Windows.HorizontalAlignment.Left, standardToolbarMargin);
                UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbar", culture, System.Windows.HorizontalAlignment.Right, questionToolbarMargin);
                // Set after the rebuild because a value given to the replaced instance is lost
                // with it.
                QuestionToolbar.BackgroundOff = true;

                #region "HowToUse"

                this.tbHowToUseTitle.Text = LibraryStringManager.GetStringByName("HowToUseMailTitle");
                this.tbHowToUseTitle.FontSource = FontManager.FontSource;
                this.tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
                this.tbHowToUse.FontSource = FontManager.FontSource;

                #endregion

                #region "Add Home Button"

                // The home button is shown and row 1 of gridHowToUse opened to 40 pixels only when
                // a ParentView exists; otherwise both keep their XAML settings.
                if (ParentView != null)
                {
                    this.gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                    this.btnHome.Visibility = System.Windows.Visibility.Visible;
                }

                #endregion

                this.btnLeftNavNote.Content = ConfigManager.GetIcon("Images/Small/Notes.png");

                this.btnLeftNavFolder.Content = ConfigManager.GetIcon("Images/Small/Folders.png");

                this.btnLeftNavShortcuts.Content = ConfigManager.GetIcon("Images/Small/Shortcuts.png");

                // Each tooltip gets its own TextBlock carrying the shared font source and family,
                // so the localized text renders in that font.
                TextBlock tbLowerLeft2 = new TextBlock();
                tbLowerLeft2.FontSource = FontManager.FontSource;
                tbLowerLeft2.FontFamily = FontManager.FontFamily;
                tbLowerLeft2.Text = LibraryStringManager.GetStringByName("TaskToolTip");

                LowerLeftBtnToolTip.Content = tbLowerLeft2;

                TextBlock tbBtnLeftNavNote = new TextBlock();
                tbBtnLeftNavNote.FontSource = FontManager.FontSource;
                tbBtnLeftNavNote.FontFamily = FontManager.FontFamily;
                tbBtnLeftNavNote.Text = LibraryStringManager.GetStringByName("NoteToolTip");

                btnLeftNavNoteToolTip.Content = tbBtnLeftNavNote;

                TextBlock tbBtnLeftNavFolder = new TextBlock();
                tbBtnLeftNavFolder.FontSource = FontManager.FontSource;
                tbBtnLeftNavFolder.FontFamily = FontManager.FontFamily;
                tbBtnLeftNavFolder.Text = LibraryStringManager.GetStringByName("FolderToolTip");

                btnLeftNavFolderToolTip.Content = tbBtnLeftNavFolder;

                TextBlock tbBtnLeftNavShortcuts = new TextBlock();
                tbBtnLeftNavShortcuts.FontSource = FontManager.FontSource;
                tbBtnLeftNavShortcuts.FontFamily = FontManager.FontFamily;
                tbBtnLeftNavShortcuts.Text = LibraryStringManager.GetStringByName("ShortcutToolTip");

                btnLeftNavShortcutsToolTip.Content = tbBtnLeftNavShortcuts;


                // Mail is marked selected here and again by SetLeftNav at the end of this method.
                VisualStateManager.GoToState(MLeftNavMail, "IsSelected", true);

                MLeftNavMail.Content = ConfigManager.GetIcon("Images/Large/Mail.png");
                MLeftNavMail.Tag = LibraryStringManager.GetStringByName("lblMail");

                MLeftNavCalendar.Content = ConfigManager.GetIcon("Images/Large/Calendar2.png");
                MLeftNavCalendar.Tag = LibraryStringManager.GetStringByName("lblCalendar");
                
                MLeftNavContact.Content = ConfigManager.GetIcon("Images/Large/Contact.png");
                MLeftNavContact.Tag = LibraryStringManager.GetStringByName("lblContact");
                
               
                // Wire up TOC menu items to navigate to different views
                HijackButtons.Clear();
                // Keys are element names in the standard toolbar and values are target view names;
                // Reply and ReplyAll both lead to MailReplyMenuCtrl.
                HijackButtons.Add("MailStandardToolbarMailNew", "MailNewMenuCtrl");
                HijackButtons.Add("MailStandardToolbarReply", "MailReplyMenuCtrl");
                HijackButtons.Add("MailStandardToolbarReplyAll", "MailReplyMenuCtrl");


                // Use this when doing animation else the animation will be stopped when mouse enter and leave the button            
                StandardToolbar.AnimatedElements.Add("MailStandardToolbarMailNew");
                StandardToolbar.AnimatedElements.Add("MailStandardToolbarReply");
                StandardToolbar.AnimatedElements.Add("MailStandardToolbarReplyAll");
              

                // Cleared before filling so a repeated Localize does not add the same key twice.
                HijackMenuItems.Clear();
                HijackMenuItems.Add("MenubarFileNewMailMessage", "MailNewMenuCtrl");

                // Menu items are redirected on the rebuilt root toolbar and buttons on the rebuilt
                // standard toolbar, each to the view name stored under its key.
                foreach (string key in HijackMenuItems.Keys)
                {
                    HijackMenuItemClick(RootMenuToolbarMail, key, HijackMenuItems[key]);
                }

                foreach (string key in HijackButtons.Keys)
                {
                    HijackButtonClick(StandardToolbar, key, HijackButtons[key]);
                }



            // Runs last so the nav buttons end in the mail-selected state after everything above
            // has been replaced.
            SetLeftNav();

        }

        /// <summary>
        /// Update and re-initialize the toolbar, then add it back to the canvas
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="barName"></param>
        /// <param name="culture"></param>
        /// <param name="hortAlign"></param>
        /// <param name="margin"></param>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            // Handling comes off the old instance before it leaves Word2003, and the ref parameter
            // is then pointed at a new toolbar so the caller's field holds the replacement.
            RemoveToolBarClickHandling(toolbar);

            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            // The saved margin places the new toolbar exactly where the XAML placed the original,
            // for example the right-aligned question toolbar keeps its offset from the right edge.
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);


            // Init toolbar
            toolbar.Init(barName, culture);
            toolbar.Load();

            // Add toolbar click handling
            AddToolBarClickHandling(toolbar);
        }


        #region "JumpOut"

        /// <summary>
        /// Button_ClickHome takes the button back to the Home Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            // Navigation runs only when the parent view is a FrameworkElement, because its Name is
            // the target; the root toolbar's menus are closed either way.
            if (this.GetParentView() as System.Windows.FrameworkElement != null)
            {
                GoToView(this.Name, string.Empty,
                ((FrameworkElement)this.GetParentView()).Name);
            }

            RootMenuToolbarMail.closeMenus();
        }

        #endregion

        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            // Switches to CalendarMenuCtrl without touching the calendar button's visual state.
            GoToView(this.Name, string.Empty, "CalendarMenuCtrl");
        }

        private void ToggleButtonContact(object sender, RoutedEventArgs e)
        {
            // The contact button is put back to UnSelected before navigating to ContactsMenuCtrl;
            // the calendar handler has no such step.
            VisualStateManager.GoToState(MLeftNavContact, "UnSelected", true);
            GoToView(this.Name, string.Empty, "ContactsMenuCtrl");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hands the clicked element to NavToChild with no event arguments.
            NavToChild(sender, null);
        }

    }


}
