using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// A button that shows the tile's text.
    /// </summary>
    public partial class VDTextButtonTemplate : UserControl
    {
        public VDTextButtonTemplate()
        {
            InitializeComponent();
        }
    }
}
