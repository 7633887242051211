/*
 * Localizes a Word 2010 backstage options control. It first gives seven buttons captions built in
 * code from the string manager, then passes an XML resource stream from the resource zip to the
 * base localization, then applies ribbon metadata. Clicks on ClickRect reach ClickMe only after
 * SetClickEvent has been called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Infusion.Silverlight.Controls;
using System.Windows.Resources;
using TransitionCommon;
using System.IO;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageOptions : Office2010ControlBase
    {
        public Word2010BackstageOptions()
        {
            InitializeComponent();
        }

        public override void Localize(string lang)
        {
            // The config key maps to a relative URI, which is resolved inside
            // ConfigManager.ResourceZIP rather than the application package.
            string sXMLURI = ConfigManager.GetXMLURI("2010RibbonBackstageOptions");
            StreamResourceInfo sriXML = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(sXMLURI, UriKind.Relative));

            // A new TextBlock is made for each button because an element can be the content of
            // only one parent, so reusing one block would fail.
            TextBlock tb;
            tb = new TextBlock();
            // Fonts are applied before the text is set, so each caption uses the font set chosen
            // for the current language.
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("AddButton");
            AddButton.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("RemoveButton");
            RemoveButton.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("ButtonNewTab");
            ButtonNewTab.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("ButtonNewGroup");
            ButtonNewGroup.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("ButtonRename");
            ButtonRename.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("ButtonReset");
            ButtonReset.Content = tb;

            tb = new TextBlock();
            FontManager.SetTextBlockFonts(tb);
            tb.Text = LibraryStringManager.GetStringByName("ImportExport");
            ImportExport.Content = tb;


            // The base pass reads the XML resource stream after the buttons have their captions;
            // the captions set here are text blocks built in code, not from that stream.
            base.Localize(sriXML.Stream);

            ApplyRibbonMetaData();
        }

        /// <summary>
        /// Forwards the click to the base class's ClickMe.
        /// </summary>
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        /// <summary>
        /// The constructor does not attach this handler. Each call adds one more handler, so
        /// calling it twice makes ClickMe run twice per click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
