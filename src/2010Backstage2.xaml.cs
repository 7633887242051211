/*
 * Backstage control for the 2010 ribbon that loads its ribbon text from an XML entry in the
 * resource zip. Once SetClickEvent has attached the handler, a click on ClickRect calls ClickMe
 * and then clears the selection of the info, print and help menu buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Infusion.Silverlight.Controls;
using TransitionCommon;
using System.Windows.Resources;

namespace WordTransitionHelper
{
    public partial class Word2010Backstage2 : Office2010ControlBase
    {

        public Word2010Backstage2()
        {
            InitializeComponent();
         }

        public override void Localize(string lang)
        {

            string uri;

            // The lang argument is unused, and the location comes from ConfigManager under a fixed
            // key. GetResourceStream returns null when the zip lacks that entry, so stream.Stream
            // below would then throw.
            uri = ConfigManager.GetXMLURI("2010RibbonBackstage2");
            StreamResourceInfo stream;
            stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));

            base.Localize(stream.Stream);
            ApplyRibbonMetaData();


        }
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
            // These three deselects run after ClickMe, so no menu button is left marked selected.
            RibbonButtonMenuInfo2.DeSelect();
            RibbonButtonMenuPrint2.DeSelect();
            RibbonButtonMenuHelp2.DeSelect();
        }
        public void SetClickEvent()
        {
            // Each call adds another subscription, so calling this twice runs the click handler
            // twice per click.
            this.ClickRect.MouseLeftButtonUp += new
            MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }

}
