/*
 * Builds a spin tile for an integer printer feature. When the molecule is not job-context only,
 * the constructor qualifies the state id with the non-job context. It then creates an integer data
 * binding, which is kept whether or not the feature is supported; NeedsToExist reports YES only if
 * it is. Activate refreshes the binding and applies the current state. OnStateChanged maps
 * DISABLED, HIDDEN, SYNCED and all other states onto the tile's enabled, hidden and synced flags,
 * using the read-only setting in the last case.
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
	class SpinMolecule : MoleculeBase
	{
        public SpinMolecule(SpinMoleculeData data, IUIServices uiServices)
             : base(uiServices)
        {
            _data = data;

			FeatureIdentifierClr context = null;
			if (!_data.IsJobContextOnly)
			{				
				context = uiServices.GetContextTracker().GetNonJobContext();
                if (context != null && _data.StateId != null)
                {
                    _data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId, 
                        uiServices.GetContextTracker().GetNonJobContextIndex());
                }
			}

			// The binding is created without a support check; NeedsToExist filters out unsupported
			// features.
			_dataBinding = new IntegerFeatureDataBinding(data.Feature, context, uiServices);
        }

        public override MoleculeBase.NeedsToExistEnum NeedsToExist()
        {
			if (_dataBinding.IsSupported())
			{
				return NeedsToExistEnum.YES;
			}
			return NeedsToExistEnum.NO;
        }

        /// <summary>
        /// The tile is created once, but the listener is added on every call, including each
        /// GetTiles call.
        /// </summary>
        public override void BuildUI()
		{
			if (_tile == null)
			{
				_tile = _uiServices.GetPresentationProvider().CreateSpinTile(_data, _dataBinding, _uiServices);
			}

			if (_data.StateId != null)
			{
				_uiServices.GetStateManager().AddListener(_data.StateId, this);
			}
		}

		/// <summary>
		/// Unlike the option molecule, this does not activate the tile itself. Activate writes to
		/// _tile, so it expects BuildUI to have run first.
		/// </summary>
		public override void Activate()
		{
			_dataBinding.Activate();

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
			_dataBinding.Deactivate();
		}

		/// <summary>
		/// IsSynced is set in every branch, so it is true only for SYNCED, and any other state
		/// clears it.
		/// </summary>
		public override void OnStateChanged(string stateId, StateEnum eState)
		{
			base.OnStateChanged(stateId, eState);

			if (eState == StateEnum.DISABLED)
			{
				_tile.IsEnabled = false;
				_tile.IsHidden = false;
				_tile.IsSynced = false;
			}
			else if (eState == StateEnum.HIDDEN)
			{
				_tile.IsEnabled = true;
				_tile.IsHidden = true;
				_tile.IsSynced = false;
			}
			else if (eState == StateEnum.SYNCED)
			{
				_tile.IsEnabled = true;
				_tile.IsHidden = false;
				_tile.IsSynced = true;
			}
			else
			{
                bool readOnly = IsReadOnly();
                if (readOnly)
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    _tile.IsSynced = false;
                }
                else
                {
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    _tile.IsSynced = false;
                }
            }
		}

		public override bool IsValid()
		{
			return (_tile != null) ? _tile.IsValid() : true;
		}

		/// <summary>
		/// Builds the tile without first activating the binding; the returned list has one entry.
		/// </summary>
		public override List<ITile> GetTiles()
        {
			BuildUI();

			List<ITile> tiles = new List<ITile>();
			tiles.Add(_tile);

			return tiles;
        }

		protected override void OnDispose()
		{
			if (_dataBinding != null)
				_dataBinding.Dispose();
		}


        private SpinMoleculeData _data;
		private ISpinTile _tile;
		private IntegerFeatureDataBinding _dataBinding;
	}
}
