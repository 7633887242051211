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
	public partial class Word2010ControlCalendarNewAppointment : Office2010ControlBase
	{
        #region Globals
        public bool IsRibbonHitTestVisible = false;
        #endregion

        /// <summary>
        /// Starts fully transparent so the view stays hidden until it is faded in.
        /// </summary>
        public Word2010ControlCalendarNewAppointment()
		{
			// Required to initialize variables
			InitializeComponent();

			// Fade the control to invisible so that we do not see the control
			// until we want to.
			this.Opacity = 0;
		}

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        /// <summary>
        /// Finds the item in the Ribbon.
        /// </summary>
        /// <param name="findName">Name of the find.</param>
        /// <returns></returns>
        public override DependencyObject FindItem(string findName)
        {
            // Attempt to find the correct control in the current Ribbon
            DependencyObject findObject = base.FindItem(findName);
            // Base lookup wins; the ribbon is searched only when the base finds nothing.
            if (findObject != null)
            {
                return findObject;
            }
            else
            {
                return CalendarNewAppointmentRibbonCtrl2010.FindObject(findName);
            }
        }

        /// <summary>
        /// Localizes the specified lang.
        /// </summary>
        /// <param name="lang">The lang.</param>
        public override void Localize(string lang)
        {
            #region Localization

            // Get the URI for the localization XML file
            string uri = ConfigManager.GetXMLURI("2010RibbonCalendarNewAppointment");
            // The localization XML is read from the resource zip; a missing entry makes xml null
            // and the next line throws.
            StreamResourceInfo xml = System.Windows.Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));

            // Perform the localization
            base.Localize(xml.Stream);

            #endregion

            // Applied after localization so the rebuilt ribbon takes the current hit-test setting,
            // off by default.
            CalendarNewAppointmentRibbonCtrl2010.IsHitTestVisible = this.IsRibbonHitTestVisible;
            base.ApplyRibbonMetaData();
        }

    }
}
