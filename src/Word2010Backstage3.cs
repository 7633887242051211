/*
 * Backstage page that localizes itself from ribbon XML read out of the resource zip. Once
 * SetClickEvent has been called, a left-button release on ClickRect runs the base click behaviour
 * and then deselects the Info, Open, Print and Help menu buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;

namespace WordTransitionHelper
{
    public partial class Word2010Backstage3 : Office2010ControlBase
    {
        public Word2010Backstage3()
        {
            InitializeComponent();
        }

        #region IOffice2010Control Members

        public override void Localize(string lang)
        {
            string xmlZip = ConfigManager.GetXMLURI(@"2010RibbonBackstage3");
            // The XML name is turned into a relative URI inside ConfigManager.ResourceZIP, and the
            // stream is passed to the base for localization before ribbon metadata is applied.
            System.Windows.Resources.StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlZip, UriKind.Relative));
            base.Localize(sri.Stream);
            base.ApplyRibbonMetaData();
        }

        #endregion

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
            RibbonButtonMenuInfo3.DeSelect();
            RibbonButtonMenuOpen3.DeSelect();
            RibbonButtonMenuPrint3.DeSelect();
            RibbonButtonMenuHelp3.DeSelect();
        }

        /// <summary>
        /// Each call adds another handler, so calling it twice runs the click logic twice per
        /// click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
