/*
 * Shows color-by-words settings as summary lines on a tile with a drop-down menu, and keeps the
 * line text, line visibility, button template and menu labels in step with the underlying feature
 * bindings. InitializeOptionMenuHelper creates one ColorByWordsOptionSubMenuHelper per option
 * feature, stores it in _optionSubMenuHelpers under its leaf feature enum, and subscribes
 * Feature_PropertyChanged to it. A change notification goes through Feature_PropertyChanged to
 * OnFeaturePropertyChanged. On a CurrentValue change that method regenerates both summary lines,
 * switches visibility between the ADJACENT_PIXELS and NEUTRAL_LEVEL_ADJUSTMENTS lines, re-applies
 * the button template, and rewrites the NEUTRAL_LEVEL_ADJUSTMENTS option labels and images from
 * the current ADJACENT_PIXELS selection. A menu click is sent, inside a transaction, to the helper
 * whose FeatureName matches the clicked option, and the menu is rebuilt afterwards.
 */
namespace VoyagerDesktopUIServices.View.Tiles
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using VoyagerDesktopUIServices.View.Templates;
    using VoyagerDesktopUIServices.TextResources;
    using VoyagerDesktopUIServices.ViewModel.Data;
    using DataModelIdsClr = ObbeNo.DataModelIdsClr;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Molecules;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.View;
    using VoyagerDesktopUIServices.ViewModel.Interfaces;
    using CoreInterop;

    /// <summary>
    /// Summary tile for the color-by-words features ADJACENT_PIXELS, NEUTRAL_LEVEL_ADJUSTMENTS,
    /// WHAT_TO_CHANGE and EXCEPT_PIXELS, built on SummaryWithMenuTile.
    /// </summary>
    internal class ColorByWordsSummaryTile : SummaryWithMenuTile
    {
        /// <summary>
        /// Same object as TheSummaryHelper, kept under its concrete type; set by
        /// CreateSummaryHelper.
        /// </summary>
        private ColorByWordsSummaryHelper _colorByWordsSummaryHelper = null;

        public ColorByWordsSummaryTile(SummaryWithMenuMoleculeData data, Dictionary<DataModelIdsClr.FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        protected override void CreateSummaryHelper()
        {
            // The cast throws InvalidCastException if the factory returns a helper of another type
            // for this summary data.
            _colorByWordsSummaryHelper =
                (ColorByWordsSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options);
            TheSummaryHelper = _colorByWordsSummaryHelper;
        }

        public override void BuildUI()
        {
            // Base UI building comes first; the two calls below then work on the tile and summary
            // helper it has set up.
            base.BuildUI();
            // Replays a CurrentValue change for ADJACENT_PIXELS so that line text, line visibility
            // and modifier option labels are computed once from the current values before any real
            // change arrives.
            OnFeaturePropertyChanged(DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS,"CurrentValue");
            RebuildMenu();
        }

        /// <summary>
        /// Returns true only when a binding exists for the item's leaf feature and the item is an
        /// OptionsMenuItemData; only then is a helper stored and subscribed. optionBinding can come
        /// back null when the stored binding is not an OptionFeatureDataBinding, because it is
        /// obtained with an as-cast.
        /// </summary>
        protected override bool InitializeOptionMenuHelper(MenuItemData menuItemData, out OptionFeatureDataBinding optionBinding,
            out OptionsMenuItemData optionsMenuItemData,
            out OptionSubMenuHelper helper, bool updateDisplayStrings)
        {
            DataBindingBase _binding;
            DataModelIdsClr.FeatureEnum fEnum = menuItemData.Feature.GetLeafFeatureEnumClr();
            if (!_dataBindings.TryGetValue(fEnum, out _binding))
            {
                optionBinding = null;
                optionsMenuItemData = null;
                helper = null;
                return false;
            }

            // When menuItemData is not an OptionsMenuItemData, helper stays null and nothing is
            // registered.
            helper = null;
            optionBinding = _binding as OptionFeatureDataBinding;

            optionsMenuItemData = menuItemData as OptionsMenuItemData;
            if (null != optionsMenuItemData)
            {
                DataBindingBase _modifierBinding;
                // When a NEUTRAL_LEVEL_ADJUSTMENTS binding exists, every option helper receives it
                // as its modifier binding, including the helper for NEUTRAL_LEVEL_ADJUSTMENTS
                // itself.
                if (_dataBindings.TryGetValue(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS, out _modifierBinding))
                {
                    helper = new ColorByWordsOptionSubMenuHelper(optionBinding, _modifierBinding as OptionFeatureDataBinding, optionsMenuItemData.Options,
                    optionsMenuItemData.AllowDynamicValues, optionsMenuItemData.Label, optionsMenuItemData.Action, _viewModelServices, optionsMenuItemData.StateId, updateDisplayStrings);
                }
                else 
                {
                    helper = new ColorByWordsOptionSubMenuHelper(optionBinding, optionsMenuItemData.Options,
                    optionsMenuItemData.AllowDynamicValues, optionsMenuItemData.Label, optionsMenuItemData.Action, _viewModelServices, optionsMenuItemData.StateId, updateDisplayStrings);
                }
            }

            if (helper == null)
            {
                return false;
            }

            // Keyed by leaf feature enum, the same key Feature_PropertyChanged,
            // UpdateModifierOptions and GenerateDisplayStringForSummary use to look the helper up.
            _optionSubMenuHelpers.Add(menuItemData.Feature.GetLeafFeatureEnumClr(), helper);
            // From here on the helper's change notifications reach Feature_PropertyChanged, which
            // expects an OptionFeatureDataBinding as sender.
            helper.RegisterPropertyChangedEventHandler(Feature_PropertyChanged);
            return true;
        }

        /// <summary>
        /// Notifications whose sender is not an OptionFeatureDataBinding are ignored. With a
        /// helper: CurrentValue updates the summary line from the helper and clears the menu-open
        /// flag, ValueStates rebuilds the menu, and Capabilities goes to the helper. Without a
        /// helper, only CurrentValue is handled, through the summary helper.
        /// </summary>
        protected override void Feature_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OptionFeatureDataBinding binding = sender as OptionFeatureDataBinding;
            if (binding != null)
            {
                DataModelIdsClr.FeatureEnum fEnum = binding.FeatureEnum;
                OptionSubMenuHelper helper;
                if (GetOptionSubMenuHelperForFeature(fEnum, out helper))
                {
                    if (e.PropertyName == "CurrentValue")
                    {
                        SummaryLineItem sl = TheSummaryHelper.GetSummaryLineByFeatureEnum(fEnum);
                        if (sl != null)
                        {
                            sl.DisplayString = helper.ProcessCurrentValueChange();
                        }
                        else
                        {
                            // The helper still processes the change when the feature has no
                            // summary line, so its own state stays current.
                            helper.ProcessCurrentValueChange();
                        }
                        _bMenuOpen = false;
                    }
                    else if (e.PropertyName == "ValueStates")
                    {
                        RebuildMenu();
                    }
                    else if (e.PropertyName == "Capabilities")
                    {
                        helper.ProcessCapabilitiesChange();
                    }
                }
                else
                {
                    if (e.PropertyName == "CurrentValue")
                    {
                        TheSummaryHelper.UpdateSummaryLineForFeature(fEnum);
                    }
                }

                // Called for every property name, but OnFeaturePropertyChanged acts only on
                // CurrentValue.
                OnFeaturePropertyChanged(fEnum,e.PropertyName);
            }
        }

        protected override void OnFeaturePropertyChanged(DataModelIdsClr.FeatureEnum eFeature, string property)
        {
            // The diagnostic context covers the whole update; a null property name is formatted as
            // an empty string.
            using (var context = new ObrefenExecutionContext(
                                    ExecutionContextEnum.VDSUI_COLORBYWORDSSUMMARYTILE_FEATUREPROPERTY_DIAG,
                                    "{0} for {1}",
                                    property ?? "",
                                    FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature),
                                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                if (property == "CurrentValue")
                {
                    // Both lines are recomputed whatever feature changed, because the
                    // NEUTRAL_LEVEL_ADJUSTMENTS text depends on the ADJACENT_PIXELS selection.
                    this.UpdateSummaryLineItemText(TheSummaryHelper.Line1);
                    this.UpdateSummaryLineItemText(TheSummaryHelper.Line2);
                    
                    // For a change to either feature, the visibility set below overrides what
                    // UpdateSummaryLineItemText just set.
                    if(eFeature == DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS || eFeature == DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS)
                    {
                        // The binding fetched is NEUTRAL_LEVEL_ADJUSTMENTS. Any value other than
                        // NONE shows that line and hides the ADJACENT_PIXELS line; NONE does the
                        // reverse.
                        DataBindingBase adjacentPixels = GetBindingForFeature(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS);
                        if (adjacentPixels != null)
                        {
                            OptionFeatureDataBinding binding = adjacentPixels as OptionFeatureDataBinding;
                            DataModelIdsClr.ValueEnum value = binding.CurrentValue;
                            bool Isadjacentpixelsset = (value == DataModelIdsClr.ValueEnum.NONE) ? false : true;
                            TheSummaryHelper.SetSummaryLineVisibility(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS, Isadjacentpixelsset);
                            TheSummaryHelper.SetSummaryLineVisibility(DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS, !Isadjacentpixelsset);
                        }
                        else
                        {
                            // Without that binding, only the NEUTRAL_LEVEL_ADJUSTMENTS line is
                            // hidden, and ADJACENT_PIXELS keeps the visibility from its text
                            // update.
                            TheSummaryHelper.SetSummaryLineVisibility(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS, false);
                        }

                    }
                    
                    // Clearing and restoring ContentTemplate makes WPF re-apply it and regenerate
                    // the button content with the new text. The template kept is whichever
                    // SetDataTemplate installed last during the line updates.
                    var template = this._button.ContentTemplate;
                    _button.ContentTemplate = null;
                    _button.ContentTemplate = template;

                    if (eFeature == DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS || eFeature == DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS)
                    {
                        // Modifier option labels and images are rewritten only when one of the two
                        // linked features changed.
                        UpdateModifierOptions();
                    }
                    // Runs after the text, visibility and template updates above.
                    this.UpdateAutomationValueProperty();
                }
                
            }
        }

        /// <summary>
        /// The index is not used. The bold template is chosen when the presentation type is
        /// COLOR_BY_WORDS_SUMMARY, otherwise the regular one.
        /// </summary>
        protected override DataTemplate GetDataTemplate(int index)
        {
            return GetTemplate(_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.COLOR_BY_WORDS_SUMMARY);
        }

        /// <summary>
        /// A null display string hides the line and any other string shows it. A null item passes
        /// null to SetSummaryLineVisibility.
        /// </summary>
        protected void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            if (summaryLineItem != null)
            {
                summaryLineItem.DisplayString = GenerateDisplayStringForSummary(summaryLineItem);
                if (summaryLineItem.DisplayString == null)
                {
                    TheSummaryHelper.SetSummaryLineVisibility(summaryLineItem, false);
                }
                else
                {
                    TheSummaryHelper.SetSummaryLineVisibility(summaryLineItem, true);
                }
            }
            else
            {
                TheSummaryHelper.SetSummaryLineVisibility(summaryLineItem, false);
            }
        }

        /// <summary>
        /// The option is read from the clicked item's Header, falling back to its DataContext. Only
        /// the first helper with a matching FeatureName handles it: its group action runs first
        /// with this tile's action context, then the selection.
        /// </summary>
        protected override void menuItem_Click(object sender, RoutedEventArgs e)
        {
            string headerText = ((System.Windows.Controls.MenuItem)(sender)).Header.ToString();
            MenuItem menuItem = e.OriginalSource as MenuItem;
            OptionItem option = menuItem.Header as OptionItem;
            if (option == null)
            {
                option = menuItem.DataContext as OptionItem;
            }
            bool isClickProcessed = false;
            if (option != null)
            {
                using (var transactionRef = _viewModelServices.GetOpenTransactionRefClr())
                {
                    foreach (var helper in _optionSubMenuHelpers)
                    {
                        // Find suitable helper
                        if (helper.Value.FeatureName == option.Data.FeatureName)
                        {
                            // perform pre-processing if any
                            if (helper.Value.OptionGroupAction != null)
                            {
                                helper.Value.OptionGroupAction.Context = _data.ActionContext;
                                HandleOptionAction(helper.Value.OptionGroupAction);
                            }
                            // process the menu item click
                            helper.Value.ProcessMenuItemSelection(option);
                            isClickProcessed = true;
                            break;
                        }
                    }
                    // The transaction is closed with true after the loop, whether or not a helper
                    // matched.
                    transactionRef.Close(true);
                }
                // Reports a debug assertion when no helper matched the option's feature name.
                ObrefenDebug.Assert(isClickProcessed, "Unhandled menu item with FeatureName " + option.Data.FeatureName);
            }
            // The menu is rebuilt even when no option could be resolved from the click.
            RebuildMenu();
        }

        /// <summary>
        /// Rebuilds label and image for each NEUTRAL_LEVEL_ADJUSTMENTS option from the
        /// ADJACENT_PIXELS selection. Example: selection base string IDS_CBW_SKY_BLUE_COLORS_MENU
        /// gives colorBase SKY_BLUE; option base string IDS_CBW_NLMOD_EXCEPT_CAP gives
        /// modifierString EXCEPT; the key becomes IDS_CBW_ALL_EXCEPT_SKY_BLUE_COLORS_MENU and the
        /// image Image_ColorByWords_16_Color_AllSkyBlue_EXCEPT.png.
        /// </summary>
        private void UpdateModifierOptions()
        {
            // Update the neutral level adjustments based on value selected in adjacent pixels
            OptionSubMenuHelper modifierhelper;
            // Without a NEUTRAL_LEVEL_ADJUSTMENTS helper no option is touched, but the menu is
            // still rebuilt at the end.
            _optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS, out modifierhelper);
            if (modifierhelper != null)
            {
                foreach (var option in modifierhelper.SupportedOptions)
                {
                    OptionItem optionItem = option as OptionItem;
                    if (optionItem != null)
                    {
                        OptionSubMenuHelper adjacentPixelsHelper;
                        _optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS, out adjacentPixelsHelper);
                        if (adjacentPixelsHelper.GetCurrentlySelectedOption() != null)
                        {
                            // Stripping the prefix and suffix from the selection's base string
                            // leaves only the color segment, which picks the key pattern below.
                            string colorBase = adjacentPixelsHelper.GetCurrentlySelectedOption().Data.DisplayData.BaseString.Replace("IDS_CBW_", "").Replace("_COLORS_MENU", "").Trim();
                            string modifierString = optionItem.Data.DisplayData.BaseString.Replace("IDS_CBW_NLMOD_", "").Replace("_CAP", "").Trim();

                            // The display string is refreshed first; the resource lookup below
                            // then overwrites it.
                            this._viewModelServices.GetStringRequestManager().UpdateDisplayString(optionItem.Data.DisplayData);
                            string textResource;
                            switch (colorBase)
                            {
                                case "ALL":
                                    textResource = "IDS_CBW_" + colorBase + "_" + modifierString + "_COLORS";
                                    textResource = textResource.ToUpperInvariant();
                                    break;
                                case "SKIN_TONE":
                                case "SKY_BLUE":
                                case "FOLIAGE_GREEN":
                                    textResource = "IDS_CBW_" + "ALL_" + modifierString + "_" + colorBase + "_COLORS_MENU";
                                    textResource = textResource.ToUpperInvariant();
                                    break;
                                default:
                                    // Any other color uses the pattern
                                    // IDS_CBW_{color}_COLORS_{modifier}_MENU; for example, color C
                                    // and modifier M give IDS_CBW_C_COLORS_M_MENU.
                                    textResource = "IDS_CBW_" + colorBase + "_COLORS_" + modifierString + "_MENU";
                                    textResource = textResource.ToUpperInvariant();
                                    break;
                            }

                            // ResourceManager.GetString returns null when no resource has that
                            // key.
                            string value = TextResources.ResourceManager.GetString(textResource);

                            optionItem.Data.DisplayData.SetDisplayString(value);
                            // For color ALL with modifier EXCEPT, the display string is replaced
                            // with the literal text Null.
                            if (colorBase.Equals("ALL") && modifierString.Equals("EXCEPT"))
                            {
                                optionItem.Data.DisplayData.SetDisplayString("Null");
                            }

                            // These four colors are renamed for the image file name; any other
                            // color segment is used unchanged.
                            if (colorBase == "ALL")
                            {
                                colorBase = "AllColors";
                            }
                            if (colorBase == "FOLIAGE_GREEN")
                            {
                                colorBase = "AllFoliageGreen";
                            }
                            if (colorBase == "SKIN_TONE")
                            {
                                colorBase = "AllSkinTone";
                            }
                            if (colorBase == "SKY_BLUE")
                            {
                                colorBase = "AllSkyBlue";
                            }
                            optionItem.Data.Image.Source = @"Image_ColorByWords_16_Color_" + colorBase + "_" + modifierString + ".png";
                        }
                        else
                        {
                            // With no ADJACENT_PIXELS selection, only the display string is
                            // refreshed and the image is left unchanged.
                            this._viewModelServices.GetStringRequestManager().UpdateDisplayString(optionItem.Data.DisplayData);
                        }
                    }
                }
            }
            // The menu is rebuilt so it shows the new labels and images.
            RebuildMenu();
        }

        /// <summary>
        /// Returns the text for one summary line and, as a side effect, sets the button template:
        /// regular when an option is selected, bold when a prompt is shown instead. Lines are
        /// processed Line1 then Line2, so Line2's call decides the template. An unlisted feature or
        /// a missing helper yields null, which hides the line.
        /// </summary>
        private string GenerateDisplayStringForSummary(SummaryLineItem lineItem)
        {
            string returnValue = null;

            OptionSubMenuHelper helper;
            switch (lineItem.Data.Feature.GetLeafFeatureEnumClr())
            {
                case DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS:
                    if (_optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS, out helper))
                    {
                        OptionItem selectedOption = helper.GetCurrentlySelectedOption();
                        if (selectedOption != null)
                        {
                            returnValue = selectedOption.Data.DisplayData.DisplayString;
                            SetDataTemplate(false);
                        }
                        else
                        {
                            returnValue = TextResources.IDS_CBW_WHAT_COLOR_TO_CHANGE;
                            SetDataTemplate(true);
                        }
                    }
                    break;
                case DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS:
                    OptionSubMenuHelper modifierHelper;
                    if (_optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.NEUTRAL_LEVEL_ADJUSTMENTS, out helper))
                    {
                        OptionItem selectedOption = helper.GetCurrentlySelectedOption();
                        if (selectedOption != null)
                        {
                            // The ADJACENT_PIXELS helper is held in modifierHelper. When it has a
                            // selection, the resource text replaces the option's own display
                            // string.
                            _optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.ADJACENT_PIXELS, out modifierHelper);
                            returnValue = selectedOption.Data.DisplayData.DisplayString;
                            if (modifierHelper != null)
                            {
                                if (modifierHelper.GetCurrentlySelectedOption() != null)
                                {
                                    string modifierString = helper.GetCurrentlySelectedOption().Data.DisplayData.BaseString.Replace("IDS_CBW_NLMOD_", "").Replace("_CAP", "").Trim();
                                    string colorBase = modifierHelper.GetCurrentlySelectedOption().Data.DisplayData.BaseString.Replace("IDS_CBW_", "").Replace("_COLORS_MENU", "").Trim();
                                    // Always uses the default pattern without upper-casing. For
                                    // example, colors ALL and modifier M give
                                    // IDS_CBW_ALL_COLORS_M_MENU, not the special ALL or SKY_BLUE
                                    // forms built in UpdateModifierOptions. A missing key gives
                                    // null and hides the line.
                                    string textResource = "IDS_CBW_" + colorBase + "_COLORS_" + modifierString + "_MENU";

                                    string value = TextResources.ResourceManager.GetString(textResource);
                                    returnValue = value;
                                }
                            }
                            SetDataTemplate(false);
                        }
                        else
                        {
                            // With nothing selected, NEUTRAL_LEVEL_ADJUSTMENTS shows no prompt;
                            // its line is hidden and the template is left as it was.
                            returnValue = null;
                        }
                    }

                    break;
                case DataModelIdsClr.FeatureEnum.WHAT_TO_CHANGE:
                    if (_optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.WHAT_TO_CHANGE, out helper))
                    {
                        OptionItem selectedOption = helper.GetCurrentlySelectedOption();
                        if (selectedOption != null)
                        {
                            returnValue = selectedOption.Data.DisplayData.DisplayString;
                            SetDataTemplate(false);
                        }
                        else
                        {
                            returnValue = TextResources.IDS_CBW_HOW_MUCH_CHANGE;
                            SetDataTemplate(true);
                        }
                    }
                    break;
                case DataModelIdsClr.FeatureEnum.EXCEPT_PIXELS:
                    if (_optionSubMenuHelpers.TryGetValue(DataModelIdsClr.FeatureEnum.EXCEPT_PIXELS, out helper))
                    {
                        OptionItem selectedOption = helper.GetCurrentlySelectedOption();
                        if (selectedOption != null)
                        {
                            returnValue = selectedOption.Data.DisplayData.DisplayString;
                            SetDataTemplate(false);
                        }
                        else
                        {
                            returnValue = TextResources.IDS_CBW_WHAT_TYPE_OF_CHANGE;
                            SetDataTemplate(true);
                        }
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Replaces the button's template immediately. OnFeaturePropertyChanged re-applies
        /// whichever template is current after its line updates.
        /// </summary>
        private void SetDataTemplate(bool isBoldText)
        {
            this._button.ContentTemplate = GetTemplate(isBoldText);
        }

        /// <summary>
        /// FindResource throws when a key cannot be found in the control's resource lookup; both
        /// template keys must therefore exist there.
        /// </summary>
        private DataTemplate GetTemplate(bool isBoldText)
        {
            DataTemplate template = new DataTemplate();
            if (isBoldText)
            {
                template = this._control.FindResource("ButtonTemplate1FeatureNoHeaderBoldTextSummary") as DataTemplate;
            }
            else
            {
                template = this._control.FindResource("ButtonTemplate1FeatureNoHeaderSummary") as DataTemplate;
            }

            return template;
        }

    }
}
