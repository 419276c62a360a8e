/*
 * Builds a read-only observer tile from a configured list of observed printer features, with one
 * data binding per feature that passes both the feature manager's support check and the binding's
 * own check. The constructor creates these bindings at once, keyed by each feature's Id.
 * NeedsToExist then uses the presentation type, current feature values and the UI language to
 * decide whether the molecule appears, and on some paths it clears and discards bindings. BuildUI
 * creates the tile once from the data and the binding dictionary, and registers a state listener.
 * OnStateChanged and the read-only branch of Activate write to _tile, so BuildUI (or GetTiles)
 * must run before Activate.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using FeatureEnum = ObbeNo.DataModelIdsClr.FeatureEnum;
using ValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// The Observer molecule is used to display simple read only information
    /// based on one or more feature values received from the printer.
    /// It can be used in conjunction with Container molecule or Task molecule.
    /// </summary>
    internal class ObserverMolecule : MoleculeBase
    {
        #region Attributes

        /// <summary>
        /// Configuration given at construction; CreateDataBindings may rewrite its StateId with the
        /// non-job context before any listener is registered.
        /// </summary>
        private ObserverMoleculeData _data;
        /// <summary>
        /// Stays null until BuildUI runs; IsValid falls back to the base result while it is null.
        /// </summary>
        private IMultiFeatureObserverTile _tile;
        /// <summary>
        /// Bindings keyed by ObservedFeatureData.Id. Dictionary.Add throws on a duplicate key, so
        /// two supported observed features sharing an Id would make construction fail.
        /// </summary>
        private Dictionary<string, DataBindingBase> _dataBindings = new Dictionary<string, DataBindingBase>();
        #endregion

        /// <summary>
        /// Constructor to build the molecule and its data bindings.
        /// </summary>
        /// <param name="data">the structure data</param>
        /// <param name="uiServices">the UI services interface</param>
        public ObserverMolecule(ObserverMoleculeData data, IUIServices uiServices) : base(uiServices)
        {
            // The data is stored before CreateDataBindings, which reads the features and may
            // change StateId.
            _data = data;
            // Bindings exist from construction onward, so NeedsToExist can count or clear them
            // before any tile is built.
            CreateDataBindings();
        }

        #region Public Methods

        /// <summary>
        /// Tells whether this molecule needs to exist.
        /// </summary>
        /// <returns>NeedsToExistEnum</returns>
        public override NeedsToExistEnum NeedsToExist()
        {
            // First, check the selected language and return NO if selected language is not supported
            if (_data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.COLOR_BY_WORDS)
            {
                // Language check for the color-by-words presentation; the value comes from a text
                // resource, not from a printer feature.
                string strSelectedLanguageValue = null;

                strSelectedLanguageValue = VoyagerDesktopUIServices.TextResources.TextResources.IDS_URL_LANGUAGE;

                // Both feature references are released by the using blocks on every return path.
                // The as-cast gives null when the reference is not an option feature, and a null
                // color-mode reference skips the color check below.
                using (OptionFeatureRefClr printingColorModeFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.PRINTING_COLOR_MODE))
                                                              as OptionFeatureRefClr)
                {
                    using (OptionFeatureRefClr colorByWordsFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.COLOR_BY_WORD))
                                                                         as OptionFeatureRefClr)
                    {
                        // If the loaded-language entry under the word-list state is unsupported,
                        // the molecule is dropped at once, without clearing any bindings.
                        if (!_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.COLOR_BY_WORD_WORD_LIST_STATE, FeatureEnum.COLOR_BY_WORD_WORD_LIST_LOADED_LANGUAGE)))
                        {
                            return NeedsToExistEnum.NO;
                        }

                        // The comparisons are exact and case-sensitive, so only these listed
                        // values pass. For example "german" continues, while "German" or "deutsch"
                        // clears the bindings and returns NO.
                        if (!strSelectedLanguageValue.Equals("english")
                               && !strSelectedLanguageValue.Equals("spanish")
                               && !strSelectedLanguageValue.Equals("french")
                               && !strSelectedLanguageValue.Equals("italian")
                               && !strSelectedLanguageValue.Equals("italiano")
                               && !strSelectedLanguageValue.Equals("german")
                               && !strSelectedLanguageValue.Equals("russian")
                               && !strSelectedLanguageValue.Equals("русский")
                               && !strSelectedLanguageValue.Equals("portuguese"))
                        {
                            ClearDataBindings();
                            return NeedsToExistEnum.NO;

                        }

                        // Check if selected option of Printing Color Mode is Color, otherwise return NO
                        if (printingColorModeFeature != null && printingColorModeFeature.GetCurrentOptionValue(ValueEnum.INVALID) != ValueEnum.COLOR)
                        {
                            // Any current color-mode value other than COLOR makes the molecule
                            // disappear and resets its bound values.
                            ClearDataBindings();
                            return NeedsToExistEnum.NO;
                        }

                        // Check if feature is supported (and Color mode is emabled) otherwise return NO
                        if (!colorByWordsFeature.IsSupported() || (colorByWordsFeature.IsSupported() && !colorByWordsFeature.GetSupportedOptionValues().Contains(ValueEnum.ENABLED)))
                        {
                            // Drops the molecule when COLOR_BY_WORD is unsupported, or when it is
                            // supported but ENABLED is not among its supported options.
                            ClearDataBindings();
                            return NeedsToExistEnum.NO;
                        }
                        // All color-by-words checks passed, so existence is left conditional; the
                        // later presentation checks are never reached from this block.
                        return NeedsToExistEnum.CONDITIONAL;
                    }
                }

            }

            // The color-by-words block always returns, so this check only runs for other
            // presentations.
            if (_data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.LDAP_PHONEBOOK_CONTAINER)
            {
                // The reference is disposed by the using block on both returns.
                using (OptionFeatureRefClr scannerHostFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.SCANNING_DEST1_LDAP_HOST))
                                                                         as OptionFeatureRefClr)
                {
                    // YES only when the LDAP host option currently holds HOST_PHONE_BOOK; a
                    // missing or non-option feature gives NO.
                    if (scannerHostFeature != null && scannerHostFeature.GetCurrentOptionValue(ValueEnum.INVALID) == ValueEnum.HOST_PHONE_BOOK)
                    {
                        return NeedsToExistEnum.YES;
                    }
                    else
                    {
                        return NeedsToExistEnum.NO;
                    }
                }

            }

            // Return the Conditional Status based on the Presentation type.
            if (_data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.LOADED_STOCKS)
            {
                // Loaded stocks need both a bidi utility and a non-null stock result; either one
                // missing removes the molecule.
                if ((_uiServices.GetBidiUtility() != null) && (_uiServices.GetBidiUtility().GetLoadedStocks() != null))
                {
                    return NeedsToExistEnum.CONDITIONAL;
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            else if (_data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.FEATURE_BASED_SEPARATOR)
            {
                // A feature-based separator appears only if at least one observed feature produced
                // a binding in CreateDataBindings.
                if (_dataBindings.Count > 0)
                {
                    return NeedsToExistEnum.CONDITIONAL;
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            // The below mentioned Presentation type should always render the UI
            else if (_data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.EARTH_SMART ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.ANNOTATION_SUMMERY ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.ANNOTATION_STORE_SUMMERY ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.ANNOTATION_STORE_SUMMERY_FOR_SAVE ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.ANNOTATION_DRAWING ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.ANNOTATION_CONTROL_BUTTONS ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.COLOR_PICKER_BUTTONS ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.COLOR_IMAGE ||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.COLOR_MONO_IMAGE_PREVIEW||
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.SAVED_SETTINGS_IMAGE_SELECTION || 
                _data.Presentation == Common.Data.ObserverMoleculeData.PresentationType.FAX_RECIPIENTS_SUMMARY)
            {
                // These presentations report YES whatever bindings exist, even none.
                return NeedsToExistEnum.YES;
            }
            else
            {
                // Every presentation type not named above falls back to CONDITIONAL.
                return NeedsToExistEnum.CONDITIONAL;
            }
        }


        /// <summary>
        /// Build our UI tile as a child of the provided tile.
        /// </summary>
        public override void BuildUI()
        {
            // The guard makes repeat calls harmless. GetTiles calls BuildUI each time, but the
            // tile is created and the state listener added only once.
            if (_tile == null)
            {
                // The tile receives the binding dictionary as it stands after construction and any
                // clearing done by NeedsToExist.
                _tile = _uiServices.GetPresentationProvider().CreateMultiFeatureObserverTile(
                    _data, _dataBindings, _uiServices);

                if (_data.StateId != null)
                {
                    // Registers with the StateId as adjusted for the non-job context in
                    // CreateDataBindings.
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// Activate all data bindings.
        /// </summary>
        public override void Activate()
        {
            // Each binding is activated. GetTiles also activates them, so a binding can receive
            // Activate more than once.
            foreach (KeyValuePair<string, DataBindingBase> entry in _dataBindings)
            {
                entry.Value.Activate();
            }

            // If there is a state associated with this molecule then we need to
            // get our current state.
            if (_data.StateId != null)
            {
                // Pushes the current state through OnStateChanged so the tile's flags are right
                // before any change arrives; this needs _tile to exist.
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
            else if (IsReadOnly())
            {
                // Without a state id, a read-only molecule is shown but disabled. Otherwise the
                // tile's flags are left as the tile set them.
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
        }

        /// <summary>
        /// Deactivate all data bindings.
        /// </summary>
        public override void Deactivate()
        {
            // The tile is null if BuildUI never ran, so only an existing tile is deactivated, and
            // always before the bindings.
            if (_tile != null)
            {
                _tile.Deactivate();
            }

            foreach (KeyValuePair<string, DataBindingBase> entry in _dataBindings)
            {
                entry.Value.Deactivate();
            }
        }

        /// <summary>
        /// Our state has changed. If we should be visible, then show
        /// otherwise hide.
        /// </summary>
        /// <param name="stateId">the id of our state</param>
        /// <param name="eState">the new state</param>
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            // The base handler runs first, then the state is mapped onto the tile: DISABLED gives
            // visible and disabled, HIDDEN gives hidden with enabled left true, and any other
            // state gives visible, with enabled set only when the molecule is not read-only.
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

        #endregion

        #region Private Methods

        /// <summary>
        /// Create all the configured data bindings.
        /// </summary>
        private void CreateDataBindings()
        {
            // jobContext stays null when IsJobContextOnly is set, so features are then identified
            // without a context prefix and bindings receive a null context.
            FeatureIdentifierClr jobContext = null;
            if (!_data.IsJobContextOnly)
            {
                // With a non-job context and a state id, StateId is rewritten from the context's
                // leaf feature and index, so the listener added in BuildUI uses the
                // context-specific id.
                jobContext = _uiServices.GetContextTracker().GetNonJobContext();
                if (jobContext != null && _data.StateId != null)
                {
                    _data.StateId = AdjustStateIdWithContext(
                        jobContext.GetLeafFeatureEnumClr(),
                        _data.StateId,
                        _uiServices.GetContextTracker().GetNonJobContextIndex());
                }
            }

            FeatureIdentifierClr fullFeatureId = null;
            // fullFeatureId is used only for the support and syntax queries. Each binding is
            // instead given the bare feature together with jobContext.
            foreach (ObservedFeatureData data in _data.Features)
            {
                if (jobContext != null)
                {
                    fullFeatureId = new FeatureIdentifierClr(
                       jobContext,
                       data.Feature
                       );
                }
                else
                {
                    fullFeatureId = new FeatureIdentifierClr(data.Feature);
                }

                // These four Ids always get a string binding whatever the feature's syntax,
                // "color-by-words" gets a list-of-strings binding, and all other Ids are handled
                // by syntax.
                if (data.Id.Equals("product-mimic") ||
                    data.Id.Equals("tray-overlay") ||
                    data.Id.Equals("output-overlay") ||
                    data.Id.Equals("product-mimic-overlay"))
                {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                    {
                        // The binding is built only after the feature manager reports support, and
                        // is kept only if its own IsSupported also holds. Otherwise it is disposed
                        // here, because it never enters the dictionary and OnDispose would not
                        // reach it.
                        StringFeatureDataBinding dataBinding = new StringFeatureDataBinding(
                        data.Feature, jobContext, _uiServices);
                    if (dataBinding.IsSupported())
                    {
                        _dataBindings.Add(data.Id, dataBinding);
                    }
                    else
                    {
                        if (dataBinding != null)
                        {
                            dataBinding.Dispose();
                        }
                    }
                }
            }
                else if (data.Id.Equals("color-by-words"))
                {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                    {
                        // Same two-stage support check as the string case, with a binding that
                        // holds a list of strings.
                        ListOfStringsFeatureDataBinding dataBinding = new ListOfStringsFeatureDataBinding(
                            data.Feature, jobContext, _uiServices);
                        if (dataBinding.IsSupported())
                        {
                            _dataBindings.Add(data.Id, dataBinding);
                        }
                        else
                        {
                            if (dataBinding != null)
                            {
                                dataBinding.Dispose();
                            }
                        }
                }
            }
            else
            {
                // The syntax is looked up on a fresh identifier built from fullFeatureId. A syntax
                // not matched below creates no binding, and the feature is skipped without notice.
                FeatureSyntax featureSyntax = _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(new FeatureIdentifierClr(fullFeatureId));

                // Check the Feature syntax and decide which data binding should be instantiated.
                if (featureSyntax == FeatureSyntax.OPTION)
                {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                {
                    // Option-syntax features get an option binding, and this is the only kind that
                    // ClearDataBindings' default branch can reset.
                    OptionFeatureDataBinding dataBinding = new OptionFeatureDataBinding( data.Feature, jobContext, _uiServices);

                    if (dataBinding.IsSupported())
                    {
                        _dataBindings.Add(data.Id, dataBinding);
                    }
                    else
                    {
                            dataBinding.Dispose();
                    }
                }
                }
                else if (featureSyntax == FeatureSyntax.BOOLEAN)
                {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                    {
                        // Boolean features follow the same two-stage support check.
                        BooleanFeatureDataBinding dataBinding = new BooleanFeatureDataBinding(data.Feature, jobContext, _uiServices);
                        if (dataBinding.IsSupported())
                        {
                            _dataBindings.Add(data.Id, dataBinding);
                        }
                        else
                        {
                            dataBinding.Dispose();
                        }
                    }
                    }
                else if (featureSyntax == FeatureSyntax.INTEGER)
                    {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                        {
                        // Integer features follow the same two-stage support check.
                        IntegerFeatureDataBinding dataBinding = new IntegerFeatureDataBinding(data.Feature, jobContext, _uiServices);
                        if (dataBinding.IsSupported())
                            {
                            _dataBindings.Add(data.Id, dataBinding);
                            }
                        else
                            {
                            dataBinding.Dispose();
                            }
                        }
                    }
                else if (featureSyntax == FeatureSyntax.STRING ||
                        featureSyntax == FeatureSyntax.BYTES)
                {
                    // Perform supports check
                    if (_uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                    {
                        // STRING and BYTES syntaxes share the string binding.
                        StringFeatureDataBinding dataBinding = new StringFeatureDataBinding(data.Feature, jobContext, _uiServices);
                        if (dataBinding.IsSupported())
                        {
                            _dataBindings.Add(data.Id, dataBinding);
                        }
                        else
                        {
                            dataBinding.Dispose();
                        }
                    }
                }
                else if (featureSyntax == FeatureSyntax.DIMENSION && _uiServices.GetFeatureManagerProvider().IsSupported(fullFeatureId))
                {
                    // For DIMENSION the feature-manager support check sits in the branch
                    // condition, so an unsupported dimension feature falls through and gets no
                    // binding.
                    DimensionFeatureDataBinding dataBinding = new DimensionFeatureDataBinding(data.Feature, jobContext, _uiServices);
                    if (dataBinding.IsSupported())
                    {
                        _dataBindings.Add(data.Id, dataBinding);
                    }
                    else
                    {
                        dataBinding.Dispose();
                    }
                } 
            }
           }
        }


        /// <summary>
        /// Clear the current values of all the bound features.
        /// </summary>
        private void ClearDataBindings()
        {
            // The loop walks _data.Features, not _dataBindings, and this is what allows Remove
            // inside it. Removing from a Dictionary while enumerating that same Dictionary throws
            // InvalidOperationException.
            foreach (ObservedFeatureData data in _data.Features)
            {
                if (data.Id.Equals("product-mimic") ||
                    data.Id.Equals("tray-overlay") ||
                    data.Id.Equals("output-overlay") ||
                    data.Id.Equals("product-mimic-overlay"))
                {
                    DataBindingBase dataBinding;
                    if (_dataBindings.TryGetValue(data.Id, out dataBinding))
                    {
                        StringFeatureDataBinding dataOptionBinding = dataBinding as StringFeatureDataBinding;
                        if (dataOptionBinding.IsSupported())
                        {
                            // The empty value is written while the binding is still live; the
                            // binding is then dropped from the dictionary and disposed, so
                            // OnDispose never sees it again.
                            dataOptionBinding.SetCurrentValue("");
                            _dataBindings.Remove(data.Id);
                            dataOptionBinding.Dispose();
                        }
                    }
                }
                else if (data.Id.Equals("color-by-words"))
                {
                    DataBindingBase dataBinding;
                    if (_dataBindings.TryGetValue(data.Id, out dataBinding))
                    {
                        ListOfStringsFeatureDataBinding dataOptionBinding = dataBinding as ListOfStringsFeatureDataBinding;
                        if (dataOptionBinding.IsSupported())
                        {
                            // A color-by-words binding is reset with an empty list, then removed
                            // and disposed in the same order.
                            dataOptionBinding.SetCurrentValue(new List<string>());
                            _dataBindings.Remove(data.Id);
                            dataOptionBinding.Dispose();
                        }
                    }
                }
                else
                {
                    DataBindingBase dataBinding;
                    if (_dataBindings.TryGetValue(data.Id, out dataBinding))
                    {
                        // In this branch only option bindings are reset, to INVALID. Boolean,
                        // integer, string or dimension bindings under other Ids give null from the
                        // cast and stay in the dictionary.
                        OptionFeatureDataBinding dataOptionBinding = dataBinding as OptionFeatureDataBinding;
                        if (dataOptionBinding != null && dataOptionBinding.IsSupported())
                        {
                            dataOptionBinding.SetCurrentValue(ValueEnum.INVALID);
                            _dataBindings.Remove(data.Id);
                            dataOptionBinding.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether this molecule through its decendents have valid values.
        /// </summary>
        /// <returns>true if valid, false otherwise</returns>
        public override bool IsValid()
        {
            // Once the tile exists, validity comes entirely from the tile.
            if (_tile != null)
            {
                return _tile.IsValid();
            }
            return base.IsValid();
        }

        /// <summary>
        /// Return our created tiles.
        /// </summary>
        public override List<ITile> GetTiles()
        {
            // Bindings are activated before the tile is built or reused, so the tile sees active
            // bindings.
            foreach (KeyValuePair<string, DataBindingBase> entry in _dataBindings)
            {
                entry.Value.Activate();
            }

            BuildUI();

            // A new single-element list is returned on each call, but it always holds the same
            // tile instance after the first BuildUI.
            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);
            return tiles;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Implementation of abstract base class DataBindingHolder method.
        /// Dispose all of the data bindings held by this observer.
        /// </summary>
        protected override void OnDispose()
        {
            // Disposes only the bindings still held. Those removed by ClearDataBindings were
            // already disposed there, and the dictionary itself and the tile are left as they are.
            foreach (KeyValuePair<string, DataBindingBase> entry in _dataBindings)
            {
                entry.Value.Dispose();
            }
        }
        #endregion
    }
}
