/*
 * Chooses where the resource package comes from at startup, hands it to ConfigManager, then shows
 * a LoadingPresenter. The constructor wires the lifecycle handlers and starts an update check.
 * Install-state changes keep an offline copy of the package in isolated storage: it is written
 * while installing and deleted on uninstall or a failed install. Startup reads that copy when
 * running out of browser without a network. Unhandled exceptions outside the debugger are marked
 * handled and rethrown as script errors in the host page.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;
namespace WordTransitionHelper
{
    public partial class App : Application
    {
        public const string oobFolder = "OfficeTransition";
        /// <summary>
        /// Name of the resource package, downloaded when no URI is stored yet, and of its copy that
        /// is kept in isolated storage for offline runs.
        /// </summary>
        public const string oobFile = "OutlookResources.zip";



        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
            App.Current.CheckAndDownloadUpdateCompleted += new CheckAndDownloadUpdateCompletedEventHandler(Current_CheckAndDownloadUpdateCompleted);
            App.Current.CheckAndDownloadUpdateAsync();
            this.InstallStateChanged += new EventHandler(App_InstallStateChanged);
           
        }

        void App_InstallStateChanged(object sender, EventArgs e)
        {
            // Only these three states act; any other state, such as Installed, changes nothing.
            switch (Application.Current.InstallState)
            {
                case InstallState.Installing:
                    addLocFile();
                    break;
                case InstallState.NotInstalled:
                    removeLocFile();
                    break;
                case InstallState.InstallFailed:
                    removeLocFile();
                    break;
            }
        }

        private void addLocFile()
        {
            using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Copies in 10000-byte chunks from the stream's current position. The loop stops
                // on the first read shorter than the buffer: for 25000 bytes the reads return
                // 10000, 10000 and 5000, and then it exits.
                int BUFFER_SIZE = 10000;
              
                int chbytes = 0;
                byte[] readBytes = new byte[BUFFER_SIZE];
                // FileMode.Create overwrites any copy saved earlier.
                using (IsolatedStorageFileStream targetFile = new IsolatedStorageFileStream(oobFile, FileMode.Create, isoStorage))
                {
                    do
                    {
                        chbytes = ConfigManager.ResourceZIP.Stream.Read(readBytes, 0, BUFFER_SIZE);
                        targetFile.Write(readBytes, 0, chbytes);
                    } while (chbytes == BUFFER_SIZE);

                    targetFile.Close();
                }
            }
        }

        /// <summary>
        /// IsolatedStorageSettings.Add throws when ResourceURI already exists. For that reason
        /// Application_Startup checks Contains before it stores a value.
        /// </summary>
        private void addUri(string uri)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            settings.Add("ResourceURI", uri);
        }

        private Stream LoadFile()
        {
            using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The open stream is returned to the caller, who owns it and must close it.
                // FileMode.Open fails if no offline copy was saved at install.
                IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(oobFile,FileMode.Open,FileAccess.Read,isoStorage);
               return isoStream;
            }
        }

        private void removeLocFile()
        {
            using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetUserStoreForApplication())
               isoStorage.DeleteFile(oobFile);
        }

        void Current_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
         
        }


        /// <summary>
        /// The package source is chosen in this order: the ResourceZIP init parameter inside the
        /// application, then the offline copy when out of browser with no network, then a download
        /// from the stored URI, or of oobFile when none is stored yet.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool findZip = false;
            // A ResourceZIP entry found inside the application package takes priority and skips
            // every other source.
            if (e.InitParams.ContainsKey("ResourceZIP"))
            {
                // The one-argument overload looks the path up in the application package and
                // returns null when it is absent.
                StreamResourceInfo info = Application.GetResourceStream(new Uri(e.InitParams["ResourceZIP"], UriKind.Relative));
                if (info != null)
                {
                    ConfigManager.ReadCompleted(info.Stream);
                    findZip = true;
                }
            }

            if (!findZip)
            {

               
                    // Running out of browser with no network leaves only the offline copy written
                    // by addLocFile.
                    if (App.Current.IsRunningOutOfBrowser && !NetworkInterface.GetIsNetworkAvailable())
                    {
                        Stream stream = LoadFile();
                            ConfigManager.ReadCompleted(stream);
                        
                    }
                    else
                    {
                        // Reached when a ResourceZIP init parameter was given but not found in the
                        // package. The value is then treated as a URI, stored as the latest
                        // ResourceURI, and loaded from there.
                        if (e.InitParams.ContainsKey("ResourceZIP"))
                        {
                            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                            if (settings.Contains("ResourceURI"))
                                settings["ResourceURI"] = e.InitParams["ResourceZIP"];
                            else
                                settings.Add("ResourceURI", e.InitParams["ResourceZIP"]);

                            // Reads back the value just stored, which equals the init parameter.
                            string uri = settings["ResourceURI"].ToString();
                            ConfigManager.LoadZIPResource(uri);
                        }
                        else
                        {
                            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                            // Without an init parameter, the last stored URI is reused; if none
                            // was ever stored, oobFile is loaded as a relative name.
                            string uri = settings.Contains("ResourceURI") ? settings["ResourceURI"].ToString() : oobFile;
                            ConfigManager.LoadZIPResource(uri);
                        }
                    }
            }
            // Set on every path, right after the package source has been handed to ConfigManager.
            this.RootVisual = new LoadingPresenter();
        }
     
        private void Application_Exit(object sender, EventArgs e)
        {
        }
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // Reporting is queued on the dispatcher rather than run inside the exception
                // event.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Makes the text fit a double-quoted script string literal. Backslashes are
                // doubled first so the later escapes are not doubled again, and double quotes
                // become single quotes. CRLF is replaced before lone LF and CR so it yields one
                // \n, not two: "a\r\nb" becomes "a\\nb".
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Throwing inside Eval raises a script error in the page; any failure during
                // reporting is swallowed below.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
