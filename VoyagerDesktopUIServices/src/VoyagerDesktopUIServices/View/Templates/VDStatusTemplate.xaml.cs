using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Printer status line with its job count, toner levels, trays and the details and
    /// troubleshooting buttons; the status tile fills the trays.
    /// </summary>
    public partial class VDStatusTemplate : UserControl
    {
        public VDStatusTemplate()
        {
            InitializeComponent();
        }
    }
}
