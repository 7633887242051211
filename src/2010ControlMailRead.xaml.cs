/*
 * Mail-read view for the 2010 ribbon, created transparent. Localize loads the mail-read ribbon XML
 * from the resource ZIP into the base class, applies IsRibbonHitTestVisible to the ribbon control
 * and then applies the metadata. FindItem tries the base lookup before the ribbon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using TransitionCommon;
using Infusion.Silverlight.Controls;
using System.Windows.Browser;

namespace WordTransitionHelper
{
    public partial class Word2010ControlMailRead : Office2010ControlBase
    {
        /// <summary>
        /// Takes effect only if it is set before Localize runs. The default of false stops the
        /// ribbon from receiving mouse input.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        public Word2010ControlMailRead()
        {
            InitializeComponent();
            Opacity = 0.0;
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            var ele = base.FindItem(findName);
            if (ele != null) return ele;
            // The ribbon is searched only when the base lookup returns null.
            return MailReadRibbonCtrl2010.FindObject(findName);
        }

        public override void Localize(string lang)
        {
            var res = ConfigManager.GetXMLURI("2010RibbonMailRead");
            var streamInfo = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(res, UriKind.Relative));
            base.Localize(streamInfo.Stream);
            this.MailReadRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            this.ApplyRibbonMetaData();
        }
    }
}
