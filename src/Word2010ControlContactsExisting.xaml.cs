/*
 * Shows a Word 2010 existing-contacts view with a ribbon overlay and starts fully transparent.
 * Localize reads the ribbon XML from the resource zip and passes the stream to the base class. It
 * then applies the hit-test setting and the ribbon metadata. FindItem searches the ribbon only
 * when the base lookup finds nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010ControlContactsExisting : Office2010ControlBase
    {
        /// <summary>
        /// Copied to the ribbon during Localize, so it must be set before Localize runs.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        public Word2010ControlContactsExisting()
        {
            InitializeComponent();
            this.Opacity = 0;
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            // The base lookup comes first, and the ribbon is searched only when it returns null.
            DependencyObject dObj = base.FindItem(findName);
            if (dObj != null)
                return dObj;
            else
                return ContactsExistingRibbonCtrl2010.FindObject(findName);
        }

        public override void Localize(string lang)
        {
            string ribbonUri = "";
            {
                ribbonUri = TransitionCommon.ConfigManager.GetXMLURI("2010RibbonContactsExisting");
                // The relative URI is resolved inside ConfigManager.ResourceZIP. The base class
                // localizes from that stream before the ribbon metadata is applied.
                StreamResourceInfo rootSri = Application.GetResourceStream(TransitionCommon.ConfigManager.ResourceZIP, new Uri(ribbonUri, UriKind.Relative));
                base.Localize(rootSri.Stream);
            }

            // turn on / off ribbon overlay (off by default)
            ContactsExistingRibbonCtrl2010.IsHitTestVisible = this.IsRibbonHitTestVisible;

            // tweak ribbon appropriately
            base.ApplyRibbonMetaData();
        }
    }
}
