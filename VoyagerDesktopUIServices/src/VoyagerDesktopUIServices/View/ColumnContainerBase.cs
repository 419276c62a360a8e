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
    /// Base of the column containers laid out as FourColumnContainer lays out its columns
    /// (DoubleColumnContainer, ThreeColumnContainer): one ColumnData a column panel, in column order.
    /// </summary>
    public abstract class ColumnContainerBase : TileContainerBase
    {
        private List<Panel> _columnContainers;

        /// <summary>
        /// Sets the top element and the width, margins and alignment of each column panel.
        /// </summary>
        protected void LayOutColumns(Grid topGrid, List<Panel> panels, ContainerType containerType, List<ColumnData> data, bool collapseMarginsBetweenColumns)
        {
            // assume this is the top grid
            _topElement = topGrid;
            _columnContainers = panels;

            for (int i = 0; i < panels.Count; i++)
            {
                topGrid.ColumnDefinitions[i].Width = SetColumnWidth(data[i].Width);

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
