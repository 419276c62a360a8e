/*
 * Shows a masked text entry tile for a string feature, with an optional option feature for the
 * mask. Unless the data is job-context-only, the constructor takes the non-job context, rewrites
 * the state id for it, and creates both bindings under that context. An unsupported mask binding
 * is discarded. BuildUI creates the tile once and registers with the state manager. Activate
 * activates the bindings and applies the current state; OnStateChanged maps that state to the
 * enabled, hidden and required flags, with read-only overriding enabled.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    public class MaskedTextEntryMolecule : MoleculeBase
    {
        private MaskedTextEntryMoleculeData _data;
        private IMaskedTextEntryTile _tile;
        private StringFeatureDataBinding _contentFeatureDataBinding;
        private OptionFeatureDataBinding _maskFeatureDataBinding;

        public MaskedTextEntryMolecule(MaskedTextEntryMoleculeData data, IUIServices uiServices)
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
                    // The id is rewritten from the context's leaf feature and index. Later
                    // registration and state lookups use the rewritten id.
                    if (_data.StateId != null)
                        _data.StateId = AdjustStateIdWithContext(oContext.GetLeafFeatureEnumClr(), _data.StateId, vdUI.GetContextTracker().GetNonJobContextIndex());
                }
            }

            _contentFeatureDataBinding = new StringFeatureDataBinding(data.Feature, oContext, _uiServices);

            if (data.MaskFeature != null)
            {
                // The mask binding uses the same context as the content binding.
                _maskFeatureDataBinding = new OptionFeatureDataBinding(data.MaskFeature, oContext, _uiServices);
                // An unsupported mask binding is disposed and set to null. The tile then receives
                // null, and Activate, Deactivate and OnDispose skip it.
                if (!_maskFeatureDataBinding.IsSupported())
                {
                    _maskFeatureDataBinding.Dispose();
                    _maskFeatureDataBinding = null;
                }
            }
        }

        /// <summary>
        /// Only the content feature's support decides whether the molecule exists; the mask's
        /// support does not.
        /// </summary>
        public override NeedsToExistEnum NeedsToExist()
        {
            if (_contentFeatureDataBinding.IsSupported() == false)
                return NeedsToExistEnum.NO;

            return NeedsToExistEnum.YES;
        }

        public override void BuildUI()
        {
            // Tile creation and listener registration happen once, so repeated GetTiles calls
            // reuse the same tile.
            if (_tile == null)
            {
                IVDPresentationProvider vdPP = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = vdPP.CreateMaskedTextEntryTile(_data, _contentFeatureDataBinding, _maskFeatureDataBinding, _uiServices);

                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        public override void Activate()
        {
            _contentFeatureDataBinding.Activate();

            if (_maskFeatureDataBinding != null)
            {
                _maskFeatureDataBinding.Activate();
            }

            // With a state id, the state handler sets every flag, including the read-only
            // override. Without one, only read-only is applied, and otherwise the tile keeps its
            // created flags.
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
                return;
            }

            if (IsReadOnly())
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
        }

        public override void Deactivate()
        {
            _contentFeatureDataBinding.Deactivate();

            if (_maskFeatureDataBinding != null)
            {
                _maskFeatureDataBinding.Deactivate();
            }
        }

        //This is invoked by the state manager.
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

            // Each case sets all three flags, so nothing from the previous state carries over.
            switch (eState)
            {
                case StateEnum.DISABLED:
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    _tile.IsRequired = false;
                    break;
                case StateEnum.HIDDEN:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = true;
                    _tile.IsRequired = false;
                    break;
                case StateEnum.REQUIRED:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    _tile.IsRequired = true;
                    break;

                default:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    _tile.IsRequired = false;
                    break;
            }

            // Read-only disables any visible tile, REQUIRED included. For example, REQUIRED plus
            // read-only gives enabled false, hidden false, required true. A hidden tile keeps
            // IsEnabled true.
            if (!_tile.IsHidden)
            {
                if (IsReadOnly())
                    _tile.IsEnabled = false;
            }
        }

        /// <summary>
        /// This method validates the state of the tile that is hosted in the molecule. If method returns true, this indicates
        /// that the molecule is valid.
        /// </summary>
        /// <returns>Indicates if molecule is in error state</returns>
        public override bool IsValid()
        {
            // A hidden tile counts as valid, so a field the user cannot see never fails
            // validation. Before the tile exists, the molecule is valid.
            if (_tile != null)
                return _tile.IsHidden || _tile.GetIsValid();
            else
                return true;
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();


            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);

            return tiles;
        }

        /// <summary>
        /// Disposes the content binding and, when kept, the mask binding.
        /// </summary>
        protected override void OnDispose()
        {
            _contentFeatureDataBinding.Dispose();

            if (_maskFeatureDataBinding != null)
            {
                _maskFeatureDataBinding.Dispose();
            }
        }
    }
}
