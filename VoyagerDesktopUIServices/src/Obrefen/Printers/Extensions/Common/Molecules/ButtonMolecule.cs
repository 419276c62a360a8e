/*
 * Shows one button tile for a molecule description, optionally bound to a string feature.
 * NeedsToExist creates the string data binding as a side effect, and BuildUI hands that binding
 * (or null if none was made) to the presentation provider. So NeedsToExist has to run before the
 * tile is built for the button to be bound. Once BuildUI has subscribed the molecule to its state
 * id, OnStateChanged maps that state onto the tile's enabled and hidden flags, and Activate starts
 * the binding and applies the current state.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    internal class ButtonMolecule : MoleculeBase
    {
        private ButtonMoleculeData _data;
        /// <summary>
        /// Null until NeedsToExist finds a supported string feature; Activate and Deactivate skip
        /// it while it is null.
        /// </summary>
        private DataBindingBase _dataBinding;
        private IButtonTile _tile;
       
        public ButtonMolecule(ButtonMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
        }

        public override void BuildUI()
        {
            // Don't do anything if we've already built the UI.
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;

                _tile = presentationProvider.CreateButtonTile(_data, _dataBinding, _uiServices);
            
                // Subscribe to changes to the molecule's state, so we can tell the Tile to update.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// Uses _tile directly, so BuildUI or GetTiles must have run first. With no StateId and no
        /// read-only setting, the tile's flags are left as they were.
        /// </summary>
        public override void Activate()
        {
            if (_dataBinding != null)
            {
                _dataBinding.Activate();
            }

            // Make sure we're listening to the Molecule's state.
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
            // If there is no state use the IsReadOnly setting.
            else if (IsReadOnly())
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
        }

        public override void Deactivate()
        {
            if (_dataBinding != null)
            {
                _dataBinding.Deactivate();
            }
        }

        public override NeedsToExistEnum NeedsToExist()
        {            
            if (_data.Feature != null)
            {
                FeatureIdentifierClr nonJobContextFeature = (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContext();
                // With a non-job context, support is asked for the feature under that context,
                // while the syntax check below still uses the bare feature.
                FeatureIdentifierClr context = (nonJobContextFeature != null) ? new FeatureIdentifierClr(nonJobContextFeature, _data.Feature) : _data.Feature;

                if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature) == FeatureSyntax.STRING)
                {
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(context))
                    {
                        // The binding is given the bare feature plus the context, not the combined
                        // identifier built above.
                        _dataBinding = new StringFeatureDataBinding(_data.Feature, nonJobContextFeature, _uiServices);

                        return (NeedsToExistEnum.CONDITIONAL);
                    }
                }
                else
                {
                    ObrefenDebug.Assert(false, "Syntax " + _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature).ToString() + " is not yet supported!");
                }
            }

            // Reached when there is no feature, the syntax is not STRING, or the feature is
            // unsupported in its context. The result is the same CONDITIONAL as in the bound case;
            // only whether a binding exists differs.
            return (NeedsToExistEnum.CONDITIONAL);
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

            // HIDDEN leaves IsEnabled true. Any state other than DISABLED or HIDDEN shows the
            // tile, enabled unless IsReadOnly.
            if (eState == StateEnum.DISABLED)
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
            else if (eState == StateEnum.HIDDEN)
            {
                _tile.IsEnabled = true;
                _tile.IsHidden = true;
            }
            else
            {
                if (IsReadOnly())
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

        public override List<ITile> GetTiles()
        {
            // BuildUI returns early once _tile exists, so repeated calls return a new one-item
            // list holding the same tile.
            BuildUI();

            List<ITile> list = new List<ITile>();
            list.Add(_tile);
            return list;
        }
    }
}
