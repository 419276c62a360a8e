using System.Windows;
using System.Windows.Controls;


namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDPrinterMimicTemplate.xaml
    /// </summary>
    public partial class VDPrinterMimicTemplate : UserControl
    {
        /// <summary>
        /// Constructor to initialization the control
        /// </summary>
        public VDPrinterMimicTemplate()
        {
            // Builds the named images that the methods below reach directly.
            InitializeComponent();
        }

        /// <summary>
        /// Method to get the cbr info button control (which needs to be updated through update task)
        /// </summary>
        /// <returns></returns>
        public Image GetCbrInfoButtonImage()
        {
            // Hands out the image itself so a caller can swap its source later without going
            // through a binding.
            return this.CbrNoPrintingInfoButtonMimic;
        }

        /// <summary>
        /// Method to disable the mimic printer images when the printer is Offline.
        /// </summary>
        public void DisablePrinterMimicImages()
        {
            // Halves the opacity of the four printer layers; the branding image and the info
            // button keep full opacity. ProductMimicTile restores them when the restriction ends.
            this.Printer_Mimic.Opacity = 0.5;
            this.Printer_Overlay_Mimic.Opacity = 0.5;
            this.Printer_Tray_Mimic.Opacity = 0.5;
            this.Printer_Output_Bin_Mimic.Opacity = 0.5;
        }
    }
}
