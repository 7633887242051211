/*
 * Builds the mail-reading ribbon from XAML and hands it to the base class, whose RibbonControl
 * later receives SetMode's flag.
 */
namespace WordTransitionHelper
{
    using Infusion.Silverlight.Controls.Ribbon;
    using System.Windows.Controls;

    public partial class Word2010RibbonMailRead : TransitionCommon.OfficeRibbonBase
    {
        public Word2010RibbonMailRead()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates MailReadRibbonCtrl.
            RibbonControl = MailReadRibbonCtrl;
        }

        public void SetMode(bool mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }
    }
}
