/*
 * Holds the data for a summary button molecule, built from its summary-button-molecule-data
 * element together with shared option and summary definition elements. After the feature, state-id
 * and job-context-only flag are read, SummaryData is built from all three elements. The options of
 * every SummaryItemWithOptionsData item are then gathered into one flat Options list. The action,
 * params-driven flags, presentation, needs-to-exist value and validation rule follow, and any
 * exception stops parsing at that step and is handed to ObrefenDebug.Assert.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class SummaryButtonMoleculeData
    {
        //Ctor - initialize from a MoleculeRowElement
        public SummaryButtonMoleculeData(XElement xMoleculeElement, XElement xOptionDefinitionsElement, XElement xSummaryDefinitionsElement, String verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            // Set before parsing, so the rule stays NONE whenever the validation element is absent
            // or parsing fails earlier.
            ValidationRule = ValidationType.NONE;
            InitializeFromXml(xMoleculeElement, xOptionDefinitionsElement, xSummaryDefinitionsElement);
        }

        /// <summary>
        /// SUMMARY is an alias with the same value as BUTTON, so comparing against either gives the
        /// same result.
        /// </summary>
        public enum PresentationType { BUTTON, HEADER, SUMMARY = BUTTON };
        public enum ValidationType { NONE, MUST_BE_SPECIFIED };
        //common data
        public String VerticalSpacing { get; set; }
        //StateId attribute - Represents a Molecule group identified for state changes 
        public String StateId { get; set; }
        //required data
        public CoreInterop.FeatureIdentifierClr Feature { get; set; }
        public SummaryData SummaryData { get; set; }
        //optional data
        public ActionData Action { get; set; }
        public Boolean HideInsufficientValues { get; set; }
        public PresentationType Presentation { get; set; }
        /// <summary>
        /// Null means there was no needs-to-exist attribute or its value was not recognized.
        /// </summary>
        public MoleculeBase.NeedsToExistEnum? NeedsToExistFlag { get; set; }
        //Does molecule have context-only behavior - condition on job selection
        public Boolean IsJobContextOnly { get; set; }
        public Boolean UseTransparentBackground { get; set; }

        /// <summary>
        /// Filled once during parsing; Options returns this same list instance rather than a copy.
        /// </summary>
        private readonly List<OptionData> _options = new List<OptionData>();
        public List<OptionData> Options => _options;

        /// <summary>
        /// Summary button can now have a validation rule specified in xml. If the rule is not specified in xml, it is assigned NONE.
        /// </summary>
        public ValidationType ValidationRule { get; set; }

        //Initialization from xml data
        private void InitializeFromXml(XElement xMoleculeElement, XElement xOptionDefinitionsElement, XElement xSummaryDefinitionsElement)
        {
            try
            {
                // Parse out the the core summary button molecule fields
                XElement summaryButtonMoleculeElement = xMoleculeElement.Element("summary-button-molecule-data");

                //Get Required Attributes
                Feature = DataUtility.ReadFeatureFromParentElement(summaryButtonMoleculeElement);

                XAttribute xStateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (null != xStateIdAttribute)
                {
                    StateId = xStateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                if (null != jobContextOnlyAttribute)
                {
                    // Only the exact text "true" sets the flag; absence or any other value gives
                    // false.
                    IsJobContextOnly = (jobContextOnlyAttribute.Value == "true");
                }
                else
                {
                    IsJobContextOnly = false;
                }

                //SummaryData used to display in the button surface
                SummaryData = SummaryData.InitializeFromParentElement(summaryButtonMoleculeElement, xOptionDefinitionsElement, xSummaryDefinitionsElement);

                //Collect the options of every SummaryItemWithOptions
                foreach (SummaryItemData summaryItem in SummaryData.SummaryItems)
                {
                    // Options are appended in summary-item order and duplicates across items are
                    // kept; items of other types contribute nothing.
                    if (summaryItem is SummaryItemWithOptionsData)
                    {
                        SummaryItemWithOptionsData summaryItemWithOption = summaryItem as SummaryItemWithOptionsData;
                        _options.AddRange(summaryItemWithOption.Options);
                    }
                }

                //Get Optional Attributes
                Action = DataUtility.ReadActionFromParent(summaryButtonMoleculeElement);

                HideInsufficientValues = false;
                XElement paramsElement = summaryButtonMoleculeElement.Element("params");
                if (null != paramsElement)
                {
                    XAttribute hideInsufficientValuesAttribute = paramsElement.Attribute("hide-insufficient-values");
                    if (null != hideInsufficientValuesAttribute)
                    {
                        // Only the exact text "true" hides insufficient values; false was already
                        // set above for every other case.
                        HideInsufficientValues = (hideInsufficientValuesAttribute.Value == "true");
                    }
                    XAttribute useTransparentBackground = paramsElement.Attribute("useTransparentBackground");
                    // Defaults to true when params exists but lacks the attribute. When params
                    // itself is missing, this assignment never runs and the property stays false.
                    UseTransparentBackground = (null == useTransparentBackground || bool.Parse(useTransparentBackground.Value));
                }

                // paramsElement may be null here, hence the null-conditional. Any presentation
                // value other than "header" yields BUTTON.
                XAttribute presentationAttribute = paramsElement?.Attribute("presentation");
                if (null != presentationAttribute)
                {
                    string presentation = presentationAttribute.Value;
                    switch (presentation)
                    {
                        case "header":
                            Presentation = PresentationType.HEADER;
                            break;
                        default:
                            Presentation = PresentationType.BUTTON;
                            break;
                    }
                }
                else
                {
                    Presentation = PresentationType.BUTTON;
                }

                //needs to exist
                NeedsToExistFlag = null;
                XAttribute needsToExistAttribute = paramsElement?.Attribute("needs-to-exist");
                if (null != needsToExistAttribute)
                {
                    string needsToExist = needsToExistAttribute.Value;
                    // Only "conditional", "yes" and "not-if-restricted" are recognized; other
                    // values leave the flag null.
                    switch (needsToExist)
                    {
                        case "conditional":
                            NeedsToExistFlag = MoleculeBase.NeedsToExistEnum.CONDITIONAL;
                            break;
                        case "yes":
                            NeedsToExistFlag = MoleculeBase.NeedsToExistEnum.YES;
                            break;
                        case "not-if-restricted":
                            NeedsToExistFlag = MoleculeBase.NeedsToExistEnum.NOT_IF_RESTRICTED;
                            break;
                    }

                }

                // validation
                XElement validationElement = summaryButtonMoleculeElement.Element("validation");
                // The element's text must be exactly "specified"; anything else keeps the rule at
                // NONE.
                if (null != validationElement && validationElement.Value == "specified")
                {
                    ValidationRule = ValidationType.MUST_BE_SPECIFIED;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing SummaryButtonMoleculeData");
            }
        }
    }
}
