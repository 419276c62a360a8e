using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated color picker.
    /// </summary>
    public partial class VDColorPickerTemplate : UserControl
    {

        /// <summary>
        /// Two rows of six fixed colour buttons.
        /// </summary>
        public VDColorPickerTemplate()
        {
            InitializeComponent();
        }
    }
}
