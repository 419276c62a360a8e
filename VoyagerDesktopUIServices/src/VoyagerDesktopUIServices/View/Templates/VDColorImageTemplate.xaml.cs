namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDColorImageTemplate.xaml
    /// </summary>
    public partial class VDColorImageTemplate : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VDColorImageTemplate" /> class.
        /// </summary>
        public VDColorImageTemplate()
        {
            // Builds the color preview panel; images and checkboxes are filled in from outside.
            this.InitializeComponent();
        }
    }
}
