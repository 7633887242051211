/*
 * Backstage open page for the 2010 ribbon. Localize reads the page's XML from the resource ZIP,
 * passes the stream to the base class and applies the ribbon metadata; the lang argument is not
 * used. ClickRect forwards left-button releases to ClickMe once SetClickEvent has attached the
 * handler.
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
    public partial class Word2010BackstageOpen : Office2010ControlBase
    {
        public Word2010BackstageOpen()
        {
            InitializeComponent();           
        }

        /// <summary>
        /// Makes the page visible when it raises Loaded, provided this handler is attached to that
        /// event.
        /// </summary>
        private void Word2010BackstageOpen_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
        }

        public override void Localize(string lang)
        {

            string res2010 = ConfigManager.GetXMLURI("2010RibbonBackstageOpen");
            StreamResourceInfo info2010 = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(res2010, UriKind.Relative));
            base.Localize(info2010.Stream);
            this.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        /// <summary>
        /// Handlers stack up with repeated calls, so ClickMe fires once per call on each click.
        /// </summary>
        public void SetClickEvent()
        {
            this.ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
