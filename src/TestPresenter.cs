/*
 * Sets up a test presenter that registers a fixed set of ribbon, menu and backstage views, lets
 * the user pick one from a combo box, and edits and plays the transition sequence tied to a
 * clicked item. InitializeViews must run first: it loads the sequence XML, wires every button and
 * mouse handler, fills Views and subscribes to each view's click events. An interactive view click
 * stores its sequence in curSequence, which the properties panel binds to and the test and
 * breadcrumb buttons act on, while passive views only report their name. The properties panel can
 * be dragged, with movingItemProp and grabOffset shared by three mouse handlers, and the copy
 * button serializes all sequences through SaveXML.
 */
namespace WordTransitionHelper
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.IO;
    using Infusion.Silverlight.Controls;
    using System.Windows.Resources;
    using TransitionCommon;

    public partial class TestPresenter : TransitionPresenterBase
    {
        #region Locals

        /// <summary>
        /// Sequence picked by the most recent interactive view click; null until the first such
        /// click, and read by the test and breadcrumb buttons.
        /// </summary>
        TransitionSequence curSequence = null;
        /// <summary>
        /// True from a left press on the properties panel until the next left release over the
        /// presenter; only while it is true does MouseMove reposition the panel.
        /// </summary>
        private bool movingItemProp = false;
        /// <summary>
        /// Pointer position inside the properties panel at the moment of the press, subtracted
        /// while dragging so the grabbed point stays under the cursor instead of the panel's corner
        /// jumping to it.
        /// </summary>
        private Point grabOffset = new Point();

        #endregion

        #region Constructors

        public TestPresenter()
        {
            // InitializeViews uses the named controls this creates (ItemProps, ComboView, the
            // ribbon, menu and backstage controls), so it can only run after construction.
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public override void InitializeViews()
        {
            // Reads XML/Sequences.xml as a relative path inside the package given by
            // ConfigManager.ResourceZIP and passes its stream to LoadXML.
            System.Windows.Resources.StreamResourceInfo resInfo = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri("XML/Sequences.xml", UriKind.Relative));
            this.LoadXML(resInfo.Stream);

            this.ItemProps.ButtonSequenceTest.Click += new RoutedEventHandler(ButtonSequenceTest_Click);
            this.ItemProps.ButtonSequenceStop.Click += new RoutedEventHandler(ButtonSequenceStop_Click);
            this.ItemProps.ButtonSequenceAddBC.Click += new RoutedEventHandler(ButtonSequenceAddBC_Click);
            // The press is caught on the panel but move and release are caught on the whole
            // presenter, so a drag keeps tracking when the cursor outruns the panel and ends
            // wherever the button is released over the presenter.
            this.ItemProps.MouseLeftButtonDown += new MouseButtonEventHandler(ItemProps_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(TransitionPresenter_MouseLeftButtonUp);
            this.MouseMove += new MouseEventHandler(TransitionPresenter_MouseMove);
            this.ButtonLoad.Click += new RoutedEventHandler(ButtonLoad_Click);
            this.ComboView.SelectionChanged += new SelectionChangedEventHandler(ComboView_SelectionChanged);
            this.ButtonCopy.Click += new RoutedEventHandler(ButtonCopy_Click);

            // Each ribbon control gets the same three settings: the ribbon accepts hit testing,
            // its ClickRect is excluded from hit testing so pointer input passes to what lies
            // beneath it, and admin mode is switched on.
            this.MailRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.MailRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.MailRibbonCtrl2010.IsAdminMode = true;

            this.MailNewRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.MailNewRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.MailNewRibbonCtrl2010.IsAdminMode = true;

            this.MailReadRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.MailReadRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.MailReadRibbonCtrl2010.IsAdminMode = true;

            this.CalendarRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.CalendarRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.CalendarRibbonCtrl2010.IsAdminMode = true;

            this.CalendarNewMeetingRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.CalendarNewMeetingRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.CalendarNewMeetingRibbonCtrl2010.IsAdminMode = true;

            this.CalendarNewAppointmentRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.CalendarNewAppointmentRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.CalendarNewAppointmentRibbonCtrl2010.IsAdminMode = true;

            this.ContactsRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.ContactsRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.ContactsRibbonCtrl2010.IsAdminMode = true;

            this.ContactsExistingRibbonCtrl2010.IsRibbonHitTestVisible = true;
            this.ContactsExistingRibbonCtrl2010.ClickRect.IsHitTestVisible = false;
            this.ContactsExistingRibbonCtrl2010.IsAdminMode = true;

            // Views are added in the order the combo box lists them, since Views becomes its
            // ItemsSource; menu controls pass true as the first flag, backstage controls pass true
            // as the second, and ribbons pass false for all three.
            Views.Add(new TransitionViewMetaData(false, false, false, this.MailRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.MailMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.MailNewRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.MailNewMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.MailReadRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.MailReadMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.MailReplyMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.CalendarMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewAppointmentRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.CalendarNewAppointmentMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewMeetingRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.CalendarNewMeetingMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.ContactsMenuCtrl, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsExistingRibbonCtrl2010, new Point(10, 60), 0));
            Views.Add(new TransitionViewMetaData(true, false, false, this.ContactsExistingMenuCtrl, new Point(10, 60), 0));

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageCtrl, new Point(0, 50), 0));
            // Each backstage control also has its ClickRect excluded from hit testing right after
            // it is registered.
            this.Outlook2010BackstageCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2Ctrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2Ctrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2MailCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2MailCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage3Ctrl, new Point(0, 50), 0));
            this.Outlook2010Backstage3Ctrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfoCtrl, new Point(120, 60), 0));
            this.Outlook2010BackstageInfoCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo2Ctrl, new Point(120, 60), 0));
            this.Outlook2010BackstageInfo2Ctrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo3Ctrl, new Point(120, 60), 0));
            this.Outlook2010BackstageInfo3Ctrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageOptionsCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpCtrl, new Point(120, 60), 0));
            this.Outlook2010BackstageHelpCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintCalendarsCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintCalendarsCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintContactsCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintContactsCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintMailCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintMailCtrl.ClickRect.IsHitTestVisible = false;

            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOpenCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstageOpenCtrl.ClickRect.IsHitTestVisible = false;

            // The two checks are separate ifs, so a control implementing both interfaces gets both
            // the interactive and the passive handler.
            foreach (TransitionViewMetaData t in Views)
            {
                if (t.GetControl() is ITransitionViewInteractive)
                {
                    ITransitionViewInteractive curView = t.GetControl() as ITransitionViewInteractive;
                    curView.Click += new ViewClickEventHandler(ViewInteractiveItem_Click);
                }
                if (t.GetControl() is ITransitionViewPassive)
                {
                    ITransitionViewPassive curView = t.GetControl() as ITransitionViewPassive;
                    curView.Click += new ViewClickEventHandler(ViewPassiveItem_Click);
                }
            }

            this.ComboView.ItemsSource = Views;

            // Every registered control must implement ITransitionView; otherwise the as-cast
            // yields null and the Localize call throws.
            foreach (TransitionViewMetaData t in Views)
            {
                ITransitionView curView = t.GetControl() as ITransitionView;
                curView.Localize("");
            }

        }

        /// <summary>
        /// Reruns the same Localize pass over every view that InitializeViews performs at startup.
        /// </summary>
        private void ButtonLoad_Click(object sender, RoutedEventArgs e)
        {
            foreach (TransitionViewMetaData t in Views)
            {
                ITransitionView curView = t.GetControl() as ITransitionView;
                curView.Localize("");
            }
        }

        private void ComboView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected metadata's ToString is used as the element name for GetElement, and the
            // element found is handed to ActivateElement.
            FrameworkElement curElement = this.GetElement((this.ComboView.SelectedItem as TransitionViewMetaData).ToString());
            ActivateElement(curElement);
        }

        void TransitionPresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            movingItemProp = false;
        }

        void TransitionPresenter_MouseMove(object sender, MouseEventArgs e)
        {
            if (movingItemProp)
            {
                // With a grab offset of (20, 5) and the pointer at (300, 200) over the presenter,
                // the panel's Left becomes 280 and Top 195; these attached properties only move it
                // if its parent is a Canvas.
                Canvas.SetLeft(this.ItemProps, e.GetPosition(this).X - grabOffset.X);
                Canvas.SetTop(this.ItemProps, e.GetPosition(this).Y - grabOffset.Y);
            }
        }

        void ItemProps_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            movingItemProp = true;
            // The position is taken relative to the panel itself, not the presenter, which is what
            // makes the subtraction in MouseMove keep the grab point fixed.
            grabOffset = e.GetPosition(this.ItemProps);
        }

        private void ButtonCopy_Click(object sender, RoutedEventArgs e)
        {
            // Serializes the whole Sequences collection, including changes made through the bound
            // properties panel, and passes the resulting string to SaveXML.
            SaveXML(Utility.SerializeToString(Sequences));
        }

        void ViewPassiveItem_Click(string senderName, string pathText, ITransitionView sender, string destination)
        {
            // Only fills the item name box; curSequence and the panel's data context stay as they
            // were.
            this.ItemProps.TextBoxItemName.Text = senderName;
        }

        void ViewInteractiveItem_Click(string senderName, string pathText, ITransitionView sender, string destination)
        {
            // The clicked item's name is the key for GetSequence; the result then becomes the
            // panel's DataContext, so its bound fields show and edit that sequence.
            curSequence = this.GetSequence(senderName);
            this.ItemProps.Visibility = System.Windows.Visibility.Visible;
            this.ItemProps.DataContext = curSequence;
        }

        void ButtonSequenceAddBC_Click(object sender, RoutedEventArgs e)
        {
            // Copies the breadcrumb text box into MenuItemText of the sequence chosen by the last
            // interactive click.
            curSequence.MenuItemText = this.ItemProps.ItemBreadCrumbText.Text;
        }

        void ButtonSequenceTest_Click(object sender, RoutedEventArgs e)
        {
            // Runs nothing until an interactive view has been clicked and has set curSequence.
            if(curSequence != null)
                RunSequence(curSequence);
        }

        void ButtonSequenceStop_Click(object sender, RoutedEventArgs e)
        {
            // Stops running animations, then cleans up sequence state, then returns to the default
            // view.
            ClearAnimations();
            SequenceCleanup();
            LoadDefaultView();
        }

        #endregion

        #region Private Methods


        #endregion
    }
}
