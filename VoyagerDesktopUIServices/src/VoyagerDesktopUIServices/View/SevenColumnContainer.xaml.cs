/*
 * Builds a seven-column tile from a list of per-column layout records. After the XAML loads,
 * TopGrid becomes the top element and each grid column gets its width from SetColumnWidth. Each of
 * ContentPanel1–7 then gets a margin and an optional alignment. A margin starts from its XAML
 * value, is replaced by 5-unit gutters for MOLECULE tiles, takes any VerticalSpacing as its top,
 * and finally loses its neighbour-facing edges when margins are collapsed. GetColumnContainers
 * later exposes the seven panels, left to right, as a cached list.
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
    /// Interaction logic for SevenColumnContainer.xaml
    /// </summary>
    public partial class SevenColumnContainer : TileContainerBase
    {
        /// <summary>
        /// data[i] configures grid column i and ContentPanel(i+1). The container type and the
        /// collapse flag affect margins only.
        /// </summary>
        public SevenColumnContainer(ContainerType containerType,
                                    List<ColumnData> data,
                                    bool collapseMarginsBetweenColumns)
        {
            // The code below indexes data[0] through data[6], so a shorter list makes those reads
            // throw ArgumentOutOfRangeException.
            ObrefenDebug.Assert(data.Count == 7);

            // Must come first, because TopGrid and ContentPanel1–7 are assigned while WPF loads
            // the XAML.
            InitializeComponent();

            // assume this is the top grid
            _topElement = TopGrid;

            // initialize the columns
            TopGrid.ColumnDefinitions[0].Width = SetColumnWidth(data[0].Width);
            TopGrid.ColumnDefinitions[1].Width = SetColumnWidth(data[1].Width);
            TopGrid.ColumnDefinitions[2].Width = SetColumnWidth(data[2].Width);
            TopGrid.ColumnDefinitions[3].Width = SetColumnWidth(data[3].Width);
            TopGrid.ColumnDefinitions[4].Width = SetColumnWidth(data[4].Width);
            TopGrid.ColumnDefinitions[5].Width = SetColumnWidth(data[5].Width);
            // Each width string is converted on its own, so a mix such as "auto" for the outer
            // columns and "*" for the inner ones sizes the outer ones to content and splits the
            // rest equally.
            TopGrid.ColumnDefinitions[6].Width = SetColumnWidth(data[6].Width);

            // Column 1
            double left = ContentPanel1.Margin.Left;
            double top = ContentPanel1.Margin.Top;
            double right = ContentPanel1.Margin.Right;
            double bottom = ContentPanel1.Margin.Bottom;
            // For MOLECULE tiles the XAML margin is dropped. The first column keeps space only on
            // its right, so with the neighbour's left gutter of 5 the visible gap is 10.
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
                // Because this comes after the MOLECULE block, a supplied spacing always sets the
                // top. For example, 8 turns (0, 0, 5, 0) into (0, 8, 5, 0).
                top = (double)data[0].VerticalSpacing;

            }
            // This step is applied last so that it beats the MOLECULE gutter. Only the edge shared
            // with column 2 is cleared, and the left edge of the tile keeps its margin.
            if (collapseMarginsBetweenColumns)
            {
                right = 0;
            }
            ContentPanel1.Margin = new Thickness(left, top, right, bottom);

            // Only the exact lowercase strings "left", "center" and "right" are recognised.
            // Anything else falls through and keeps the alignment set in XAML.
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
            // Middle columns (2 to 6) get 5 on both sides, so they pair with the 5 on each
            // neighbour.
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
            // A middle column shares both edges, so both are zeroed. Without MOLECULE, a XAML
            // margin of (4, 2, 4, 2) becomes (0, 2, 0, 2), keeping its top and bottom.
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

            // Any VerticalSpacing set above survives the collapse step, because collapsing touches
            // only the left and right values.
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
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[3].VerticalSpacing.HasValue)
            {
                top = (double)data[3].VerticalSpacing;
            }
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
                right = 0;
            }

            // Column 4 sits in the middle of the tile and follows the same rules as columns 2, 3,
            // 5 and 6.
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

            // Column 5
            left = ContentPanel5.Margin.Left;
            top = ContentPanel5.Margin.Top;
            right = ContentPanel5.Margin.Right;
            bottom = ContentPanel5.Margin.Bottom;
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[4].VerticalSpacing.HasValue)
            {
                top = (double)data[4].VerticalSpacing;
            }
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
                right = 0;
            }

            // As with the other middle columns, MOLECULE plus collapse and no spacing leaves this
            // panel at (0, 0, 0, 0).
            ContentPanel5.Margin = new Thickness(left, top, right, bottom);

            if (data[4].HorizontalAlignment != null)
            {
                switch (data[4].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel5.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel5.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel5.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }


            // Column 6
            left = ContentPanel6.Margin.Left;
            top = ContentPanel6.Margin.Top;
            right = ContentPanel6.Margin.Right;
            bottom = ContentPanel6.Margin.Bottom;
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 5;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[5].VerticalSpacing.HasValue)
            {
                top = (double)data[5].VerticalSpacing;
            }
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
                right = 0;
            }

            // This is the last middle column: its right edge still faces column 7, so both sides
            // collapse.
            ContentPanel6.Margin = new Thickness(left, top, right, bottom);

            if (data[5].HorizontalAlignment != null)
            {
                switch (data[5].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel6.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel6.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel6.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }


            // Column 7
            left = ContentPanel7.Margin.Left;
            top = ContentPanel7.Margin.Top;
            right = ContentPanel7.Margin.Right;
            bottom = ContentPanel7.Margin.Bottom;
            // This mirrors column 1. The gutter of 5 faces column 6 on the left, and the right
            // edge is the tile's outer edge, so it gets 0.
            if (containerType == ContainerType.MOLECULE)
            {
                left = 5;
                top = 0;
                right = 0;
                bottom = 0;
            }
            // override the vertical spacing if needed
            if (data[6].VerticalSpacing.HasValue)
            {
                top = (double)data[6].VerticalSpacing;
            }
            // Only the edge facing column 6 is cleared, and the right margin from XAML or MOLECULE
            // is kept.
            if (collapseMarginsBetweenColumns)
            {
                left = 0;
            }

            ContentPanel7.Margin = new Thickness(left, top, right, bottom);

            // An unrecognised alignment string leaves this panel with whatever alignment the XAML
            // set.
            if (data[6].HorizontalAlignment != null)
            {
                switch (data[6].HorizontalAlignment)
                {
                    case "left":
                        ContentPanel7.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "center":
                        ContentPanel7.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "right":
                        ContentPanel7.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }
        }

        // the getter for seven column tiles
        public override List<Panel> GetColumnContainers()
        {
            // Created on the first call and reused after that, so every caller receives the same
            // list instance in data-index order. A change one caller makes to the list is seen by
            // every later caller.
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>();
                _columnContainers.Add(ContentPanel1);
                _columnContainers.Add(ContentPanel2);
                _columnContainers.Add(ContentPanel3);
                _columnContainers.Add(ContentPanel4);
                _columnContainers.Add(ContentPanel5);
                _columnContainers.Add(ContentPanel6);
                _columnContainers.Add(ContentPanel7);
            }
            return _columnContainers;
        }

        /// <summary>
        /// Turns a width string into a GridLength. "*" gives one star share, "auto" gives Auto
        /// sizing, and any other text is parsed as a fixed width; for example, "64" gives an
        /// absolute width of 64.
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
                // Weighted star strings such as "3*" are not parsed. The assertion flags them, and
                // the column falls back to one star share.
                ObrefenDebug.Assert(false);
                return new GridLength(1, GridUnitType.Star);
            }

            // InvariantCulture keeps "." as the decimal separator in every locale, so "12.5" reads
            // as 12.5. Non-numeric text makes Double.Parse throw a FormatException.
            return new GridLength(Double.Parse(width, System.Globalization.CultureInfo.InvariantCulture));
        }

        private List<Panel> _columnContainers;
    }
}
