/*
 * Holds the settings for a passcode input molecule, read from its passcode-molecule-data element
 * during construction. The required feature comes first, then params supply validation, margins
 * and placeholder texts. An optional mask feature brings a true/false option pair, exposed as
 * MaskOnOptionData and MaskOffOptionData, and labels, the toast message, state-id and
 * job-context-only follow. Any exception stops parsing at that point, leaves later properties at
 * their defaults and is handed to ObrefenDebug.Assert.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class PasscodeMoleculeData
    {
        //Optional member data
        private OptionData _trueOptionData;
        /// <summary>
        /// Filled only when a mask feature is present; otherwise both stay null.
        /// </summary>
        private OptionData _falseOptionData;

        //Constructor - must have an xml molecule element as input
        public PasscodeMoleculeData(XElement xMoleculeElement, String verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

        //Initialization from xml data
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement passcodeMoleculeDataElement = xMoleculeElement.Element("passcode-molecule-data");

                //Required member data
                Feature = DataUtility.ReadFeatureFromParentElement(passcodeMoleculeDataElement);

                //Although none of these vars is required to contain a value, default values are set on
                XElement paramsElement = passcodeMoleculeDataElement.Element("params");
                // Set before params is checked, so NONE holds when params or its validation
                // attribute is absent or when the value is anything but "required-passcode". No
                // other ValidationType is produced here.
                Validation = ValidationType.NONE;
                if (paramsElement != null)
                {
                    var xValidationAttribute = paramsElement.Attribute("validation");
                    if (null != xValidationAttribute)
                    {
                        if ("required-passcode" == xValidationAttribute.Value)
                        {
                            Validation = ValidationType.REQUIRED_PASSCODE;
                        }
                    }

                    //LeftMargin RightMargin
                    XAttribute xLeftMarginAttribute = paramsElement.Attribute("leftMargin");
                    // int.Parse throws on non-numeric text such as "10px", and the catch below
                    // then skips all remaining parsing. An absent margin reads as 0.
                    LeftMargin = (xLeftMarginAttribute == null) ? 0 : int.Parse(xLeftMarginAttribute.Value);

                    XAttribute xRightMarginAttribute = paramsElement.Attribute("rightMargin");
                    RightMargin = (xRightMarginAttribute == null) ? 0 : int.Parse(xRightMarginAttribute.Value);

                    //Placeholder Text
                    XAttribute xPlaceholderText = paramsElement.Attribute("placeholderText");
                    PlaceholderText = xPlaceholderText?.Value;

                    //Secondary Placeholder Text
                    var xSecondaryPlaceholderText = paramsElement.Attribute("secondaryPlaceholderText");
                    SecondaryPlaceHolderText = xSecondaryPlaceholderText?.Value;
                }

                // The mask options are read only when this optional feature is found. In that case
                // the true-false-options element with both true-option and false-option children
                // must exist, or the chained Element calls throw.
                MaskFeature = DataUtility.ReadOptionalFeatureFromParentElement("mask-feature", passcodeMoleculeDataElement);
                if (null != MaskFeature)
                {
                    XElement trueOptionElement = passcodeMoleculeDataElement.Element("true-false-options").Element("true-option").Element("option");
                    XElement falseOptionElement = passcodeMoleculeDataElement.Element("true-false-options").Element("false-option").Element("option");

                    _trueOptionData = DataUtility.ReadOptionFromParentElement(trueOptionElement);
                    _falseOptionData = DataUtility.ReadOptionFromParentElement(falseOptionElement);
                }

                ToastMessage = DataUtility.ReadToastMessageFromParentElement(passcodeMoleculeDataElement);

                Label = DataUtility.ReadLabelFromParentElement(passcodeMoleculeDataElement);

                // SecondaryLabel and RangeLabel use the same grandparent read with the same flag
                // argument and differ only by element name.
                SecondaryLabel = DataUtility.ReadStringDataFromGrandparentElement(passcodeMoleculeDataElement, "secondary-label", true);

                RangeLabel = DataUtility.ReadStringDataFromGrandparentElement(passcodeMoleculeDataElement, "range-label", true);

                XAttribute xStateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (null != xStateIdAttribute)
                {
                    StateId = xStateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                if (null != jobContextOnlyAttribute)
                {
                    // Only the exact text "true" sets the flag; any other value, or no attribute,
                    // leaves it false.
                    IsJobContextOnly = (jobContextOnlyAttribute.Value == "true");
                }
                else
                {
                    IsJobContextOnly = false;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing PasscodeMoleculeData");
            }
        }

        /// <summary>
        /// Of these values, only NONE and REQUIRED_PASSCODE are assigned by this class's parser.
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
            NOT_SPECIAL_CHARS_ACCOUNT_INFO
        };
        //optional member data
        public OptionData MaskOnOptionData => _trueOptionData;
        public OptionData MaskOffOptionData => _falseOptionData;

        //required member data
        public CoreInterop.FeatureIdentifierClr Feature { get; set; }

        public ValidationType Validation { get; set; }

        public CoreInterop.FeatureIdentifierClr MaskFeature { get; set; }

        public StringData Label { get; set; }

        public StringData SecondaryLabel { get; set; }

        //common member data
        public String StateId { get; set; }

        public String VerticalSpacing { get; set; }

        public Boolean IsJobContextOnly { get; set; }

        public StringData ToastMessage { get; set; }

        public StringData RangeLabel { get; set; }

        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public String PlaceholderText { get; set; }

        public String SecondaryPlaceHolderText { get; set; }

    }
}
