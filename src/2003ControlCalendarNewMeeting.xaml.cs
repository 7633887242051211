/*
 * Builds the 2003-style new-meeting calendar screen. The constructor records the layout margins of
 * the root toolbar and nine button toolbars. Localize then throws each of those toolbars away and
 * creates a fresh one at its recorded margin, initialised for the given culture, with click
 * handling reattached. The margins are captured once, before any Localize call, so repeated
 * localisations keep every toolbar in its original place. The navigation handlers send this view
 * to another one, chosen by a clicked element's Tag, by the parent view's name, or by a fixed
 * calendar view name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using Infusion.Silverlight;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Calendar_NewMeeting : Office2003ControlBase
    {

        /// <summary>
        /// These margins are read from the XAML-created toolbars in the constructor. Localize
        /// replaces those toolbar objects, so these copies are the only record of where each
        /// replacement belongs.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness labelToolbarMargin;
        private Thickness allDayToolbarMargin;
        private Thickness reminderToolbarMargin;
        private Thickness showTimeToolbarMargin;
        private Thickness contactsToolbarMargin;
        private Thickness categoriesToolbarMargin;
        private Thickness privateToolbarMargin;
        private Thickness schedulingToolbarMargin;

        public RootMenuToolbar_Calendar_NewMeeting()
        {
            InitializeComponent();
            // This runs after InitializeComponent because the named toolbars exist only once the
            // XAML has been loaded.
            rootToolbarMargin = RootMenuToolbarCalendarNewMeeting.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            labelToolbarMargin = MeetingLabelToolbar.Margin;
            allDayToolbarMargin = MeetingAllDayToolbar.Margin;
            reminderToolbarMargin = MeetingReminderToolbar.Margin;
            showTimeToolbarMargin = MeetingShowTimeToolbar.Margin;
            contactsToolbarMargin = MeetingContactsToolbar.Margin;
            categoriesToolbarMargin = MeetingCategoriesToolbar.Margin;
            privateToolbarMargin = MeetingPrivateToolbar.Margin;
            schedulingToolbarMargin = MeetingSchedulingToolbar.Margin;
        }
        #region ParentView View implementation
        /// <summary>
        /// Places a child element on the popup canvas with its top-left corner at the given point,
        /// in canvas coordinates.
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }
        #endregion

        #region View implementation

        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_Calendar_NewMeeting_Background.png");

            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // The root toolbar is rebuilt rather than updated. Its handlers are detached and the
            // old instance is removed from Word2003 first, so the discarded toolbar neither raises
            // clicks nor stays in the visual tree.
            RemoveToolBarClickHandling(RootMenuToolbarCalendarNewMeeting);
            Word2003.Children.Remove(RootMenuToolbarCalendarNewMeeting);
            RootMenuToolbarCalendarNewMeeting = new Office2003RootMenuToolBar();
            RootMenuToolbarCalendarNewMeeting.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            RootMenuToolbarCalendarNewMeeting.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            RootMenuToolbarCalendarNewMeeting.Margin = rootToolbarMargin;
            // A z-index of 20000 draws the root toolbar above the other children of Word2003 that
            // have a lower z-index.
            Canvas.SetZIndex(RootMenuToolbarCalendarNewMeeting, 20000);
            Word2003.Children.Add(RootMenuToolbarCalendarNewMeeting);
            // Init gets the toolbar's name and the culture after the control has been added and
            // before Load. UpdateButtonToolBar follows the same order.
            RootMenuToolbarCalendarNewMeeting.Init("RootMenuToolbarCalendarNewMeeting", culture);
            RootMenuToolbarCalendarNewMeeting.Load();
            AddToolBarClickHandling(RootMenuToolbarCalendarNewMeeting);


            // Each call writes a new instance into its field through ref, so later handlers see
            // the replacement. The overload is chosen by the field's declared type, either
            // Office2003ButtonMenuToolbar or Office2003ButtonMenuToolbarSingle.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, standardToolbarMargin);

            UpdateButtonToolBar(ref MeetingLabelToolbar, "LabelToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, labelToolbarMargin);
            UpdateButtonToolBar(ref MeetingAllDayToolbar, "AllDayToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, allDayToolbarMargin);
            UpdateButtonToolBar(ref MeetingReminderToolbar, "ReminderToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, reminderToolbarMargin);
            UpdateButtonToolBar(ref MeetingShowTimeToolbar, "ShowTimeToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, showTimeToolbarMargin);
            UpdateButtonToolBar(ref MeetingContactsToolbar, "ContactsToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, contactsToolbarMargin);
            UpdateButtonToolBar(ref MeetingCategoriesToolbar, "CategoriesToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, categoriesToolbarMargin);
            UpdateButtonToolBar(ref MeetingPrivateToolbar, "PrivateToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, privateToolbarMargin);
            UpdateButtonToolBar(ref MeetingSchedulingToolbar, "SchedulingToolbarCalendarNewMeeting", culture, System.Windows.HorizontalAlignment.Left, schedulingToolbarMargin);
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // Only a hosted view gets a 40-pixel second row in the how-to-use grid and a visible
            // home button, which gives Button_ClickHome a way back.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = System.Windows.Visibility.Visible;
            }

        }
        #endregion
        /// <summary>
        /// Replaces a toolbar in four steps: detach its clicks, remove the old control from
        /// Word2003, add a new one aligned to the top with the given horizontal alignment and
        /// margin, then Init, Load and reattach clicks. The ref parameter stores the new instance
        /// in the caller's field; without it the field would still point at the removed control.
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
        /// Runs the same replacement sequence as the overload above, for fields of type
        /// Office2003ButtonMenuToolbarSingle.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbarSingle toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbarSingle();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;

            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// Adapter for events that supply plain EventArgs. It forwards to the routed overload with
        /// a fresh RoutedEventArgs, which that overload does not read.
        /// </summary>
        protected void NavToChild(object sender, EventArgs e)
        {
            NavToChild(sender, new RoutedEventArgs());
        }
        /// <summary>
        /// Navigates from this view to the view named by the sender's Tag. A sender that is not a
        /// FrameworkElement is ignored.
        /// </summary>
        private void NavToChild(object sender, RoutedEventArgs e)
        {

            FrameworkElement ele = sender as FrameworkElement;
            if (ele != null)
                GoToView(Name, "", ele.Tag.ToString());
        }

        /// <summary>
        /// Goes back to the parent view by name when there is one. It then closes the root
        /// toolbar's menus whether or not navigation happened.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            FrameworkElement parentView = GetParentView() as FrameworkElement;
            if (parentView != null)
                GoToView(Name, "", parentView.Name);
            RootMenuToolbarCalendarNewMeeting.closeMenus();
        }
        /// <summary>
        /// When the pointer leaves a checked toggle button, the IsChecked visual state is applied
        /// again. Unchecked buttons are left alone.
        /// </summary>
        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ToggleButton menuButton = sender as ToggleButton;
            if (menuButton.IsChecked.Value)
                VisualStateManager.GoToState(menuButton, "IsChecked", true);
        }
        /// <summary>
        /// Goes to the view named CalendarMenuCtrl whatever the sender is.
        /// </summary>
        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            GoToView(Name, "", "CalendarMenuCtrl");
        }
        /// <summary>
        /// A null argument binds to the RoutedEventArgs overload because it is the more specific
        /// type. The target view therefore comes from the button's Tag.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NavToChild(sender, null);
        }


    }
}
