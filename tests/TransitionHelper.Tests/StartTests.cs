/*
 * Runs the host as a child process through Host.Run in each test, with a script, command-line
 * options and a user data folder. Each test then checks what the host printed: shown trees, page
 * calls, navigations and messages. Tests that reuse a user data folder across runs check what one
 * run leaves for the next, such as the installed copy of the package. The package bytes read from
 * the build folder serve both as the downloaded file and as the expected installed copy.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TransitionHelper.Tests
{
    /// <summary>The start command: where the package comes from, the welcome panel, the plug-in's page.</summary>
    public class StartTests
    {
        private static readonly byte[] Zip = File.ReadAllBytes(Path.Combine(Host.Dir, "OutlookResources.zip"));

        /// <summary>
        /// An empty package folder inside a fresh user data folder. Passed with --package it holds
        /// no zip, so the program must fetch the package from --source.
        /// </summary>
        private static string EmptyPackage() => Directory.CreateDirectory(Path.Combine(Host.NewUserData(), "package")).FullName;

        /// <summary>
        /// Searches the whole user data tree; the result is null when no copy exists, and
        /// SingleOrDefault throws when there is more than one.
        /// </summary>
        private static string StoreCopy(string userData, string name = "OutlookResources.zip")
            => Directory.GetFiles(userData, name, SearchOption.AllDirectories).SingleOrDefault();

        [Fact]
        public void StartShowsTheWelcomePanelFromThePackage()
        {
            string o = Host.Run("wait 4000;show");
            Assert.Contains("TextBlock tbAppTitle: TransitionHelper|®| menu to ribbon guide", o);
            Assert.Contains("TextBlock welcomeText: Welcome. Pick a command", o);
            Assert.Contains("TextBlock infoText: Click Start", o);
            Assert.Contains("TextBlock StartTB: Start", o);
            Assert.Contains("Button btnClose: Close", o);
            Assert.Contains("HyperlinkButton btnReference: Reference", o);
            Assert.Contains("Button btnInstall: Install", o);
            // Before Start is pressed, the mail view is not shown.
            Assert.DoesNotContain("MailMenuCtrl", o);
        }

        [Fact]
        public void StartButtonShowsTheLocalized2003MailView()
        {
            string o = Host.Run(Host.Started + "show");
            // After Started the loading panel is gone and the 2003 mail view is shown with the
            // Mail button selected; the calendar and 2010 views stay absent.
            Assert.DoesNotContain("loadingPanel", o);
            string mail = Host.Section(o, "MailMenuCtrl");
            Assert.Contains("MenuItem MailMenubarFile: File", mail);
            Assert.Contains("MenuItem MailStandardToolbarReply: Reply", mail);
            Assert.Contains("Button MLeftNavMail [IsSelected]", mail);
            Assert.Contains("TextBlock tbHowToUseTitle: Mail", mail);
            Assert.Contains("TextBlock BreadCrumbTitle: 2010 location:", o);
            Assert.Contains("TextBlock tb2003CmdTitle: You picked:", o);
            Assert.DoesNotContain("CalendarMenuCtrl", o);
            Assert.DoesNotContain("MailRibbonCtrl2010", o);
        }

        [Fact]
        public void WithoutThePackageItIsDownloadedAndItsAddressKept()
        {
            // Binding to port 0 lets the system pick a free port, which is released again for the
            // HTTP listener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            int requests = 0;
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                new Thread(() =>
                {
                    // GetContext throws HttpListenerException once the listener is disposed, which
                    // ends the background thread.
                    while (server.IsListening)
                    {
                        HttpListenerContext c;
                        try { c = server.GetContext(); } catch (HttpListenerException) { return; }
                        // Only the zip in the same ClientBin folder as the source gets an answer.
                        // The count uses Interlocked because the test thread reads it.
                        if (c.Request.Url.AbsolutePath == "/ClientBin/OutlookResources.zip") { Interlocked.Increment(ref requests); c.Response.OutputStream.Write(Zip); }
                        else c.Response.StatusCode = 404;
                        c.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                string userData = Host.NewUserData();
                // The source names the .xap, and the package is fetched from beside it in the same
                // ClientBin folder.
                string args = "--package " + EmptyPackage() + " --source http://127.0.0.1:" + port + "/ClientBin/TransitionHelper.xap";
                // The progress canvas reaches 100% and the welcome panel follows, after exactly
                // one download.
                string first = Host.Run("wait 1000;show progressCanvas;wait 3000;show", args, userData);
                Assert.Contains("TextBlock percentageText: 100%", first);
                Assert.Contains("TextBlock StartTB: Start", first);
                Assert.Equal(1, requests);

                // With the same user data and --initparams "", the package is downloaded again.
                string again = Host.Run("wait 4000;show", "--initparams \"\" " + args, userData);
                Assert.Contains("TextBlock StartTB: Start", again);
                Assert.Equal(2, requests);

                // A fresh user data folder also downloads, making three requests in all.
                string firstWithout = Host.Run("wait 4000;show", "--initparams \"\" " + args);
                Assert.Contains("TextBlock StartTB: Start", firstWithout);
                Assert.Equal(3, requests);
            }
        }

        [Fact]
        public void CloseReferenceInstallAndUninstallTalkToThePlugIn()
        {
            string userData = Host.NewUserData();
            // The second Install reports the guide as already installed, and the store holds a
            // byte-for-byte copy of the package.
            string o = Host.Run("wait 4000;click btnClose;click btnReference;click btnInstall;wait 100;click btnInstall;wait 100", "", userData);
            Assert.Contains("page: CloseWindow()", o);
            Assert.Contains("navigate: http://localhost/TransitionHelper/Reference.html", o);
            Assert.Contains("message: The guide is already installed on this computer.", o);
            Assert.Equal(Zip, File.ReadAllBytes(StoreCopy(userData)));

            // Out of browser with the same user data, the install button reads Uninstall and Close
            // is gone. Uninstall then deletes the stored copy.
            string oob = Host.Run("wait 4000;show topNavButtons;uninstall;wait 100", "--out-of-browser", userData);
            Assert.Contains("Button btnInstall: Uninstall", oob);
            Assert.DoesNotContain("btnClose", oob);
            Assert.Null(StoreCopy(userData));
        }

        [Fact]
        public void OfflineOutOfBrowserReadsTheCopySavedAtInstall()
        {
            string userData = Host.NewUserData();
            Host.Run("wait 4000;click btnInstall;wait 100", "", userData);
            string empty = EmptyPackage();
            // unshare -n starts the host in a new network namespace, and the source points into an
            // empty folder. The only package available is then the copy saved by the first run.
            string o = Host.Run("wait 4000;show", "--out-of-browser --package " + empty + " --source file://" + empty + "/TransitionHelper.xap", userData, "unshare -n");
            Assert.Contains("TextBlock StartTB: Start", o);
            Assert.Contains("Button btnInstall: Uninstall", o);
        }

        [Fact]
        public void AFailedDownloadIsReportedToThePageEscaped()
        {
            string empty = EmptyPackage();
            string o = Host.Run("wait 4000", "--package " + empty + " --source file://" + empty + "/TransitionHelper.xap");
            // Single requires exactly one "page: eval" line.
            string report = o.Split('\n').Single(l => l.StartsWith("page: eval "));
            Assert.StartsWith("page: eval throw new Error(\"Unhandled Error in Silverlight Application An exception occurred during the operation", report);
            Assert.EndsWith("\");", report);
            // Line breaks in the stack trace appear as a backslash and n, so the report stays on
            // one line inside the JavaScript string.
            Assert.Contains("\\n   at ", report);
        }
    }
}
