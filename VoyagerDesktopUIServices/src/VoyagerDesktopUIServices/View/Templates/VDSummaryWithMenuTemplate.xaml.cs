using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSummaryWithMenuTemplate.xaml
    /// </summary>
    public partial class VDSummaryWithMenuTemplate : UserControl
    {
         /// <summary>
        /// constructor to initialize the control
        /// </summary>
        public VDSummaryWithMenuTemplate()
        {
            // Builds the summary button and its context menu from the XAML.
            InitializeComponent();
        }
   }
}
