/*
 * Holds layout settings for a container of molecules, plus one ColumnData per column with a width
 * string, optional vertical spacing and an alignment string. Only ColumnCount and
 * setVerticalSpacing compute anything; every other member is a plain property set by the caller.
 */
using System.Collections.Generic;

using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class MoleculeContainerData
    {
        public ContainerLayoutType ContainerLayoutType { get; set; }
        public string ContainerId { get; set; }
        public SpecialPageContext Context { get; set; }
        public ContainerType ContainerType { get; set; }
        public string HelpId { get; set; }

        /// <summary>
        /// Derived from ContainerLayoutType on each read and never stored; the Columns list is not
        /// checked against it. For example, SCROLLING_DOUBLE_ROW gives 2 even though its name
        /// speaks of rows.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                switch (this.ContainerLayoutType)
                {
                    case ContainerLayoutType.DOUBLE_COLUMN:
                    case ContainerLayoutType.SCROLLING_DOUBLE_COLUMN:
                    case ContainerLayoutType.SCROLLING_DOUBLE_ROW:
                        return 2;
                    case ContainerLayoutType.THREE_COLUMN:
                        return 3;
                    case ContainerLayoutType.FOUR_COLUMN:
                        return 4;
                    case ContainerLayoutType.SEVEN_COLUMN:
                        return 7;
                    // Every other layout counts as one column, including any value not listed
                    // above.
                    default:
                        return 1;
                }
            }
        }

        public List<ColumnData> Columns { get; set; }
        public bool UseTransparentBorder { get; set; }
        public bool UseTransparentBackground { get; set; }

        public bool CollapseMarginsBetweenColumns { get; set; }
        public bool SuppressMargins { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        public int Padding { get; set; }
        public int VerticalSpacing { get; set; }
        public int Height { get; set; }
    }
    public class ColumnData
    {
        public string Width { get; set; }
        /// <summary>
        /// Null means no spacing was given; setVerticalSpacing fills it from text.
        /// </summary>
        public int? VerticalSpacing { get; set; }
        public string HorizontalAlignment { get; set; }
        public void setVerticalSpacing(string val)
        {
            // A null or "" value gives null and "8" gives 8. A value like " " or "8px" is not
            // empty, so int.Parse throws FormatException to the caller.
            VerticalSpacing = (string.IsNullOrEmpty(val) ? (int?)null : int.Parse(val));
        }
    }
}
