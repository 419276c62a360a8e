namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for VDImageButtonTemplate.xaml
    /// </summary>
    public partial class VDImageButtonTemplate : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VDImageButtonTemplate" /> class.
        /// </summary>
        /// <param name="useTransparentButtonBorder">A Boolean <see langword="true"/> value indicating whether the button border should be transparent - for cases where the background is an image (CAC card) or a gradient.</param>
        public VDImageButtonTemplate(bool useTransparentButtonBorder)
        {
            this.InitializeComponent();

            // For buttons placed on an image or gradient background, the border and fill are
            // cleared so the background shows through.
            if (useTransparentButtonBorder)
            {
                // One brush serves both the border and the background.
                SolidColorBrush transparentBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                this.ButtonContent.BorderThickness = new Thickness(0.0);
                this.ButtonContent.BorderBrush = transparentBrush;
                this.ButtonContent.Background = transparentBrush;
            }
        }
    }
}
