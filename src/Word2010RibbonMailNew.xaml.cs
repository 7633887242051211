/*
 * Wraps a ribbon control declared in XAML, passes it to the base class's RibbonControl property,
 * and lets callers set its StopMouseEvents flag through SetMode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;


using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010RibbonMailNew : OfficeRibbonBase
	{
        public Word2010RibbonMailNew()
        {
            // Required to initialize variables
            InitializeComponent();

            // Must follow InitializeComponent, which assigns named elements such as
            // MailNewRibbonCtrl.
            this.RibbonControl = MailNewRibbonCtrl;
        }

        #region Public Methods

        public void SetMode(bool mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }

        #endregion
    }
}
