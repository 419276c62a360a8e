/*
 * Builds the settings for one check-box control from an XML molecule element. The constructor
 * stores the given vertical spacing and then parses the nested check-box-molecule-data element
 * exactly once. Feature, labels, image, action and the two OptionData values for the checked and
 * unchecked states come from DataUtility helpers. Presentation style, layout numbers and flags
 * come from the presentation element and from attributes on an optional params element, with fixed
 * defaults for anything absent. Parsing runs top to bottom, and an exception stops it where it
 * occurs, so every later property keeps its type default.
 */
using CoreInterop;
using System;
using System.Runtime;
using System.Xml.Linq;
using System.Windows;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// Instances are filled in only by the constructor, but every public property also has a public
    /// setter, so callers can override parsed values afterwards.
    /// </summary>
    public class CheckBoxMoleculeData
    {

        /// <summary>
        /// Set only while parsing and exposed read-only through TrueOptionData. It is null when the
        /// option element lacks a value child or when parsing stopped before reaching it.
        /// </summary>
        private OptionData _trueOptionData;
        /// <summary>
        /// Unchecked-state counterpart of _trueOptionData, read from the false-option element under
        /// the same rules.
        /// </summary>
        private OptionData _falseOptionData;
        #region Public Properties

        #region True Option Data
        public OptionData TrueOptionData
        {
            get { return _trueOptionData; }
        }
        #endregion  

        #region False Option Data
        public OptionData FalseOptionData
        {
            get { return _falseOptionData; }
        }
        #endregion
           
        public FeatureIdentifierClr Feature { get; set; }
        public PresentationType Presentation { get; set; }
        public StringData Label { get; set; }
        public StringData SecondaryLabel { get; set; }
        public StringData FeatureName { get; set; }
        public ImageData Image { get; set; }
        public string StateId { get; set; }
        public bool IsJobContextOnly { get; set; }
        /// <summary>
        /// Inverse of the unchecked-state-is-invalid attribute; true when params or that attribute
        /// is absent.
        /// </summary>
        public bool UncheckedStateIsValid { get; set; }
        /// <summary>
        /// Three-state: null means the checked-state-is-disabled attribute was never given, which
        /// is kept distinct from an explicit false.
        /// </summary>
        public bool? CheckedStateIsDisabled { get; set; }
        public bool HideValueDisplayStrings { get; set; }
        /// <summary>
        /// Comes only from the constructor argument; the XML never sets it.
        /// </summary>
        public string VerticalSpacing { get; set; }
        /// <summary>
        /// Members start at 1 (PLAIN is 1 and BOOLEAN_TOGGLE is 5), so a Presentation that is never
        /// assigned holds 0, which none of these names.
        /// </summary>
        public enum PresentationType {
            PLAIN = 1, FANCY, TOGGLE, TOGGLE_W_BORDER, BOOLEAN_TOGGLE
        }
        public int BorderThickness { get; set; }
        public bool WrapText { get; set; }
        public bool UseBoldText { get; set; }
        public int TopSpacing { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public bool UseTransparentBackground { get; set; }
        public bool ForcedValueNeedsToExist { get; set; }
        /// <summary>
        /// Assigned only in the branch without params, where it is set to false; no attribute feeds
        /// it.
        /// </summary>
        public bool UseGradientBackground { get; set; }
        public StringData ToastMessage { get; set; }
        public bool ValidateState { get; set; }
        
        public ActionData Action { get; set; }       
        /// <summary>
        /// ALL is the first member and so has value 0, which is also what SearchBehavior holds when
        /// params is absent.
        /// </summary>
        public enum SearchType
        {
            ALL, NONE, LABEL_ONLY
        }

        public SearchType SearchBehavior { get; set; }
        public string TeachingTipId { get; set; }    
        public string SupplementalControlsContainerId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// verticalSpacing is stored first because InitializeFromXml never touches it. Exceptions
        /// raised while parsing are caught inside InitializeFromXml.
        /// </summary>
        public CheckBoxMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                // Every read below goes through this child. If it is missing, the DataUtility
                // calls and the presentation catch cope, but the params lookup throws and the
                // outer catch ends parsing.
                XElement xCheckboxMoleculeData = xMoleculeElement.Element("check-box-molecule-data");

                Feature = DataUtility.ReadFeatureFromParentElement(xCheckboxMoleculeData);
                FeatureName = DataUtility.ReadFeatureNameFromParentElement(xCheckboxMoleculeData);
                ToastMessage = DataUtility.ReadToastMessageFromParentElement(xCheckboxMoleculeData);

                // A missing presentation element throws on .Value and the catch picks PLAIN. A
                // string that matches no case leaves Presentation unchanged.
                try
                {
                    string thisPresentation = xCheckboxMoleculeData.Element("presentation").Value;
                    switch (thisPresentation)
                    {
                        case "plain": Presentation = PresentationType.PLAIN; break;
                        case "fancy": Presentation = PresentationType.FANCY; break;
                        case "toggle": Presentation = PresentationType.TOGGLE; break;
                        case "toggle-w-border": Presentation = PresentationType.TOGGLE_W_BORDER; break;
                        case "boolean-toggle": Presentation = PresentationType.BOOLEAN_TOGGLE; break;
                    }
                }
                catch
                {
                    Presentation = PresentationType.PLAIN;
                }

                XElement xParams = xCheckboxMoleculeData.Element("params");
                if (xParams != null)
                {
                    // Absent attributes take fixed defaults: border 1, bold text on, wrapping off,
                    // spacing and margins 0. A value that is present but malformed makes Parse
                    // throw, which skips every later assignment through the outer catch.
                    XAttribute aBorderThickness = xParams.Attribute("borderThickness");
                    BorderThickness = (aBorderThickness == null) ? 1 : Int32.Parse(aBorderThickness.Value);

                    XAttribute aUseBoldText = xParams.Attribute("useBoldText");
                    UseBoldText = (aUseBoldText == null) ? true : Boolean.Parse(aUseBoldText.Value);

                    XAttribute aWrapText = xParams.Attribute("wrapText");
                    WrapText = (aWrapText == null) ? false : Boolean.Parse(aWrapText.Value);

                    XAttribute aTopSpacing = xParams.Attribute("topSpacing");
                    TopSpacing = (aTopSpacing == null) ? 0 : Int32.Parse(aTopSpacing.Value);

                    XAttribute aLeftMargin = xParams.Attribute("leftMargin");
                    LeftMargin = (aLeftMargin == null) ? 0 : Int32.Parse(aLeftMargin.Value);

                    XAttribute aRightMargin = xParams.Attribute("rightMargin");
                    RightMargin = (aRightMargin == null) ? 0 : Int32.Parse(aRightMargin.Value);

                    XAttribute aUseTransparentBackground = xParams.Attribute("useTransparentBackground");
                    UseTransparentBackground = (aUseTransparentBackground == null) ? false : Boolean.Parse(aUseTransparentBackground.Value);

                    XAttribute aForcedValueNeedsToExist = xParams.Attribute("forced-value-needs-to-exist");
                    ForcedValueNeedsToExist = (aForcedValueNeedsToExist == null) ? false : Boolean.Parse(aForcedValueNeedsToExist.Value);

                    // The attribute states invalidity, so its parsed value is negated:
                    // unchecked-state-is-invalid="true" gives UncheckedStateIsValid false, and
                    // absence gives true.
                    XAttribute aUncheckedStateIsInvalid = xParams.Attribute("unchecked-state-is-invalid");
                    UncheckedStateIsValid = (aUncheckedStateIsInvalid == null) ? true : !Boolean.Parse(aUncheckedStateIsInvalid.Value);

                    XAttribute aValidateState = xParams.Attribute("validate-state");
                    ValidateState = (aValidateState == null) ? false : Boolean.Parse(aValidateState.Value);

                    XAttribute teachingTip = xParams.Attribute("teaching-tip");
                    TeachingTipId = (teachingTip == null) ? null : teachingTip.Value;

                    // Assigned before the try so that ALL holds when the attribute is absent or
                    // its value is neither none nor label-only.
                    SearchBehavior = SearchType.ALL;
                    try
                    {
                        XAttribute aSearchBehavior = xParams.Attribute("search");
                        if (aSearchBehavior != null)
                        {
                            switch (aSearchBehavior.Value)
                            {
                                case "none": SearchBehavior = SearchType.NONE; break;
                                case "label-only": SearchBehavior = SearchType.LABEL_ONLY; break;
                            }
                        }
                    }
                    catch
                    {
                        // Silently fail - use default of ALL
                    }

                    XAttribute aHideValueDisplayStrings = xParams.Attribute("hide-value-display-string");
                    HideValueDisplayStrings = (aHideValueDisplayStrings == null) ? false : Boolean.Parse(aHideValueDisplayStrings.Value);

                    // This is the only place CheckedStateIsDisabled can become non-null; an absent
                    // attribute is stored as null rather than false.
                    XAttribute aCheckedStateIsConstant = xParams.Attribute("checked-state-is-disabled");                    
                    if (aCheckedStateIsConstant != null)
                    {
                        CheckedStateIsDisabled = Boolean.Parse(aCheckedStateIsConstant.Value);
                    }
                    else
                    {
                        CheckedStateIsDisabled = null;
                    }
                }
                else
                {
                    // Mirrors the params-branch defaults for the properties listed here.
                    // ForcedValueNeedsToExist, ValidateState, HideValueDisplayStrings,
                    // TeachingTipId and SearchBehavior are not assigned in this branch, so they
                    // keep false, null and ALL.
                    BorderThickness = 1;
                    UseBoldText = true;
                    WrapText = false;
                    TopSpacing = 0;
                    LeftMargin = 0;
                    RightMargin = 0;
                    UseTransparentBackground = false;
                    UseGradientBackground = false;
                    UncheckedStateIsValid = true;
                    CheckedStateIsDisabled = null;
                }

                // Label becomes an empty StringData when no label element exists. SecondaryLabel
                // passes true and becomes null instead.
                Label = DataUtility.ReadLabelFromParentElement(xCheckboxMoleculeData);
                SecondaryLabel = DataUtility.ReadStringDataFromGrandparentElement(xCheckboxMoleculeData, "secondary-label", true);
                Image = DataUtility.ReadImageFromParent(xCheckboxMoleculeData);

                // Options data for the true/false states
                _trueOptionData = DataUtility.ReadOptionFromParentElement(
                                    xCheckboxMoleculeData.Element("true-false-options").Element("true-option").Element("option"), null);
                // Both option reads need true-false-options and its true-option and false-option
                // children. If one of those is missing, the lookup throws and the outer catch ends
                // parsing; a missing option child is instead caught inside the helper and yields
                // null. Null is passed as the option-definitions element, so any menu-item inside
                // is built with null definitions.
                _falseOptionData = DataUtility.ReadOptionFromParentElement(
                                    xCheckboxMoleculeData.Element("true-false-options").Element("false-option").Element("option"), null);

                // state-id and job-context-only are read from the outer molecule element, not from
                // check-box-molecule-data.
                XAttribute aStateId = xMoleculeElement.Attribute("state-id");
                if (aStateId != null)
                {
                    StateId = aStateId.Value;
                }

                // Takes the element's text; when the element is absent,
                // SupplementalControlsContainerId stays null.
                XElement xSupplementalContainer = xCheckboxMoleculeData.Element("supplemental-container-id");
                if (xSupplementalContainer != null)
                {
                    SupplementalControlsContainerId = xSupplementalContainer.Value;
                }

                Action = DataUtility.ReadActionFromParent(xCheckboxMoleculeData);

                XAttribute aIsJobContextOnly = xMoleculeElement.Attribute("job-context-only");
                if (aIsJobContextOnly != null)
                {
                    // Exact, case-sensitive comparison: only the text true sets the flag, so True
                    // or 1 give false, unlike the Boolean.Parse reads above.
                    IsJobContextOnly = aIsJobContextOnly.Value == "true";
                }
                else
                {
                    IsJobContextOnly = false;
                }
            }
            catch
            {
                // Reached on any exception from the reads above. Properties assigned before the
                // failure keep their parsed values and the rest keep their type defaults.
                ObrefenDebug.Assert(false, "Error initializing CheckBoxMoleculeData");
            }
        }
        #endregion
    }
}
