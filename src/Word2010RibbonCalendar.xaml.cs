/*
 * Hands the XAML-declared calendar ribbon to the inherited RibbonControl and lets callers switch
 * its StopMouseEvents flag.
 */
#region namespace directives

using System.Windows.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;

#endregion

namespace WordTransitionHelper
{
    public partial class Word2010RibbonCalendar : OfficeRibbonBase
    {
        public Word2010RibbonCalendar()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates CalendarRibbonCtrl from the XAML.
            RibbonControl = CalendarRibbonCtrl;
        }

        public void SetMode(bool mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }
    }
}
