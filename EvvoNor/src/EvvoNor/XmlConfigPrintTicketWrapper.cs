/*
 * Maps printer features to and from a SystemPrintingPrintTicket, exposing each as a ValueEnum
 * property. Behind each property sits one of four stores: standard print ticket properties, named
 * option or string features matched through the option value dictionary, an XML payload held by a
 * cached XmlConfigCpssPayloadWrapper, or a base64 complete-doc-settings blob reached through a
 * lazily created owner. Setters write only when the value differs, and they raise dirty flags and
 * append a token to ChangedFields. Edits to the payload and to the blob stay in memory until
 * ConvertPrintTicketToDevMode writes them into the ticket, converts it and clears the tracking
 * state.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Printing;
using System.Printing.Interop;

using Microsoft.Samples.Printing.PrinterExtension;

using ObbeNo;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;
using VersionAndDate;

using VoyagerDesktopUtilities.PrintTicketUtilities;

namespace EvvoNor
{
    /// <summary>
    /// Holds one print ticket for its lifetime; the payload wrapper and the complete-doc-settings
    /// owner are built on first use and reused until conversion or disposal.
    /// </summary>
    public class XmlConfigPrintTicketWrapper : IDisposable
    {
        #region Member variables

        /// <summary>
        /// Used to report parse failures and features that cannot be set; it is never null-checked
        /// before use.
        /// </summary>
        private Logger m_logger = null;

        private SystemPrintingPrintTicket m_systemPrintingPrintTicket = null;

        /// <summary>
        /// Created on first access through the OptionValueDictionary property, then shared by every
        /// option lookup.
        /// </summary>
        private XmlConfigOptionValueDictionary m_optionValueDictionary = null;
        /// <summary>
        /// Parsed once from the ticket's XML and cached. Conversion resets its change tracking but
        /// keeps the instance, so later edits build on the same document.
        /// </summary>
        private XmlConfigCpssPayloadWrapper m_jobObrefenPublicDocSettingsWrapper = null;

        /// <summary>
        /// Owns the native complete-doc-settings object. ConvertPrintTicketToDevMode disposes it
        /// and sets it to null so that the next access re-reads the newly written ticket.
        /// </summary>
        private JobObrefenCompleteDocSettingsOwner m_jobObrefenCompleteDocSettingsOwner = null;
        /// <summary>
        /// Kept apart from m_fDirty because only this flag makes conversion re-encode the complete
        /// doc settings into the ticket.
        /// </summary>
        private Boolean m_fJobObrefenCompleteDocSettingsIsDirty = false;

        /// <summary>
        /// Set by setters that write directly to the ticket or the blob, and cleared only by
        /// ConvertPrintTicketToDevMode.
        /// </summary>
        private Boolean m_fDirty = false;
        /// <summary>
        /// Space-separated tokens such as "PagesPerSheet=4 " that accumulate across setters until
        /// conversion resets the string to empty.
        /// </summary>
        private string m_sChangedFields = "";

        // The top level element name elements we create
        private static String ksCreatorNameAttributes = "creator-name-attributes";
        /// <summary>
        /// ConvertPrintTicketToDevMode replaces this element on every flush of a changed payload; a
        /// newly built payload does not contain it.
        /// </summary>
        private static String ksCreatorVersionAttributes = "creator-version-attributes";
        /// <summary>
        /// Added only to a newly built payload; it is never updated afterwards.
        /// </summary>
        private static String ksCreatorNamePdl = "creator-name-pdl";
        /// <summary>
        /// Added as an empty element with xml:space preserve when a new payload is built.
        /// </summary>
        private static String ksCreatorVersionPdl = "creator-version-pdl";

        /// <summary>
        /// Conversion checks for this marker so that the version prefix is added only once.
        /// </summary>
        private static String ksXmlConfigVersionFlag = "XMLConfig";

        /// <summary>
        /// Gives "(XMLConfig " + the version string without its date + ") ". It is prepended to the
        /// stored creator version when the marker is absent.
        /// </summary>
        private static String ksXmlConfigVersionPrefix = "(" + ksXmlConfigVersionFlag + " " +
                                                            VersionAndDate.VersionAndDate.XABOUT_BOX_VERSION_WO_DATE_STRING + ") ";
        #endregion

        #region Constructors

        /// <summary>
        /// Stores both references as given. Nothing is read from the ticket until a property or
        /// method needs it.
        /// </summary>
        public XmlConfigPrintTicketWrapper(Logger logger, SystemPrintingPrintTicket theSystemPrintingPrintTicket)
        {
            m_logger = logger;
            m_systemPrintingPrintTicket = theSystemPrintingPrintTicket;
        }
        #endregion

        #region Properties

        // True if we've modified the PrintTicket.
        public Boolean IsPrintTicketChanged
        {
            // Reading this property can create the payload wrapper, and a default payload is built
            // when the ticket has none.
            get
            {
                // Ticket-level changes, unflushed blob edits and unflushed payload edits each
                // count, so edits not yet written by conversion still report true.
                return m_fDirty ||
                       m_systemPrintingPrintTicket.PrintTicketChanged ||
                       m_fJobObrefenCompleteDocSettingsIsDirty ||
                       GetJobObrefenPublicDocSettingsFromPrintTicket().IsCpssPayloadChanged;
            }
        }

        // When we change the underlying PrintTicket we record a string that shows what's changed, so that
        // callers can ask later what's changed.
        public String ChangedFields
        {
            // Reports the tokens collected since the last conversion; this is empty right after
            // ConvertPrintTicketToDevMode.
            get
            {
                return m_sChangedFields;
            }
        }

        #endregion

        #region Assorted Methods

        /// <summary>
        /// Flushes pending state into the ticket in a fixed order (payload XML first, then the
        /// complete doc settings), converts the ticket, and then clears m_fDirty and ChangedFields.
        /// Setting the ticket directly and converting skips both flushes.
        /// </summary>
        public Byte[] ConvertPrintTicketToDevMode(PrintTicketConverter ptConverter,
                                                                   BaseDevModeType devModeType)
        {
            var jobObrefenPublicDocSettings = GetJobObrefenPublicDocSettingsFromPrintTicket();
            // The payload is rewritten only when it changed, so an untouched payload keeps its
            // existing creator version element.
            if (jobObrefenPublicDocSettings.IsCpssPayloadChanged)
            {
                XDocument jobObrefenPublicDocSettingsDocument = jobObrefenPublicDocSettings.CpssPayloadXDocument;
                XElement rootElement = jobObrefenPublicDocSettingsDocument.Root;

                // remove old creator-version-attributes node and save its value if present
                String ksCreatorVersionNumber = "";
                // Descendants finds matches at any depth. Remove below deletes all of them, and a
                // single new element is then added directly under the root.
                var creatorVersionAttributesElements = rootElement.Descendants(ksCreatorVersionAttributes);
                // Only the first match supplies the kept value; any further duplicates are
                // dropped.
                if (creatorVersionAttributesElements != null && creatorVersionAttributesElements.Count() >  0)
                {
                    ksCreatorVersionNumber = creatorVersionAttributesElements.First().Value;
                    creatorVersionAttributesElements.Remove();
                }

                // An element that was missing or empty falls back to the full version string
                // including its date.
                if (ksCreatorVersionNumber.Length == 0)
                {
                    // If we don't have something in there already, start with our complete version and date string
                    ksCreatorVersionNumber = VersionAndDate.VersionAndDate.XABOUT_BOX_VERSION_STRING;
                }

                // If we don't already have the revision number, push it to the front
                if (!ksCreatorVersionNumber.Contains(ksXmlConfigVersionFlag))
                {
                    // Example: a stored value "5.1" without the marker becomes the prefix followed
                    // by "5.1"; a value that already contains "XMLConfig" is kept unchanged.
                    ksCreatorVersionNumber = ksXmlConfigVersionPrefix + ksCreatorVersionNumber;
                }

                // Add versions to document, first the attributes version
                rootElement.Add(new XElement(ksCreatorVersionAttributes, ksCreatorVersionNumber,
                                    new XAttribute(XNamespace.Xml + "space", "preserve")));

                // then save the document
                jobObrefenPublicDocSettings.CpssPayloadXDocument = jobObrefenPublicDocSettingsDocument;

                // and extract the CpssPayload XML to put into the PrintTicket
                String jobObrefenPublicDocSettingsString = jobObrefenPublicDocSettings.GetCpssPayloadAndResetChangeTracking();
                // GetCpssPayloadAndResetChangeTracking clears IsCpssPayloadChanged, so a second
                // conversion without new edits skips this branch.
                m_systemPrintingPrintTicket.SetJobObrefenPublicDocSettingsXml(jobObrefenPublicDocSettingsString);
            }

            // This flag is cleared even when the blob cannot be obtained, so pending blob edits
            // are dropped in that case.
            if (m_fJobObrefenCompleteDocSettingsIsDirty)
            {
                // This returns the same owner that holds the in-memory edits, which are the edits
                // being encoded.
                JobObrefenCompleteDocSettingsClr completeDocSettings = TryGetJobObrefenCompleteDocSettings();
                if (completeDocSettings != null)
                {
                    // Stash the newly formed CompleteDocSettings so we can set them...
                    string newBase64DocSettings = completeDocSettings.GetBase64EncodedCompleteDocSettings();
                    
                    //...and set them
                    m_systemPrintingPrintTicket.SetCurrentValueBase64EncodedCompleteDocSettings(newBase64DocSettings);
                    
                    // Then dispose of the managed JobObrefenCompleteDocSettings object...
                    m_jobObrefenCompleteDocSettingsOwner.Dispose(true);

                    // ...and make sure we don't use it again, we'll regenerated it at the next call to set a feature.
                    m_jobObrefenCompleteDocSettingsOwner = null;
                }
                // Cleared after the flush so that IsPrintTicketChanged stops counting the blob.
                m_fJobObrefenCompleteDocSettingsIsDirty = false;
            }

            // Runs after both flushes so that the devmode reflects the payload and blob edits.
            var newDevMode = m_systemPrintingPrintTicket.ConvertPrintTicketToDevMode(ptConverter, devModeType);
            m_fDirty = false;
            m_sChangedFields = "";

            return newDevMode;
        }
        #endregion

        #region Feature Properties

        // Output Features
        public ValueEnum TwoSidedPrinting
        {
            // A null duplex setting, Unknown and any unlisted value all read as the machine
            // default.
            get
            {
                Duplexing? xpsDuplexingSetting = m_systemPrintingPrintTicket.Duplexing;
                if (xpsDuplexingSetting == null)
                {
                    // Default to the machine's settings
                    return ValueEnum.ValueMachineDefault;
                }

                switch (xpsDuplexingSetting)
                {
                    case Duplexing.OneSided:
                        return ValueEnum.ValueOneSidedDuplexing;
                    case Duplexing.TwoSidedLongEdge:
                        return ValueEnum.ValueTwoSidedDuplexingPortrait;
                    case Duplexing.TwoSidedShortEdge:
                        return ValueEnum.ValueTwoSidedDuplexingLandscape;
                    case Duplexing.Unknown:
                    default:
                        // Default to the machine's settings
                        return ValueEnum.ValueMachineDefault;
                }
            }
            // Does nothing when the ticket does not support the feature, so no dirty flag or
            // change token is recorded.
            set
            {
                string ksTwoSidedPrinting = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksTwoSidedPrinting);
                if (!m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(ksTwoSidedPrinting))
                {
                    return;
                }

                Duplexing? xpsDuplexingSetting = m_systemPrintingPrintTicket.Duplexing;
                Duplexing xpsTwosidedSetting = Duplexing.Unknown;
                // ValueMachineDefault and any unlisted value write Unknown rather than leaving the
                // setting absent.
                switch (value)
                {
                    case ValueEnum.ValueOneSidedDuplexing:
                        xpsTwosidedSetting = Duplexing.OneSided;
                        break;
                    case ValueEnum.ValueTwoSidedDuplexingPortrait:
                        xpsTwosidedSetting = Duplexing.TwoSidedLongEdge;
                        break;
                    case ValueEnum.ValueTwoSidedDuplexingLandscape:
                        xpsTwosidedSetting = Duplexing.TwoSidedShortEdge;
                        break;
                    // Example: a current TwoSidedShortEdge stays TwoSidedShortEdge; a current
                    // OneSided, Unknown or absent value becomes TwoSidedLongEdge.
                    case ValueEnum.ValueTwoSidedDuplexingOn:
                    {
                        // If we're already set to 2-Sided Print keep that edge, otherwise go to 2-Sided Long-Edge
                        if (xpsDuplexingSetting != null &&
                            (xpsDuplexingSetting != Duplexing.OneSided &&
                             xpsDuplexingSetting != Duplexing.Unknown))
                        {
                            xpsTwosidedSetting = (Duplexing)xpsDuplexingSetting;
                        }
                        else
                        {
                            xpsTwosidedSetting = Duplexing.TwoSidedLongEdge;
                        }
                        break;
                    }
                    case ValueEnum.ValueMachineDefault:
                    default:
                        xpsTwosidedSetting = Duplexing.Unknown; // "Machine's Default"
                        break;
                }

                // A null current value always causes a write, even for Unknown, so the ticket then
                // carries an explicit value.
                if (xpsDuplexingSetting == null ||
                    xpsDuplexingSetting != xpsTwosidedSetting)
                {
                    m_systemPrintingPrintTicket.Duplexing = new Nullable<Duplexing>(xpsTwosidedSetting);
                    // The token is the Duplexing enum name, for example "TwoSidedLongEdge ".
                    m_sChangedFields += (xpsTwosidedSetting.ToString() + " ");
                    m_fDirty = true;
                }
            }
        }

        /// <summary>
        /// Grayscale and Monochrome both read as ValueBlack, and ValueBlack writes Monochrome. A
        /// Grayscale ticket that is set to ValueBlack therefore changes to Monochrome.
        /// </summary>
        public ValueEnum OutputColor
        {
            get
            {
                OutputColor? xpsColorSetting = m_systemPrintingPrintTicket.OutputColor;
                if (xpsColorSetting == null)
                {
                    // Default to the machine's settings
                    return ValueEnum.ValueMachineDefault;
                }

                switch (xpsColorSetting)
                {
                    case System.Printing.OutputColor.Color:
                        return ValueEnum.ValueColor;
                    case System.Printing.OutputColor.Monochrome:
                        return ValueEnum.ValueBlack;
                    case System.Printing.OutputColor.Grayscale:          // We put 'black and white' and 'grayscale' both as "ValueBlack"
                        return ValueEnum.ValueBlack;
                    case System.Printing.OutputColor.Unknown:
                    default:
                        // Default to the machine's settings
                        return ValueEnum.ValueMachineDefault;
                }
            }
            // Returns early when the feature is unsupported, before the color-effects blob is
            // touched.
            set
            {
                string ksOutputColor = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOutputColor);
                if (!m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(ksOutputColor))
                {
                    return;
                }

                // Mirrors the same value into the blob's color-effects feature before the ticket
                // property is handled, and logs a FeatColorEffects token only when the blob value
                // changed.
                SetSpecificJobObrefenCompleteDocSettingsFeature(FeatureEnum.FeatIdVisageAppliesToBanner_Color_Effects, value, "FeatColorEffects");

                OutputColor? xpsColorSetting = m_systemPrintingPrintTicket.OutputColor;
                System.Printing.OutputColor xpsColor = System.Printing.OutputColor.Unknown;

                // Only ValueColor and ValueBlack map to a concrete color; every other value writes
                // Unknown.
                switch (value)
                {
                    case ValueEnum.ValueColor:
                        xpsColor = System.Printing.OutputColor.Color;
                        break;
                    case ValueEnum.ValueBlack:
                        xpsColor = System.Printing.OutputColor.Monochrome;
                        break;
                    case ValueEnum.ValueMachineDefault:
                    default:
                        xpsColor = System.Printing.OutputColor.Unknown;          // 'Machine's Default'
                        break;
                }

                // The ticket write is decided on its own, so a single call can change the blob,
                // the ticket, both or neither.
                if (xpsColorSetting == null ||
                    xpsColorSetting != xpsColor)
                {
                    m_systemPrintingPrintTicket.OutputColor = new Nullable<OutputColor>(xpsColor);
                    m_sChangedFields += (xpsColor.ToString() + " ");
                    m_fDirty = true;
                }
            }
        }

        public ValueEnum PagesPerSheet
        {
            // Only the counts 1, 2, 4, 6, 9 and 16 are recognised; any other count, such as 3,
            // reads as the machine default.
            get
            {
                System.Nullable<Int32> xpsPagesPerSheetSetting = m_systemPrintingPrintTicket.PagesPerSheet;
                if (!xpsPagesPerSheetSetting.HasValue)
                {
                    // Default to the machine's settings if for some reason we didn't find one in the PrintTicket
                    return ValueEnum.ValueMachineDefault;
                }

                switch (xpsPagesPerSheetSetting)
                {
                    case 1:
                        return ValueEnum.ValueOnePerSheet;
                    case 2:
                        return ValueEnum.ValueTwoPerSheet;
                    case 4:
                        return ValueEnum.ValueFourPerSheet;
                    case 6:
                        return ValueEnum.ValueSixPerSheet;
                    case 9:
                        return ValueEnum.ValueNinePerSheet;
                    case 16:
                        return ValueEnum.ValueSixteenPerSheet;
                    default:
                        // Default to the machine's settings if for some reason we didn't find one in the PrintTicket
                        return ValueEnum.ValueMachineDefault;
               }
            }
            set
            {
                string ksPagesPerSheet = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksPagesPerSheet);
                if (!m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(ksPagesPerSheet))
                {
                    return;
                }

                Int32? xpsPagesPerSheetSetting = m_systemPrintingPrintTicket.PagesPerSheet;

                // Starts at 1, so any value without a case writes one page per sheet.
                int xpsPagesPerSheet = 1;
                switch (value)
                {
                    case ValueEnum.ValueOnePerSheet:
                        xpsPagesPerSheet = 1;
                        break;
                    case ValueEnum.ValueTwoPerSheet:
                        xpsPagesPerSheet = 2;
                        break;
                    case ValueEnum.ValueFourPerSheet:
                        xpsPagesPerSheet = 4;
                        break;
                    case ValueEnum.ValueSixPerSheet:
                        xpsPagesPerSheet = 6;
                        break;
                    case ValueEnum.ValueNinePerSheet:
                        xpsPagesPerSheet = 9;
                        break;
                    case ValueEnum.ValueSixteenPerSheet:
                        xpsPagesPerSheet = 16;
                        break;
                    case ValueEnum.ValueMachineDefault:
                    default:
                        // The machine default is written as 1. A ticket that already holds 1 is
                        // therefore left unchanged and records no token.
                        xpsPagesPerSheet = 1;    // Reset to one per sheet (don't combine pages onto sheets)
                        break;
                }


                // A missing value always causes a write of the chosen count.
                if (xpsPagesPerSheetSetting == null ||
                    xpsPagesPerSheetSetting != xpsPagesPerSheet)
                {
                    m_systemPrintingPrintTicket.PagesPerSheet = new Nullable<int>(xpsPagesPerSheet);
                    m_sChangedFields += "PagesPerSheet=" + xpsPagesPerSheet.ToString() + " ";
                    m_fDirty = true;
                }
            }
        }

        public ValueEnum Stapling
        {
            get
            {
                Stapling? xpsStaplingSetting = m_systemPrintingPrintTicket.Stapling;
                if (xpsStaplingSetting == null)
                {
                    // Default to the machine's settings
                    return ValueEnum.ValueMachineDefault;
                }

                // Only StapleTopLeft and None are recognised; every other stapling mode reads as
                // the machine default.
                switch (xpsStaplingSetting)
                {
                    case System.Printing.Stapling.StapleTopLeft:
                        return ValueEnum.ValueTopLeft;
                    case System.Printing.Stapling.None:
                        return ValueEnum.ValueStaplingOff;
                    default:
                        // Default to the machine's settings
                        return ValueEnum.ValueMachineDefault;
                }
            }
            // The supported feature check happens first; ValueMachineDefault and unlisted values
            // write Unknown.
            set
            {
                string kstaplingPrinting = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksStapling);
                if (!m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(kstaplingPrinting))
                {
                    return;
                }

                Stapling? xpsStaplingSetting = m_systemPrintingPrintTicket.Stapling;

                System.Printing.Stapling xpsStaplingValue = System.Printing.Stapling.Unknown;
                switch (value)
                {
                    case ValueEnum.ValueTopLeft:
                        xpsStaplingValue = System.Printing.Stapling.StapleTopLeft;
                        break;
                    case ValueEnum.ValueStaplingOff:
                        xpsStaplingValue = System.Printing.Stapling.None;
                        break;
                    case ValueEnum.ValueMachineDefault:
                    default:
                        xpsStaplingValue = System.Printing.Stapling.Unknown;
                        break;
                }

                // Records "Stapling=" plus the enum name only when a write happened.
                if (xpsStaplingSetting == null ||
                    xpsStaplingSetting != xpsStaplingValue)
                {
                    m_systemPrintingPrintTicket.Stapling = new Nullable<Stapling>(xpsStaplingValue);
                    m_sChangedFields += "Stapling=" + xpsStaplingValue.ToString() + " ";
                    m_fDirty = true;
                }
            }
        }

        // Copies Features
        public ValueEnum JobIdentification                      // FeatId_VisageStaples_Job_Identification 752
        {
            // Reads the ticket's current option name and maps it back through the dictionary,
            // scoped to the job-identification feature. An unknown name reads as the machine
            // default.
            get
            {
                string ksOptionJobIdentification = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobIdentification);

                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(ksOptionJobIdentification);

                XmlConfigOptionValueEntry match = OptionValueDictionary.GetEntryByFeatureAndPrintTicketName(FeatureEnum.FeatIdVisageStaples_Job_Identification, xpsValue);
                if (match != null)
                {
                    return match.Value;
                }
                return ValueEnum.ValueMachineDefault;
            }
            // Unlike the output-feature setters, this setter does not check that the feature is
            // supported.
            set
            {
                // This lookup uses the ValueEnum alone, with no feature given, so it depends on
                // each ValueEnum having a single dictionary entry.
                XmlConfigOptionValueEntry optionToSet = OptionValueDictionary.GetEntryByValueEnum(value);

                string ksOptionJobIdentification = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobIdentification);

                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(ksOptionJobIdentification);

                // The comparison is by option name; the token recorded is the PrintTicket option
                // name, not the XmlConfig name.
                if (xpsValue != optionToSet.PrintTicketName)
                {
                    m_systemPrintingPrintTicket.SetCurrentValueOptionFeature(ksOptionJobIdentification, optionToSet.PrintTicketName);
                    m_sChangedFields += (optionToSet.PrintTicketName + " ");
                    m_fDirty = true;
                }
            }
        }

        /// <summary>
        /// Follows the same read path and write path as JobIdentification, for the hole-punch
        /// option feature.
        /// </summary>
        public ValueEnum JobHolePunch                 // FeatId_VisageHole_Punch_Job_Type 1111
        {
            get
            {
                string ksOptionJobHolePunch = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobHolePunch);
                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(ksOptionJobHolePunch);

                // An option name the dictionary does not list for this feature reads as the
                // machine default.
                XmlConfigOptionValueEntry match = OptionValueDictionary.GetEntryByFeatureAndPrintTicketName(FeatureEnum.FeatIdVisageHole_Punch_Job_Type, xpsValue);
                if (match != null)
                {
                    return match.Value;
                }
                return ValueEnum.ValueMachineDefault;
            }
            // Writes and records a token only when the option name differs; there is no
            // supported-feature check.
            set
            {
                XmlConfigOptionValueEntry optionToSet = OptionValueDictionary.GetEntryByValueEnum(value);

                string ksOptionJobHolePunch = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobHolePunch);
                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(ksOptionJobHolePunch);

                if (xpsValue != optionToSet.PrintTicketName)
                {
                    m_systemPrintingPrintTicket.SetCurrentValueOptionFeature(ksOptionJobHolePunch, optionToSet.PrintTicketName);
                    m_sChangedFields += (optionToSet.PrintTicketName + " ");
                    m_fDirty = true;
                }
            }
        }

        public ValueEnum JobType                             // FeatId_VisageJob_JobType 36
        {
            // Read from the payload, not the ticket; the isDefault output is discarded.
            get
            {
                bool isDefault = false;
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                return jobObrefenPublicDocSettingsFromPrintTicket.GetOptionValue(FeatureEnum.FeatIdVisageJob_JobType, out isDefault);
            }
            // The payload write is kept in memory until ConvertPrintTicketToDevMode writes it into
            // the ticket.
            set
            {
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                // A token is appended only when SetOptionValue returns true.
                if (jobObrefenPublicDocSettingsFromPrintTicket.SetOptionValue(FeatureEnum.FeatIdVisageJob_JobType, value))
                {
                    m_sChangedFields += OptionValueDictionary.GetEntryByValueEnum(value).XmlConfigName + " ";
                }

                // Set "Print and Hold" server password to default value if not already set
                if (value == ValueEnum.ValueAuthentication)
                {
                    // The block below runs whenever value is ValueAuthentication, even if the job
                    // type was already set. Password defaults that were cleared earlier are
                    // therefore filled in again.
                    bool fDefaultPasswordSet = false;
                    string kDefaultPassword = "0663886907";
                    string kDefaultJobPassword = "40A32D07DFCEA7ABBF7A";

                    // An existing non-empty job privilege string is kept; only an empty or missing
                    // one is given the built-in default.
                    string kOptionJobPrivilege = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobPrivilege);
                    if (m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(kOptionJobPrivilege))
                    {
                        string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueStringFeature(kOptionJobPrivilege);
                        if (xpsValue == null || xpsValue.Length == 0)
                        {
                            m_systemPrintingPrintTicket.SetCurrentValueStringFeature(m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobPrivilege), kDefaultPassword);
                            fDefaultPasswordSet = true;
                        }
                        else
                        {
                            kDefaultPassword = xpsValue;
                        }
                    }

                    // Also query passcode privilege mode and set to 'Passcode Protect' if not already set
                    string kOptionPasscodePrivilegeMode = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionPasscodePrivilegeMode);
                    // Forces the passcode privilege mode to the ValuePasscodeProtect option
                    // whenever the ticket supports the feature.
                    if (m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(kOptionPasscodePrivilegeMode))
                    {
                        XmlConfigOptionValueDictionary optionValueDictionary = OptionValueDictionary;
                        XmlConfigOptionValueEntry xpValEntry = optionValueDictionary.GetEntryByValueEnum(ValueEnum.ValuePasscodeProtect);

                        string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(kOptionPasscodePrivilegeMode);
                        if (xpsValue != xpValEntry.PrintTicketName)
                        {
                            m_systemPrintingPrintTicket.SetCurrentValueOptionFeature(m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionPasscodePrivilegeMode), xpValEntry.PrintTicketName);
                            fDefaultPasswordSet = true;
                        }
                    }

                    // Log if we've set any attributes to defaults
                    if (fDefaultPasswordSet == true)
                    {
                        // One "MsPIN " token covers either or both of the two ticket writes above.
                        m_sChangedFields += "MsPIN ";
                    }

                    // Only if the job server privilege password is empty, set the job privilege password.
                    bool bIsSpecified = false;
                    // m_jobObrefenPublicDocSettingsWrapper is read directly here because the call
                    // at the top of this setter has already created it. Moving this block ahead of
                    // that call would leave the field null on first use.
                    Tuple<string, bool> cpssValueAndFlagPrivilegePassword = m_jobObrefenPublicDocSettingsWrapper.GetCpssValueAndSpecifiedFlagFromCpssPayloadFeature(FeatureEnum.FeatIdVisage_Job_Privilege_Password, out bIsSpecified);
                    // The payload password is filled in when it is unspecified, when the returned
                    // flag is false or when its value is empty; an existing non-empty specified
                    // value is left alone.
                    if( !bIsSpecified || !cpssValueAndFlagPrivilegePassword.Item2 || cpssValueAndFlagPrivilegePassword.Item1.Length == 0)
                    {
                        // A token is recorded only when SetStringValue reports a change.
                        if ( m_jobObrefenPublicDocSettingsWrapper.SetStringValue(FeatureEnum.FeatIdVisage_Job_Privilege_Password, kDefaultJobPassword, true))
                        {
                            m_sChangedFields += "JobPsswd ";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored in the payload like JobType; a change logs "PrintQuality=" with the XmlConfig
        /// name.
        /// </summary>
        public ValueEnum PrintQuality                          // ? 45
        {
            get
            {
                bool isDefault = false;
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                return jobObrefenPublicDocSettingsFromPrintTicket.GetOptionValue(FeatureEnum.FeatIdPRINT_QUALITY, out isDefault);
            }
            set
            {
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                if (jobObrefenPublicDocSettingsFromPrintTicket.SetOptionValue(FeatureEnum.FeatIdPRINT_QUALITY, value))
                {
                    m_sChangedFields += "PrintQuality=" + OptionValueDictionary.GetEntryByValueEnum(value).XmlConfigName + " ";
                }
            }
        }

        /// <summary>
        /// Also stored in the payload; the getter discards the isDefault output, and the setter
        /// logs the bare XmlConfig name.
        /// </summary>
        public ValueEnum Outlines                           // ? 200
        {
            get
            {
                bool isDefault = false;
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                return jobObrefenPublicDocSettingsFromPrintTicket.GetOptionValue(FeatureEnum.FeatIdVisage_Release11_POM_ONOFF, out isDefault);
            }
            set
            {
                XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
                if (jobObrefenPublicDocSettingsFromPrintTicket.SetOptionValue(FeatureEnum.FeatIdVisage_Release11_POM_ONOFF, value))
                {
                    m_sChangedFields += OptionValueDictionary.GetEntryByValueEnum(value).XmlConfigName + " ";
                }
            }
        }

        /// <summary>
        /// Public entry point for blob features. The token uses the caller's label, as in
        /// "FeatColorEffects=" plus the XmlConfig name of the value.
        /// </summary>
        public void SetSpecificJobObrefenCompleteDocSettingsFeature(FeatureEnum eFeature, ValueEnum eValue, String sFieldNameForLogging)
        {
            if (SetOptionValueInJobObrefenCompleteDocSettings(eFeature, eValue))
            {
                m_sChangedFields += (sFieldNameForLogging + "=" + OptionValueDictionary.GetEntryByValueEnum(eValue).XmlConfigName + " ");
            }
        }

        /// <summary>
        /// Returns ValueMachineDefault when the ticket carries no complete doc settings, so
        /// "absent" and "machine default" cannot be told apart.
        /// </summary>
        public ValueEnum GetOptionValueFromJobObrefenCompleteDocSettings(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            JobObrefenCompleteDocSettingsClr completeDocSettings = TryGetJobObrefenCompleteDocSettings();
            if (completeDocSettings != null)
            {
                return completeDocSettings.GetJobLevelOptionValue(eFeature);
            }
            return DataModelIdsClr.ValueEnum.ValueMachineDefault;
        }

        /// <summary>
        /// Returns true only when the blob exists and the value differs. It then marks both dirty
        /// flags, and the blob is re-encoded at the next conversion.
        /// </summary>
        private bool SetOptionValueInJobObrefenCompleteDocSettings(FeatureEnum eFeature, ObbeNo.DataModelIdsClr.ValueEnum eValue)
        {
            JobObrefenCompleteDocSettingsClr completeDocSettings = TryGetJobObrefenCompleteDocSettings();
            if (completeDocSettings != null)
            {
                // This re-enters TryGetJobObrefenCompleteDocSettings, which reuses the same owner
                // created just above.
                ValueEnum eOldValue = GetOptionValueFromJobObrefenCompleteDocSettings(eFeature);
                // Equal values leave the blob and every flag untouched.
                if (eOldValue != eValue)
                {
                    m_fDirty = true;
                    m_fJobObrefenCompleteDocSettingsIsDirty = true;
                    completeDocSettings.SetJobLevelOptionValue(eFeature, eValue);
                    return true;
                }
            }
            else
            {
                // Without a blob the request is only logged and false is returned, so callers add
                // no token.
                m_logger.LogMessage("Can't set {0} to {1} because there are no JobObrefenCompleteDocSettings in the PrintTicket", eFeature.ToString(), eValue.ToString());
            }
            return false;
        }

        /// <summary>
        /// Reverses the ValueAuthentication defaults: the passcode mode is set to
        /// ValuePasscodeProtectOff, and the job privilege string and the payload password are both
        /// emptied. Each step runs only if its store needs the change, and one "Password(s) " token
        /// covers them all.
        /// </summary>
        public void UnspecifyPasswordFeatures()
        {
            bool bSomethingUnspecified = false;

            string kOptionPasscodePrivilegeMode = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionPasscodePrivilegeMode);
            // Skipped entirely when the ticket lacks the passcode mode feature.
            if (m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(kOptionPasscodePrivilegeMode))
            {
                XmlConfigOptionValueDictionary optionValueDictionary = OptionValueDictionary;
                XmlConfigOptionValueEntry xpValEntry = optionValueDictionary.GetEntryByValueEnum(ValueEnum.ValuePasscodeProtectOff);

                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueOptionFeature(kOptionPasscodePrivilegeMode);
                if (xpsValue != xpValEntry.PrintTicketName)
                {
                    m_systemPrintingPrintTicket.SetCurrentValueOptionFeature(m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionPasscodePrivilegeMode), xpValEntry.PrintTicketName);
                    bSomethingUnspecified = true;
                }
            }

            string kOptionJobPrivilege = m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobPrivilege);
            if (m_systemPrintingPrintTicket.IsSupportedPrintTicketFeature(kOptionJobPrivilege))
            {
                string xpsValue = m_systemPrintingPrintTicket.GetCurrentValueStringFeature(kOptionJobPrivilege);
                // Only a non-empty string is cleared, so an empty ticket value records nothing.
                if (xpsValue != null && xpsValue.Length > 0)
                {
                    m_systemPrintingPrintTicket.SetCurrentValueStringFeature(m_systemPrintingPrintTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.ksOptionJobPrivilege), "");
                    bSomethingUnspecified = true;
                }
            }

            // This can build a default payload when the ticket has none; the cleared password then
            // waits for conversion like any other payload edit.
            XmlConfigCpssPayloadWrapper jobObrefenPublicDocSettingsFromPrintTicket = GetJobObrefenPublicDocSettingsFromPrintTicket();
            // Passes false for the last argument where the ValueAuthentication path passes true.
            if (jobObrefenPublicDocSettingsFromPrintTicket.SetStringValue(FeatureEnum.FeatIdVisage_Job_Privilege_Password, "", false))
            {
                bSomethingUnspecified = true;
            }

            if (bSomethingUnspecified)
            {
                m_sChangedFields += "Password(s) ";
            }
        }
        #endregion

        #region Private  Methods

        /// <summary>
        /// Creates the owner on first use and passes the ticket on every call; the result may be
        /// null, and callers must handle that.
        /// </summary>
        private JobObrefenCompleteDocSettingsClr TryGetJobObrefenCompleteDocSettings()
        {
            // After conversion disposes the owner and sets it to null, this creates a new one that
            // reads the updated ticket.
            if (m_jobObrefenCompleteDocSettingsOwner == null)
            {
                m_jobObrefenCompleteDocSettingsOwner = new JobObrefenCompleteDocSettingsOwner();
            }
            return m_jobObrefenCompleteDocSettingsOwner.TryGetJobObrefenCompleteDocSettings(m_systemPrintingPrintTicket);
        }

        /// <summary>
        /// Always returns a non-null wrapper: the ticket's XML when it parses, otherwise a newly
        /// built default payload.
        /// </summary>
        private XmlConfigCpssPayloadWrapper GetJobObrefenPublicDocSettingsFromPrintTicket()
        {
            // The first successful result is cached, so later ticket changes to this XML made
            // outside the wrapper are not re-read.
            if (m_jobObrefenPublicDocSettingsWrapper == null)
            {
                string jobObrefenPublicDocSettingsString = m_systemPrintingPrintTicket.GetJobObrefenPublicDocSettingsXml();
                try
                {
                    // Null or empty XML skips parsing and falls through to the default payload.
                    if (jobObrefenPublicDocSettingsString != null && jobObrefenPublicDocSettingsString.Length > 0)
                    {
                        m_jobObrefenPublicDocSettingsWrapper = new XmlConfigCpssPayloadWrapper(m_logger, jobObrefenPublicDocSettingsString);
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure is logged and not rethrown, so the existing payload is
                    // replaced by a default one.
                    m_logger.LogMessage("==== Exception! Parsing {0} bytes of JobObrefenPublicDocSettings XML in the QueuePropertyBag ({1})! Ignoring JobObrefenPublicDocSettings in PrintTicket. Create it from scratch, instead.", jobObrefenPublicDocSettingsString.Length, ex.Message);
                }

                // Reached both after a failed parse and when the ticket carried no payload.
                if (m_jobObrefenPublicDocSettingsWrapper == null)
                {
                    // The root element carries cpss-version, version, xml:lang and an xsi
                    // namespace declaration.
                    XDeclaration xmldc = new XDeclaration("1.0", "UTF-8", "yes");
                    XDocument document = new XDocument(xmldc,
                                            new XElement("ObrefenPublicDocSettings",
                                                new XAttribute("cpss-version", "2.07"),
                                                new XAttribute("version", "2.0"),
                                                new XAttribute(XNamespace.Xml + "lang", "en-US"),
                                                new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance")
                                            )
                                        );
                    
                    XElement rootElement = document.Root;

                    // Add basic "creator" elements, as appropriate for Windows / Xeroxation XmlConfig format
                    rootElement.Add(new XElement(ksCreatorNameAttributes, "windows-printer-configuration-writer",
                        new XAttribute("syntax", "name")));
                    // Together with the attributes creator name above, this gives a new payload
                    // two creator name elements; a creator version for attributes is added later
                    // by conversion.
                    rootElement.Add(new XElement(ksCreatorNamePdl, "unknown-application",
                        new XAttribute("syntax", "keyword")));
                    // The empty value with xml:space preserve gives a placeholder element for the
                    // PDL version.
                    rootElement.Add(new XElement(ksCreatorVersionPdl, "",
                        new XAttribute(XNamespace.Xml + "space", "preserve")));

                    // Write the document out into a UTF-8 string...
                    TextWriter writer = new ObbeNo.Utf8StringWriter();
                    // SaveOptions.None keeps the indentation, and the XML declaration is written
                    // into the string.
                    document.Save(writer, SaveOptions.None);
                    string xmlString = writer.ToString();

                    // ...and use it to populate the wrapper (which doesn't take an XDocument as input)
                    m_jobObrefenPublicDocSettingsWrapper = new XmlConfigCpssPayloadWrapper(m_logger, xmlString);
                }
            }
            // Callers share this single instance, so edits from any property build up in one
            // payload.
            return m_jobObrefenPublicDocSettingsWrapper;
        }

        /// <summary>
        /// Lazily created and never reset; the same dictionary serves lookups by feature name and
        /// by ValueEnum.
        /// </summary>
        private XmlConfigOptionValueDictionary OptionValueDictionary { get
            {
                if (m_optionValueDictionary == null)
                {
                    m_optionValueDictionary = new XmlConfigOptionValueDictionary();
                }
                return m_optionValueDictionary;
            }
        }
        #endregion
        #region Dispose code

        /// <summary>
        /// Makes later Dispose calls do nothing, whether they come from the finalizer or from
        /// IDisposable.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Only the complete-doc-settings owner is released, and only on the disposing path; the
        /// finalizer path just marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The owner may already be null after a conversion, so the check avoids
                    // disposing it twice.
                    if (m_jobObrefenCompleteDocSettingsOwner != null)
                    {
                        m_jobObrefenCompleteDocSettingsOwner.Dispose(disposing);
                        m_jobObrefenCompleteDocSettingsOwner = null;
                    }
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Calls Dispose(false), which releases nothing but sets disposedValue.
        /// </summary>
        ~XmlConfigPrintTicketWrapper()
        {
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        void IDisposable.Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Dispose is an explicit interface implementation, so callers must use a using block
            // or cast to IDisposable; suppressing finalization then skips the finalizer.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
