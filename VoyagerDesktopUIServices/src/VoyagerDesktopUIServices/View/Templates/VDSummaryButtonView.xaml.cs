/*
 * Code-behind for a summary button view that exposes its named XAML button through a read-only
 * property, so that other code can reach it.
 */
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSummaryButtonView.xaml
    /// </summary>
    public partial class VDSummaryButtonView : UserControl
    {
        public VDSummaryButtonView()
        {
            InitializeComponent();
        }

        public Button SummaryButtonControl
        {
            get
            {
                return SummaryButton;
            }
        }
    }
}
