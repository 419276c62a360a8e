/*
 * Code-behind for a summary template that only loads its XAML content in the constructor and has
 * no further logic.
 */
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSummaryTemplate.xaml
    /// </summary>
    public partial class VDSummaryTemplate : UserControl
    {
        public VDSummaryTemplate()
        {
            InitializeComponent();
        }
    }
}
