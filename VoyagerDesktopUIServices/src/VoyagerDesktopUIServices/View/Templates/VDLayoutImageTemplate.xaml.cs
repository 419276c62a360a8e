using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// The picture of a page layout or of the special pages, at the image template height.
    /// </summary>
    public partial class VDLayoutImageTemplate : UserControl
    {
        public VDLayoutImageTemplate()
        {
            InitializeComponent();
        }
    }
}
