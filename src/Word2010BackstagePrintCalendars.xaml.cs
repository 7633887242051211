/*
 * Runs the backstage print panel for calendars. The constructor styles the print button as a
 * hard-bordered horizontal split button and gives the options button a hard border. Localize sets
 * fonts and then localized text on four text blocks, loads this panel's ribbon XML from the
 * resource package, and applies metadata. Clicks reach ClickMe only after SetClickEvent has
 * subscribed the click rectangle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;
using Infusion.Silverlight.Controls;
namespace WordTransitionHelper
{
    public partial class Word2010BackstagePrintCalendars : Office2010ControlBase
    {
        public Word2010BackstagePrintCalendars()
        {
            InitializeComponent();
            ButtonPrint.HasHardBorder = true;
            ButtonPrint.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.SplitHorizontal;
            ButtonPrintOptions.HasHardBorder = true;
        }

        void Word2010BackstagePrintCalendars_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
          
        }

        public override void Localize(string lang)
        {
            // Each block gets its font before its text, keyed by a string name matching the
            // block's own name.
            FontManager.SetTextBlockFonts(PrintTitle);
            PrintTitle.Text = LibraryStringManager.GetStringByName("PrintTitle");

            FontManager.SetTextBlockFonts(PrintText);
            PrintText.Text = LibraryStringManager.GetStringByName("PrintText");

            FontManager.SetTextBlockFonts(PrinterTitle);
            PrinterTitle.Text = LibraryStringManager.GetStringByName("PrinterTitle");

            FontManager.SetTextBlockFonts(SettingsTitle);
            SettingsTitle.Text = LibraryStringManager.GetStringByName("SettingsTitle");

            string uri = ConfigManager.GetXMLURI("2010RibbonBackstagePrintCalendars");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            // info is used without a null check, so the XML entry named in the config must exist
            // in ResourceZIP.
            base.Localize(info.Stream);

            this.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        public void SetClickEvent()
        {
            // Every call adds another subscription, so calling this twice makes one click run
            // ClickMe twice.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }


    }
}
