using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using System.Windows.Resources;
using System.Windows.Browser;


namespace WordTransitionHelper
{
    public partial class Word2010Backstage : Office2010ControlBase
    {
        public Word2010Backstage()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// Localizes the specified lang.
        /// </summary>
        /// <param name="lang">The lang.</param>
        public override void Localize(string lang)
        {
            #region Localization

            // Get the URI for the localization XML file
            string uri = ConfigManager.GetXMLURI("2010RibbonBackstage");
            // The backstage XML comes from the resource zip; a missing entry makes xml null and
            // the next line throws.
            StreamResourceInfo xml = System.Windows.Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));

            // Perform the localization
            base.Localize(xml.Stream);

            #endregion

            base.ApplyRibbonMetaData();
        }

        #region Event Handlers
        /// <summary>
        /// Handles the MouseLeftButtonUp event of the ClickRect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs">MouseButtonEventArgs</see> instance containing the event data.</param>
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           // A click outside the menu clears the selection of all four backstage area items, not
           // only the current one.
           this.ClickMe();
           RibbonButtonMenuInfo.DeSelect();
           RibbonButtonMenuOpen.DeSelect();
           RibbonButtonMenuPrint.DeSelect();
           RibbonButtonMenuHelp.DeSelect();
        }

        /// <summary>
        /// The XAML wires no handler to ClickRect, so clicks do nothing until this is called; each
        /// further call adds another handler.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }

        #endregion
    }
}
