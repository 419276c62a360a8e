/*
 * Shows one text tile built from a text description, with no data binding kept by the molecule.
 * NeedsToExist judges the optional feature with temporary bindings that have no context. BuildUI
 * creates the tile once and subscribes to the state id, after which Activate starts the tile and
 * applies the current state through OnStateChanged.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    internal class TextMolecule : MoleculeBase
    {
        private TextMoleculeData _data;
        private ITextTile _tile;

        public TextMolecule(TextMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
        }

        public override void BuildUI()
        {
            // Don't do anything if we've already built the UI.
            if (_tile == null)
            {
                _tile = _uiServices.GetPresentationProvider().CreateTextTile(_data, _uiServices);

                // Subscribe to changes to the molecule's state, so we can tell the Tile to update.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// _tile must already exist, so BuildUI or GetTiles has to run first. The tile is activated
        /// before any state is applied.
        /// </summary>
        public override void Activate()
        {
            _tile.Activate();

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

        /// <summary>
        /// No bindings are kept, so there is nothing to stop, and the tile is not deactivated here.
        /// </summary>
        public override void Deactivate()
        {
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            // With a feature, only OPTION or INTEGER syntax can yield CONDITIONAL, and only when
            // both the feature manager and the temporary binding report support. Every other case
            // falls through to NO.
            if (_data.Feature != null)
            {
                if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature) == FeatureSyntax.OPTION)
                {
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(_data.Feature))
                    {
                        // The binding is created with a null context, so support is judged for the
                        // bare feature only, and the binding is not kept.
                        OptionFeatureDataBinding dataBinding = new OptionFeatureDataBinding(_data.Feature, null, _uiServices);
                        
                        // Now test that the data binding is supported
                        if (dataBinding.IsSupported())
                        {
                            return NeedsToExistEnum.CONDITIONAL;
                        }
                    }                
                }
                else if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature) == FeatureSyntax.INTEGER)
                {
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(_data.Feature))
                    {
                        IntegerFeatureDataBinding dataBinding = new IntegerFeatureDataBinding(_data.Feature, null, _uiServices);

                        // Now test that the data binding is supported
                        if (dataBinding.IsSupported())
                        {
                            return NeedsToExistEnum.CONDITIONAL;
                        }
                    }                
                }
                else
                {
                    // Other syntaxes trip the debug assert and still end at NO.
                    ObrefenDebug.Assert(false, "Syntax " + _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature).ToString() + " is not yet supported!");                    
                }

                return NeedsToExistEnum.NO;
            }
            else
            {
                // Otherwise use whatever was specified, otherwise CONDITIONAL
                if (_data.NeedsToExistFlag != null)
                {
                    return _data.NeedsToExistFlag.Value;
                }
                else
                {
                    return NeedsToExistEnum.CONDITIONAL;
                }
            }
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

            // HIDDEN keeps IsEnabled true. Any other state shows the tile, disabled only when
            // IsReadOnly.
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
            // The first call creates the tile and later calls reuse it.
            BuildUI();

            List<ITile> list = new List<ITile>();
            list.Add(_tile);
            return list;
        }

        /// <summary>
        /// Nothing to release, since this molecule keeps no bindings.
        /// </summary>
        protected override void OnDispose()
        {
        }
    }
}
