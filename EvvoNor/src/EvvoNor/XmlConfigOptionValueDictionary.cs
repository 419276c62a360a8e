/*
 * Builds a fixed translation table between three ways of naming a printer option value: a name
 * used in XML configuration, a print ticket option name, and a data model ValueEnum, with each row
 * also tagged with its FeatureEnum. The constructor fills three static dictionaries once, through
 * AddEntry, and all three hold the same entry objects. Every instance shares them, and any
 * instance method finds them already filled. Lookups start from a ValueEnum, a feature plus XML
 * name, or a feature plus print ticket name, and return null when no row matches. The XML-name
 * lookup first rewrites a few alternate spellings to the names stored in the table, and
 * GetValuesOfFeature scans the XML-name index to list one feature's values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Xml.XPath;
using static ObbeNo.DataModelIdsClr;

namespace EvvoNor
{
    /// <summary>
    /// Maps XML config option values to print ticket option names and data model values.
    /// </summary>
    internal class XmlConfigOptionValueDictionary
    {
        /// <summary>
        /// Static, so one table serves all instances. It maps each data model value to its single
        /// entry, so a ValueEnum may appear in only one row of the whole table, whatever its
        /// feature, or Dictionary.Add throws during construction.
        /// </summary>
        static Dictionary<ValueEnum, XmlConfigOptionValueEntry> m_dictionaryByValueEnum; // key = eValue
        /// <summary>
        /// The Tuple key compares both items by value, so a key built fresh with Tuple.Create at
        /// lookup time finds the stored entry. The string item is compared with ordinary string
        /// equality, which is case-sensitive. The feature item lets one XML name, such as
        /// "Enabled", stand for different entries under different features.
        /// </summary>
        static Dictionary<Tuple<FeatureEnum, string>, XmlConfigOptionValueEntry> m_dictionaryByFeatureAndXmlConfigName; // key = eFeature + xml config name 
        /// <summary>
        /// Same scheme as the XML-name index but keyed on the print ticket name, which gives the
        /// reverse direction: a print ticket option name plus its feature leads back to the XML
        /// name and data model value of the same entry.
        /// </summary>
        static Dictionary<Tuple<FeatureEnum, string>, XmlConfigOptionValueEntry> m_dictionaryByFeatureAndPrintTicketName; // key = eFeature + print ticket name

        /// <summary>
        /// The body only does work when no earlier construction has filled the tables. Later
        /// instances skip it and reuse the shared static dictionaries, so creating instances
        /// repeatedly costs almost nothing.
        /// </summary>
        public XmlConfigOptionValueDictionary()
        {
            // Testing just the first dictionary is enough as a first-time check, because all three
            // are assigned together, directly below, before any entry is added.
            if (m_dictionaryByValueEnum == null)
            {
                // All three dictionaries must exist before the first AddEntry call, since AddEntry
                // writes to each of them in turn.
                m_dictionaryByValueEnum = new Dictionary<ValueEnum, XmlConfigOptionValueEntry>();
                m_dictionaryByFeatureAndXmlConfigName = new Dictionary<Tuple<FeatureEnum, string>, XmlConfigOptionValueEntry>();
                m_dictionaryByFeatureAndPrintTicketName = new Dictionary<Tuple<FeatureEnum, string>, XmlConfigOptionValueEntry>();

                // Where both names are identical, as with "Color", the XML-name lookup and the
                // print-ticket-name lookup under FEATURE_BASIC_PRINTING_COLOR return the very same
                // entry object. Its value is VALUE_PRINTING_COLOR_COLOR, and GetEntryByValueEnum
                // with that value returns the same object again.
                AddEntry(new XmlConfigOptionValueEntry("Color", "Color", FeatureEnum.FEATURE_BASIC_PRINTING_COLOR, ValueEnum.VALUE_PRINTING_COLOR_COLOR));
                // The two colour rows share a feature but differ in both names and in ValueEnum,
                // so none of the three keys collide.
                AddEntry(new XmlConfigOptionValueEntry("Monochrome", "Monochrome", FeatureEnum.FEATURE_BASIC_PRINTING_COLOR, ValueEnum.VALUE_PRINTING_COLOR_MONOCHROME));
                AddEntry(new XmlConfigOptionValueEntry("OneSided", "OneSided", FeatureEnum.FEATURE_BASIC_PRINTING_ONE_OR_TWO_SIDED, ValueEnum.VALUE_PRINTING_SIDES_ONE));
                AddEntry(new XmlConfigOptionValueEntry("TwoSidedLongEdge", "TwoSidedLongEdge", FeatureEnum.FEATURE_BASIC_PRINTING_ONE_OR_TWO_SIDED, ValueEnum.VALUE_PRINTING_SIDES_TWO_SHORTEDGE));
                AddEntry(new XmlConfigOptionValueEntry("TwoSidedShortEdge", "TwoSidedShortEdge", FeatureEnum.FEATURE_BASIC_PRINTING_ONE_OR_TWO_SIDED, ValueEnum.VALUE_PRINTING_SIDES_REV_TWO_SHORTEDGE));
                // Here the two names differ: the XML lookup needs "TwoSidedAny" and the print
                // ticket lookup needs "_TwoSidedAny_". Passing the XML spelling to
                // GetEntryByFeatureAndPrintTicketName therefore returns null.
                AddEntry(new XmlConfigOptionValueEntry("TwoSidedAny", "_TwoSidedAny_", FeatureEnum.FEATURE_BASIC_PRINTING_ONE_OR_TWO_SIDED, ValueEnum.VALUE_PRINTING_SIDES_TWO_ANY));
                // Translation between the two naming schemes runs through one entry.
                // GetEntryByFeatureAndXmlConfigName(FEATURE_JOB_IDENTIFIER, "DisableJobId")
                // returns the entry whose print ticket name is "JobIdOff", and the print ticket
                // lookup with "JobIdOff" returns that same entry.
                AddEntry(new XmlConfigOptionValueEntry("DisableJobId", "JobIdOff", FeatureEnum.FEATURE_JOB_IDENTIFIER, ValueEnum.VALUE_JOB_IDENTIFIER_OFF));
                AddEntry(new XmlConfigOptionValueEntry("PrintIdOnABannerSheet", "JobIdBannerOn", FeatureEnum.FEATURE_JOB_IDENTIFIER, ValueEnum.VALUE_JOB_IDENTIFIER_BANNER_ON));
                AddEntry(new XmlConfigOptionValueEntry("PrintIdInMarginsFirstPageOnly", "JobIdPrintFirstPage", FeatureEnum.FEATURE_JOB_IDENTIFIER, ValueEnum.VALUE_JOB_IDENTIFIER_PRINT_IN_MARGIN_FIRST_PAGE));
                AddEntry(new XmlConfigOptionValueEntry("PrintIdInMarginsAllPages", "JobIdPrintAllPages", FeatureEnum.FEATURE_JOB_IDENTIFIER, ValueEnum.VALUE_JOB_IDENTIFIER_PRINT_IN_MARGIN_ALL_PAGES));
                // This XML name is all lower case and wrapped in underscores. Because the
                // comparison is exact, a caller must pass it in precisely this form;
                // "_CustomBannerSheet_" finds nothing.
                AddEntry(new XmlConfigOptionValueEntry("_custombannersheet_", "JobIdCustomBanner", FeatureEnum.FEATURE_JOB_IDENTIFIER, ValueEnum.VALUE_JOB_IDENTIFIER_CUSTOM_BANNER));

                // Punching
                AddEntry(new XmlConfigOptionValueEntry("_None_", "None", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_NONE));
                // The hole punch rows put the underscore-wrapped form on the XML side and the
                // plain form on the print ticket side, the opposite of most later groups. Their
                // "_None_"/"None" pair repeats in the booklet group below. That works only because
                // the feature is part of both composite keys and the two rows carry different
                // ValueEnum values.
                AddEntry(new XmlConfigOptionValueEntry("_HolePunch_", "HolePunch", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_2_FT_UP_2_HOLE_PUNCH));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchDualTop_", "HolePunchDualTop", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_3_HOLE_PUNCH_2_FT_UP));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchDualLeft_", "HolePunchDualLeft", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_3_HOLE_PUNCH_2_FT_LEFT));
                // Each direction in this group differs from its neighbours only by one word inside
                // the name, such as "Bottom" here, and the ValueEnum differs likewise, so every
                // key stays unique.
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchDualBottom_", "HolePunchDualBottom", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_3_HOLE_PUNCH_2_FT_DOWN));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchDualRight_", "HolePunchDualRight", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_3_HOLE_PUNCH_2_FT_RIGHT));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchTripleTop_", "HolePunchTripleTop", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_2_FT_UP));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchTripleLeft_", "HolePunchTripleLeft", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_2_FT_LEFT));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchTripleBottom_", "HolePunchTripleBottom", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_2_FT_DOWN));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchTripleRight_", "HolePunchTripleRight", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_2_FT_RIGHT));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchQuadTop_", "HolePunchQuadTop", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_3_FT_UP));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchQuadLeft_", "HolePunchQuadLeft", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_3_FT_LEFT));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchQuadBottom_", "HolePunchQuadBottom", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_3_FT_DOWN));
                AddEntry(new XmlConfigOptionValueEntry("_HolePunchQuadRight_", "HolePunchQuadRight", FeatureEnum.FEATURE_OBREFEN_HOLE_PUNCH, ValueEnum.VALUE_OBREFEN_HOLE_PUNCH_4_HOLE_PUNCH_3_FT_RIGHT));

                // Folding
                AddEntry(new XmlConfigOptionValueEntry("_None_", "None", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_NONE));
                // A lookup under FEATURE_OBREFEN_BOOKLET_CREATION with print ticket name "None"
                // returns the booklet entry with VALUE_OBREFEN_BOOKLET_NONE. The same name under
                // FEATURE_OBREFEN_HOLE_PUNCH returns the hole punch entry. Without the feature in
                // the key, the second Add of "None" would throw.
                AddEntry(new XmlConfigOptionValueEntry("_FoldLetter_", "FoldLetter", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_TRI_FOLD));
                AddEntry(new XmlConfigOptionValueEntry("_CFoldPrintOutside_", "CFoldPrintOutside", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_TRI_FOLD_RIGHT_FLAP_IN));
                AddEntry(new XmlConfigOptionValueEntry("_FoldZ_", "FoldZ", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_TRI_FOLD_MULTI));
                AddEntry(new XmlConfigOptionValueEntry("_ZFoldPrintOutside_", "ZFoldPrintOutside", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_TRI_FOLD_MULTI_RIGHT_FLAP_IN));
                // Booklet rows follow the hole punch convention, with underscores on the XML side
                // only, so "FoldHalf" works as a print ticket name while the XML lookup needs
                // "_FoldHalf_".
                AddEntry(new XmlConfigOptionValueEntry("_FoldHalf_", "FoldHalf", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_BI_FOLD));
                AddEntry(new XmlConfigOptionValueEntry("_BiFoldPrintOutside_", "BiFoldPrintOutside", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_BI_FOLD_RIGHT_FLAP_IN));
                AddEntry(new XmlConfigOptionValueEntry("_BiFoldMultiPrintInside_", "BiFoldMultiPrintInside", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_BI_FOLD_MULTI));
                // "_Fold_" is a separate key from "_FoldHalf_" and "_FoldZ_"; matching is on the
                // whole string, never on a prefix.
                AddEntry(new XmlConfigOptionValueEntry("_Fold_", "Fold", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_FOLD));
                AddEntry(new XmlConfigOptionValueEntry("_FoldEngineeringZ_", "FoldEngineeringZ", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_TRI_FOLD_ENG));
                AddEntry(new XmlConfigOptionValueEntry("_ZFoldHalfSheetRight_", "ZFoldHalfSheetRight", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_Z_FOLD));
                AddEntry(new XmlConfigOptionValueEntry("_ZFoldHalfSheetTop_", "ZFoldHalfSheetTop", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_Z_FOLD_AT_BOTTOM));
                AddEntry(new XmlConfigOptionValueEntry("_ZFoldHalfSheetBottom_", "ZFoldHalfSheetBottom", FeatureEnum.FEATURE_OBREFEN_BOOKLET_CREATION, ValueEnum.VALUE_OBREFEN_BOOKLET_Z_FOLD_AT_TOP));

                // N-up names are digit strings compared as text, not parsed as numbers. "4" finds
                // the VALUE_PAGE_N_UP_4 entry, while "04", " 4" or "3" (which has no row) all give
                // null.
                AddEntry(new XmlConfigOptionValueEntry("1", "1", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_1));
                AddEntry(new XmlConfigOptionValueEntry("2", "2", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_2));
                AddEntry(new XmlConfigOptionValueEntry("4", "4", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_4));
                AddEntry(new XmlConfigOptionValueEntry("6", "6", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_6));
                AddEntry(new XmlConfigOptionValueEntry("9", "9", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_9));
                AddEntry(new XmlConfigOptionValueEntry("16", "16", FeatureEnum.FEATURE_PAGE_N_UP, ValueEnum.VALUE_PAGE_N_UP_16));

                // The staple feature pairs "OneStaple" in XML with "StapleTopLeft" in the print
                // ticket, so code converting a print ticket must pass "StapleTopLeft" to reach
                // this entry.
                AddEntry(new XmlConfigOptionValueEntry("None", "None", FeatureEnum.FEATURE_POSTSCRIPT_STAPLE, ValueEnum.VALUE_POSTSCRIPT_NONE));
                AddEntry(new XmlConfigOptionValueEntry("OneStaple", "StapleTopLeft", FeatureEnum.FEATURE_POSTSCRIPT_STAPLE, ValueEnum.VALUE_POSTSCRIPT_STAPLE));

                // Draft mode rows, like most rows from here on, use the plain name for XML and the
                // underscore-wrapped name for the print ticket.
                AddEntry(new XmlConfigOptionValueEntry("EnableDraftMode", "_EnableDraftMode_", FeatureEnum.FEATURE_DRAFT_MODE, ValueEnum.VALUE_DRAFT_MODE_MANUAL));
                AddEntry(new XmlConfigOptionValueEntry("DisableDraftMode", "_DisableDraftMode_", FeatureEnum.FEATURE_DRAFT_MODE, ValueEnum.VALUE_DRAFT_MODE_OFF));

                // GetValuesOfFeature(FEATURE_JOB_TYPE) collects the thirteen job type rows
                // starting here. "SaveJobType" and "SavedJobType" are separate keys that differ by
                // one letter, so a misspelling silently selects the other row.
                AddEntry(new XmlConfigOptionValueEntry("NormalPrintJobType", "_NormalPrintJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_NORMAL_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("SecurePrintJobType", "_SecurePrintJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_SECURE_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("DelayedPrintJobType", "_DelayedPrintJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_DELAYED_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("SaveJobType", "_SaveJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_SAVE_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("FaxJobType", "_FaxJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_FAX));
                AddEntry(new XmlConfigOptionValueEntry("PrintAndSaveJobType", "_PrintAndSaveJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_PRINT_SAVE));
                AddEntry(new XmlConfigOptionValueEntry("PersonalPrintJobType", "_PersonalPrintJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_PERSONAL_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("ProofPrintJobType", "_ProofPrintJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_PROOF_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("SavedJobType", "_SavedJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_SAVED));
                AddEntry(new XmlConfigOptionValueEntry("SaveJobTypeSaveAndPrint", "_SaveJobTypeSaveAndPrint_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_SAVE_AND_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("PrintWithJobType", "_PrintWithJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_PRINT_WITH));
                AddEntry(new XmlConfigOptionValueEntry("HoldJobType", "_HoldJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_HOLD));
                AddEntry(new XmlConfigOptionValueEntry("CreateBackgroundFormJobType", "_CreateBackgroundFormJobType_", FeatureEnum.FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_CREATE_BACKGROUND));

                // The nine print quality rows starting here use XML names that differ from their
                // ValueEnum names; "FastColor", for example, maps to VALUE_PRINT_QUALITY_NORMAL.
                // This table is the only link between the two.
                AddEntry(new XmlConfigOptionValueEntry("Automatic", "_Automatic_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_AUTO));
                AddEntry(new XmlConfigOptionValueEntry("Enhanced", "_Enhanced_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_ENHANCED));
                // Looking up VALUE_PRINT_QUALITY_NORMAL with GetEntryByValueEnum returns this row,
                // so the XML name "FastColor" and print ticket name "_FastColor_" can both be read
                // from one call.
                AddEntry(new XmlConfigOptionValueEntry("FastColor", "_FastColor_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_NORMAL));
                AddEntry(new XmlConfigOptionValueEntry("HighQuality", "_HighQuality_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_PRESENTATION));
                AddEntry(new XmlConfigOptionValueEntry("HighResolution", "_HighResolution_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_HIGH_RES));
                AddEntry(new XmlConfigOptionValueEntry("HighSpeed", "_HighSpeed_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_NORMAL_SPEED));
                AddEntry(new XmlConfigOptionValueEntry("PhotoGraphic", "_PhotoGraphic_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_COLOR_PHOTO));
                AddEntry(new XmlConfigOptionValueEntry("Standard", "_Standard_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_TEXT_GRAPHICS));
                // Last print quality row; any new quality needs a ValueEnum not yet used anywhere
                // in the table.
                AddEntry(new XmlConfigOptionValueEntry("TonerSaver", "_TonerSaver_", FeatureEnum.FEATURE_PRINT_QUALITY, ValueEnum.VALUE_PRINT_QUALITY_VOYAGER_TONER_SAVER));

                // "Enabled"/"Disabled" with "_Enabled_"/"_Disabled_" recur under many features. A
                // lookup must pass the right feature, because the same name under
                // FEATURE_ADVANCED_PRINTING_PERSONALIZATION leads to a different entry and value.
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_HOLD_JOB_SETTINGS, ValueEnum.VALUE_HOLDJOBSETTINGS_ON));
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_HOLD_JOB_SETTINGS, ValueEnum.VALUE_HOLDJOBSETTINGS_OFF));

                // Together with the previous pair, this shows why the feature is part of each
                // string key: two rows named "Enabled" coexist, one per feature, each with its own
                // ValueEnum.
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_ADVANCED_PRINTING_PERSONALIZATION, ValueEnum.VALUE_ADVANCED_PRINTING_PERSONALIZATION_TRUE));
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_ADVANCED_PRINTING_PERSONALIZATION, ValueEnum.VALUE_ADVANCED_PRINTING_PERSONALIZATION_FALSE));

                // FEATURE_PAPER_SUPPLY
                AddEntry(new XmlConfigOptionValueEntry("AllPaperSizes", "_AllPaperSizes_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ALL_SIZES));
                // Paper supply print ticket names mostly carry a prefix word such as NorthAmerica,
                // OtherMetric, ISO or Japan. The first three rows of this feature use
                // underscore-wrapped print ticket names instead.
                AddEntry(new XmlConfigOptionValueEntry("MixedSizes", "_MixedSizes_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_MIXED_SIZES));
                AddEntry(new XmlConfigOptionValueEntry("SEFPaperOnly", "_SEFPaperOnly_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_SEF));

                // "SR12_6x18_5" is also the target of an alias in
                // GetEntryByFeatureAndXmlConfigName, so an XML value of "12_6x18_5" resolves to
                // this entry as well. On the print ticket side, only "NorthAmerica12.6x18.5"
                // reaches it.
                AddEntry(new XmlConfigOptionValueEntry("SR12_6x18_5", "NorthAmerica12.6x18.5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_12P6X18P5_STANDARD_SR));
                AddEntry(new XmlConfigOptionValueEntry("9_25x11_75", "NorthAmerica9.25x11.75DocuPac", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_9P25X11P75_DOCUPAC));
                AddEntry(new XmlConfigOptionValueEntry("OversizedA5", "OtherMetricOversizedA5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_OVERSIZED_A5));
                // The print ticket name "CustomMediaSize" belongs to this row, so the reverse
                // lookup of that name under FEATURE_PAPER_SUPPLY returns the "A4Tab" entry.
                AddEntry(new XmlConfigOptionValueEntry("A4Tab", "CustomMediaSize", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_CUSTOM_MEDIA_A4_TAB));
                // These two XML names differ only in their final digit, and as with every row, the
                // exact text decides the match.
                AddEntry(new XmlConfigOptionValueEntry("12_99x18", "_12_99x18_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_CUSTOM_MEDIA_12P99X18));
                AddEntry(new XmlConfigOptionValueEntry("12_99x19", "_12_99x19_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_CUSTOM_MEDIA_12P99X19));
                AddEntry(new XmlConfigOptionValueEntry("OversizedTabloid", "_OversizedTabloid_", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_CUSTOM_MEDIA_OVERSIZED_TABLOID));
                
                // XML size names mix "x" and "X" between the dimensions, for example "11x15" here
                // and "215X275" further down. Since the match is case-sensitive, "215x275" returns
                // null, so callers must keep the spelling used in this table.
                AddEntry(new XmlConfigOptionValueEntry("11x15", "NorthAmerica11x15", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_11X15_NA_C_SIZE));
                AddEntry(new XmlConfigOptionValueEntry("12_5x18_5", "NorthAmerica12.5x18.5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_12P5X18P5));
                AddEntry(new XmlConfigOptionValueEntry("12_6x19_2", "NorthAmerica12.6x19.2", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_12P6X19P2));
                AddEntry(new XmlConfigOptionValueEntry("12x18_5", "NorthAmerica12x18.5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_12X18P5));
                AddEntry(new XmlConfigOptionValueEntry("12x19", "NorthAmerica12x19", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_12X19));
                AddEntry(new XmlConfigOptionValueEntry("13x18", "NorthAmerica13x18", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_13X18));
                AddEntry(new XmlConfigOptionValueEntry("13x19", "NorthAmerica13x19", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_13X19));
                AddEntry(new XmlConfigOptionValueEntry("16K_194x267", "OtherMetric16K194x267", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_STANDARD_16K_194X267));
                AddEntry(new XmlConfigOptionValueEntry("16K_195x270", "OtherMetric16K195x270", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_REPORT_16K_195X270));
                // The print ticket names in this block spell the size in lower-case "x" even where
                // the XML name uses "X", so the two sides cannot be derived from each other by a
                // simple rule.
                AddEntry(new XmlConfigOptionValueEntry("210x270", "OtherMetric210x270", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S8));
                AddEntry(new XmlConfigOptionValueEntry("210x330", "OtherMetricA4Plus", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S7_A4_PLUS));
                AddEntry(new XmlConfigOptionValueEntry("Banner210X900", "OtherMetric210x900", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_BANNER_SHEET_210X900));
                AddEntry(new XmlConfigOptionValueEntry("215X275", "OtherMetric215x275", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S12_ISO));
                AddEntry(new XmlConfigOptionValueEntry("215x315", "OtherMetric215x315", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_OVERSIZED_US_FOLIO));
                AddEntry(new XmlConfigOptionValueEntry("215x330", "OtherMetric215x330", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_215X330));
                AddEntry(new XmlConfigOptionValueEntry("220X330", "OtherMetric220x330", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S9));
                AddEntry(new XmlConfigOptionValueEntry("226X310", "OtherMetric226x310", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S10_SQUARE));
                AddEntry(new XmlConfigOptionValueEntry("252X358", "OtherMetric252x358", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S11_ARCH_3C));
                AddEntry(new XmlConfigOptionValueEntry("Banner297X1200", "OtherMetric297x1200", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_BANNER_SHEET_297X1200));
                AddEntry(new XmlConfigOptionValueEntry("2up6x9", "NorthAmerica2Up6x9", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_2_UP_6X9));
                AddEntry(new XmlConfigOptionValueEntry("310X432", "OtherMetric310x432", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S13_REPORT_12X17));
                AddEntry(new XmlConfigOptionValueEntry("328X453", "OtherMetric328x453", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S14_SHIKOKU));
                AddEntry(new XmlConfigOptionValueEntry("5_5x7", "NorthAmerica5.5x7", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_5P5X7));
                // "5X7" uses a capital X, next to "5_5x7" above with a lower-case one.
                // GetEntryByFeatureAndXmlConfigName(FEATURE_PAPER_SUPPLY, "5x7") therefore finds
                // nothing.
                AddEntry(new XmlConfigOptionValueEntry("5X7", "NorthAmerica5x7", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_5X7));
                AddEntry(new XmlConfigOptionValueEntry("7x10", "NorthAmerica7x10", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_STANDARD_7X10));
                AddEntry(new XmlConfigOptionValueEntry("216x343", "SouthAmericaOficio", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_SOUTH_AMERICA_OFICIO));
                AddEntry(new XmlConfigOptionValueEntry("8K_267x388", "OtherMetric8K267x388", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_STANDARD_8K_267X388));
                AddEntry(new XmlConfigOptionValueEntry("8K_270x390", "OtherMetric8K270x390", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_REPORT_8K_270X390));
                AddEntry(new XmlConfigOptionValueEntry("8x10", "NorthAmerica8x10", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_8X10));
                AddEntry(new XmlConfigOptionValueEntry("8x10_5", "NorthAmericaGovernmentLetter", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_GOVERMENT_LETTER));
                AddEntry(new XmlConfigOptionValueEntry("8x13", "NorthAmerica8x13", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_8X13));
                AddEntry(new XmlConfigOptionValueEntry("9_5x11", "NorthAmerica9.5x11", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_9P5X11));
                AddEntry(new XmlConfigOptionValueEntry("9X11", "NorthAmerica9x11", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_9X11));
                AddEntry(new XmlConfigOptionValueEntry("9x14", "NorthAmerica9x14", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_9X14));
                AddEntry(new XmlConfigOptionValueEntry("A3", "ISOA3", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_A3));
                AddEntry(new XmlConfigOptionValueEntry("A4", "ISOA4", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_A4));
                AddEntry(new XmlConfigOptionValueEntry("Kakugata2Envelope", "OtherMetricA4Tab", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_OTHER_METRIC_A4_TAB));
                AddEntry(new XmlConfigOptionValueEntry("A5", "ISOA5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_A5));
                AddEntry(new XmlConfigOptionValueEntry("A6", "ISOA6", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_STANDARD_ISO_A6));
                AddEntry(new XmlConfigOptionValueEntry("No_10_Envelope", "NorthAmericaNumber10Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_NUMBER_TEN_9X4_ENV));
                AddEntry(new XmlConfigOptionValueEntry("220x31Envelope", "OtherMetric220x312Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_220X312_ENV));
                // "Envelope5_5" is the alias target for "Envelope4_375x5_75". Both XML spellings
                // resolve to this entry and its VALUE_PAPER_SUPPLY_NA_NO_5P5_ENV value.
                AddEntry(new XmlConfigOptionValueEntry("Envelope5_5", "NorthAmericaNumber5.5Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_NO_5P5_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Envelope6_75", "NorthAmericaPersonalEnvelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_PERSONAL_ENV));
                AddEntry(new XmlConfigOptionValueEntry("6x9Envelope", "NorthAmerica6x9Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_6X9_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Envelope9", "NorthAmericaNumber9Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_NO_9_ENV));
                AddEntry(new XmlConfigOptionValueEntry("9x12Envelope", "NorthAmerica9x12Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_9X12_ENV));
                AddEntry(new XmlConfigOptionValueEntry("A7Envelope", "NorthAmericaA7Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_A7_ENV));
                AddEntry(new XmlConfigOptionValueEntry("B5Envelope", "ISOB5Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_B5_ENV));
                AddEntry(new XmlConfigOptionValueEntry("C4Envelope", "ISOC4Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_C4_ENV));
                AddEntry(new XmlConfigOptionValueEntry("C5Envelope", "ISOC5Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_C5_ENV));
                AddEntry(new XmlConfigOptionValueEntry("C6Envelope", "ISOC6Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_C6_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Choukei3Envelope", "JapanChou3Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_CHOU_3_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Choukei4Envelope", "JapanChou4Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_CHOU_4_ENV));
                AddEntry(new XmlConfigOptionValueEntry("DLEnvelope", "ISODLEnvelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_DL_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Youkei2Envelope", "JapanKaku2Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_KAKU_2_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Kakugata20Envelope", "JapanKaku20Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_KAKU_20_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Kakugata6Envelope", "JapanKaku6Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_KAKU_6_ENV));
                AddEntry(new XmlConfigOptionValueEntry("MonarchEnvelope", "NorthAmericaMonarchEnvelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_MONARCH_ENV));
                AddEntry(new XmlConfigOptionValueEntry("178x254EnvelopeOpen", "OtherMetric178x254EnvelopeOpenCatalog", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_S6_OPEN_178X254_ENV));
                AddEntry(new XmlConfigOptionValueEntry("6x9EnvelopeOpen", "NorthAmerica6x9EnvelopeOpenCatalog", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_OPEN_6X9_ENV));
                AddEntry(new XmlConfigOptionValueEntry("7x10EnvelopeOpen", "NorthAmerica7x10EnvelopeOpenCatalog", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_OPEN_7X10_ENV));
                AddEntry(new XmlConfigOptionValueEntry("C5EnvelopeOpen", "OtherMetricC5EnvelopeOpenCatalog", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_OPEN_C5_ENV));
                AddEntry(new XmlConfigOptionValueEntry("YouChoukei3Envelope", "JapanYouChou3Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_YOUCHOU_3_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Youkei3Envelope", "JapanYou3Envelope", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_YOUKEI_3_ENV));
                AddEntry(new XmlConfigOptionValueEntry("Executive", "NorthAmericaExecutive", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_EXEC));
                AddEntry(new XmlConfigOptionValueEntry("8_5X13", "OtherMetricFolio", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_FOLIO));
                AddEntry(new XmlConfigOptionValueEntry("3x5", "NorthAmerica3x5IndexCard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_3X5_INDEX_CARD));
                AddEntry(new XmlConfigOptionValueEntry("B3", "ISOB3", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_B3));
                AddEntry(new XmlConfigOptionValueEntry("B4", "ISOB4", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_B4));
                AddEntry(new XmlConfigOptionValueEntry("B5", "ISOB5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_B5));
                AddEntry(new XmlConfigOptionValueEntry("B6", "ISOB6", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_B6));
                AddEntry(new XmlConfigOptionValueEntry("JisB4", "JISB4", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_B4));
                AddEntry(new XmlConfigOptionValueEntry("JisB5", "JISB5", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_B5));
                AddEntry(new XmlConfigOptionValueEntry("JisB6", "JISB6", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_B6));
                // GetEntryByValueEnum(VALUE_PAPER_SUPPLY_NA_LETTER) returns this entry, from which
                // both "Letter" and "NorthAmericaLetter" can be read without knowing the feature.
                AddEntry(new XmlConfigOptionValueEntry("Legal", "NorthAmericaLegal", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_LEGAL));
                AddEntry(new XmlConfigOptionValueEntry("Letter", "NorthAmericaLetter", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_LETTER));
                AddEntry(new XmlConfigOptionValueEntry("OversizedA4", "OtherMetricOversizedA4", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_OVERSIZED_A4));
                AddEntry(new XmlConfigOptionValueEntry("Tabloid", "NorthAmericaOversizedTabloid", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_OVERSIZED_TABLOID));
                // Postcard XML names carry their sizes with a capital X, while their print ticket
                // names use other words entirely, so the print ticket name is the only key for the
                // reverse direction.
                AddEntry(new XmlConfigOptionValueEntry("Postcard100X148", "Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_POST_CARD_SIZE));
                AddEntry(new XmlConfigOptionValueEntry("Postcard148X200", "JapanDoubleHagakiPostcardRotated", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_JIS_OOFUKU_HAGAKI_POST_CARD_SIZE));
                AddEntry(new XmlConfigOptionValueEntry("3_5x5_5", "NorthAmerica3.5x5.5Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_POST_CARD_3P5X5P5));
                AddEntry(new XmlConfigOptionValueEntry("Postcard4_25X5_5", "NorthAmerica4.25x5.5Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_POST_CARD_4P25X5P5));
                AddEntry(new XmlConfigOptionValueEntry("Postcard4_5x6", "NorthAmerica4.5x6Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_POST_CARD_4P5X6));
                AddEntry(new XmlConfigOptionValueEntry("Postcard4x6", "NorthAmerica4x6Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_POST_CARD_4X6));
                AddEntry(new XmlConfigOptionValueEntry("Postcard6x9", "NorthAmerica6x9Postcard", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_POST_CARD_6X9));
                // "SRA3" and "SRAA4" are matched exactly as written, including the doubled letter
                // in the second.
                AddEntry(new XmlConfigOptionValueEntry("SRA3", "ISOSRA3", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_SRA_3));
                AddEntry(new XmlConfigOptionValueEntry("SRAA4", "ISOSRA4", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_ISO_SRA_A4));
                AddEntry(new XmlConfigOptionValueEntry("Statement", "NorthAmericaStatement", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_STATEMENT));
                // Last paper supply row. A new size needs a ValueEnum unused anywhere in the table
                // and a name pair unique within FEATURE_PAPER_SUPPLY, or construction throws on
                // the repeated key.
                AddEntry(new XmlConfigOptionValueEntry("Ledger", "NorthAmerica11x17", FeatureEnum.FEATURE_PAPER_SUPPLY, ValueEnum.VALUE_PAPER_SUPPLY_NA_DOUBLE_LETTER));

                // Orientation follows the plain-XML, underscore-print-ticket convention; the three
                // rows become the list GetValuesOfFeature returns for FEATURE_ORIENTATION.
                AddEntry(new XmlConfigOptionValueEntry("Portrait", "_Portrait_", FeatureEnum.FEATURE_ORIENTATION, ValueEnum.VALUE_ORIENTATION_PORTRAIT));
                AddEntry(new XmlConfigOptionValueEntry("Landscape", "_Landscape_", FeatureEnum.FEATURE_ORIENTATION, ValueEnum.VALUE_ORIENTATION_LANDSCAPE));
                // "PortraitAndLandscape" maps to VALUE_ORIENTATION_AUTO, so converting from either
                // name yields the auto value.
                AddEntry(new XmlConfigOptionValueEntry("PortraitAndLandscape", "_PortraitAndLandscape_", FeatureEnum.FEATURE_ORIENTATION, ValueEnum.VALUE_ORIENTATION_AUTO));

                // FEATURE_PAGE_OUTLINES
                AddEntry(new XmlConfigOptionValueEntry("OutlinesOn", "_OutlinesOn_", FeatureEnum.FEATURE_PAGE_OUTLINES, ValueEnum.VALUE_PAGE_OUTLINES_ON));
                // The outline names are found only under FEATURE_PAGE_OUTLINES; the same strings
                // under any other feature give null.
                AddEntry(new XmlConfigOptionValueEntry("OutlinesOff", "_OutlinesOff_", FeatureEnum.FEATURE_PAGE_OUTLINES, ValueEnum.VALUE_PAGE_OUTLINES_OFF));

                // FEATURE_PJL_NOTIFICATION
                AddEntry(new XmlConfigOptionValueEntry("DisableNotification", "_DisableNotification_", FeatureEnum.FEATURE_PJL_NOTIFICATION, ValueEnum.VALUE_PJL_NOTIFICATION_OFF));
                // Notification on and off share their feature with the BiDi row below.
                AddEntry(new XmlConfigOptionValueEntry("EnableNotification", "_EnableNotification_", FeatureEnum.FEATURE_PJL_NOTIFICATION, ValueEnum.VALUE_PJL_NOTIFICATION_ON));

                // Because this row is filed under FEATURE_PJL_NOTIFICATION, GetValuesOfFeature for
                // that feature returns three values: the two notification values and
                // VALUE_PJL_BIDI_OFF.
                AddEntry(new XmlConfigOptionValueEntry("DisableBiDi", "_DisableBiDi_", FeatureEnum.FEATURE_PJL_NOTIFICATION, ValueEnum.VALUE_PJL_BIDI_OFF));

                // FEATURE_SAMPLE_SET_PRINT
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_SAMPLE_SET_PRINT, ValueEnum.VALUE_SAMPLE_SET_PRINT_ON));
                // Sample set print reuses the "Enabled"/"Disabled" names, which stay unambiguous
                // through the feature key.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_SAMPLE_SET_PRINT, ValueEnum.VALUE_SAMPLE_SET_PRINT_OFF));

                // FEATURE_MAX_CSTACKER
                AddEntry(new XmlConfigOptionValueEntry("2Trays", "_2Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_2));
                // Tray count names start with a digit, as in "3Trays"; they are plain strings,
                // matched exactly.
                AddEntry(new XmlConfigOptionValueEntry("3Trays", "_3Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_3));
                AddEntry(new XmlConfigOptionValueEntry("4Trays", "_4Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_4));
                AddEntry(new XmlConfigOptionValueEntry("5Trays", "_5Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_5));
                AddEntry(new XmlConfigOptionValueEntry("6Trays", "_6Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_6));
                AddEntry(new XmlConfigOptionValueEntry("7Trays", "_7Trays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_7));
                // "1ExtraTray" is singular while the next two names are plural, so the exact
                // spelling must be passed to reach each row.
                AddEntry(new XmlConfigOptionValueEntry("1ExtraTray", "_1ExtraTray_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_1_EXTRA));
                AddEntry(new XmlConfigOptionValueEntry("2ExtraTrays", "_2ExtraTrays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_2_EXTRA));
                AddEntry(new XmlConfigOptionValueEntry("3ExtraTrays", "_3ExtraTrays_", FeatureEnum.FEATURE_MAX_CSTACKER, ValueEnum.VALUE_MAX_CSTACKER_3_EXTRA));

                // FEATURE_MAX_CSTACKER_STAPLE
                AddEntry(new XmlConfigOptionValueEntry("NotInstalled", "_NotInstalled_", FeatureEnum.FEATURE_MAX_CSTACKER_STAPLE, ValueEnum.VALUE_MAX_CSTACKER_STAPLE_OFF));
                // These stapler names differ only in their leading digits, "1and2" versus
                // "12and4"; the whole string must match.
                AddEntry(new XmlConfigOptionValueEntry("1and2StaplerInstalled", "_1and2StaplerInstalled_", FeatureEnum.FEATURE_MAX_CSTACKER_STAPLE, ValueEnum.VALUE_MAX_CSTACKER_STAPLE1_ON));
                AddEntry(new XmlConfigOptionValueEntry("12and4StaplerInstalled", "_12and4StaplerInstalled_", FeatureEnum.FEATURE_MAX_CSTACKER_STAPLE, ValueEnum.VALUE_MAX_CSTACKER_STAPLE12_ON));

                // FEATURE_MAX_CSTACKER_PUNCH
                AddEntry(new XmlConfigOptionValueEntry("NotInstalled", "_NotInstalled_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_OFF));
                // "NotInstalled" appears under FEATURE_MAX_CSTACKER_STAPLE,
                // FEATURE_MAX_CSTACKER_PUNCH, FEATURE_MAX_FINISHER_375 and FEATURE_MAX_FINISHER.
                // Each lookup returns the row for the feature passed in.
                AddEntry(new XmlConfigOptionValueEntry("2HolePunch", "_2HolePunch_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_2));
                AddEntry(new XmlConfigOptionValueEntry("2and3HolePunch", "_2and3HolePunch_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_2_OP));
                AddEntry(new XmlConfigOptionValueEntry("2and4HolePunch", "_2and4HolePunch_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_23_OP_SWEDEN));
                AddEntry(new XmlConfigOptionValueEntry("3HolePunch", "_3HolePunch_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_3));
                AddEntry(new XmlConfigOptionValueEntry("4HolePunch", "_4HolePunch_", FeatureEnum.FEATURE_MAX_CSTACKER_PUNCH, ValueEnum.VALUE_MAX_CSTACKER_PUNCH_4));

                // FEATURE_MAX_FINISHER_375
                AddEntry(new XmlConfigOptionValueEntry("NotInstalled", "_NotInstalled_", FeatureEnum.FEATURE_MAX_FINISHER_375, ValueEnum.VALUE_MAX_FINISHER_375_OFF));
                // The Installed/NotInstalled pair repeats for the finisher below with the same
                // strings and different ValueEnum values.
                AddEntry(new XmlConfigOptionValueEntry("Installed", "_Installed_", FeatureEnum.FEATURE_MAX_FINISHER_375, ValueEnum.VALUE_MAX_FINISHER_375_ON));

                // FEATURE_MAX_FINISHER
                AddEntry(new XmlConfigOptionValueEntry("NotInstalled", "_NotInstalled_", FeatureEnum.FEATURE_MAX_FINISHER, ValueEnum.VALUE_MAX_FINISHER_OFF));
                // Same names as the FEATURE_MAX_FINISHER_375 pair; only the feature key and the
                // value tell them apart.
                AddEntry(new XmlConfigOptionValueEntry("Installed", "_Installed_", FeatureEnum.FEATURE_MAX_FINISHER, ValueEnum.VALUE_MAX_FINISHER_ON));

                // FEATURE_MAX_FINISHER_HOLE_PUNCH_INCH
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_MAX_FINISHER_HOLE_PUNCH_INCH, ValueEnum.VALUE_MAX_FINISHER_HOLE_PUNCH_INCH_OFF));
                // This pair lists "Disabled" before "Enabled". The keyed lookups do not depend on
                // the order in which rows are added.
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_MAX_FINISHER_HOLE_PUNCH_INCH, ValueEnum.VALUE_MAX_FINISHER_HOLE_PUNCH_INCH_ON));

                // FEATURE_CSTACKER_THICK_FOLD
                AddEntry(new XmlConfigOptionValueEntry("_Off_", "Off", FeatureEnum.FEATURE_CSTACKER_THICK_FOLD, ValueEnum.VALUE_CSTACKER_THICK_FOLD_OFF));
                // Thick fold wraps the XML side in underscores ("_Off_"/"_On_") and leaves the
                // print ticket names plain ("Off"/"On"). Compare the billing rows below, where
                // "_On_" is a print ticket name instead.
                AddEntry(new XmlConfigOptionValueEntry("_On_", "On", FeatureEnum.FEATURE_CSTACKER_THICK_FOLD, ValueEnum.VALUE_CSTACKER_THICK_FOLD_ON));

                // FEATURE_MAX_CAWF_UNIT
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_MAX_CAWF_UNIT, ValueEnum.VALUE_MAX_CAWF_UNIT_ON));
                // CAWF unit rows reuse the shared "Enabled"/"Disabled" naming under their own
                // feature.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_MAX_CAWF_UNIT, ValueEnum.VALUE_MAX_CAWF_UNIT_OFF));

                // FEATURE_MAX_DUPLEX_OVERWRITE
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_MAX_DUPLEX_OVERWRITE, ValueEnum.VALUE_MAX_DUPLEX_OVERWRITE_ON));
                // Duplex overwrite rows reuse the same naming again under their own feature.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_MAX_DUPLEX_OVERWRITE, ValueEnum.VALUE_MAX_DUPLEX_OVERWRITE_OFF));

                // FEATURE_REGISTRATION
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_REGISTRATION, ValueEnum.VALUE_REGISTRATION_OFF));

                // FEATURE_REGISTRATION_SQUARE
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_REGISTRATION_SQUARE, ValueEnum.VALUE_REGISTRATION_SQUARE_OFF));

                // FEATURE_REGISTRATION_PAPER_SHRINK
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_REGISTRATION_PAPER_SHRINK, ValueEnum.VALUE_REGISTRATION_PAPER_SHRINK_OFF));

                // FEATURE_REGISTRATION_IMAGE_SHIFT
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_REGISTRATION_IMAGE_SHIFT, ValueEnum.VALUE_REGISTRATION_IMAGE_SHIFT_OFF));

                // FEATURE_JOB_ACCOUNTING
                AddEntry(new XmlConfigOptionValueEntry("None", "_None_", FeatureEnum.FEATURE_JOB_ACCOUNTING, ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE));
                // Five rows belong to FEATURE_JOB_ACCOUNTING, counting the "None" row just above
                // and the "ChargePrint" row below.
                AddEntry(new XmlConfigOptionValueEntry("LocalAccounting", "_LocalAccounting_", FeatureEnum.FEATURE_JOB_ACCOUNTING, ValueEnum.VALUE_JOB_ACCOUNTING_LOCAL));
                AddEntry(new XmlConfigOptionValueEntry("ObrefenStandardAccounting", "_ObrefenStandardAccounting_", FeatureEnum.FEATURE_JOB_ACCOUNTING, ValueEnum.VALUE_JOB_ACCOUNTING_XES));
                AddEntry(new XmlConfigOptionValueEntry("ObrefenNetworkAccounting", "_ObrefenNetworkAccounting_", FeatureEnum.FEATURE_JOB_ACCOUNTING, ValueEnum.VALUE_JOB_ACCOUNTING_XNA));

                // "ChargePrint" is a fifth job accounting choice alongside the four above, and it
                // is returned with them by GetValuesOfFeature.
                AddEntry(new XmlConfigOptionValueEntry("ChargePrint", "_ChargePrint_", FeatureEnum.FEATURE_JOB_ACCOUNTING, ValueEnum.VALUE_JOB_ACCOUNTING_CHARGE_PRINT_WITH_EMULATION_EXCEPT_ON_SECURE));

                // FEATURE_BILLING_IMPRESSION_COUNTER
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_On_", FeatureEnum.FEATURE_BILLING_IMPRESSION_COUNTER, ValueEnum.VALUE_BILLING_IMPRESSION_COUNTER_ENABLED));
                // The billing counter pairs XML "Enabled"/"Disabled" with print ticket
                // "_On_"/"_Off_", not "_Enabled_"/"_Disabled_". Reverse lookups must pass the
                // on/off form.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Off_", FeatureEnum.FEATURE_BILLING_IMPRESSION_COUNTER, ValueEnum.VALUE_BILLING_IMPRESSION_COUNTER_DISABLED));

                // FEATURE_BILLING_SHOW_DECIMAL
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_On_", FeatureEnum.FEATURE_BILLING_SHOW_DECIMAL, ValueEnum.VALUE_BILLING_SHOW_DECIMAL_ENABLED));
                // The decimal display option uses the same on/off print ticket pairing as the
                // billing counter.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Off_", FeatureEnum.FEATURE_BILLING_SHOW_DECIMAL, ValueEnum.VALUE_BILLING_SHOW_DECIMAL_DISABLED));

                // FEATURE_JOB_NAMING
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_On_", FeatureEnum.FEATURE_JOB_NAMING, ValueEnum.VALUE_JOB_NAMING_STANDARD));
                // Job naming also uses "_On_"/"_Off_"; here "Enabled" maps to
                // VALUE_JOB_NAMING_STANDARD.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Off_", FeatureEnum.FEATURE_JOB_NAMING, ValueEnum.VALUE_JOB_NAMING_OFF));

                // FEATURE_ACCOUNTS_TRACK
                AddEntry(new XmlConfigOptionValueEntry("TrackingforAllJobs", "_TrackingforAllJobs_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_ALL));
                // Six tracking rows belong to FEATURE_ACCOUNTS_TRACK. Names such as
                // "TrackingforAllJobs" use a lower-case "for", and the case-sensitive match needs
                // exactly that.
                AddEntry(new XmlConfigOptionValueEntry("NoTracking", "_NoTracking_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_NONE));
                AddEntry(new XmlConfigOptionValueEntry("TrackingOnlyforColor", "_TrackingOnlyforColor_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_COLOR));
                AddEntry(new XmlConfigOptionValueEntry("TrackingOnlyforPrint", "_TrackingOnlyforPrint_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_PRINT));
                AddEntry(new XmlConfigOptionValueEntry("TrackingOnlyforFax", "_TrackingOnlyforFax_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_FAX));
                // The combined colour-and-fax name is a separate key from the colour-only and
                // fax-only rows above.
                AddEntry(new XmlConfigOptionValueEntry("TrackingOnlyforColorandFax", "_TrackingOnlyforColorandFax_", FeatureEnum.FEATURE_ACCOUNTS_TRACK, ValueEnum.VALUE_ACCOUNTS_TRACK_COLOR_FAX));

                // FEATURE_ACCOUNTS_START_UP_TYPE
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Disabled_", FeatureEnum.FEATURE_ACCOUNTS_START_UP_TYPE, ValueEnum.VALUE_ACCOUNTS_START_UP_TYPE_DISABLED));
                // Start-up type uses "_Enabled_"/"_Disabled_" print ticket names, unlike the
                // prompt option below, which uses "_On_"/"_Off_".
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_Enabled_", FeatureEnum.FEATURE_ACCOUNTS_START_UP_TYPE, ValueEnum.VALUE_ACCOUNTS_START_UP_TYPE_ENABLED));

                // FEATURE_ACCOUNTS_PROMPT_AT_USER_INTERFACE
                AddEntry(new XmlConfigOptionValueEntry("Enabled", "_On_", FeatureEnum.FEATURE_ACCOUNTS_PROMPT_AT_USER_INTERFACE, ValueEnum.VALUE_ACCOUNTS_PROMPT_AT_USER_INTERFACE_TRUE));
                // The prompt option maps to TRUE/FALSE values through the on/off print ticket
                // names.
                AddEntry(new XmlConfigOptionValueEntry("Disabled", "_Off_", FeatureEnum.FEATURE_ACCOUNTS_PROMPT_AT_USER_INTERFACE, ValueEnum.VALUE_ACCOUNTS_PROMPT_AT_USER_INTERFACE_FALSE));

                // FEATURE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE
                AddEntry(new XmlConfigOptionValueEntry("Default-Group-Account", "_DefaultGroupAccount_", FeatureEnum.FEATURE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE, ValueEnum.VALUE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE_DEFAULT_CLIENT));
                // These XML names contain hyphens, which the print ticket names lack.
                // GetEntryByFeatureAndXmlConfigName rewrites the hyphen-free spellings
                // "DefaultGroupAccount", "GeneralAccount" and "GroupAccount" to these, so both
                // spellings reach the same rows.
                AddEntry(new XmlConfigOptionValueEntry("General-Account", "_GeneralAccount_", FeatureEnum.FEATURE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE, ValueEnum.VALUE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE_GENERAL));
                AddEntry(new XmlConfigOptionValueEntry("Group-Account", "_GroupAccount_", FeatureEnum.FEATURE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE, ValueEnum.VALUE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE_GROUP));
            }
        }

        /// <summary>
        /// Reads the value-keyed index directly and needs no feature, because each ValueEnum occurs
        /// in only one row. Any value with no row gives null.
        /// </summary>
        public XmlConfigOptionValueEntry GetEntryByValueEnum(ValueEnum eValue)
        {
            XmlConfigOptionValueEntry entry = null;            
            // TryGetValue sets entry to null on a miss, so the method returns null without a
            // separate check and ignores the bool result.
            m_dictionaryByValueEnum.TryGetValue(eValue, out entry);
            return entry;
        }

        /// <summary>
        /// Rewrites a few alternate XML spellings to the forms stored in the table, then looks up
        /// the feature-plus-name key. It returns null when nothing matches.
        /// </summary>
        public XmlConfigOptionValueEntry GetEntryByFeatureAndXmlConfigName (FeatureEnum eFeature, string sXmlConfigName)
        {
            XmlConfigOptionValueEntry entry = null;
            string sXmlName;
            // The rewrites ignore eFeature. "GroupAccount" passed with FEATURE_PAPER_SUPPLY still
            // becomes "Group-Account" and then finds nothing, because that name exists only under
            // FEATURE_ACCOUNTS_DEFAULT_ACCOUNT_TYPE.
            if (sXmlConfigName == "Envelope4_375x5_75")
            {
                // Example: (FEATURE_PAPER_SUPPLY, "Envelope4_375x5_75") becomes
                // (FEATURE_PAPER_SUPPLY, "Envelope5_5"), which finds the
                // VALUE_PAPER_SUPPLY_NA_NO_5P5_ENV entry.
                sXmlName = "Envelope5_5";
            }
            else if (sXmlConfigName == "12_6x18_5")
            {
                // "12_6x18_5" has no row of its own and is redirected to the "SR12_6x18_5" paper
                // supply row.
                sXmlName = "SR12_6x18_5";
            }
            else if (sXmlConfigName == "DefaultGroupAccount")
            {
                // The three account names below gain hyphens to match the spellings stored in the
                // account type rows.
                sXmlName = "Default-Group-Account";
            }
            else if (sXmlConfigName == "GeneralAccount")
            {
                sXmlName = "General-Account";
            }
            else if (sXmlConfigName == "GroupAccount")
            {
                sXmlName = "Group-Account";
            }
            else
            {
                // Any other name passes through unchanged, including one already in table form
                // such as "Default-Group-Account". A null name matches none of the literals above,
                // reaches the lookup, and finds no row.
                sXmlName = sXmlConfigName;
            }
            // Tuple.Create builds a new key object, but Tuple equality compares its items, so it
            // matches the key stored by AddEntry whenever feature and string are equal.
            m_dictionaryByFeatureAndXmlConfigName.TryGetValue(Tuple.Create(eFeature, sXmlName), out entry);
            return entry;
        }
        /// <summary>
        /// The data model values listed for a feature, in the order they were added.
        /// </summary>
        public List<ValueEnum> GetValuesOfFeature(FeatureEnum eFeature)
        {
            // A new list is built on every call and is empty rather than null when no row has the
            // feature, so callers may change it freely.
            List<ValueEnum> values = new List<ValueEnum>();
            // Scans every entry of the XML-name index, which holds each row exactly once, so the
            // cost grows with the whole table rather than with the size of the feature's group.
            foreach (KeyValuePair<Tuple<FeatureEnum, string>, XmlConfigOptionValueEntry> kvp in m_dictionaryByFeatureAndXmlConfigName)
            {
                // Item1 of the composite key is the feature; the name in Item2 plays no part in
                // this filter.
                if (kvp.Key.Item1 == eFeature)
                {
                    // kvp.Value is the entry and .Value is its ValueEnum. For example,
                    // FEATURE_BASIC_PRINTING_COLOR yields VALUE_PRINTING_COLOR_COLOR and
                    // VALUE_PRINTING_COLOR_MONOCHROME.
                    values.Add(kvp.Value.Value);
                }
            }
            return values;
        }

        /// <summary>
        /// Exact match on feature plus print ticket name, with none of the alias rewriting done for
        /// XML names. (FEATURE_POSTSCRIPT_STAPLE, "StapleTopLeft") returns the "OneStaple" entry,
        /// while "OneStaple" as a print ticket name returns null.
        /// </summary>
        public XmlConfigOptionValueEntry GetEntryByFeatureAndPrintTicketName(FeatureEnum eFeature, string sPrintTicketName)
        {
            XmlConfigOptionValueEntry entry = null;
            // As in the other lookups, a miss leaves entry null, and that null is what the caller
            // receives.
            m_dictionaryByFeatureAndPrintTicketName.TryGetValue(Tuple.Create(eFeature, sPrintTicketName), out entry);
            return entry;
        }
        /// <summary>
        /// Registers one entry under all three keys. Dictionary.Add throws ArgumentException on a
        /// repeated key, so a row repeating a ValueEnum, a feature-plus-XML-name or a
        /// feature-plus-print-ticket-name aborts the constructor.
        /// </summary>
        void AddEntry(XmlConfigOptionValueEntry newEntry)
        {
            // The value-keyed index has no feature in its key, so the ValueEnum must be unique
            // across the whole table.
            m_dictionaryByValueEnum.Add(newEntry.Value, newEntry);
            // The XML name only needs to be unique within its feature, which is why shared names
            // such as "Enabled" are allowed.
            m_dictionaryByFeatureAndXmlConfigName.Add(Tuple.Create(newEntry.Feature, newEntry.XmlConfigName), newEntry);
            // The print ticket name likewise only needs to be unique within its feature; "None"
            // under two features is accepted here.
            m_dictionaryByFeatureAndPrintTicketName.Add(Tuple.Create(newEntry.Feature, newEntry.PrintTicketName), newEntry);
        }
    };
}
