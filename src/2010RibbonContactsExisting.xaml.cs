using System.Windows;

using System.Windows.Controls;

using Infusion.Silverlight.Controls.Ribbon;

using Infusion.Silverlight.Controls.Menu;


namespace WordTransitionHelper
{
    public partial class Word2010RibbonContactsExisting : TransitionCommon.OfficeRibbonBase
    {
        #region Constructors

        public Word2010RibbonContactsExisting()
        {
            // Must run before the assignment below, since the named ribbon control exists only
            // after the markup loads.
            InitializeComponent();
            // Be sure to set this for Tab Stops to click current tabs
            RibbonControl = ContactsExistingRibbonCtrl;
        }

        public void SetMode(bool mode)  // If you are setting this to false, pass a true param. Otherwise pass a false param
        {
           // The flag passes straight through: true stops mouse events on the ribbon, false lets
           // them through, so callers enabling interaction pass false.
           RibbonControl.StopMouseEvents = mode;
        }

        #endregion
    }
}
