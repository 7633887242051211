/*
 * Runs the backstage print panel for contacts, built the same way as the calendar and mail panels
 * but with Contacts-prefixed elements and string keys. The constructor makes the print button a
 * hard-bordered horizontal split button. Localize gives four text blocks their fonts and localized
 * strings, then applies the 2010RibbonBackstagePrintContacts XML and ribbon metadata. Clicking the
 * click rectangle calls ClickMe only once SetClickEvent has attached the handler.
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
    public partial class Word2010BackstagePrintContacts : Office2010ControlBase
    {
        public Word2010BackstagePrintContacts()
        {
            InitializeComponent();
            ContactsButtonPrint.HasHardBorder = true;
            ContactsButtonPrint.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.SplitHorizontal;
            ContactsButtonPrintOptions.HasHardBorder = true;
        }

        void Word2010BackstagePrintContacts_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
           
        }

        public override void Localize(string lang)
        {
            // Fonts are set before text for each block, and each string key matches the block's
            // name.
            FontManager.SetTextBlockFonts(ContactsPrintTitle);
            ContactsPrintTitle.Text = LibraryStringManager.GetStringByName("ContactsPrintTitle");

            FontManager.SetTextBlockFonts(ContactsPrintText);
            ContactsPrintText.Text = LibraryStringManager.GetStringByName("ContactsPrintText");

            FontManager.SetTextBlockFonts(ContactsPrinterTitle);
            ContactsPrinterTitle.Text = LibraryStringManager.GetStringByName("ContactsPrinterTitle");

            FontManager.SetTextBlockFonts(ContactsSettingsTitle);
            ContactsSettingsTitle.Text = LibraryStringManager.GetStringByName("ContactsSettingsTitle");

            string uri = ConfigManager.GetXMLURI("2010RibbonBackstagePrintContacts");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            // No null check here: the configured XML entry has to be present in the package, or
            // this line fails.
            base.Localize(info.Stream);

            this.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        public void SetClickEvent()
        {
            // Not idempotent; each call adds one more handler, so each click then runs ClickMe
            // once per call.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
