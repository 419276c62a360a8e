using System;
using System.Collections.Generic;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// The molecules of one window, dialog, tab or child container, by column, with the
    /// container presentation (TileContainer) their tiles are laid out in. The presentation is
    /// made on first need: a child container's or tab's host tile must exist before it.
    /// </summary>
    public class MoleculeContainer : IDisposable
    {
        private readonly MoleculeContainerData _data;
        private readonly List<List<IMolecule>> _moleculesByColumn;
        private readonly List<IMolecule> _allMolecules = new List<IMolecule>();
        private readonly IUIServices _uiServices;
        private bool _tilesBuilt;
        private bool _isActive;
        private bool _disposed;

        public MoleculeContainer(MoleculeContainerData data, List<List<IMolecule>> moleculesByColumn, IUIServices uiServices)
        {
            _data = data;
            _moleculesByColumn = moleculesByColumn;
            _uiServices = uiServices;
            foreach (List<IMolecule> column in moleculesByColumn)
            {
                _allMolecules.AddRange(column);
            }
        }

        /// <summary>
        /// The container presentation; null until InitializeContainerPresentation (or the first
        /// Activate) has made it.
        /// </summary>
        public IContainerPresentation TileContainer { get; private set; }

        /// <summary>
        /// Every molecule of the container, column by column.
        /// </summary>
        public List<IMolecule> AllMolecules
        {
            get { return _allMolecules; }
        }

        public string GetContainerId()
        {
            return _data.ContainerId;
        }

        /// <summary>
        /// Makes the container presentation. With addTiles false the molecules' tiles are laid
        /// out only when the container is first activated.
        /// </summary>
        public void InitializeContainerPresentation(bool addTiles = true)
        {
            if (TileContainer == null)
            {
                TileContainer = _uiServices.GetPresentationProvider().CreateContainerPresentation(_data, _uiServices as IViewModelServices);
            }
            if (addTiles)
            {
                BuildTiles();
            }
        }

        private void BuildTiles()
        {
            if (_tilesBuilt || TileContainer == null)
            {
                return;
            }
            _tilesBuilt = true;

            List<List<ITileProvider>> tileProvidersByColumn = new List<List<ITileProvider>>();
            foreach (List<IMolecule> column in _moleculesByColumn)
            {
                tileProvidersByColumn.Add(new List<ITileProvider>(column));
            }
            _uiServices.GetPresentationProvider().GetContainerPresentationBuilder().BuildPresentation(TileContainer, tileProvidersByColumn);
        }

        /// <summary>
        /// Activates the molecules (binding them to the model). With forceActivation false an
        /// already active container is left as it is.
        /// </summary>
        public void Activate(bool forceActivation = true)
        {
            if (_isActive && !forceActivation)
            {
                return;
            }
            InitializeContainerPresentation(true);
            foreach (IMolecule molecule in _allMolecules)
            {
                molecule.Activate();
            }
            _isActive = true;
        }

        public void Deactivate()
        {
            foreach (IMolecule molecule in _allMolecules)
            {
                molecule.Deactivate();
            }
            _isActive = false;
        }

        /// <summary>
        /// Valid when every molecule is; an empty container is valid.
        /// </summary>
        public bool IsValid()
        {
            foreach (IMolecule molecule in _allMolecules)
            {
                if (!molecule.IsValid())
                {
                    return false;
                }
            }
            return true;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            foreach (IMolecule molecule in _allMolecules)
            {
                molecule.Dispose();
            }
        }
    }
}
