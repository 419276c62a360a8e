/*
 * Builds one option tile for a printer feature and decides whether that tile should exist. The
 * constructor picks a data binding that matches the feature's syntax (option, boolean or string)
 * in the current non-job context and keeps it only if it is supported. NeedsToExist applies
 * feature-specific and option-count rules. BuildUI creates the tile through the presentation
 * provider and registers for state changes. Activate and OnStateChanged map state-manager states
 * and the read-only setting onto the tile's enabled and hidden flags. The molecule owns the data
 * binding and disposes it with itself.
 */
using System.Collections.Generic;


using ObbeNo;
using static ObbeNo.DataModelIdsClr;


using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    class OptionMolecule : MoleculeBase
	{
        public OptionMolecule(OptionMoleculeData data, IUIServices uiServices)
             : base(uiServices)
        {
            _data = data;
            
			SetDataBinding(data.Feature, _uiServices);
        }

		/// <summary>
		/// With no data binding, because the feature is unsupported or has an unlisted syntax, the
		/// molecule never exists.
		/// </summary>
		public override NeedsToExistEnum NeedsToExist()
		{
			if (_dataBinding == null) 
				return NeedsToExistEnum.NO;

			// The conditional operator binds looser than &&, so the test reads (supported and the
			// list contains Stapling_Preset) ? Count > 2 : Count > 1. With options
			// {Stapling_Preset, P1}, the count of 2 is not above 2, so the tile is left out; with
			// {P1, P2} the tile exists.
			if (_dataBinding.FeatureEnum == FeatureEnum.Paper_Presets_Name)
			{
				if (false == (_dataBinding.IsSupported() && 
					(_dataBinding as OptionFeatureDataBinding).SupportedOptions.Contains(ValueEnum.Stapling_Preset)
					    ? (_dataBinding as OptionFeatureDataBinding).SupportedOptions.Count > 2
						: (_dataBinding as OptionFeatureDataBinding).SupportedOptions.Count > 1))
				{
					return NeedsToExistEnum.NO;
				}
				else
				{
					return NeedsToExistEnum.YES;
				}
			}
            // Counts how many of the configured options the binding supports. Exactly one hides
            // the tile, while zero falls through to the later rules.
            if (_dataBinding.IsSupported() && _data.Presentation == OptionMoleculeData.PresentationType.NORMAL && _data.HideIfOnlyOneOptionSupport)
            {
                int countOptionsSupported = 0;

                foreach (OptionData optionData in _data.Options)
                {
                    if ((_dataBinding as OptionFeatureDataBinding).IsValueSupported(optionData.ValueEnum))
                    {
                        ++countOptionsSupported;
                    }
                }
                 
                if (countOptionsSupported == 1)
                {
                    return NeedsToExistEnum.NO;
                }
            }
			// A header presentation returns CONDITIONAL.
			if (_dataBinding.IsSupported() && _data.Presentation == OptionMoleculeData.PresentationType.HEADER)
			{
				return NeedsToExistEnum.CONDITIONAL;
			}
			if (NoNeedToExistBasedOnFeatureModifier())
			{
				return NeedsToExistEnum.NO;
			}
			// A non-option binding only needs to be supported. An option binding also needs more
			// than one supported option, or it must allow user-defined values. For example, a
			// supported option feature with a single option that is not user definable returns NO.
			int minNumberOfOptionsForExistence = 1;
			if (_dataBinding.IsSupported() && (!(_dataBinding is OptionFeatureDataBinding)
				|| (_dataBinding as OptionFeatureDataBinding).SupportedOptions.Count > minNumberOfOptionsForExistence
				|| (_dataBinding as OptionFeatureDataBinding).IsUserDefinable))
			{
                return NeedsToExistEnum.YES;

           }
            else
            {
                return NeedsToExistEnum.NO;
            }
        }


        /// <summary>
        /// The tile type follows the syntax of the plain feature, not the context-qualified
        /// identifier used in SetDataBinding, and an unlisted syntax leaves _tile null. The
        /// listener is added only when the tile is first created, so repeated calls from GetTiles
        /// register it once.
        /// </summary>
        public override void BuildUI()
		{
			if (_tile == null)
			{
				switch (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.Feature))
				{					
					case FeatureSyntax.OPTION:
						_tile = _uiServices.GetPresentationProvider().CreateOptionTile(_data, _dataBinding as OptionFeatureDataBinding, _uiServices);
						break;

					case FeatureSyntax.BOOLEAN:
						_tile = _uiServices.GetPresentationProvider().CreateOptionTile(_data, _dataBinding as BooleanFeatureDataBinding, _uiServices);
						break;

					case FeatureSyntax.STRING:
						_tile = _uiServices.GetPresentationProvider().CreateOptionTile(_data, _dataBinding as StringFeatureDataBinding, _uiServices);
						break;
				}

				if (_data.StateId != null)
				{
					_uiServices.GetStateManager().AddListener(_data.StateId, this);
				}
			}
		}

		/// <summary>
		/// The binding is activated before the tile, so the tile sees refreshed values. A state id
		/// takes precedence; without one, only the read-only case changes the tile.
		/// </summary>
		public override void Activate()
		{
			_dataBinding.Activate();

			_tile.Activate();

			if (_data.StateId != null)
			{
				OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
			}
			else
			{
                if (IsReadOnly())
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                }
			}
		}

		public override void Deactivate()
		{
			_dataBinding.Deactivate();
		}

		/// <summary>
		/// DISABLED shows a disabled tile, HIDDEN hides the tile while leaving it enabled, and any
		/// other state enables it unless the molecule is read-only.
		/// </summary>
		public override void OnStateChanged(string stateId, StateEnum eState)
		{
			base.OnStateChanged(stateId, eState);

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

		public override bool IsValid()
		{
			return (_tile != null) ? _tile.IsValid() : true;
		}

		/// <summary>
		/// Unless the molecule is limited to job context, the feature is qualified with the
		/// tracker's non-job context, and the syntax and support checks use that qualified
		/// identifier. The binding itself receives the bare feature and the context separately. In
		/// each branch the state id is rewritten by AdjustStateIdWithContext from the context's
		/// leaf feature and index. A binding that turns out unsupported is disposed, and
		/// _dataBinding stays null.
		/// </summary>
		private void SetDataBinding(FeatureIdentifierClr feature, IUIServices uiServices)
		{
			FeatureIdentifierClr context = null;
			FeatureIdentifierClr fullFeature = feature;
			if (!_data.IsJobContextOnly)
			{				
				context = uiServices.GetContextTracker().GetNonJobContext();
				if (context != null)
				{
					fullFeature = new FeatureIdentifierClr(context, feature);
				}
			}

			if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(fullFeature) == FeatureSyntax.OPTION)
			{
				if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeature))
				{
					if (!_data.IsJobContextOnly && context != null && _data.StateId != null)
					{
					   _data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId, 
						   uiServices.GetContextTracker().GetNonJobContextIndex());
					}

					OptionFeatureDataBinding dataBinding = new OptionFeatureDataBinding(feature, context, _uiServices);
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
			else if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(fullFeature) == FeatureSyntax.BOOLEAN)
			{
				if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeature))
				{
					if (!_data.IsJobContextOnly && context != null && _data.StateId != null)
					{
						_data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId, 
							uiServices.GetContextTracker().GetNonJobContextIndex());
					}

					BooleanFeatureDataBinding dataBinding = new BooleanFeatureDataBinding(feature, context, _uiServices);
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
			else if (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(fullFeature) == FeatureSyntax.STRING)
			{
				if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeature))
				{
					if (!_data.IsJobContextOnly && context != null && _data.StateId != null)
					{
						_data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId, 
							uiServices.GetContextTracker().GetNonJobContextIndex());
					}

					var dataBinding = new StringFeatureDataBinding(feature, context, _uiServices);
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
        /// For "z-fold-halfsheet", the tile is kept only if the binding supports at least one of
        /// the four z-fold values checked below. For "multiple-values-required", the tile is
        /// dropped when fewer than two of the configured options are supported. Any other modifier
        /// keeps the tile.
        /// </summary>
        bool NoNeedToExistBasedOnFeatureModifier()
        {
            if (_data.FeatureModifier == "z-fold-halfsheet")
            {
                OptionFeatureDataBinding opData = (_dataBinding as OptionFeatureDataBinding);
                foreach (ValueEnum anOption in opData.SupportedOptions)
                {
                    if (anOption == ValueEnum.ZFold_1_3)
                    {
                        return false;
                    }
                    else if (anOption == ValueEnum.ZFold_1_4)
                    {
                        return false;
                    }
                    else if (anOption == ValueEnum.ZFold_DoubleParallel)
                    {
                        return false;
                    }
                    else if (anOption == ValueEnum.DoubleParallel_ZFold_1_4)
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (_data.FeatureModifier == "multiple-values-required")
            {
                uint numSupportedOptions = 0;
                foreach (OptionData optionData in _data.Options)
                {
                    if ((_dataBinding as OptionFeatureDataBinding).IsValueSupported(optionData.ValueEnum))
                    {
                        ++numSupportedOptions;
                    }
                }
                if (numSupportedOptions < 2)
                {
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Activates the binding first, so the tile built next starts from current values. The list
		/// always holds exactly one entry, which is null if BuildUI created no tile.
		/// </summary>
		public override List<ITile> GetTiles()
        {
            _dataBinding.Activate();

			BuildUI();

			List<ITile> tiles = new List<ITile>();
			tiles.Add(_tile);

			return tiles;
        }

		/// <summary>
		/// Releases the binding that this molecule owns.
		/// </summary>
		protected override void OnDispose()
		{
			if (_dataBinding != null)
				_dataBinding.Dispose();
		}

        private OptionMoleculeData _data;
		private IOptionTile _tile;
		private DataBindingBase _dataBinding;
	}
}
