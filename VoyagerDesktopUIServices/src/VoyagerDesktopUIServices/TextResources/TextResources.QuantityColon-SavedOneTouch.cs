namespace VoyagerDesktopUIServices.TextResources {
    
    
    public partial class TextResources {
        
        public static string IDS_QUANTITY_COLON {
            get {
                return ResourceManager.GetString("IDS_QUANTITY_COLON", resourceCulture);
            }
        }
        
        public static string IDS_QUEUE {
            get {
                return ResourceManager.GetString("IDS_QUEUE", resourceCulture);
            }
        }
        
        public static string IDS_QUEUE_SETTINGS_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_QUEUE_SETTINGS_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_QUEUE_SETTINGS_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("IDS_QUEUE_SETTINGS_WINDOW_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_FAX {
            get {
                return ResourceManager.GetString("IDS_QUICK_FAX", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_FAX_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_QUICK_FAX_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_PRINT {
            get {
                return ResourceManager.GetString("IDS_QUICK_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_SCAN {
            get {
                return ResourceManager.GetString("IDS_QUICK_SCAN", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_SCAN_AND_COPY {
            get {
                return ResourceManager.GetString("IDS_QUICK_SCAN_AND_COPY", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_SCAN_AND_SAVE {
            get {
                return ResourceManager.GetString("IDS_QUICK_SCAN_AND_SAVE", resourceCulture);
            }
        }
        
        public static string IDS_QUICK_SCAN_AND_SHARE {
            get {
                return ResourceManager.GetString("IDS_QUICK_SCAN_AND_SHARE", resourceCulture);
            }
        }
        
        public static string IDS_R_W_COLON {
            get {
                return ResourceManager.GetString("IDS_R_W_COLON", resourceCulture);
            }
        }
        
        public static string IDS_RANGE_MEDIA_WEIGHT {
            get {
                return ResourceManager.GetString("IDS_RANGE_MEDIA_WEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_RANGE_PARENS {
            get {
                return ResourceManager.GetString("IDS_RANGE_PARENS", resourceCulture);
            }
        }
        
        public static string IDS_RANGE_WITH_DIGITS {
            get {
                return ResourceManager.GetString("IDS_RANGE_WITH_DIGITS", resourceCulture);
            }
        }
        
        public static string IDS_RATE_THIS_APP {
            get {
                return ResourceManager.GetString("IDS_RATE_THIS_APP", resourceCulture);
            }
        }
        
        public static string IDS_RATE_THIS_APP_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_RATE_THIS_APP_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_RATING_DESC {
            get {
                return ResourceManager.GetString("IDS_RATING_DESC", resourceCulture);
            }
        }
        
        public static string IDS_READING_ORDER {
            get {
                return ResourceManager.GetString("IDS_READING_ORDER", resourceCulture);
            }
        }
        
        public static string IDS_RECIPIENT {
            get {
                return ResourceManager.GetString("IDS_RECIPIENT", resourceCulture);
            }
        }
        
        public static string IDS_RECIPIENT_NAME {
            get {
                return ResourceManager.GetString("IDS_RECIPIENT_NAME", resourceCulture);
            }
        }
        
        public static string IDS_RECIPIENTS {
            get {
                return ResourceManager.GetString("IDS_RECIPIENTS", resourceCulture);
            }
        }
        
        public static string IDS_REDO {
            get {
                return ResourceManager.GetString("IDS_REDO", resourceCulture);
            }
        }
        
        public static string IDS_REDUCED_SIZE {
            get {
                return ResourceManager.GetString("IDS_REDUCED_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_REDUCED_SIZE_DESC {
            get {
                return ResourceManager.GetString("IDS_REDUCED_SIZE_DESC", resourceCulture);
            }
        }
        
        public static string IDS_REFRESH {
            get {
                return ResourceManager.GetString("IDS_REFRESH", resourceCulture);
            }
        }
        
        public static string IDS_REFRESH_RATE {
            get {
                return ResourceManager.GetString("IDS_REFRESH_RATE", resourceCulture);
            }
        }
        
        public static string IDS_REFRESH_RATE_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_REFRESH_RATE_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_REINSTALL2 {
            get {
                return ResourceManager.GetString("IDS_REINSTALL2", resourceCulture);
            }
        }
        
        public static string IDS_RELATIVE_COLORIMETRIC {
            get {
                return ResourceManager.GetString("IDS_RELATIVE_COLORIMETRIC", resourceCulture);
            }
        }
        
        public static string IDS_RELOAD_ORIGINALS {
            get {
                return ResourceManager.GetString("IDS_RELOAD_ORIGINALS", resourceCulture);
            }
        }
        
        public static string IDS_RELOADED {
            get {
                return ResourceManager.GetString("IDS_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_REMIND_ME_LATER {
            get {
                return ResourceManager.GetString("IDS_REMIND_ME_LATER", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE {
            get {
                return ResourceManager.GetString("IDS_REMOVE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_BLANK_PAGES {
            get {
                return ResourceManager.GetString("IDS_REMOVE_BLANK_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_BLANK_PAGES_ALL_PAGES_REMOVED_NOTE {
            get {
                return ResourceManager.GetString("IDS_REMOVE_BLANK_PAGES_ALL_PAGES_REMOVED_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_BLANK_PAGES_NOTE_ABOUT_SINGLE_PAGE_SCANS {
            get {
                return ResourceManager.GetString("IDS_REMOVE_BLANK_PAGES_NOTE_ABOUT_SINGLE_PAGE_SCANS", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_BLANK_PAGES_ON {
            get {
                return ResourceManager.GetString("IDS_REMOVE_BLANK_PAGES_ON", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_BLANK_PAGES_SENSITIVITY_NOTE {
            get {
                return ResourceManager.GetString("IDS_REMOVE_BLANK_PAGES_SENSITIVITY_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_EXTRASHEETS {
            get {
                return ResourceManager.GetString("IDS_REMOVE_EXTRASHEETS", resourceCulture);
            }
        }
        
        public static string IDS_REMOVED {
            get {
                return ResourceManager.GetString("IDS_REMOVED", resourceCulture);
            }
        }
        
        public static string IDS_RENAME {
            get {
                return ResourceManager.GetString("IDS_RENAME", resourceCulture);
            }
        }
        
        public static string IDS_RENAME_FILES {
            get {
                return ResourceManager.GetString("IDS_RENAME_FILES", resourceCulture);
            }
        }
        
        public static string IDS_RENDERING_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_RENDERING_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_RENDERING_IMAGES {
            get {
                return ResourceManager.GetString("IDS_RENDERING_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_RENDERING_TEXT {
            get {
                return ResourceManager.GetString("IDS_RENDERING_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_REORDER_HIDE_FEATURES {
            get {
                return ResourceManager.GetString("IDS_REORDER_HIDE_FEATURES", resourceCulture);
            }
        }
        
        public static string IDS_REPEATED_SETTINGS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_REPEATED_SETTINGS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_REPETITIVE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_REPETITIVE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD_EMPTY {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD_EMPTY", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD_MSG1 {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD_MSG1", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD_MSG2 {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD_MSG2", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD_MSG3 {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD_MSG3", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_FIELD_WITH_RANGE_CHAR {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_FIELD_WITH_RANGE_CHAR", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_PAPER {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_PAPER_INFO {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_PAPER_INFO", resourceCulture);
            }
        }
        
        public static string IDS_REQUIRED_PARENS {
            get {
                return ResourceManager.GetString("IDS_REQUIRED_PARENS", resourceCulture);
            }
        }
        
        public static string IDS_RESCAN {
            get {
                return ResourceManager.GetString("IDS_RESCAN", resourceCulture);
            }
        }
        
        public static string IDS_RESCAN_PROMPT {
            get {
                return ResourceManager.GetString("IDS_RESCAN_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_RESERVED_NAME_FORMAT {
            get {
                return ResourceManager.GetString("IDS_RESERVED_NAME_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_RESET {
            get {
                return ResourceManager.GetString("IDS_RESET", resourceCulture);
            }
        }
        
        public static string IDS_RESET_ALL {
            get {
                return ResourceManager.GetString("IDS_RESET_ALL", resourceCulture);
            }
        }
        
        public static string IDS_RESET_IMAGE {
            get {
                return ResourceManager.GetString("IDS_RESET_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_RESIZE_DATE {
            get {
                return ResourceManager.GetString("IDS_RESIZE_DATE", resourceCulture);
            }
        }
        
        public static string IDS_RESIZE_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_RESIZE_SIGNATURE", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_100_100 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_100_100", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1200_1200 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1200_1200", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1200_600 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1200_600", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1200x1200DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1200x1200DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1200x600DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1200x600DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_150_150 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_150_150", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1800_1800 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1800_1800", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_1800x1800DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_1800x1800DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_200_200 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_200_200", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_200x200DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_200x200DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_2400_1200 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_2400_1200", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_2400x1200DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_2400x1200DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_2400X2400 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_2400X2400", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_2400x2400DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_2400x2400DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_300_300 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_300_300", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_300x300DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_300x300DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_400_200 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_400_200", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_400_400 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_400_400", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_400x400DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_400x400DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_600_1200 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_600_1200", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_600_600 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_600_600", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_600x600DPI {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_600x600DPI", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_72X72 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_72X72", resourceCulture);
            }
        }
        
        public static string IDS_RESOLUTION_75X75 {
            get {
                return ResourceManager.GetString("IDS_RESOLUTION_75X75", resourceCulture);
            }
        }
        
        public static string IDS_RESOLVE_SCAN_ERROR {
            get {
                return ResourceManager.GetString("IDS_RESOLVE_SCAN_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_RESOURCES_REQUIRED_NOTE {
            get {
                return ResourceManager.GetString("IDS_RESOURCES_REQUIRED_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_RESTORE {
            get {
                return ResourceManager.GetString("IDS_RESTORE", resourceCulture);
            }
        }
        
        public static string IDS_RESTORE_PAGE {
            get {
                return ResourceManager.GetString("IDS_RESTORE_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_RESTRICTED_FOR_JOB_TYPES {
            get {
                return ResourceManager.GetString("IDS_RESTRICTED_FOR_JOB_TYPES", resourceCulture);
            }
        }
        
        public static string IDS_RESTRICTED_FOR_TRAYS {
            get {
                return ResourceManager.GetString("IDS_RESTRICTED_FOR_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_RETRIEVING_STATUS {
            get {
                return ResourceManager.GetString("IDS_RETRIEVING_STATUS", resourceCulture);
            }
        }
        
        public static string IDS_RETURN_HOME {
            get {
                return ResourceManager.GetString("IDS_RETURN_HOME", resourceCulture);
            }
        }
        
        public static string IDS_RETURN_HOME_PROMPT {
            get {
                return ResourceManager.GetString("IDS_RETURN_HOME_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_RETURN_HOME_QUESTION {
            get {
                return ResourceManager.GetString("IDS_RETURN_HOME_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_RETURN_TO_BASIC_FILTERS_QUESTION {
            get {
                return ResourceManager.GetString("IDS_RETURN_TO_BASIC_FILTERS_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_RETURN_TO_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_RETURN_TO_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_RGB {
            get {
                return ResourceManager.GetString("IDS_RGB", resourceCulture);
            }
        }
        
        public static string IDS_RGB_COLOR {
            get {
                return ResourceManager.GetString("IDS_RGB_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_RGB_COLOR_IMAGES {
            get {
                return ResourceManager.GetString("IDS_RGB_COLOR_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_RGB_IMAGES {
            get {
                return ResourceManager.GetString("IDS_RGB_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_RGB_NEUTRAL_GRAY {
            get {
                return ResourceManager.GetString("IDS_RGB_NEUTRAL_GRAY", resourceCulture);
            }
        }
        
        public static string IDS_RGB_NEUTRAL_GRAY_AUTOMATIC {
            get {
                return ResourceManager.GetString("IDS_RGB_NEUTRAL_GRAY_AUTOMATIC", resourceCulture);
            }
        }
        
        public static string IDS_RGB_NEUTRAL_GRAY_COMPOSITE {
            get {
                return ResourceManager.GetString("IDS_RGB_NEUTRAL_GRAY_COMPOSITE", resourceCulture);
            }
        }
        
        public static string IDS_RGB_NEUTRAL_GRAY_PURE_BLK {
            get {
                return ResourceManager.GetString("IDS_RGB_NEUTRAL_GRAY_PURE_BLK", resourceCulture);
            }
        }
        
        public static string IDS_RGB_TEXT_AND_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_RGB_TEXT_AND_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_RGB_TEXT_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_RGB_TEXT_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_RIGHT {
            get {
                return ResourceManager.GetString("IDS_RIGHT", resourceCulture);
            }
        }
        
        public static string IDS_RIGHT_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_RIGHT_JUSTIFY", resourceCulture);
            }
        }
        
        public static string IDS_RIGHT_TO_LEFT {
            get {
                return ResourceManager.GetString("IDS_RIGHT_TO_LEFT", resourceCulture);
            }
        }
        
        public static string IDS_ROATE_CROP_STRAIGHTEN {
            get {
                return ResourceManager.GetString("IDS_ROATE_CROP_STRAIGHTEN", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE {
            get {
                return ResourceManager.GetString("IDS_ROTATE", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_180_DEGREES {
            get {
                return ResourceManager.GetString("IDS_ROTATE_180_DEGREES", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_ALL {
            get {
                return ResourceManager.GetString("IDS_ROTATE_ALL", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_CLOCKWISE {
            get {
                return ResourceManager.GetString("IDS_ROTATE_CLOCKWISE", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_COUNTERCLOCKWISE {
            get {
                return ResourceManager.GetString("IDS_ROTATE_COUNTERCLOCKWISE", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_CROP_STRAIGHTEN_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_ROTATE_CROP_STRAIGHTEN_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_IMAGE_180 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_IMAGE_180", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_LEFT_30 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_LEFT_30", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_LEFT_45 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_LEFT_45", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_LEFT_60 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_LEFT_60", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_LEFT_90 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_LEFT_90", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_LEFT_BY_1 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_LEFT_BY_1", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_RIGHT_30 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_RIGHT_30", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_RIGHT_45 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_RIGHT_45", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_RIGHT_60 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_RIGHT_60", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_RIGHT_90 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_RIGHT_90", resourceCulture);
            }
        }
        
        public static string IDS_ROTATE_RIGHT_BY_1 {
            get {
                return ResourceManager.GetString("IDS_ROTATE_RIGHT_BY_1", resourceCulture);
            }
        }
        
        public static string IDS_ROTATECOUNTERCLOCKWISE {
            get {
                return ResourceManager.GetString("IDS_ROTATECOUNTERCLOCKWISE", resourceCulture);
            }
        }
        
        public static string IDS_ROTATION {
            get {
                return ResourceManager.GetString("IDS_ROTATION", resourceCulture);
            }
        }
        
        public static string IDS_ROTATION_IMAGE_180_DEGREE {
            get {
                return ResourceManager.GetString("IDS_ROTATION_IMAGE_180_DEGREE", resourceCulture);
            }
        }
        
        public static string IDS_ROTATION_IS_APPLIED_AFTER_CROP {
            get {
                return ResourceManager.GetString("IDS_ROTATION_IS_APPLIED_AFTER_CROP", resourceCulture);
            }
        }
        
        public static string IDS_SAME_AS_BACK_COVER {
            get {
                return ResourceManager.GetString("IDS_SAME_AS_BACK_COVER", resourceCulture);
            }
        }
        
        public static string IDS_SAME_AS_FRONT_COVER {
            get {
                return ResourceManager.GetString("IDS_SAME_AS_FRONT_COVER", resourceCulture);
            }
        }
        
        public static string IDS_SAME_SETTING_FOR_ALL_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_SAME_SETTING_FOR_ALL_OBJECTS", resourceCulture);
            }
        }
        
        public static string IDS_SAMPLE_SET_ALERT {
            get {
                return ResourceManager.GetString("IDS_SAMPLE_SET_ALERT", resourceCulture);
            }
        }
        
        public static string IDS_SAMPLE_SET_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_SAMPLE_SET_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_SAMPLE_SET_INFO {
            get {
                return ResourceManager.GetString("IDS_SAMPLE_SET_INFO", resourceCulture);
            }
        }
        
        public static string IDS_SATURATION {
            get {
                return ResourceManager.GetString("IDS_SATURATION", resourceCulture);
            }
        }
        
        public static string IDS_SATURDAY {
            get {
                return ResourceManager.GetString("IDS_SATURDAY", resourceCulture);
            }
        }
        
        public static string IDS_SAVE {
            get {
                return ResourceManager.GetString("IDS_SAVE", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AND_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_SAVE_AND_CONTINUE", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_ANNOTATION {
            get {
                return ResourceManager.GetString("IDS_SAVE_ANNOTATION", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_1_TOUCH {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_1_TOUCH", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_1_TOUCH_PRESET {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_1_TOUCH_PRESET", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_1TOUCH {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_1TOUCH", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_DEFAULTS {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_DEFAULTS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_ELLIPSIS {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_ELLIPSIS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_NEW_DEFAULTS {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_NEW_DEFAULTS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_NEW_PRESET {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_NEW_PRESET", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_ONE_TOUCH_APPLET {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_ONE_TOUCH_APPLET", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_ONE_TOUCH_BODY {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_ONE_TOUCH_BODY", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_PRESET {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_PRESET", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_PRESET_TITLE {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_PRESET_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_AS_PRESETS_WITH_ELLIPSIS {
            get {
                return ResourceManager.GetString("IDS_SAVE_AS_PRESETS_WITH_ELLIPSIS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_CHANGES {
            get {
                return ResourceManager.GetString("IDS_SAVE_CHANGES", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_NEW_DEFAULTS_Q {
            get {
                return ResourceManager.GetString("IDS_SAVE_NEW_DEFAULTS_Q", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_NEW_PRESET {
            get {
                return ResourceManager.GetString("IDS_SAVE_NEW_PRESET", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_PRESET_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_SAVE_PRESET_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_THESE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_SAVE_THESE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_THESE_SETTINGS_AS {
            get {
                return ResourceManager.GetString("IDS_SAVE_THESE_SETTINGS_AS", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_THESE_SETTINGS_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_SAVE_THESE_SETTINGS_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_THESE_SETTINGS_QUESTION {
            get {
                return ResourceManager.GetString("IDS_SAVE_THESE_SETTINGS_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_TO {
            get {
                return ResourceManager.GetString("IDS_SAVE_TO", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_TO_FOLDER {
            get {
                return ResourceManager.GetString("IDS_SAVE_TO_FOLDER", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_TO_PHONEBOOK {
            get {
                return ResourceManager.GetString("IDS_SAVE_TO_PHONEBOOK", resourceCulture);
            }
        }
        
        public static string IDS_SAVED {
            get {
                return ResourceManager.GetString("IDS_SAVED", resourceCulture);
            }
        }
        
        public static string IDS_SAVED_DEFAULTS_MSG {
            get {
                return ResourceManager.GetString("IDS_SAVED_DEFAULTS_MSG", resourceCulture);
            }
        }
        
        public static string IDS_SAVED_JOB {
            get {
                return ResourceManager.GetString("IDS_SAVED_JOB", resourceCulture);
            }
        }
        
        public static string IDS_SAVED_JOB_INFO {
            get {
                return ResourceManager.GetString("IDS_SAVED_JOB_INFO", resourceCulture);
            }
        }
        
        public static string IDS_SAVED_ONE_TOUCH_MSG {
            get {
                return ResourceManager.GetString("IDS_SAVED_ONE_TOUCH_MSG", resourceCulture);
            }
        }
    }
}
