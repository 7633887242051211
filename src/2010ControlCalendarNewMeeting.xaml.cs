/*
 * Drives a calendar "new meeting" ribbon control. It starts fully transparent, and a left click on
 * its click rectangle calls ClickMe. Name lookups try the base class before the inner ribbon.
 * Localize reads this control's XML entry from the shared resource package in
 * ConfigManager.ResourceZIP, copies IsRibbonHitTestVisible onto the ribbon, then applies ribbon
 * metadata.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010ControlCalendarNewMeeting : Office2010ControlBase
    {
        /// <summary>
        /// Copied onto the ribbon only inside Localize, so a change made later has no effect until
        /// Localize runs again.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;
        public Word2010ControlCalendarNewMeeting()
        {
            // Required to initialize variables
            InitializeComponent();
            // Nothing in this class raises Opacity again.
            this.Opacity = 0;
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            // The ribbon is searched only when the base lookup returns null, so a name found in
            // both resolves to the base result.
            DependencyObject detectObj = base.FindItem(findName);
            if (detectObj != null)
                return detectObj;
            return CalendarNewMeetingRibbonCtrl2010.FindObject(findName);
        }
        public override void Localize(string lang)
        {
            string uri = ConfigManager.GetXMLURI("2010RibbonCalendarNewMeeting");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            // If the entry is missing, base localization is skipped, but the hit-test flag and
            // metadata are still applied.
            if (info!=null)
                base.Localize(info.Stream);
            CalendarNewMeetingRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
      
            this.ApplyRibbonMetaData();
        }
    }
}
