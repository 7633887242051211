/*
 * Rebuilds the window's menu bar and button toolbars for a given culture and routes menu and
 * button clicks to other views. The constructor records each toolbar's margin from the markup;
 * Localize then removes each toolbar from the Word2003 panel, creates a fresh instance with the
 * saved margin, calls Init with a bar name and culture, calls Load, and re-attaches click
 * handling. Navigation handlers call GoToView with this control's Name and a target view taken
 * from a Tag, the parent view's name, or a fixed string. AddChildWindow places pop-up elements on
 * ChildPopupCanvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using TransitionCommon;
using Infusion.Silverlight.Controls;


namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Calendar_NewAppointment : Office2003ControlBase
    {
        /// <summary>
        /// Each margin is captured once from the toolbars defined in markup. Localize replaces
        /// those toolbars with new instances, so these saved values keep the layout the same no
        /// matter how often Localize runs.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness labelToolbarMargin;
        private Thickness allDayToolbarMargin;
        private Thickness reminderToolbarMargin;
        private Thickness showTimeToolbarMargin;
        private Thickness contactsToolbarMargin;
        private Thickness categoriesToolbarMargin;
        private Thickness privateToolbarMargin;
        private Thickness schedulingToolbarMargin;


        public RootMenuToolbar_Calendar_NewAppointment()
        {
            // The named toolbar fields are only set once InitializeComponent has run, so it must
            // come before the margins are read.
            InitializeComponent();

            rootToolbarMargin = this.RootMenuToolbarCalendarNewAppointment.Margin;
            questionToolbarMargin = this.QuestionToolbar.Margin;
            standardToolbarMargin = this.StandardToolbar.Margin;
            labelToolbarMargin = this.AppointmentLabelToolbar.Margin;
            allDayToolbarMargin = this.AppointmentAllDayToolbar.Margin;
            reminderToolbarMargin = this.AppointmentReminderToolbar.Margin;
            showTimeToolbarMargin = this.AppointmentShowTimeToolbar.Margin;
            contactsToolbarMargin = this.AppointmentContactsToolbar.Margin;
            categoriesToolbarMargin = this.AppointmentCategoriesToolbar.Margin;
            privateToolbarMargin = this.AppointmentPrivateToolbar.Margin;
            schedulingToolbarMargin = this.AppointmentSchedulingToolbar.Margin;
        }

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The point is used as Canvas.Left and Canvas.Top within ChildPopupCanvas; for
            // example, (120, 40) places the element's top-left corner 120 right of and 40 below
            // the canvas origin.
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        /// <summary>
        /// Localize content
        /// </summary>
        /// <param name="culture"></param>
        public override void Localize(string culture)
        {

            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_NewCalendar_BG.png");
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // root menu toolbar
            //--------------------------------------------------------------------------------
            RemoveToolBarClickHandling(RootMenuToolbarCalendarNewAppointment);
            // The old instance has already had its click handling removed, so once it leaves the
            // panel it no longer sends clicks to this control.
            Word2003.Children.Remove(RootMenuToolbarCalendarNewAppointment);

            RootMenuToolbarCalendarNewAppointment = new Office2003RootMenuToolBar();
            RootMenuToolbarCalendarNewAppointment.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarCalendarNewAppointment.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarCalendarNewAppointment.Margin = rootToolbarMargin;
            // A Z-index of 20000 draws the root menu above the toolbars that are added to Word2003
            // after it.
            Canvas.SetZIndex(RootMenuToolbarCalendarNewAppointment, 20000);
            Word2003.Children.Add(RootMenuToolbarCalendarNewAppointment);

            // Init receives the bar name and culture before Load runs, and click handling is
            // attached last, which mirrors the removal done before the old instance was dropped.
            RootMenuToolbarCalendarNewAppointment.Init("RootMenuToolbarCalendarNewAppointment", culture);
            RootMenuToolbarCalendarNewAppointment.Load();
            AddToolBarClickHandling(RootMenuToolbarCalendarNewAppointment);
            //--------------------------------------------------------------------------------

            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, standardToolbarMargin);
            // Each call swaps one toolbar for a newly loaded one. The ref argument makes the field
            // itself point to the new instance, so later uses such as
            // QuestionToolbar.BackgroundOff reach the toolbar that is on screen.
            UpdateButtonToolBar(ref AppointmentLabelToolbar, "LabelToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, labelToolbarMargin);
            UpdateButtonToolBar(ref AppointmentAllDayToolbar, "AllDayToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, allDayToolbarMargin);
            UpdateButtonToolBar(ref AppointmentReminderToolbar, "ReminderToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, reminderToolbarMargin);
            UpdateButtonToolBar(ref AppointmentShowTimeToolbar, "ShowTimeToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, showTimeToolbarMargin);
            UpdateButtonToolBar(ref AppointmentContactsToolbar, "ContactsToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, contactsToolbarMargin);
            UpdateButtonToolBar(ref AppointmentPrivateToolbar, "PrivateToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, privateToolbarMargin);
            UpdateButtonToolBar(ref AppointmentCategoriesToolbar, "CategoriesToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, categoriesToolbarMargin);
            UpdateButtonToolBar(ref AppointmentSchedulingToolbar, "SchedulingToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, schedulingToolbarMargin);

            // question mark button
            //--------------------------------------------------------------------------------
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarNewAppointment", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // This must follow the replacement above, because setting it earlier would affect the
            // discarded instance.
            QuestionToolbar.BackgroundOff = true;
            //--------------------------------------------------------------------------------

            // help area and how to use button
            //--------------------------------------------------------------------------------
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // The Home button and the 40-pixel second row of the help grid are shown only when a
            // parent view exists to return to.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                this.btnHome.Visibility = Visibility.Visible;
            }
            //--------------------------------------------------------------------------------

            // switch new message on self
            //--------------------------------------------------------------------------------
            MenuItem newMessageItem = this.RootMenuToolbarCalendarNewAppointment.GetChildMenuItemRemoveClick("MenubarFileNewMailMessage");
            // If the root menu has no such item, the result is null and nothing is rewired.
            // Otherwise the item's Tag names the view that NavToChild passes to GoToView.
            if (newMessageItem != null)
            {
                newMessageItem.Tag = "CalendarNewAppointmentMenuCtrl";
                newMessageItem.Clicked += NavToChild;
            }
            //--------------------------------------------------------------------------------
        }

        #region Internal Functions

        /// <summary>
        /// Both overloads run identical steps and differ only in toolbar type, so a change to one
        /// must also be made to the other.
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
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for navigation to children pages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NavToChild(object sender, EventArgs e)
        {
            // Passing a new RoutedEventArgs selects the private overload, so MenuItem Clicked
            // events take the same navigation path instead of calling this method again.
            NavToChild(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Event handler for navigation to children pages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavToChild(object sender, RoutedEventArgs e)
        {
            FrameworkElement item = sender as FrameworkElement;
            // The sender's Tag string becomes the target view; for example, the menu item tagged
            // in Localize navigates to "CalendarNewAppointmentMenuCtrl".
            if (item != null) GoToView(Name, string.Empty, item.Tag.ToString());
        }

        /// <summary>
        /// button event - Home
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            // The target is the parent view element's Name. The menus are closed afterwards
            // whether or not navigation took place.
            FrameworkElement element = this.GetParentView() as FrameworkElement;
            if (element != null)
                GoToView(Name, string.Empty, element.Name);

            RootMenuToolbarCalendarNewAppointment.closeMenus();
        }

        /// <summary>
        /// When the pointer leaves a checked toggle button, the IsChecked visual state is applied
        /// again.
        /// </summary>
        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ToggleButton toggleButton = sender as ToggleButton;
            if ((bool)toggleButton.IsChecked)
                VisualStateManager.GoToState(toggleButton, "IsChecked", true);
        }

        /// <summary>
        /// Navigates to the same calendar view whichever button raised the event.
        /// </summary>
        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            GoToView(Name, string.Empty, "CalendarMenuCtrl");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The null argument binds to the RoutedEventArgs overload because it is the more
            // specific type, so the sender's Tag selects the target view.
            NavToChild(sender, null);
        }

        #endregion
    }
}
