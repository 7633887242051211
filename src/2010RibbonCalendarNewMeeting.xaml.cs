/*
 * Loads the calendar meeting ribbon markup, then hands its named control to the base class's
 * RibbonControl.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010RibbonCalendarNewMeeting : OfficeRibbonBase
    {
        public Word2010RibbonCalendarNewMeeting()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named control.
            RibbonControl = CalendarNewMeetingRibbonCtrl;
        }

        public void SetMode(bool mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }
    }
}
