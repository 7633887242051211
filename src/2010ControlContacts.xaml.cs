/*
 * Contacts view for the 2010 ribbon that starts fully transparent. Localize loads its ribbon XML
 * from the resource ZIP, skipping that step if no stream is found, then uses
 * IsRibbonHitTestVisible to decide whether the contacts ribbon takes mouse input, and applies the
 * metadata. FindItem searches the base lookup first and falls back to the ribbon control.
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
    public partial class Word2010ControlContacts : Office2010ControlBase
    {
        /// <summary>
        /// This is read inside Localize, so it must be set before that call. Its default of false
        /// leaves the ribbon unclickable.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        public Word2010ControlContacts()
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
            // An element found by base.FindItem wins over a ribbon item of the same name.
            var ele = base.FindItem(findName);
            if (ele != null) return ele;
            return ContactsRibbonCtrl2010.FindObject(findName);
        }
        public override void Localize(string lang)
        {
            var res = ConfigManager.GetXMLURI("2010RibbonContacts");
            var streamInfo = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(res, UriKind.Relative));
            if (streamInfo != null)
                base.Localize(streamInfo.Stream);
            this.ContactsRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            this.ApplyRibbonMetaData();
        }
    }
}
