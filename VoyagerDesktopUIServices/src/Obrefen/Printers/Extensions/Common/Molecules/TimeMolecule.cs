/*
 * Presents a time tile bound to a date-time feature through DateTimeFeatureDataBinding. Unless the
 * data is job-context-only, the binding is created under the non-job context, with the state id
 * rewritten for it. Activate activates the binding and applies the current state. State changes
 * map only to the enabled and hidden flags; no read-only or required handling is done here.
 */
using System.Collections.Generic;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;

using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    class TimeMolecule : MoleculeBase
    {
        private TimeMoleculeData _data;
        private ITimeTile _tile;
        /// <summary>
        /// Typed as DataBindingBase, so only base members (Activate, Deactivate, IsSupported,
        /// Dispose) are used through it.
        /// </summary>
        private DataBindingBase _dataBinding;

        public TimeMolecule(TimeMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            FeatureIdentifierClr oContext = null;

            if (_data.IsJobContextOnly == false)
            {
                IVDUIServices vdUI = uiServices as IVDUIServices;
                oContext = vdUI.GetContextTracker().GetNonJobContext();

                if (oContext != null)
                {
                    // The state id is rewritten from the context's leaf feature and index, and
                    // BuildUI and Activate use the rewritten id.
                    if (_data.StateId != null)
                        _data.StateId = AdjustStateIdWithContext(oContext.GetLeafFeatureEnumClr(), _data.StateId, vdUI.GetContextTracker().GetNonJobContextIndex());
                }
            }

            _dataBinding = new DateTimeFeatureDataBinding(data.Feature, oContext, uiServices);            
        }

        public override void BuildUI()
        {
            if (_tile == null)
            {
                // The tile is built from the molecule data, the binding and the UI services, and
                // only once.
                _tile = _uiServices.GetPresentationProvider().CreateTimeTile(_data, _dataBinding, _uiServices);
            }

        
            // Registration sits outside the tile check, so it runs on every BuildUI call,
            // including each call from GetTiles.
            if (_data.StateId != null)
            {
                _uiServices.GetStateManager().AddListener(_data.StateId, this);
            }
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            if (_dataBinding == null)
                return NeedsToExistEnum.NO;
            // The molecule exists only when the bound date-time feature reports support.
            if (_dataBinding.IsSupported() == false)
                return NeedsToExistEnum.NO;
            return NeedsToExistEnum.YES;
        }

        public override void Activate()
        {
            // The binding is activated first, so the tile sees a refreshed value before state
            // flags are applied.
            _dataBinding.Activate();
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
        }
        public override void Deactivate()
        {
            _dataBinding.Deactivate();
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


            // Every state other than DISABLED and HIDDEN leaves the tile enabled and visible.
            switch (eState)
            {
                case StateEnum.DISABLED:
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    return;
                case StateEnum.HIDDEN:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = true;
                    return;
                default:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    return;
            }
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();


            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);

            return tiles;
        }

        /// <summary>
        /// Releases the data binding; nothing else is owned by this molecule.
        /// </summary>
        protected override void OnDispose()
        {
            _dataBinding.Dispose();
        }
    }
}
