/*
 * Wraps a ribbon built from markup as an OfficeRibbonBase, exposing it through RibbonControl so
 * SetMode can switch its StopMouseEvents flag.
 */
namespace WordTransitionHelper
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Ink;
  using System.Windows.Media.Animation;
  using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Input;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;

  public partial class Word2010RibbonCalendarNewAppointment : OfficeRibbonBase
  {
    public Word2010RibbonCalendarNewAppointment()
    {
      this.InitializeComponent();
      // Must follow InitializeComponent, which assigns CalendarNewApptRibbonCtrl from the markup;
      // SetMode relies on RibbonControl being set here.
      RibbonControl = CalendarNewApptRibbonCtrl;
    }

    public void SetMode(bool mode)
    {
      this.RibbonControl.StopMouseEvents = mode;
    }
  }
}
