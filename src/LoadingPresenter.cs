/*
 * Drives the start-up screen. A progress panel fades in, and then a 20 ms timer copies
 * ConfigManager's load progress to the screen until loading finishes. The presenter in uc is then
 * localized and added, invisible, under the loading screen. The first layout pass of uc starts a
 * 222 ms timer whose fourth tick fades the progress panel out and shows the loading panel with its
 * Run button. Clicking Run fades that panel, makes uc interactive, renders it into transitionImage
 * and blur-fades that snapshot before switching to the live control. The install button raises the
 * isolated-storage quota to 42 MB or installs the application out of browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO.IsolatedStorage;
using System.Windows.Browser;
using System.Windows.Threading;
using System.Diagnostics;
using Infusion.Silverlight.Controls;
using TransitionCommon;
namespace WordTransitionHelper
{
    /// <summary>
    /// Main UserControl of the application that is responsible for all major UI
    /// and application flow.
    /// </summary>
    public partial class LoadingPresenter : UserControl
    {
        #region Fields
        /// <summary>
        /// Chooses TestPresenter over FlipPresenter for uc; it is read only in the constructor.
        /// </summary>
        private bool IsAdminMode = false;
        /// <summary>
        /// Reads loading progress every 20 ms. It starts only when stb_progressFadeIn completes and
        /// stops once ConfigManager.Loaded is true.
        /// </summary>
        private DispatcherTimer loadTimer = new DispatcherTimer();
        private DispatcherTimer displayTimer = new DispatcherTimer();
        /// <summary>
        /// Lets uc_LayoutUpdated start displayTimer only on the first layout pass of uc; later
        /// layout passes do nothing.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Counts displayTimer ticks, and the fourth tick triggers the progress fade-out. It is
        /// never reset, so the sequence runs once.
        /// </summary>
        private int displayCounter = 0;
        /// <summary>
        /// The presenter shown after loading. It is created in the constructor but not added to the
        /// visual tree until LoadUI.
        /// </summary>
        TransitionPresenterBase uc;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for LoadingPresenter
        /// </summary>
        public LoadingPresenter()
        {
            InitializeComponent();
            loadTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
            loadTimer.Tick += new EventHandler(LoadTimer_Tick);
            LayoutUpdated += new EventHandler(LoadingPresenter_LayoutUpdated);

            buttonRun.Click += new System.Windows.RoutedEventHandler(Run_Click);
            stb_progressFadeOut.Completed += new EventHandler(stb_progressFadeOut_Completed);
            stb_progressFadeIn.Completed += new EventHandler(stb_progressFadeIn_Completed);
            stb_fadeLoadingPanel.Completed += new EventHandler(LoadingFadeDone);
            // Polling does not begin here. loadTimer starts from stb_progressFadeIn_Completed, so
            // progress is read only after the panel has faded in.
            stb_progressFadeIn.Begin();
            #region LoadTest
            if (IsAdminMode) uc = new TestPresenter();
            #endregion
            #region ReleaseCode
            else uc = new FlipPresenter();
            #endregion
        }
        #endregion

        #region Methods
        #region UI Methods
        /// <summary>
        /// Recentres progressCanvas on every layout pass. For an 800-wide control and a 200-wide
        /// canvas, the left edge is 800/2 - 200/2 = 300.
        /// </summary>
        private void LoadingPresenter_LayoutUpdated(object sender, EventArgs e)
        {
            Canvas.SetLeft(progressCanvas, ActualWidth / 2 - progressCanvas.ActualWidth / 2);
            Canvas.SetTop(progressCanvas, ActualHeight / 2 - progressCanvas.ActualHeight / 2);
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // The same value feeds the bar and the label, and F0 rounds it to a whole number, so
            // 42.6 shows as 43%.
            progress.Value = ConfigManager.ProgressPercentage;
            percentageText.Text = ConfigManager.ProgressPercentage.ToString("F0") + "%";
            if (ConfigManager.Loaded)
            {
                welcomeText.Text = LibraryStringManager.GetStringByName("WelcomeText");
                infoText.Text = LibraryStringManager.GetStringByName("InfoText");
                // Stopping the timer before LoadUI keeps a later tick from running LoadUI a second
                // time.
                loadTimer.Stop();
                LoadUI();
            }
        }
        private void LoadUI()
        {
            // uc is added with opacity 0 and hit testing off, so it lays out behind the loading
            // screen without being seen or clicked. Its first LayoutUpdated starts the display
            // timer.
            uc.LayoutUpdated += new EventHandler(uc_LayoutUpdated);
            uc.Opacity = 0;
            this.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);
            uc.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);
            uc.InitializeViews();
            uc.IsHitTestVisible = false;
            LayoutRoot.Children.Add(uc);
            btnClose.Content = LibraryStringManager.GetStringByName("btnCloseTxt");
            TextBlock cT = new TextBlock();
            cT.FontSource = FontManager.FontSource;
            cT.FontFamily = FontManager.FontFamily;
            cT.Text = LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = cT;
            btnReference.Content = LibraryStringManager.GetStringByName("btnReferneceTxt");
            btnReference.NavigateUri = new Uri(LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute);
            TextBlock rT = new TextBlock();
            rT.FontSource = FontManager.FontSource;
            rT.FontFamily = FontManager.FontFamily;
            rT.Text = LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = rT;
            tbCopyright.Text = LibraryStringManager.GetStringByName("tbCopyright");
            tbCopyright.FontSource = FontManager.FontSource;
            percentageText.FontSource = FontManager.FontSource;
            welcomeText.FontSource = FontManager.FontSource;
            infoText.FontSource = FontManager.FontSource;
            StartTB.FontSource = FontManager.FontSource;
            TextBlock installTxt = new TextBlock();
            installTxt.FontSource = FontManager.FontSource;
            installTxt.FontFamily = FontManager.FontFamily;
            if (Application.Current.InstallState == InstallState.Installed)
            {
                // The close button is hidden only when the application is installed and running
                // out of browser; in the browser it stays.
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    btnClose.Visibility = Visibility.Collapsed;
                }
                installTxt.Text = LibraryStringManager.GetStringByName("UninstallTxt");
                // The tooltip text is limited to a width of 650 when it already measures wider.
                if (installTxt.ActualWidth > 650) installTxt.Width = 650;
                btnInstall.Content = LibraryStringManager.GetStringByName("UninstallBtnTxt");
            }
            else
            {
                btnInstall.Content = LibraryStringManager.GetStringByName("btnInstallTxt");
                installTxt.Text = LibraryStringManager.GetStringByName("btnInstallToolTip");
                if (installTxt.ActualWidth > 650) installTxt.Width = 650;
            }
            btnInstallToolTip.Content = installTxt;
            topNavButtons.Visibility = System.Windows.Visibility.Visible;
            tbAppTitle.FontSource = FontManager.FontSource;
            string appTitle = LibraryStringManager.GetStringByName("AppTitleTxt");
            // Each ® splits the title, and the pieces become runs with a font-size-12 ® run
            // between them, so "A®B" yields the runs A, ®, B. A title without ® gives one piece
            // and is set as plain text.
            string[] titleSplit = appTitle.Split('®');
            if (titleSplit.Length > 1)
            {
                tbAppTitle.Inlines.Clear();
                for (int i = 0; i < titleSplit.Length; i++)
                {
                    Run run = new Run();
                    run.Text = titleSplit[i];
                    tbAppTitle.Inlines.Add(run);
                    if (i < titleSplit.Length - 1)
                    {
                        Run superScript = new Run();
                        superScript.Text = "®";
                        superScript.FontSize = 12;
                        tbAppTitle.Inlines.Add(superScript);
                    }
                }
            }
            else tbAppTitle.Text = LibraryStringManager.GetStringByName("AppTitleTxt");
            StartRun.Text = LibraryStringManager.GetStringByName("StartBtn");
            // The display timer is set up here but not started; uc_LayoutUpdated starts it once uc
            // has laid out.
            displayTimer.Interval = new TimeSpan(0, 0, 0, 0, 222);
            displayTimer.Tick += new EventHandler(DisplayTimer_Tick);
        }
        void uc_LayoutUpdated(object sender, EventArgs e)
        {
            if (firstTime)
            {
                firstTime = false;
                displayTimer.Start();
            }
        }
        /// <summary>
        /// Dispatched every 222 milliseconds
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            // Four ticks at 222 ms give roughly 888 ms after uc first lays out before the progress
            // panel fades out.
            displayCounter++;
            if (displayCounter == 4)
            {
                displayTimer.Stop();
                stb_progressFadeOut.Begin();
            }
        }

        private void ProgressFadeDone(object sender, EventArgs e)
        {
            stb_progressFadeOut.Begin();
        }

        private void Run_Click(object sender, RoutedEventArgs e)
        {
            // The reveal continues in LoadingFadeDone when this storyboard completes.
            stb_fadeLoadingPanel.Begin();
        }

        private void LoadingFadeDone(object sender, EventArgs e)
        {

            // uc becomes clickable only now. It stays at opacity 0 while its snapshot in
            // transitionImage is animated, and FadeInDone then swaps in the live control.
            uc.IsHitTestVisible = true;
            tbAppTitle.Visibility = System.Windows.Visibility.Collapsed;
            loadingPanel.Visibility = System.Windows.Visibility.Collapsed;
            uc.LoadDefaultView();
            // LoadDefaultView runs first, so the snapshot drawn into transitionImage shows the
            // default view.
            uc.RenderElement(uc, transitionImage, true);
            AnimationUtil.BlurFadeElement(transitionImage, false, 750, FadeInDone);
        }

        private void FadeInDone(object sender, EventArgs e)
        {
            uc.Opacity = 1;
            transitionImage.Visibility = System.Windows.Visibility.Collapsed;
            // Collapsing the image stops it covering the now visible uc, and clearing Source drops
            // the snapshot.
            transitionImage.Source = null;
        }

        private void stb_progressFadeOut_Completed(object sender, EventArgs e)
        {
            // Hides the progress UI and shows the loading panel starting from opacity 0.
            // BlurFadeElement animates it over 700 ms with no completion callback.
            this.progressCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.loadingPanel.Visibility = System.Windows.Visibility.Visible;
            this.loadingPanel.Opacity = 0;
            AnimationUtil.BlurFadeElement(this.loadingPanel, false, 700, null);

        }

        private void stb_progressFadeIn_Completed(object sender, EventArgs e)
        {
            // Starts the 20 ms progress polling.
            loadTimer.Start();
        }
        #endregion

        #region Actions
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Calls a JavaScript function named CloseWindow on the host page through the HTML
            // bridge.
            HtmlPage.Window.Invoke("CloseWindow");
        }
        /// <summary>
        /// An InvalidOperationException escaping IncreaseStorage is shown with the IsInstalled
        /// string, and any other exception with DetachError. Failures of the quota request itself
        /// are handled inside IncreaseStorage.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IncreaseStorage();
            }
            catch (InvalidOperationException ioe)
            {
                Debug.WriteLine(ioe);
                MessageBox.Show(LibraryStringManager.GetStringByName("IsInstalled"));
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                MessageBox.Show(LibraryStringManager.GetStringByName("DetachError"));
            }

        }
        /// <summary>
        /// Method to extend quota of saved data in isolated storage.
        /// </summary>
        private void IncreaseStorage()
        {
            // This runs inside the Install button's click handler, because Silverlight only allows
            // IncreaseQuotaTo from a user-initiated event.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                long requiredSpace = store.Quota;
                // 42 * 1024 * 1024 = 44,040,192 bytes. Below that, the quota is raised and the
                // page reloaded through the ReloadWindow script; at or above it, the application
                // is installed instead. So a user may need two clicks: one to raise the quota and
                // one to install.
                if (store.Quota < 42 * 1024 * 1024)
                {
                    requiredSpace = 42 * 1024 * 1024;
                    try
                    {
                        // IncreaseQuotaTo returns false when the user declines the request, and
                        // then only a message is shown.
                        if (store.IncreaseQuotaTo(requiredSpace))
                        {
                            MessageBox.Show(LibraryStringManager.GetStringByName("InstallRestart"));
                            HtmlPage.Window.Invoke("ReloadWindow");
                        }
                        else
                        {
                            MessageBox.Show(LibraryStringManager.GetStringByName("LocalStorageIncreaseNeeded"));
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e);
                        MessageBox.Show(LibraryStringManager.GetStringByName("DetachError"));
                    }
                }
                else
                {
                    // Install is reached only when the quota is already at least 42 MB.
                    Application.Current.Install();
                }
                

            }
            

        }
        #endregion
        #endregion
    }
}
