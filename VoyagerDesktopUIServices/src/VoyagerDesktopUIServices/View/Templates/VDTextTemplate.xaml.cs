/*
 * When the grid loads, chooses between a single-line and a multi-line text element from the bound
 * TextTile's NumberOfLines. Null, empty or "single" shows the single-line element, and "multiple"
 * shows the multi-line one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Tiles;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDTextTemplate.xaml
    /// </summary>
    public partial class VDTextTemplate : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public VDTextTemplate()
        {
            InitializeComponent();
        }
        private void Grid_Loaded_1(object sender, RoutedEventArgs e)
        {
            // The DataContext must already be a TextTile when the grid loads.
            TextTile textTile = this.DataContext as TextTile;
            // The comparisons are exact. A value matching none of the three cases leaves both
            // elements with the visibility set in the markup.
            if (textTile.NumberOfLines == null || textTile.NumberOfLines.Equals(""))
            {
                this.TextContentSingleLine.Visibility = Visibility.Visible;
                this.TextContentMultiLine.Visibility = Visibility.Collapsed;
            }
            else if(textTile.NumberOfLines.Equals("single"))
            {
                this.TextContentSingleLine.Visibility = Visibility.Visible;
                this.TextContentMultiLine.Visibility = Visibility.Collapsed;
            }
            else if(textTile.NumberOfLines.Equals("multiple"))
            {
                this.TextContentSingleLine.Visibility = Visibility.Collapsed;
                this.TextContentMultiLine.Visibility = Visibility.Visible;
            }
        }

    }
}
