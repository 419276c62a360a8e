using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Editable field bound to one string, bytes, option or integer feature, with an optional font
    /// family feature beside a text field.
    /// </summary>
    internal class TextEditMolecule : MoleculeBase
    {
        private TextEditMoleculeData _data;
        private ITextEditTile _tile;
        private DataBindingBase _dataBinding;
        /// <summary>
        /// Set only for string or bytes features whose font family feature is supported in the same
        /// context.
        /// </summary>
        private DataBindingBase _dataBindingOptional;
       
        public TextEditMolecule(TextEditMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            // Bindings are made at construction, so NeedsToExist can look at them before any UI
            // exists.
            SetDataBinding(data.Feature, data.FontFamilyFeature, uiServices);
        }

        public override void BuildUI()
        {
            // Don't do anything if we've already built the UI.
            if (_tile == null)
            {
                // Tile types exist only on the extended provider; a feature of any other syntax
                // leaves the tile null.
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;

                // Syntax is read from the feature without context, while the binding was chosen by
                // the context feature's syntax.
                FeatureSyntax featureSyntax = _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature);
                switch (featureSyntax)
                {
                    case FeatureSyntax.BYTES:
                    case FeatureSyntax.STRING:
                        {
                            _tile = presentationProvider.CreateTextEditTile(_data, _dataBinding as StringFeatureDataBinding, _dataBindingOptional as StringFeatureDataBinding, _uiServices);
                        }
                        break;
                    case FeatureSyntax.OPTION:
                        {
                            _tile = presentationProvider.CreateOptionTextEditTile(_data, _dataBinding as OptionFeatureDataBinding, _uiServices);
                        }
                        break;
                    case FeatureSyntax.INTEGER:
                        _tile = presentationProvider.CreateNumericTextEditTile(_data, _dataBinding as IntegerFeatureDataBinding, _uiServices);
                        break;
                }
            
                // Subscribe to changes to the molecule's state, so we can tell the Tile to update.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// No binding means the feature had no supported syntax, so the tile is never built.
        /// </summary>
        public override NeedsToExistEnum NeedsToExist()
        {            
            // By default we want to exist unless
            // the data binding is not supported.
            if (_dataBinding == null)
            {
                return NeedsToExistEnum.NO;
            }

            // Printing Orientation Feature is a special case. In this case we will completely ignore IsSupported flag to show tile.
            // This is to preserve the exisitng functionality where we have orientation supported by the duplex Unit so we cannot simply add the default value.
            if (_dataBinding.FeatureEnum == FeatureEnum.Orientation)
            {             
                // These bindings are made only for this check and are not disposed here.
                OptionFeatureDataBinding InputTrayCapability = new OptionFeatureDataBinding(new FeatureIdentifierClr(FeatureEnum.TraySize), null, _uiServices);    
                OptionFeatureDataBinding DuplexShift = new OptionFeatureDataBinding(new FeatureIdentifierClr(FeatureEnum.ShiftedDuplex, FeatureEnum.Duplexing), null, _uiServices);                
                
                if (InputTrayCapability != null)
                {
                    // If tray capability is A3 Tray, A4 Long Edge Tray, Statement Tray , do not show in summary.
                    if (InputTrayCapability.CurrentValue == ValueEnum.A4_LONGEDGE || InputTrayCapability.CurrentValue == ValueEnum.A3 || InputTrayCapability.CurrentValue == ValueEnum.STATEMENT)
                    {
                        // If shifted duplex does not support a default known value, do not show in summary.
                        if(DuplexShift != null && !DuplexShift.IsValueSupported(ValueEnum.UNSUPPORTEDVALUE))
                        {
                            return NeedsToExistEnum.NO;
                        }
                    }
                }

                //Check if orientation is not user definable, then review summary should not display it.
                OptionFeatureDataBinding OrientationOption = new OptionFeatureDataBinding(_dataBinding.GetFeatureIdentifierClr(), null, _uiServices);
                // An orientation the user cannot set is not shown, whatever its support flag says.
                if (!OrientationOption.IsUserDefinable)
                {
                    return NeedsToExistEnum.NO;
                }
            }

            if (!_dataBinding.IsSupported())
            {
                return NeedsToExistEnum.NO;
            }
            
            return NeedsToExistEnum.YES;
        }

        /// <summary>
        /// Assumes a binding exists, which holds only when NeedsToExist returned something other
        /// than NO.
        /// </summary>
        public override void Activate()
        {
            _dataBinding.Activate();

            if (_dataBindingOptional != null)
            {
                _dataBindingOptional.Activate();
            }

            // Make sure we're listening to the Molecule's state.
            if (_data.StateId != null)
            {
                // Replays the current state so the tile starts in step with it.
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
            _dataBinding.Deactivate();

            if (_dataBindingOptional != null)
            {
                _dataBindingOptional.Deactivate();
            }
        }

        /// <summary>
        /// Unlike the other molecules, this also drives the required flag, which IsValid reads.
        /// </summary>
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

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
                case StateEnum.ENABLED:
                default:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    _tile.IsRequired = false;
                    break;
            }


            // If the state was not specified then just use the old readonly setting.
            if (!_tile.IsHidden && IsReadOnly())
            {
                _tile.IsEnabled = false;
            }
        }

		/// <summary>
		/// Builds the binding from the first syntax that matches; an unsupported feature leaves
		/// both bindings null.
		/// </summary>
		private void SetDataBinding(FeatureIdentifierClr feature, FeatureIdentifierClr fontFamilyFeature, IUIServices uiServices)
		{
			FeatureIdentifierClr context = null;
			FeatureIdentifierClr contextFeature = feature;
            FeatureIdentifierClr contextFontFamilyFeature = fontFamilyFeature;

			// Job-context-only molecules skip the context entirely, keeping the raw feature and
			// state id.
			if(!_data.IsJobContextOnly)
			{
				// May need to ignore the context for the whole molecule in the case of 3rd party assemblies
				context = uiServices.GetContextTracker().GetNonJobContext();

                if (context != null)
                {
                    contextFeature = new FeatureIdentifierClr(context, feature);
                    if (fontFamilyFeature != null)
                    {
                        contextFontFamilyFeature = new FeatureIdentifierClr(context, fontFamilyFeature);
                    }
                }

				// Only append the context if this molecule is in a context
                if (context != null && _data.StateId != null)
                {
                    // Rewrites the shared data's state id in place so each context instance has
                    // its own state; it must run before BuildUI subscribes.
                    _data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId,uiServices.GetContextTracker().GetNonJobContextIndex());
                }
			}

            if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(contextFeature) == FeatureSyntax.STRING ||
				_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(contextFeature) == FeatureSyntax.BYTES)
            {
                if (_uiServices.GetFeatureManagerProvider().IsSupported(contextFeature))
                {
                    // The binding takes the raw feature and the context separately; contextFeature
                    // is used only for the syntax and support checks.
                    StringFeatureDataBinding dataBinding = new StringFeatureDataBinding(feature, context, uiServices);

                    // Now test that the data binding is supported
                    if (dataBinding.IsSupported())
                    {
                        _dataBinding = dataBinding;

                        if (fontFamilyFeature != null)
                        {
                            // The font binding is made before its support check and disposed if
                            // that check fails.
                            StringFeatureDataBinding dataBindingOptional = new StringFeatureDataBinding(fontFamilyFeature, context, uiServices);
                            if (_uiServices.GetFeatureManagerProvider().IsSupported(contextFontFamilyFeature))
                            {
                                _dataBindingOptional = dataBindingOptional;
                            }
                            else
                            {
                                dataBindingOptional.Dispose();
                            }
                        }
                    }
                    else
                    {
                        dataBinding.Dispose();
                    }
                }
            }
            else if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(contextFeature) == FeatureSyntax.OPTION)
            {
                if (_uiServices.GetFeatureManagerProvider().IsSupported(contextFeature))
                {
                    OptionFeatureDataBinding dataBinding = new OptionFeatureDataBinding(feature, context, uiServices);

                    // Now test that the data binding is supported
                    if (dataBinding.IsSupported())
                    {
                        _dataBinding = dataBinding;
                    }
                    else
                    {
                        dataBinding.Dispose();
                    }
                }
            }
            else if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(contextFeature) == FeatureSyntax.INTEGER)
            {
                if (_uiServices.GetFeatureManagerProvider().IsSupported(contextFeature))
                {
                    IntegerFeatureDataBinding dataBinding = new IntegerFeatureDataBinding(feature, context, uiServices);

                    // Now test that the data binding is supported
                    if (dataBinding.IsSupported())
                    {
                        _dataBinding = dataBinding;
                    }
                    else
                    {
                        dataBinding.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// A required field is valid only with valid content; otherwise validation applies only
        /// when the data asks for it.
        /// </summary>
        public override bool IsValid()
        {
            if (_tile != null && _tile.IsRequired)
            {
                return _tile.IsContentValid;
            }

            // Before the tile exists there is nothing to validate, so the molecule counts as
            // valid.
            return (_tile == null || _data.Validation == TextEditMoleculeData.ValidationType.NONE || _tile.IsContentValid);
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();

            List<ITile> list = new List<ITile>();
            list.Add(_tile);
            return list;
        }

        protected override void OnDispose()
        {
            // A molecule whose feature had no supported syntax has no binding here.
            if (_dataBinding != null)
            {
                _dataBinding.Dispose();
            }

            if (_dataBindingOptional != null)
            {
                _dataBindingOptional.Dispose();
            }
        }
    }
}
