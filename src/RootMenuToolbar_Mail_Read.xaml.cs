/*
 * Shows a localized Office 2003 read-mail screen and lets the user navigate from it to other
 * views. The constructor records the margins of the two toolbars loaded from XAML. Localize later
 * throws those toolbars away and builds new ones for the given culture, giving them the recorded
 * margins. Popups added through AddChildWindow are positioned on ChildPopupCanvas.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Mail_Read : Office2003ControlBase
    {
        /// <summary>
        /// Copied in the constructor so that toolbars rebuilt by Localize keep the layout position
        /// set in XAML.
        /// </summary>
        Thickness rootToolbarMargin;
        Thickness standardToolbarMargin;

        public RootMenuToolbar_Mail_Read()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the toolbars whose margins are read
            // here.
            rootToolbarMargin = RootMenuToolbarMailRead.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
        }

        #region Implements base class functions

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            ChildPopupCanvas.Children.Add(ele);

            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_ReadMail_BG.png");
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Detaching clicks before removal means the discarded toolbar no longer routes clicks
            // into this control once its replacement is wired up.
            RemoveToolBarClickHandling(RootMenuToolbarMailRead);
            Word2003.Children.Remove(RootMenuToolbarMailRead);
            RootMenuToolbarMailRead = new Office2003RootMenuToolBar();
            RootMenuToolbarMailRead.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarMailRead.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarMailRead.Margin = this.rootToolbarMargin;
            // Draws the menu toolbar above siblings that have a lower z-index.
            Canvas.SetZIndex(RootMenuToolbarMailRead, 20000);
            Word2003.Children.Add(RootMenuToolbarMailRead);
            // Init receives the bar name and culture before Load runs.
            RootMenuToolbarMailRead.Init("RootMenuToolbarMailRead", culture);
            RootMenuToolbarMailRead.Load();
            AddToolBarClickHandling(RootMenuToolbarMailRead);


            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarMailRead", culture,
                                HorizontalAlignment.Left, this.standardToolbarMargin);

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // The home button and the 40-pixel row that holds it appear only when this screen has
            // a parent view to return to.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Taking the toolbar by ref makes the caller's field point to the new instance, so later
        /// calls act on the toolbar that is actually shown.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar,
                                         string barName, string culture, 
                                         HorizontalAlignment hortAlign, Thickness margin)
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
        #endregion

        #region Event Handlers

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            FrameworkElement ele = sender as FrameworkElement;
            // The sender's Tag holds the target view name and must be set, or ToString fails.
            if (ele != null)
                GoToView(Name, string.Empty, ele.Tag.ToString());
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            FrameworkElement ele = GetParentView() as FrameworkElement;
            if (ele != null)
                GoToView(Name, string.Empty, ele.Name);
            
            // Open root menus are closed even when no parent view is found.
            RootMenuToolbarMailRead.closeMenus();

        }

        #endregion
    }
}
