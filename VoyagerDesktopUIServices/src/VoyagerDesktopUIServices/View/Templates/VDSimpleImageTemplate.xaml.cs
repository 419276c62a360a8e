/*
 * Code-behind for a simple image template, with no logic beyond loading its XAML content in the
 * constructor.
 */
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSimpleImageTemplate.xaml
    /// </summary>
    public partial class VDSimpleImageTemplate : UserControl
    {
        public VDSimpleImageTemplate()
        {
            InitializeComponent();
        }
    }
}
