using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Three column version of FourColumnContainer. data must hold exactly three entries, in column
    /// order.
    /// </summary>
    public partial class ThreeColumnContainer : TileContainerBase
    {
        private List<Panel> _columnContainers;

        public ThreeColumnContainer(ContainerType containerType, List<ColumnData> data, bool collapseMarginsBetweenColumns)
        {
            ObrefenDebug.Assert(data.Count == 3);

            InitializeComponent();

            // assume this is the top grid
            _topElement = TopGrid;

            List<Panel> panels = GetColumnContainers();
            for (int i = 0; i < panels.Count; i++)
            {
                TopGrid.ColumnDefinitions[i].Width = SetColumnWidth(data[i].Width);

                // As in the four column container: compact tiles keep a 5 unit gap on inner edges
                // only, a column's vertical spacing replaces its top margin, and collapsed margins
                // drop the inner gaps.
                Thickness margin = panels[i].Margin;
                if (containerType == ContainerType.MOLECULE)
                {
                    margin = new Thickness(i == 0 ? 0 : 5, 0, i == panels.Count - 1 ? 0 : 5, 0);
                }
                if (data[i].VerticalSpacing.HasValue)
                {
                    margin.Top = (double)data[i].VerticalSpacing;
                }
                if (collapseMarginsBetweenColumns)
                {
                    margin.Left = i == 0 ? margin.Left : 0;
                    margin.Right = i == panels.Count - 1 ? margin.Right : 0;
                }
                panels[i].Margin = margin;

                switch (data[i].HorizontalAlignment)
                {
                    case "left":
                        panels[i].HorizontalAlignment = HorizontalAlignment.Left;
                        break;
                    case "center":
                        panels[i].HorizontalAlignment = HorizontalAlignment.Center;
                        break;
                    case "right":
                        panels[i].HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
            }
        }

        public override List<Panel> GetColumnContainers()
        {
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel> { ContentPanel1, ContentPanel2, ContentPanel3 };
            }
            return _columnContainers;
        }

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
                ObrefenDebug.Assert(false);
                return new GridLength(1, GridUnitType.Star);
            }

            return new GridLength(Double.Parse(width, CultureInfo.InvariantCulture));
        }
    }
}
