/*
 * Hosts the mail ribbon control under the base ribbon class, so shared code reaches it through
 * RibbonControl and can switch its mouse-event blocking.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using TransitionCommon;

namespace WordTransitionHelper
{
	public partial class Word2010RibbonMail : OfficeRibbonBase
    {
		#region Constructors, Inits, And Bindings


		public Word2010RibbonMail()
		{
			InitializeComponent();
            // This must follow InitializeComponent, which creates MailRibbonCtrl from the markup.
            RibbonControl = MailRibbonCtrl; 
        }






        public void SetMode(bool mode)
        {
            // Passing true sets StopMouseEvents on the ribbon.
            RibbonControl.StopMouseEvents = mode;
        }

		#endregion
	}
}
