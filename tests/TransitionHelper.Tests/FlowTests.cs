/*
 * Runs the app through scripts of host commands (click, enter, leave, wait and show, each ended by
 * ';') and checks the text the host prints. Each test appends its steps to Host.Started, passes
 * the script to Host.Run and gets the whole output back. Single lines are matched anywhere in that
 * output, while Host.Shows picks out show blocks so that one screen can be checked at a time.
 * Expected lines follow the format of Program.Print: two spaces a level, 'Type Name: text
 * [state]', and a text block's runs joined by '|' with bold runs in '*'.
 */
using System.Linq;
using Xunit;

namespace TransitionHelper.Tests
{
    /// <summary>The 2003 views, the flip to the 2010 ribbon and back, run from the start command.</summary>
    public class FlowTests
    {
        /// <summary>
        /// Opens Tools, moves the pointer down Send/Receive onto Send All, clicks it and waits 3000
        /// ms. The trailing ';' lets more steps be appended, and two tests start from this
        /// sequence.
        /// </summary>
        private const string SendAll = "click MailMenubarTools;enter MailMenubarToolsSendReceive;enter MailMenubarToolsSendAll;click MailMenubarToolsSendAll;wait 3000;";

        [Fact]
        public void HoveringA2003CommandShowsIts2010PathInBold()
        {
            string o = Host.Run(Host.Started + "enter MailStandardToolbarReplyAll;enter MailStandardToolbarReply;show PathText;leave MailStandardToolbarReply;enter MailMenubarTools;click MailMenubarTools;show MailMenuCtrl;enter MailMenubarToolsSendReceive;enter MailMenubarToolsSendAll;show PathText;leave MailMenubarToolsSendAll;show PathText");
            Assert.Contains("MenuItem MailMenubarToolsOptions: Options...", o);
            Assert.Contains("MenuItem MailMenubarTools: Tools [MouseOver]", o);
            // The \n pins the end of the line, so Reply must print with no ' [state]' suffix once
            // the pointer has left it.
            Assert.Contains("MenuItem MailStandardToolbarReply: Reply\n", o);
            // Program.Text joins the runs with '|' and wraps bold ones in '*', so this line is
            // five runs: bold Home, ' tab, ', bold Respond, ' group, ' and bold Reply.
            Assert.Contains("TextBlock PathText: *Home*| tab, |*Respond*| group, |*Reply*\n", o);
            Assert.Contains("TextBlock PathText: *Send / Receive*| tab, |*Send & Receive*| group, |*Send All*\n", o);
            // After the pointer leaves Send All, the path text block prints with no text, so Print
            // leaves out ': ' and the last line is only the type and the name.
            Assert.EndsWith("TextBlock PathText\n", o);
        }

        [Fact]
        public void AClicked2003CommandFlipsToTheRibbonAndPlaysItsSequence()
        {
            string o = Host.Run(Host.Started + SendAll + "show;click MailRibbonCtrl2010;wait 1500;"
                + "click MailMenubarActions;enter MailMenubarActionsJunk;click MailMenubarActionsJunkBlock;wait 3000;show MailRibbonCtrl2010;click MailRibbonCtrl2010;wait 1500;"
                + "click MailMenubarView;click MailMenubarViewStatusBar;wait 3000;show MailRibbonCtrl2010");
            // Single works because the script has one bare show, taken after Send All was clicked
            // and 3000 ms had passed.
            string screen = Host.Shows(o).Single();
            // Both show MailRibbonCtrl2010 blocks start with this header, so ribbon[0] is the
            // screen after Block Sender and ribbon[1] the screen after Status Bar.
            string[] ribbon = Host.Shows(o, "Word2010ControlMail MailRibbonCtrl2010");
            Assert.Contains("RibbonButton MailSRSendAll: Send All [Highlighted]", screen);
            // Print skips any element that is not visible or has zero opacity, together with
            // everything under it, so these checks pass whether the Home tab and the 2003 menu are
            // hidden or gone.
            Assert.DoesNotContain("MailHomeTab", screen);
            Assert.DoesNotContain("MailMenuCtrl", screen);
            Assert.Contains("TextBlock tb2003Cmd: Tools > Send/Receive > Send All", screen);
            Assert.Contains("TextBlock tb2010Cmd: Send / Receive| tab, |Send & Receive| group, |Send All", screen);
            Assert.Contains("Border vis_chooseanothercommand", screen);
            Assert.Contains("RibbonButton MailHomeDeleteJunk: Junk [Highlighted]", ribbon[0]);
            Assert.Contains("MenuItem MailMenuHomeDeleteJunkBlock: Block Sender [Highlighted]", ribbon[0]);
            Assert.DoesNotContain("MailMenuHomeNewItemsMessage", ribbon[0]);
            Assert.Contains("RibbonTab MailHomeTab: Home", ribbon[1]);
            Assert.DoesNotContain("[Highlighted]", ribbon[1]);

            // A second script, again started from Host.Started, checks the same flip in the
            // Calendar view.
            string calendar = Host.Run(Host.Started + "click MLeftNavCalendar;wait 1000;click CalendarMenubarView;click CalendarMenubarViewNavigationPane;wait 3000;show CalendarRibbonCtrl2010");
            Assert.Contains("RibbonTab CalendarViewTab", calendar);
            Assert.Contains("RibbonButton CalendarViewNavigationPane: Navigation Pane [Highlighted]", calendar);
        }

