using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated checked combo box.
    /// </summary>
    public partial class VDCheckedComboBoxTemplate : UserControl
    {
        /// <summary>
        /// An image, check box and combo box laid out in one row.
        /// </summary>
        public VDCheckedComboBoxTemplate()
        {
            InitializeComponent();
        }
   }
}
