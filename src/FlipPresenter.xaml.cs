/*
 * Hosts an interactive comparison between menu-style views and their ribbon-style partners. The
 * constructor registers every menu, ribbon and backstage control as a view, links each one to its
 * partner and parent, and subscribes to their click, hover and animation events. A click on an
 * interactive item builds the breadcrumb text and looks up the named TransitionSequence. It then
 * either runs the sequence at once or first flips the current view over to its partner, running
 * the sequence when the flip ends. Flips render the outgoing and incoming views into two shared
 * images and rotate those with a plane projection while the real views are hidden; frontSideEle
 * and backSideEle record which view is showing and which was left. Passive clicks, a left-button
 * release on the presenter and the back buttons flip the other way, to a menu or parent view,
 * after clearing animations, sequences, child windows and open menus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Browser;
using TransitionCommon;
using System.IO.IsolatedStorage;
using System.IO;

namespace WordTransitionHelper
{
    public partial class FlipPresenter : TransitionCommon.TransitionPresenterBase
    {
        /// <summary>
        /// Name of the sequence chosen by the last interactive click. It is kept between the click
        /// and the end of the flip so FrontSideFlipDone can fetch and run the same sequence once
        /// the rotation has finished.
        /// </summary>
        string runName = "";
        /// <summary>
        /// Set by FlipIt on every flip: true for a menu-to-partner flip (from2003) and false for
        /// the reverse. As a result, only flips started by an interactive click run runName when
        /// they end.
        /// </summary>
        bool runSequenceOnFinish = false;

        /// <summary>
        /// String-table keys passed to LibraryStringManager for the breadcrumb title. FlipIt shows
        /// the 2003 text after flipping to a partner view and the 2010 text after flipping back;
        /// InitializeViews starts with the 2010 text.
        /// </summary>
        private const string PathText2003 = "2003PathText";
        private const string PathText2010 = "2010PathText";
        private const string BackText = "Back";
        /// <summary>
        /// When true, moving the mouse off an item clears the hover breadcrumb. FlipIt sets it
        /// false after a flip to the partner view so the text of the chosen command stays visible
        /// while its sequence runs, and sets it true again after a flip back.
        /// </summary>
        bool clearBreadCrumbs = true;

        /// <summary>
        /// Two images that FlipIt places over the outgoing and incoming views, fills through
        /// RenderElement and rotates in their place. They stay collapsed between flips and are
        /// reused by every flip, so only one flip's pair of images exists at a time.
        /// </summary>
        Image frontSide = new Image();
        Image backSide = new Image();
        /// <summary>
        /// backSideEle is the view most recently left and frontSideEle the view currently in front.
        /// FlipIt and FadeIt overwrite both, and the back-button and mouse-up handlers read
        /// frontSideEle to decide where to go next. backSideEle stays null until the first flip or
        /// fade.
        /// </summary>
        FrameworkElement backSideEle = null;
        FrameworkElement frontSideEle = null;

        public FlipPresenter()
        {
            // Required to initialize variables
            this.InitializeComponent();

            // Both flip images start collapsed and are added after InitializeComponent. They
            // therefore come after every view declared in XAML among LayoutRoot's children, and
            // draw above those views unless a ZIndex says otherwise.
            frontSide.Visibility = Visibility.Collapsed;
            backSide.Visibility = Visibility.Collapsed;
            this.LayoutRoot.Children.Add(frontSide);
            this.LayoutRoot.Children.Add(backSide);

            // hack/bug fix for the Office 2010's tabs visibility
            this.MailRibbonCtrl2010.MailRibbonCtrl2010.SetMode(true);
            // SetMode(true) is called on each of the nine ribbon controls, the same nine whose
            // SelectedTabIndex the backstage animation handlers later set.
            this.MailNewRibbonCtrl2010.MailNewRibbonCtrl2010.SetMode(true);
            this.MailReadRibbonCtrl2010.MailReadRibbonCtrl2010.SetMode(true);
            this.MailReplyRibbonCtrl2010.MailReplyRibbonCtrl2010.SetMode(true);
            this.CalendarRibbonCtrl2010.CalendarRibbonCtrl2010.SetMode(true);
            this.CalendarNewMeetingCtrl2010.CalendarNewMeetingRibbonCtrl2010.SetMode(true);
            this.CalendarNewAppointmentCtrl2010.CalendarNewAppointmentRibbonCtrl2010.SetMode(true);
            this.ContactsCtrl2010.ContactsRibbonCtrl2010.SetMode(true);
            this.ContactsExistingCtrl2010.ContactsExistingRibbonCtrl2010.SetMode(true);

            // Mail ribbon control (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailRibbonCtrl2010, new Point(14, 134), 0));
            // Each menu view is registered next to its ribbon view at the same position (14, 134),
            // so a flip between them turns over the same area. MailMenuCtrl is the only view whose
            // first metadata flag is true, and it is also the view the presenter treats as being
            // in front at start.
            this.Views.Add(new TransitionViewMetaData(true, false, false, this.MailMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.MailMenuCtrl.PartnerView = this.MailRibbonCtrl2010;
            // PartnerView links are set in both directions. A flip from a menu lands on its ribbon
            // through this link, and FlipPresenter_MouseLeftButtonUp finds the menu again from the
            // ribbon.
            this.MailRibbonCtrl2010.PartnerView = this.MailMenuCtrl;

            // Mail new ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailNewRibbonCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailNewMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.MailNewMenuCtrl.PartnerView = this.MailNewRibbonCtrl2010;
            // Sub-views point both their menu and their ribbon at the top-level mail menu as
            // ParentView. ViewInteractiveItem_Click shows the home button only when the partner
            // has a parent, and Button_Click fades back to that parent.
            this.MailNewMenuCtrl.ParentView = this.MailMenuCtrl;
            this.MailNewRibbonCtrl2010.PartnerView = this.MailNewMenuCtrl;
            this.MailNewRibbonCtrl2010.ParentView = this.MailMenuCtrl;

            // Mail Read Message ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailReadRibbonCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailReadMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.MailReadMenuCtrl.PartnerView = this.MailReadRibbonCtrl2010;
            this.MailReadMenuCtrl.ParentView = this.MailMenuCtrl;
            this.MailReadRibbonCtrl2010.PartnerView = this.MailReadMenuCtrl;
            this.MailReadRibbonCtrl2010.ParentView = this.MailMenuCtrl;

            // Mail Reply Message ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailReplyRibbonCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.MailReplyMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.MailReplyMenuCtrl.PartnerView = this.MailReplyRibbonCtrl2010;
            this.MailReplyMenuCtrl.ParentView = this.MailMenuCtrl;
            this.MailReplyRibbonCtrl2010.PartnerView = this.MailReplyMenuCtrl;
            this.MailReplyRibbonCtrl2010.ParentView = this.MailMenuCtrl;

            // Calendar ribbon control (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarRibbonCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.CalendarMenuCtrl.PartnerView = this.CalendarRibbonCtrl2010;
            // Top-level views (mail, calendar, contacts) get no ParentView. A flip from them
            // collapses the home button row, and the back button falls back to the partner menu.
            this.CalendarRibbonCtrl2010.PartnerView = this.CalendarMenuCtrl;

            // Calendar new appointment ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewAppointmentCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewAppointmentMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.CalendarNewAppointmentMenuCtrl.PartnerView = this.CalendarNewAppointmentCtrl2010;
            // Calendar sub-views name CalendarMenuCtrl as parent, following the same pattern as
            // the mail sub-views above.
            this.CalendarNewAppointmentMenuCtrl.ParentView = this.CalendarMenuCtrl;
            this.CalendarNewAppointmentCtrl2010.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.CalendarNewAppointmentCtrl2010.ParentView = this.CalendarMenuCtrl;

            // Calendar new meeting ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewMeetingCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.CalendarNewMeetingMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.CalendarNewMeetingMenuCtrl.PartnerView = this.CalendarNewMeetingCtrl2010;
            this.CalendarNewMeetingMenuCtrl.ParentView = this.CalendarMenuCtrl;
            this.CalendarNewMeetingCtrl2010.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.CalendarNewMeetingCtrl2010.ParentView = this.CalendarMenuCtrl;

            // Contacts ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.ContactsMenuCtrl.PartnerView = this.ContactsCtrl2010;
            this.ContactsCtrl2010.PartnerView = this.ContactsMenuCtrl;

            // Contacts and existing contacts ctrl (new 2010)
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsExistingCtrl2010, new Point(14, 134), 0));
            this.Views.Add(new TransitionViewMetaData(false, false, false, this.ContactsExistingMenuCtrl, new Point(14, 134), 0));
            // hook up menu and ribbon sets for switching views
            this.ContactsExistingMenuCtrl.PartnerView = this.ContactsExistingCtrl2010;
            // Existing-contact views name ContactsMenuCtrl as parent, so the back button from them
            // lands on the contacts menu.
            this.ContactsExistingMenuCtrl.ParentView = this.ContactsMenuCtrl;
            this.ContactsExistingCtrl2010.PartnerView = this.ContactsExistingMenuCtrl;
            this.ContactsExistingCtrl2010.ParentView = this.ContactsMenuCtrl;

            /***********
             * 
             * Office 2010 BACKSTAGE CONTROLS
             * 
            ***********/

            // office 2010 Mail
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageMailCtrl, new Point(0, 50), 0));
            // Backstage controls use the origin (0, 50) and have the second metadata flag set.
            // Every backstage control shares the same two animation handlers, which clear the
            // ribbon tab selection while a backstage page is in and select the first tab again
            // when it leaves.
            this.Outlook2010BackstageMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            // PartnerView names the menu a flip back should reach, and BackstageParentView names
            // the ribbon the page belongs to. FlipPresenter_MouseLeftButtonUp and Button_Click go
            // through BackstageParentView first, so these two links decide where the user lands
            // from any backstage page.
            this.Outlook2010BackstageMailCtrl.PartnerView = this.MailMenuCtrl;
            this.Outlook2010BackstageMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;
            // Only the nine main backstage controls, from Mail to Calendar, call SetClickEvent;
            // the Info, Options, Help, Print and Open pages below do not.
            this.Outlook2010BackstageMailCtrl.SetClickEvent();

            // office 2010 Contacts
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageContactsCtrl, new Point(0, 50), 0));
            // Same wiring as the mail page, bound to the contacts menu and ribbon.
            this.Outlook2010BackstageContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstageContactsCtrl.BackstageParentView = this.ContactsCtrl2010;
            this.Outlook2010BackstageContactsCtrl.SetClickEvent();

            // office 2010 New Mail
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2NewMailCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2NewMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2NewMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2NewMailCtrl.PartnerView = this.MailNewMenuCtrl;
            this.Outlook2010Backstage2NewMailCtrl.BackstageParentView = this.MailNewRibbonCtrl2010;
            this.Outlook2010Backstage2NewMailCtrl.SetClickEvent();

            // office 2010 Reply Mail
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2ReplyMailCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2ReplyMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2ReplyMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2ReplyMailCtrl.PartnerView = this.MailReplyMenuCtrl;
            this.Outlook2010Backstage2ReplyMailCtrl.BackstageParentView = this.MailReplyRibbonCtrl2010;
            this.Outlook2010Backstage2ReplyMailCtrl.SetClickEvent();

            // office 2010 Read Mail
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2ReadMailCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2ReadMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2ReadMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2ReadMailCtrl.PartnerView = this.MailReadMenuCtrl;
            this.Outlook2010Backstage2ReadMailCtrl.BackstageParentView = this.MailReadRibbonCtrl2010;
            this.Outlook2010Backstage2ReadMailCtrl.SetClickEvent();

            // office 2010 New Appointment
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2NewApptCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2NewApptCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2NewApptCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2NewApptCtrl.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.Outlook2010Backstage2NewApptCtrl.BackstageParentView = this.CalendarNewAppointmentCtrl2010;
            this.Outlook2010Backstage2NewApptCtrl.SetClickEvent();

            // office 2010 New Meeting
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2NewMeetingCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2NewMeetingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2NewMeetingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2NewMeetingCtrl.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.Outlook2010Backstage2NewMeetingCtrl.BackstageParentView = this.CalendarNewMeetingCtrl2010;
            this.Outlook2010Backstage2NewMeetingCtrl.SetClickEvent();

            // office 2010 Existing Contacts
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage2ExistingContactCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage2ExistingContactCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage2ExistingContactCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage2ExistingContactCtrl.PartnerView = this.ContactsExistingMenuCtrl;
            this.Outlook2010Backstage2ExistingContactCtrl.BackstageParentView = this.ContactsExistingCtrl2010;
            this.Outlook2010Backstage2ExistingContactCtrl.SetClickEvent();

            // office 2010 Calendar
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010Backstage3CalendarCtrl, new Point(0, 50), 0));
            this.Outlook2010Backstage3CalendarCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010Backstage3CalendarCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010Backstage3CalendarCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010Backstage3CalendarCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;
            this.Outlook2010Backstage3CalendarCtrl.SetClickEvent();

            // office 2010 Mail Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfoMailCtrl, new Point(130, 60), 0));
            // Info pages sit at (130, 60), Options at (160, 60), Help at (145, 60), and Print and
            // Open at (145, 80). Each of these groups repeats the nine mail, calendar and contact
            // contexts, except Open, which covers only the three top-level ones.
            this.Outlook2010BackstageInfoMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfoMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfoMailCtrl.PartnerView = this.MailMenuCtrl;
            this.Outlook2010BackstageInfoMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;

            // office 2010 Calendar Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfoCalendarCtrl, new Point(130, 60), 0));
            // The calendar Info page pairs with the top-level calendar menu and ribbon; the
            // sub-view Info pages further down pair with their own sub-view menus and ribbons.
            this.Outlook2010BackstageInfoCalendarCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfoCalendarCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfoCalendarCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010BackstageInfoCalendarCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;

            // office 2010 Contacts Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfoContactsCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfoContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfoContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfoContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstageInfoContactsCtrl.BackstageParentView = this.ContactsCtrl2010;

            // office 2010 New Mail Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo2NewMailCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo2NewMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo2NewMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo2NewMailCtrl.PartnerView = this.MailNewMenuCtrl;
            this.Outlook2010BackstageInfo2NewMailCtrl.BackstageParentView = this.MailNewRibbonCtrl2010;

            // office 2010 Reply Mail Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo2ReplyMailCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo2ReplyMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo2ReplyMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo2ReplyMailCtrl.PartnerView = this.MailReplyMenuCtrl;
            this.Outlook2010BackstageInfo2ReplyMailCtrl.BackstageParentView = this.MailReplyRibbonCtrl2010;

            // office 2010 Read Mail Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo2ReadMailCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo2ReadMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo2ReadMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo2ReadMailCtrl.PartnerView = this.MailReadMenuCtrl;
            this.Outlook2010BackstageInfo2ReadMailCtrl.BackstageParentView = this.MailReadRibbonCtrl2010;

            // office 2010 New Appointment Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo3NewApptCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo3NewApptCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo3NewApptCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo3NewApptCtrl.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.Outlook2010BackstageInfo3NewApptCtrl.BackstageParentView = this.CalendarNewAppointmentCtrl2010;

            // office 2010 New Meeting Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo3NewMeetingCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo3NewMeetingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo3NewMeetingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo3NewMeetingCtrl.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.Outlook2010BackstageInfo3NewMeetingCtrl.BackstageParentView = this.CalendarNewMeetingCtrl2010;

            // office 2010 Existing Contacts Info
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageInfo3ExistingContactCtrl, new Point(130, 60), 0));
            this.Outlook2010BackstageInfo3ExistingContactCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageInfo3ExistingContactCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageInfo3ExistingContactCtrl.PartnerView = this.ContactsExistingMenuCtrl;
            this.Outlook2010BackstageInfo3ExistingContactCtrl.BackstageParentView = this.ContactsExistingCtrl2010;

            // office 2010 Mail Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsMailCtrl, new Point(160, 60), 0));
            // Options pages follow the same event wiring and links as the Info pages, only at a
            // different origin.
            this.Outlook2010BackstageOptionsMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut); 
            this.Outlook2010BackstageOptionsMailCtrl.PartnerView = this.MailMenuCtrl;
            this.Outlook2010BackstageOptionsMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;

            // office 2010 New Mail Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsMailNewCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsMailNewCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsMailNewCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsMailNewCtrl.PartnerView = this.MailNewMenuCtrl;
            this.Outlook2010BackstageOptionsMailNewCtrl.BackstageParentView = this.MailNewRibbonCtrl2010;

            // office 2010 Read Mail Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsMailReadCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsMailReadCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsMailReadCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsMailReadCtrl.PartnerView = this.MailReadMenuCtrl;
            this.Outlook2010BackstageOptionsMailReadCtrl.BackstageParentView = this.MailReadRibbonCtrl2010;

            // office 2010 Reply Mail Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsMailReplyCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsMailReplyCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsMailReplyCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsMailReplyCtrl.PartnerView = this.MailReplyMenuCtrl;
            this.Outlook2010BackstageOptionsMailReplyCtrl.BackstageParentView = this.MailReplyRibbonCtrl2010;

            // office 2010 Calendar Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsCalendarCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsCalendarCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsCalendarCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);           
            this.Outlook2010BackstageOptionsCalendarCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010BackstageOptionsCalendarCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;

            // office 2010 New Calendar Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsCalenarNewApptCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsCalenarNewApptCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsCalenarNewApptCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsCalenarNewApptCtrl.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.Outlook2010BackstageOptionsCalenarNewApptCtrl.BackstageParentView = this.CalendarNewAppointmentCtrl2010;

            // office 2010 New Meeting Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsCalendarNewMeetingCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsCalendarNewMeetingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsCalendarNewMeetingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsCalendarNewMeetingCtrl.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.Outlook2010BackstageOptionsCalendarNewMeetingCtrl.BackstageParentView = this.CalendarNewMeetingCtrl2010;

            // office 2010 Contacts Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsContactsCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstageOptionsContactsCtrl.BackstageParentView = this.ContactsCtrl2010;

            // office 2010 Existing Contacts Options
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOptionsExistingContactsCtrl, new Point(160, 60), 0));
            this.Outlook2010BackstageOptionsExistingContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOptionsExistingContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOptionsExistingContactsCtrl.PartnerView = this.ContactsExistingMenuCtrl;
            this.Outlook2010BackstageOptionsExistingContactsCtrl.BackstageParentView = this.ContactsExistingCtrl2010;

            // office 2010 Mail Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpMailCtrl, new Point(145, 60), 0));
            // Help pages follow the same event wiring and links as the Info pages.
            this.Outlook2010BackstageHelpMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut); 
            this.Outlook2010BackstageHelpMailCtrl.PartnerView = this.MailMenuCtrl;
            this.Outlook2010BackstageHelpMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;

            // office 2010 New Mail Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpMailNewCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpMailNewCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpMailNewCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpMailNewCtrl.PartnerView = this.MailNewMenuCtrl;
            this.Outlook2010BackstageHelpMailNewCtrl.BackstageParentView = this.MailNewRibbonCtrl2010;

            // office 2010 Read Mail Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpMailReadCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpMailReadCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpMailReadCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpMailReadCtrl.PartnerView = this.MailReadMenuCtrl;
            this.Outlook2010BackstageHelpMailReadCtrl.BackstageParentView = this.MailReadRibbonCtrl2010;

            // office 2010 Reply Mail Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpMailReplyCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpMailReplyCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpMailReplyCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpMailReplyCtrl.PartnerView = this.MailReplyMenuCtrl;
            this.Outlook2010BackstageHelpMailReplyCtrl.BackstageParentView = this.MailReplyRibbonCtrl2010;

            // office 2010 Calendar Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpCalendarCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpCalendarCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpCalendarCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpCalendarCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010BackstageHelpCalendarCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;

            // office 2010 New Calendar Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpCalendarNewApptCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpCalendarNewApptCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpCalendarNewApptCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpCalendarNewApptCtrl.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.Outlook2010BackstageHelpCalendarNewApptCtrl.BackstageParentView = this.CalendarNewAppointmentCtrl2010;

            // office 2010 New Meeting Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpCalendarNewMeetingCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpCalendarNewMeetingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpCalendarNewMeetingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpCalendarNewMeetingCtrl.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.Outlook2010BackstageHelpCalendarNewMeetingCtrl.BackstageParentView = this.CalendarNewMeetingCtrl2010;

            // office 2010 Contacts Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpContactsCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstageHelpContactsCtrl.BackstageParentView = this.ContactsCtrl2010;

            // office 2010 Existing Contacts Help
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageHelpExistingContactCtrl, new Point(145, 60), 0));
            this.Outlook2010BackstageHelpExistingContactCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageHelpExistingContactCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageHelpExistingContactCtrl.PartnerView = this.ContactsExistingMenuCtrl;
            this.Outlook2010BackstageHelpExistingContactCtrl.BackstageParentView = this.ContactsExistingCtrl2010;

            // office 2010 Calendars Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintCalendarsCtrl, new Point(145, 80), 0));
            // Print pages use the lower origin (145, 80) shared with the Open pages.
            this.Outlook2010BackstagePrintCalendarsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintCalendarsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintCalendarsCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010BackstagePrintCalendarsCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;

            // office 2010 New Calendar Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintCalendarsNewApptCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintCalendarsNewApptCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintCalendarsNewApptCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintCalendarsNewApptCtrl.PartnerView = this.CalendarNewAppointmentMenuCtrl;
            this.Outlook2010BackstagePrintCalendarsNewApptCtrl.BackstageParentView = this.CalendarNewAppointmentCtrl2010;

            // office 2010 New Meeting Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintCalendarsNewMeetingCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintCalendarsNewMeetingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintCalendarsNewMeetingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintCalendarsNewMeetingCtrl.PartnerView = this.CalendarNewMeetingMenuCtrl;
            this.Outlook2010BackstagePrintCalendarsNewMeetingCtrl.BackstageParentView = this.CalendarNewMeetingCtrl2010;

            // office 2010 Contacts Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintContactsCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstagePrintContactsCtrl.BackstageParentView = this.ContactsCtrl2010;

            // office 2010 Existing Contacts Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintContactsExistingCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintContactsExistingCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintContactsExistingCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintContactsExistingCtrl.PartnerView = this.ContactsExistingMenuCtrl;
            this.Outlook2010BackstagePrintContactsExistingCtrl.BackstageParentView = this.ContactsExistingCtrl2010;

            // office 2010 Mail Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintMailCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            // The four mail Print pages set the menu link through ParentView. Navigation away from
            // these pages goes through BackstageParentView, whose partner is the matching mail
            // menu.
            this.Outlook2010BackstagePrintMailCtrl.ParentView = this.MailMenuCtrl;
            this.Outlook2010BackstagePrintMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;

            // office 2010 New Mail Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintMailNewCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintMailNewCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintMailNewCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintMailNewCtrl.ParentView = this.MailNewMenuCtrl;
            this.Outlook2010BackstagePrintMailNewCtrl.BackstageParentView = this.MailNewRibbonCtrl2010;

            // office 2010 Read Mail Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintMailReadCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintMailReadCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintMailReadCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintMailReadCtrl.ParentView = this.MailReadMenuCtrl;
            this.Outlook2010BackstagePrintMailReadCtrl.BackstageParentView = this.MailReadRibbonCtrl2010;

            // office 2010 Reply Mail Print
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstagePrintMailReplyCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstagePrintMailReplyCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstagePrintMailReplyCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstagePrintMailReplyCtrl.ParentView = this.MailReplyMenuCtrl;
            this.Outlook2010BackstagePrintMailReplyCtrl.BackstageParentView = this.MailReplyRibbonCtrl2010;

            // office 2010 Open Saved Mail Message
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOpenMailCtrl, new Point(145, 80), 0));
            // Open pages exist only for the mail, calendar and contacts top-level contexts.
            this.Outlook2010BackstageOpenMailCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOpenMailCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOpenMailCtrl.PartnerView = this.MailMenuCtrl;
            this.Outlook2010BackstageOpenMailCtrl.BackstageParentView = this.MailRibbonCtrl2010;

            // office 2010 Calendar Open Saved Calendar
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOpenCalendarCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstageOpenCalendarCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOpenCalendarCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOpenCalendarCtrl.PartnerView = this.CalendarMenuCtrl;
            this.Outlook2010BackstageOpenCalendarCtrl.BackstageParentView = this.CalendarRibbonCtrl2010;

            // office 2010 Contacts Open Saved Contact
            Views.Add(new TransitionViewMetaData(false, true, false, this.Outlook2010BackstageOpenContactsCtrl, new Point(145, 80), 0));
            this.Outlook2010BackstageOpenContactsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            this.Outlook2010BackstageOpenContactsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
            this.Outlook2010BackstageOpenContactsCtrl.PartnerView = this.ContactsMenuCtrl;
            this.Outlook2010BackstageOpenContactsCtrl.BackstageParentView = this.ContactsCtrl2010;

            // A view may implement both interfaces, so the two checks are independent and such a
            // view gets both kinds of handler. Interactive views feed clicks into the
            // sequence-running path and hover text into the breadcrumb. Passive views feed clicks
            // into the flip-back path.
            foreach (TransitionViewMetaData v in this.Views)
            {
                if( v.GetControl() is TransitionCommon.ITransitionViewInteractive)
                {
                    ITransitionViewInteractive vi = v.GetControl() as ITransitionViewInteractive;
                    vi.Click += new ViewClickEventHandler(ViewInteractiveItem_Click);
                    vi.MouseOver += new ToolTipHandler(ViewInteractiveItem_MouseOver);
                    vi.MouseOff += new ToolTipHandler(ViewInteractiveItem_MouseOff);
                }
                if (v.GetControl() is ITransitionViewPassive)
                {
                    ITransitionViewPassive vp = v.GetControl() as ITransitionViewPassive;
                    vp.Click += new ViewClickEventHandler(ViewPassive_Click);
                }
            }

            // A left-button release anywhere on the presenter that no child has already marked
            // handled flips back to a menu view. The handler then marks the event handled itself.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(FlipPresenter_MouseLeftButtonUp);
            // The presenter starts with the mail menu in front; backSideEle stays null until the
            // first flip or fade.
            frontSideEle = this.MailMenuCtrl;
        }

        /// <summary>
        /// Runs whenever any backstage control finishes animating in. Index -1 leaves each of the
        /// nine ribbons with no selected tab while the backstage page is shown.
        /// </summary>
        private void BackstageCtrl_OnAnimatedIn(object sender, EventArgs e)
        {
            this.MailRibbonCtrl2010.MailRibbonCtrl2010.MailRibbonCtrl.SelectedTabIndex = -1;
            this.MailReadRibbonCtrl2010.MailReadRibbonCtrl2010.MailReadRibbonCtrl.SelectedTabIndex = -1;
            this.MailNewRibbonCtrl2010.MailNewRibbonCtrl2010.MailNewRibbonCtrl.SelectedTabIndex = -1;
            this.MailReplyRibbonCtrl2010.MailReplyRibbonCtrl2010.MailReplyRibbonCtrl.SelectedTabIndex = -1;
            this.CalendarRibbonCtrl2010.CalendarRibbonCtrl2010.CalendarRibbonCtrl.SelectedTabIndex = -1;
            this.CalendarNewAppointmentCtrl2010.CalendarNewAppointmentRibbonCtrl2010.CalendarNewApptRibbonCtrl.SelectedTabIndex = -1;
            this.CalendarNewMeetingCtrl2010.CalendarNewMeetingRibbonCtrl2010.CalendarNewMeetingRibbonCtrl.SelectedTabIndex = -1;
            this.ContactsCtrl2010.ContactsRibbonCtrl2010.ContactsRibbonCtrl.SelectedTabIndex = -1;
            this.ContactsExistingCtrl2010.ContactsExistingRibbonCtrl2010.ContactsExistingRibbonCtrl.SelectedTabIndex = -1;
        }

        /// <summary>
        /// Counterpart of the handler above: selects the first tab (index 0) on every ribbon.
        /// InitializeViews calls it with null arguments, which works because neither argument is
        /// read.
        /// </summary>
        private void BackstageCtrl_OnAnimatedOut(object sender, EventArgs e)
        {
            this.MailRibbonCtrl2010.MailRibbonCtrl2010.MailRibbonCtrl.SelectedTabIndex = 0;
            this.MailReadRibbonCtrl2010.MailReadRibbonCtrl2010.MailReadRibbonCtrl.SelectedTabIndex = 0;
            this.MailNewRibbonCtrl2010.MailNewRibbonCtrl2010.MailNewRibbonCtrl.SelectedTabIndex = 0;
            this.MailReplyRibbonCtrl2010.MailReplyRibbonCtrl2010.MailReplyRibbonCtrl.SelectedTabIndex = 0;
            this.CalendarRibbonCtrl2010.CalendarRibbonCtrl2010.CalendarRibbonCtrl.SelectedTabIndex = 0;
            this.CalendarNewAppointmentCtrl2010.CalendarNewAppointmentRibbonCtrl2010.CalendarNewApptRibbonCtrl.SelectedTabIndex = 0;
            this.CalendarNewMeetingCtrl2010.CalendarNewMeetingRibbonCtrl2010.CalendarNewMeetingRibbonCtrl.SelectedTabIndex = 0;
            this.ContactsCtrl2010.ContactsRibbonCtrl2010.ContactsRibbonCtrl.SelectedTabIndex = 0;
            this.ContactsExistingCtrl2010.ContactsExistingRibbonCtrl2010.ContactsExistingRibbonCtrl.SelectedTabIndex = 0;
        }

        /// <summary>
        /// Flips from the front view back to a menu, but only when the front is an
        /// Office2010ControlBase; with a menu view in front it only marks the event handled. For a
        /// backstage page the target is its BackstageParentView ribbon, otherwise the front control
        /// itself, and the destination is the target's partner, passed by Name.
        /// </summary>
        private void FlipPresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (frontSideEle is Office2010ControlBase)
            {
                Office2010ControlBase o2010cb = frontSideEle as Office2010ControlBase;
                ITransitionView targ = o2010cb.BackstageParentView != null ? o2010cb.BackstageParentView : (frontSideEle as ITransitionView);
                FrameworkElement menuView = targ.GetPartnerView() as FrameworkElement;
                
                // The non-empty sender name keeps ViewPassive_Click from replacing the destination
                // with backSideEle. The targ argument only fills a parameter that
                // ViewPassive_Click overwrites with frontSideEle.
                ViewPassive_Click("Stuff", string.Empty, targ, menuView.Name);
            }
           
            // e is null when this is reached through Button_Click_1, so the guard avoids
            // dereferencing it.
            if(e != null) e.Handled = true;
        }

        /// <summary>
        /// Back button handler. It first steps from a backstage page up to its ribbon. If that
        /// ribbon has a ParentView, it fades the parent in over 700 ms and flips to it; otherwise
        /// it falls back to the mouse-up path, which flips to the ribbon's partner menu. Example:
        /// with the new-mail Info page in front, BackstageParentView is MailNewRibbonCtrl2010,
        /// whose ParentView is MailMenuCtrl, so the user lands on the mail menu.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Office2010ControlBase o2010cb = frontSideEle as Office2010ControlBase;
            // The 'as' cast yields null if BackstageParentView is not an Office2010ControlBase,
            // which sends control to the fallback branch.
            if (o2010cb != null) o2010cb = o2010cb.BackstageParentView != null ? o2010cb.BackstageParentView as Office2010ControlBase : o2010cb;

            if(o2010cb != null && o2010cb.ParentView != null) //show parent window
            {
                // The parent becomes both the faded-in element and the flip destination, found
                // again by its Name inside ViewPassive_Click.
                FrameworkElement faTarg = o2010cb.ParentView as FrameworkElement;
                AnimationUtil.BlurFadeElement(faTarg, false, 700, null);

                // With a non-empty Name the given destination is kept. ViewPassive_Click flips
                // from whichever view is actually in front, not from o2010cb.
                ViewPassive_Click(o2010cb.Name, string.Empty, o2010cb, faTarg.Name);
            }
            else
            Button_Click_1(sender, e);
        }

        /// <summary>
        /// Also used as the fallback of Button_Click. It passes a null event, so nothing is marked
        /// handled.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            FlipPresenter_MouseLeftButtonUp(sender, null);
        }
        
        /// <summary>
        /// Loads the navigation tree, localizes every registered view and fills all captions,
        /// tooltips and the install button from LibraryStringManager. It ends by putting each
        /// ribbon on its first tab.
        /// </summary>
        public override void InitializeViews()
        {
            // load the navigation tree
            StreamResourceInfo sri = App.GetResourceStream(ConfigManager.ResourceZIP, new Uri("XML/Sequences.xml", UriKind.Relative));
            // LoadXML fills the sequences that GetSequence looks up by name in
            // ViewInteractiveItem_Click and FrontSideFlipDone, so this has to happen before the
            // first interactive click.
            this.LoadXML(sri.Stream);

            foreach (TransitionViewMetaData tvmd in Views)
            {
                ITransitionView iTranView = tvmd.GetControl() as ITransitionView;
                // Every registered view must implement ITransitionView, since the cast result is
                // used without a null check.
                iTranView.Localize(string.Empty);
            }

            // The breadcrumb title starts with the 2010 text, matching the state after a flip back
            // to a menu view.
            BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(PathText2010);

            // The shared FontManager font source is applied to each text element here, so every
            // localized caption uses the same font.
            btnClose.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            btnClose.Content = LibraryStringManager.GetStringByName("btnCloseTxt");

            // Tooltips get a TextBlock rather than a bare string so their font source and family
            // can be set to the shared font too.
            TextBlock ttbtnClose = new TextBlock();
            ttbtnClose.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            ttbtnClose.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
            ttbtnClose.Text = LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = ttbtnClose;

            btnReference.Content = LibraryStringManager.GetStringByName("btnReferneceTxt");
            TextBlock ttbtnReference = new TextBlock();
            ttbtnReference.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            ttbtnReference.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
            ttbtnReference.Text = LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = ttbtnReference;
            // ReffLink must hold an absolute URI string, because the Uri constructor throws for
            // anything else when given UriKind.Absolute.
            btnReference.NavigateUri = new Uri(LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute);

            // TryAnother and TryAnother2 hold the captions shown with the 'choose another command'
            // visual that seq_PropertyChanged reveals.
            TryAnother.Text = LibraryStringManager.GetStringByName("TryAnother");
            TryAnother.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Titles for the two command breadcrumbs that ViewInteractiveItem_Click fills:
            // tb2010Cmd with the hover path and tb2003Cmd with the menu item text.
            tb2010CmdTitle.Text = LibraryStringManager.GetStringByName("tb2010CmdTitle");
            tb2010CmdTitle.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tb2003CmdTitle.Text = LibraryStringManager.GetStringByName("tb2003CmdTitle");
            tb2003CmdTitle.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tb2003Cmd.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tb2010Cmd.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tbAppTitle.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            BreadCrumbTitle.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            PathText.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;

            string appTitle = LibraryStringManager.GetStringByName("AppTitleTxt");
            // The registered-trademark sign is split out so it can be drawn as a smaller 9-point
            // run. For 'A®B' this produces runs 'A', '®' (size 9) and 'B'; 'A®B®C' produces five
            // runs. A title with no ® is set as plain text.
            string[] splitAppTitle = appTitle.Split('®');
            if (splitAppTitle.Count() > 1)
            {
                // Inlines are cleared before the runs are added, so any text from the XAML does
                // not remain in front of the title.
                tbAppTitle.Inlines.Clear();
                for (int i = 0; i < splitAppTitle.Count(); i++)
                {
                    Run r = new Run();
                    r.Text = splitAppTitle[i];
                    tbAppTitle.Inlines.Add(r);
                    // A sign run goes only between parts. A title ending in ® therefore still gets
                    // its sign, followed by an empty last run.
                    if (i < splitAppTitle.Count() - 1)
                    {
                        Run superTtextRun = new Run();
                        superTtextRun.Text = "®";
                        superTtextRun.FontSize = 9;
                        tbAppTitle.Inlines.Add(superTtextRun);
                    }
                }
            }
            else
            {
                tbAppTitle.Text = LibraryStringManager.GetStringByName("AppTitleTxt");
            }

            TextBlock ttbtnInstall = new TextBlock();
            ttbtnInstall.TextWrapping = TextWrapping.Wrap;
            ttbtnInstall.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            ttbtnInstall.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
            // In the installed state the install button becomes an uninstall button, with a
            // wrapped tooltip capped at 650 wide. When the app runs out of browser the close
            // button is also hidden, since btnClose_Click calls into the hosting HTML page through
            // HtmlPage.
            if (App.Current.InstallState == InstallState.Installed)
            {
                ttbtnInstall.Text = LibraryStringManager.GetStringByName("UninstallTxt");
                ttbtnInstall.MaxWidth = 650;
                btnInstall.Content = LibraryStringManager.GetStringByName("UninstallBtnTxt");
                if (App.Current.IsRunningOutOfBrowser)
                {
                    btnClose.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // Not installed: the button offers installation. Its tooltip gets no MaxWidth, so
                // it wraps only within whatever space the tooltip has.
                btnInstall.Content = LibraryStringManager.GetStringByName("btnInstallTxt");
                ttbtnInstall.Text = LibraryStringManager.GetStringByName("btnInstallToolTip");
            }
            btnInstallToolTip.Content = ttbtnInstall;

            // reset the backstage views
            BackstageCtrl_OnAnimatedOut(null, null);
        }

        /// <summary>
        /// Flips from the current front view to the view named destination after tearing down what
        /// the last sequence left: breadcrumb text, the 'choose another command' visual, running
        /// animations and sequences, child windows and open menus. This is the reverse direction of
        /// FlipIt (from2003 false), so no sequence runs afterwards and hover breadcrumbs clear
        /// again on mouse-off.
        /// </summary>
        private void ViewPassive_Click(string senderName, string pathText, ITransitionView sender, string destination)
        {
            this.PathText.Text = string.Empty;
            this.vis_chooseanothercommand.IsHitTestVisible = false;
            // The visual is hidden by stopping its storyboard and zeroing its opacity, and it
            // stops taking clicks while invisible. seq_PropertyChanged turns it back on.
            this.stb_showVis.Stop();
            this.vis_chooseanothercommand.Opacity = 0;

            // These base-class and local cleanups stop whatever the previous sequence was doing
            // before its views are flipped away.
            ClearAnimations();
            SequenceCleanup();
            HideAllChildWindows();
            CloseAllMenuTrees();

            FrameworkElement faDest = null;
            
            // An empty sender name means 'go back to the view left by the last flip or fade': the
            // destination argument is replaced by backSideEle's name, which relies on such a flip
            // or fade having happened.
            if (senderName == "")
                destination = backSideEle.Name;//reset to backside state

            // The caller's sender is discarded, so the flip always starts from the view actually
            // in front.
            sender = frontSideEle as ITransitionView;

            // Linear search by element Name across all registered views. The first match wins, so
            // view names need to be unique.
            foreach (TransitionViewMetaData tvmd in Views)
            {
                FrameworkElement fa = tvmd.GetControl();
                if (fa.Name == destination)
                {
                    faDest = fa;
                    break;
                }
            }
            // faDest, the view named destination, becomes the incoming side of the flip and the
            // new frontSideEle.
            FlipIt(PlaneProjection.RotationYProperty, faDest, (FrameworkElement)sender, false);
        }

        /// <summary>
        /// Closes the drop-down menus of every menu view; the calendar menu has two toolbars. Both
        /// interactive clicks and flips back call this, so no menu stays open across a view change.
        /// </summary>
        public void CloseAllMenuTrees()
        {
            MailMenuCtrl.RootMenuToolbarMail.closeMenus();
            MailNewMenuCtrl.RootMenuToolbarMailNew.closeMenus();
            MailReadMenuCtrl.RootMenuToolbarMailRead.closeMenus();
            MailReplyMenuCtrl.RootMenuToolbarMailReply.closeMenus();
            ContactsMenuCtrl.RootMenuToolbarContacts.closeMenus();
            ContactsExistingMenuCtrl.RootMenuToolbarContactsExisting.closeMenus();
            CalendarMenuCtrl.RootMenuToolbarCalendar.closeMenus();
            CalendarMenuCtrl.StandardToolbar.closeMenus();
            CalendarNewAppointmentMenuCtrl.RootMenuToolbarCalendarNewAppointment.closeMenus();
            CalendarNewMeetingMenuCtrl.RootMenuToolbarCalendarNewMeeting.closeMenus();
        }

        /// <summary>
        /// Handles a click on an interactive item. It fills both command breadcrumbs and looks up
        /// the sequence named senderName, then takes one of three paths. It runs the sequence in
        /// place when the first step targets an interactive view; flips to the sender's partner and
        /// runs it when the flip ends, when destination is null; or fades to the named destination
        /// view without running it.
        /// </summary>
        private void ViewInteractiveItem_Click(string senderName, string pathText, TransitionCommon.ITransitionView sender, string destination)
        {
            tb2010Cmd.Inlines.Clear();
            tb2003Cmd.Inlines.Clear();
            CloseAllMenuTrees();

            // With no path text, the 2010 breadcrumb copies the runs currently in PathText, which
            // hold the hover text built by ViewInteractiveItem_MouseOver. Only the text is copied,
            // so bold formatting is dropped. Every inline in PathText is expected to be a Run.
            if (string.IsNullOrEmpty(pathText))
            {
                foreach (Run oldCrumb in this.PathText.Inlines)
                {
                    Run newCrumb = new Run();
                    newCrumb.Text = oldCrumb.Text;
                    tb2010Cmd.Inlines.Add(newCrumb);
                }
            }
            else
            {
                // A given path text replaces the hover breadcrumb with a single plain run.
                Run newCrumb = new Run();
                newCrumb.Text = pathText;
                tb2010Cmd.Inlines.Add(newCrumb);
            }
            //end build the execution part of the breadcrumb(s)

            runName = senderName;
            // GetSequence is expected to return a sequence for every name a view sends. Its
            // PropertyChanged event drives the 'choose another command' visual through
            // seq_PropertyChanged.
            TransitionSequence seq = GetSequence(runName);
            seq.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(seq_PropertyChanged);

            // PathText now shows the menu item text, replacing the hover runs that were just
            // copied.
            PathText.Text = seq.MenuItemText;

            Run execText = new Run();
            execText.Text = seq.MenuItemText;
            tb2003Cmd.Inlines.Add(execText);

            // A sequence with no steps gets a single Home step named 'Home' added to its own item
            // list, so Items[0] below always exists. The step stays in that list for later clicks
            // on the same sequence object.
            if (seq.Items.Count == 0)
            {
                TransitionSequenceItem tsi = new TransitionSequenceItem();
                tsi.CommandType = TransitionCommandType.Home;
                tsi.Name = "Home";
                seq.Items.Add(tsi);
            }

            // The path is decided by the element named in the first step: if it is an interactive
            // view, the sequence runs right away with no flip.
            if (GetElement(seq.Items[0].Name) is ITransitionViewInteractive)
                RunSequence(seq);
            else
            {
                HideAllChildWindows();
                // A null destination means flip to the sender's partner view. Grid row 3 (height
                // 60) and the home button are shown only when that partner has a ParentView, as
                // the sub-views do; for top-level partners the row is collapsed to 0.
                if (destination == null)
                {
                    ITransitionView partTV = sender.GetPartnerView();
                    ITransitionView parentTV = partTV.GetParentView();

                    if (parentTV != null)
                    {
                        this.FlipGrid.RowDefinitions[3].Height = new GridLength(60);
                        this.btnFlipHome.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.FlipGrid.RowDefinitions[3].Height = new GridLength(0);
                        this.btnFlipHome.Visibility = Visibility.Collapsed;
                    }
                    
                    // With from2003 true the partner becomes the front side and
                    // runSequenceOnFinish is set, so FrontSideFlipDone runs the sequence named
                    // runName after the rotation.
                    FlipIt(PlaneProjection.RotationYProperty, (FrameworkElement)sender.GetPartnerView(), (FrameworkElement)sender, true);
                }
                else
                {
                    FrameworkElement faDest = null;
                    foreach (TransitionViewMetaData tvmd in Views)
                    {
                        FrameworkElement fa = tvmd.GetControl();
                        if (fa.Name == destination)
                        {
                            // A non-null destination fades straight to the named view, calling
                            // SetLeftNav on it when it is an ITransitionView. The sequence is not
                            // run on this path.
                            ITransitionView tv = fa as ITransitionView;
                            if (tv != null)// fix for a bug that comes up where a nav button forces you to the start
                            tv.SetLeftNav();
                            faDest = fa;
                            break;
                        }
                    }

                    FadeIt(faDest, (FrameworkElement)sender);
                }
            }
        }

        /// <summary>
        /// Splits the hover text on '/b' markers, which toggle bold. 'Open /bFile/b menu' gives
        /// runs 'Open ', bold 'File' and ' menu'. An opening marker with no closing one is dropped
        /// and the rest is added as plain text, so 'a/bb' yields 'a' and 'b'. Text without markers
        /// becomes one run, and an empty string adds nothing.
        /// </summary>
        private void ViewInteractiveItem_MouseOver(string toolTip)
        {
            PathText.Inlines.Clear();
            int inBolded = 0;
            int startPos = 0;
            // The loop runs while another '/b' exists at or after inBolded. The text before that
            // marker becomes a plain run unless it is empty, as when the string starts with a
            // marker.
            while (toolTip.IndexOf("/b", inBolded) != -1)
            {
                if (toolTip.IndexOf("/b", inBolded) != -1)
                {
                    inBolded = toolTip.IndexOf("/b", inBolded);
                    if (startPos != inBolded)
                    {
                        Run r = new Run();
                        r.Text = toolTip.Substring(startPos, inBolded - startPos);
                        PathText.Inlines.Add(r);
                    }

                    // Skips the two-character opening marker, then searches for the closing one
                    // from there. In the example, startPos becomes 7 and the closing marker is
                    // found at 11, giving bold text from 7 to 11.
                    startPos = inBolded + 2;
                    inBolded = toolTip.IndexOf("/b", startPos);
                    if (inBolded != -1)
                    {
                        Run r = new Run();
                        r.Text = toolTip.Substring(startPos, inBolded - startPos);
                        r.FontWeight = FontWeights.Bold;
                        PathText.Inlines.Add(r);
                        inBolded += 2;
                        startPos = inBolded;
                    }
                    else inBolded = startPos; // kill the loop
                }
            }
            // After the loop, inBolded is the index just past the last consumed marker, 13 in the
            // example. Anything after it is plain text; nothing is added when the text ended
            // exactly at a marker.
            if (inBolded != toolTip.Length)
            {
                //add the rest of the string
                Run r = new Run();
                r.Text = toolTip.Substring(inBolded);
                PathText.Inlines.Add(r);
            }
        }

        /// <summary>
        /// Clears the hover breadcrumb only while clearBreadCrumbs is true: at start and after
        /// flips back to a menu. After a flip to a partner view the text stays.
        /// </summary>
        private void ViewInteractiveItem_MouseOff(string toolTip)
        {
            if(clearBreadCrumbs)PathText.Inlines.Clear();
        }

        /// <summary>
        /// Any property change on a sequence that has been clicked makes the 'choose another
        /// command' visual clickable and starts its storyboard. ViewPassive_Click hides it again.
        /// </summary>
        void seq_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.vis_chooseanothercommand.IsHitTestVisible = true;
            stb_showVis.Begin();
        }

        #region Flips and Fades
        /// <summary>
        /// Animates a Y-axis flip from backSideView (the view now in front) to frontSideView, using
        /// the two images instead of the views themselves. Afterwards frontSideEle is the incoming
        /// view and backSideEle the outgoing one, in either direction.
        /// </summary>
        private void FlipIt(object prop, FrameworkElement frontSideView, FrameworkElement backSideView, bool from2003)
        {
            double sFront = 0, eFront = 0, sBack = 0, eBack = 0;
            bool cpFront = false, cpBack = false;

            frontSideEle = frontSideView;
            backSideEle = backSideView;

            // Menu-to-partner direction: the incoming image turns from -180 to 0 and the outgoing
            // one from 0 to 180. The reverse direction below uses 180 to 0 and 0 to -180, so the
            // two directions rotate opposite ways. In each direction only one side is rendered
            // with the capture flag set.
            if (from2003)//flip from the 2003frontend to the 2010 ribbon frontend
            {
                sFront = -180;
                eBack = 180;
                runSequenceOnFinish = true;
                cpFront = true; //capture front side only
                this.BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(PathText2003);
                this.clearBreadCrumbs = false;
            }
            else//flip from the 2010 ribbon frontend to the 2003frontend
            {
                eFront = 0;
                sFront = 180;
                eBack = -180;
                sBack = 0;
                runSequenceOnFinish = false;
                cpBack = true;// capture back side only
                this.BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(PathText2010);
                this.clearBreadCrumbs = true;
            }

            // Each image takes the Canvas Left and Top of the view it stands for, so the rotation
            // happens over the views' own positions.
            Canvas.SetLeft(frontSide, Canvas.GetLeft(frontSideEle));
            Canvas.SetTop(frontSide, Canvas.GetTop(frontSideEle));

            Canvas.SetLeft(backSide, Canvas.GetLeft(backSideEle));
            Canvas.SetTop(backSide, Canvas.GetTop(backSideEle));

            backSide.Visibility = Visibility.Visible;
            frontSide.Visibility = Visibility.Visible;

            // Both views are rendered into their images while still at their current opacity,
            // before the lines below hide them.
            RenderElement(frontSideEle, frontSide, cpFront);
            RenderElement(backSideEle, backSide, cpBack);

            // Neither real view takes input while the images rotate.
            backSideEle.IsHitTestVisible = false;
            frontSideEle.IsHitTestVisible = false;
            
            // The incoming image starts transparent and the outgoing one opaque. FlipElement's
            // last two numeric arguments run 0 to 1 for the incoming image and 1 to 0 for the
            // outgoing one.
            frontSide.Opacity = 0;
            backSide.Opacity = 1;

            frontSideEle.Opacity = 0; //this bases off the Left and Top for the transform
            backSideEle.Opacity = 0; //this bases off the Left and Top for the transform

            // Each image gets its own completion callback. The incoming side's callback reveals
            // the real view and may run the sequence; the outgoing side's callback only hides its
            // image.
            AnimationUtil.FlipElement(frontSide, prop, sFront, eFront, 0, 1, new EventHandler(FrontSideFlipDone));
            AnimationUtil.FlipElement(backSide, prop, sBack, eBack, 1, 0, new EventHandler(BackSideFlipDone));
        }

        // this callback will get fired after the animation starting with FlipElement above had completed.
        // in which case we can now take out the helper image and reveal the background.
        private void FrontSideFlipDone(object sender, EventArgs e)
        {
            // Restores the real incoming view under its image, hands it to ActivateView, then
            // removes the image. A sequence runs only for menu-to-partner flips, using the name
            // stored by the last interactive click.
            frontSideEle.Opacity = 1d;

            ActivateView(frontSideEle);
            frontSide.Visibility = Visibility.Collapsed;

            if (runSequenceOnFinish)
            {
                TransitionSequence seq = GetSequence(runName);
                RunSequence(seq);
            }
        }

        private void BackSideFlipDone(object sender, EventArgs e)
        {
            // The outgoing view stays at opacity 0 and its image is collapsed, leaving only the
            // incoming view visible.
            backSideEle.Opacity = 0;
            backSide.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cross-fade used when an interactive click names a destination. The incoming view becomes
        /// clickable at once and the outgoing one stops taking input. Both are blurred and faded
        /// over 800 ms, the outgoing one with FadeOutDone as its callback. Unlike FlipIt, no images
        /// are used and no sequence runs.
        /// </summary>
        private void FadeIt(FrameworkElement frontSideView, FrameworkElement backSideView)
        {
            frontSideView.IsHitTestVisible = true;
            backSideView.IsHitTestVisible = false;

            frontSideEle = frontSideView;
            backSideEle = backSideView;

            AnimationUtil.BlurFadeElement(backSideView, true, 800, new EventHandler(FadeOutDone));
            AnimationUtil.BlurFadeElement(frontSideEle, false, 800, null);
        }

        private void FadeOutDone(object sender, EventArgs e)
        {
        }

        #endregion

        #region utilities that toggle basic button states

        /// <summary>
        /// Calls the script function CloseWindow on the hosting HTML page. The button is hidden
        /// when the installed app runs out of browser.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Window.Invoke("CloseWindow");
        }

        /// <summary>
        /// Errors from IncreaseStorage are written to debug output and shown as a localized
        /// message: InvalidOperationException gets the IsInstalled text, and any other exception
        /// gets the DetachError text.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IncreaseStorage();
            }
            catch (InvalidOperationException ioExcep) 
            {
                System.Diagnostics.Debug.WriteLine(ioExcep);
                MessageBox.Show(LibraryStringManager.GetStringByName("IsInstalled"));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                MessageBox.Show(LibraryStringManager.GetStringByName("DetachError"));
            }
        }

        /// <summary>
        /// Installs for offline use only once the isolated storage quota is at least 44040192 bytes
        /// (42 × 1048576, 42 MB). Example: with a 1 MB quota the user is asked to raise it to 42
        /// MB. If they agree, the page is told to reload and Install is not called in this pass, so
        /// a later click, now with enough quota, reaches Install.
        /// </summary>
        private void IncreaseStorage()
        {
            //check for existing enough store
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                long requiredSpace = store.Quota;
                if (store.Quota < 44040192)
                {
                    requiredSpace = 44040192;
                    //prompt the user for more storage
                    try
                    {
                        // IncreaseQuotaTo prompts the user and returns whether the new quota was
                        // granted. Silverlight allows it only from a user-initiated event such as
                        // this button click.
                        if (store.IncreaseQuotaTo(requiredSpace))
                        {
                            MessageBox.Show(LibraryStringManager.GetStringByName("InstallRestart"));
                            HtmlPage.Window.Invoke("ReloadWindow");
                        }
                        else
                        {
                            // The user declined, so the quota is unchanged and nothing is
                            // installed.
                            MessageBox.Show(LibraryStringManager.GetStringByName("LocalStorageIncreaseNeeded"));
                        }
                    }
                    catch (Exception excep)
                    {
                        // Exceptions from the quota request are handled here and never reach
                        // btnInstall_Click.
                        System.Diagnostics.Debug.WriteLine(excep);
                        MessageBox.Show(LibraryStringManager.GetStringByName("DetachError"));
                    }
                }
                else
                {
                    // Install is outside the inner try, so an exception it throws propagates to
                    // btnInstall_Click and its two catch blocks.
                    App.Current.Install();
                }
            }
        }

        //On mouse over
        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            // The sender must be a Control, since the cast is unchecked. GoToState has an effect
            // only if the control's template defines a MouseOver state.
            VisualStateManager.GoToState((Control)sender, "MouseOver", true);
        }

        // On loss of the mouse control
        private void ContentControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Returns the control to the Normal visual state, undoing Grid_MouseEnter.
            VisualStateManager.GoToState((Control)sender, "Normal", true);
        }
        #endregion

    } // end class
} // end namespace
