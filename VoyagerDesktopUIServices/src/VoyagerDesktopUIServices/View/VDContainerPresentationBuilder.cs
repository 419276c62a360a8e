using System;
using System.Collections.Generic;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// This class is used to build the UI controls (aka the presentation) for the given tiles.
    /// First it determines how many columns we need for the control by calling GetColumnContainers on the container.
    /// Then it iterates over the tileProviders and builds the panel for those tiles into the given container control.
    /// </summary>
    class VDContainerPresentationBuilder : IContainerPresentationBuilder
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public VDContainerPresentationBuilder()
        {
        }

        /// <summary>
        /// Builds the view for the tiles.
        /// </summary>
        /// <param name="containerPresentation">The main container for the presentations.</param>
        /// <param name="tileProvidersByColumn">Tile providers that contain the data for the presentation tiles.</param>
        public void BuildPresentation(IContainerPresentation containerPresentation, List<List<ITileProvider>> tileProvidersByColumn)
        {
            // A container that does not derive from TileContainerBase gets no tiles built into it.
            TileContainerBase containerBase = containerPresentation as TileContainerBase;

            if (containerBase != null)
            {
                List<Panel> columnContainers = containerBase.GetColumnContainers();
                // Should the assert not halt, extra provider columns index past the panel list and
                // throw ArgumentOutOfRangeException. Extra panels just stay empty.
                ObrefenDebug.Assert(columnContainers.Count == tileProvidersByColumn.Count);

                //For all the tiles in my tileProviders construct the xaml based on the
                //provided implementation.
                // Iterate through each column, each tile within it, and tell them to build their UI
                int columnIndex = 0;
                foreach(List<ITileProvider> tileColumn in tileProvidersByColumn)
                {
                    foreach(ITileProvider provider in tileColumn)
                    {
                        List<ITile> myTiles = provider.GetTiles();
                        foreach (ITile currentTile in myTiles)
                        {
                            // Tiles that do not derive from TileBase are skipped without building
                            // anything.
                            TileBase tileBase = currentTile as TileBase;

                            if (tileBase != null)
                            {
                                // build the tile presentation to the given panel
                                tileBase.BuildPresentation(columnContainers[columnIndex]);
                            }
                        }
                    }
                    // Advances once per provider column, so provider column i always builds into
                    // panel i. Tiles keep their provider and GetTiles order within each panel.
                    columnIndex++;
                }
            }
        }
    }
}
