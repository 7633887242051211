/*
 * Mail-new control for the 2010 ribbon that starts fully transparent and loads its text from the
 * resource zip entry named by the 2010RibbonMailNew key. It also extends name lookup to its
 * ribbon. The ribbon's hit-testing is copied from IsRibbonHitTestVisible only inside Localize, so
 * that field has to be set before Localize runs to have any effect.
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
    public partial class Word2010ControlMailNew : Office2010ControlBase
    {
        /// <summary>
        /// Defaults to false, which leaves the ribbon ignoring mouse input unless a caller changes
        /// this before Localize.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public Word2010ControlMailNew()
        {
            InitializeComponent();
            // Starts invisible; no code in this class raises Opacity again.
            Opacity = 0;

        }


        /// <summary>
        /// Method to allow a mouse click to exit the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            DependencyObject returnObject;
            // A name found by the base lookup wins, and only a null result falls through to the
            // ribbon's own FindObject.
            returnObject = base.FindItem(findName);

            if (returnObject != null)
                return returnObject;

            return MailNewRibbonCtrl2010.FindObject(findName);

        }

        /// <summary>
        /// Localize Control and Ribbon
        /// </summary>
        /// <param name="lang"></param>
        public override void Localize(string lang)
        {
            string uri;
            // The lang argument is not used; this key alone fixes which XML the control and ribbon
            // are localized from.
            uri = ConfigManager.GetXMLURI("2010RibbonMailNew");
            StreamResourceInfo stream;
            stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));

            base.Localize(stream.Stream);
            // Copied here, after the base has loaded the stream, so later changes to the field do
            // not reach the ribbon until Localize runs again.
            MailNewRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            this.ApplyRibbonMetaData();

        }
    }
}