        [Fact]
        public void BackFlipsToThe2003ViewWithTheSequenceCleared()
        {
            // ClickRect is found inside MailRibbonCtrl2010 because Program.Find searches each part
            // of a path inside the matches of the part before. The three bare shows come after
            // ClickRect, after TryAnother and after FlipGrid/TryAnother2.
            string o = Host.Run(Host.Started + SendAll + "click MailRibbonCtrl2010/ClickRect;wait 1500;show;"
                + "click MailMenubarTools;enter MailMenubarToolsSendReceive;click MailMenubarToolsSendReceiveAll;wait 3000;show MailSendReceiveTab;click TryAnother;wait 1500;show;"
                + "click MailStandardToolbarMailNew;wait 1000;click MailNewMenubarFile;click MailNewMenubarFileSave;wait 3000;click FlipGrid/TryAnother2;wait 1500;show");
            string[] shows = Host.Shows(o);
            Assert.Equal(3, shows.Length);
            foreach (string show in shows)
            {
                Assert.Contains("RootMenuToolbar_Mail MailMenuCtrl", show);
                Assert.DoesNotContain("Ribbon", show);
                Assert.DoesNotContain("\n", Host.Section(show, "ChildPopupCanvas"));
                Assert.DoesNotContain("vis_chooseanothercommand", show);
            }
            // Send All is back to Normal while All Folders is highlighted, so playing the new
            // sequence cleared the earlier highlight.
            string tab = Host.Shows(o, "RibbonTab MailSendReceiveTab: Send / Receive").Single();
            Assert.Contains("RibbonButton MailSRSendAll: Send All [Normal]", tab);
            Assert.Contains("RibbonButton MailSRAllFolders: Send/Receive All Folders [Highlighted]", tab);
        }

        [Fact]
        public void LeftNavChildViewsAndHomeMoveBetween2003Views()
        {
            string o = Host.Run(Host.Started
                + "click MLeftNavCalendar;wait 1000;show CaLeftNavCalendar;click CaLeftNavContact;wait 1000;show CoLeftNavContact;click CoLeftNavMail;wait 1000;show MLeftNavMail;"
                + "click MailStandardToolbarMailNew;wait 1000;show MailNewMenuCtrl/btnHome;click MailNewMenuCtrl/TryAnother2;wait 1000;"
                + "click MailStandardToolbarReply;wait 1000;click MailReplyMenuCtrl/btnHome;wait 1000;click MailStandardToolbarReplyAll;wait 1000;click MailReplyMenuCtrl/btnHome;wait 1000;"
                + "click MailMenubarFile;enter MailMenubarFileNew;click MenubarFileNewMailMessage;wait 1000;click MailNewMenuCtrl/TryAnother2;wait 1000;show;"
                + "click MLeftNavCalendar;wait 1000;click CalendarStandardToolbarNew;click CalendarStandardToolbarNewAppointment;wait 1000;show;click CalendarNewAppointmentMenuCtrl/btnHome;wait 1000;"
                + "click CalendarStandardToolbarNew;click CalendarStandardToolbarNewMeeting;wait 1000;show;click CalendarNewMeetingMenuCtrl/btnHome;wait 1000;"
                + "click CaLeftNavContact;wait 1000;click ContactsMenubarFile;enter ContactsMenubarFileNew;click MenubarFileNewMailMessage;wait 1000;show;"
                + "click CalendarNewApptMenubarFile;click CalendarNewApptMenubarFilePrint;wait 3000;show");
            // The bracketed state is what PluginHost.GetState reports for the control, and Print
            // appends it after the text.
            Assert.Contains("Button CaLeftNavCalendar [IsSelected]", o);
            Assert.Contains("Button CoLeftNavContact [IsSelected]", o);
            Assert.Contains("Button MLeftNavMail [IsSelected]", o);
            // show MailNewMenuCtrl/btnHome starts Print at level 0, so the unnamed Button is
            // indented two spaces and its TextBlock four. The Button prints no text because its
            // content is not a string.
            Assert.Contains("Border btnHome\n  Button\n    TextBlock TryAnother2: Start over", o);
            // Program.Hit prints 'no hit: PATH' when it finds no visible, hit-testable match, so
            // every click and hover in the script must have found its target.
            Assert.DoesNotContain("no hit", o);
            string[] shows = Host.Shows(o);
            // The five bare shows come after TryAnother2, after the new appointment, after the new
            // meeting, after Contacts File > New > Mail Message, and after the appointment's File
            // > Print.
            Assert.Equal(5, shows.Length);
            Assert.Contains("RootMenuToolbar_Mail MailMenuCtrl", shows[0]);
            Assert.Contains("RootMenuToolbar_Calendar_NewAppointment CalendarNewAppointmentMenuCtrl", shows[1]);
            Assert.Contains("RootMenuToolbar_Calendar_NewMeeting CalendarNewMeetingMenuCtrl", shows[2]);
            Assert.Contains("RootMenuToolbar_Calendar_NewAppointment CalendarNewAppointmentMenuCtrl", shows[3]);
            Assert.Contains("Word2010ControlCalendarNewAppointment CalendarNewAppointmentCtrl2010", shows[4]);
            Assert.Contains("Border btnFlipHome", shows[4]);
            foreach (string show in shows) Assert.DoesNotContain("ContactsMenuCtrl", show);
        }

