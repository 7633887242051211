/*
 * Hands the XAML-defined mail reply ribbon to the base class as RibbonControl and lets callers set
 * its StopMouseEvents flag.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class Word2010RibbonMailReply : TransitionCommon.OfficeRibbonBase
    {
        public Word2010RibbonMailReply()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates MailReplyRibbonCtrl; SetMode
            // depends on RibbonControl being assigned here.
            RibbonControl = MailReplyRibbonCtrl;
        }

        public void SetMode(bool mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }
    }
}
