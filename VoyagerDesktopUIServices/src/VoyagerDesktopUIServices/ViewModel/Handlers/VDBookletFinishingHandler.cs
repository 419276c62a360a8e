/*
 * Keeps two app-level option features, a booklet finishing choice and an imposition choice, in
 * step with two core booklet features. IntegrateSourceData registers the app features with values
 * derived from the core ones, then subscribes to change events on all four. A core change maps the
 * core pair to a UI pair, and a UI change maps the UI pair back to core values, with
 * _syncInProgress stopping each direction from re-entering the other. Restrictions on core
 * finishing values are mirrored onto the matching _BOOK UI values.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;

using CoreInterop;
using ObbeNo;
using DataModelIdsClr = ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class VDBookletFinishingHandler : IUIHandler, IDisposable, IStateChangeListener
    {
        private IUIServices _uiServices = null;
        private IFeatureManagerProvider _featureManagerProvider = null;
        private FeatureIdentifierClr _bookletFeature = null;
        private FeatureIdentifierClr _bookletFinishingFeature = null;
        private FeatureIdentifierClr _bookletFinishingUiFeature = null;
        private FeatureIdentifierClr _impositionFeature = null;
        private IOptionFeatureManager _bookletFeatureManager = null;
        private IOptionFeatureManager _bookletFinishingFeatureManager = null;
        private IOptionFeatureManager _bookletFinishingUiFeatureManager = null;
        private IOptionFeatureManager _impositionFeatureManager = null;

        /// <summary>
        /// Re-entrancy guard shared by both sync directions. While one direction writes features,
        /// change events raised by those writes return early instead of mapping a half-updated pair
        /// back.
        /// </summary>
        private bool _syncInProgress = false;

        public VDBookletFinishingHandler(IUIServices uiServices) 
        {
            _uiServices = uiServices;
        }

        /// <summary>
        /// Fires for either core feature. The UI pair is recomputed from both core values together,
        /// so each change yields a full pair.
        /// </summary>
        private void Feature_CurrentValueChanged(object sender, EventArgs e)
        {
            SyncUiFeaturesToCoreFeatures();
        }

        private void BookletFinishingFeature_RestrictedStateChanged(object sender, EventArgs e)
        {
            UpdateBookletFinishingUiState();
        }

        /// <summary>
        /// Each core finishing value's restriction is copied onto its booklet-form UI value; for
        /// example, a restricted VAL_FOLD_RS makes VAL_FOLD_RS_BOOK restricted, and other core
        /// values are ignored. With no core manager the list stays empty and is still passed on.
        /// _bookletFinishingUiFeatureManager must already exist, which is why IntegrateSourceData
        /// calls this only after fetching it.
        /// </summary>
        private void UpdateBookletFinishingUiState()
        {
            using(var context = new ObrefenExecutionContext(ExecutionContextEnum.VDBookletFinishingHandler_UpdateBookletFinishingUiState))
            {
                var overrides = new List<OptionWithStateCS>();
                if (_bookletFinishingFeatureManager != null)
                {
                    var states = _bookletFinishingFeatureManager.GetOptionsWithState();
                    foreach (var state in states)
                    {
                        switch (state.Value)
                        {
                            case DataModelIdsClr.ValueEnum.VAL_STAPLE:
                                overrides.Add(new OptionWithStateCS(DataModelIdsClr.ValueEnum.VAL_STAPLE_BOOK, state.IsRestricted));
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_FOLD_RS:
                                overrides.Add(new OptionWithStateCS(DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK, state.IsRestricted));
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_SADDLE:
                                overrides.Add(new OptionWithStateCS(DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK, state.IsRestricted));
                                break;
                        }
                    }
                }

                _bookletFinishingUiFeatureManager.SetValueStateOverrides(overrides);
            }          
        }

        private void SyncUiFeaturesToCoreFeatures()
        {
            // Returns early when this is reached from events raised by the core writes in
            // UiFeature_CurrentValueChanged.
            if (_syncInProgress)
                return;

            _syncInProgress = true;
            using (var context = new ObrefenExecutionContext(ExecutionContextEnum.VDBookletFinishingHandler_SyncUiFeaturesToCoreFeatures))
            {
                var uiValues = GetUiFeatureValuesFromCoreFeatures();
                // Setting the UI finishing value first fires UiFeature_CurrentValueChanged while
                // the imposition value is still old. The flag makes it return, so that stale pair
                // is not written to the core features.
                _bookletFinishingUiFeatureManager.SetCurrentValue(uiValues.Item1);
                _impositionFeatureManager.SetCurrentValue(uiValues.Item2);
            }
            _syncInProgress = false;
        }

        private void UiFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_syncInProgress)
                return;

            _syncInProgress = true;
            // Both UI values are read before any write, so the mapping below sees one consistent
            // pair.
            DataModelIdsClr.ValueEnum uiBookletFinishingValue = _bookletFinishingUiFeatureManager.GetCurrentValue();
            DataModelIdsClr.ValueEnum impositionValue = _impositionFeatureManager.GetCurrentValue();
            using(var context = new ObrefenExecutionContext(ExecutionContextEnum.VDBookletFinishingHandler_UiFeature_CurrentValueChanged, "{0} for {1}", impositionValue.ToString(), uiBookletFinishingValue.ToString()))
            {
                // Inverse of GetUiFeatureValuesFromCoreFeatures. For example, VAL_STITCH_TRIM with
                // VAL_SADDLE_BOOK sets the booklet feature to VAL_SADDLE_CREEPSHIFT and finishing
                // to VAL_SADDLE, which maps back to the same UI pair. Pairs with no case, such as
                // VAL_STITCH_TRIM with VAL_STAPLE_BOOK, leave the core features unchanged.
                switch (impositionValue)
                {
                    // Each core write below raises Feature_CurrentValueChanged, and the flag makes
                    // that handler skip. Without it, the first write alone would be mapped back
                    // and overwrite the UI pair before the second write lands.
                    case DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT:
                        switch (uiBookletFinishingValue)
                        {
                            case DataModelIdsClr.ValueEnum.VAL_STAPLE:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_CREEPSHIFT);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_STAPLE);
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_STAPLE_BOOK:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT_SIMPLEX);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_STAPLE);
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT_SIMPLEX);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_FOLD_RS);
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT_SIMPLEX);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE);
                                break;
                        }
                        break;
                    case DataModelIdsClr.ValueEnum.VAL_STITCH_TRIM:
                        switch (uiBookletFinishingValue)
                        {
                            case DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_CREEPSHIFT);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_FOLD_RS);
                                break;
                            case DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK:
                                _bookletFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE_CREEPSHIFT);
                                _bookletFinishingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VAL_SADDLE);
                                break;
                        }
                        break;
                }
            }
            
            _syncInProgress = false;
        }

        /// <summary>
        /// Maps the core booklet and finishing values to a (UI finishing, imposition) pair. The
        /// defaults VAL_STAPLE and VAL_SADDLE_UNIT are kept when the booklet value is neither
        /// VAL_SADDLE_CREEPSHIFT nor VAL_SADDLE_UNIT_SIMPLEX, or when the finishing value has no
        /// case. Example: VAL_SADDLE_UNIT_SIMPLEX with VAL_FOLD_RS gives (VAL_FOLD_RS_BOOK,
        /// VAL_SADDLE_UNIT), while VAL_SADDLE_CREEPSHIFT with VAL_FOLD_RS gives (VAL_FOLD_RS_BOOK,
        /// VAL_STITCH_TRIM).
        /// </summary>
        private Tuple<DataModelIdsClr.ValueEnum, DataModelIdsClr.ValueEnum> GetUiFeatureValuesFromCoreFeatures()
        {
            DataModelIdsClr.ValueEnum bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_STAPLE;
            DataModelIdsClr.ValueEnum impositionValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT;

            DataModelIdsClr.ValueEnum feature222399Value = _bookletFeatureManager.GetCurrentValue();
            DataModelIdsClr.ValueEnum feature241790Value = _bookletFinishingFeatureManager.GetCurrentValue();
            switch (feature222399Value)
            {
                case DataModelIdsClr.ValueEnum.VAL_SADDLE_CREEPSHIFT:
                    switch(feature241790Value)
                    {
                        // This is the one mapped pair that yields plain VAL_STAPLE, which is also
                        // the default given for the UI feature. UiFeature_CurrentValueChanged maps
                        // it back to this same core pair under VAL_SADDLE_UNIT.
                        case DataModelIdsClr.ValueEnum.VAL_STAPLE:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_STAPLE;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT;
                            break;
                        case DataModelIdsClr.ValueEnum.VAL_FOLD_RS:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_STITCH_TRIM;
                            break;
                        case DataModelIdsClr.ValueEnum.VAL_SADDLE:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_STITCH_TRIM;
                            break;
                    }
                    break;
                case DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT_SIMPLEX:
                    switch (feature241790Value)
                    {
                        case DataModelIdsClr.ValueEnum.VAL_STAPLE:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_STAPLE_BOOK;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT;
                            break;
                        case DataModelIdsClr.ValueEnum.VAL_FOLD_RS:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT;
                            break;
                        case DataModelIdsClr.ValueEnum.VAL_SADDLE:
                            bookletFinishingValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK;
                            impositionValue = DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT;
                            break;
                    }
                    break;
            }
            return Tuple.Create(bookletFinishingValue, impositionValue);
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;

            // Setup feature 241790
            _bookletFinishingFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEAT_LRO5301_VALUES_EXT);
            // Without a supported finishing feature the handler integrates nothing and returns
            // false. _bookletFinishingFeature is already set by then, so Dispose still disposes
            // it.
            _bookletFinishingFeatureManager = featureManagerProvider.GetOptionFeatureManager(_bookletFinishingFeature);
            if (_bookletFinishingFeatureManager == null || !_bookletFinishingFeatureManager.IsSupported())
                return false;            

            // The UI choices are the booklet forms of the three core finishing values handled in
            // UpdateBookletFinishingUiState.
            var bookletFinishingUiPossibleValues = new List<DataModelIdsClr.ValueEnum>();
            bookletFinishingUiPossibleValues.Add(DataModelIdsClr.ValueEnum.VAL_STAPLE_BOOK);
            bookletFinishingUiPossibleValues.Add(DataModelIdsClr.ValueEnum.VAL_FOLD_RS_BOOK);
            bookletFinishingUiPossibleValues.Add(DataModelIdsClr.ValueEnum.VAL_SADDLE_BOOK);      
               
            var impositionPossibleValues = new List<DataModelIdsClr.ValueEnum>();
            impositionPossibleValues.Add(DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT);
            impositionPossibleValues.Add(DataModelIdsClr.ValueEnum.VAL_STITCH_TRIM);

            _bookletFeature = new FeatureIdentifierClr(
                        DataModelIdsClr.FeatureEnum.FEAT_BOOKLET_FINISHING
                    );
            _bookletFeatureManager = featureManagerProvider.GetOptionFeatureManager(_bookletFeature);

            // Initial UI values are derived from the core features before the UI features exist,
            // so they start in step with the core state.
            var uiValues = GetUiFeatureValuesFromCoreFeatures();

            _bookletFinishingUiFeature = new FeatureIdentifierClr(
                        DataModelIdsClr.FeatureEnum.FEAT_APP_FINISHING_OPTION_EXT
                    );

            // Registered with the full choice list, VAL_STAPLE as default and the derived current
            // value.
            sourceDataIntegrator.AddOptionFeatureAsSupported(
                _bookletFinishingUiFeature,
                bookletFinishingUiPossibleValues,
                DataModelIdsClr.ValueEnum.VAL_STAPLE,
                uiValues.Item1,
                false,
                true
            );

            _impositionFeature = new FeatureIdentifierClr(
                        DataModelIdsClr.FeatureEnum.FEAT_APP_IMPOSITION_EXT
                    );
            sourceDataIntegrator.AddOptionFeatureAsSupported(
                _impositionFeature,
                impositionPossibleValues,
                DataModelIdsClr.ValueEnum.VAL_SADDLE_UNIT,
                uiValues.Item2,
                false,
                true
            );

            // The UI managers can only be fetched after both features are registered above.
            _bookletFinishingUiFeatureManager = featureManagerProvider.GetOptionFeatureManager(_bookletFinishingUiFeature);
            _impositionFeatureManager = featureManagerProvider.GetOptionFeatureManager(_impositionFeature);

            // Subscriptions come after all registration, so no handler runs during it. Dispose
            // removes exactly these five.
            _bookletFinishingUiFeatureManager.CurrentValueChanged += UiFeature_CurrentValueChanged;
            _impositionFeatureManager.CurrentValueChanged += UiFeature_CurrentValueChanged;
            _bookletFinishingFeatureManager.CurrentValueChanged += Feature_CurrentValueChanged;
            _bookletFeatureManager.CurrentValueChanged += Feature_CurrentValueChanged;
            _bookletFinishingFeatureManager.RestrictedStateChanged += BookletFinishingFeature_RestrictedStateChanged;

            // The handlers only react to later changes, so restriction overrides and the UI pair
            // are brought up to date once here.
            UpdateBookletFinishingUiState();
            SyncUiFeaturesToCoreFeatures();
            return true;
        }

        /// <summary>
        /// Null checks let Dispose run after IntegrateSourceData returned early or was never
        /// called. Handlers are detached before the identifiers are disposed.
        /// </summary>
        public void Dispose()
        {
            if (_bookletFinishingUiFeatureManager != null)
            {
                _bookletFinishingUiFeatureManager.CurrentValueChanged -= UiFeature_CurrentValueChanged;
            }

            if (_impositionFeatureManager != null)
            {
                _impositionFeatureManager.CurrentValueChanged -= UiFeature_CurrentValueChanged;
            }

            if (_bookletFinishingFeatureManager != null)
            {
                _bookletFinishingFeatureManager.CurrentValueChanged -= Feature_CurrentValueChanged;
            }

            if (_bookletFeatureManager != null)
            {
                _bookletFeatureManager.CurrentValueChanged -= Feature_CurrentValueChanged;
            }

            if (_bookletFinishingFeatureManager != null)
            {
               _bookletFinishingFeatureManager.RestrictedStateChanged -= BookletFinishingFeature_RestrictedStateChanged;
            }


            if (_bookletFeature != null)
                _bookletFeature.Dispose();
            if (_bookletFinishingFeature != null)
                _bookletFinishingFeature.Dispose();
            if (_bookletFinishingUiFeature != null)
                _bookletFinishingUiFeature.Dispose();
            if (_impositionFeature != null)
                _impositionFeature.Dispose();
        }

        /// <summary>
        /// Any state id and state recompute the restriction overrides.
        /// </summary>
        public void OnStateChanged(string stateId, StateEnum eState)
        {
            UpdateBookletFinishingUiState();
        }
    }
}
