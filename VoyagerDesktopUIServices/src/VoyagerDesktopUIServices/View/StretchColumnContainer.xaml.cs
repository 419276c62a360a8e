using System.Collections.Generic;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Single column container whose tiles stretch to the full width and height it is given.
    /// </summary>
    public partial class StretchColumnContainer : TileContainerBase
    {
        private List<Panel> _columnContainers;

        public StretchColumnContainer()
        {
            InitializeComponent();

            _topElement = TopGrid;
        }

        public override List<Panel> GetColumnContainers()
        {
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel> { ContentPanel };
            }
            return _columnContainers;
        }
    }
}
