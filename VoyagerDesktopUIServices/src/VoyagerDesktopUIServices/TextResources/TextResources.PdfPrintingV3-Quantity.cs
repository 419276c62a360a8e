namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_PDF_PRINTING_UNSUPPORTED_V3 {
            get {
                return ResourceManager.GetString("IDS_PDF_PRINTING_UNSUPPORTED_V3", resourceCulture);
            }
        }

        public static string IDS_PDFPRINTING {
            get {
                return ResourceManager.GetString("IDS_PDFPRINTING", resourceCulture);
            }
        }
        
        public static string IDS_PER_JOB_ENCRYPTION {
            get {
                return ResourceManager.GetString("IDS_PER_JOB_ENCRYPTION", resourceCulture);
            }
        }
        
        public static string IDS_PER_JOB_SYNC {
            get {
                return ResourceManager.GetString("IDS_PER_JOB_SYNC", resourceCulture);
            }
        }
        
        public static string IDS_PERCEPTUAL {
            get {
                return ResourceManager.GetString("IDS_PERCEPTUAL", resourceCulture);
            }
        }
        
        public static string IDS_PERFECT_BINDER_INSERTER_TRAY {
            get {
                return ResourceManager.GetString("IDS_PERFECT_BINDER_INSERTER_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_PERFECT_BINDING {
            get {
                return ResourceManager.GetString("IDS_PERFECT_BINDING", resourceCulture);
            }
        }
        
        public static string IDS_PERMISSIONS {
            get {
                return ResourceManager.GetString("IDS_PERMISSIONS", resourceCulture);
            }
        }
        
        public static string IDS_PERMISSIONS_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_PERMISSIONS_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_PERMISSIONS_REQUIRED_FORMAT {
            get {
                return ResourceManager.GetString("IDS_PERMISSIONS_REQUIRED_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_PERSONAL_JOB {
            get {
                return ResourceManager.GetString("IDS_PERSONAL_JOB", resourceCulture);
            }
        }
        
        public static string IDS_PERSONAL_PHONEBOOK {
            get {
                return ResourceManager.GetString("IDS_PERSONAL_PHONEBOOK", resourceCulture);
            }
        }
        
        public static string IDS_PERSONAL_PRINT {
            get {
                return ResourceManager.GetString("IDS_PERSONAL_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZATION {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZATION", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZATION_SAVED_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZATION_SAVED_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_PRINT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_PRINT_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_PRINT_SETTINGS_CONTENT {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_PRINT_SETTINGS_CONTENT", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_PRINT_SETTINGS_QUESTION {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_PRINT_SETTINGS_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_SCAN_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_SCAN_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_SCAN_SETTINGS_CONTENT {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_SCAN_SETTINGS_CONTENT", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_SCAN_SETTINGS_QUESTION {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_SCAN_SETTINGS_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_PERSONALIZE_SETTINGS_HERE_TO_SHOW {
            get {
                return ResourceManager.GetString("IDS_PERSONALIZE_SETTINGS_HERE_TO_SHOW", resourceCulture);
            }
        }
        
        public static string IDS_PHASER_FEATURE_SET_X {
            get {
                return ResourceManager.GetString("IDS_PHASER_FEATURE_SET_X", resourceCulture);
            }
        }
        
        public static string IDS_PHONE_NUMBER {
            get {
                return ResourceManager.GetString("IDS_PHONE_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_PHONEBOOK_FILE {
            get {
                return ResourceManager.GetString("IDS_PHONEBOOK_FILE", resourceCulture);
            }
        }
        
        public static string IDS_PICTURE {
            get {
                return ResourceManager.GetString("IDS_PICTURE", resourceCulture);
            }
        }
        
        public static string IDS_PIN_PROTECTED_PRINTING {
            get {
                return ResourceManager.GetString("IDS_PIN_PROTECTED_PRINTING", resourceCulture);
            }
        }
        
        public static string IDS_PL_LT_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PL_LT_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PLEASE_ENSURE_PRINTER_IS_POWERED {
            get {
                return ResourceManager.GetString("IDS_PLEASE_ENSURE_PRINTER_IS_POWERED", resourceCulture);
            }
        }
        
        public static string IDS_PLEASE_ENSURE_UP_CREDENTIALS {
            get {
                return ResourceManager.GetString("IDS_PLEASE_ENSURE_UP_CREDENTIALS", resourceCulture);
            }
        }
        
        public static string IDS_PM {
            get {
                return ResourceManager.GetString("IDS_PM", resourceCulture);
            }
        }
        
        public static string IDS_POINTS {
            get {
                return ResourceManager.GetString("IDS_POINTS", resourceCulture);
            }
        }
        
        public static string IDS_PORTRAIT {
            get {
                return ResourceManager.GetString("IDS_PORTRAIT", resourceCulture);
            }
        }
        
        public static string IDS_PORTRAIT_AND_LANDSCAPE {
            get {
                return ResourceManager.GetString("IDS_PORTRAIT_AND_LANDSCAPE", resourceCulture);
            }
        }
        
        public static string IDS_PORTRAIT_LEFT {
            get {
                return ResourceManager.GetString("IDS_PORTRAIT_LEFT", resourceCulture);
            }
        }
        
        public static string IDS_PORTRAIT_PAGES {
            get {
                return ResourceManager.GetString("IDS_PORTRAIT_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_PORTRAIT_RIGHT {
            get {
                return ResourceManager.GetString("IDS_PORTRAIT_RIGHT", resourceCulture);
            }
        }
        
        public static string IDS_POSITION_SHIFT {
            get {
                return ResourceManager.GetString("IDS_POSITION_SHIFT", resourceCulture);
            }
        }

        public static string IDS_PQ_ENHANCED_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_ENHANCED_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PQ_FAST_COLOR_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_FAST_COLOR_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PQ_HIGH_QUALITY_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_HIGH_QUALITY_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_PQ_HIGH_RES_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_HIGH_RES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PQ_PHOTO_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_PHOTO_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_PQ_STANDARD_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_STANDARD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PQ_TONER_SAVER_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PQ_TONER_SAVER_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PR_LB_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PR_LB_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PRE_IMPOSED_BY_APP {
            get {
                return ResourceManager.GetString("IDS_PRE_IMPOSED_BY_APP", resourceCulture);
            }
        }
        
        public static string IDS_PREFERENCES {
            get {
                return ResourceManager.GetString("IDS_PREFERENCES", resourceCulture);
            }
        }
        
        public static string IDS_PREPARING {
            get {
                return ResourceManager.GetString("IDS_PREPARING", resourceCulture);
            }
        }
        
        public static string IDS_PREPARING_BE_PATIENT {
            get {
                return ResourceManager.GetString("IDS_PREPARING_BE_PATIENT", resourceCulture);
            }
        }
        
        public static string IDS_PREPARING_SCANNED_IMAGES {
            get {
                return ResourceManager.GetString("IDS_PREPARING_SCANNED_IMAGES", resourceCulture);
            }
        }

        public static string IDS_PREPARING_SCANNED_IMAGES_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_PREPARING_SCANNED_IMAGES_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_PREPARING_SCANNED_IMAGES_MSG {
            get {
                return ResourceManager.GetString("IDS_PREPARING_SCANNED_IMAGES_MSG", resourceCulture);
            }
        }

        public static string IDS_PRESET_DISPLAY_ALL_DRIVERS {
            get {
                return ResourceManager.GetString("IDS_PRESET_DISPLAY_ALL_DRIVERS", resourceCulture);
            }
        }
        
        public static string IDS_PRESET_MIGRATION_TEACHING_TIP {
            get {
                return ResourceManager.GetString("IDS_PRESET_MIGRATION_TEACHING_TIP", resourceCulture);
            }
        }
        
        public static string IDS_PRESET_SAVED {
            get {
                return ResourceManager.GetString("IDS_PRESET_SAVED", resourceCulture);
            }
        }
        
        public static string IDS_PRESETS {
            get {
                return ResourceManager.GetString("IDS_PRESETS", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_AS_BLACK_AND_WHITE {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_AS_BLACK_AND_WHITE", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_AS_COLOR {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_AS_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_AS_FILL_IN_STRING {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_AS_FILL_IN_STRING", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_AS_LANDSCAPE {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_AS_LANDSCAPE", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_AS_PORTRAIT {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_AS_PORTRAIT", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_COLOR_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_COLOR_ADJUSTMENTS", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_COLOR_BY_WORDS {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_COLOR_BY_WORDS", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_COLOR_CORRECTION {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_COLOR_CORRECTION", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_EDIT {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_EDIT", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_EDIT_WORKFLOW_EXPLANATION {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_EDIT_WORKFLOW_EXPLANATION", resourceCulture);
            }
        }
        
        public static string IDS_PREVIEW_IMAGES_AFTER_SCANNING {
            get {
                return ResourceManager.GetString("IDS_PREVIEW_IMAGES_AFTER_SCANNING", resourceCulture);
            }
        }
        
        public static string IDS_PREVIOUS {
            get {
                return ResourceManager.GetString("IDS_PREVIOUS", resourceCulture);
            }
        }
        
        public static string IDS_PREVIOUS_EXAMPLE {
            get {
                return ResourceManager.GetString("IDS_PREVIOUS_EXAMPLE", resourceCulture);
            }
        }
        
        public static string IDS_PRG_TITLE_SCANNING {
            get {
                return ResourceManager.GetString("IDS_PRG_TITLE_SCANNING", resourceCulture);
            }
        }
        
        public static string IDS_PRINT {
            get {
                return ResourceManager.GetString("IDS_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_A_CONFIRMATION_SHEET {
            get {
                return ResourceManager.GetString("IDS_PRINT_A_CONFIRMATION_SHEET", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_A_FILE_TO_THIS_DEVICE {
            get {
                return ResourceManager.GetString("IDS_PRINT_A_FILE_TO_THIS_DEVICE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_AND_SAVE {
            get {
                return ResourceManager.GetString("IDS_PRINT_AND_SAVE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_BACK_SIDE_ONLY {
            get {
                return ResourceManager.GetString("IDS_PRINT_BACK_SIDE_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_BOTH {
            get {
                return ResourceManager.GetString("IDS_PRINT_BOTH", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_BOTH_SIDES {
            get {
                return ResourceManager.GetString("IDS_PRINT_BOTH_SIDES", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_ENGINE {
            get {
                return ResourceManager.GetString("IDS_PRINT_ENGINE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_FROM_FORMAT {
            get {
                return ResourceManager.GetString("IDS_PRINT_FROM_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_FRONT_SIDE_ONLY {
            get {
                return ResourceManager.GetString("IDS_PRINT_FRONT_SIDE_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_ID_BANNER_PAGE {
            get {
                return ResourceManager.GetString("IDS_PRINT_ID_BANNER_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_ID_IN_MARGINS_OFF {
            get {
                return ResourceManager.GetString("IDS_PRINT_ID_IN_MARGINS_OFF", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_INSIDE {
            get {
                return ResourceManager.GetString("IDS_PRINT_INSIDE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_CANCELED_DUE_TO_RESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_CANCELED_DUE_TO_RESTRICTIONS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_COMPLETED {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_COMPLETED", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_COMPLETED_WITH_ERRORS {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_COMPLETED_WITH_ERRORS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_COMPLETED_WITH_RESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_COMPLETED_WITH_RESTRICTIONS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_FAILED {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_FAILED", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_PAUSED {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_PAUSED", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_JOB_SUBMITTED {
            get {
                return ResourceManager.GetString("IDS_PRINT_JOB_SUBMITTED", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_MARGINS_ALL_PAGES {
            get {
                return ResourceManager.GetString("IDS_PRINT_MARGINS_ALL_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_MARGINS_FIRST_PAGE {
            get {
                return ResourceManager.GetString("IDS_PRINT_MARGINS_FIRST_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_ON_FIRST_PAGE_ONLY {
            get {
                return ResourceManager.GetString("IDS_PRINT_ON_FIRST_PAGE_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_OUTSIDE {
            get {
                return ResourceManager.GetString("IDS_PRINT_OUTSIDE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_PDF_FORMAT {
            get {
                return ResourceManager.GetString("IDS_PRINT_PDF_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_PRESETS {
            get {
                return ResourceManager.GetString("IDS_PRINT_PRESETS", resourceCulture);
            }
        }

        public static string IDS_PRINT_QUALITY {
            get {
                return ResourceManager.GetString("IDS_PRINT_QUALITY", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_QUEUE {
            get {
                return ResourceManager.GetString("IDS_PRINT_QUEUE", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_QUEUE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PRINT_QUEUE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_PRINT_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_SETTINGS_DEFAULTS {
            get {
                return ResourceManager.GetString("IDS_PRINT_SETTINGS_DEFAULTS", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_SETTINGS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_PRINT_SETTINGS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_SETTINGS_SCREEN {
            get {
                return ResourceManager.GetString("IDS_PRINT_SETTINGS_SCREEN", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_SETTINGS_TEACHING_TIP {
            get {
                return ResourceManager.GetString("IDS_PRINT_SETTINGS_TEACHING_TIP", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_TIME_PROMPT {
            get {
                return ResourceManager.GetString("IDS_PRINT_TIME_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_PRINT_WITH_ENCRYPTION_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_PRINT_WITH_ENCRYPTION_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_PRINTED {
            get {
                return ResourceManager.GetString("IDS_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_PRINTED_COVER {
            get {
                return ResourceManager.GetString("IDS_PRINTED_COVER", resourceCulture);
            }
        }
        
        public static string IDS_PRINTED_COVER_BOTH_SIDES {
            get {
                return ResourceManager.GetString("IDS_PRINTED_COVER_BOTH_SIDES", resourceCulture);
            }
        }
        
        public static string IDS_PRINTED_COVER_SIDE_1 {
            get {
                return ResourceManager.GetString("IDS_PRINTED_COVER_SIDE_1", resourceCulture);
            }
        }
        
        public static string IDS_PRINTED_COVER_SIDE_2 {
            get {
                return ResourceManager.GetString("IDS_PRINTED_COVER_SIDE_2", resourceCulture);
            }
        }
        
        public static string IDS_PRINTER_DEFAULT {
            get {
                return ResourceManager.GetString("IDS_PRINTER_DEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_PRINTER_MODEL {
            get {
                return ResourceManager.GetString("IDS_PRINTER_MODEL", resourceCulture);
            }
        }
        
        public static string IDS_PRINTER_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_PRINTER_PROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_PRINTER_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("IDS_PRINTER_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_PRINTER_SUPPORT_FORMAT {
            get {
                return ResourceManager.GetString("IDS_PRINTER_SUPPORT_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_PRINTERS_AND_SCANNERS {
            get {
                return ResourceManager.GetString("IDS_PRINTERS_AND_SCANNERS", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING {
            get {
                return ResourceManager.GetString("IDS_PRINTING", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_1_JOB_IN_QUEUE {
            get {
                return ResourceManager.GetString("IDS_PRINTING_1_JOB_IN_QUEUE", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_AND_SCANNING {
            get {
                return ResourceManager.GetString("IDS_PRINTING_AND_SCANNING", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_HEADER {
            get {
                return ResourceManager.GetString("IDS_PRINTING_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_PERMISSIONS {
            get {
                return ResourceManager.GetString("IDS_PRINTING_PERMISSIONS", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_PERMISSIONS_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_PRINTING_PERMISSIONS_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_PREFERENCES {
            get {
                return ResourceManager.GetString("IDS_PRINTING_PREFERENCES", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_RESTRICTED {
            get {
                return ResourceManager.GetString("IDS_PRINTING_RESTRICTED", resourceCulture);
            }
        }
        
        public static string IDS_PRINTING_X_JOBS_IN_QUEUE {
            get {
                return ResourceManager.GetString("IDS_PRINTING_X_JOBS_IN_QUEUE", resourceCulture);
            }
        }
        
        public static string IDS_PRINTTICKET_OVERFLOW_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_PRINTTICKET_OVERFLOW_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_PRIVACY_ACCESS_VERIFICATION {
            get {
                return ResourceManager.GetString("IDS_PRIVACY_ACCESS_VERIFICATION", resourceCulture);
            }
        }
        
        public static string IDS_PRIVATE {
            get {
                return ResourceManager.GetString("IDS_PRIVATE", resourceCulture);
            }
        }
        
        public static string IDS_PRODUCT_FAMILY {
            get {
                return ResourceManager.GetString("IDS_PRODUCT_FAMILY", resourceCulture);
            }
        }
        
        public static string IDS_PRODUCT_FAMILY_MFP {
            get {
                return ResourceManager.GetString("IDS_PRODUCT_FAMILY_MFP", resourceCulture);
            }
        }
        
        public static string IDS_PRODUCT_FAMILY_PHASER {
            get {
                return ResourceManager.GetString("IDS_PRODUCT_FAMILY_PHASER", resourceCulture);
            }
        }
        
        public static string IDS_PRODUCTION_FINISHER {
            get {
                return ResourceManager.GetString("IDS_PRODUCTION_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_PRODUCTIVITY_PACK {
            get {
                return ResourceManager.GetString("IDS_PRODUCTIVITY_PACK", resourceCulture);
            }
        }
        
        public static string IDS_PROMPT_FOR_ACCOUNTING_CODES {
            get {
                return ResourceManager.GetString("IDS_PROMPT_FOR_ACCOUNTING_CODES", resourceCulture);
            }
        }
        
        public static string IDS_PROMPT_ME {
            get {
                return ResourceManager.GetString("IDS_PROMPT_ME", resourceCulture);
            }
        }
        
        public static string IDS_PROMPT_ME_TO_CHOOSE {
            get {
                return ResourceManager.GetString("IDS_PROMPT_ME_TO_CHOOSE", resourceCulture);
            }
        }
        
        public static string IDS_PROOF {
            get {
                return ResourceManager.GetString("IDS_PROOF", resourceCulture);
            }
        }
        
        public static string IDS_PROOF_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_PROOF_ELLIPSES", resourceCulture);
            }
        }
        
        public static string IDS_PROOF_PRINT {
            get {
                return ResourceManager.GetString("IDS_PROOF_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_PROPERTIES", resourceCulture);
            }
        }

        public static string IDS_PROPORTIONALLY_SCALED_INFO {
            get {
                return ResourceManager.GetString("IDS_PROPORTIONALLY_SCALED_INFO", resourceCulture);
            }
        }
        
        public static string IDS_PSA_TONER_SAVER {
            get {
                return ResourceManager.GetString("IDS_PSA_TONER_SAVER", resourceCulture);
            }
        }
        
        public static string IDS_PSK {
            get {
                return ResourceManager.GetString("IDS_PSK", resourceCulture);
            }
        }
        
        public static string IDS_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_PSK_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_PSK_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_PT_LR_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PT_LR_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PTL_LTR_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PTL_LTR_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PTR_LBR_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_PTR_LBR_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_PUBLIC {
            get {
                return ResourceManager.GetString("IDS_PUBLIC", resourceCulture);
            }
        }
        
        public static string IDS_PUBLIC_FOLDER {
            get {
                return ResourceManager.GetString("IDS_PUBLIC_FOLDER", resourceCulture);
            }
        }
        
        public static string IDS_PUNCH_2_HOLE {
            get {
                return ResourceManager.GetString("IDS_PUNCH_2_HOLE", resourceCulture);
            }
        }
        
        public static string IDS_PUNCH_3_HOLE {
            get {
                return ResourceManager.GetString("IDS_PUNCH_3_HOLE", resourceCulture);
            }
        }
        
        public static string IDS_PUNCH_4_HOLE {
            get {
                return ResourceManager.GetString("IDS_PUNCH_4_HOLE", resourceCulture);
            }
        }
        
        public static string IDS_PUNCH_ON {
            get {
                return ResourceManager.GetString("IDS_PUNCH_ON", resourceCulture);
            }
        }
        
        public static string IDS_PURCHASE_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_PURCHASE_INFORMATION", resourceCulture);
            }
        }
        
        public static string IDS_PURE {
            get {
                return ResourceManager.GetString("IDS_PURE", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_DRAFT {
            get {
                return ResourceManager.GetString("IDS_QUALITY_DRAFT", resourceCulture);
            }
        }

        public static string IDS_QUALITY_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_QUALITY_ENHANCED", resourceCulture);
            }
        }

        public static string IDS_QUALITY_FAST_COLOR {
            get {
                return ResourceManager.GetString("IDS_QUALITY_FAST_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_FILE_SIZE {
            get {
                return ResourceManager.GetString("IDS_QUALITY_FILE_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_HIGH_SPEED {
            get {
                return ResourceManager.GetString("IDS_QUALITY_HIGH_SPEED", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_HIGHEST_QUALITY {
            get {
                return ResourceManager.GetString("IDS_QUALITY_HIGHEST_QUALITY", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_HIGHEST_RESOLUTION {
            get {
                return ResourceManager.GetString("IDS_QUALITY_HIGHEST_RESOLUTION", resourceCulture);
            }
        }

        public static string IDS_QUALITY_OPTIMAL {
            get {
                return ResourceManager.GetString("IDS_QUALITY_OPTIMAL", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_PHOTO {
            get {
                return ResourceManager.GetString("IDS_QUALITY_PHOTO", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_STANDARD {
            get {
                return ResourceManager.GetString("IDS_QUALITY_STANDARD", resourceCulture);
            }
        }
        
        public static string IDS_QUALITY_TONER_SAVER {
            get {
                return ResourceManager.GetString("IDS_QUALITY_TONER_SAVER", resourceCulture);
            }
        }
        
        public static string IDS_QUANTITY {
            get {
                return ResourceManager.GetString("IDS_QUANTITY", resourceCulture);
            }
        }
    }
}
