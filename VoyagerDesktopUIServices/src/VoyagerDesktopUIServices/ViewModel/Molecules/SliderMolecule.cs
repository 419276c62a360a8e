using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    /// <summary>
    /// This class is the molecule used to display the slider control
    /// </summary>
    internal class SliderMolecule : MoleculeBase
    {
        /// <summary>
        /// Class that holds all the metadata needed for the slider molecule
        /// </summary>
        private SliderMoleculeData _data;

        /// <summary>
        /// This instance is the tile that contains the slider control
        /// </summary>
        private ISliderTile _tile;

        /// <summary>
        /// This instance holds the feature and object that interacts with the CSM
        /// </summary>
        private IntegerFeatureDataBinding _dataBinding;

        /// <summary>
        /// State id used by this molecule, adjusted with the context index when needed
        /// </summary>
        private string _stateId;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="data">Molecule data from the metadata that needs to be populated for this molecule</param>
        /// <param name="uiServices">The UI Services instance</param>
        public SliderMolecule(SliderMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            _stateId = _data.StateId;
            FeatureIdentifierClr nonJobFeature = null;
            // Outside job-only context the binding targets the current non-job context feature
            // instead of the job.
            if (!_data.IsJobContextOnly)
            {
                nonJobFeature = (uiServices as IVDUIServices).GetContextTracker().GetNonJobContext() as FeatureIdentifierClr;

                // The state id gets the context index so each context's slider listens under its
                // own state id; it is kept in this molecule only.
                if (nonJobFeature != null && _stateId != null)      // Add the index to the stateid in order for it to be unique
                {
                    _stateId = AdjustStateIdWithContext(nonJobFeature.GetLeafFeatureEnumClr(), _stateId, (uiServices as IVDUIServices).GetContextTracker().GetNonJobContextIndex());
                }
            }
            // nonJobFeature stays null for job-only sliders, binding the feature in the job
            // context.
            _dataBinding = new IntegerFeatureDataBinding(data.Feature, nonJobFeature, uiServices);
        }

        /// <summary>
        /// Overrides the method to determine if this molecule is needed for the CSM
        /// </summary>
        /// <returns>Enum</returns>
        public override NeedsToExistEnum NeedsToExist()
        {
            if (_dataBinding.IsSupported())
            {
                return NeedsToExistEnum.YES;
            }
            return NeedsToExistEnum.NO;
        }

        /// <summary>
        /// This method builds the UI
        /// </summary>
        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = (_uiServices.GetPresentationProvider() as IVDPresentationProvider);
                _tile = presentationProvider.CreateSliderTile(_data, _dataBinding, _uiServices);
            }

            // This listener is added on every BuildUI call, and GetTiles calls BuildUI each time.
            if (_stateId != null)
            {
                _uiServices.GetStateManager().AddListener(_stateId, this);       // Listen for state changes
            }
        }

        /// <summary>
        /// Function called when the slider tile's visibility is enabled
        /// </summary>
        public override void Activate()
        {
            _dataBinding.Activate();

            if (_stateId != null)
            {
                // The current state is applied at once, since no change notification arrives for a
                // state that was already set.
                OnStateChanged(_stateId, _uiServices.GetStateManager().GetStateForId(_stateId));
            }
            else
            {
                // Without a state id, only read-only forces a change; otherwise the tile keeps its
                // existing visibility and enabled state.
                if (IsReadOnly() == true)
                {
                    this._tile.IsEnabled = false;
                    this._tile.IsHidden = false;
                }
            }
        }

        /// <summary>
        /// Function called when the slider tile's visibility is disabled
        /// </summary>
        public override void Deactivate()
        {
            _dataBinding.Deactivate();
        }

        /// <summary>
        /// In the case a state id is defined in the data, this function will be used to show/hide items based on customer requirements
        /// </summary>
        /// <param name="stateId">the state id passed during the state change notification</param>
        /// <param name="eState">the new state for the state id</param>
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);       // Provides logging, call it first

            // A disabled state keeps the tile visible but not editable, and hidden keeps it
            // enabled but out of view.
            if (eState == StateEnum.DISABLED)
            {
                _tile.IsEnabled = false;      // Show it but disable it
                _tile.IsHidden = false; 
            }
            else if (eState == StateEnum.HIDDEN)
            {
                _tile.IsEnabled = true;
                _tile.IsHidden = true;       // Hide it
            }
            else       // Show and make it editable
            {
                // Read-only still wins over an editable state, showing the slider disabled.
                if (IsReadOnly() == true)
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                }
                else
                {
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                }
            }
        }

        /// <summary>
        /// This method will return a list of the tiles that were created by this molecule.
        /// </summary>
        /// <returns>List of Tiles</returns>
        public override List<ITile> GetTiles()
        {
            BuildUI();
            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);
            return tiles;
        }

        protected override void OnDispose()
        {
            _dataBinding.Dispose();
        }
    }
}
