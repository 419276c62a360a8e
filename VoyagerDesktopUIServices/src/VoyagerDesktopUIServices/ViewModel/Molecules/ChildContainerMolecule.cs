/*
 * Wraps a nested container of molecules, found by the container id in its data, as one molecule
 * with one child-container tile. The constructor builds the container at once. BuildUI later
 * creates the tile and initializes the container's presentation, and Activate, Deactivate and
 * state changes pass through to that container. Its children, read back from the UI services by
 * the same id, decide through the inherited aggregation whether it needs to exist, and a NO result
 * tears the container down.
 */
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    internal class ChildContainerMolecule : CompositeMolecule
    {
        private ChildContainerMoleculeData _data;
        private IChildContainerTile _tile = null;
        private MoleculeContainer _moleculeContainer;

        public ChildContainerMolecule(ChildContainerMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;

            ConstructChildContainer();
        }

        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                // The tile is created only once, and its id joins the container id with the suffix
                // the provider returns for the data's context.
                _tile = presentationProvider.CreateChildContainer(_data.ContainerId + presentationProvider.GetSpecialPageSuffix(_data.Context), _uiServices);
            }
            // These steps sit outside the null check, so they run on every BuildUI call, including
            // each call made by GetTiles.
            if (_data.StateId != null)
            {
                _uiServices.GetStateManager().AddListener(_data.StateId, this);
            }

            _moleculeContainer.InitializeContainerPresentation();
        }

        public override void Activate()
        {
            _moleculeContainer.Activate();
            if (_data.StateId != null)
            {
                // Applying the current state right away makes the container's visibility match it
                // from activation on, without waiting for the next change.
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
        }

        public override void Deactivate()
        {
            _moleculeContainer.Deactivate();
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);
            // Only HIDDEN hides the container, and every other state, DISABLED included, shows it.
            if (eState == StateEnum.HIDDEN)
            {
                _moleculeContainer.TileContainer.IsHidden = true;
            }
            else
            {
                _moleculeContainer.TileContainer.IsHidden = false;
            }
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            NeedsToExistEnum result = base.NeedsToExist();
            if (result == NeedsToExistEnum.NO)
            {
                // child tiles define no content. Therefore dispose of the tiles.
                OnDispose();
            }
            return result;
        }

        private void ConstructChildContainer()
        {
            _moleculeContainer = _uiServices.BuildContainer(_data.ContainerId);
        }
        protected override List<IMolecule> GetChildMolecules()
        {
            // Children come from the container registered under this id rather than from the
            // inherited list, so the inherited NeedsToExist and IsValid judge the nested
            // molecules.
            return _uiServices.GetMoleculeContainer(_data.ContainerId).AllMolecules;
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();
            return new List<ITile>() { (ITile)_tile };
        }

        protected override void OnDispose()
        {
            IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
            presentationProvider.RemoveChildContainer(_data.ContainerId);
            _uiServices.DeleteMoleculeContainer(_data.ContainerId);
        }
    }
}
