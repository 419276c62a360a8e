using System.Collections.Generic;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Two column version of FourColumnContainer. data must hold exactly two entries, in column
    /// order.
    /// </summary>
    public partial class DoubleColumnContainer : ColumnContainerBase
    {
        public DoubleColumnContainer(ContainerType containerType, List<ColumnData> data, bool collapseMarginsBetweenColumns)
        {
            ObrefenDebug.Assert(data.Count == 2);

            InitializeComponent();

            LayOutColumns(TopGrid, new List<Panel> { ContentPanel1, ContentPanel2 }, containerType, data, collapseMarginsBetweenColumns);
        }
    }
}
