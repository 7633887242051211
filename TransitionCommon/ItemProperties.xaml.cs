using System.Windows.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// The sequence editor's panel: the clicked item's name, the breadcrumb text and the
    /// Add breadcrumb, Test and Stop buttons. The editor wires the buttons.
    /// </summary>
    public partial class ItemProperties : UserControl
    {
        public ItemProperties()
        {
            InitializeComponent();
        }
    }
}
