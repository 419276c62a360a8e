namespace Obrefen.Printers.Extensions.Common.Data
{
    using System.Linq;
    using System.Xml.Linq;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Utility;

    /// <summary>
    /// Represents a single line on a summary. This may be one of several options based on the summary type.
    /// </summary>
    public class SummaryItemData
    {
        /// <summary>
        /// Contains components of the selected option, if any, in a summary item.
        /// </summary>
        public enum SummaryItemType
        {
            /// <summary>
            /// Only the value for the selected option is readable
            /// </summary>
            SELECTED_OPTION = 0,

            /// <summary>
            /// Something that only displays on the list with a toggle indicating that it is on or off (e.g. Annotation, Check Marks, Featured Margin)
            /// </summary>
            TOGGLE = 1,

            /// <summary>
            /// A feature that has a list of categories (C1, 0, P)
            /// </summary>
            DFA_FINISHING = 2,

            /// <summary>
            /// A media weight that displays list of types as well as weights
            /// </summary>
            MEDIA_WEIGHT = 3,

            /// <summary>
            /// Media based on a name with sub-groups, such as Plain
            /// </summary>
            MEDIA_BY_NAME = 4,

            /// <summary>
            /// Inserter Tray and Media Weight
            /// </summary>
            INSERTER_TRAY = 5,

            /// <summary>
            /// A group that has a list of settings underneath it
            /// </summary>
            GROUP = 6,

            /// <summary>
            /// A string 
            /// </summary>
            STRING = 7,

            /// <summary>
            /// An integer
            /// </summary>
            INTEGER = 8,

            /// <summary>
            /// A dimension value
            /// </summary>
            DIMENSION = 9,

            /// <summary>
            /// Only the value for the boolean selected option is readable
            /// </summary>
            BOOLEAN = 10,

            /// <summary>
            /// A collection value readable as a collection of digital media names.
            /// </summary>
            COLLECTION = 11,

            /// <summary>
            /// Coating type effects paper, weight and tray summary.
            /// </summary>
            COATING_TYPE = 12,

            /// <summary>
            /// Image shift requires a tray.
            /// </summary>
            IMAGE_SHIFT = 13,

            /// <summary>
            /// Paper attribute which includes paper tray/size/category/plexity and container source 
            /// (find me paper/special page) media id
            /// </summary>
            INSERTS = 14,

            /// <summary>
            /// Paper attribute for front cover.
            /// </summary>
            FRONT_COVER = 15,

            /// <summary>
            /// Paper attribute for back cover.
            /// </summary>
            BACK_COVER = 16,

            /// <summary>
            /// Paper attribute for cover.
            /// </summary>
            COVER = 17,

            /// <summary>
            /// Exceptions for a particular page
            /// </summary>
            EXCEPTIONS = 18,

            /// <summary>
            /// Annotations for a particular page
            /// </summary>
            ANNOTATIONS = 19,

            /// <summary>
            /// Host name and port - Used in Folder Summary
            /// </summary>
            HOST_NAME_AND_PORT = 20,

            /// <summary>
            /// Used in Devices Summary
            /// </summary>
            PRESETS = 21,
           
            /// <summary>
            /// Device Model Used in Device Summary summary
            /// </summary>
            DEVICE_MODEL = 22,

            /// <summary>
            /// Used to display passcode protection
            /// </summary>
            PASSCODE = 23,

            /// <summary>
            /// Used to display save context attribute
            /// </summary>
            SAVE_CONTEXT = 24,

            /// <summary>
            /// Summary to display combined values from two features
            /// </summary>
            FEATURE_AND_VALUE = 25,

            /// <summary>
            /// Tray item used to display paper summary.
            /// </summary>
            PAPER_TRAY = 26,

            /// <summary>
            /// Paper attribute which includes paper tray/size/category/plexity and container source 
            /// (find me paper/special page) media id
            /// </summary>
            PAPER_ATTRIBUTE = 27,

            /// <summary>
            /// Combined values from two features, Used in Condensed Views.
            /// </summary>
            NON_JOB_PAPER_ATTRIBUTE = 28,

            /// <summary>
            /// This item type just reads and displays the feature display name from system data
            /// </summary>
            FEATURE_NAME = 29,

            /// <summary>
            /// This is used for the Special Pages Summary.
            /// </summary>
            SPECIAL_PAGE_VALUE = 30,

            /// <summary>
            /// This item reads and displays the value of a feature as well as the string name from UI data.
            /// </summary>
            SPECIFIED_FEATURE_AND_VALUE = 31,

            /// <summary>
            /// This item reads and displays non default values.
            /// </summary>
            NON_DEFAULT_VALUE = 32,

            /// <summary>
            /// This item reads and displays the Hex value and the perceived color.
            /// </summary>
            CUSTOM_COLOR = 33,

            /// <summary>
            /// Used by the Scan Filename summary
            /// </summary>
            SCAN_FILENAME = 34,            

            /// <summary>
            /// Custom UI for when a feature is set to AUTO, such as for media
            /// </summary>
            AUTO_SELECT = 35,
            OVERLAY = 36
        };  

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryItemData"/> class.
        /// </summary>
        /// <param name="type">the type of the summary item</param>
        public SummaryItemData(SummaryItemType type)
        {
            // Type is the only value set when constructing. Every other property keeps its
            // default, with null references and false flags, until the builders fill it in.
            this.Type = type;
        }

        /// <summary>
        /// Gets or Sets the summary item type.
        /// </summary>
        public SummaryItemType Type { get; set; }

        /// <summary>
        /// Gets or sets the feature for this summary item.
        /// </summary>
        public FeatureIdentifierClr Feature { get; set; }

        /// <summary>
        /// Gets or sets the text name used as a label in the summary display.
        /// </summary>
        public StringData FeatureName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to display or hide this summary item if Check Marks is hidden on the non-job summary screen.
        /// The default is displayed.
        /// </summary>
        public bool IgnoreContext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this option is only used in summaries.
        /// </summary>
        public bool IsForSummaryPurposesOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this feature must have a value to be used. Only used for
        /// validating not-null options in a summary.
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Gets or sets a state ID to use UI context to obtain the value/active state and validation result.
        /// This is used when we need to show state for a state rather than the setting in a feature/value value.
        /// </summary>
        public string StateId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show values if the UI picks the unspecified state. This
        /// is used when we need to show the state for a value is unspecified instead
        /// </summary>
        public bool HideIfUnspecified { get; set; }

        /// <summary>
        /// Gets or sets the string name of the weight to show.
        /// </summary>
        public string FontWeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to add a blank line after this group item when rendering it as a summary item.
        /// </summary>
        public bool BlankLineAfterGroup { get; set; }

        /// <summary>
        /// Gets or sets the unspecified string name of the weight to show.
        /// </summary>
        public OptionData UnspecifiedOption { get; set; }

        /// <summary>
        /// Creates a summary item based on the data in a parent element
        /// </summary>
        /// <param name="summaryItemElement">The parent element we will read to get our data.</param>
        /// <param name="type">the type of the summary item</param>
        /// <returns>A new summary item</returns>
        internal static SummaryItemData CreateFromParentElement(XElement summaryItemElement, SummaryItemType type)
        {
            // The item is created before parsing so that a partial read still returns an object of
            // the right type. Fields read before an exception keep their values and later ones
            // stay at their defaults.
            SummaryItemData summaryItemData = new SummaryItemData(type);
            try
            {
                // The order of the reads matters on failure: if reading the feature throws, the
                // name, the flags and the state id are never read.
                summaryItemData.Feature = DataUtility.ReadFeatureFromParentElement(summaryItemElement);

                summaryItemData.FeatureName = DataUtility.ReadFeatureNameFromParentElement(summaryItemElement);

                // A missing ignore-context or required attribute defaults to false.
                summaryItemData.IgnoreContext = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "ignore-context", false);

                summaryItemData.IsRequired = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "required", false);

                // Null is passed as the fallback, so when no unspecified value is given the option
                // stays null.
                summaryItemData.UnspecifiedOption = DataUtility.ReadUnspecifiedOptionValueFromParentElement(summaryItemElement, null);

                // When the attribute is absent StateId stays null; an empty attribute gives an
                // empty string, not null.
                XAttribute stateAttribute = summaryItemElement.Attribute("state-id");
                if (stateAttribute != null)
                {
                    summaryItemData.StateId = (string)stateAttribute.Value;
                }

                XAttribute hideIfUnspecifiedAttribute = summaryItemElement.Attribute("hide-if-unspecified");
                if (hideIfUnspecifiedAttribute != null)
                {
                    // Only the exact lowercase text "true" turns this on; "True" or "1" leave it
                    // false, unlike the shared boolean reader used for the other flags.
                    summaryItemData.HideIfUnspecified = hideIfUnspecifiedAttribute.Value == "true";
                }
                else
                {
                    summaryItemData.HideIfUnspecified = false;
                }

                // This flag is read last, so any earlier exception leaves it false even when the
                // attribute says otherwise.
                summaryItemData.IsForSummaryPurposesOnly = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "for-summary-purposes-only", false);
            }
            catch (System.Exception e)
            {
                // The fault is reported only in debug builds; the partly filled item is still
                // returned, not null.
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromParentElement: " + e.Message);
            }

            return summaryItemData;
        }
    }
}
