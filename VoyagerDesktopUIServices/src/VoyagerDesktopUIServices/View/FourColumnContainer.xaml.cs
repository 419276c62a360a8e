/*
 * Builds a four-column tile from per-column layout data. The constructor loads the XAML, records
 * TopGrid as the top element and sizes each grid column from its ColumnData width string. It then
 * sets a margin and an optional horizontal alignment on each of ContentPanel1–4. A margin starts
 * from its XAML value, is replaced by fixed 5-unit gutters for MOLECULE containers, takes the
 * column's VerticalSpacing as its top, and finally loses its inner edges when margins between
 * columns are collapsed. GetColumnContainers hands out the four panels in left-to-right order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

using System.Windows.Media.Animation;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Interaction logic for FourColumnContainer.xaml
    /// </summary>
    public partial class FourColumnContainer : TileContainerBase
    {
        /// <summary>
        /// data[0] is the leftmost column. containerType and collapseMarginsBetweenColumns change
        /// only margins, never widths or alignment.
        /// </summary>
        public FourColumnContainer(ContainerType containerType, List<ColumnData> data, bool collapseMarginsBetweenColumns)
        {
            ObrefenDebug.Assert(data.Count == 4);

            // Must run before any access to TopGrid or the ContentPanel fields, because WPF
            // assigns those while it loads the XAML.
            InitializeComponent();

            // assume this is the top grid
            _topElement = TopGrid;

            // initialize the columns
            TopGrid.ColumnDefinitions[0].Width = SetColumnWidth(data[0].Width);
            TopGrid.ColumnDefinitions[1].Width = SetColumnWidth(data[1].Width);
            TopGrid.ColumnDefinitions[2].Width = SetColumnWidth(data[2].Width);
            TopGrid.ColumnDefinitions[3].Width = SetColumnWidth(data[3].Width);

            // Column 1
            double left = ContentPanel1.Margin.Left;
            double top = ContentPanel1.Margin.Top;
            double right = ContentPanel1.Margin.Right;
            double bottom = ContentPanel1.Margin.Bottom;
            // MOLECULE discards the XAML margin. Outer columns get 5 only on the side that faces a
            // neighbour, and middle columns get 5 on both sides, so adjacent panels end up 10
            // apart (5 + 5), with 0 at the top, the bottom and the tile's outer edges.
            if (containerType == ContainerType.MOLECULE)
            {
                left = 0;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[0].VerticalSpacing.HasValue)
            {
                // This runs after the MOLECULE reset, so an explicit spacing wins even for
                // molecules. For example, VerticalSpacing 12 in a MOLECULE tile gives this panel
                // (0, 12, 5, 0).
                top = (double)data[0].VerticalSpacing;

            }
            // This runs last, so it overrides both the XAML and the MOLECULE values. Only the edge
            // facing column 2 is cleared, and the tile's outer left margin is kept.
            if (collapseMarginsBetweenColumns)
            {
                right = 0;
            }
            ContentPanel1.Margin = new Thickness(left, top, right, bottom);

            // Matching is exact and case-sensitive. Any other string, such as "Left" or "stretch",
            // matches no case and leaves the alignment set in XAML.
            if (data[0].HorizontalAlignment != null)
            {
                switch (data[0].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel1.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel1.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel1.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }

            // Column 2
            left = ContentPanel2.Margin.Left;
            top = ContentPanel2.Margin.Top;
            right = ContentPanel2.Margin.Right;
            bottom = ContentPanel2.Margin.Bottom;
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[1].VerticalSpacing.HasValue)
            {
                top = (double)data[1].VerticalSpacing;
            }
            // Both edges of a middle column face neighbours, so both are cleared. With MOLECULE
            // and no vertical spacing, this panel ends at (0, 0, 0, 0).
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
                right = 0;
            }
            ContentPanel2.Margin = new Thickness(left, top, right, bottom);

            if (data[1].HorizontalAlignment != null)
            {
                switch (data[1].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel2.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel2.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel2.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }

            // Column 3
            left = ContentPanel3.Margin.Left;
            top = ContentPanel3.Margin.Top;
            right = ContentPanel3.Margin.Right;
            bottom = ContentPanel3.Margin.Bottom;
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[2].VerticalSpacing.HasValue)
            {
                top = (double)data[2].VerticalSpacing;
            }
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
                right = 0;
            }

            ContentPanel3.Margin = new Thickness(left, top, right, bottom);

            if (data[2].HorizontalAlignment != null)
            {
                switch (data[2].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel3.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel3.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel3.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }

            // Column 4
            left = ContentPanel4.Margin.Left;
            top = ContentPanel4.Margin.Top;
            right = ContentPanel4.Margin.Right;
            bottom = ContentPanel4.Margin.Bottom;
            // This mirrors column 1: the gutter sits on the left, facing column 3, and the right
            // edge stays 0 because it is the tile's outer edge.
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 0;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[3].VerticalSpacing.HasValue)
            {
                top = (double)data[3].VerticalSpacing;
            }
            // Only the left edge faces a neighbour, so the right margin from XAML or MOLECULE is
            // kept.
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
            }

            ContentPanel4.Margin = new Thickness(left, top, right, bottom);

            if (data[3].HorizontalAlignment != null)
            {
                switch (data[3].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel4.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel4.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel4.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }
        }

        // the getter for four column tiles
        public override List<Panel> GetColumnContainers()
        {
            // The list is built once and cached, and every call returns the same instance. Its
            // order follows data indexes 0 to 3.
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>();
                _columnContainers.Add(ContentPanel1);
                _columnContainers.Add(ContentPanel2);
                _columnContainers.Add(ContentPanel3);
                _columnContainers.Add(ContentPanel4);
            }
            return _columnContainers;
        }

        /// <summary>
        /// Maps a ColumnData width string to a GridLength. "*" gives one star share, "auto" gives
        /// Auto, and anything else is read as a fixed width in device-independent units; for
        /// example, "120.5" becomes 120.5.
        /// </summary>
        private GridLength SetColumnWidth(string width)
        {
            if (width == "*")
            {
                return new GridLength(1, GridUnitType.Star);
            }
            else if (width == "auto")
            {
                return new GridLength(1, GridUnitType.Auto);
            }
            else if (width.Contains("*"))
            {
                // Weighted star strings such as "2*" are not parsed. The assertion flags them, and
                // the column falls back to a single star share.
                ObrefenDebug.Assert(false);
                return new GridLength(1, GridUnitType.Star);
            }

            // InvariantCulture makes "." the decimal separator whatever the user's locale is.
            // Non-numeric strings, including "Auto" written with a capital letter, make
            // Double.Parse throw.
            return new GridLength(Double.Parse(width, System.Globalization.CultureInfo.InvariantCulture));
        }

        private List<Panel> _columnContainers;
    }
}
