/*
 * Builds the contacts screen of a simulated Office 2003 interface. The constructor saves the XAML
 * margins of three toolbars. Localize later discards those toolbars and rebuilds them for a given
 * culture, then loads images, strings and tool tips. Navigation calls GoToView with this control's
 * Name and a target view name. That name is either a fixed string in the left-nav handlers or the
 * Tag of the clicked element. Localize relies on the saved margins and replaces the toolbar
 * fields, so click handling is removed before each rebuild and added again after it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TransitionCommon;
using System.Windows.Input;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Contacts : TransitionCommon.Office2003ControlBase
    {
        /// <summary>
        /// Margins taken from the XAML-defined toolbars, so the replacement toolbars created in
        /// Localize appear in the same place.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;

        public RootMenuToolbar_Contacts()
        {
            InitializeComponent();
            // Read here, before any Localize call swaps these toolbars for new instances.
            rootToolbarMargin = RootMenuToolbarContacts.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
        }

        /// <summary>
        /// Overridden Add Popup Child Window
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The point is taken in ChildPopupCanvas coordinates, because the child is placed
            // through Canvas.SetLeft and Canvas.SetTop on that canvas.
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void SetLeftNav()
        {

            // Contacts is shown as the selected left-nav entry and mail and calendar as
            // unselected, with visual transitions.
            VisualStateManager.GoToState(CoLeftNavMail, "UnSelected", true);
            VisualStateManager.GoToState(CoLeftNavCalendar, "UnSelected", true);
            VisualStateManager.GoToState(CoLeftNavContact, "IsSelected", true);

        }


        /// <summary>
        /// Main page, when started is culture neutral and is not given the
        /// cultre until it is embedded in the Test Area, so this routine
        /// is used to remove the current Templates and colors and re-add
        /// when the culture is known.
        /// </summary>
        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_Contacts_Background.png");
            LowerLeftBtn.Source = ConfigManager.GetIcon("Images/Large/LowerLeftBtn.jpg");
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // The old root toolbar is unhooked and removed before a fresh one is built. This stops
            // repeated Localize calls from stacking toolbars or click handlers.
            RemoveToolBarClickHandling(RootMenuToolbarContacts);
            Word2003.Children.Remove(RootMenuToolbarContacts);
            RootMenuToolbarContacts = new Office2003RootMenuToolBar();

            RootMenuToolbarContacts.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            RootMenuToolbarContacts.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            RootMenuToolbarContacts.Margin = rootToolbarMargin;

            Canvas.SetZIndex(RootMenuToolbarContacts, 20000);  // Root Toolbar always on top

            Word2003.Children.Add(RootMenuToolbarContacts);
            // Init must come before Load. Click handling is attached only after the toolbar is
            // loaded.
            RootMenuToolbarContacts.Init("RootMenuToolbarContacts", culture);
            RootMenuToolbarContacts.Load();
            AddToolBarClickHandling(RootMenuToolbarContacts);

            // The ref argument writes the newly built toolbar back into the field, so later code
            // such as the next lines works on the new instance.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarContacts", culture, System.Windows.HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarContacts", culture, System.Windows.HorizontalAlignment.Right, questionToolbarMargin);
            // This has to be set after UpdateButtonToolBar, because that call replaces
            // QuestionToolbar. Setting it earlier would change the discarded instance.
            QuestionToolbar.BackgroundOff = true;

            tbHowToUseTitle.Text = LibraryStringManager.GetStringByName("HowToUseContactsTitle");
            tbHowToUseTitle.FontSource = FontManager.FontSource;
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // When a parent view exists, the second row of the how-to-use grid gets a height of 40
            // and the home button is shown.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }

            // Bottom Items
            btnLeftNavNote.Content = ConfigManager.GetIcon("Images/Small/Notes.png");
            btnLeftNavFolder.Content = ConfigManager.GetIcon("Images/Small/Folders.png");
            btnLeftNavShortcuts.Content = ConfigManager.GetIcon("Images/Small/Shortcuts.png");

            // Each tool tip gets its own TextBlock, so the localized text uses the FontManager
            // font source and family.
            TextBlock tbLowerLeftBtnToolTip = new TextBlock();
            tbLowerLeftBtnToolTip.FontSource = FontManager.FontSource;
            tbLowerLeftBtnToolTip.FontFamily = FontManager.FontFamily;
            tbLowerLeftBtnToolTip.Text = LibraryStringManager.GetStringByName("TaskToolTip");
            LowerLeftBtnToolTip.Content = tbLowerLeftBtnToolTip;

            TextBlock tbNote = new TextBlock();
            tbNote.FontSource = FontManager.FontSource;
            tbNote.FontFamily = FontManager.FontFamily;
            tbNote.Text = LibraryStringManager.GetStringByName("NoteToolTip");
            btnLeftNavNoteToolTip.Content = tbNote;

            TextBlock tbFolder = new TextBlock();
            tbFolder.FontSource = FontManager.FontSource;
            tbFolder.FontFamily = FontManager.FontFamily;
            tbFolder.Text = LibraryStringManager.GetStringByName("FolderToolTip");
            btnLeftNavFolderToolTip.Content = tbFolder;

            TextBlock tbShortcuts = new TextBlock();
            tbShortcuts.FontSource = FontManager.FontSource;
            tbShortcuts.FontFamily = FontManager.FontFamily;
            tbShortcuts.Text = LibraryStringManager.GetStringByName("ShortcutToolTip");
            btnLeftNavShortcutsToolTip.Content = tbShortcuts;


            // Top Left Buttons
            VisualStateManager.GoToState(CoLeftNavContact, "IsSelected", false);
            CoLeftNavMail.Content = ConfigManager.GetIcon("Images/Large/Mail.png");
            CoLeftNavMail.Tag = LibraryStringManager.GetStringByName("lblMail");

            CoLeftNavCalendar.Content = ConfigManager.GetIcon("Images/Large/Calendar2.png");
            CoLeftNavCalendar.Tag = LibraryStringManager.GetStringByName("lblCalendar");

            CoLeftNavContact.Content = ConfigManager.GetIcon("Images/Large/Contact.png");
            CoLeftNavContact.Tag = LibraryStringManager.GetStringByName("lblContact");

            // The New Mail Message menu item is retargeted: its Tag becomes the view name
            // CalendarNewAppointmentMenuCtrl and NavToChild handles its clicks. If the item is not
            // found, nothing is wired.
            var mnuItem = RootMenuToolbarContacts.GetChildMenuItemRemoveClick("MenubarFileNewMailMessage");
            if (mnuItem != null)
            {
                mnuItem.Tag = "CalendarNewAppointmentMenuCtrl";
                mnuItem.Clicked += NavToChild;
            }

        }

        /// <summary>
        /// Follows the same remove, recreate, Init, Load and rehook steps as the root toolbar,
        /// parameterized by bar name, alignment and saved margin.
        /// </summary>
        void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// Adapts the EventHandler-shaped Clicked event to the routed overload by passing a new
        /// RoutedEventArgs. The routed overload ignores its event argument.
        /// </summary>
        protected void NavToChild(object sender, EventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs();
            NavToChild(sender, args);
        }

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            var item = sender as FrameworkElement;

            if (item != null)
            {
                // The target view name is the sender's Tag as a string. For the retargeted menu
                // item that is CalendarNewAppointmentMenuCtrl.
                GoToView(Name, string.Empty, item.Tag.ToString());
            }
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            // Home navigates to the parent view by its Name. Without a parent FrameworkElement no
            // navigation happens, but open root menus are still closed.
            FrameworkElement item = GetParentView() as FrameworkElement;

            if (item != null)
            {
                GoToView(Name, string.Empty, item.Name);
            }
            RootMenuToolbarContacts.closeMenus();

        }

        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            // Puts a checked toggle back into its IsChecked visual state when the pointer leaves
            // it.
            if (tb.IsChecked.Value)
                VisualStateManager.GoToState(tb, "IsChecked", true);
        }

        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            // The calendar and mail left-nav handlers navigate by fixed view names instead of
            // Tags.
            GoToView(Name, string.Empty, "CalendarMenuCtrl");
        }

        private void ToggleButtonMail(object sender, RoutedEventArgs e)
        {
            GoToView(Name, string.Empty, "MailMenuCtrl");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A null argument binds to the RoutedEventArgs overload, because it is more specific
            // than EventArgs. Navigation therefore uses the clicked button's Tag.
            NavToChild(sender, null);
        }

    }
}
