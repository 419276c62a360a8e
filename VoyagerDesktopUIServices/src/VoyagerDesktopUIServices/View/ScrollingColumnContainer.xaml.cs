using System.Collections.Generic;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Single column container whose panel scrolls vertically when its tiles are taller than the container.
    /// </summary>
    public partial class ScrollingColumnContainer : TileContainerBase
    {
        private List<Panel> _columnContainers;

        public ScrollingColumnContainer()
        {
            InitializeComponent();

            _topElement = TopScrollViewer;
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
