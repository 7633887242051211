/*
 * Drives the program's presenters, views and toolbars inside the test process, after Package.Load
 * has started the program once. Each test builds a presenter or view and simulates clicks,
 * hovering and drags through PluginHost. It lets time pass with PluginHost.Run, then checks
 * visibility, visual states, the ribbon's tab index and sequence contents. Output captures what
 * the host prints while an action runs, for checks on calls made to the page.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using Silverlight.Hosting;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;
using MenuItem = TransitionCommon.MenuItem;

namespace TransitionHelper.Tests
{
    /// <summary>TransitionCommon's rules, run through the program's own presenters and views.</summary>
    public class PresenterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test calls Load, but only the first
        /// call starts the program.
        /// </summary>
        public PresenterTests()
        {
            Package.Load();
        }

        /// <summary>
        /// Swaps the host's output for a StringWriter around the action and a Run(0), then restores
        /// TextWriter.Null, so only what the action and that run print is returned.
        /// </summary>
        private static string Output(System.Action act)
        {
            var output = new StringWriter();
            PluginHost.Output = output;
            act();
            PluginHost.Run(0);
            PluginHost.Output = TextWriter.Null;
            return output.ToString();
        }

        [Fact]
        public void PackageLookUpsFindStringsIconsAndXml()
        {
            // Lookups of unknown strings and icons return null instead of throwing. GetXMLURI maps
            // a name to a path inside the package, which GetResourceStream can then open.
            Assert.Equal("Start", LibraryStringManager.GetStringByName("StartBtn"));
            Assert.Null(LibraryStringManager.GetStringByName("NoSuchString"));
            Assert.NotNull(ConfigManager.GetIcon("Images/Large/Mail.png"));
            Assert.Null(ConfigManager.GetIcon("Images/Large/NoSuchImage.png"));
            Assert.Equal("XML/2010RibbonMail.xml", ConfigManager.GetXMLURI("2010RibbonMail"));
            Assert.NotNull(Application.GetResourceStream(ConfigManager.ResourceZIP, new System.Uri(ConfigManager.GetXMLURI("RootMenuToolbarMail"), System.UriKind.Relative)));
            Assert.Equal("Segoe UI", ConfigManager.MetaData.FontFamily);
        }

        [Fact]
        public void EveryViewOfThePresentersGetsItsNamedElements()
        {
            var presenters = new TransitionPresenterBase[] { new FlipPresenter(), new TestPresenter() };
            // Checks the presenters themselves, the control of each of their views, and a
            // LoadingPresenter. For each object the loop walks up the base types while they belong
            // to the program's assembly. Every internal instance field declared at each level must
            // be set, and a failure message names Type.field.
            foreach (object view in presenters.Concat(presenters.SelectMany(p => p.Views.Select(v => (object)v.GetControl()))).Append(new LoadingPresenter()))
                for (System.Type type = view.GetType(); type.Assembly == typeof(App).Assembly; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => f.IsAssembly))
                        Assert.True(field.GetValue(view) != null, type.Name + "." + field.Name);
        }

        [Fact]
        public void SequencesAreReadAndAnUnknownNameGetsANewEmptyOne()
        {
            var presenter = new FlipPresenter();
            presenter.InitializeViews();
            // A known name reads its breadcrumb text and steps from the loaded sequences; each
            // step is shown as command type and element name.
            TransitionSequence sendAll = presenter.GetSequence("MailMenubarToolsSendAll");
            Assert.Equal("Tools > Send/Receive > Send All", sendAll.MenuItemText);
            Assert.Equal(new[] { "SelectTab MailSendReceiveTab", "Highlight MailSRSendAll" }, sendAll.Items.Select(i => i.CommandType + " " + i.Name));

            int count = presenter.Sequences.Count;
            // An unknown name creates an empty sequence with that name and stores it. A second
            // call therefore returns the same object, and the count grows by exactly one.
            TransitionSequence unknown = presenter.GetSequence("NoSuchCommand");
            Assert.Equal("NoSuchCommand", unknown.Name);
            Assert.Empty(unknown.Items);
            Assert.Same(unknown, presenter.GetSequence("NoSuchCommand"));
            Assert.Equal(count + 1, presenter.Sequences.Count);
        }

        [Fact]
        public void ToolbarsOpenTheirMenusAndRaiseCommandsThroughTheView()
        {
            var view = new RootMenuToolbar_Mail_Read();
            view.Localize(string.Empty);
            string clicked = null, over = null, off = null;
            view.Click += (name, path, sender, destination) => clicked = name + "|" + path + "|" + destination;
            view.MouseOver += path => over = path;
            view.MouseOff += path => off = path;
            var popups = (Canvas)view.FindName("ChildPopupCanvas");
            // Looks items up by name and casts them to the TransitionCommon MenuItem that
            // PluginHost clicks and hovers.
            var item = (System.Func<string, MenuItem>)(name => (MenuItem)view.FindItem(name));

            // Opening View and hovering Previous shows two popups: the View menu and Previous's
            // submenu. Hovering the sibling Next then hides Previous's submenu and shows its own.
            PluginHost.Click(item("MailReadMenubarView"));
            PluginHost.MouseEnter(item("MailReadMenubarViewPrevious"));
            Assert.Equal(2, popups.Children.Count(c => c.Visibility == Visibility.Visible));
            PluginHost.MouseEnter(item("MailReadMenubarViewNext"));
            Assert.Equal(Visibility.Collapsed, ((FrameworkElement)item("MailReadMenubarViewPreviousItem").Parent).Visibility);
            Assert.Equal(Visibility.Visible, ((FrameworkElement)item("MailReadMenubarViewNextItem").Parent).Visibility);

            // Clicking another top item replaces the open menus with the File menu alone.
            PluginHost.Click(item("MailReadMenubarFile"));
            Assert.Equal(1, popups.Children.Count(c => c.Visibility == Visibility.Visible));
            PluginHost.MouseEnter(item("MailReadMenubarFilePrint"));
            PluginHost.MouseLeave(item("MailReadMenubarFilePrint"));
            // Hover and leave report the same path string, with /b markers around each part.
            Assert.Equal("/bFile/b tab, /bPrint/b", over);
            Assert.Equal(over, off);
            PluginHost.Click(item("MailReadMenubarFilePrint"));
            // A click raises Click with the item name and an empty path and destination, and
            // closes every popup.
            Assert.Equal("MailReadMenubarFilePrint||", clicked);
            Assert.All(popups.Children, c => Assert.Equal(Visibility.Collapsed, c.Visibility));

            Office2003ToolBarBase toolbar = ((Grid)view.FindName("Word2003")).Children.OfType<Office2003RootMenuToolBar>().Single();
            // An unknown name gives null. A known item is returned with its click handler removed,
            // so the later click raises nothing.
            Assert.Null(toolbar.GetChildMenuItemRemoveClick("NoSuchItem"));
            Assert.Equal("Print...", toolbar.GetChildMenuItemRemoveClick("MailReadMenubarFilePrint").Text);
            clicked = null;
            PluginHost.Click(item("MailReadMenubarFilePrint"));
            Assert.Null(clicked);
        }

        [Fact]
        public void SequenceStepsShowTheRibbonAndCleanupUndoesThem()
        {
            var presenter = new FlipPresenter();
            presenter.InitializeViews();
            // The default view is loaded before elements are looked up by name.
            presenter.LoadDefaultView();
            var view = (Word2010ControlMail)presenter.GetElement("MailRibbonCtrl2010");
            var ribbon = (Ribbon)view.FindItem("MailRibbonCtrl");
            var panel = (Office2010ControlBase)presenter.GetElement("Outlook2010BackstageInfoMailCtrl");
            var item = (FrameworkElement)view.FindItem("MailMenuHomeDeleteJunkBlock");
            // The menu block's grandparent is the container whose visibility the ShowMenu step
            // changes.
            var menus = (FrameworkElement)((FrameworkElement)item.Parent).Parent;
            var other = (FrameworkElement)view.FindItem("MailMenuHomeNewItemsMessage");
            string events = "";
            panel.OnAnimatedIn += (s, e) => events += "in ";
            panel.OnAnimatedOut += (s, e) => events += "out ";
            // Starting on tab 2 makes the Home step's move to tab 0 observable.
            ribbon.SelectedTabIndex = 2;
            presenter.ActivateView(view);

            var seq = new TransitionSequence { Name = "AllSteps" };
            foreach (var step in new[] { "Home Home", "Highlight MailHomeDeleteJunk", "ShowMenu MailMenuHomeDeleteJunkBlock", "ShowBackstage Outlook2010BackstageInfoMailCtrl", "SelectTab MailViewTab" })
                seq.Items.Add(new TransitionSequenceItem { CommandType = (TransitionCommandType)System.Enum.Parse(typeof(TransitionCommandType), step.Split(' ')[0]), Name = step.Split(' ')[1] });
            bool played = false;
            // Records whether the sequence ever reports Played, whatever the property's final
            // value.
            seq.PropertyChanged += (s, e) => played |= e.PropertyName == "Played";
            presenter.RunSequence(seq);
            // After 600 only the Home step has run, so the tab is 0. After 3000 more, every step
            // has played, ending on the View tab at index 3 with the home tab hidden.
            PluginHost.Run(600);
            Assert.Equal(0, ribbon.SelectedTabIndex);
            PluginHost.Run(3000);
            Assert.True(played);
            Assert.Equal(3, ribbon.SelectedTabIndex);
            Assert.Equal(Visibility.Visible, ((FrameworkElement)view.FindItem("MailViewTab")).Visibility);
            Assert.Equal(Visibility.Collapsed, ((FrameworkElement)view.FindItem("MailHomeTab")).Visibility);
            Assert.Equal("Highlighted", PluginHost.GetState((Control)view.FindItem("MailHomeDeleteJunk")));
            Assert.Equal(Visibility.Visible, menus.Visibility);
            Assert.Equal(Visibility.Collapsed, ((FrameworkElement)other.Parent).Visibility);
            Assert.Equal(Visibility.Visible, panel.Visibility);
            // The backstage panel has animated in once and has not animated out.
            Assert.Equal("in ", events);

            played = false;
            presenter.RunSequence(seq);
            PluginHost.Run(600);
            // Clearing animations early stops the replay, so Played is not raised again.
            presenter.ClearAnimations();
            PluginHost.Run(3000);
            Assert.False(played);

            // Cleanup returns the highlight to Normal, hides the shown menu and brings back the
            // other one. It also animates the panel out and resets the ribbon to tab 0.
            presenter.SequenceCleanup();
            Assert.Equal("Normal", PluginHost.GetState((Control)view.FindItem("MailHomeDeleteJunk")));
            Assert.Equal(Visibility.Collapsed, menus.Visibility);
            Assert.Equal(Visibility.Visible, ((FrameworkElement)other.Parent).Visibility);
            Assert.Equal(Visibility.Collapsed, panel.Visibility);
            Assert.Equal("in out ", events);
            Assert.Equal(0, ribbon.SelectedTabIndex);
        }

        [Fact]
        public void InfoMenusOpenBelowTheirButtonUnlessThatRunsPast502()
        {
            var info = new Word2010BackstageInfo();
            info.Localize(string.Empty);
            PluginHost.Click((UIElement)info.FindName("ButtonAccountSettings"));
            PluginHost.Click((UIElement)info.FindName("ButtonCleanupTools"));
            var below = (Menu)info.FindName("MenuButtonAccountSettings");
            var above = (Menu)info.FindName("MenuButtonCleanupTools");
            Assert.Equal(Visibility.Visible, below.Visibility);
            // Account Settings opens below its button, at 100 + 66 + 5 = 171.
            Assert.Equal(100 + 66 + 5, Canvas.GetTop(below));
            // Cleanup Tools opens above its button: its top is 400 minus the menu's own height
            // minus 23, so its bottom sits 23 above 400.
            Assert.Equal(400 - above.RealHeight - 23, Canvas.GetTop(above));
        }

        [Fact]
        public void TheSequenceEditorPicksTestsStopsCopiesAndMovesItsPanel()
        {
            var editor = new TestPresenter();
            editor.InitializeViews();
            var props = (ItemProperties)editor.FindName("ItemProps");
            TransitionViewMetaData calendar = editor.Views.Single(v => v.ToString() == "CalendarMenuCtrl");
            ((ComboBox)editor.FindName("ComboView")).SelectedItem = calendar;
            Assert.All(editor.Views, v => Assert.Equal(v == calendar ? Visibility.Visible : Visibility.Collapsed, v.GetControl().Visibility));

            var command = (FrameworkElement)((Office2003ControlBase)calendar.GetControl()).FindItem("CalendarMenubarViewNavigationPane");
            PluginHost.Click(command);
            // Clicking a command selects its sequence, which becomes the data context of the
            // properties panel.
            TransitionSequence seq = editor.GetSequence("CalendarMenubarViewNavigationPane");
            Assert.Same(seq, props.DataContext);
            props.ItemBreadCrumbText.Text = "View > Navigation Pane";
            // Add copies the breadcrumb text box into the sequence's MenuItemText.
            PluginHost.Click(props.ButtonSequenceAddBC);
            Assert.Equal("View > Navigation Pane", seq.MenuItemText);

            var pane = (Control)editor.GetElement("CalendarViewNavigationPane");
            PluginHost.Click(props.ButtonSequenceTest);
            // Test plays the sequence, and after 1500 the target pane is Highlighted. Stop returns
            // it to Normal and shows the mail view again.
            PluginHost.Run(1500);
            Assert.Equal("Highlighted", PluginHost.GetState(pane));
            PluginHost.Click(props.ButtonSequenceStop);
            Assert.Equal("Normal", PluginHost.GetState(pane));
            Assert.Equal(Visibility.Visible, editor.GetElement("MailMenuCtrl").Visibility);

            // Clicking an element in the view puts its name into the item name box.
            PluginHost.Click(pane);
            Assert.Equal("CalendarViewNavigationPane", props.TextBoxItemName.Text);

            PluginHost.Click((UIElement)editor.FindName("ButtonCopy"));
            var copy = new TestPresenter();
            // The copied clipboard text is XML that LoadXML reads back into an equal set of
            // sequences, compared by their serialized form.
            copy.LoadXML(new MemoryStream(Encoding.UTF8.GetBytes(PluginHost.ClipboardText)));
            Assert.Equal(editor.Sequences.Select(Utility.SerializeToString), copy.Sequences.Select(Utility.SerializeToString));

            // Pressing at (100, 50) and releasing at (130, 80) drags the panel by 30 in each
            // direction, leaving it at left 30, top 30.
            PluginHost.MouseDown(props, new Point(100, 50));
            PluginHost.MouseMove(editor, new Point(130, 80));
            PluginHost.MouseUp(editor, new Point(130, 80));
            Assert.Equal(30, Canvas.GetLeft(props));
            Assert.Equal(30, Canvas.GetTop(props));

            string reported = Output(() => PluginHost.Click((UIElement)editor.FindName("ButtonLoad")));
            // An unhandled error reaches the page as a "page: eval" line, so its absence shows
            // Load finished without one.
            Assert.DoesNotContain("page: eval", reported);
        }
    }
}
