/*
 * Runs the backstage print panel for mail, parallel to the calendar and contact panels but using
 * Mail-prefixed elements and keys. The constructor styles the print button as a hard-bordered
 * horizontal split button. Localize assigns fonts and localized strings to four text blocks, then
 * loads the 2010RibbonBackstagePrintMail XML from ResourceZIP and applies ribbon metadata. The
 * click rectangle calls ClickMe only after SetClickEvent wires it.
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
    public partial class Word2010BackstagePrintMail : Office2010ControlBase
    {
        public Word2010BackstagePrintMail()
        {
            InitializeComponent();
            MailButtonPrint.HasHardBorder = true;
            MailButtonPrint.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.SplitHorizontal;
            MailButtonPrintOptions.HasHardBorder = true;
        }

        void Word2010BackstagePrintMail_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
          
        }

        public override void Localize(string lang)
        {
            // For each block the font is applied first, then the text found under the key named
            // after the block.
            FontManager.SetTextBlockFonts(MailPrintTitle);
            MailPrintTitle.Text = LibraryStringManager.GetStringByName("MailPrintTitle");

            FontManager.SetTextBlockFonts(MailPrintText);
            MailPrintText.Text = LibraryStringManager.GetStringByName("MailPrintText");

            FontManager.SetTextBlockFonts(MailPrinterTitle);
            MailPrinterTitle.Text = LibraryStringManager.GetStringByName("MailPrinterTitle");

            FontManager.SetTextBlockFonts(MailSettingsTitle);
            MailSettingsTitle.Text = LibraryStringManager.GetStringByName("MailSettingsTitle");

            string uri = ConfigManager.GetXMLURI("2010RibbonBackstagePrintMail");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            // info is dereferenced directly, so the configured entry must exist in the resource
            // package.
            base.Localize(info.Stream);

            this.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        public void SetClickEvent()
        {
            // Every call attaches another handler, so after two calls a single click runs ClickMe
            // twice.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
