/*
 * Exposes the markup's contacts ribbon as the base class's RibbonControl and passes a caller's
 * flag on to its StopMouseEvents setting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;


namespace WordTransitionHelper
{
    public partial class Word2010RibbonContacts : OfficeRibbonBase
    {
        public Word2010RibbonContacts()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates ContactsRibbonCtrl from the markup.
            RibbonControl = this.ContactsRibbonCtrl;
        }

        public void SetMode(Boolean mode)
        {
            RibbonControl.StopMouseEvents = mode;
        }
    }
}
