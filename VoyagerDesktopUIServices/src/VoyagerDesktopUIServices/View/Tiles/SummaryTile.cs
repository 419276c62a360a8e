/*
 * Builds a WPF tile that lists current feature settings as indented text lines, each with a
 * tooltip. BuildPresentation stores the host panel and calls BuildUI, which creates the template,
 * binds it to this tile and calls UpdateSummary. UpdateSummary clears the template's content panel
 * and walks the configured summary items, and AddSummaryLine routes each item by type to a
 * handler. Each handler reads values from the feature data-binding dictionary and appends (text,
 * style key) tuples to a shared list, and only then is every tuple turned into a text block. Group
 * items recurse one indent level deeper into a list of their own, so a group can drop its header
 * when no child line was produced. Option summary helpers are cached per feature in
 * _optionSummaryHelpers and live across rebuilds.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Uses _data, _panel, _dataBindings, _viewModelServices, _optionSummaryHelpers, IsHidden and
    /// IsEnabled without declaring them, so they are inherited from SummaryTileBase; the tile's own
    /// state is only the template held in _control.
    /// </summary>
    internal class SummaryTile : SummaryTileBase
    {
        /// <summary>
        /// Created in BuildUI; UpdateSummary, the single-line AddSummaryLine and
        /// ProcessIsHiddenChanged all dereference it, so none of them may run before BuildUI has
        /// assigned it.
        /// </summary>
        protected VDSummaryTemplate _control;
        /// <summary>
        /// GetIndentStringForLevel appends this once per indent level, so level 2 gives six spaces
        /// of leading indent.
        /// </summary>
        protected const String INDENT_STRING = "   ";
        /// <summary>
        /// Placed between a feature's display name and its value, producing lines of the form
        /// "Name: value".
        /// </summary>
        protected const String FEATURE_AND_VALUE_SEPARATOR = ": ";

        /// <summary>
        /// Only forwards to the base; no controls exist until BuildPresentation calls BuildUI.
        /// </summary>
        public SummaryTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {

        }

        /// <summary>
        /// Order matters: the template must exist and have this tile as DataContext before it goes
        /// into _panel, and UpdateSummary comes last because it writes into _control.ContentPanel.
        /// _panel must already be set, which BuildPresentation does first.
        /// </summary>
        public virtual void BuildUI()
        {
            _control = new VDSummaryTemplate();
            _control.DataContext = this;

            // When the data gives no spacing, the VerticalSpacing property keeps whatever value it
            // already had.
            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }            

            _panel.Children.Add(_control);

            UpdateSummary();
        }

        /// <summary>
        /// Rebuilds every line from scratch; the Clear keeps repeated calls, such as those from
        /// ProcessIsEnabledChanged, from stacking duplicate lines. Top-level items start at indent
        /// level 0.
        /// </summary>
        protected override void UpdateSummary()
        {
            _control.ContentPanel.Children.Clear();

            int indentLevel = 0;
            List<Tuple<String, String>> summaryList = new List<Tuple<String, String>>();

            // First pass: handlers only collect (text, style) tuples into summaryList; a hidden or
            // filtered item simply contributes nothing.
            foreach (SummaryItemData itemData in _data.SummaryLines)
            {
                AddSummaryLine(itemData, indentLevel, summaryList);
            }

            // Second pass: each collected tuple becomes one text block in list order, so the panel
            // order matches the order the handlers appended in.
            foreach (Tuple<String, String> summaryItem in summaryList)
            {
                AddSummaryLine(summaryItem.Item1, summaryItem.Item2);
            }
        }

        /// <summary>
        /// Central dispatcher, also used recursively by AddSummaryLineForGroup with a deeper
        /// indent. An item with a non-empty StateId whose state resolves to HIDDEN is skipped
        /// before any handler runs, which drops a whole group along with its children; an item with
        /// a null or empty StateId is always dispatched.
        /// </summary>
        protected void AddSummaryLine(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            if (lineItemData.StateId != null && lineItemData.StateId.Length > 0)
            {
                StateEnum state = _viewModelServices.GetStateManager().GetStateForId(lineItemData.StateId);         

                if (state == StateEnum.HIDDEN)
                {
                    return;
                }
            }     
            
            switch (lineItemData.Type)
            {
                // SELECTED_OPTION and DEVICE_MODEL share the option handler; FRONT_COVER and
                // BACK_COVER share the covers handler, which reads Type again to tell them apart.
                case SummaryItemData.SummaryItemType.SELECTED_OPTION:
                    AddSummaryLineForSelectedOption(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.DEVICE_MODEL:
                    AddSummaryLineForSelectedOption(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.GROUP:
                    AddSummaryLineForGroup(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.INTEGER:
                    AddSummaryLineForInteger(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.STRING:
                    AddSummaryLineForString(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.BOOLEAN:
                    AddSummaryLineForBoolean(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.DIMENSION:
                    AddSummaryLineForDimension(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.IMAGE_SHIFT:
                    AddSummaryLineForImageShift(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.INSERTS:
                    AddSummaryLineForInserts(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.FRONT_COVER:
                    AddSummaryLineForCovers(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.BACK_COVER:
                    AddSummaryLineForCovers(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.EXCEPTIONS:
                    AddSummaryLineForExceptions(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.COATING_TYPE:
                    AddSummaryLineForCoatingType(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.MEDIA_WEIGHT:
                    AddSummaryLineForMediaWeight(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                case SummaryItemData.SummaryItemType.HOST_NAME_AND_PORT:
                    AddSummaryLineForHostNameAndPort(lineItemData, indentLevel, summaryItemsToOutputList);
                    break;
                // Unhandled types raise a debug assertion and add no line, so the rest of the
                // summary still renders.
                default:
                    ObrefenDebug.Assert(false, "Support for this type of summary line not yet implemented in SummaryTile.AddSummaryLine(): " + lineItemData.Type.ToString());
                    break;
            }
        }


        /// <summary>
        /// Emits one "Name: option" line. A missing binding yields nothing. The display name is
        /// refreshed before the IsForSummaryPurposesOnly check, so such items get their name
        /// resolved but add no line. The value text comes from the per-feature OptionSummaryHelper.
        /// </summary>
        protected void AddSummaryLineForSelectedOption(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            
            if (binding == null)
            {
                return;
            }
            
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            SummaryItemWithOptionsData lineItemWithOptionsData = lineItemData as SummaryItemWithOptionsData;
            // The helper is cached per feature, so the options data passed here is used only on
            // the first call for that feature; later calls reuse the helper built then.
            OptionSummaryHelper summaryHelper = GetOptionSummaryHelperForFeature(lineItemData.Feature, lineItemWithOptionsData);
            ObrefenDebug.Assert(summaryHelper != null);

            // With HideIfUnspecified the line is dropped in two cases: the helper reports the
            // feature as unspecified, or the currently selected value equals the item's configured
            // unspecified option.
            if (lineItemData.HideIfUnspecified)
            {
                if (!summaryHelper.IsFeatureSpecified())
                {
                    return;
                }

                // For lists that include an extra "unspecified" option (e.g. Thickness/Coating/Weight),
                // check the unspecified option. Even if the feature is specified (i.e. being saved in the
                // spooler), if the currently selected option IS the unspecified one (ex. Thickness > Unspecified)
                // the line will be hidden.
                if (lineItemWithOptionsData.UnspecifiedOption != null)
                {
                    // The current selection is read from the option binding itself, not from the
                    // helper, for the comparison against the unspecified option's ValueEnum.
                    OptionFeatureDataBinding binding2 = binding as OptionFeatureDataBinding;
                    if (lineItemWithOptionsData.UnspecifiedOption.ValueEnum == binding2.CurrentValue)
                    {
                        return;
                    }
                }
            }
            
            // Example: indent 1, name "Duplex", value "2-sided" gives "   Duplex: 2-sided".
            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + summaryHelper.GetCurrentValueDisplayString();
            // The second tuple element is a resource key, not a style object;
            // AddSummaryLine(String, String) resolves it from the application resources.
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Emits "Name: number". The same binding-null and summary-only early exits as the option
        /// handler apply before the binding is treated as an integer binding.
        /// </summary>
        protected void AddSummaryLineForInteger(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            
            if (binding == null)
            {
                return;
            }
            
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            IntegerFeatureDataBinding integerBinding = binding as IntegerFeatureDataBinding;
            ObrefenDebug.Assert(integerBinding != null);

            if (lineItemData.HideIfUnspecified && !integerBinding.IsSpecified())
            {
                return;
            }

            // An unspecified value that is not hidden shows the localized printer-default text
            // instead of a number; for example, with HideIfUnspecified false and no value set, the
            // line reads "Name: " followed by that text.
            String valueString = integerBinding.IsSpecified() ? integerBinding.CurrentValue.ToString() : GetPrinterDefaultString();
            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + valueString;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Emits "Name: text" from the string binding's current value; unlike the integer and
        /// dimension handlers, an unspecified value that is not hidden is shown as-is, with no
        /// printer-default fallback.
        /// </summary>
        protected void AddSummaryLineForString(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            
            if (binding == null)
            {
                return;
            }
            
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            StringFeatureDataBinding stringBinding = binding as StringFeatureDataBinding;
            ObrefenDebug.Assert(stringBinding != null);

            if (lineItemData.HideIfUnspecified && !stringBinding.IsSpecified())
            {
                return;
            }
			
            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + stringBinding.CurrentValue;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Boolean lines have no HideIfUnspecified check: whenever a binding exists and the item is
        /// not summary-only, the line shows the localized On or Off text.
        /// </summary>
        protected void AddSummaryLineForBoolean(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);

            if (binding == null)
            {
                return;
            }

            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            BooleanFeatureDataBinding booleanBinding = binding as BooleanFeatureDataBinding;
            ObrefenDebug.Assert(booleanBinding != null);

            String valueString = booleanBinding.CurrentValue ? TextResources.TextResources.IDS_ON : TextResources.TextResources.IDS_OFF;
            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + valueString;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Emits "Name: dimension", formatted in units chosen from the media source selection; an
        /// unspecified value that is not hidden falls back to the printer-default text.
        /// </summary>
        protected void AddSummaryLineForDimension(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            
            if (binding == null)
            {
                return;
            }
            
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            DimensionFeatureDataBinding dimensionBinding = binding as DimensionFeatureDataBinding;
            ObrefenDebug.Assert(dimensionBinding != null);

            if (lineItemData.HideIfUnspecified && !dimensionBinding.IsSpecified())
            {
                return;
            }

            // NOTE: The code below deals with specific features/enums and is not the most generic way to get
            // the value (we could use a helper similar to how OptionFeatureDataBinding/OptionSummaryHelper work).
            // Given how many dimensions we need to display, it seems a bit of overkill at this point.
            OptionFeatureDataBinding mediaSourceBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIASOURCE)) as OptionFeatureDataBinding;
            // Both branches below overwrite this, so the empty initial value never reaches the
            // output.
            String valueString = "";
            
            // Inches are used when there is no media source option binding or the custom-size tray
            // is selected; any other media source formats the value in microns.
            if (mediaSourceBinding == null || mediaSourceBinding.CurrentValue == ValueEnum.VAL_TRAY_N_Custom_Size)
            {
                valueString = dimensionBinding.IsSpecified() ? dimensionBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_INCHES) : GetPrinterDefaultString();
            }
            else
            {
                valueString = dimensionBinding.IsSpecified() ? dimensionBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_MICRONS) : GetPrinterDefaultString();
            }

            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + valueString;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Emits one line for side 1 and, for two-sided output, one for side 2, each built from a
        /// resource format string with two values; neither line carries the feature name. The media
        /// source and the four shift bindings are fetched up front; the item's own feature binding
        /// decides whether anything is shown.
        /// </summary>
        protected void AddSummaryLineForImageShift(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            OptionFeatureDataBinding mediaSourceBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIASOURCE)) as OptionFeatureDataBinding;
            DimensionFeatureDataBinding leftBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_SHIFTLEFT)) as DimensionFeatureDataBinding;
            DimensionFeatureDataBinding rightBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_SHIFTRIGHT)) as DimensionFeatureDataBinding;
            DimensionFeatureDataBinding upBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_SHIFTUP)) as DimensionFeatureDataBinding;
            DimensionFeatureDataBinding downBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_SHIFTDOWN)) as DimensionFeatureDataBinding;

            // Unlike the other value handlers, this one has no IsForSummaryPurposesOnly check;
            // only a missing binding or an unspecified value under HideIfUnspecified suppresses
            // the output.
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);            
            //No values are set for paper shift, hence return.
            if (binding == null)
            {
                return;
            }
            
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            DimensionFeatureDataBinding dimensionBinding = binding as DimensionFeatureDataBinding;
            ObrefenDebug.Assert(dimensionBinding != null);

            //if paper shift value not set, hide it.
            if (lineItemData.HideIfUnspecified && !dimensionBinding.IsSpecified())
            {
                return;
            }

            // NOTE: The code below deals with specific features/enums and is not the most generic way to get
            // the value (we could use a helper similar to how OptionFeatureDataBinding/OptionSummaryHelper work).
            // Given how many dimensions we need to display, it seems a bit of overkill at this point.
            String side1ValueString = "";
            String side2ValueString = "";

            // Same unit rule as dimensions: inches for no media source binding or the custom-size
            // tray, microns otherwise. The side lines format the left/up and right/down bindings
            // directly, whether or not those bindings are specified.
            if (mediaSourceBinding == null || mediaSourceBinding.CurrentValue == ValueEnum.VAL_TRAY_N_Custom_Size)
            {
                String leftValue = leftBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_INCHES);
                String upValue = upBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_INCHES);
                // Side 1 pairs the left shift with the up shift as the format string's two
                // arguments.
                side1ValueString = GetIndentStringForLevel(indentLevel) + String.Format(TextResources.TextResources.IDS_IMAGE_SHIFT_SIDE1_SUMMARY, leftValue, upValue);
                summaryItemsToOutputList.Add(new Tuple<string, string>(side1ValueString, _data.DefaultFontStyle));

                // The side 2 line appears only when the duplex selection is something other than
                // 1-sided.
                OptionFeatureDataBinding duplexBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX)) as OptionFeatureDataBinding;
                ObrefenDebug.Assert(duplexBinding != null);
                if (duplexBinding.CurrentValue != ValueEnum.VAL_1_SIDED)
                {
                    String rightValue = rightBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_INCHES);
                    String downValue = downBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_INCHES);
                    // Side 2 pairs the right shift with the down shift.
                    side2ValueString = GetIndentStringForLevel(indentLevel) + String.Format(TextResources.TextResources.IDS_IMAGE_SHIFT_SIDE2_SUMMARY, rightValue, downValue);
                    summaryItemsToOutputList.Add(new Tuple<string, string>(side2ValueString, _data.DefaultFontStyle));
                }
            }
            else
            {
                // The micron branch mirrors the inch branch exactly, apart from the units and the
                // extra argument passed to the formatter.
                String leftValue = leftBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_MICRONS, 1);
                String upValue = upBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_MICRONS, 1);
                side1ValueString = GetIndentStringForLevel(indentLevel) + String.Format(TextResources.TextResources.IDS_IMAGE_SHIFT_SIDE1_SUMMARY, leftValue, upValue);
                summaryItemsToOutputList.Add(new Tuple<string, string>(side1ValueString, _data.DefaultFontStyle));

                OptionFeatureDataBinding duplexBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX)) as OptionFeatureDataBinding;
                ObrefenDebug.Assert(duplexBinding != null);
                if (duplexBinding.CurrentValue != ValueEnum.VAL_1_SIDED)
                {
                    String rightValue = rightBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_MICRONS, 1);
                    String downValue = downBinding.GetCurrentValueAsString(DimensionClr.UnitsEnumClr.UNITS_MICRONS, 1);
                    side2ValueString = GetIndentStringForLevel(indentLevel) + String.Format(TextResources.TextResources.IDS_IMAGE_SHIFT_SIDE2_SUMMARY, rightValue, downValue);
                    summaryItemsToOutputList.Add(new Tuple<string, string>(side2ValueString, _data.DefaultFontStyle));
                }
            }
        }

        /// <summary>
        /// Emits "Name: weight" and picks the value text from one of three cases: a well-known
        /// weight value, a custom weight, or some other specified value. If none applies, as with
        /// VAL_UNSPECIFIED shown because HideIfUnspecified is off, the value part is empty and the
        /// line ends after the separator.
        /// </summary>
        protected void AddSummaryLineForMediaWeight(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            if (binding == null)
            {
                return;
            }

            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            SummaryItemWithOptionsData lineItemWithOptionsData = lineItemData as SummaryItemWithOptionsData;
            OptionFeatureDataBinding optionBinding = binding as OptionFeatureDataBinding;
            // Shares the per-feature helper cache with the option handler; the helper is used here
            // only for the specified check, and the displayed value is built below.
            OptionSummaryHelper summaryHelper = GetOptionSummaryHelperForFeature(lineItemData.Feature, lineItemWithOptionsData);
            ObrefenDebug.Assert(summaryHelper != null);

            // Same hiding rule as the option handler: drop the line when the feature is
            // unspecified or when the selection equals the configured unspecified option.
            if (lineItemData.HideIfUnspecified)
            {
                if (!summaryHelper.IsFeatureSpecified())
                {
                    return;
                }

                // For lists that include an extra "unspecified" option (e.g. Thickness/Coating/Weight),
                // check the unspecified option. Even if the feature is specified (i.e. being saved in the
                // spooler), if the currently selected option IS the unspecified one (ex. Thickness > Unspecified)
                // the line will be hidden.
                if (lineItemWithOptionsData.UnspecifiedOption != null && lineItemWithOptionsData.UnspecifiedOption.ValueEnum == optionBinding.CurrentValue)
                {
                    return;
                }
            }
            
            String valueString = "";
            // Well-known weights are looked up as values of the media-weight feature nested under
            // media type, with no units added here.
            if (UIMediaUtility.IsWellKnownMediaWeightValue(optionBinding.CurrentValue))
            {
                valueString = SpecialPagesSummaryTileBase.GetDisplayStringForFeatureValue(_data, _viewModelServices, _dataBindings, new FeatureIdentifierClr(
                    FeatureEnum.FEAT_MEDIAWEIGHT, FeatureEnum.FEAT_MEDIATYPE), optionBinding.CurrentValue, true);
            }
            else if (optionBinding.CurrentValue == ValueEnum.VAL_CUSTOM)
            {
                // Builds the identifier from a copy of this item's feature context combined with
                // the weight-value feature, so the custom number is read from the same context as
                // the selected weight. If no such integer binding exists, the value text stays
                // empty.
                IntegerFeatureDataBinding weightBinding = GetBindingForFeature(new FeatureIdentifierClr(lineItemData.Feature.GetContextCopy(), new FeatureIdentifierClr(FeatureEnum.FEAT_WEIGHTVAL)))
                    as IntegerFeatureDataBinding;
                if (weightBinding != null)
                {
                    valueString = weightBinding.CurrentValue.ToString();
                    //Get internationalized Gsm string and update the valueString
                    valueString = String.Format(TextResources.TextResources.IDS_MEDIA_WEIGHT_UNITS_GSM, valueString);
                }
            }
            else if (optionBinding.CurrentValue != ValueEnum.VAL_UNSPECIFIED)
            {
                //There's a media type combination
                valueString = SpecialPagesSummaryTileBase.GetDisplayStringForFeatureValue(_data, _viewModelServices, _dataBindings, new FeatureIdentifierClr(
                            FeatureEnum.FEAT_MEDIAWEIGHT, FeatureEnum.FEAT_MEDIATYPE), optionBinding.CurrentValue, true);
                // Other specified values are treated as a media type combination: their display
                // string is wrapped in the localized GSM unit format, as the custom number is.
                valueString = String.Format(TextResources.TextResources.IDS_MEDIA_WEIGHT_UNITS_GSM, valueString);
            }

            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + valueString;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }

        /// <summary>
        /// Emits a block for each insert among the special pages, in list order: the position line,
        /// "Quantity:" and the paper header one level deeper, the media description two levels
        /// deeper, then a blank spacer line. Only the indent is taken from the item, and with no
        /// inserts nothing is added at all, not even a header.
        /// </summary>
        protected void AddSummaryLineForInserts(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
         List<SpecialPageItem> specialPages = _viewModelServices.GetSpecialPagesServices().GetSpecialPageListItems(null);

            foreach (SpecialPageItem insert in specialPages)
            {
                if (insert.SpecialPageType == SpecialPageItem.SPType.INSERT)
                {
                    String page1StringToAdd = "";
                    String quantityStringToAdd = "";
                    String paperSummaryHeaderStringToAdd = "";
                    String paperSummaryStringToAdd = "";

                    // A beginning insert reads as "before page 1"; any other insert type formats
                    // its PageRange into the "after" text.
                    if (insert.InsertType == ValueEnum.VAL_BEGINNING_INSERT)
                    {
                        page1StringToAdd = GetIndentStringForLevel(indentLevel) + TextResources.TextResources.IDS_INSERT_BEFORE_PAGE_1;
                    }
                    else
                    {
                        page1StringToAdd = GetIndentStringForLevel(indentLevel) + string.Format(TextResources.TextResources.IDS_INSERT_AFTER_FORMAT, insert.PageRange);
                    }

                    quantityStringToAdd = GetIndentStringForLevel(indentLevel + 1) + TextResources.TextResources.IDS_QUANTITY_COLON + " " + insert.Quantity.ToString();
                    paperSummaryHeaderStringToAdd = GetIndentStringForLevel(indentLevel + 1) + TextResources.TextResources.IDS_PAPER_SUMMARY;
                    // The media description for the insert comes from the shared special-pages
                    // summary helper, which is also used for covers and exceptions.
                    paperSummaryStringToAdd = GetIndentStringForLevel(indentLevel + 2) + SpecialPagesSummaryTileBase.GenerateMediaString(_data, _viewModelServices, _dataBindings, insert);

                    summaryItemsToOutputList.Add(new Tuple<string, string>(page1StringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(quantityStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryHeaderStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>("", _data.DefaultFontStyle));                 
                }
            }
        }

        /// <summary>
        /// The cover kind is taken from the item type; the dispatcher sends only FRONT_COVER and
        /// BACK_COVER here, so the else branch means back cover. Each matching cover adds three
        /// lines starting one level deeper than the item (paper header, media description, cover
        /// pattern), with no blank line after, unlike inserts and exceptions.
        /// </summary>
        protected void AddSummaryLineForCovers(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            SpecialPageItem.SPType coverType;
            if (lineItemData.Type == SummaryItemData.SummaryItemType.FRONT_COVER)
            {
                coverType = SpecialPageItem.SPType.FRONT_COVER;
            }
            else
            {
                coverType = SpecialPageItem.SPType.BACK_COVER;
            }

            List<SpecialPageItem> specialPages = _viewModelServices.GetSpecialPagesServices().GetSpecialPageListItems(null);
            
            foreach (SpecialPageItem cover in specialPages)
            {
                if(cover.SpecialPageType == coverType)
                {                   
                    String paperSummaryHeaderStringToAdd = "";
                    String paperSummaryStringToAdd = "";
                    String patternStringToAdd = "";

                    paperSummaryHeaderStringToAdd = GetIndentStringForLevel(indentLevel + 1) + TextResources.TextResources.IDS_PAPER_SUMMARY;
                    paperSummaryStringToAdd = GetIndentStringForLevel(indentLevel + 2) + SpecialPagesSummaryTileBase.GenerateMediaString(_data, _viewModelServices, _dataBindings, cover);                    
                    // The pattern text is the display string of the cover pattern feature for this
                    // cover's CoverType value.
                    patternStringToAdd = GetIndentStringForLevel(indentLevel + 1) + SpecialPagesSummaryTileBase.GetDisplayStringForFeatureValue(_data, _viewModelServices, _dataBindings, new FeatureIdentifierClr(FeatureEnum.FEAT_COVERPATTERN), cover.CoverType, true);

                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryHeaderStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(patternStringToAdd, _data.DefaultFontStyle));
                }
            }
        }
        
        
        /// <summary>
        /// Emits four lines for each exception page: the page range at the item's indent, the paper
        /// header one level deeper, the media description two levels deeper, and a blank spacer.
        /// With no exceptions nothing is added.
        /// </summary>
        protected void AddSummaryLineForExceptions(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            List<SpecialPageItem> specialPages = _viewModelServices.GetSpecialPagesServices().GetSpecialPageListItems(null);

            foreach (SpecialPageItem exception in specialPages)
            {
                if (exception.SpecialPageType == SpecialPageItem.SPType.EXCEPTION)
                {
                    String pageStringToAdd = "";
                    String paperSummaryHeaderStringToAdd = "";
                    String paperSummaryStringToAdd = "";

                    pageStringToAdd = GetIndentStringForLevel(indentLevel) + string.Format(TextResources.TextResources.IDS_EXCEPTION_PAGE_AT_FORMAT, exception.PageRange);
                    paperSummaryHeaderStringToAdd = GetIndentStringForLevel(indentLevel + 1) + TextResources.TextResources.IDS_PAPER_SUMMARY;
                    paperSummaryStringToAdd = GetIndentStringForLevel(indentLevel + 2) + SpecialPagesSummaryTileBase.GenerateMediaString(_data, _viewModelServices, _dataBindings, exception);

                    summaryItemsToOutputList.Add(new Tuple<string, string>(pageStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryHeaderStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>(paperSummaryStringToAdd, _data.DefaultFontStyle));
                    summaryItemsToOutputList.Add(new Tuple<string, string>("", _data.DefaultFontStyle));
                }
            }
        }

        protected void AddSummaryLineForCoatingType(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            // Reads the media finish option from the same feature context as the item. If that
            // binding is missing, or the finish is not heavy or premium, no line is added and the
            // item's display name is not refreshed.
            OptionFeatureDataBinding binding = GetBindingForFeature(new FeatureIdentifierClr(lineItemData.Feature.GetContextCopy(), new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIATYPEFINISH)))
                as OptionFeatureDataBinding;
            if (binding == null)
            {
                return;
            }
            if (binding.CurrentValue == ValueEnum.VAL_HEAVY_FINISH || binding.CurrentValue == ValueEnum.VAL_PREMIUM_FINISH)
            {
                // For qualifying finishes the item is rendered as a normal selected-option line
                // for its own feature, with all of that handler's hiding rules.
                this.AddSummaryLineForSelectedOption(lineItemData, indentLevel, summaryItemsToOutputList);
            }
        }

        /*!
        * Method used for formatting & adding Host Name and Port
        * to print summary.
        */
        protected void AddSummaryLineForHostNameAndPort(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            // Get the stringBinding
            DataBindingBase binding = GetBindingForFeature(lineItemData.Feature);
            // A missing host binding, a summary-only item or an unspecified host with
            // HideIfUnspecified all end here with no line.
            if (binding == null)
            {
                return;
            }

            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            if (lineItemData.IsForSummaryPurposesOnly)
            {
                return;
            }

            StringFeatureDataBinding stringBinding = binding as StringFeatureDataBinding;
            ObrefenDebug.Assert(stringBinding != null);

            if (lineItemData.HideIfUnspecified && !stringBinding.IsSpecified())
            {
                return;
            }

            // From stringBinding get the Parent Enum
            // to get Port Host rValues
            FeatureEnum routeEnum = (FeatureEnum)(binding.FeatureEnum == FeatureEnum.FEAT_EXTROUTE ? FeatureEnum.FEAT_EXTROUTEPORTHOST : FeatureEnum.FEAT_EXTROUTEPORTPRINTER);

            // The port is read from the port feature nested under the host-side route when this
            // binding's feature is the external route, and under the printer-side route otherwise.
            IntegerFeatureDataBinding integerBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_EXTROUTEPORT, routeEnum)) as IntegerFeatureDataBinding;
            String intDataRoutePort = String.Empty;

            // With no port binding the port text stays empty, which later suppresses the colon. An
            // existing binding always gives digits, so a port of 0 still appears as ":0".
            if (integerBinding != null)
            {
                intDataRoutePort = integerBinding.CurrentValue.ToString();
            }

            String stringDataHostName = stringBinding.CurrentValue;

            // Set the value for HostName
            // When hostname data is empty
            // use default DNSName RValue.
            if (String.IsNullOrEmpty(stringDataHostName))
            {
                // An empty host name falls back to the DNS name feature, chosen on the same
                // host-side versus printer-side rule as the port.
                FeatureEnum routeDNSName = (FeatureEnum)(binding.FeatureEnum == FeatureEnum.FEAT_EXTROUTE ? FeatureEnum.FEAT_EXTROUTEDNSNAMEHOST : FeatureEnum.FEAT_EXTROUTEDNSNAMEPRINTER);

                StringFeatureDataBinding DNSNameBinding = GetBindingForFeature(new FeatureIdentifierClr(FeatureEnum.FEAT_EXTROUTEPORT, routeDNSName)) as StringFeatureDataBinding;
                String stringDataDNSName = String.Empty;

                if (DNSNameBinding != null)
                {
                    stringDataDNSName = DNSNameBinding.CurrentValue.ToString();
                }

                stringDataHostName = stringDataDNSName;
            }

            // Example: host "srv" and port 9100 give "srv:9100"; an empty host, an empty DNS name
            // and port 9100 give ":9100".
            if (!String.IsNullOrEmpty(intDataRoutePort))
            {
                // Combine hostname and port with ':'
                stringDataHostName += ":" + intDataRoutePort;
            }

            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString + FEATURE_AND_VALUE_SEPARATOR + stringDataHostName;
            summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, _data.DefaultFontStyle));
        }



        // for some line items, data may not be available, such as page count for 
        // Word files. We will display Printer default as value in this case
        // Method to convert the string to translated language
        protected String GetPrinterDefaultString()
        {
            // A new StringData is built on every call, and the string request manager fills in its
            // DisplayString; nothing is cached between calls.
            StringData stringData = new StringData("IDS_PRINTER_DEFAULT", StringRequest.UNSPECIFIED, false);
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(stringData);
            return stringData.DisplayString;
        }

        /// <summary>
        /// Lazily creates one OptionSummaryHelper per feature identifier and keeps it in the
        /// inherited cache, which survives UpdateSummary rebuilds. Later calls return the cached
        /// helper and ignore the data argument. When the binding is absent or is not an option
        /// binding, the helper is still built and cached, with a null binding.
        /// </summary>
        protected OptionSummaryHelper GetOptionSummaryHelperForFeature(FeatureIdentifierClr feature, SummaryItemWithOptionsData data)
        {
            OptionSummaryHelper summaryHelper = null;
            if (_optionSummaryHelpers.TryGetValue(feature, out summaryHelper))
            {
                return summaryHelper;
            }

            OptionFeatureDataBinding binding = GetBindingForFeature(feature) as OptionFeatureDataBinding;
            summaryHelper = new OptionSummaryHelper(binding, data, _viewModelServices);
            _optionSummaryHelpers.Add(feature, summaryHelper);

            return summaryHelper;
        }

        /// <summary>
        /// Turns one collected tuple into a fixed-width, left-aligned, non-wrapping text block, so
        /// long lines are cut at 225 units instead of growing the tile. The same text goes into a
        /// tooltip, so the full line can still be read.
        /// </summary>
        protected void AddSummaryLine(String text, String style)
        {
            ToolTipTruncationTextBlock control = new ToolTipTruncationTextBlock();
            control.Width = 225;
            control.HorizontalAlignment = HorizontalAlignment.Left;
            control.Text = text;
            // The style is looked up by key in the application-level resources, so any key that
            // handlers emit must be defined there.
            control.Style = (Style)Application.Current.Resources[style];
            control.TextWrapping = TextWrapping.NoWrap;
            // Disabled tiles show half-opaque lines. Opacity is fixed when the line is created,
            // which is why ProcessIsEnabledChanged rebuilds the whole summary.
            control.Opacity = IsEnabled ? 1 : 0.5;      

            ToolTip ttip = new ToolTip();
            TextBlock ttipControl = new TextBlock();
            ttipControl.Text = text;
            ttipControl.Style = (Style)Application.Current.Resources[style];
            ttip.Content = ttipControl;
            control.ToolTip = ttip;

            _control.ContentPanel.Children.Add(control);
        }

        /// <summary>
        /// Concatenates INDENT_STRING indentLevel times: level 0 or a negative level gives an empty
        /// string, and level 3 gives nine spaces.
        /// </summary>
        protected String GetIndentStringForLevel(int indentLevel)
        {
            String indentString = "";
            for(int loop=0; loop < indentLevel; loop++)
            {
                indentString += INDENT_STRING;
            }
            return indentString;
        }

        /// <summary>
        /// Collects the children one level deeper into a separate list before deciding on the
        /// header. With HideIfUnspecified and no child lines the whole group disappears; otherwise
        /// the header is emitted even if empty, followed by the children in order and an optional
        /// blank line. Nested groups recurse, adding one indent level each.
        /// </summary>
        protected void AddSummaryLineForGroup(SummaryItemData lineItemData, int indentLevel, List<Tuple<String, String>> summaryItemsToOutputList)
        {
            List<Tuple<String, String>> groupHeadlerList = new List<Tuple<string, string>>();

            SummaryItemGroupData itemGroupData = lineItemData as SummaryItemGroupData;
            ObrefenDebug.Assert(itemGroupData != null);

            foreach (SummaryItemData itemData in itemGroupData.Children)
            {
                AddSummaryLine(itemData, indentLevel + 1, groupHeadlerList);
            }

            // For "Device Media Slots"... "HideIfUnspecified" is true, we do not want to show
            // ... its header.
            if (itemGroupData.HideIfUnspecified && groupHeadlerList.Count == 0)
            {
                return;
            }

            _viewModelServices.GetStringRequestManager().UpdateDisplayString(lineItemData.FeatureName);

            String stringToAdd = GetIndentStringForLevel(indentLevel) + lineItemData.FeatureName.DisplayString;
            
            // FontWeight "normal" selects the default style key; any other value, or none, makes
            // the header bold. These are fixed resource keys rather than _data.DefaultFontStyle,
            // which child lines use.
            if (lineItemData.FontWeight != null)
            {
                if (lineItemData.FontWeight == "normal")
                {
                    summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, "DefaultFontStyle"));
                }
                else
                {
                    summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, "BoldFontStyle"));
                }
            }
            else
            {
                summaryItemsToOutputList.Add(new Tuple<string, string>(stringToAdd, "BoldFontStyle"));
            }

            // Child tuples are copied in the order collected, so they appear directly under their
            // header.
            foreach (Tuple<String, String> itemToAdd in groupHeadlerList)
            {
                summaryItemsToOutputList.Add(new Tuple<string, string>(itemToAdd.Item1, itemToAdd.Item2));
            }

            if (lineItemData.BlankLineAfterGroup)
            {
                summaryItemsToOutputList.Add(new Tuple<string, string>("", _data.DefaultFontStyle));
            }
        }
        
        /// <summary>
        /// Returns null when the identifier is not in the binding dictionary; every handler checks
        /// or casts this result, so a missing feature suppresses its line instead of failing the
        /// lookup. Matching uses the dictionary's key equality for FeatureIdentifierClr.
        /// </summary>
        protected virtual DataBindingBase GetBindingForFeature(FeatureIdentifierClr feature)
        {
            DataBindingBase binding = null;
            _dataBindings.TryGetValue(feature, out binding);
            return binding;
        }

        #region IPresentationProvider overrides
        /// <summary>
        /// The panel must be stored before BuildUI, because BuildUI adds the template to _panel.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            
            _panel = panel;
            BuildUI();
        }       
        #endregion

        #region SummaryTileBase overrides

        /// <summary>
        /// Collapsed removes the whole template from layout rather than just hiding it. The lines
        /// themselves are not rebuilt when visibility changes.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {         
            if (IsHidden)
            {
                _control.Visibility = Visibility.Collapsed;
            }
            else
            {
                _control.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A full rebuild is needed because each line's opacity is set when it is created.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
            UpdateSummary();
        }
        #endregion
    }
}
