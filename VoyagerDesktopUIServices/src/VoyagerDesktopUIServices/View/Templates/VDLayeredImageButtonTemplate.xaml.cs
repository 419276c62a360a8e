/*
 * Builds a button whose border and background can be made transparent and whose edit icon follows
 * the system contrast setting. The constructor styles the button from its flag, then picks a white
 * or black icon and loads it as a relative URI. The Button property exposes the inner button to
 * callers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Layered drawing button template
    /// </summary>
    public partial class VDLayeredImageButtonTemplate : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public VDLayeredImageButtonTemplate(bool useTransparentButtonBorder)
        {
            InitializeComponent();

            // When the flag is false, the border and background set in markup stay unchanged.
            if (useTransparentButtonBorder)
            {
                // set border color
                SolidColorBrush transparentBrush = new SolidColorBrush(Colors.Transparent);
                this.ButtonContent.BorderThickness = new Thickness(0.0f);
                this.ButtonContent.BorderBrush = transparentBrush;
                this.ButtonContent.Background = transparentBrush;
            }
            // set icon image
            string imagePath = "";
            if (SystemParameters.HighContrast)
            {
                // Any window color other than pure white (255,255,255) counts as a dark
                // high-contrast theme and gets the white icon; a white window gets the black one.
                if (SystemColors.WindowColor.R != 255 || SystemColors.WindowColor.G != 255 || SystemColors.WindowColor.B != 255)
                {
                    imagePath = ImageData.GetImagePath("UI_Buttons_16_Edit_FFFFFF.png");
                }
                else
                {
                    imagePath = ImageData.GetImagePath("UI_Buttons_16_Edit_000000.png");
                }
            }
            else
            {
                imagePath = ImageData.GetImagePath("UI_Buttons_16_Edit_000000.png");
            }

            EditIcon.Source = new BitmapImage(new Uri(imagePath, UriKind.Relative));
        }
        #endregion Constructor        

        /// <summary>
        /// Gets the Button control.
        /// </summary>
        /// <value>The Button control.</value>
        public Button Button
        {
            get { return this.ButtonContent; }
        }      
    }
}
