/*
 * Reads a text-edit molecule's settings from an XML element once, at construction, into public
 * properties that other code reads afterwards. The constructor stores the caller's vertical
 * spacing, then InitializeFromXml walks the inner text-edit-molecule-data element: feature, toast
 * and label data through DataUtility, the optional popup container and its alignment, the params
 * attributes, an optional default-value child, and last the state-id and job-context-only
 * attributes on the outer element. Optional attributes fall back to fixed defaults, while missing
 * required ones and malformed values throw. One catch turns any such failure into a debug
 * assertion, so the object can come out only partly filled.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using IntType = System.Int32;
using String = System.String;
using Type = System.String;

using CoreInterop;

using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// Settings for an editable text field: labels, character limits and allowed characters,
    /// numeric decimals, layout sizes, popup placement and the validation rule to apply.
    /// </summary>
    public class TextEditMoleculeData
    {
        /// <summary>
        /// Chosen from the params "type" attribute. NORMAL is listed first, so it is also the value
        /// held when parsing fails before that attribute is reached.
        /// </summary>
        public enum TextEditType
        {
            NORMAL,
            CUSTOM_VALUE,
            SAVE_NAME,
            SAVE_LOCATION,
            ANNOTATION_NAME,
			PRESET_NAME,
            READ_ONLY
        }

        /// <summary>
        /// Chosen from the params "validation" attribute. NONE is the zero value, so a parse
        /// failure before that attribute also leaves NONE.
        /// </summary>
        public enum ValidationType
        {
            NONE,
            NOT_EMPTY,
            NOT_SPECIAL_CHARS_ONLY,
            USE_FEATURE_RANGE,
            PASSCODE,
            REQUIRED_PASSCODE,
            SPECIAL_PAGES_RANGE,
            NOT_ALL_SPACES,
            NOT_SPECIAL_CHARS_JOB_START_MESSAGE,
            NOT_SPECIAL_CHARS_ACCOUNT_INFO,
            ONE_TOUCH_NAME
        }

        /// <summary>
        /// The explicit values make TOP the zero default, so an object whose XML has no
        /// popup-container-id element holds TOP rather than CENTER.
        /// </summary>
        public enum PopupAlignmentType
        {
            TOP = 0,
            BOTTOM = 1,
            CENTER = 2
        }

        //Poroperties
        public StringData Label { get; set; }
        public StringData SecondaryLabel { get; set; }
        public String Style { get; set; }

        /// <summary>
        /// Both flags are false unless their params attributes are present and parse as true.
        /// </summary>
        public bool UseFeatureMaxChars { get; set; }
        public bool UseFeatureSupportedChars { get; set; }

        /// <summary>
        /// Read from default-max-chars with Convert.ToInt32, so a non-numeric value such as "12a"
        /// throws and stops every read after it.
        /// </summary>
        public IntType DefaultMaxChars { get; set; }
        /// <summary>
        /// DefaultSupportedChars and InvalidCharacters are null when their attribute is absent, but
        /// an empty string when it is present with no text, so the two cases stay distinct.
        /// </summary>
        public string DefaultSupportedChars { get; set; }
        public string InvalidCharacters { get; set; }

        public FeatureIdentifierClr Feature { get; set; }
        public FeatureIdentifierClr FontFamilyFeature { get; set; }

        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }
        public TextEditType Type { get; set; }
        public ValidationType Validation { get; set; }

        /// <summary>
        /// Set only when a default-value child exists and otherwise null. It does not depend on
        /// HasDefaultValue, which comes from a separate attribute.
        /// </summary>
        public OptionData DefaultValue { get; set; }

        /// <summary>
        /// These flags come from the params attributes obscure-text, print-time-context,
        /// do-not-validate-hidden-molecule, has-default-value and update-on-content-changed, and
        /// all of them start false.
        /// </summary>
        public bool ObscureText { get; set; }
        public bool IsPrintTimeContext { get; set; }
        public bool DoNotValidateHiddenMolecule { get; set; }
        public bool HasDefaultValue { get; set; }
        public bool UpdateOnContentChange { get; set; }
        public bool IsJobContextOnly { get; set; }

        /// <summary>
        /// Parsed from useDecimals, decimalPlaces and decimalIncrement. For example,
        /// decimalPlaces="2" with decimalIncrement="0.25" gives 2 and 0.25, and leaving both out
        /// gives 0 and 1.0.
        /// </summary>
        public bool UseDecimals { get; set; }
        public int DecimalPlaces { get; set; }
        public double DecimalIncrement { get; set; }

        //UXTouch
        public int Height { get; set; }
        public bool MultiLineSupport { get; set; }
        public StringData ToastMessage { get; set; }
        public StringData SecondaryToastMessage { get; set; }
        public int BorderThickness { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int MaxWidth { get; set; }
        /// <summary>
        /// Public despite its underscore name. It is filled from accelerator-button-visibility and
        /// is false when that attribute is absent.
        /// </summary>
        public bool _acceleratorButtonVisibility { get; set; }

        //popup container
        public string PopupContainerId { get; set; }
        /// <summary>
        /// Private, so only the parsing below sets it and other classes cannot see it.
        /// </summary>
        private PopupAlignmentType AlignmentType { get; set; }

        //Constructor
        public TextEditMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            // Stored before parsing, so the caller's spacing is kept even when reading the XML
            // fails.
            this.VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

        /// <summary>
        /// Reads in a fixed order and writes each property as soon as it is parsed. A single
        /// exception stops the whole method, so which fields end up set depends on where in this
        /// order the first bad value appears.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                // If this child is missing, firstObject is null and reading stops no later than
                // the popup-container lookup, leaving the remaining fields at their defaults.
                var firstObject = xMoleculeElement.Element("text-edit-molecule-data");

                // These DataUtility reads run before params is touched, so their results survive a
                // later params error.
                this.Feature = DataUtility.ReadFeatureFromParentElement(firstObject);
                this.ToastMessage = DataUtility.ReadToastMessageFromParentElement(firstObject);
                this.SecondaryToastMessage = DataUtility.ReadStringDataFromGrandparentElement(firstObject, "secondary-toast-message", true);
                this.FontFamilyFeature = DataUtility.ReadOptionalFeatureFromParentElement("font-family-feature", firstObject);

                this.Label = DataUtility.ReadStringDataFromGrandparentElement(firstObject, "label", true);
                this.SecondaryLabel = DataUtility.ReadStringDataFromGrandparentElement(firstObject, "secondary-label", true);

                var popupContainerElement = firstObject.Element("popup-container-id");
                if (popupContainerElement != null)
                {
                    // The container id is kept as raw text. An empty element gives an empty
                    // string, and that still leads into the alignment read.
                    this.PopupContainerId = popupContainerElement.Value;
                    // Alignment is only set when a popup container is named; any alignment text
                    // other than "top" or "bottom" keeps CENTER.
                    this.AlignmentType = PopupAlignmentType.CENTER; // some default

                    // Alignment is read from a sibling element, not an attribute, and only inside
                    // this branch, so an alignment element without a container id is ignored.
                    var alignmentTypeElement = firstObject.Element("popup-container-alignment");
                    if(alignmentTypeElement != null)
                    {
                        string alignment = alignmentTypeElement.Value;
                        switch (alignment)
                        {
                            case "top":
                                this.AlignmentType = PopupAlignmentType.TOP;
                                break;
                            case "bottom":
                                this.AlignmentType = PopupAlignmentType.BOTTOM;
                                break;
                            default:
                                break;
                        }
                    }
                }
                

                // A missing params element makes paramsElement null, so the next line throws and
                // every field read from params keeps its default.
                XElement paramsElement = firstObject.Element("params");
                // style and default-max-chars are required: a missing attribute throws, and the
                // catch leaves all following fields at their defaults.
                this.Style = paramsElement.Attribute("style").Value;

                var attCharsMax = paramsElement.Attribute("use-feature-max-chars");
                // Absent means false; a present value must be "true" or "false" in any case,
                // otherwise Boolean.Parse throws and the rest of the reading stops.
                this.UseFeatureMaxChars = (attCharsMax != null) && Boolean.Parse(attCharsMax.Value);

                var attSupportedChars = paramsElement.Attribute("use-feature-supported-chars");
                this.UseFeatureSupportedChars = (attSupportedChars != null) && Boolean.Parse(attSupportedChars.Value);

                var attDefaultSupportedChars = paramsElement.Attribute("default-supported-chars");
                this.DefaultSupportedChars = (attDefaultSupportedChars == null) ? null : attDefaultSupportedChars.Value;


                var attInvalidChars = paramsElement.Attribute("invalid-chars");
                this.InvalidCharacters = (attInvalidChars == null) ? null : attInvalidChars.Value;

                this.DefaultMaxChars = Convert.ToInt32( paramsElement.Attribute("default-max-chars").Value);

                var attHasDefaultValue = paramsElement.Attribute("has-default-value");
                this.HasDefaultValue = (attHasDefaultValue != null) && Boolean.Parse(attHasDefaultValue.Value);

                var attObscure = paramsElement.Attribute("obscure-text");
                this.ObscureText = (attObscure != null) && Boolean.Parse(attObscure.Value);

                var attPrintTimeContext = paramsElement.Attribute("print-time-context");
                this.IsPrintTimeContext = (attPrintTimeContext != null) && Boolean.Parse(attPrintTimeContext.Value);

                var attDoNotValidateHiddenMolecule = paramsElement.Attribute("do-not-validate-hidden-molecule");
                this.DoNotValidateHiddenMolecule = (attDoNotValidateHiddenMolecule != null) && Boolean.Parse(attDoNotValidateHiddenMolecule.Value);

                var attipedborder = paramsElement.Attribute("borderThickness");
                // Border thickness defaults to 2 when not given; margins and max width default to
                // 0 below.
                this.BorderThickness = (attipedborder == null) ? 2 : Int32.Parse(attipedborder.Value);

                var attipedheight = paramsElement.Attribute("height");
                // Height is left at 0 when absent.
                if (attipedheight != null)
                    this.Height = Convert.ToInt32(attipedheight.Value);

                var attMultiLineSupport = paramsElement.Attribute("multiline-support");
                this.MultiLineSupport = (attMultiLineSupport != null) && Boolean.Parse(attMultiLineSupport.Value);

                var attUseDecimals = paramsElement.Attribute("useDecimals");
                this.UseDecimals = (attUseDecimals != null) && Boolean.Parse(attUseDecimals.Value);

                var attDecimalPlaces = paramsElement.Attribute("decimalPlaces");
                this.DecimalPlaces = (attDecimalPlaces == null) ? 0 : Int32.Parse(attDecimalPlaces.Value);

                var attDecimalIncrement = paramsElement.Attribute("decimalIncrement");
                // Parsed with the invariant culture so "0.5" reads as one half whatever the
                // machine's locale; defaults to a step of 1.0.
                this.DecimalIncrement = (attDecimalIncrement == null) ? 1.0 : Double.Parse(attDecimalIncrement.Value, System.Globalization.CultureInfo.InvariantCulture);

                var attLeftMargin = paramsElement.Attribute("leftMargin");
                this.LeftMargin = (attLeftMargin == null) ? 0 : Int32.Parse(attLeftMargin.Value);

                var attRightMargin = paramsElement.Attribute("rightMargin");
                this.RightMargin = (attRightMargin == null) ? 0 : Int32.Parse(attRightMargin.Value);

                var attAcceleratorButtonVisibility = paramsElement.Attribute("accelerator-button-visibility");
                this._acceleratorButtonVisibility = (attAcceleratorButtonVisibility != null) && Boolean.Parse(attAcceleratorButtonVisibility.Value);

                var attMaxWidth = paramsElement.Attribute("maxWidth");
                this.MaxWidth = (attMaxWidth == null) ? 0 : Int32.Parse(attMaxWidth.Value);

                // Unrecognised type names silently keep NORMAL.
                this.Type = TextEditType.NORMAL;
                var attType = paramsElement.Attribute("type");
                if (attType != null)
                {
                    // The comparisons are exact and case-sensitive, so "Save-Name" or " save-name"
                    // with a leading space stays NORMAL.
                    if (attType.Value == "custom-value")
                        this.Type = TextEditType.CUSTOM_VALUE;
                    else if (attType.Value == "save-name")
                        this.Type = TextEditType.SAVE_NAME;
                    else if (attType.Value == "save-location")
                        this.Type = TextEditType.SAVE_LOCATION;
                    else if (attType.Value == "annotation-name")
                        this.Type = TextEditType.ANNOTATION_NAME;
                    else if (attType.Value == "preset-name")
                        this.Type = TextEditType.PRESET_NAME;
					else if (attType.Value == "read-only")
                        this.Type = TextEditType.READ_ONLY;
                }

                this.UpdateOnContentChange = false;
                var attUpdateOnContentChanged = paramsElement.Attribute("update-on-content-changed");
                // Unlike the Boolean.Parse flags above, only the exact text "true" enables this
                // and other text never throws.
                if (attUpdateOnContentChanged != null && attUpdateOnContentChanged.Value == "true")
                {
                    this.UpdateOnContentChange = true;
                }


                // Unrecognised validation names silently keep NONE, so a misspelt rule disables
                // validation without any error.
                this.Validation = ValidationType.NONE; // Default;
                var attValidation = paramsElement.Attribute("validation");
                if (attValidation != null)
                {
                    // This switch also matches case-sensitively, so "Not-Empty" keeps NONE.
                    switch (attValidation.Value)
                    {
                        case "not-empty":
                            this.Validation = ValidationType.NOT_EMPTY;
                            break;
                        case "not-special-chars-only":
                            this.Validation = ValidationType.NOT_SPECIAL_CHARS_ONLY;
                            break;
                        case "use-feature-range":
                            this.Validation = ValidationType.USE_FEATURE_RANGE;
                            break;
                        case "passcode":
                            this.Validation = ValidationType.PASSCODE;
                            break;
                        case "required-passcode":
                            this.Validation = ValidationType.REQUIRED_PASSCODE;
                            break;
                        case "special-pages-range":
                            this.Validation = ValidationType.SPECIAL_PAGES_RANGE;
                            break;
                        case "not-all-spaces":
                            this.Validation = ValidationType.NOT_ALL_SPACES;
                            break;
                        case "not-special-chars-job-start-message":
                            this.Validation = ValidationType.NOT_SPECIAL_CHARS_JOB_START_MESSAGE;
                            break;
                        case "not-special-chars-account-info":
                            this.Validation = ValidationType.NOT_SPECIAL_CHARS_ACCOUNT_INFO;
                            break;
                        case "one-touch-name":
                            this.Validation = ValidationType.ONE_TOUCH_NAME;
                            break;
                        default:
                            break;
                    }
                }

                var defaultValueElement = firstObject.Element("default-value");
                if (defaultValueElement != null)
                {
                    // Default value is read with a null option definitions element, so it comes
                    // only from the element's own content.
                    this.DefaultValue = DataUtility.ReadOptionFromParentElement(defaultValueElement, null);
                }


                // state-id and job-context-only come from the outer molecule element, not from
                // text-edit-molecule-data. They are read last, so any earlier error leaves StateId
                // null and IsJobContextOnly false.
                var attr = xMoleculeElement.Attribute("state-id");
                if ( attr != null )
                {
                    this.StateId = attr.Value;
                }

                var jobContextOnlyAttr = xMoleculeElement.Attribute("job-context-only");
                if (jobContextOnlyAttr != null)
                {
                    // Exact comparison, so "True" or "1" give false without throwing.
                    this.IsJobContextOnly = jobContextOnlyAttr.Value == "true";
                }
                else
                {
                    this.IsJobContextOnly = false;
                }
            }
            catch
            {
                // Failures are only asserted; the object is still constructed with whatever fields
                // were set before the error.
                ObrefenDebug.Assert(false, "Error initializing TexEditMoleculeData");
            }
        }
    }
}
