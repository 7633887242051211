/*
 * Shows a Backstage Info page with a Move To button whose click opens a drop-down menu. The menu
 * is placed below the button, or above it when it would run past the bottom of the panel. When the
 * page animates out, the menu is hidden and the button's style reset. Localize sets the text fonts
 * and loads localized content from an XML entry in the resource ZIP.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.IO;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using Infusion.Silverlight.Controls.Menu;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo3 : Office2010ControlBase
    {
        public Word2010BackstageInfo3()
        {
            InitializeComponent();
            // The menu opens only through this click handler; the remaining lines set the button
            // borders and the MoveTo menu style.
            ButtonMoveTo3.ButtonClick += new ButtonClickEventHandler(ButtonMoveTo_ButtonClick);

            ButtonProperties3.HasHardBorder = true;
            ButtonMoveTo3.HasHardBorder = true;
            ButtonMoveTo3.ButtonMenuStyle = ButtonMenuStyle.MoveTo;
            MenuButtonMoveTo3.ShowIconBorder = false;

            this.Loaded += new RoutedEventHandler(Word2010BackstageInfo3_Loaded);
            OnAnimatedOut += new EventHandler(Word2010BackstageInfo3_OnAnimatedOut);
        }

        void Word2010BackstageInfo3_OnAnimatedOut(object sender, EventArgs e)
        {
            // Hides the menu so it is not left open once the page has animated out, then restores
            // the button's visual style.
            MenuButtonMoveTo3.Hide(false);

            ButtonMoveTo3.ResetVisualStyle();
        }

        private void Word2010BackstageInfo3_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
        }


        private void ButtonMoveTo_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonMoveTo3, MenuButtonMoveTo3);
        }

        private void ShowMenu(FrameworkElement ele, Menu menu)
        {
            GeneralTransform gt = ele.TransformToVisual(MenuStackPanel);
            double spaceBtwButtonAndMenu = 5;
            // y is measured from the top of MenuStackPanel. A button at 400 with height 30 gives
            // 400 + 30 + 5 = 435. A menu 100 high would then end at 535, which is more than 502,
            // so it opens at 400 - 100 - 23 = 277.
            double yVal = gt.Transform(new Point()).Y + ele.ActualHeight + spaceBtwButtonAndMenu;

            // If the menu would end past y = 502 it opens above the button instead: at the button
            // top minus the menu's height minus 23.
            if (yVal + menu.RealHeight > 502)
            {
                menu.Show(false, new Point(0, gt.Transform(new Point()).Y + (-menu.RealHeight - 23)));
            }
            else
            {
                menu.Show(false, new Point(0, gt.Transform(new Point()).Y + ele.ActualHeight + spaceBtwButtonAndMenu));
            }
        }


        public override void Localize(string lang)
        {

            FontManager.SetTextBlockFonts(InfoTitle3);
            FontManager.SetTextBlockFonts(MoveTitle3);
            FontManager.SetTextBlockFonts(MoveText3);
            FontManager.SetTextBlockFonts(MoveText23);
            FontManager.SetTextBlockFonts(PropertiesTitle3);
            FontManager.SetTextBlockFonts(PropertiesText3);
            FontManager.SetTextBlockFonts(PropertiesText23);


            string xmlPath = ConfigManager.GetXMLURI("2010RibbonBackstageInfo3");
            // The XML path for the 2010RibbonBackstageInfo3 key is resolved inside
            // ConfigManager.ResourceZIP. base.Localize reads that stream before
            // ApplyRibbonMetaData runs.
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlPath, UriKind.Relative));

            base.Localize(sri.Stream);
            base.ApplyRibbonMetaData();

        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        /// <summary>
        /// ClickRect triggers ClickMe only after this is called. Each call adds another handler, so
        /// calling it twice runs ClickMe twice per click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