        [Fact]
        public void TheMessageAndTheContactOpenTheirViews()
        {
            string o = Host.Run(Host.Started
                + "click MLeftNavContact;wait 1000;click btnLeftNavTask;click ContactCard;wait 1500;show;click ContactsExistingMenuCtrl/TryAnother2;wait 1500;"
                + "click CoLeftNavMail;wait 1000;click MLeftNavMail;click MailListMessage;wait 1500;show");
            Assert.DoesNotContain("page:", o);
            Assert.DoesNotContain("no hit", o);
            string[] shows = Host.Shows(o);
            Assert.Contains("RootMenuToolbar_ContactsExisting ContactsExistingMenuCtrl", shows[0]);
            Assert.Contains("RootMenuToolbar_Mail_Read MailReadMenuCtrl", shows[1]);
            Assert.DoesNotContain("RootMenuToolbar_Mail MailMenuCtrl", shows[1]);
        }

        [Fact]
        public void BackstagePanelsComeInClearTheTabsAndGoWhenLeft()
        {
            string o = Host.Run(Host.Started
                + "click MailMenubarTools;click MailMenubarToolsOptions;wait 3000;show;click Outlook2010BackstageMailCtrl/RibbonButtonMenuInfo;show RibbonButtonMenuInfo;"
                + "click Outlook2010BackstageMailCtrl/ClickRect;wait 1500;show;"
                + "click MailMenubarTools;click MailMenubarToolsOptions;wait 900;show MailRibbonCtrl2010;wait 2000;show RibbonButtonMenuInfo;click Outlook2010BackstageOptionsMailCtrl;wait 1500;"
                + "click MailMenubarTools;click MailMenubarToolsMailboxCleanup;wait 3000;click ButtonAccountSettings;click ButtonCleanupTools;show Outlook2010BackstageInfoMailCtrl;click Outlook2010BackstageInfoMailCtrl;wait 1500;"
                + "click MailMenubarTools;click MailMenubarToolsMailboxCleanup;wait 3000;show Outlook2010BackstageInfoMailCtrl");
            // The two bare shows come after Tools > Options with 3000 ms, and after ClickRect with
            // 1500 ms.
            string[] shows = Host.Shows(o);
            Assert.Equal(2, shows.Length);
            Assert.Contains("Word2010Backstage Outlook2010BackstageMailCtrl", shows[0]);
            Assert.Contains("MenuItem RibbonButtonMenuOptions: Options", shows[0]);
            Assert.Contains("Word2010BackstageOptions Outlook2010BackstageOptionsMailCtrl", shows[0]);
            // The \n keeps AddButton's line to its type and name alone, with no text and no state.
            Assert.Contains("Button AddButton\n", shows[0]);
            Assert.DoesNotContain("RibbonTab", shows[0]);
            Assert.Contains("BackstageAreaItem RibbonButtonMenuInfo: Info [Selected]", o);
            Assert.Contains("RootMenuToolbar_Mail MailMenuCtrl", shows[1]);
            Assert.DoesNotContain("Backstage", shows[1]);
            Assert.Contains("RibbonTab MailHomeTab: Home", o);
            Assert.Contains("BackstageAreaItem RibbonButtonMenuInfo: Info [Normal]", o);
            // The first info show follows clicks on both buttons, with their menus open and
            // Account Settings pressed. The second follows leaving and reopening the panel, with
            // no menu open and nothing pressed.
            string[] info = Host.Shows(o, "Word2010BackstageInfo Outlook2010BackstageInfoMailCtrl");
            Assert.Equal(2, info.Length);
            Assert.Contains("Menu MenuButtonAccountSettings", info[0]);
            Assert.Contains("Menu MenuButtonCleanupTools", info[0]);
            Assert.Contains("RibbonButton ButtonAccountSettings: Account Settings [Pressed]", info[0]);
            Assert.DoesNotContain("Menu MenuButton", info[1]);
            Assert.DoesNotContain("[Pressed]", info[1]);

            // The same flip, run from a reply: saving from the reply's File menu must bring up the
            // reply's 2010 ribbon.
            string reply = Host.Run(Host.Started + "click MailStandardToolbarReply;wait 1000;click MailReplyMenubarFile;click MailReplyMenubarFileSave;wait 3000;show MailReplyRibbonCtrl2010");
            Assert.Contains("RibbonTab MailReplyMessageTab", reply);
        }
    }
}
