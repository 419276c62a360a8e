namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_CBW_SKY_BLUE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHAT_COLOR_TO_CHANGE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHAT_COLOR_TO_CHANGE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHAT_TYPE_OF_CHANGE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHAT_TYPE_OF_CHANGE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_WHITE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_WHITE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_YELLOW_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_YELLOW_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CENTER {
            get {
                return ResourceManager.GetString("IDS_CENTER", resourceCulture);
            }
        }
        
        public static string IDS_CENTER_BOTTOM_TRAY {
            get {
                return ResourceManager.GetString("IDS_CENTER_BOTTOM_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_CENTER_POSITION {
            get {
                return ResourceManager.GetString("IDS_CENTER_POSITION", resourceCulture);
            }
        }
        
        public static string IDS_CENTER_STAPLE {
            get {
                return ResourceManager.GetString("IDS_CENTER_STAPLE", resourceCulture);
            }
        }
        
        public static string IDS_CENTER_TOP_TRAY {
            get {
                return ResourceManager.GetString("IDS_CENTER_TOP_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_ICON {
            get {
                return ResourceManager.GetString("IDS_CHANGE_ICON", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_PAPER_SIZE {
            get {
                return ResourceManager.GetString("IDS_CHANGE_PAPER_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_PRINTER {
            get {
                return ResourceManager.GetString("IDS_CHANGE_PRINTER", resourceCulture);
            }
        }
        
        public static string IDS_CHARGE_PRINT {
            get {
                return ResourceManager.GetString("IDS_CHARGE_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_CHAT {
            get {
                return ResourceManager.GetString("IDS_CHAT", resourceCulture);
            }
        }
        
        public static string IDS_CHOOSE_FOLDER_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_CHOOSE_FOLDER_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_CHOOSE_MODEL {
            get {
                return ResourceManager.GetString("IDS_CHOOSE_MODEL", resourceCulture);
            }
        }
        
        public static string IDS_CHOOSE_SPECIFIC_MODEL {
            get {
                return ResourceManager.GetString("IDS_CHOOSE_SPECIFIC_MODEL", resourceCulture);
            }
        }
        
        public static string IDS_CHOOSE_SPECIFIC_MODEL_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_CHOOSE_SPECIFIC_MODEL_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_CIE_COLOR {
            get {
                return ResourceManager.GetString("IDS_CIE_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_CITY {
            get {
                return ResourceManager.GetString("IDS_CITY", resourceCulture);
            }
        }
        
        public static string IDS_CLEAR_AMOUNT {
            get {
                return ResourceManager.GetString("IDS_CLEAR_AMOUNT", resourceCulture);
            }
        }
        
        public static string IDS_CLEAR_DRY_INK {
            get {
                return ResourceManager.GetString("IDS_CLEAR_DRY_INK", resourceCulture);
            }
        }
        
        public static string IDS_CLEAR_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_CLEAR_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_CLEAR_PAPER_JAM {
            get {
                return ResourceManager.GetString("IDS_CLEAR_PAPER_JAM", resourceCulture);
            }
        }
        
        public static string IDS_CLEAR_TRANSPARENCY {
            get {
                return ResourceManager.GetString("IDS_CLEAR_TRANSPARENCY", resourceCulture);
            }
        }
        
        public static string IDS_CLICK_HERE_FOR_A_LIST_OF_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_CLICK_HERE_FOR_A_LIST_OF_SUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_CLICK_HERE_FOR_MORE_INFO {
            get {
                return ResourceManager.GetString("IDS_CLICK_HERE_FOR_MORE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_CLICK_HERE_TO_SEE_JOB_STATUS {
            get {
                return ResourceManager.GetString("IDS_CLICK_HERE_TO_SEE_JOB_STATUS", resourceCulture);
            }
        }
        
        public static string IDS_CLICK_HERE_TO_VIEW_PERMISSIONS {
            get {
                return ResourceManager.GetString("IDS_CLICK_HERE_TO_VIEW_PERMISSIONS", resourceCulture);
            }
        }
        
        public static string IDS_CLICK_HOLD_DRAG {
            get {
                return ResourceManager.GetString("IDS_CLICK_HOLD_DRAG", resourceCulture);
            }
        }
        
        public static string IDS_CLOSE {
            get {
                return ResourceManager.GetString("IDS_CLOSE", resourceCulture);
            }
        }
        
        public static string IDS_CLOSE_APP_IMAGES_PROMPT {
            get {
                return ResourceManager.GetString("IDS_CLOSE_APP_IMAGES_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_CLOSE_CONFIRM_DELETE_SCANS {
            get {
                return ResourceManager.GetString("IDS_CLOSE_CONFIRM_DELETE_SCANS", resourceCulture);
            }
        }
        
        public static string IDS_CLOSE_FEEDER_COVER {
            get {
                return ResourceManager.GetString("IDS_CLOSE_FEEDER_COVER", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_COLOR {
            get {
                return ResourceManager.GetString("IDS_CMYK_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_COMMERCIAL {
            get {
                return ResourceManager.GetString("IDS_CMYK_COMMERCIAL", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_FOGRA_51_COATED {
            get {
                return ResourceManager.GetString("IDS_CMYK_FOGRA_51_COATED", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_IMAGES {
            get {
                return ResourceManager.GetString("IDS_CMYK_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_CMYK_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_TEXT_AND_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_CMYK_TEXT_AND_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_TEXT_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_CMYK_TEXT_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_CMYK_TEXT_IMAGES {
            get {
                return ResourceManager.GetString("IDS_CMYK_TEXT_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_COATING_ONE_SIDED {
            get {
                return ResourceManager.GetString("IDS_COATING_ONE_SIDED", resourceCulture);
            }
        }
        
        public static string IDS_COATING_TWO_SIDED {
            get {
                return ResourceManager.GetString("IDS_COATING_TWO_SIDED", resourceCulture);
            }
        }
        
        public static string IDS_COATING_TYPE {
            get {
                return ResourceManager.GetString("IDS_COATING_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_COATING_TYPE_COLON {
            get {
                return ResourceManager.GetString("IDS_COATING_TYPE_COLON", resourceCulture);
            }
        }
        
        public static string IDS_COIL_PUNCH {
            get {
                return ResourceManager.GetString("IDS_COIL_PUNCH", resourceCulture);
            }
        }
        
        public static string IDS_COLLATE_TO_UNCOLLATED {
            get {
                return ResourceManager.GetString("IDS_COLLATE_TO_UNCOLLATED", resourceCulture);
            }
        }
        
        public static string IDS_COLLATED {
            get {
                return ResourceManager.GetString("IDS_COLLATED", resourceCulture);
            }
        }
        
        public static string IDS_COLLATION {
            get {
                return ResourceManager.GetString("IDS_COLLATION", resourceCulture);
            }
        }
        
        public static string IDS_COLOR {
            get {
                return ResourceManager.GetString("IDS_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_COLOR_ADJUSTMENTS", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_BILLING_NOTE {
            get {
                return ResourceManager.GetString("IDS_COLOR_BILLING_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_BY_WORDS {
            get {
                return ResourceManager.GetString("IDS_COLOR_BY_WORDS", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_COLON {
            get {
                return ResourceManager.GetString("IDS_COLOR_COLON", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_CORRECTION {
            get {
                return ResourceManager.GetString("IDS_COLOR_CORRECTION", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_COLOR_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_IMPRESSIONS {
            get {
                return ResourceManager.GetString("IDS_COLOR_IMPRESSIONS", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_INDIGO {
            get {
                return ResourceManager.GetString("IDS_COLOR_INDIGO", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_MONO {
            get {
                return ResourceManager.GetString("IDS_COLOR_MONO", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_PRINTING {
            get {
                return ResourceManager.GetString("IDS_COLOR_PRINTING", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_SCANNING {
            get {
                return ResourceManager.GetString("IDS_COLOR_SCANNING", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_SIENNA {
            get {
                return ResourceManager.GetString("IDS_COLOR_SIENNA", resourceCulture);
            }
        }
        
        public static string IDS_COLOR_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_COLOR_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_COLORANT_DROP_SIZE {
            get {
                return ResourceManager.GetString("IDS_COLORANT_DROP_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_COLORANT_DROP_SIZE_LARGE {
            get {
                return ResourceManager.GetString("IDS_COLORANT_DROP_SIZE_LARGE", resourceCulture);
            }
        }
        
        public static string IDS_COLORANT_DROP_SIZE_MAX {
            get {
                return ResourceManager.GetString("IDS_COLORANT_DROP_SIZE_MAX", resourceCulture);
            }
        }
        
        public static string IDS_COLORANT_DROP_SIZE_SMALL {
            get {
                return ResourceManager.GetString("IDS_COLORANT_DROP_SIZE_SMALL", resourceCulture);
            }
        }
        
        public static string IDS_COLORIMETRIC {
            get {
                return ResourceManager.GetString("IDS_COLORIMETRIC", resourceCulture);
            }
        }
        
        public static string IDS_COMMENT {
            get {
                return ResourceManager.GetString("IDS_COMMENT", resourceCulture);
            }
        }
        
        public static string IDS_COMMENTS {
            get {
                return ResourceManager.GetString("IDS_COMMENTS", resourceCulture);
            }
        }
        
        public static string IDS_COMMERCIAL {
            get {
                return ResourceManager.GetString("IDS_COMMERCIAL", resourceCulture);
            }
        }
        
        public static string IDS_COMMERCIAL_PRESS {
            get {
                return ResourceManager.GetString("IDS_COMMERCIAL_PRESS", resourceCulture);
            }
        }
        
        public static string IDS_COMMUNICATION {
            get {
                return ResourceManager.GetString("IDS_COMMUNICATION", resourceCulture);
            }
        }
        
        public static string IDS_COMPANY_NAME {
            get {
                return ResourceManager.GetString("IDS_COMPANY_NAME", resourceCulture);
            }
        }
        
        public static string IDS_COMPANY_SCAN {
            get {
                return ResourceManager.GetString("IDS_COMPANY_SCAN", resourceCulture);
            }
        }
        
        public static string IDS_COMPLETED_BUT_ALTERED_JOBS {
            get {
                return ResourceManager.GetString("IDS_COMPLETED_BUT_ALTERED_JOBS", resourceCulture);
            }
        }
        
        public static string IDS_COMPLETED_JOBS {
            get {
                return ResourceManager.GetString("IDS_COMPLETED_JOBS", resourceCulture);
            }
        }
        
        public static string IDS_COMPLETED_WITH_ERRORS {
            get {
                return ResourceManager.GetString("IDS_COMPLETED_WITH_ERRORS", resourceCulture);
            }
        }
        
        public static string IDS_COMPLETED_WITH_RESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_COMPLETED_WITH_RESTRICTIONS", resourceCulture);
            }
        }
        
        public static string IDS_COMPLEX_JOB_SUGGESTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_COMPLEX_JOB_SUGGESTION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_COMPLEX_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_COMPLEX_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_CONFIDENTIAL {
            get {
                return ResourceManager.GetString("IDS_CONFIDENTIAL", resourceCulture);
            }
        }
        
        public static string IDS_CONFIG_TITLE {
            get {
                return ResourceManager.GetString("IDS_CONFIG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM {
            get {
                return ResourceManager.GetString("IDS_CONFIRM", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_IMAGE {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_IMAGES {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_ONE_TOUCH_APPLET {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_ONE_TOUCH_APPLET", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_ONE_TOUCH_DELETE {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_ONE_TOUCH_DELETE", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_SUPPLIER_INFO_DESC {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_SUPPLIER_INFO_DESC", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMATION_PREFERENCES {
            get {
                return ResourceManager.GetString("IDS_CONFIRMATION_PREFERENCES", resourceCulture);
            }
        }
        
        public static string IDS_CONSERVATIVE {
            get {
                return ResourceManager.GetString("IDS_CONSERVATIVE", resourceCulture);
            }
        }
        
        public static string IDS_CONSERVATIVE_NOTE {
            get {
                return ResourceManager.GetString("IDS_CONSERVATIVE_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_CONSERVATIVE_NOTE_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_CONSERVATIVE_NOTE_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_CONSIDER_ORDERING {
            get {
                return ResourceManager.GetString("IDS_CONSIDER_ORDERING", resourceCulture);
            }
        }
        
        public static string IDS_CONSISTENTCOLOR_RGB {
            get {
                return ResourceManager.GetString("IDS_CONSISTENTCOLOR_RGB", resourceCulture);
            }
        }
        
        public static string IDS_CONSISTENTCOLOR_RGB_GAMMA1 {
            get {
                return ResourceManager.GetString("IDS_CONSISTENTCOLOR_RGB_GAMMA1", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAIN_SIDES {
            get {
                return ResourceManager.GetString("IDS_CONSTRAIN_SIDES", resourceCulture);
            }
        }
        
        public static string IDS_CONTACT {
            get {
                return ResourceManager.GetString("IDS_CONTACT", resourceCulture);
            }
        }
        
        public static string IDS_CONTACT_ADMIN_FOR_ASSISTANCE {
            get {
                return ResourceManager.GetString("IDS_CONTACT_ADMIN_FOR_ASSISTANCE", resourceCulture);
            }
        }
        
        public static string IDS_CONTACT_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_CONTACT_INFORMATION", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_CONTINUE", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE_PRINT {
            get {
                return ResourceManager.GetString("IDS_CONTINUE_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE_REQUIRES_AN_ACCOUNT {
            get {
                return ResourceManager.GetString("IDS_CONTINUE_REQUIRES_AN_ACCOUNT", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE_SCAN {
            get {
                return ResourceManager.GetString("IDS_CONTINUE_SCAN", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE_USING_GUEST {
            get {
                return ResourceManager.GetString("IDS_CONTINUE_USING_GUEST", resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE_WITHOUT_SAVING {
            get {
                return ResourceManager.GetString("IDS_CONTINUE_WITHOUT_SAVING", resourceCulture);
            }
        }
        
        public static string IDS_CONTRAST {
            get {
                return ResourceManager.GetString("IDS_CONTRAST", resourceCulture);
            }
        }
        
        public static string IDS_CONVERT_YOUR_DOCUMENT_TO_E {
            get {
                return ResourceManager.GetString("IDS_CONVERT_YOUR_DOCUMENT_TO_E", resourceCulture);
            }
        }
        
        public static string IDS_COPIES {
            get {
                return ResourceManager.GetString("IDS_COPIES", resourceCulture);
            }
        }
        
        public static string IDS_COPIES_COLLATION {
            get {
                return ResourceManager.GetString("IDS_COPIES_COLLATION", resourceCulture);
            }
        }
        
        public static string IDS_COPIES_FORMAT {
            get {
                return ResourceManager.GetString("IDS_COPIES_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_COPIES_SET_MESSAGE_FORMAT {
            get {
                return ResourceManager.GetString("IDS_COPIES_SET_MESSAGE_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_COPY {
            get {
                return ResourceManager.GetString("IDS_COPY", resourceCulture);
            }
        }
        
        public static string IDS_COPY_SCAN_DEGRADED {
            get {
                return ResourceManager.GetString("IDS_COPY_SCAN_DEGRADED", resourceCulture);
            }
        }
        
        public static string IDS_COPY_SCAN_DISABLED {
            get {
                return ResourceManager.GetString("IDS_COPY_SCAN_DISABLED", resourceCulture);
            }
        }
        
        public static string IDS_COPY_TO_CLIPBOARD {
            get {
                return ResourceManager.GetString("IDS_COPY_TO_CLIPBOARD", resourceCulture);
            }
        }
        
        public static string IDS_COPYING_BE_PATIENT {
            get {
                return ResourceManager.GetString("IDS_COPYING_BE_PATIENT", resourceCulture);
            }
        }
        
        public static string IDS_COPYING_SCANNED_IMAGES_TO_CLIPBOARD {
            get {
                return ResourceManager.GetString("IDS_COPYING_SCANNED_IMAGES_TO_CLIPBOARD", resourceCulture);
            }
        }
        
        public static string IDS_COPYING_SCANNED_IMAGES_TO_CLIPBOARD_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_COPYING_SCANNED_IMAGES_TO_CLIPBOARD_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_COUNTRY {
            get {
                return ResourceManager.GetString("IDS_COUNTRY", resourceCulture);
            }
        }
        
        public static string IDS_COVER_PAPER {
            get {
                return ResourceManager.GetString("IDS_COVER_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_COVER_POSITION {
            get {
                return ResourceManager.GetString("IDS_COVER_POSITION", resourceCulture);
            }
        }
        
        public static string IDS_COVER_PRINTING {
            get {
                return ResourceManager.GetString("IDS_COVER_PRINTING", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_COVER_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_IMAGE {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_IMAGE_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_IMAGE_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_NOTES {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_NOTES", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_RECIPIENTS {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_RECIPIENTS", resourceCulture);
            }
        }
        
        public static string IDS_COVER_SHEET_SENDER {
            get {
                return ResourceManager.GetString("IDS_COVER_SHEET_SENDER", resourceCulture);
            }
        }
        
        public static string IDS_COVERS {
            get {
                return ResourceManager.GetString("IDS_COVERS", resourceCulture);
            }
        }
        
        public static string IDS_COVERS_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_COVERS_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_CREASED_AND_STAPLED_BOOKLET {
            get {
                return ResourceManager.GetString("IDS_CREASED_AND_STAPLED_BOOKLET", resourceCulture);
            }
        }
    }
}
