/*
 * Builds a bordered tile container from constructor arguments that set its margins, padding, row
 * spacing, border and background brushes, and height. It exposes its content panel to the base
 * class as a one-element list of column containers.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Interaction logic for BorderedContainer.xaml
    /// </summary>
    public partial class BorderedContainer : TileContainerBase
    {
        /// <summary>
        /// Created on the first call to GetColumnContainers and reused afterwards.
        /// </summary>
        private List<Panel> _columnContainers;

        public BorderedContainer(bool useTransparentBorder, bool useTransparentBackground, int leftMargin, int rightMargin, int topMargin, int bottomMargin, int padding, int verticalSpacing, int height)
        {
            InitializeComponent();

            _topElement = TopGrid;

            VerticalSpacingRow.Height = new GridLength(verticalSpacing, GridUnitType.Pixel);
            Border.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            ContentPanel.Margin = new Thickness(padding);
            // When a flag is false, the brush comes from a resource lookup, and `as Brush` yields
            // null if that resource is not a Brush.
            Border.BorderBrush = useTransparentBorder ? new SolidColorBrush(Colors.Transparent) : FindResource("GrayBorderBrush2") as Brush;
            Border.Background = useTransparentBackground ? new SolidColorBrush(Colors.Transparent) : FindResource("BorderedElementBackgroundBrush") as Brush;

            // A height of 0 leaves the height unset and -1 selects the image template height. Any
            // other value, such as 120, is used directly.
            if (height != 0)
            {
                if (height == -1)
                {
                    Border.Height = VDConstants.IMAGE_TEMPLATE_HEIGHT;                    
                }
                else
                {
                    Border.Height = height;
                }
            }
        }

        /// <summary>
        /// Gets the container for the columns. 
        /// </summary>
        /// <returns>The column containers for the tile.</returns>
        public override List<Panel> GetColumnContainers()
        {
            // Later calls return the same list instance, so every caller shares it.
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>();
                _columnContainers.Add(ContentPanel);

            }
            return _columnContainers;
        }
    }
}
