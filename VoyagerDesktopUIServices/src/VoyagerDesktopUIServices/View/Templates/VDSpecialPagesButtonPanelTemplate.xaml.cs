using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// The Covers, Inserts and Exceptions buttons above the special pages list.
    /// </summary>
    public partial class VDSpecialPagesButtonPanelTemplate : UserControl
    {
        public VDSpecialPagesButtonPanelTemplate()
        {
            InitializeComponent();
        }
    }
}
