using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated annotation position, rotation and scaling panel.
    /// </summary>
    public partial class VDAnnotationPositionRotationScalingTemplate : UserControl
    {

        /// <summary>
        /// Builds the scaling, rotation and position button rows declared in the XAML; it wires no
        /// handlers of its own.
        /// </summary>
        public VDAnnotationPositionRotationScalingTemplate()
        {
            InitializeComponent();
        }
    }
}
