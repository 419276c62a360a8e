/*
 * Tile container with a single content area. The constructor loads the XAML and stores TopGrid in
 * the base class's _topElement. GetColumnContainers returns a list holding only ContentPanel; it
 * builds that list on the first call and returns the same instance on every call after that.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

using System.Windows.Media.Animation;


namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Interaction logic for GradientContainer.xaml
    /// </summary>
    public partial class GradientContainer : TileContainerBase
    {
        #region Constructors

        public GradientContainer()
        {
            InitializeComponent();

            // assume this is the top grid
            _topElement = TopGrid;
        }

        #endregion

        #region TileContainerBase base class implementations

        // The getter for column containers
        public override List<Panel> GetColumnContainers()
        {
            // Lazy creation means the list exists only once something asks for the columns. All
            // callers then share it, so a change by one is seen by the others.
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>();
                _columnContainers.Add(ContentPanel);
            }
            return _columnContainers;
        }

        #endregion

        #region Private Data Members

        private List<Panel> _columnContainers;
        #endregion
    }
}
