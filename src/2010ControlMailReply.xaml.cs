/*
 * Mail-reply counterpart of the mail-new control: it starts transparent, localizes from the
 * resource zip entry under the 2010RibbonMailReply key, and searches its ribbon when the base
 * lookup finds nothing. IsRibbonHitTestVisible is applied to the ribbon only during Localize, so
 * it must be set before that call to matter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using System.Windows.Resources;
using Infusion.Silverlight.Controls;


namespace WordTransitionHelper
{
    public partial class Word2010ControlMailReply : Office2010ControlBase
    {

        /// <summary>
        /// False by default, so after Localize the reply ribbon ignores mouse input unless this was
        /// set to true first.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        //default constructor
        public Word2010ControlMailReply()
        {
            InitializeComponent();
            // Nothing in this class restores Opacity, so the control stays invisible until some
            // caller changes it.
            Opacity = 0;
        }

        /// <summary>
        /// Method to allow a mouse click to unload the control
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
            // Base lookup is tried first; only when it yields null is the reply ribbon searched
            // with FindObject.
            returnObject = base.FindItem(findName);
            
            if (returnObject != null)
                return returnObject;

            return MailReplyRibbonCtrl2010.FindObject(findName);

        }


        /// <summary>
        /// Localize control and ribbon
        /// </summary>
        /// <param name="lang"></param>
        public override void Localize(string lang)
        {
            // lang is ignored; the URI is looked up by a fixed key, and a missing zip entry would
            // leave stream null.
            string uri = ConfigManager.GetXMLURI("2010RibbonMailReply");
            StreamResourceInfo stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));

            base.Localize(stream.Stream);
            MailReplyRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            this.ApplyRibbonMetaData();

        }
    }
}
