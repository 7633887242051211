/*
 * Builds and localizes a calendar screen made of menu toolbars, a left navigation bar and help
 * text, and switches to other views on request. The constructor records the markup margins of
 * three toolbars. Localize can then be called repeatedly: for each toolbar it detaches click
 * handling, removes the old instance from the Word2003 panel, and creates, positions, initializes,
 * loads and rewires a new one. After that it fills images, tooltips and button tags from
 * ConfigManager and LibraryStringManager. Two standard-toolbar menu items are retagged and routed
 * to NavToChild, and the home and toggle handlers pass view names to GoToView.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Calendar : Office2003ControlBase
    {
        #region Member Fields

        /// <summary>
        /// Margins of the toolbars created by the markup. Localize discards those instances, so
        /// these saved values keep each replacement at the original position.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;

        #endregion

        #region Constructors

        public RootMenuToolbar_Calendar()
        {
            InitializeComponent();

            // Read after InitializeComponent, because the named elements are only assigned once
            // the markup has loaded.
            rootToolbarMargin = RootMenuToolbarCalendar.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the element to ChildPopupCanvas with its top-left corner at the given point in
        /// canvas coordinates. For example, point (120, 40) gives Left 120 and Top 40.
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        

        /// <summary>
        /// Shows calendar as the selected button and mail and contact as unselected, with animated
        /// transitions.
        /// </summary>
        public override void SetLeftNav()
        {
            VisualStateManager.GoToState(CaLeftNavContact, "UnSelected", true);
            VisualStateManager.GoToState(CaLeftNavMail, "UnSelected", true);
            VisualStateManager.GoToState(CaLeftNavCalendar, "IsSelected", true);
        }

        #region Localization

        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_MainCalendar_BG.png");
            LowerLeftBtn.Source = ConfigManager.GetIcon("Images/Large/LowerLeftBtn.jpg");
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");


            #region RootToolbarCalendar

            // Remove toolbars if they were init already
            RemoveToolBarClickHandling(RootMenuToolbarCalendar);
            // Click handling is removed before the old toolbar leaves the panel, so the discarded
            // instance stops raising clicks. Removing it first means repeated calls leave only one
            // root toolbar.
            Word2003.Children.Remove(RootMenuToolbarCalendar);
            RootMenuToolbarCalendar = new Office2003RootMenuToolBar();

            RootMenuToolbarCalendar.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarCalendar.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarCalendar.Margin = rootToolbarMargin;
            // A z-index of 20000 places the root menu toolbar above the standard toolbar, which
            // gets 5.
            Canvas.SetZIndex(RootMenuToolbarCalendar, 20000);
            
            Word2003.Children.Add(RootMenuToolbarCalendar);
            // The toolbar is added to the panel before Init and Load run with the bar name and
            // culture.
            RootMenuToolbarCalendar.Init("RootMenuToolbarCalendar", culture);
            
            // Loads the toolbar
            RootMenuToolbarCalendar.Load();

            // Add root toolbars click handling
            AddToolBarClickHandling(RootMenuToolbarCalendar);

            #endregion

            #region Standard Toolbar

            // Remove toolbars if they were init already
            RemoveToolBarClickHandling(StandardToolbar);
            Word2003.Children.Remove(StandardToolbar);
            StandardToolbar = new Office2003RootMenuButtonToolBar();

            StandardToolbar.VerticalAlignment = VerticalAlignment.Top;
            StandardToolbar.HorizontalAlignment = HorizontalAlignment.Left;
            StandardToolbar.Margin = standardToolbarMargin;

            Canvas.SetZIndex(StandardToolbar, 5);

            Word2003.Children.Add(StandardToolbar);
            StandardToolbar.Init("StandardToolbarCalendar", culture);

            // Loads the toolbar
            StandardToolbar.Load();

            // Add root toolbars click handling
            AddToolBarClickHandling(StandardToolbar);

            #endregion

            #region Question Toolbar

            // The question toolbar goes through the shared helper. It is passed by ref so this
            // field ends up holding the new instance. Unlike the two blocks above, no z-index is
            // set.
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarCalendar", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // Set after the helper returns, so it applies to the newly loaded toolbar rather than
            // the removed one.
            QuestionToolbar.BackgroundOff = true;


            tbHowToUseTitle.Text = LibraryStringManager.GetStringByName("HowToUseCalendarTitle");
            tbHowToUseTitle.FontSource = FontManager.FontSource;
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // Only when a parent view exists does the second help row get a height of 40 and the
            // home button become visible. Otherwise both keep their markup settings.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
            #endregion

            #region Left Nav

            btnLeftNavNote.Content = ConfigManager.GetIcon("Images/Small/Notes.png");
            btnLeftNavFolder.Content = ConfigManager.GetIcon("Images/Small/Folders.png");
            btnLeftNavShortcuts.Content = ConfigManager.GetIcon("Images/Small/Shortcuts.png");

            // Each tooltip gets its own TextBlock, since one element cannot be the content of
            // several tooltips.
            TextBlock ttCalendar = new TextBlock();
            ttCalendar.FontSource = FontManager.FontSource;
            ttCalendar.FontFamily = FontManager.FontFamily;
            ttCalendar.Text = LibraryStringManager.GetStringByName("TaskToolTip");

            TextBlock ttNote = new TextBlock();
            ttNote.FontSource = FontManager.FontSource;
            ttNote.FontFamily = FontManager.FontFamily;
            ttNote.Text = LibraryStringManager.GetStringByName("NoteToolTip");

            TextBlock ttFolder = new TextBlock();
            ttFolder.FontSource = FontManager.FontSource;
            ttFolder.FontFamily = FontManager.FontFamily;
            ttFolder.Text = LibraryStringManager.GetStringByName("FolderToolTip");

            TextBlock ttShortcut = new TextBlock();
            ttShortcut.FontSource = FontManager.FontSource;
            ttShortcut.FontFamily = FontManager.FontFamily;
            ttShortcut.Text = LibraryStringManager.GetStringByName("ShortcutToolTip");

            // The lower-left button receives the tooltip built from the TaskToolTip string.
            LowerLeftBtnToolTip.Content = ttCalendar;
            btnLeftNavNoteToolTip.Content = ttNote;
            btnLeftNavFolderToolTip.Content = ttFolder;
            btnLeftNavShortcutsToolTip.Content = ttShortcut;

            //Calendar Buttons
            CaLeftNavMail.Content = ConfigManager.GetIcon("Images/Large/Mail.png");
            CaLeftNavMail.Tag = LibraryStringManager.GetStringByName("lblMail");

            CaLeftNavCalendar.Content = ConfigManager.GetIcon("Images/Large/Calendar2.png");
            CaLeftNavCalendar.Tag = LibraryStringManager.GetStringByName("lblCalendar");

            CaLeftNavContact.Content = ConfigManager.GetIcon("Images/Large/Contact.png");
            CaLeftNavContact.Tag = LibraryStringManager.GetStringByName("lblContact");

            // Passing false selects the calendar button without a transition animation, unlike
            // SetLeftNav.
            VisualStateManager.GoToState(CaLeftNavCalendar, "IsSelected", false);

            #endregion

            #region File menu hookups

            // These lookups run on the toolbar created above. A null result simply skips that
            // item. The Tag holds a view name and Clicked is routed to NavToChild.
            MenuItem viewAppointmentMenuItem = StandardToolbar.GetChildMenuItemRemoveClick("CalendarStandardToolbarNewAppointment");
            if (viewAppointmentMenuItem != null)
            {
                viewAppointmentMenuItem.Tag = "CalendarNewAppointmentMenuCtrl";
                viewAppointmentMenuItem.Clicked += new EventHandler(NavToChild);
            }

            MenuItem viewMeetingMenuItem = StandardToolbar.GetChildMenuItemRemoveClick("CalendarStandardToolbarNewMeeting");
            if (viewMeetingMenuItem != null)
            {
                viewMeetingMenuItem.Tag = "CalendarNewMeetingMenuCtrl";
                viewMeetingMenuItem.Clicked += new EventHandler(NavToChild);
            }
                    
            #endregion
        }

        /// <summary>
        /// Replaces a button menu toolbar in the same order as the blocks in Localize: unhook,
        /// remove, create, position, add, Init, Load, rehook. Without ref, only the local copy
        /// would point at the new toolbar. The caller's field would still reference the removed
        /// one.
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

        #endregion


        #endregion

        #region Event Handling

        /// <summary>
        /// Navigates to the parent view by its element Name, but only when GetParentView yields a
        /// FrameworkElement. The root toolbar's menus are closed in either case.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            var ele = GetParentView() as FrameworkElement;
            if (ele != null)
                GoToView(this.Name, string.Empty, ele.Name);


            this.RootMenuToolbarCalendar.closeMenus();

        }

        /// <summary>
        /// Switches from this view to the view named MailMenuCtrl, passing an empty string as the
        /// middle argument.
        /// </summary>
        private void ToggleButtonMail(object sender, RoutedEventArgs e)
        {
            GoToView(this.Name, string.Empty, "MailMenuCtrl");
        }

        /// <summary>
        /// Same as the mail toggle, but targets the view named ContactsMenuCtrl.
        /// </summary>
        private void ToggleButtonContact(object sender, RoutedEventArgs e)
        {
            GoToView(this.Name, string.Empty, "ContactsMenuCtrl");
        }
        #endregion
    }
}
