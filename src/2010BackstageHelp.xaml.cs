/*
 * Backstage help page for the 2010 ribbon. Localize sets the fonts and localized text of both
 * titles, then loads the page's ribbon XML from the resource ZIP into the base class and applies
 * the ribbon metadata. Clicks on ClickRect reach ClickMe only after SetClickEvent has been called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;

using TransitionCommon;
using Infusion.Silverlight;
using Infusion.Silverlight.Controls;
namespace WordTransitionHelper
{
    public partial class Word2010BackstageHelp : Office2010ControlBase
    {
        public Word2010BackstageHelp()
        {
            InitializeComponent();
        }


        public override void Localize(string lang)
        {
            FontManager.SetTextBlockFonts(HelpTitle);
            FontManager.SetTextBlockFonts(ToolsTitle);


            HelpTitle.Text = LibraryStringManager.GetStringByName("HelpTitle");
            ToolsTitle.Text = LibraryStringManager.GetStringByName("ToolsTitle");

            string res2010 = ConfigManager.GetXMLURI("2010RibbonBackstageHelp");
            StreamResourceInfo info2010 = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(res2010, UriKind.Relative));
            // ApplyRibbonMetaData runs only after the base class has taken in the stream's
            // content.
            base.Localize(info2010.Stream);
            this.ApplyRibbonMetaData();

        }


        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        /// <summary>
        /// Each call adds another handler, so after two calls a single click calls ClickMe twice.
        /// </summary>
        public void SetClickEvent()
        {
            this.ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }

    }
}
