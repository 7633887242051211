/*
 * Backstage Info page with two buttons that open drop-down menus. Clicking either button opens its
 * menu either below or above the button, depending on how much room remains within MenuStackPanel.
 * When the page animates out, both menus are hidden and the buttons are reset, so the page reopens
 * in its resting state. Localize applies fonts to the text blocks and then loads ribbon XML from
 * the resource zip. A ClickRect handler that calls the base click is attached only through
 * SetClickEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TransitionCommon;
using Infusion.Silverlight.Controls.Menu;
using System.Windows.Browser;
using System.Windows.Resources;
using Infusion.Silverlight.Controls.Ribbon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo : Office2010ControlBase
    {
        public Word2010BackstageInfo()
        {
            InitializeComponent();
            // Only these two buttons open menus. The automatic replies button gets the hard border
            // only.
            ButtonAccountSettings.ButtonClick += new ButtonClickEventHandler(ButtonAccountSettings_ButtonClick);
            ButtonCleanupTools.ButtonClick += new ButtonClickEventHandler(ButtonCleanupTools_ButtonClick);
            ButtonAccountSettings.HasHardBorder = true;
            ButtonAccountSettings.ButtonMenuStyle = ButtonMenuStyle.Below;
            MenuButtonAccountSettings.ShowIconBorder = false;

            ButtonAutomaticReplies.HasHardBorder = true;
            
            ButtonCleanupTools.HasHardBorder = true;
            ButtonCleanupTools.ButtonMenuStyle = ButtonMenuStyle.Below;
            MenuButtonCleanupTools.ShowIconBorder = false;

            // These handlers are attached once, in the constructor, for the lifetime of the
            // control.
            this.Loaded += new RoutedEventHandler(Word2010BackstageInfo_Loaded);
            this.OnAnimatedOut += new EventHandler(Word2010BackstageInfo_OnAnimatedOut);
        }

        /// <summary>
        /// Both menus are hidden and their buttons restored every time the page animates out, even
        /// if neither menu was open.
        /// </summary>
        private void Word2010BackstageInfo_OnAnimatedOut(object sender, EventArgs e)
        {
            MenuButtonAccountSettings.Hide(false);
            ButtonAccountSettings.ResetVisualStyle();
            MenuButtonCleanupTools.Hide(false);
            ButtonCleanupTools.ResetVisualStyle();
        }

        private void Word2010BackstageInfo_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes the page visible once it has loaded, whatever Visibility it had before.
            this.Visibility = Visibility.Visible;
        }

        void ButtonAccountSettings_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            // Both click handlers share ShowMenu, which works out the position of whichever menu
            // is passed in.
            ShowMenu(ButtonAccountSettings, MenuButtonAccountSettings);
        }

        void ButtonCleanupTools_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonCleanupTools, MenuButtonCleanupTools);
        }

        private void ShowMenu(FrameworkElement ele, Infusion.Silverlight.Controls.Menu.Menu menu)
        {
            // A menu that would extend past 502 pixels below the top of MenuStackPanel opens above
            // the button instead. For example, a 30-pixel button at Y 400 with a 100-pixel menu
            // gives 400 + 30 + 5 + 100 = 535, so the menu opens at Y 400 - 100 - 23 = 277.
            if (ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y + ele.ActualHeight + 5 + menu.RealHeight > 502)
            {
                // The menu's Y is the button's top minus the menu height minus a 23-pixel gap. The
                // X offset stays 0 in both branches.
                menu.Show(false, new Point(0, ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y + -menu.RealHeight - 23));
            }
            else
            {
                // Places the menu 5 pixels below the button's bottom edge.
                menu.Show(false, new Point(0, ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y + ele.ActualHeight + 5));
            }
        }

        public override void Localize(string lang)
        {
            // Fonts are set on the page's text blocks before the ribbon XML is applied.
            FontManager.SetTextBlockFonts(InfoTitle);
            FontManager.SetTextBlockFonts(AccountTitle);
            FontManager.SetTextBlockFonts(AccountText);
            FontManager.SetTextBlockFonts(AccountText2);
            FontManager.SetTextBlockFonts(AccountText3);
            FontManager.SetTextBlockFonts(RepliesTitle);
            FontManager.SetTextBlockFonts(RepliesText);
            FontManager.SetTextBlockFonts(CleanupTitle);
            FontManager.SetTextBlockFonts(CleanupText);
            FontManager.SetTextBlockFonts(CleanupText2);
            // Uses the same resource-zip lookup as the other backstage pages, with this page's own
            // XML name.
            string xmlZip = ConfigManager.GetXMLURI(@"2010RibbonBackstageInfo");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlZip, UriKind.Relative));
            base.Localize(sri.Stream);
            base.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        /// <summary>
        /// Each call adds another handler, so repeated calls make a single click call ClickMe more
        /// than once.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }

    }
}
