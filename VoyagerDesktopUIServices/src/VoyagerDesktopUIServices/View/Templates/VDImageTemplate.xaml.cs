using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDImageTemplate.xaml
    /// </summary>
    public partial class VDImageTemplate : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VDImageTemplate"/> class.
        /// </summary>
        public VDImageTemplate()
        {
            // Loads the XAML and sets the named image fields; they stay null until this runs.
            InitializeComponent();
        }
    }
}
