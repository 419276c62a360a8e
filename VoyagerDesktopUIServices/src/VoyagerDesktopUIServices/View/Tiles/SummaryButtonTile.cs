/*
 * Shows a set of feature data bindings as one summary button inside a panel, and acts as the data
 * source its SummaryHelper reads to build the summary. The constructor stores the molecule data
 * and the feature-keyed bindings, then creates the helper with this object as its source.
 * BuildPresentation records the panel and calls BuildUI, which creates the view and routes clicks
 * to the action center. Unless the summary is suppressed, BuildUI then initializes the helper,
 * info button and automation name, and only then adds the control to the panel. Features passed to
 * RegisterFeatureAsBeingSummarized get a change subscription, so later value changes refresh the
 * summary line.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.TextResources;
using static CoreInterop.DimensionClr;
using static CoreInterop.FeatureIdentifierClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Translates a SummaryButtonTileData model into a SummaryButton visual presentation.
    ///
    /// Port from 3.8.2 class of the same name.
    /// </summary>
    class SummaryButtonTile : TileBase, Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.ISummaryButtonTile, ISummaryDataSource
    {
        /// <summary>
        /// Supplies the presentation type, the click action, the summary data and options, and the
        /// HideInsufficientValues flag read while building.
        /// </summary>
        protected SummaryButtonMoleculeData     _data;
        /// <summary>
        /// Keyed by feature; every value lookup, support check and info-button message comes from
        /// this map, so a feature missing here counts as unsupported.
        /// </summary>
        protected Dictionary<FeatureEnum, DataBindingBase> _dataBindings;
        /// <summary>
        /// Stays null until BuildUI creates the view for the SUMMARY presentation; the visibility
        /// handling below writes to it.
        /// </summary>
        protected UserControl                   _control;
        /// <summary>
        /// The button inside the view; it receives the click handler and the feature-summary
        /// content template.
        /// </summary>
        protected System.Windows.Controls.Button _button;


        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="data">The model contains all the data used for this visual presentation.</param>
        /// <param name="dataBindings">The collection of data object bindings we are representing in the summary line.
        ///                        Note that it is important that the bindings provided are only the ones we want to summarize in the summary line.
        ///                        There can actually be MORE in the mix if we are using FeatureGroupBindingBase, because that needs to have references
        ///                        to even the features that are hidden to the end user via config app for the validation logic to work.</param>
        /// <param name="viewModelServices">The view model services.</param>
        public SummaryButtonTile(SummaryButtonMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices) :
            base(viewModelServices)
        {
            // Both fields are assigned before CreateSummaryHelper runs, because that call reads
            // _data and hands this object to the helper as its data source.
            _data = data;
            _dataBindings = dataBindings;

            // This is a virtual call from the constructor, so an override runs before the derived
            // class's constructor body and can rely only on the fields set here.
            CreateSummaryHelper();
        }

        #region public methods / properties
        /// <summary>
        /// Created once in the constructor; summary initialization, info-button updates and
        /// value-change refreshes all go through it.
        /// </summary>
        public SummaryHelper     TheSummaryHelper { get; protected set; }
        #endregion public methods / properties



        #region package methods
        /// <summary>
        /// Port Note: DPUSummaryButtonTile2::buildUI()
        /// </summary>
        public virtual void BuildUI()
        {
            // Only the SUMMARY presentation builds a view; any other value trips the debug
            // assertion and creates no control.
            SummaryButtonMoleculeData.PresentationType presType = _data.Presentation;

            if (presType == SummaryButtonMoleculeData.PresentationType.SUMMARY)
            {
                VDSummaryButtonView tmpControl = new VDSummaryButtonView();
                _control = tmpControl;
                // The view binds to this tile, so its bindings read the tile's public properties,
                // such as TheSummaryHelper.
                tmpControl.DataContext = this;
                _button = tmpControl.SummaryButtonControl;
                // The click is wired even when the summary is later suppressed, because the
                // suppression check runs after the view is built.
                _button.Click += this.SummaryButton_Click;
            }
            else
            {
                ObrefenDebug.Assert(false, $"Unexpected presentation type: {_data.Presentation.ToString()}");
            }

            // When the summary is suppressed, the method returns before helper initialization and
            // never adds the control to the panel.
            if (IsSummaryNotNeeded())
            {
                return;
            }

            // Initialization must finish before the control is added, so the template, info button
            // and automation name are in place when it first appears.
            InitializeSummary();
            // _panel must already be set; BuildPresentation assigns it just before calling
            // BuildUI.
            _panel.Children.Add(_control);
        }

        private void SummaryButton_RightClick(object obj, MouseButtonEventArgs e)
        {
            // Marks the right-click as handled so it does not bubble to parent elements.
            e.Handled = true;
        }

        private void SummaryButton_Click(object obj, RoutedEventArgs e)
        {
            // The button performs no work itself; it passes the action configured in the molecule
            // data to the action center.
            _viewModelServices.GetActionCenter().TakeAction(_data.Action);
        }
        #endregion package methods

        #region protected methods

        /// <summary>
        /// Port Note: new
        /// </summary>
        /// <param name="panel"></param>
        public override void BuildPresentation(Panel panel)
        {
            // Stored before BuildUI because BuildUI adds the built control to this panel.
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Changes to the enabled state leave the button unchanged.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {

        }

        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed rather than Hidden, so a hidden tile takes no layout space in the panel.
            if (IsHidden)
            {
                _control.Visibility = Visibility.Collapsed;
            }
            else
            {
                _control.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Port Note: DPUSummaryButtonTile2::initializeSummary()
        /// </summary>
        protected virtual void CreateSummaryHelper()
        {
            // Passes this tile as the data source, so the helper's summary queries come back
            // through the ISummaryDataSource methods of this class.
            TheSummaryHelper = SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options, null, null);
        }
        #endregion protected methods

        #region ISummaryDataSource interface
        /// <summary>
        /// Do not do anything here.  The summary for SummaryButton never changes based upon restriction applications.
        ///
        /// Port Note: DPUSummaryButtonTile2::onSummaryRestrictionApplied
        /// </summary>
        /// <param name="stateId"></param>
        /// <param name="eState"></param>
        public void OnStateChanged(string stateId, StateEnum eState)
        {

        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::isFeatureSupported
        /// </summary>
        /// <param name="eFeature"></param>
        public bool IsFeatureSupported(FeatureEnum eFeature)
        {
            // GetBindingForFeature returns null for an unmapped feature, so support means only
            // that the feature has an entry in the bindings map.
            return (GetBindingForFeature(eFeature) != null);
        }

        public bool IsFeatureSupported(FeatureIdentifierClr feature)
        {
            // Reduces the identifier to its leaf feature enum, so identifiers sharing a leaf
            // resolve to the same binding.
            return IsFeatureSupported(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// Retrieves whether value of the given feature is specified by the user.
        ///
        /// Port Note: DPUSummaryButtonTile2::isFeatureSpecified
        /// </summary>
        /// <param name="eFeature"></param>
        public bool IsFeatureSpecified(FeatureEnum eFeature)
        {
            // The lookup expects a supported feature; callers should check IsFeatureSupported
            // first.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            // An option binding counts as specified whenever its value is anything other than
            // OPTION_NOT_SUPPORTED, while integer bindings decide for themselves through
            // IsSpecified.
            if (bindingBase is OptionFeatureDataBinding)
            {
                return (((bindingBase as OptionFeatureDataBinding).CurrentValue != ValueEnum.OPTION_NOT_SUPPORTED) ? true : false);
            }
            else if (bindingBase is IntegerFeatureDataBinding)
            {
                return (bindingBase as IntegerFeatureDataBinding).IsSpecified();
            }

            // Binding types with no case above trip the debug assertion and are reported as
            // specified.
            ObrefenDebug.Assert(false, "Unimplemented data type in SummaryWithMenuTile.IsFeatureSpecified()");
            return true;
        }

        public bool IsFeatureSpecified(FeatureIdentifierClr feature)
        {
            // Resolves to the leaf feature enum, then applies the same per-type rules.
            return IsFeatureSpecified(feature.GetLeafFeatureEnumClr());
        }

        public bool DoesFeatureHaveDefaultValue(FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getOptionValue
        /// </summary>
        /// <param name="eFeature"></param>
        /// <returns></returns>
        public ValueEnum GetOptionValue(FeatureEnum eFeature)
        {
            // Expects a supported feature that has an option binding; both expectations are
            // checked only by debug assertions.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            OptionFeatureDataBinding optionBinding = bindingBase as OptionFeatureDataBinding;
            ObrefenDebug.Assert(optionBinding != null, $"Attempting to get an OptionFeatureDataBinding for non-option-based feature {eFeature.ToString()}");

            // Returns the binding's raw CurrentValue, whereas GetEffectiveOptionValue asks the
            // binding for GetEffectiveCurrentValue.
            return optionBinding.CurrentValue;
        }

        public ValueEnum GetOptionValue(FeatureIdentifierClr feature)
        {
            return GetOptionValue(feature.GetLeafFeatureEnumClr());
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getEffectiveOptionValue
        /// </summary>
        /// <param name="eFeature"></param>
        public ValueEnum GetEffectiveOptionValue(FeatureEnum eFeature)
        {
            // Same lookup and checks as GetOptionValue; only the value read from the binding
            // differs.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            OptionFeatureDataBinding optionBinding = bindingBase as OptionFeatureDataBinding;
            ObrefenDebug.Assert(optionBinding != null, $"Attempting to get an OptionFeatureDataBinding for non-option-based feature {eFeature.ToString()}");

            // The binding itself computes the effective value; this tile adds no logic of its own.
            return optionBinding.GetEffectiveCurrentValue();
        }
        /// <summary>
        /// Port Note: DPUSummaryButtonTile2::getIntegerValue
        /// </summary>
        /// <param name="eFeature"></param>
        public Int32 GetIntegerValue(FeatureEnum eFeature)
        {
            // Expects an integer binding for the feature, checked by debug assertions, and returns
            // its CurrentValue.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            IntegerFeatureDataBinding integerBinding = bindingBase as IntegerFeatureDataBinding;
            ObrefenDebug.Assert(integerBinding != null, $"Attempting to get an IntegerFeatureDataBinding for non-integer-based feature {eFeature.ToString()}");
            return integerBinding.CurrentValue;
        }

        public Int32 GetIntegerValue(FeatureIdentifierClr feature)
        {
            return GetIntegerValue(feature.GetLeafFeatureEnumClr());
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getBooleanValue
        /// </summary>
        /// <param name="eFeature"></param>
        public bool GetBooleanValue(FeatureEnum eFeature)
        {
            // Expects a boolean binding for the feature, checked by debug assertions, and returns
            // its CurrentValue.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            BooleanFeatureDataBinding booleanBinding = bindingBase as BooleanFeatureDataBinding;
            ObrefenDebug.Assert(booleanBinding != null, $"Attempting to get an BooleanFeatureDataBinding for non-boolean-based feature {eFeature.ToString()}");
            return booleanBinding.CurrentValue;
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getStringValue
        /// </summary>
        /// <param name="feature"></param>
        public string GetStringValue(FeatureEnum feature)
        {
            // Expects a string binding for the feature, checked by debug assertions, and returns
            // its CurrentValue.
            DataBindingBase bindingBase = GetBindingForFeature(feature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {feature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            StringFeatureDataBinding stringBinding = bindingBase as StringFeatureDataBinding;
            ObrefenDebug.Assert(stringBinding != null, $"Attempting to get an StringFeatureDataBinding for non-string-based feature {feature.ToString()}");
            return stringBinding.CurrentValue;
        }

        public string GetStringValue(FeatureIdentifierClr feature)
        {
            return GetStringValue(feature.GetLeafFeatureEnumClr());
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getListOfStringsValue
        /// </summary>
        /// <param name="feature"></param>
        public IList<string> GetListOfStringsValue(FeatureIdentifierClr feature)
        {
            // The identifier is reduced to its leaf enum before the lookup, like the other
            // identifier-based getters.
            DataBindingBase bindingBase = GetBindingForFeature(feature.GetLeafFeatureEnumClr());
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {feature?.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            ListOfStringsFeatureDataBinding stringBinding = bindingBase as ListOfStringsFeatureDataBinding;
            ObrefenDebug.Assert(stringBinding != null, $"Attempting to get an ListOfStringsFeatureDataBinding for non-string-based feature {feature?.ToString()}");
            // Returns the binding's list, not a copy made here.
            return stringBinding.CurrentValue;
        }
        public uint GetNumberOfListOfValuesItems(FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::registerFeatureAsBeingSummarized
        /// </summary>
        /// <param name="type"></param>
        /// <param name="eFeature"></param>
        public virtual bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, FeatureEnum eFeature)
        {
            // Subscribes to the binding's change events so Feature_PropertyChanged can refresh the
            // summary line for this feature.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            // A feature with no binding gets no subscription, yet the method still reports
            // success.
            if (bindingBase != null)
            {
                // Each call adds another handler, so registering the same feature twice makes each
                // change notification run the handler twice.
                bindingBase.PropertyChanged += new PropertyChangedEventHandler(this.Feature_PropertyChanged);
            }

            return true;
        }
        /// <summary>
        ///
        /// Port Note: DPUSummaryButtonTile2::getDisplayStringFromDataSource
        /// </summary>
        /// <param name="feature"></param>
        public virtual string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            // Only option bindings produce a display string here; a missing or non-option binding
            // falls through to null.
            OptionFeatureDataBinding optionBinding = null;
            DataBindingBase bindingBase = GetBindingForFeature(feature.GetLeafFeatureEnumClr());
            if (bindingBase != null)
            {
                optionBinding = bindingBase as OptionFeatureDataBinding;
            }

            // For DFA_FINISHING the value is not displayed directly. BOOKLET_FINISHING_MAKER maps
            // to the signature booklet text, and any other value maps to the finisher-profile
            // text.
            if ((optionBinding != null) && (type == SummaryItemData.SummaryItemType.DFA_FINISHING))
            {
                ValueEnum currentValue = optionBinding.CurrentValue;
                if (currentValue == ValueEnum.BOOKLET_FINISHING_MAKER)
                {
                    return VoyagerDesktopUIServices.TextResources.TextResources.IDS_SIGNATURE_BOOKLET_MAKER;
                }
                return TextResources.TextResources.IDS_DFA_FINISHER_PROFILE;
            }
            else if (optionBinding != null)
            {
                ValueEnum currentValue = optionBinding.CurrentValue;
                // For every other summary item type, the option binding turns its current value
                // into the display text.
                return optionBinding.GetDisplayString(currentValue);
            }

            return null;
        }
        #endregion

        #region private methods

        /// <summary>
        ///
        /// Port Note: new, extracted from DPUSummaryButtonTile2::initializeSummary
        /// </summary>
        private void InitializeSummary()
        {
            // The helper is initialized before the template and automation steps below, because
            // SetAutomationNameProperty and UpdateAutomationValueProperty read its state.
            TheSummaryHelper.Initialize(true, false);

            // Port Note: DPUAndroidSummaryButtonTile2::initializeStyle
            _button.ContentTemplate = _control.FindResource("ButtonTemplate4FeatureSummary") as DataTemplate;

            // Runs after helper initialization, because it may push restriction text into the
            // helper's info button.
            InitializeInfoButton();
            SetAutomationNameProperty();
            UpdateAutomationValueProperty();
        }

        /// <summary>
        /// Port Note: DPUSummaryButtonTile2::initializeInfoButton
        /// </summary>
        protected virtual void InitializeInfoButton()
        {
            // Collects the constraint-based (CBR) and configuration restriction messages from
            // every binding into one newline-separated string.
            bool restrictionsApplied = false;
            bool configRestrictionsApplied = false;
            string informationString = "";

            // Example: a first binding has CBR message "A" and a second has configuration message
            // "B". The result is "A\nB", with both flags true.
            foreach (KeyValuePair<FeatureEnum, DataBindingBase> dataBinding in _dataBindings)
            {
                if (dataBinding.Value.GetCbrMessage().Length > 0)
                {
                    restrictionsApplied = true;
                    // A newline is added only between messages, so the text never starts with a
                    // blank line.
                    if (informationString.Length > 0)
                    {
                        informationString = informationString + "\n";
                    }
                    informationString = informationString + dataBinding.Value.GetCbrMessage();
                }

                if (dataBinding.Value.GetConfigRestrictionMessage().Length > 0)
                {
                    configRestrictionsApplied = true;
                    if (informationString.Length > 0)
                    {
                        informationString = informationString + "\n";
                    }
                    informationString = informationString + dataBinding.Value.GetConfigRestrictionMessage();
                }
            }

            // The helper's info button is updated only when at least one binding has a message;
            // with none, it is left as initialization set it.
            if (restrictionsApplied || configRestrictionsApplied)
            {
                TheSummaryHelper.UpdateInfoButton(restrictionsApplied, configRestrictionsApplied, informationString);
            }
        }

        /// <summary>
        ///
        /// Port Note: new
        /// </summary>
        protected void SetAutomationNameProperty()
        {
            // The automation name is set only when the helper has a header label; otherwise the
            // button keeps its default name.
            if (TheSummaryHelper.SummaryHeaderLabel != null)
            {
                // Assumes _control is the summary view built by BuildUI, the only kind of view
                // this class creates.
                VDSummaryButtonView tmp = _control as VDSummaryButtonView;
                tmp.SummaryButton.SetValue(AutomationProperties.NameProperty, TheSummaryHelper.SummaryHeaderLabel);
            }
        }

        /// <summary>
        ///
        /// Port Note: new, extracted several places in the original code.
        /// </summary>
        /// <param name="featureEnum"></param>
        protected virtual DataBindingBase GetBindingForFeature(FeatureEnum featureEnum)
        {
            // TryGetValue leaves the out value null for a missing key, so unmapped features return
            // null instead of throwing.
            DataBindingBase bindingBase = null;
            _dataBindings.TryGetValue(featureEnum, out bindingBase);
            return bindingBase;
        }

        /// <summary>
        /// Port Note: new
        ///            DPUSummaryButtonTile2::showTile
        /// </summary>
        /// <returns></returns>
        private bool IsSummaryNotNeeded()
        {
            // Suppression applies only when the molecule data asks to hide insufficient values;
            // otherwise the summary is always shown.
            if (_data.HideInsufficientValues)
            {
                ObrefenDebug.Assert(_dataBindings.Count == 1, "HideInsufficientValues flag only intended for summaries with a single option based feature.");
                OptionFeatureDataBinding optionBinding = null;
                // The loop keeps the last binding it sees; with the expected single entry, that is
                // the only binding.
                foreach (KeyValuePair<FeatureEnum, DataBindingBase> dataBinding in _dataBindings)
                {
                    optionBinding = dataBinding.Value as OptionFeatureDataBinding;
                }
                ObrefenDebug.Assert(optionBinding != null, "HideInsufficientValues flag only intended for summaries with a single option based feature.");
                // Fewer than two supported options means the user has nothing to choose. Example:
                // one supported option gives a count of 1, so the summary is suppressed.
                if (optionBinding.SupportedOptions.Count < 2)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///
        /// Port Note: new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Feature_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Option bindings get the full refresh and the derived-class hook, while other binding
            // types only refresh their summary line.
            OptionFeatureDataBinding optionDataBinding = sender as OptionFeatureDataBinding;
            if (optionDataBinding != null)
            {
                FeatureEnum theFeatureIdentifier = optionDataBinding.FeatureEnum;

                // For a CurrentValue change, the summary line, summary image and automation value
                // are refreshed, in that order.
                if (e.PropertyName == "CurrentValue")
                {
                    TheSummaryHelper.UpdateSummaryLineForFeature(theFeatureIdentifier);
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                    UpdateAutomationValueProperty();
                }

                // Every property change on an option binding reaches this hook, not only
                // CurrentValue, so derived tiles can react to other properties.
                OnFeaturePropertyChanged(theFeatureIdentifier, e.PropertyName);
            }
            else // Do a hard cast on the type rather than using the FeatureDataBinding.  For some reason, FeatureDataBinding isn't substituting in for derived classes like it should.
            {
                // For non-option bindings, only CurrentValue changes matter; the image and the
                // hook are left alone.
                if (e.PropertyName == "CurrentValue")
                {
                    if (sender is IntegerFeatureDataBinding)
                    {
                        IntegerFeatureDataBinding integerDataBinding = sender as IntegerFeatureDataBinding;
                        TheSummaryHelper.UpdateSummaryLineForFeature(integerDataBinding.FeatureEnum);
                    }
                    else if (sender is BooleanFeatureDataBinding)
                    {
                        BooleanFeatureDataBinding booleanDataBinding = sender as BooleanFeatureDataBinding;
                        TheSummaryHelper.UpdateSummaryLineForFeature(booleanDataBinding.FeatureEnum);
                    }
                    else if (sender is StringFeatureDataBinding)
                    {
                        StringFeatureDataBinding stringBinding = sender as StringFeatureDataBinding;
                        TheSummaryHelper.UpdateSummaryLineForFeature(stringBinding.FeatureEnum);
                    }
                    else if (sender is DimensionFeatureDataBinding)
                    {
                        DimensionFeatureDataBinding dimensionBinding = sender as DimensionFeatureDataBinding;
                        TheSummaryHelper.UpdateSummaryLineForFeature(dimensionBinding.FeatureEnum);
                    }
                    else if (sender is ListOfStringsFeatureDataBinding)
                    {
                        ListOfStringsFeatureDataBinding listOfStringsBinding = sender as ListOfStringsFeatureDataBinding;
                        TheSummaryHelper.UpdateSummaryLineForFeature(listOfStringsBinding.FeatureEnum);
                    }
                }           
            }
        }

        /// <summary>
        /// Empty extension point; derived tiles override it to react to option-binding property
        /// changes.
        /// </summary>
        protected virtual void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {

        }

        protected virtual void UpdateAutomationValueProperty()
        {
            // Asks the helper for the current automation value string after each option value
            // change and during initialization.
            string valueString = TheSummaryHelper.GetAutomationValueString();
        }

        public UtcTimeClr GetDateTimeValue(FeatureEnum eFeature)
        {
            throw new NotImplementedException();
        }

        public UtcTimeClr GetDateTimeValue(FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }

        public double GetDimensionValue(FeatureEnum eFeature, UnitsEnumClr units)
        {
            throw new NotImplementedException();
        }

        public string GetDimensionValueAsString(FeatureEnum eFeature, UnitsEnumClr units, uint decimalPlaces)
        {
            // Expects a dimension binding for the feature, checked by debug assertions.
            DataBindingBase bindingBase = GetBindingForFeature(eFeature);
            ObrefenDebug.Assert(bindingBase != null, $"Attempting to get value from unsupported feature {eFeature.ToString()}.\n" +
                                                    "Proper usage is to check if the feature is supported before attempting to get its value.\n" +
                                                    "See Dana if you have questions.");
            DimensionFeatureDataBinding dimensionBinding = bindingBase as DimensionFeatureDataBinding;
            ObrefenDebug.Assert(dimensionBinding != null, $"Attempting to get an DimensionFeatureDataBinding for non-string-based feature {eFeature.ToString()}");
            // The binding itself does the unit conversion and rounding to the requested number of
            // decimal places.
            return dimensionBinding.GetCurrentValueAsString(units, decimalPlaces);
        }
        #endregion private methods
    }
}
