/*
 * A molecule that ties one string feature to a passcode tile and exists only when that feature is
 * supported. It maps its state id onto the tile's enabled and hidden flags. The constructor picks
 * the feature context, adjusts the state id for it and creates the data binding. BuildUI creates
 * the tile and subscribes to state changes, Activate starts the binding and applies the current
 * state, and OnDispose releases the binding.
 */
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    public class PasscodeMolecule : MoleculeBase
    {
        private PasscodeMoleculeData _data;
        private IPasscodeTile _tile = null;
        private StringFeatureDataBinding _dataBinding;

        public PasscodeMolecule(PasscodeMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;

            // This stays null when the data is job-context-only or the tracker returns no non-job
            // context, and the binding is then made without a context.
            FeatureIdentifierClr jobContext = null;
            if (!_data.IsJobContextOnly)
            {
                jobContext = (uiServices as IVDUIServices).GetContextTracker().GetNonJobContext();
                if (jobContext != null && _data.StateId != null)
                {
                    // Each of these four leaf features appends its own suffix, so the state id
                    // used later differs per context; for example, a cover-front context turns id
                    // X into X-cover-front. Other leaf features leave the id unchanged, and the
                    // change is written into the data object's own StateId field.
                    switch (jobContext.GetLeafFeatureEnumClr())
                    {
                        case ObbeNo.DataModelIdsClr.FeatureEnum.FR_COVERS_FULL_FRONT:
                            _data.StateId += "-cover-front";
                            break;
                        case ObbeNo.DataModelIdsClr.FeatureEnum.FR_COVERS_FULL_BACK:
                            _data.StateId += "-cover-back";
                            break;
                        case ObbeNo.DataModelIdsClr.FeatureEnum.FR_INSERT_SHEET:
                            _data.StateId += "-insert-sheet";
                            break;
                        case ObbeNo.DataModelIdsClr.FeatureEnum.FR_PAGE_OVERRIDES:
                            _data.StateId += "-page-overrides";
                            break;
                    }
                }
            }

            _dataBinding = new StringFeatureDataBinding(data.Feature, jobContext, _uiServices);
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            if (_dataBinding.FeatureEnum == ObbeNo.DataModelIdsClr.FeatureEnum.FR_BWAFR_1)
            {
                // For this one feature there is an extra rule: if the ratio option at this path is
                // supported but offers neither the confidential nor the facsimile value, the
                // molecule reports NO even when its own feature is supported.
                OptionFeatureDataBinding bwafrControlRatioOneTwoData = new OptionFeatureDataBinding(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FR_BWAFR_CONTROL_1, ObbeNo.DataModelIdsClr.FeatureEnum.FR_BWAFR_CONTENT_2, ObbeNo.DataModelIdsClr.FeatureEnum.FR_BWAFR_RATIO), null, _uiServices);
                if (bwafrControlRatioOneTwoData != null && bwafrControlRatioOneTwoData.IsSupported() &&
                    !bwafrControlRatioOneTwoData.SupportedOptions.Contains(ObbeNo.DataModelIdsClr.ValueEnum.ENUM_BW_CONFIDENTIAL) &&
                    !bwafrControlRatioOneTwoData.SupportedOptions.Contains(ObbeNo.DataModelIdsClr.ValueEnum.ENUM_BW_FACSIMILE))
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

        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = presentationProvider.CreatePasscodeTile(_data, _dataBinding, _uiServices);
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        public override void Activate()
        {
            _dataBinding.Activate();
            // _tile must already exist here because OnStateChanged writes to it, so BuildUI has to
            // run before Activate whenever a state id is set.
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
        }

        public override void Deactivate()
        {
            _dataBinding.Deactivate();
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);
            // Both flags are written in every branch, so moving from DISABLED to HIDDEN also
            // re-enables the tile. DISABLED leaves the tile visible but disabled, and HIDDEN
            // leaves it enabled but hidden.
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
                _tile.IsEnabled = true;
                _tile.IsHidden = false;
            }
        }

        public override bool IsValid()
        {
            // Before the tile exists there is nothing to validate, so the molecule counts as
            // valid.
            return (_tile == null || _tile.GetIsValid());
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();
            return new List<ITile>() { (ITile)_tile };
        }

        protected override void OnDispose()
        {
            _dataBinding.Dispose();
        }
    }
}
