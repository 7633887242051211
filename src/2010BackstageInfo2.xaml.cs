/*
 * Code-behind for a backstage panel in which two buttons each open their own menu, placed by
 * ShowMenu relative to MenuStackPanel. The constructor styles the buttons and wires the click,
 * Loaded and OnAnimatedOut handlers. When the panel animates out, both menus are hidden and the
 * buttons reset, so the panel reappears with its menus closed. Localize sets the fonts, loads a
 * localized XML stream from the resource archive and then applies ribbon metadata.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;
using System.Runtime.InteropServices.Automation;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo2 : Office2010ControlBase
    {
        public Word2010BackstageInfo2()
        {
            InitializeComponent();

            // Each button's click opens only its own paired menu through ShowMenu.
            ButtonSetPermissions2.ButtonClick += new ButtonClickEventHandler(ButtonSetPermissions_ButtonClick);
            ButtonMoveTo2.ButtonClick += new ButtonClickEventHandler(ButtonMoveTo_ButtonClick);

            ButtonSetPermissions2.HasHardBorder = true;
            ButtonSetPermissions2.ButtonMenuStyle = ButtonMenuStyle.PlainIcon;
            MenuButtonSetPermissions2.ShowIconBorder = false;

            ButtonProperties2.HasHardBorder = true;

            ButtonMoveTo2.HasHardBorder = true;
            ButtonMoveTo2.ButtonMenuStyle = ButtonMenuStyle.PlainIcon;
            MenuButtonMoveTo2.ShowIconBorder = false;

            this.Loaded += new RoutedEventHandler(Word2010BackstageInfo2_Loaded);
            OnAnimatedOut += new EventHandler(Word2010BackstageInfo2_OnAnimatedOut);

        }

        /// <summary>
        /// Hides both menus and restores both buttons' visuals so no open menu or pressed look
        /// lingers after the panel leaves.
        /// </summary>
        void Word2010BackstageInfo2_OnAnimatedOut(object sender, EventArgs e)
        {
            MenuButtonSetPermissions2.Hide(false);
            ButtonSetPermissions2.ResetVisualStyle();

            MenuButtonMoveTo2.Hide(false);
            ButtonMoveTo2.ResetVisualStyle();

        }

        void Word2010BackstageInfo2_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
        }

        void ButtonSetPermissions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonSetPermissions2, MenuButtonSetPermissions2);
        }

        void ButtonMoveTo_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonMoveTo2, MenuButtonMoveTo2);
        }

        private void ShowMenu(FrameworkElement ele, Menu menu)
        {
            // Top-left corner of the button in MenuStackPanel coordinates; both branches below
            // place the menu on this Y.
            Point p = ele.TransformToVisual(MenuStackPanel).Transform(new Point());
            double posy = p.Y + ele.ActualHeight + 5;
            // The menu flips above the button when dropping it 5 below the button would push its
            // bottom past 502; e.g. top 400, height 30, RealHeight 100 gives 435 + 100 = 535, so
            // it opens at 400 - 100 - 23 = 277.
            if (posy + menu.RealHeight > 502)
            {
                // When flipped, the menu's Y is the button's top minus the menu's height minus 23.
                menu.Show(false, new Point(0, ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y + (-menu.RealHeight - 23)));
            }
            else
            {
                // Same Y as posy: the button's bottom plus 5.
                menu.Show(false, new Point(0, ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y + ele.ActualHeight + 5));
            }
        }

        public override void Localize(string lang)
        {
            FontManager.SetTextBlockFonts(InfoTitle2);
            FontManager.SetTextBlockFonts(PermissionTitle2);
            FontManager.SetTextBlockFonts(PermissionText2);
            FontManager.SetTextBlockFonts(MoveTitle2);
            FontManager.SetTextBlockFonts(MoveText2);
            FontManager.SetTextBlockFonts(MoveText22);
            FontManager.SetTextBlockFonts(PropertiesTitle2);
            FontManager.SetTextBlockFonts(PropertiesText2);
            FontManager.SetTextBlockFonts(PropertiesText22);

            // Fonts are set first, then the localized XML named by this key is read from
            // ConfigManager.ResourceZIP and passed to the base class before ribbon metadata is
            // applied.
            string url = ConfigManager.GetXMLURI("2010RibbonBackstageInfo2");
            StreamResourceInfo s = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(url, UriKind.Relative));
            base.Localize(s.Stream);
            base.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        /// <summary>
        /// ClickRect reacts only after this is called; each extra call adds another handler, so
        /// ClickMe would run once more per click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }

    }
}
