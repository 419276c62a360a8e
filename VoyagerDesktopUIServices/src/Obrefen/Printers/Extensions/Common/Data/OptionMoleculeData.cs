/*
 * Builds the display settings for one option-picking control from XML. InitializeFromXml takes the
 * "option-molecule-data" child of the molecule element and maps its presentation and style text to
 * enums. It then reads optional tuning attributes from a "params" element, adds radio-button
 * layout values for the radio and pivot presentations, and collects option entries through
 * DataUtility from the separate option-definitions element. Each setting is a public property with
 * a default that parsing overwrites only when the matching XML is present. An exception that no
 * local catch handles stops parsing where it occurred and is reported through ObrefenDebug.Assert,
 * so later properties keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Windows;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class OptionMoleculeData
    {
        public enum PresentationType
        {
            COMBO_BOX,
            /// <summary>
            /// NORMAL is an alias with the same value as COMBO_BOX, so the two compare equal; the
            /// next member continues from it, which makes COMBO_BOX_WITH_DESCRIPTION equal to 1.
            /// </summary>
            NORMAL = COMBO_BOX,
            COMBO_BOX_WITH_DESCRIPTION,
            RADIO_BUTTON,
            BOOLEAN_RADIO_BUTTON,
            HORIZONTAL_RADIO_BUTTON,
            LIST_BOX,
            LIST_WITH_DESCRIPTION,
            CHECKED_COMBO_BOX,
            CBW_ONE_FEATURE,
            CBW_TWO_FEATURES,
            DEVICE_MODEL_LIST,
            OPTION_BUTTON,
            CUSTOM_COLOR_CORRECTION_LIST,
            VALUE_SUPPLEMENTAL_CONTAINER,
            HEADER,
            PIVOT_BUTTON,
            GLYPH_SELECTOR
        }

        public enum RestrictionBehaviorType
        {
            DISABLE,               // Restricted option is displayed but disabled
            HIDE,                  // Entire molecule is hidden when an element gets restricted
            HIDE_CBR_ONLY,         // Only CBR restricted element is not shown
            HIDE_PRECONFIG_ONLY    // Only CBR preconfig restricted value is not shown
        }

        public enum StyleType
        {
            SIMPLE,
            BOXED,
            POPUP
        }

        /// <summary>
        /// Chosen by the "search" attribute of params; ALL is used when the attribute or the params
        /// element is absent, or when the attribute has any other text.
        /// </summary>
        public enum SearchType
        {
            ALL,
            NONE,
            LABEL_ONLY
        }

        /// <summary>
        /// Receives the entries for every option id in the order the ids are read; Options hands
        /// out this same list, not a copy.
        /// </summary>
        private List<OptionData> _options = new List<OptionData>();
        /// <summary>
        /// Exposed through Flags; InitializeFromXml adds nothing to it.
        /// </summary>
        private List<string> _flags = new List<string>();
        /// <summary>
        /// VerticalSpacing is stored as given, which is null when omitted. Style is set to SIMPLE
        /// before parsing, so it stays SIMPLE when the XML has no style element.
        /// </summary>
        public OptionMoleculeData(XElement xMoleculeElement, XElement xOptionDefinitionsElement, string verticalSpacing = null)
        {
            this.VerticalSpacing = verticalSpacing;
            this.Style = StyleType.SIMPLE;

            
            InitializeFromXml(xMoleculeElement, xOptionDefinitionsElement);
        }

        /// <summary>
        /// Properties are assigned in the order below, so when an error jumps to the outer catch
        /// only the ones before it hold XML values. Option entries come from
        /// xOptionDefinitionsElement, not from the molecule.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement, XElement xOptionDefinitionsElement)
        {
            try
            {
                XElement xmoloptionchildElement = xMoleculeElement.Element("option-molecule-data");

                Feature = DataUtility.ReadFeatureFromParentElement(xmoloptionchildElement);

                FeatureName = DataUtility.ReadFeatureNameFromParentElement(xmoloptionchildElement);

                // A missing presentation element makes .Value throw a NullReferenceException,
                // which this catch turns into COMBO_BOX. Unrecognized text hits the default case
                // and leaves Presentation at its initializer, which is also COMBO_BOX.
                try
                {
                    switch (xmoloptionchildElement.Element("presentation").Value)
                    {
                        case "combo-box":
                            this.Presentation = PresentationType.COMBO_BOX;
                            break;
                        case "combo-box-with-description":
                            this.Presentation = PresentationType.COMBO_BOX_WITH_DESCRIPTION;
                            break;
                        case "checked-combo-box":
                            this.Presentation = PresentationType.CHECKED_COMBO_BOX;
                            break;
                        case "list":
                            this.Presentation = PresentationType.LIST_BOX;
                            break;
                        case "list-with-description":
                            this.Presentation = PresentationType.LIST_WITH_DESCRIPTION;
                            break;
                        case "radio-button":
                            this.Presentation = PresentationType.RADIO_BUTTON;
                            break;
                        case "boolean-radio-button":
                            this.Presentation = PresentationType.BOOLEAN_RADIO_BUTTON;
                            break;
                        case "horizontal-radio-button":
                            this.Presentation = PresentationType.HORIZONTAL_RADIO_BUTTON;
                            break;
                        case "cbw-two-features":
                            this.Presentation = PresentationType.CBW_TWO_FEATURES;
                            break;
                        case "cbw-one-feature":
                            this.Presentation = PresentationType.CBW_ONE_FEATURE;
                            break;
                        case "custom-color-option-list":
                            this.Presentation = PresentationType.CUSTOM_COLOR_CORRECTION_LIST;
                            break;
                        case "device-model-list":
                            this.Presentation = PresentationType.DEVICE_MODEL_LIST;
                            break;
                        case "option-button":
                            this.Presentation = PresentationType.OPTION_BUTTON;
                            break;
                        case "value-supplemental-container":
                            this.Presentation = PresentationType.VALUE_SUPPLEMENTAL_CONTAINER;
                            break;
                        case "header":
                            this.Presentation = PresentationType.HEADER;
                            break;
                        case "pivot-button":
                            this.Presentation = PresentationType.PIVOT_BUTTON;
                            break;
                        case "glyph-selector":
                            this.Presentation = PresentationType.GLYPH_SELECTOR;
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                    this.Presentation = PresentationType.COMBO_BOX; // default value
                }

               

                try
                {
                    var xm_style = xmoloptionchildElement.Element("style");
                   
                    // Without a style element the SIMPLE set by the constructor remains; any text
                    // other than boxed or popup also gives SIMPLE.
                    if (xm_style != null)
                    {
                        switch (xm_style.Value)
                        {
                            case "boxed":
                                this.Style = StyleType.BOXED;
                                break;
                            case "popup":
                                this.Style = StyleType.POPUP;
                                break;
                            default:
                                this.Style = StyleType.SIMPLE;
                                break;
                        }
                    }
                }
                catch { }

                // These two are reset before params is read, so they hold their defaults when
                // params or the matching attribute is missing.
                ProcessSelectionAsContainerOk = false;

                RestrictionBehavior = RestrictionBehaviorType.DISABLE;

                // Every attribute below is optional. A missing params element skips the whole
                // block, so ValidationNotRequire, HideIfOnlyOneOptionSupport,
                // TeachingTipViaInfoButton and SearchBehavior keep their initial values, and
                // AdjustForDarkMode stays false instead of the true it gets inside this block.
                XElement xp = xmoloptionchildElement.Element("params");
                if (xp != null)
                {
                    XAttribute xa_fm = xp.Attribute("feature-modifier");
                    if (xa_fm != null)
                    {
                        this.FeatureModifier = xa_fm.Value;
                    }

                    XAttribute xa_pscao = xp.Attribute("process-selection-as-container-ok");
                    if (xa_pscao != null)
                    {
                        // bool.Parse accepts only true or false, in any case. Other text throws a
                        // FormatException that no local catch handles, so parsing jumps to the
                        // outer catch and the options are never loaded.
                        this.ProcessSelectionAsContainerOk = bool.Parse(xa_pscao.Value);
                    }
                    ValidationNotRequire = false;
                    XAttribute xa_vnr = xp.Attribute("validation-not-require");
                    if (xa_vnr != null)
                    {
                        this.ValidationNotRequire = bool.Parse(xa_vnr.Value);
                    }
                    XAttribute xa_l_s = xp.Attribute("leftMargin");
                    if (xa_l_s != null)
                    {
                        // Int32.Parse throws on non-integer text such as "4.5", which ends parsing
                        // through the outer catch; an absent attribute leaves the margin at 0.
                        // RightMargin below follows the same rule.
                        this.LeftMargin = xa_l_s == null ? 0 : Int32.Parse(xa_l_s.Value);
                    }

                    XAttribute xa_r_s = xp.Attribute("rightMargin");
                    if (xa_r_s != null)
                    {
                        this.RightMargin = xa_r_s == null ? 0 : Int32.Parse(xa_r_s.Value);
                    }

                    XAttribute xa_a_g = xp.Attribute("actionGlyph");
                    if (xa_a_g != null)
                    {
                        // An empty attribute value collapses the glyph and any text shows it;
                        // without the attribute neither property is assigned.
                        this.ActionGlyph = xa_a_g == null ? "" : xa_a_g.Value;
                        this.ActionGlyphVisibility = string.IsNullOrEmpty(this.ActionGlyph) ? Visibility.Collapsed : Visibility.Visible;
                    }
                    XAttribute xa_usba = xp.Attribute("hideIfOnlyOneOptionSupport");
                    // True only when the attribute exists and parses as true; a present but
                    // malformed value throws.
                    this.HideIfOnlyOneOptionSupport = (xa_usba != null && bool.Parse(xa_usba.Value));
                    // Within a params element AdjustForDarkMode defaults to true, and the
                    // attribute can turn it off.
                    this.AdjustForDarkMode = true;
                    XAttribute xa_adfdm = xp.Attribute("adjust-for-dark-mode");
                    if (xa_adfdm != null)
                    {
                        this.AdjustForDarkMode = bool.Parse(xa_adfdm.Value);
                    }
                    this.TeachingTipViaInfoButton = false;
                    XAttribute xa_ttiib = xp.Attribute("teaching-tip-via-info-button");
                    if (xa_ttiib != null)
                    {
                        this.TeachingTipViaInfoButton = bool.Parse(xa_ttiib.Value);
                    }

                    try
                    {
                        XAttribute xa_rvb = xp.Attribute("restricted-value-behavior");
                        if (xa_rvb != null)
                        {
                            // hide-all maps to HIDE, hide-cbr to HIDE_CBR_ONLY and hide-preconfig
                            // to HIDE_PRECONFIG_ONLY; other text keeps the DISABLE set above.
                            switch (xa_rvb.Value)
                            {
                                case "hide-all":
                                    this.RestrictionBehavior = RestrictionBehaviorType.HIDE;
                                    break;
                                case "hide-cbr":
                                    this.RestrictionBehavior = RestrictionBehaviorType.HIDE_CBR_ONLY;
                                    break;
                                case "hide-preconfig":
                                    this.RestrictionBehavior = RestrictionBehaviorType.HIDE_PRECONFIG_ONLY;
                                    break;
                                default: // other values are not supported yet.
                                    break;
                            }
                        }
                    }
                    catch { }


                    // Set before the try, so an absent or unrecognized search attribute yields
                    // ALL.
                    this.SearchBehavior = SearchType.ALL;
                    try
                    {
                        var xa_search = xp.Attribute("search");
                        if (xa_search != null)
                        {
                            switch (xa_search.Value)
                            {
                                case "none":
                                    this.SearchBehavior = SearchType.NONE;
                                    break;
                                case "label-only":
                                    this.SearchBehavior = SearchType.LABEL_ONLY;
                                    break;
                                default: // other values are not supported yet.
                                    break;
                            }
                        }
                    }
                    catch { }
                }

                // Radio layout values are read only for these three presentations. For every other
                // presentation they keep their property defaults, for example UseBoldFont false
                // and RadioButtonWidth 0.0.
                if (this.Presentation == PresentationType.RADIO_BUTTON
                    || this.Presentation == PresentationType.BOOLEAN_RADIO_BUTTON
                    || this.Presentation == PresentationType.PIVOT_BUTTON)
                {
                    // This is the same params element already held in xp.
                    XElement xradioparams = xmoloptionchildElement.Element("params");
                    if (xradioparams != null)
                    {
                        XAttribute borderThickness = xradioparams.Attribute("borderThickness");
                        // Thickness is 1 when the attribute is absent; the no-params branch below
                        // does not set it, leaving 0.
                        this.BorderThickness = (borderThickness == null ? 1 : Int32.Parse(borderThickness.Value));
                        XAttribute radioButtonMargin = xradioparams.Attribute("radioButtonMargin");
                        if (radioButtonMargin != null)
                        {
                            // Thickness takes left, top, right and bottom, so "medium" gives 1
                            // left, 8 top and 4 right. Unrecognized text leaves the margin at all
                            // zeros, while an absent attribute gets 1, 4, 8, 0.
                            switch (radioButtonMargin.Value)
                            {
                                case "none":
                                    this.RadioButtonMargin = new Thickness(0.0, 0.0, 0.0, 0.0);
                                    break;
                                case "medium":
                                    this.RadioButtonMargin = new Thickness(1.0, 8.0, 4.0, 0.0);
                                    break;
                                case "standard":
                                    this.RadioButtonMargin = new Thickness(20.0, 0.0, 0.0, 0.0);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            this.RadioButtonMargin = new Thickness(1.0, 4.0, 8.0, 0.0);
                        }
                        XAttribute radioButtonImageMargin = xradioparams.Attribute("radioButtonImageMargin");
                        if (radioButtonImageMargin != null)
                        {
                            // "medium" and an absent attribute both yield 7, 5, 5, 2; unrecognized
                            // text leaves all zeros.
                            switch (radioButtonImageMargin.Value)
                            {
                                case "none":
                                    this.RadioButtonImageMargin = new Thickness(0.0, 0.0, 0.0, 0.0);
                                    break;
                                case "medium":
                                    this.RadioButtonImageMargin = new Thickness(7.0, 5.0, 5.0, 2.0);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            this.RadioButtonImageMargin = new Thickness(7.0, 5.0, 5.0, 2.0);
                        }
                        XAttribute radioButtonTextMargin = xradioparams.Attribute("radioButtonTextMargin");
                        if (radioButtonTextMargin != null)
                        {
                            // "none" still keeps 2 right and 2 bottom. "medium" differs from the
                            // absent-attribute value 5, 2, 2, 2 only by its zero top.
                            switch (radioButtonTextMargin.Value)
                            {
                                case "none":
                                    this.RadioButtonTextMargin = new Thickness(0.0, 0.0, 2.0, 2.0);
                                    break;
                                case "medium":
                                    this.RadioButtonTextMargin = new Thickness(5.0, 0.0, 2.0, 2.0);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            this.RadioButtonTextMargin = new Thickness(5.0, 2.0, 2.0, 2.0);
                        }
                        XAttribute radioButtonFontSize = xradioparams.Attribute("radioButtonFontSize");
                        if (radioButtonFontSize == null)
                        {
                            // 12 is used when the attribute is absent; a non-integer value throws
                            // and ends parsing.
                            this.RadioFontSize = 12;
                        }
                        else
                        {
                            this.RadioFontSize = Int32.Parse(radioButtonFontSize.Value);
                        }
                        XAttribute radioButtonGroupName = xradioparams.Attribute("radioGroupName");
                        if (radioButtonGroupName == null)
                        {
                            // An absent attribute gives an empty name here; the no-params branch
                            // does not set this property, leaving null.
                            this.RadioButtonGroupName = "";
                        }
                        else
                        {
                            this.RadioButtonGroupName = radioButtonGroupName.Value;
                        }
                        var xa_width = xradioparams.Attribute("radioButtonWidth");
                        if (xa_width == null)
                        {
                            this.RadioButtonWidth = global::VoyagerDesktopUIServices.View.VDConstants.RADIOLISTBOX_TEXT_WIDTH;
                        }
                        else
                        {
                            double xa_width_value;
                            // Unlike the other numeric attributes, bad width text falls back to
                            // the constant instead of throwing. TryParse is called without a
                            // culture, so the current culture decides the decimal separator.
                            if (Double.TryParse(xa_width.Value, out xa_width_value) == false)
                            {
                                this.RadioButtonWidth = global::VoyagerDesktopUIServices.View.VDConstants.RADIOLISTBOX_TEXT_WIDTH;
                            }
                            else
                            {
                                this.RadioButtonWidth = xa_width_value;
                            }
                        }
                        var xa_uxfc = xradioparams.Attribute("useTransparentBackground");
                        // Both flags are false unless their attribute exists and parses as true.
                        this.UseTransparentBackground = (xa_uxfc != null && bool.Parse(xa_uxfc.Value));
                        var xa_rbdnra = xradioparams.Attribute("radio-button-do-not-require-all-values-supported");
                        this.RadioButtonDoNotRequireAllValuesSupported = (xa_rbdnra != null && bool.Parse(xa_rbdnra.Value));
                        var xa_ubf = xradioparams.Attribute("useBoldFont");
                        // UseBoldFont works the other way from its neighbours: an absent attribute
                        // means true, and only an explicit false turns it off.
                        this.UseBoldFont = (xa_ubf == null || bool.Parse(xa_ubf.Value));
                    }
                    else
                    {
                        // Without params the outer margin is 1, 8, 4, 0, the same as "medium", and
                        // not the 1, 4, 8, 0 used when only that attribute is missing.
                        // BorderThickness, RadioFontSize and RadioButtonGroupName are not set here
                        // and stay 0, 0 and null.
                        this.RadioButtonMargin = new Thickness(1.0, 8.0, 4.0, 0.0);
                        this.RadioButtonImageMargin = new Thickness(7.0, 5.0, 5.0, 2.0);
                        this.RadioButtonTextMargin = new Thickness(5.0, 2.0, 2.0, 2.0);
                        this.RadioButtonWidth = global::VoyagerDesktopUIServices.View.VDConstants.RADIOLISTBOX_TEXT_WIDTH;
                        this.UseTransparentBackground = false;
                        this.RadioButtonDoNotRequireAllValuesSupported = false;
                        this.UseBoldFont = true;
                    }
                }

             

                Label = DataUtility.ReadLabelFromParentElement(xmoloptionchildElement);
                Image = DataUtility.ReadImageFromParent(xmoloptionchildElement);

                // Each option id adds its entries from the option-definitions element, appended in
                // order. The five out values are overwritten on every pass, so the last id decides
                // them. An empty id list leaves Options empty and those properties at their
                // defaults.
                var optionIds = DataUtility.ReadOptionIdsFromParentElement(xmoloptionchildElement);

                foreach (var optionId in optionIds)
                {
                    bool allowDynamicValues;
                    bool addCustomValueItem;
                    ImageData dynamicValueImage, customValueImage;
                    ActionData customActionData;
                    _options.AddRange(DataUtility.ReadOptionsFromParentElement(optionId, xOptionDefinitionsElement, out allowDynamicValues, out dynamicValueImage, out addCustomValueItem, out customValueImage, out customActionData));
                    AllowDynamicValues = allowDynamicValues;
                    DynamicValueImage = dynamicValueImage;
                    AddCustomValueItem = addCustomValueItem;
                    CustomValueImage = customValueImage;
                    CustomActionData = customActionData;
                }

                // state-id and job-context-only are read from the molecule element itself, not
                // from option-molecule-data.
                XAttribute xa = xMoleculeElement.Attribute("state-id");
                if (xa != null)
                {
                    StateId = xa.Value;
                }

                var xa1 = xMoleculeElement.Attribute("job-context-only");
                if (xa1 != null)
                {
                    // Only the exact lowercase text true counts, so "True" or "1" gives false,
                    // unlike the bool.Parse used for params.
                    IsJobContextOnly = xa1.Value == "true" ? true : false;
                }
                else
                {
                    IsJobContextOnly = false;
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown here. The object keeps the values set before the
                // failure and defaults for the rest.
                ObrefenDebug.Assert(false, "Error initializing OptionMoleculeData-" + e.Message);
            }
        }

        /// <summary>
        /// Returns the backing list itself, so callers that add or remove options change this
        /// object's list.
        /// </summary>
        public List<OptionData> Options //read only property
        {
            get { return _options; }
        }

        public List<string> Flags //read only property
        {
            get { return _flags; }
        }

        public CoreInterop.FeatureIdentifierClr Feature { get; set; } = null;

        public PresentationType Presentation { get; set; } = PresentationType.COMBO_BOX;

        public StyleType Style { get; set; } = StyleType.SIMPLE;

        public StringData Label { get; set; } = null;

        public StringData FeatureName { get; set; } = null;

        public string StateId { get; set; } = null;
        public ImageData Image { get; set; } = null;

        public bool AllowDynamicValues { get; set; } = false;
        public ImageData DynamicValueImage { get; set; } = null;

        public bool AddCustomValueItem { get; set; } = false;
        public ImageData CustomValueImage { get; set; } = null;

        public string VerticalSpacing { get; set; }
        public string FeatureModifier { get; set; }

        public bool IsJobContextOnly { get; set; } = false;

        public bool ProcessSelectionAsContainerOk { get; set; } = false;

        public bool ValidationNotRequire { get; set; } = false;

        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public string ActionGlyph { get; set; }

        /// <summary>
        /// Assigned only when the actionGlyph attribute is present.
        /// </summary>
        public Visibility ActionGlyphVisibility { get; set; }

        public ActionData CustomActionData { get; set; }

        public string RadioButtonGroupName { get; set; }
        public int BorderThickness { get; set; }
        public Thickness RadioButtonMargin { get; set; }
        public Thickness RadioButtonImageMargin { get; set; }
        public Thickness RadioButtonTextMargin { get; set; }
        public int RadioFontSize { get; set; }
        public bool HideIfOnlyOneOptionSupport { get; set; }
        /// <summary>
        /// AdjustHeightForSiblingControls and ShowAllSeparators are not assigned by
        /// InitializeFromXml; they keep their initial false until a caller sets them.
        /// </summary>
        public bool AdjustHeightForSiblingControls { get; set; } = false;
        public bool UseTransparentBackground { get; set; } = false;
        public bool RadioButtonDoNotRequireAllValuesSupported { get; set; } = false;

        public bool UseBoldFont { get; set; } = false;

        public bool ShowAllSeparators { get; set; } = false;
        /// <summary>
        /// Stays 0.0 for non-radio presentations; radio presentations get either the VDConstants
        /// width or a successfully parsed value.
        /// </summary>
        public double RadioButtonWidth { get; set; } = 0.0;

        public RestrictionBehaviorType RestrictionBehavior { get; set; } = RestrictionBehaviorType.DISABLE;

        public SearchType SearchBehavior { get; set; } = SearchType.ALL;

        /// <summary>
        /// Not read from XML here, while TeachingTipViaInfoButton beside it comes from the
        /// teaching-tip-via-info-button attribute.
        /// </summary>
        public string TeachingTipId { get; set; }
        public bool TeachingTipViaInfoButton { get; set; }
        public bool AdjustForDarkMode { get; set; }

    }
}
