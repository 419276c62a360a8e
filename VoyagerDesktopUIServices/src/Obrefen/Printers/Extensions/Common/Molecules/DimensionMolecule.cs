using CoreInterop;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Hosts one dimension tile, with an optional units option feature shown next to the value.
    /// </summary>
    class DimensionMolecule : MoleculeBase
    {
        private DimensionMoleculeData _data;
        private IDimensionTile _tile;
        private DimensionFeatureDataBinding _dataBinding;
        private OptionFeatureDataBinding _unitsBinding;
        public DimensionMolecule(DimensionMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            FeatureIdentifierClr oContext = null;

            // Outside job-only mode the state id gets a context suffix, so each context instance
            // has its own state.
            if (_data.IsJobContextOnly == false)
            {
                oContext = uiServices.GetContextTracker().GetNonJobContext();

                if (oContext != null)
                {
                    if (_data.StateId != null)
                        _data.StateId = AdjustStateIdWithContext(oContext.GetLeafFeatureEnumClr(), _data.StateId, uiServices.GetContextTracker().GetNonJobContextIndex());
                }
            }

            _dataBinding = new DimensionFeatureDataBinding(data.ValueFeature, oContext, uiServices);

            if (data.UnitsFeature != null)
                _unitsBinding = new OptionFeatureDataBinding(data.UnitsFeature, (FeatureIdentifierClr)null, uiServices);
        }

        /// <summary>
        /// The tile is created only when the printer supports the value feature.
        /// </summary>
        public override NeedsToExistEnum NeedsToExist()
        {
            if (_dataBinding.IsSupported() == true)
                return NeedsToExistEnum.YES;
            else
                return NeedsToExistEnum.NO;
        }

        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider vdPP = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = vdPP.CreateDimensionTile(_data, _dataBinding, _unitsBinding,  _uiServices);
            }

            // The listener is added outside the null check, so every call to BuildUI (including
            // each GetTiles call) registers it again.
            if (_data.StateId != null)
            {
                _uiServices.GetStateManager().AddListener(_data.StateId, this);
            }
        }

        public override void Activate()
        {
            _IsActivated = true;
            _dataBinding.Activate();
            if (_unitsBinding != null)
                _unitsBinding.Activate();

            // When a state id exists the state manager decides the tile flags, read-only handling
            // included.
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
                return;
            }

            // Without a state id only read-only is applied; otherwise the tile keeps the flags it
            // was created with.
            if (IsReadOnly())
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
        }

        public override void Deactivate()
        {
            // Guarded so unsubscribing never happens twice, since OnDispose also calls Deactivate.
            if (_IsActivated)
            {
                _dataBinding.Deactivate();
                if (_unitsBinding != null)
                    _unitsBinding.Deactivate();
                _IsActivated = false;
            }
        }

        //This is invoked by the state manager.
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            //![IMPORTANT] DO NOT CHECK THE EVENT ID.
            //for code cleanness the better would be to use an integer.
            //in BPS they decided for CLASS / Instance id to be a string. We can cast to integer
            //but we do not know for sure that the string will be always numeric.. 

            //Fire the property changed event.
            base.OnStateChanged(stateId, eState);

            // DISABLED keeps the tile visible but greyed out; HIDDEN leaves it enabled, as the two
            // flags are set independently.
            if (eState == StateEnum.DISABLED)
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
                return;
                //If a molecule is disabled MANUALLY, a GREY box near the label should be displayed.
            }
            else if (eState == StateEnum.HIDDEN)
            {
                //Default PF1 helper for setting IsEnabled / IsHidden flags 
                //REASON: The flags are independant in the way that the tile can be enabled and hidden,
                //        disabled and visible or disbled and hidden.
                _tile.IsEnabled = true;
                _tile.IsHidden = true;
                return;
            }
            else
            {
                // Any other state still gives way to read-only, which disables the tile but keeps
                // it visible.
                if (IsReadOnly())
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    return;
                }
                else
                {
                    //Default PF1 helper for setting IsEnabled / IsHidden flags 
                    //REASON: The flags are independant in the way that the tile can be enabled and hidden,
                    //        disabled and visible or disbled and hidden.
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                }
            }
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();


            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);

            return tiles;
        }

        public override bool IsValid()
        {
            // A tile not built yet counts as valid.
            return (_tile == null || _tile.IsValid());
        }

        protected override void OnDispose()
        {
            Deactivate();
            _dataBinding.Dispose();
            if (_unitsBinding != null)
                _unitsBinding.Dispose();
        }
    }
}
