using System.Collections.Generic;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Three column version of FourColumnContainer. data must hold exactly three entries, in column
    /// order.
    /// </summary>
    public partial class ThreeColumnContainer : ColumnContainerBase
    {
        public ThreeColumnContainer(ContainerType containerType, List<ColumnData> data, bool collapseMarginsBetweenColumns)
        {
            ObrefenDebug.Assert(data.Count == 3);

            InitializeComponent();

            LayOutColumns(TopGrid, new List<Panel> { ContentPanel1, ContentPanel2, ContentPanel3 }, containerType, data, collapseMarginsBetweenColumns);
        }
    }
}
