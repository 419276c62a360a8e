using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// A label and the time picker; the tile binds the picker's value.
    /// </summary>
    public partial class VDTimePickerTemplate : UserControl
    {
        public VDTimePickerTemplate()
        {
            InitializeComponent();
        }
    }
}
