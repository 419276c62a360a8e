/*
 * Turns summary XML into a tree of summary-line objects. SummaryMoleculeData reads a molecule's
 * feature-summary-molecule-data child: presentation kind, height, font style and empty-string
 * text. It then hands each summary-line element to SummaryData.CreateSummaryItem. Group lines call
 * that same factory for their own summary-line children, so lines can nest.
 * GetSummaryItemDataCollection flattens the tree depth-first and caches the result. Every reader
 * catches its exceptions and reports them through a debug assertion, so a partly filled object
 * comes back instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using CoreInterop;


using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Utility;


namespace Obrefen.Printers.Extensions.Common.Data
{
    public class SummaryItemWithOptionsData : SummaryItemData
    {
        public SummaryItemWithOptionsData(SummaryItemType type)
            : base(type)
            {
            }

        /// <summary>
        /// Holds the options of every id listed on the line, appended in id order; nothing here
        /// removes repeats.
        /// </summary>
        public List<OptionData> Options { get; set; }
        public bool NoMinimumSupportedValues { get; set; }
        /// <summary>
        /// Comes from the first option id whose definition yields a non-null image;
        /// CustomValueImage follows the same rule.
        /// </summary>
        public ImageData DynamicValueImage { get; set; }
        public ImageData CustomValueImage { get; set; }

        /// <summary>
        /// The line types under the names the stock library uses: a line from options shows the
        /// selected option.
        /// </summary>
        public static class SummaryType
        {
            public const SummaryItemType FROM_OPTIONS = SummaryItemType.SELECTED_OPTION;
        }

        // Static methods

        static internal SummaryItemData CreateFromSummaryItemElement(XElement summaryItemElement, SummaryItemType type, XElement xOptionDefinitionsElement)
        {
            // Created before the try so that a failure part way still returns this object, with
            // the properties read so far and defaults for the rest.
            SummaryItemWithOptionsData summary = new SummaryItemWithOptionsData(type);

            try
            {
                summary.Feature = DataUtility.ReadFeatureFromParentElement(summaryItemElement);

                summary.FeatureName = DataUtility.ReadFeatureNameFromParentElement(summaryItemElement);
                summary.IgnoreContext = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "ignore-context", false);
                summary.IsRequired = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "required", false);

                summary.Options = new List<OptionData>();

                List<string> optionIds = DataUtility.ReadOptionIdsFromParentElement(summaryItemElement);

                // Of the values each id reports through out parameters, only the two images are
                // copied onto the line.
                foreach ( string optionId in optionIds )
                {
                    bool hasNoneOption;
                    ImageData dynamicValueImage;
                    bool noMinimumSupportedValues;
                    ImageData customValueImage;
                    ActionData customAction;
                    summary.Options.AddRange(DataUtility.ReadOptionsFromParentElement(optionId, xOptionDefinitionsElement, out hasNoneOption, out dynamicValueImage, out noMinimumSupportedValues, out customValueImage, out customAction));
                    // Keeps the first non-null image: for ids A (no image), B (image b) and C
                    // (image c) the line gets b.
                    if (summary.DynamicValueImage == null)
                        summary.DynamicValueImage = dynamicValueImage;
                    if (summary.CustomValueImage == null)
                        summary.CustomValueImage = customValueImage;
                }

                var xAttribute = summaryItemElement.Attribute("state-id");
                if (xAttribute != null)
                {
                    summary.StateId = xAttribute.Value;
                }

                var xAttribute2 = summaryItemElement.Attribute("hide-if-unspecified");
                if (xAttribute2 != null)
                {
                    // Only the exact lowercase text "true" counts, so "True" or "1" give false.
                    summary.HideIfUnspecified = xAttribute2.Value == "true";
                }
                else
                {
                    summary.HideIfUnspecified = false;
                }

                // Resolved against the option definitions element, not only the line element.
                summary.UnspecifiedOption = DataUtility.ReadUnspecifiedOptionValueFromParentElement(summaryItemElement, xOptionDefinitionsElement);
                summary.IsForSummaryPurposesOnly = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "for-summary-purposes-only", false);
                // Read from the summary-line element's own attribute, defaulting to false.
                summary.NoMinimumSupportedValues = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "no-minimum-supported-values", false);
            }
            catch (Exception e)
            {
                // Not rethrown; the caller receives the partly filled summary.
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromSummaryItemElement: " + e.Message);
            }

            return summary;
        }
    }

    public class SummaryItemGroupData : SummaryItemData
    {
        public SummaryItemGroupData(SummaryItemType type)
            : base(type)
        {
        }

        public List<SummaryItemData> Children { get; set; }

        // Static methods

        static internal SummaryItemData CreateFromSummaryItemElement(XElement summaryItemElement, SummaryItemType type, XElement xOptionDefinitionsElement)
        {
            SummaryItemGroupData summary = new SummaryItemGroupData(type);

            try
            {
                summary.Feature = DataUtility.ReadFeatureFromParentElement(summaryItemElement);

                summary.FeatureName = DataUtility.ReadFeatureNameFromParentElement(summaryItemElement);

                // Children stays empty when the group element has no summary-line children.
                summary.Children = new List<SummaryItemData>();

                // Only direct summary-line children are taken here; deeper levels are reached when
                // each child is built.
                IEnumerable<XElement> childSummaryLinesElements = summaryItemElement.Elements("summary-line");

                foreach (XElement childSummaryLineElement in childSummaryLinesElements)
                {
                    // Goes back through the shared factory, so a child can itself be a group; the
                    // code puts no limit on nesting depth.
                    SummaryItemData child = SummaryData.CreateSummaryItem(childSummaryLineElement, xOptionDefinitionsElement);
                    summary.Children.Add(child);
                }

                var xAttribute = summaryItemElement.Attribute("state-id");
                if (xAttribute != null)
                {
                    summary.StateId = xAttribute.Value;
                }

                var xAttribute2 = summaryItemElement.Attribute("hide-if-unspecified");
                if (xAttribute2 != null)
                {
                    // Same exact "true" match as the other boolean attributes.
                    summary.HideIfUnspecified = xAttribute2.Value == "true";
                }
                else
                {
                    summary.HideIfUnspecified = false;
                }

                var xAttribute3 = summaryItemElement.Attribute("group-font-weight");
                if (xAttribute3 != null)
                {
                    summary.FontWeight = xAttribute3.Value;
                }
                else
                {
                    // Groups default to bold when group-font-weight is absent.
                    summary.FontWeight = "bold";
                }

                var xAttribute4 = summaryItemElement.Attribute("blank-line-after-group");
                if (xAttribute4 != null)
                {
                    summary.BlankLineAfterGroup = xAttribute4.Value == "true";
                }
                else
                {
                    summary.BlankLineAfterGroup = false;
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromSummaryItemElement: " + e.Message);
            }

            return summary;
        }
    }

    public class SummaryMoleculeData
    {
        // Private 

        List<SummaryItemData> _allSummaryLines = null;

        // Constructor(s)

        public SummaryMoleculeData(XElement xMoleculeElement, XElement xOptionDefinitionsElement, string verticalSpacing)
        {
            // Set before InitializeFromXml, which never touches it, so it comes only from the
            // caller.
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement, xOptionDefinitionsElement);
        }

        // Properties

        public string VerticalSpacing { get; set; }

        public string StateId { get; set; }

        public SummaryData.SummaryPresentationType PresentationType { get; set; }

        public int Height { get; set; }

        public List<SummaryItemData> SummaryLines { get; set; }

        public string DefaultFontStyle { get; set; }

        public StringData EmptyString { get; set; }

        // Public methods

        public List<SummaryItemData> GetSummaryItemDataCollection()
        {
            // The flat list is built once, on the first call. Later changes to SummaryLines or to
            // any group's Children are not reflected. Every caller receives the same list
            // instance. SummaryLines must be set before the first call; it stays null if
            // initialization failed before it was assigned.
            if (this._allSummaryLines == null)
            {
                this._allSummaryLines = new List<SummaryItemData>();

                foreach (SummaryItemData data in this.SummaryLines)
                {
                    this._allSummaryLines.Add(data);
                    // Pre-order walk: [A, G(B, H(C)), D] flattens to A, G, B, H, C, D, with each
                    // group listed before its children.
                    if (data is SummaryItemGroupData)
                    {
                        this.AddGroupDataSummaryLines(data as SummaryItemGroupData);
                    }
                }
            }
            return this._allSummaryLines;
        }

        // Private methods

        private void AddGroupDataSummaryLines(SummaryItemGroupData summaryItemGroupData)
        {
            // The caller has already added the group itself, so only its children are appended
            // here, each subgroup followed at once by its own children.
            foreach (SummaryItemData data in summaryItemGroupData.Children)
            {
                this._allSummaryLines.Add(data);
                if ( data is SummaryItemGroupData )
                {
                    this.AddGroupDataSummaryLines(data as SummaryItemGroupData);
                }
            }
        }
        
        private void InitializeFromXml(XElement xMoleculeElement, XElement xOptionDefinitionsElement)
        {
            try
            {
                // If this child is missing, the next line throws, and the catch below ends
                // initialization with defaults.
                XElement xFeatureSummaryMoleculeDataElement = xMoleculeElement.Element("feature-summary-molecule-data");

                XElement presentationElement = xFeatureSummaryMoleculeDataElement.Element("presentation");
                string presentation = presentationElement.Value;

                // An unrecognized value only asserts, leaving PresentationType at the enum's
                // default value.
                switch (presentation)
                {
                    case "standard-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.STANDARD_SUMMARY;
                        break;
                    case "custom-color-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.CUSTOM_COLOR_SUMMARY;
                        break;
                    case "special-pages-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.SPECIAL_PAGES_SUMMARY;
                        break;
                    case "annotations-list-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.ANNOTATIONS_LIST_SUMMARY;
                        break;
                    case "stock-library-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.STOCK_LIBRARY_SUMMARY;
                        break;
                    case "no-header-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.NO_HEADER_SUMMARY;
                        break;
                    case "spot-colorant-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.SPOT_COLORANT_SUMMARY;
                        break;
                    case "fax-sender-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.FAX_SENDER_SUMMARY;
                        break;
                    case "fax-send-time-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.FAX_SEND_TIME_SUMMARY;
                        break;
                    case "recipient-list-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.FAX_RECIPIENTS_LIST_SUMMARY;
                        break;
                    case "fax-cover-sheet-recipients-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.FAX_COVER_SHEET_RECIPIENTS_SUMMARY;
                        break;
                    case "value-summary":
                        this.PresentationType = SummaryData.SummaryPresentationType.VALUE_SUMMARY;
                        break;
                    default:
                         ObrefenDebug.Assert(false, "Unhandled presentation type: " + presentation);
                        break;
                }

                XElement heightElement = xFeatureSummaryMoleculeDataElement.Element("height");
                ObrefenDebug.Assert(heightElement != null, "Height element missing from UI data!");
                if (heightElement != null)
                {
                    // A non-numeric value makes Int32.Parse throw FormatException, which skips
                    // everything after it, including SummaryLines.
                    this.Height = Int32.Parse(heightElement.Value);
                }
                else
                {
                    // A missing height element gives 0 after the assertion.
                    this.Height = 0;
                }

                XElement defaultFontStyleElement = xFeatureSummaryMoleculeDataElement.Element("default-font-style");
                ObrefenDebug.Assert(defaultFontStyleElement != null, "Default font style element missing from UI data!");
                // No null check follows the assertion here, so a missing element throws and is
                // handled by the catch.
                this.DefaultFontStyle = defaultFontStyleElement.Value;

                EmptyString = DataUtility.ReadStringDataFromGrandparentElement(xFeatureSummaryMoleculeDataElement, "empty-string", true);

                // Lines keep document order; each one's concrete type is chosen by the factory.
                this.SummaryLines = new List<SummaryItemData>();

                IEnumerable<XElement> summaryLinesElements = xFeatureSummaryMoleculeDataElement.Elements("summary-line");

                foreach (XElement summaryLineElement in summaryLinesElements)
                {
                    SummaryItemData summaryItemData = SummaryData.CreateSummaryItem(summaryLineElement, xOptionDefinitionsElement);
                    this.SummaryLines.Add(summaryItemData);
                }

                // Read from the molecule element itself, not from its data child; StateId stays
                // null if absent.
                var xAttribute = xMoleculeElement.Attribute("state-id");
                if (xAttribute != null)
                {
                    this.StateId = xAttribute.Value;
                }
            }
            catch
            {
                // The bare catch discards the exception, keeping whatever properties were set
                // before it.
                ObrefenDebug.Assert(false, "Error initializing SummaryMoleculeData");
            }
        }
    }
}
