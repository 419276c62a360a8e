/*
 * Exposes a block of localized user-interface strings as read-only static properties on the
 * partial TextResources class, one property per resource key. Each getter passes its own name,
 * written as a string literal, to ResourceManager.GetString together with resourceCulture, so
 * every read performs a fresh lookup against whatever culture that field holds at that moment.
 * Nothing is cached, trimmed or altered here, so callers receive exactly what the lookup returns.
 * The properties share no state beyond those two class members, have no setters, and can be read
 * in any order and as often as needed.
 */
namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        /// <summary>
        /// The literal handed to GetString matches the property name character for character.
        /// Renaming the property alone leaves the lookup unchanged. Editing the literal points the
        /// getter at a different entry, and the code still compiles even if no entry with that key
        /// exists, so a typo shows up only at run time.
        /// </summary>
        public static string IDS_FULL_COLOR {
            get {
                // The getter reads resourceCulture on each call instead of capturing it once. If
                // the culture changes between two reads of this property, the second read returns
                // text for the new culture. There is no try/catch and no null check here, so any
                // exception or null result from the lookup reaches the caller unchanged.
                return ResourceManager.GetString("IDS_FULL_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter in this block, this one has no branches. The only inputs that decide
        /// the result are the fixed key literal, the current value of resourceCulture and the
        /// resources that ResourceManager can reach.
        /// </summary>
        public static string IDS_FULL_DOCUMENT_GLASS {
            get {
                return ResourceManager.GetString("IDS_FULL_DOCUMENT_GLASS", resourceCulture);
            }
        }
        
        public static string IDS_FULLPAGE_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_FULLPAGE_PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_FURTHER_PERSONALIZE_PRINT_SETTINGS and the SCAN variant below are two separate keys.
        /// Changing the stored text of one has no effect on what the other returns.
        /// </summary>
        public static string IDS_FURTHER_PERSONALIZE_PRINT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_FURTHER_PERSONALIZE_PRINT_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_FURTHER_PERSONALIZE_SCAN_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_FURTHER_PERSONALIZE_SCAN_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled, including the short segment in the middle. Any
        /// search for the stored entry has to use this literal, not a guessed longer form.
        /// </summary>
        public static string IDS_G_W_COLON {
            get {
                return ResourceManager.GetString("IDS_G_W_COLON", resourceCulture);
            }
        }
        
        public static string IDS_GENERAL_ACCT {
            get {
                return ResourceManager.GetString("IDS_GENERAL_ACCT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every call repeats the lookup, so code that reads this property inside a loop or on each
        /// refresh asks ResourceManager again each time. Nothing in this getter stores an earlier
        /// result.
        /// </summary>
        public static string IDS_GENERATING_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_GENERATING_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_GET_XSS {
            get {
                return ResourceManager.GetString("IDS_GET_XSS", resourceCulture);
            }
        }
        
        public static string IDS_GO_TO_FAQ {
            get {
                return ResourceManager.GetString("IDS_GO_TO_FAQ", resourceCulture);
            }
        }
        
        public static string IDS_GO_TO_PRODUCT_SUPPORT {
            get {
                return ResourceManager.GetString("IDS_GO_TO_PRODUCT_SUPPORT", resourceCulture);
            }
        }
        
        public static string IDS_GO_TO_OBREFEN_DOT_COM {
            get {
                return ResourceManager.GetString("IDS_GO_TO_OBREFEN_DOT_COM", resourceCulture);
            }
        }
        
        public static string IDS_GOLD_COLORANT {
            get {
                return ResourceManager.GetString("IDS_GOLD_COLORANT", resourceCulture);
            }
        }
        
        public static string IDS_GRACOL_2013_COATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_GRACOL_2013_COATED_CMYK", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_GRAIN, IDS_GRAIN_COLON and the two IDS_GRAIN_COMPENSATION keys below are independent
        /// entries. A caller that wants the version with a trailing colon must read IDS_GRAIN_COLON
        /// rather than add punctuation to IDS_GRAIN, because each culture's entry for either key
        /// may be worded differently.
        /// </summary>
        public static string IDS_GRAIN {
            get {
                return ResourceManager.GetString("IDS_GRAIN", resourceCulture);
            }
        }
        
        public static string IDS_GRAIN_COLON {
            get {
                return ResourceManager.GetString("IDS_GRAIN_COLON", resourceCulture);
            }
        }
        
        public static string IDS_GRAIN_COMPENSATION {
            get {
                return ResourceManager.GetString("IDS_GRAIN_COMPENSATION", resourceCulture);
            }
        }
        
        public static string IDS_GRAIN_COMPENSATION_ON {
            get {
                return ResourceManager.GetString("IDS_GRAIN_COMPENSATION_ON", resourceCulture);
            }
        }
        
        public static string IDS_GRAPHIC_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_GRAPHIC_OBJECTS", resourceCulture);
            }
        }
        
        public static string IDS_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_GRAY_IMAGES {
            get {
                return ResourceManager.GetString("IDS_GRAY_IMAGES", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_GRAY_IMAGES and IDS_GRAY_IMAGES_WSDA share a prefix but are separate lookups.
        /// Swapping one property for the other changes which stored entry is shown, even if their
        /// texts happen to match in some culture.
        /// </summary>
        public static string IDS_GRAY_IMAGES_WSDA {
            get {
                return ResourceManager.GetString("IDS_GRAY_IMAGES_WSDA", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_GRAY_TEXT_AND_GRAPHICS and IDS_GRAY_TEXT_GRAPHICS differ by one word in the key.
        /// They are two distinct entries, so a caller cannot assume they return the same text in
        /// every culture.
        /// </summary>
        public static string IDS_GRAY_TEXT_AND_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_GRAY_TEXT_AND_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_GRAY_TEXT_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_GRAY_TEXT_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_GRAYSCALE {
            get {
                return ResourceManager.GetString("IDS_GRAYSCALE", resourceCulture);
            }
        }
        
        public static string IDS_GREEN_SECURE_PRINT_ALERT {
            get {
                return ResourceManager.GetString("IDS_GREEN_SECURE_PRINT_ALERT", resourceCulture);
            }
        }
        
        public static string IDS_GREEN_WANT_TO_KNOW_MORE {
            get {
                return ResourceManager.GetString("IDS_GREEN_WANT_TO_KNOW_MORE", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_GROUP, IDS_GROUP_ACCT and IDS_GROUP_NAME are each fetched under their own literal.
        /// Reading IDS_GROUP does not also load or validate the other two.
        /// </summary>
        public static string IDS_GROUP {
            get {
                return ResourceManager.GetString("IDS_GROUP", resourceCulture);
            }
        }
        
        public static string IDS_GROUP_ACCT {
            get {
                return ResourceManager.GetString("IDS_GROUP_ACCT", resourceCulture);
            }
        }
        
        public static string IDS_GROUP_NAME {
            get {
                return ResourceManager.GetString("IDS_GROUP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the stored text as is. If the entry contains placeholders, this code
        /// does not fill them; that is left to the caller, if it happens at all.
        /// </summary>
        public static string IDS_GUEST_JOBS_REMAINING_FORMAT {
            get {
                return ResourceManager.GetString("IDS_GUEST_JOBS_REMAINING_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_GUTTER {
            get {
                return ResourceManager.GetString("IDS_GUTTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_GUTTER_CREEP_RANGE and IDS_GUTTER_CREEP_WITH_POINTS_RANGE are separate keys. This
        /// code does no unit conversion and has no knowledge of ranges. It only returns whichever
        /// stored text the chosen key selects.
        /// </summary>
        public static string IDS_GUTTER_CREEP_RANGE {
            get {
                return ResourceManager.GetString("IDS_GUTTER_CREEP_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_GUTTER_CREEP_WITH_POINTS_RANGE {
            get {
                return ResourceManager.GetString("IDS_GUTTER_CREEP_WITH_POINTS_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The halftone keys from here on differ only in digits, separators and letter case.
        /// Examples are 106LINE versus 106LPI, and 200_DOT versus 200_Line versus 200Dot_Primary.
        /// Each is its own entry, so the exact literal decides which text is read.
        /// </summary>
        public static string IDS_HALFTONE_106LINE {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_106LINE", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_106LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_106LPI", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_125LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_125LPI", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_134LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_134LPI", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_141LINE {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_141LINE", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_141LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_141LPI", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numeric part of these keys is part of the key text only. This getter does no
        /// arithmetic with it. Picking a different number means calling a different property.
        /// </summary>
        public static string IDS_HALFTONE_150_LINE_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_150_LINE_ENHANCED", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_156LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_156LPI", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_175_DOT {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_175_DOT", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_190_LINE_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_190_LINE_ENHANCED", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_200_DOT {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_200_DOT", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key mixes upper and lower case in both the property name and the literal. Keeping
        /// the literal's casing identical to the stored key means the lookup does not depend on
        /// whether case is ignored.
        /// </summary>
        public static string IDS_HALFTONE_200_Line {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_200_Line", resourceCulture);
            }
        }
        
        /// <summary>
        /// The mixed-case literal IDS_HALFTONE_200Dot_Primary is kept exactly as written. It is a
        /// different key from IDS_HALFTONE_200_DOT above, even though the two look similar.
        /// </summary>
        public static string IDS_HALFTONE_200Dot_Primary {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_200Dot_Primary", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_212_LINE_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_212_LINE_ENHANCED", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_283_LINE_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_283_LINE_ENHANCED", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HALFTONE_300_Dot uses lower-case letters after the digits, while
        /// IDS_HALFTONE_300_LINE below is all upper case. Each literal matches its own property
        /// name and must stay that way if the keys are to line up.
        /// </summary>
        public static string IDS_HALFTONE_300_Dot {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_300_Dot", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_300_LINE {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_300_LINE", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HALFTONE_600_Dot, IDS_HALFTONE_600_LINE and IDS_HALFTONE_600DPI are three
        /// independent entries. Only the separator and suffix of the literal distinguish them.
        /// </summary>
        public static string IDS_HALFTONE_600_Dot {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_600_Dot", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_600_LINE {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_600_LINE", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_600DPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_600DPI", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HALFTONE_85LINE and IDS_HALFTONE_85LPI follow the same LINE/LPI pairing as the 106
        /// and 141 keys above. Each is still a separate lookup.
        /// </summary>
        public static string IDS_HALFTONE_85LINE {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_85LINE", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_85LPI {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_85LPI", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_SCREEN {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_SCREEN", resourceCulture);
            }
        }
        
        public static string IDS_HALFTONE_STOCHASTIC {
            get {
                return ResourceManager.GetString("IDS_HALFTONE_STOCHASTIC", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HCF_OVERSIZED and IDS_HCF_OVERSIZED_2_TRAYS are looked up independently.
        /// IDS_HCVF_OVERSIZED_2_TRAYS and IDS_HI_CAP_FEEDER_2_TRAYS further down are also separate
        /// keys, not aliases of these.
        /// </summary>
        public static string IDS_HCF_OVERSIZED {
            get {
                return ResourceManager.GetString("IDS_HCF_OVERSIZED", resourceCulture);
            }
        }
        
        public static string IDS_HCF_OVERSIZED_2_TRAYS {
            get {
                return ResourceManager.GetString("IDS_HCF_OVERSIZED_2_TRAYS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The repeated segment in IDS_HCS_HCS is part of the literal as stored. The keys that
        /// extend it with further suffixes below are distinct entries of their own.
        /// </summary>
        public static string IDS_HCS_HCS {
            get {
                return ResourceManager.GetString("IDS_HCS_HCS", resourceCulture);
            }
        }
        
        public static string IDS_HCS_HCS_DFA {
            get {
                return ResourceManager.GetString("IDS_HCS_HCS_DFA", resourceCulture);
            }
        }
        
        public static string IDS_HCS_HCS_LIGHT_PRODUCTION_C_FINISHER {
            get {
                return ResourceManager.GetString("IDS_HCS_HCS_LIGHT_PRODUCTION_C_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_HCS_PLUS_DFA {
            get {
                return ResourceManager.GetString("IDS_HCS_PLUS_DFA", resourceCulture);
            }
        }
        
        public static string IDS_HCVF_OVERSIZED_2_TRAYS {
            get {
                return ResourceManager.GetString("IDS_HCVF_OVERSIZED_2_TRAYS", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HEALTH_AND_SAFETY and IDS_HEALTH_AND_SAFETY_TOPICS return separate stored texts. The
        /// second is not built by appending anything to the first.
        /// </summary>
        public static string IDS_HEALTH_AND_SAFETY {
            get {
                return ResourceManager.GetString("IDS_HEALTH_AND_SAFETY", resourceCulture);
            }
        }
        
        public static string IDS_HEALTH_AND_SAFETY_TOPICS {
            get {
                return ResourceManager.GetString("IDS_HEALTH_AND_SAFETY_TOPICS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits in IDS_HEAVY_106_200 are part of the key only. No numeric range is checked or
        /// produced here, and IDS_HEAVY_WEIGHT_RANGE below is a separate entry.
        /// </summary>
        public static string IDS_HEAVY_106_200 {
            get {
                return ResourceManager.GetString("IDS_HEAVY_106_200", resourceCulture);
            }
        }
        
        public static string IDS_HEAVY_WEIGHT_RANGE {
            get {
                return ResourceManager.GetString("IDS_HEAVY_WEIGHT_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_HEAVYWEIGHT_PAPER_UNIT_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_HEAVYWEIGHT_PAPER_UNIT_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_HEIGHT {
            get {
                return ResourceManager.GetString("IDS_HEIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HELD_FOR_RESOURCES and IDS_HELD_FOR_SECURE are independent entries. Reading either
        /// one triggers only its own lookup.
        /// </summary>
        public static string IDS_HELD_FOR_RESOURCES {
            get {
                return ResourceManager.GetString("IDS_HELD_FOR_RESOURCES", resourceCulture);
            }
        }
        
        public static string IDS_HELD_FOR_SECURE {
            get {
                return ResourceManager.GetString("IDS_HELD_FOR_SECURE", resourceCulture);
            }
        }
        
        public static string IDS_HELP {
            get {
                return ResourceManager.GetString("IDS_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the stored text comes back from this getter. No time value is read or formatted
        /// here.
        /// </summary>
        public static string IDS_HHMMSS {
            get {
                return ResourceManager.GetString("IDS_HHMMSS", resourceCulture);
            }
        }
        
        public static string IDS_HI_CAP_FEEDER_2_TRAYS {
            get {
                return ResourceManager.GetString("IDS_HI_CAP_FEEDER_2_TRAYS", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HIDE, IDS_HIDE_DETAILS and IDS_HIDE_DIALOG each resolve separately. A culture whose
        /// entries are missing can affect one key without affecting the others.
        /// </summary>
        public static string IDS_HIDE {
            get {
                return ResourceManager.GetString("IDS_HIDE", resourceCulture);
            }
        }
        
        public static string IDS_HIDE_DETAILS {
            get {
                return ResourceManager.GetString("IDS_HIDE_DETAILS", resourceCulture);
            }
        }
        
        public static string IDS_HIDE_DIALOG {
            get {
                return ResourceManager.GetString("IDS_HIDE_DIALOG", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HIGH, IDS_HIGHER_QUALITY, IDS_HIGHER_QUALITY_DESC and IDS_HIGHEST_QUALITY are four
        /// separate keys. A label and its description are fetched by two reads, not one.
        /// </summary>
        public static string IDS_HIGH {
            get {
                return ResourceManager.GetString("IDS_HIGH", resourceCulture);
            }
        }
        
        public static string IDS_HIGHER_QUALITY {
            get {
                return ResourceManager.GetString("IDS_HIGHER_QUALITY", resourceCulture);
            }
        }
        
        public static string IDS_HIGHER_QUALITY_DESC {
            get {
                return ResourceManager.GetString("IDS_HIGHER_QUALITY_DESC", resourceCulture);
            }
        }
        
        public static string IDS_HIGHEST_QUALITY {
            get {
                return ResourceManager.GetString("IDS_HIGHEST_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IDS_HOLD_FOR_PAPER family includes _INFO, _INFO_2 and _INSTRUCTIONS. A caller that
        /// shows more than one of these texts must read each property, because this code never
        /// joins them.
        /// </summary>
        public static string IDS_HOLD_FOR_PAPER {
            get {
                return ResourceManager.GetString("IDS_HOLD_FOR_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_HOLD_FOR_PAPER_INFO {
            get {
                return ResourceManager.GetString("IDS_HOLD_FOR_PAPER_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _2 suffix is part of the literal. This entry is stored and looked up apart from
        /// IDS_HOLD_FOR_PAPER_INFO above.
        /// </summary>
        public static string IDS_HOLD_FOR_PAPER_INFO_2 {
            get {
                return ResourceManager.GetString("IDS_HOLD_FOR_PAPER_INFO_2", resourceCulture);
            }
        }
        
        public static string IDS_HOLD_FOR_PAPER_INSTRUCTIONS {
            get {
                return ResourceManager.GetString("IDS_HOLD_FOR_PAPER_INSTRUCTIONS", resourceCulture);
            }
        }
        
        public static string IDS_HOLD_FOR_RESOURCES_INFO {
            get {
                return ResourceManager.GetString("IDS_HOLD_FOR_RESOURCES_INFO", resourceCulture);
            }
        }
        
        public static string IDS_HOLD_JOB {
            get {
                return ResourceManager.GetString("IDS_HOLD_JOB", resourceCulture);
            }
        }
        
        public static string IDS_HOLE_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_HOLE_PUNCH_UNIT", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HOLE_PUNCH_WARNING and IDS_HOLE_PUNCH_WARNING_NOTE are read separately. Changing the
        /// wording of one leaves the other untouched.
        /// </summary>
        public static string IDS_HOLE_PUNCH_WARNING {
            get {
                return ResourceManager.GetString("IDS_HOLE_PUNCH_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_HOLE_PUNCH_WARNING_NOTE {
            get {
                return ResourceManager.GetString("IDS_HOLE_PUNCH_WARNING_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_HOLE_PUNCHED_COLON {
            get {
                return ResourceManager.GetString("IDS_HOLE_PUNCHED_COLON", resourceCulture);
            }
        }
        
        public static string IDS_HOLE_PUNCHING {
            get {
                return ResourceManager.GetString("IDS_HOLE_PUNCHING", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HOME, IDS_HOME_SCREEN and IDS_HOME_SCREEN_TEACHING_TIP share a prefix only. Each
        /// getter still performs its own independent lookup.
        /// </summary>
        public static string IDS_HOME {
            get {
                return ResourceManager.GetString("IDS_HOME", resourceCulture);
            }
        }
        
        public static string IDS_HOME_SCREEN {
            get {
                return ResourceManager.GetString("IDS_HOME_SCREEN", resourceCulture);
            }
        }
        
        public static string IDS_HOME_SCREEN_TEACHING_TIP {
            get {
                return ResourceManager.GetString("IDS_HOME_SCREEN_TEACHING_TIP", resourceCulture);
            }
        }
        
        public static string IDS_HOST_NAME_AND_PORT {
            get {
                return ResourceManager.GetString("IDS_HOST_NAME_AND_PORT", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HOURS, IDS_HOURS_MINUTES and IDS_HOURS_MINUTES_TIME_ZONE are three entries. Nothing
        /// here computes hours, minutes or a time zone. The caller supplies any values it combines
        /// with the returned text.
        /// </summary>
        public static string IDS_HOURS {
            get {
                return ResourceManager.GetString("IDS_HOURS", resourceCulture);
            }
        }
        
        public static string IDS_HOURS_MINUTES {
            get {
                return ResourceManager.GetString("IDS_HOURS_MINUTES", resourceCulture);
            }
        }
        
        public static string IDS_HOURS_MINUTES_TIME_ZONE {
            get {
                return ResourceManager.GetString("IDS_HOURS_MINUTES_TIME_ZONE", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_HOW_MUCH_CHANGE and its _EDIT variant are separate keys. The getter does not pick
        /// between them based on any mode; the caller does that by choosing which property to read.
        /// </summary>
        public static string IDS_HOW_MUCH_CHANGE {
            get {
                return ResourceManager.GetString("IDS_HOW_MUCH_CHANGE", resourceCulture);
            }
        }
        
        public static string IDS_HOW_MUCH_CHANGE_EDIT {
            get {
                return ResourceManager.GetString("IDS_HOW_MUCH_CHANGE_EDIT", resourceCulture);
            }
        }
        
        public static string IDS_ICON {
            get {
                return ResourceManager.GetString("IDS_ICON", resourceCulture);
            }
        }
        
        public static string IDS_IF_THE_IP_ADDRESS_CHANGED {
            get {
                return ResourceManager.GetString("IDS_IF_THE_IP_ADDRESS_CHANGED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IDS_IGNORE_* keys from here on are each fetched on demand. Reading one does not load
        /// or check the rest.
        /// </summary>
        public static string IDS_IGNORE_BANNER_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IGNORE_BANNER_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_IGNORE_JOB_NAME {
            get {
                return ResourceManager.GetString("IDS_IGNORE_JOB_NAME", resourceCulture);
            }
        }
        
        public static string IDS_IGNORE_JOB_START_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IGNORE_JOB_START_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_IGNORE_RECIPIENT_NAME {
            get {
                return ResourceManager.GetString("IDS_IGNORE_RECIPIENT_NAME", resourceCulture);
            }
        }
        
        public static string IDS_IGNORE_SENDER_NAME {
            get {
                return ResourceManager.GetString("IDS_IGNORE_SENDER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IMAGE, IDS_IMAGES and the many IDS_IMAGE_* keys that follow are all distinct
        /// entries. Singular and plural forms come from separate lookups, so each culture can word
        /// them independently.
        /// </summary>
        public static string IDS_IMAGE {
            get {
                return ResourceManager.GetString("IDS_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_IMAGE_ADJUSTMENTS", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_ENHANCEMENT {
            get {
                return ResourceManager.GetString("IDS_IMAGE_ENHANCEMENT", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_ENHANCEMENTS {
            get {
                return ResourceManager.GetString("IDS_IMAGE_ENHANCEMENTS", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("IDS_IMAGE_FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_HEADER {
            get {
                return ResourceManager.GetString("IDS_IMAGE_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_IMAGE_OBJECTS", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_OPTIONS_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_IMAGE_OPTIONS_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_QUALITY_FILE_SIZE {
            get {
                return ResourceManager.GetString("IDS_IMAGE_QUALITY_FILE_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The image-shift format keys come in inch and millimetre variants for each axis. Choosing
        /// between them is up to the caller, since nothing here looks at units or region settings.
        /// </summary>
        public static string IDS_IMAGE_SHIFT_FORMAT_X_INCHES {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_FORMAT_X_INCHES", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_FORMAT_X_MM {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_FORMAT_X_MM", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_FORMAT_Y_INCHES {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_FORMAT_Y_INCHES", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_FORMAT_Y_MM {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_FORMAT_Y_MM", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_INDEPENDENT {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_INDEPENDENT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The mirror and tandem keys, such as MIRROR_X_TANDEM_Y and MIRROR_Y_TANDEM_X, differ only
        /// in the order of their segments. Swapping the two properties shows the other entry, so
        /// the key order matters.
        /// </summary>
        public static string IDS_IMAGE_SHIFT_MIRROR_BOTH {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_MIRROR_BOTH", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_MIRROR_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_MIRROR_X", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_MIRROR_X_TANDEM_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_MIRROR_X_TANDEM_Y", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_MIRROR_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_MIRROR_Y", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_MIRROR_Y_TANDEM_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_MIRROR_Y_TANDEM_X", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SIDE_1 and SIDE_2 keys below, split by X and Y, form four separate lookups. A
        /// two-sided display that needs all four texts reads all four properties.
        /// </summary>
        public static string IDS_IMAGE_SHIFT_SIDE_1_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE_1_X", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE_1_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE_1_Y", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE_2_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE_2_X", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE_2_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE_2_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IMAGE_SHIFT_SIDE1_IN_SUMMARY, IDS_IMAGE_SHIFT_SIDE1_MM and
        /// IDS_IMAGE_SHIFT_SIDE1_SUMMARY have no underscore between SIDE and the digit. This
        /// differs from the SIDE_1 keys above, and the literal must keep that spelling to match the
        /// stored key.
        /// </summary>
        public static string IDS_IMAGE_SHIFT_SIDE1_IN_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE1_IN_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE1_MM {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE1_MM", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE1_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE1_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE2_IN_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE2_IN_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE2_MM {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE2_MM", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_SIDE2_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_SIDE2_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_TANDEM_BOTH {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_TANDEM_BOTH", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_TANDEM_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_TANDEM_X", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_TANDEM_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_TANDEM_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IMAGE_SHIFT_TWO_SIDED_SUMMARY is a separate entry from the SIDE1 and SIDE2 summary
        /// keys. It is not assembled from them by this code.
        /// </summary>
        public static string IDS_IMAGE_SHIFT_TWO_SIDED_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_TWO_SIDED_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_X {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_X", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_Y {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_Y", resourceCulture);
            }
        }
        
        public static string IDS_IMAGE_SHIFT_Y_VISUAL_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_IMAGE_SHIFT_Y_VISUAL_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_IMAGES {
            get {
                return ResourceManager.GetString("IDS_IMAGES", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IMPORT, IDS_IMPORT_SIGN and IDS_IMPORT_SIGNATURE_IMAGE are independent keys, even
        /// though one name is a prefix of another. Each resolves to its own stored text.
        /// </summary>
        public static string IDS_IMPORT {
            get {
                return ResourceManager.GetString("IDS_IMPORT", resourceCulture);
            }
        }
        
        public static string IDS_IMPORT_PHONEBOOK_FILE {
            get {
                return ResourceManager.GetString("IDS_IMPORT_PHONEBOOK_FILE", resourceCulture);
            }
        }
        
        public static string IDS_IMPORT_SIGN {
            get {
                return ResourceManager.GetString("IDS_IMPORT_SIGN", resourceCulture);
            }
        }
        
        public static string IDS_IMPORT_SIGNATURE_IMAGE {
            get {
                return ResourceManager.GetString("IDS_IMPORT_SIGNATURE_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_IMPORT_OBREFEN_JOB_TICKET {
            get {
                return ResourceManager.GetString("IDS_IMPORT_OBREFEN_JOB_TICKET", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IMPOSED_BY_APP and IDS_IMPOSED_BY_DRIVER are looked up separately from
        /// IDS_IMPOSITION. The getters do not select between them based on any state.
        /// </summary>
        public static string IDS_IMPOSED_BY_APP {
            get {
                return ResourceManager.GetString("IDS_IMPOSED_BY_APP", resourceCulture);
            }
        }
        
        public static string IDS_IMPOSED_BY_DRIVER {
            get {
                return ResourceManager.GetString("IDS_IMPOSED_BY_DRIVER", resourceCulture);
            }
        }
        
        public static string IDS_IMPOSITION {
            get {
                return ResourceManager.GetString("IDS_IMPOSITION", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_IN, IDS_INCHES and IDS_INCHES_SYMBOL are three separate entries. Code that needs a
        /// short form must read the property for that form, because no text is shortened here.
        /// </summary>
        public static string IDS_IN {
            get {
                return ResourceManager.GetString("IDS_IN", resourceCulture);
            }
        }
        
        public static string IDS_INCHES {
            get {
                return ResourceManager.GetString("IDS_INCHES", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_INCHES_RANGE and IDS_INCHES_RANGE_IN_PARENS are stored separately. Any wrapping in
        /// parentheses comes from the stored text of the second key, not from this getter.
        /// </summary>
        public static string IDS_INCHES_RANGE {
            get {
                return ResourceManager.GetString("IDS_INCHES_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_INCHES_RANGE_IN_PARENS {
            get {
                return ResourceManager.GetString("IDS_INCHES_RANGE_IN_PARENS", resourceCulture);
            }
        }
        
        public static string IDS_INCHES_SYMBOL {
            get {
                return ResourceManager.GetString("IDS_INCHES_SYMBOL", resourceCulture);
            }
        }
        
        public static string IDS_INCLUDE {
            get {
                return ResourceManager.GetString("IDS_INCLUDE", resourceCulture);
            }
        }
        
        public static string IDS_INCLUDE_THIS_FEATURE {
            get {
                return ResourceManager.GetString("IDS_INCLUDE_THIS_FEATURE", resourceCulture);
            }
        }
        
        public static string IDS_INCLUDE_THIS_FEATURE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_INCLUDE_THIS_FEATURE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _QQ suffix is used as written in the literal. This entry is read under its own key,
        /// apart from IDS_INCLUDE_THIS_FEATURE and its _DESCRIPTION variant.
        /// </summary>
        public static string IDS_INCLUDE_THIS_FEATURE_QQ {
            get {
                return ResourceManager.GetString("IDS_INCLUDE_THIS_FEATURE_QQ", resourceCulture);
            }
        }
        
        public static string IDS_INCLUDED {
            get {
                return ResourceManager.GetString("IDS_INCLUDED", resourceCulture);
            }
        }
        
        public static string IDS_INCREMENT {
            get {
                return ResourceManager.GetString("IDS_INCREMENT", resourceCulture);
            }
        }
        
        public static string IDS_INDIGO {
            get {
                return ResourceManager.GetString("IDS_INDIGO", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_INPUT_TRAY_4_BYPASS and IDS_INPUT_TRAY_5_BYPASS differ only by the digit in the key.
        /// Each is its own lookup, and the tray number is not substituted at run time.
        /// </summary>
        public static string IDS_INPUT_TRAY_4_BYPASS {
            get {
                return ResourceManager.GetString("IDS_INPUT_TRAY_4_BYPASS", resourceCulture);
            }
        }
        
        public static string IDS_INPUT_TRAY_5_BYPASS {
            get {
                return ResourceManager.GetString("IDS_INPUT_TRAY_5_BYPASS", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_INSERT_AFTER_FORMAT returns raw stored text. Any value inserted into it is supplied
        /// by the caller; this getter does no formatting.
        /// </summary>
        public static string IDS_INSERT_AFTER_FORMAT {
            get {
                return ResourceManager.GetString("IDS_INSERT_AFTER_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digit in IDS_INSERT_BEFORE_PAGE_1 is fixed in the key. Other page numbers would need
        /// their own entries and properties, because the getter takes no argument.
        /// </summary>
        public static string IDS_INSERT_BEFORE_PAGE_1 {
            get {
                return ResourceManager.GetString("IDS_INSERT_BEFORE_PAGE_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_INSERTERA_TRAY1 and IDS_INSERTERA_TRAY3 are separate entries selected only by their
        /// literal. As with every getter in this block, each read repeats the lookup under the
        /// current resourceCulture.
        /// </summary>
        public static string IDS_INSERTERA_TRAY1 {
            get {
                return ResourceManager.GetString("IDS_INSERTERA_TRAY1", resourceCulture);
            }
        }
        
        public static string IDS_INSERTERA_TRAY3 {
            get {
                return ResourceManager.GetString("IDS_INSERTERA_TRAY3", resourceCulture);
            }
        }
    }
}
