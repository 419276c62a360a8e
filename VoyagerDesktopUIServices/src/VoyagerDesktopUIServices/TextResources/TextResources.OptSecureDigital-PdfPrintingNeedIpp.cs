namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_OPT_SECURE_DIGITAL_CARD_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_OPT_SECURE_DIGITAL_CARD_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_OPTIMIZE_SCAN_FOR_DOCS {
            get {
                return ResourceManager.GetString("IDS_OPTIMIZE_SCAN_FOR_DOCS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIMIZE_SCAN_FOR_PHOTOS {
            get {
                return ResourceManager.GetString("IDS_OPTIMIZE_SCAN_FOR_PHOTOS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_1_TRAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_1_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_3_TRAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_3_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_4_EXTRA_PAPER_TRAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_4_EXTRA_PAPER_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_6_TRAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_6_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_6_TRAYS_HCF {
            get {
                return ResourceManager.GetString("IDS_OPTION_6_TRAYS_HCF", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_6_TRAYS_HCFTT {
            get {
                return ResourceManager.GetString("IDS_OPTION_6_TRAYS_HCFTT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_7_TRAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_7_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ACCT_XRX_STANDARD_BELMEREN {
            get {
                return ResourceManager.GetString("IDS_OPTION_ACCT_XRX_STANDARD_BELMEREN", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_AB {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_AB", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_BR_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_BR_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_BR_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_BR_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_D_FIN_BOOKLET_MAKER_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_D_FIN_BOOKLET_MAKER_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_PR_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_PR_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_PR_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_PR_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_PR_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_PR_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_STANDARD_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_STANDARD_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_HCS_STANDARD_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_HCS_STANDARD_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_PR_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_PR_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_PR_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_PR_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_PR_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_PR_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_STANDARD_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_STANDARD_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_HCS_STANDARD_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_HCS_STANDARD_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_PR_BOOKLET_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_PR_BOOKLET_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_PR_FINISHER {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_PR_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_PR_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_PR_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_FINISHER_STANDARD_FINISHER_FTM {
            get {
                return ResourceManager.GetString("IDS_OPTION_FINISHER_STANDARD_FINISHER_FTM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PHASER_FEATURE_SET_C6 {
            get {
                return ResourceManager.GetString("IDS_OPTION_PHASER_FEATURE_SET_C6", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PHASER_FEATURE_SET_DP {
            get {
                return ResourceManager.GetString("IDS_OPTION_PHASER_FEATURE_SET_DP", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PHASER_FEATURE_SET_DXF {
            get {
                return ResourceManager.GetString("IDS_OPTION_PHASER_FEATURE_SET_DXF", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PHASER_FEATURE_SET_S {
            get {
                return ResourceManager.GetString("IDS_OPTION_PHASER_FEATURE_SET_S", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PHASER_FEATURE_SET_XF {
            get {
                return ResourceManager.GetString("IDS_OPTION_PHASER_FEATURE_SET_XF", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONAL_BOOKLET_MODULE {
            get {
                return ResourceManager.GetString("IDS_OPTIONAL_BOOKLET_MODULE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONAL_FIELD {
            get {
                return ResourceManager.GetString("IDS_OPTIONAL_FIELD", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONAL_PARENS {
            get {
                return ResourceManager.GetString("IDS_OPTIONAL_PARENS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_ORDER_SUPPLIES {
            get {
                return ResourceManager.GetString("IDS_ORDER_SUPPLIES", resourceCulture);
            }
        }
        
        public static string IDS_ORDER_SUPPLIES_DESC {
            get {
                return ResourceManager.GetString("IDS_ORDER_SUPPLIES_DESC", resourceCulture);
            }
        }
        
        public static string IDS_ORDER_SUPPLIES_METERED_FORMAT {
            get {
                return ResourceManager.GetString("IDS_ORDER_SUPPLIES_METERED_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_ORDER_SUPPLIES_METERED_FORMAT2 {
            get {
                return ResourceManager.GetString("IDS_ORDER_SUPPLIES_METERED_FORMAT2", resourceCulture);
            }
        }
        
        public static string IDS_ORDER_SUPPLIES_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_ORDER_SUPPLIES_UNKNOWN", resourceCulture);
            }
        }
        
        public static string IDS_ORDERING_SUPPLIES {
            get {
                return ResourceManager.GetString("IDS_ORDERING_SUPPLIES", resourceCulture);
            }
        }
        
        public static string IDS_ORDERING_SUPPLIES_SOLD_INFO {
            get {
                return ResourceManager.GetString("IDS_ORDERING_SUPPLIES_SOLD_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ORDERING_SUPPLIES_SOLD_INFO2 {
            get {
                return ResourceManager.GetString("IDS_ORDERING_SUPPLIES_SOLD_INFO2", resourceCulture);
            }
        }
        
        public static string IDS_ORDERING_SUPPLIES_SOLD_INFO3 {
            get {
                return ResourceManager.GetString("IDS_ORDERING_SUPPLIES_SOLD_INFO3", resourceCulture);
            }
        }
        
        public static string IDS_ORG_NA_3_9X7_5_ENVELOPE_MONARCH {
            get {
                return ResourceManager.GetString("IDS_ORG_NA_3_9X7_5_ENVELOPE_MONARCH", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_11_15_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_11_15_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_215_315_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_215_315_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_3_5X5_5_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_3_5X5_5_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_4_25x5_5_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_4_25x5_5_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_4x6_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_4x6_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_4x6_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_4x6_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_5_5X_7_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_5_5X_7_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_5_5X_7_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_5_5X_7_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_5x7_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_5x7_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_8_10_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_8_10_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_8_10_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_8_10_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_8_5X_13_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_8_5X_13_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A3_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A3_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A4_ISO_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A4_ISO_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A4_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A4_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A5_ISO_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A5_ISO_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A5_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A5_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_A6_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_A6_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B4_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B4_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B4_JIS_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B4_JIS_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B5_ISO_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B5_ISO_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B5_ISO_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B5_ISO_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B5_JIS_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B5_JIS_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B5_JIS_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B5_JIS_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B6_JIS_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B6_JIS_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_B6_JIS_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_B6_JIS_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_C5_ENVELOPE {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_C5_ENVELOPE", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_EXECUTIVE_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_EXECUTIVE_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_EXECUTIVE_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_EXECUTIVE_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_LEGAL_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_LEGAL_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_LETTER_8_5x11_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_LETTER_8_5x11_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_LETTER_8_5x11_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_LETTER_8_5x11_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_STATEMENT_5_5x8_5_LEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_STATEMENT_5_5x8_5_LEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_STATEMENT_5_5x8_5_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_STATEMENT_5_5x8_5_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORG_SIZE_TABLOID_11x17_SEF {
            get {
                return ResourceManager.GetString("IDS_ORG_SIZE_TABLOID_11x17_SEF", resourceCulture);
            }
        }
        
        public static string IDS_ORGANIZATION {
            get {
                return ResourceManager.GetString("IDS_ORGANIZATION", resourceCulture);
            }
        }
        
        public static string IDS_ORIENTATION {
            get {
                return ResourceManager.GetString("IDS_ORIENTATION", resourceCulture);
            }
        }
        
        public static string IDS_ORIGINAL {
            get {
                return ResourceManager.GetString("IDS_ORIGINAL", resourceCulture);
            }
        }
        
        public static string IDS_ORIGINAL_ASPECT_RATIO {
            get {
                return ResourceManager.GetString("IDS_ORIGINAL_ASPECT_RATIO", resourceCulture);
            }
        }
        
        public static string IDS_ORIGINALSIZE {
            get {
                return ResourceManager.GetString("IDS_ORIGINALSIZE", resourceCulture);
            }
        }
        
        public static string IDS_OTHER_APPLICATIONS_LABEL {
            get {
                return ResourceManager.GetString("IDS_OTHER_APPLICATIONS_LABEL", resourceCulture);
            }
        }
        
        public static string IDS_OTHER_INITIATIVES {
            get {
                return ResourceManager.GetString("IDS_OTHER_INITIATIVES", resourceCulture);
            }
        }
        
        public static string IDS_OTHER_INITIATIVES_INFO {
            get {
                return ResourceManager.GetString("IDS_OTHER_INITIATIVES_INFO", resourceCulture);
            }
        }
        
        public static string IDS_OTHER_PAPER {
            get {
                return ResourceManager.GetString("IDS_OTHER_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_OUTPUT_BIN {
            get {
                return ResourceManager.GetString("IDS_OUTPUT_BIN", resourceCulture);
            }
        }
        
        public static string IDS_OUTPUT_COLOR {
            get {
                return ResourceManager.GetString("IDS_OUTPUT_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_OUTPUT_DESTINATION {
            get {
                return ResourceManager.GetString("IDS_OUTPUT_DESTINATION", resourceCulture);
            }
        }
        
        public static string IDS_PAD_CREATION {
            get {
                return ResourceManager.GetString("IDS_PAD_CREATION", resourceCulture);
            }
        }
        
        public static string IDS_PAGE {
            get {
                return ResourceManager.GetString("IDS_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_BORDERS {
            get {
                return ResourceManager.GetString("IDS_PAGE_BORDERS", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_FACE_DOWN {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_FACE_DOWN", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_FACE_UP {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_FACE_UP", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_REVERSE_FACE_DOWN {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_REVERSE_FACE_DOWN", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_REVERSE_FACE_UP {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_REVERSE_FACE_UP", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_DELIVERY_WARNING {
            get {
                return ResourceManager.GetString("IDS_PAGE_DELIVERY_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_HEADER {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_1 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_1", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_16 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_16", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_2 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_2", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_4 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_4", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_6 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_6", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_NUP_9 {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_NUP_9", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_LAYOUT_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_PAGE_LAYOUT_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_NUMBERS {
            get {
                return ResourceManager.GetString("IDS_PAGE_NUMBERS", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_NUP_2_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PAGE_NUP_2_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_PACK {
            get {
                return ResourceManager.GetString("IDS_PAGE_PACK", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_RANGE_EXAMPLE {
            get {
                return ResourceManager.GetString("IDS_PAGE_RANGE_EXAMPLE", resourceCulture);
            }
        }
        
        public static string IDS_PAGE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PAGE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PAGES_COLON {
            get {
                return ResourceManager.GetString("IDS_PAGES_COLON", resourceCulture);
            }
        }
        
        public static string IDS_PAGES_FORMAT {
            get {
                return ResourceManager.GetString("IDS_PAGES_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_PAGES_PER_SUBSET {
            get {
                return ResourceManager.GetString("IDS_PAGES_PER_SUBSET", resourceCulture);
            }
        }
        
        public static string IDS_PAPER {
            get {
                return ResourceManager.GetString("IDS_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_COLOR {
            get {
                return ResourceManager.GetString("IDS_PAPER_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_COMPENSATION_DISABLED {
            get {
                return ResourceManager.GetString("IDS_PAPER_COMPENSATION_DISABLED", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_JAM {
            get {
                return ResourceManager.GetString("IDS_PAPER_JAM", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_MENU_OTHER_WEIGHT {
            get {
                return ResourceManager.GetString("IDS_PAPER_MENU_OTHER_WEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_OTHER_COLOR {
            get {
                return ResourceManager.GetString("IDS_PAPER_OTHER_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_OTHER_SIZE {
            get {
                return ResourceManager.GetString("IDS_PAPER_OTHER_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_OTHER_TYPE {
            get {
                return ResourceManager.GetString("IDS_PAPER_OTHER_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_OUTPUT {
            get {
                return ResourceManager.GetString("IDS_PAPER_OUTPUT", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PAPER_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SIZE {
            get {
                return ResourceManager.GetString("IDS_PAPER_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SIZE_MISMATCH {
            get {
                return ResourceManager.GetString("IDS_PAPER_SIZE_MISMATCH", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SIZE_OVERVIEW_NOTE {
            get {
                return ResourceManager.GetString("IDS_PAPER_SIZE_OVERVIEW_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_PAPER_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_SUPPLY_TRAYS {
            get {
                return ResourceManager.GetString("IDS_PAPER_SUPPLY_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_TRAY {
            get {
                return ResourceManager.GetString("IDS_PAPER_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_TRAYS {
            get {
                return ResourceManager.GetString("IDS_PAPER_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_TYPE {
            get {
                return ResourceManager.GetString("IDS_PAPER_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_WARNING {
            get {
                return ResourceManager.GetString("IDS_PAPER_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_PAPER_WEIGHT_GSM_COLON {
            get {
                return ResourceManager.GetString("IDS_PAPER_WEIGHT_GSM_COLON", resourceCulture);
            }
        }
        
        public static string IDS_PAREN_FORMAT_STRING_PAREN {
            get {
                return ResourceManager.GetString("IDS_PAREN_FORMAT_STRING_PAREN", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_PASSCODE", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_ERROR_STRING {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_ERROR_STRING", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_ERROR_STRING_RANGE {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_ERROR_STRING_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_ERROR_STRING_SINGLE_VALUE {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_ERROR_STRING_SINGLE_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_LENGTH_RANGE {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_LENGTH_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_LENGTH_SINGLE_VALUE {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_LENGTH_SINGLE_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_PASSCODE_REQUIRED_WARNING {
            get {
                return ResourceManager.GetString("IDS_PASSCODE_REQUIRED_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_PB_LL_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PB_LL_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PBL_LTL_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PBL_LTL_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PBR_LBL_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PBR_LBL_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PDF {
            get {
                return ResourceManager.GetString("IDS_PDF", resourceCulture);
            }
        }
        
        public static string IDS_PDF_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_PDF_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_PDF_PRINTING_UNSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_PDF_PRINTING_UNSUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_PDF_PRINTING_UNSUPPORTED_NEED_22H2 {
            get {
                return ResourceManager.GetString("IDS_PDF_PRINTING_UNSUPPORTED_NEED_22H2", resourceCulture);
            }
        }
        
        public static string IDS_PDF_PRINTING_UNSUPPORTED_NEED_DESKTOP {
            get {
                return ResourceManager.GetString("IDS_PDF_PRINTING_UNSUPPORTED_NEED_DESKTOP", resourceCulture);
            }
        }
        
        public static string IDS_PDF_PRINTING_UNSUPPORTED_NEED_IPP {
            get {
                return ResourceManager.GetString("IDS_PDF_PRINTING_UNSUPPORTED_NEED_IPP", resourceCulture);
            }
        }
    }
}
