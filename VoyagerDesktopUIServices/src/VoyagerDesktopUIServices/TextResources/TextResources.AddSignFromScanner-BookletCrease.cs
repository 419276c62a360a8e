namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_ADD_SIGN_FROM_SCANNER {
            get {
                return ResourceManager.GetString("IDS_ADD_SIGN_FROM_SCANNER", resourceCulture);
            }
        }
        
        public static string IDS_ADD_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_ADD_SIGNATURE", resourceCulture);
            }
        }
        
        public static string IDS_ADD_SIGNATURE_FROM_SCANNER_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_ADD_SIGNATURE_FROM_SCANNER_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_ADD_SPECIAL_PAGES {
            get {
                return ResourceManager.GetString("IDS_ADD_SPECIAL_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_ADD_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_ADD_SUPPLIER", resourceCulture);
            }
        }
        
        public static string IDS_ADD_SUPPLIER_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_ADD_SUPPLIER_INFORMATION", resourceCulture);
            }
        }
        
        public static string IDS_ADD_TIME_STAMP {
            get {
                return ResourceManager.GetString("IDS_ADD_TIME_STAMP", resourceCulture);
            }
        }
        
        public static string IDS_ADDITIONAL_ACCOUNT_INFO {
            get {
                return ResourceManager.GetString("IDS_ADDITIONAL_ACCOUNT_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ADDITIONAL_SPOT_COLORANT {
            get {
                return ResourceManager.GetString("IDS_ADDITIONAL_SPOT_COLORANT", resourceCulture);
            }
        }
        
        public static string IDS_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_ADJUSTMENTS", resourceCulture);
            }
        }
        
        public static string IDS_ADMINISTRATION {
            get {
                return ResourceManager.GetString("IDS_ADMINISTRATION", resourceCulture);
            }
        }
        
        public static string IDS_ADOBE_RGB {
            get {
                return ResourceManager.GetString("IDS_ADOBE_RGB", resourceCulture);
            }
        }
        
        public static string IDS_ADVACED_FINISHER {
            get {
                return ResourceManager.GetString("IDS_ADVACED_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED {
            get {
                return ResourceManager.GetString("IDS_ADVANCED", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED_BOOKLET_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_ADVANCED_BOOKLET_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED_FILTERS {
            get {
                return ResourceManager.GetString("IDS_ADVANCED_FILTERS", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED_FILTERS_PROMPT {
            get {
                return ResourceManager.GetString("IDS_ADVANCED_FILTERS_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED_PAPER {
            get {
                return ResourceManager.GetString("IDS_ADVANCED_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCED_SETUP_W_ELLIPSIS {
            get {
                return ResourceManager.GetString("IDS_ADVANCED_SETUP_W_ELLIPSIS", resourceCulture);
            }
        }
        
        public static string IDS_ADVANCEDPUNCH {
            get {
                return ResourceManager.GetString("IDS_ADVANCEDPUNCH", resourceCulture);
            }
        }
        
        public static string IDS_AFTER_PAGE {
            get {
                return ResourceManager.GetString("IDS_AFTER_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_AFTER_PAGES {
            get {
                return ResourceManager.GetString("IDS_AFTER_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_AGGRESSIVE {
            get {
                return ResourceManager.GetString("IDS_AGGRESSIVE", resourceCulture);
            }
        }
        
        public static string IDS_AGGRESSIVE_NOTE {
            get {
                return ResourceManager.GetString("IDS_AGGRESSIVE_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_AGGRESSIVE_NOTE_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_AGGRESSIVE_NOTE_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_AL_MANAGE_SUGGESTION_COMPLEX_DESC {
            get {
                return ResourceManager.GetString("IDS_AL_MANAGE_SUGGESTION_COMPLEX_DESC", resourceCulture);
            }
        }
        
        public static string IDS_AL_MANAGE_SUGGESTION_REPETITIVE_DESC {
            get {
                return ResourceManager.GetString("IDS_AL_MANAGE_SUGGESTION_REPETITIVE_DESC", resourceCulture);
            }
        }
        
        public static string IDS_AL_SAVE_THESE_SETTINGS_COMPLEX_DEC {
            get {
                return ResourceManager.GetString("IDS_AL_SAVE_THESE_SETTINGS_COMPLEX_DEC", resourceCulture);
            }
        }
        
        public static string IDS_AL_SAVE_THESE_SETTINGS_REPEATED_DEC {
            get {
                return ResourceManager.GetString("IDS_AL_SAVE_THESE_SETTINGS_REPEATED_DEC", resourceCulture);
            }
        }
        
        public static string IDS_ALL_DAY_TIME_RESTRICTION {
            get {
                return ResourceManager.GetString("IDS_ALL_DAY_TIME_RESTRICTION", resourceCulture);
            }
        }
        
        public static string IDS_ALL_OBJECT_OPTION {
            get {
                return ResourceManager.GetString("IDS_ALL_OBJECT_OPTION", resourceCulture);
            }
        }
        
        public static string IDS_ALL_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_ALL_OBJECTS", resourceCulture);
            }
        }
        
        public static string IDS_ALL_PAGE_SIZES {
            get {
                return ResourceManager.GetString("IDS_ALL_PAGE_SIZES", resourceCulture);
            }
        }
        
        public static string IDS_ALL_SUPPORTED_FEATURES_HIDDEN {
            get {
                return ResourceManager.GetString("IDS_ALL_SUPPORTED_FEATURES_HIDDEN", resourceCulture);
            }
        }
        
        public static string IDS_ALREADY_HAVE_AN_ACCOUNT {
            get {
                return ResourceManager.GetString("IDS_ALREADY_HAVE_AN_ACCOUNT", resourceCulture);
            }
        }
        
        public static string IDS_ALWAYS_APPLY {
            get {
                return ResourceManager.GetString("IDS_ALWAYS_APPLY", resourceCulture);
            }
        }
        
        public static string IDS_ALWAYS_APPLY_EMBEDDED_PROFILES {
            get {
                return ResourceManager.GetString("IDS_ALWAYS_APPLY_EMBEDDED_PROFILES", resourceCulture);
            }
        }
        
        public static string IDS_ALWAYS_START_WITH_THESE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_ALWAYS_START_WITH_THESE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_ALWAYS_SYNC {
            get {
                return ResourceManager.GetString("IDS_ALWAYS_SYNC", resourceCulture);
            }
        }
        
        public static string IDS_AM {
            get {
                return ResourceManager.GetString("IDS_AM", resourceCulture);
            }
        }
        
        public static string IDS_AMOUNT {
            get {
                return ResourceManager.GetString("IDS_AMOUNT", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_ALL_PAGES {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_ALL_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_BACKGROUND {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_BACKGROUND", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_BLEND {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_BLEND", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_FOREGROUND {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_FOREGROUND", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_IN_BACKGROUND {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_IN_BACKGROUND", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_IN_FOREGROUND {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_IN_FOREGROUND", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_LAYERING {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_LAYERING", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_OPAQUE {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_OPAQUE", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_PAGES {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATION_TRANSPARENCY {
            get {
                return ResourceManager.GetString("IDS_ANNOTATION_TRANSPARENCY", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATIONS {
            get {
                return ResourceManager.GetString("IDS_ANNOTATIONS", resourceCulture);
            }
        }
        
        public static string IDS_ANNOTATIONS_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_ANNOTATIONS_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_ANTI_ALIASING {
            get {
                return ResourceManager.GetString("IDS_ANTI_ALIASING", resourceCulture);
            }
        }
        
        public static string IDS_ANTI_ALIASING_HIGH_RESOLUTION {
            get {
                return ResourceManager.GetString("IDS_ANTI_ALIASING_HIGH_RESOLUTION", resourceCulture);
            }
        }
        
        public static string IDS_APP_DOES_NOT_SUPPORT_PASSWORD_PDFS {
            get {
                return ResourceManager.GetString("IDS_APP_DOES_NOT_SUPPORT_PASSWORD_PDFS", resourceCulture);
            }
        }
        
        public static string IDS_APP_PAPER_SIZE_WARNING {
            get {
                return ResourceManager.GetString("IDS_APP_PAPER_SIZE_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_APP_VERSION {
            get {
                return ResourceManager.GetString("IDS_APP_VERSION", resourceCulture);
            }
        }
        
        public static string IDS_APPLET_ORDER {
            get {
                return ResourceManager.GetString("IDS_APPLET_ORDER", resourceCulture);
            }
        }
        
        public static string IDS_APPLET_ORDER_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_APPLET_ORDER_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_APPLICATION_LABEL {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_LABEL", resourceCulture);
            }
        }
        
        public static string IDS_APPLICATION_TITLE {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_APPLICATION_VERSION {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_VERSION", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_ADJUSTMENTS_TO_ALL_PAGES {
            get {
                return ResourceManager.GetString("IDS_APPLY_ADJUSTMENTS_TO_ALL_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_EMBEDDED_PROFILE {
            get {
                return ResourceManager.GetString("IDS_APPLY_EMBEDDED_PROFILE", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_PER_OBJECT {
            get {
                return ResourceManager.GetString("IDS_APPLY_PER_OBJECT", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_SAVED_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_APPLY_SAVED_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_TO_ALL_PAGES {
            get {
                return ResourceManager.GetString("IDS_APPLY_TO_ALL_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_TO_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_APPLY_TO_GRAPHICS", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_TO_IMAGES {
            get {
                return ResourceManager.GetString("IDS_APPLY_TO_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_TO_TEXT {
            get {
                return ResourceManager.GetString("IDS_APPLY_TO_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_APPLY_WHEN_APPROPRIATE {
            get {
                return ResourceManager.GetString("IDS_APPLY_WHEN_APPROPRIATE", resourceCulture);
            }
        }
        
        public static string IDS_APPS_SCAN_NOT_SUPPORT {
            get {
                return ResourceManager.GetString("IDS_APPS_SCAN_NOT_SUPPORT", resourceCulture);
            }
        }
        
        public static string IDS_ARTICLES {
            get {
                return ResourceManager.GetString("IDS_ARTICLES", resourceCulture);
            }
        }
        
        public static string IDS_ASERIES_RATIO {
            get {
                return ResourceManager.GetString("IDS_ASERIES_RATIO", resourceCulture);
            }
        }
        
        public static string IDS_ASPECT_RATIO {
            get {
                return ResourceManager.GetString("IDS_ASPECT_RATIO", resourceCulture);
            }
        }
        
        public static string IDS_AUTO {
            get {
                return ResourceManager.GetString("IDS_AUTO", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_APPEND_SUFFIX {
            get {
                return ResourceManager.GetString("IDS_AUTO_APPEND_SUFFIX", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_BIDI {
            get {
                return ResourceManager.GetString("IDS_AUTO_BIDI", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_LAST_SYNC {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_LAST_SYNC", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_SETTINGS_SYNCED {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_SETTINGS_SYNCED", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_SYNC_COMPLETE {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_SYNC_COMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_SYNC_FAILED {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_SYNC_FAILED", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_SYNC_WITH_DEVICE {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_SYNC_WITH_DEVICE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CONFIG_UNABLE_TO_SYNC {
            get {
                return ResourceManager.GetString("IDS_AUTO_CONFIG_UNABLE_TO_SYNC", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_IMAGES {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_OFF {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_OFF", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_ON {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_ON", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_SENSITIVITY {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_SENSITIVITY", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_SLASH_STRAIGHTEN {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_SLASH_STRAIGHTEN", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_CROP_SUPPORT_TEXT {
            get {
                return ResourceManager.GetString("IDS_AUTO_CROP_SUPPORT_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_LAYERING {
            get {
                return ResourceManager.GetString("IDS_AUTO_LAYERING", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_ROTATE {
            get {
                return ResourceManager.GetString("IDS_AUTO_ROTATE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_ROTATION_NOTE {
            get {
                return ResourceManager.GetString("IDS_AUTO_ROTATION_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN_CROPPED_IMAGES {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN_CROPPED_IMAGES", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN_IMAGE {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN_IMAGE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN_NOTE {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN_OFF {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN_OFF", resourceCulture);
            }
        }
        
        public static string IDS_AUTO_STRAIGHTEN_ON {
            get {
                return ResourceManager.GetString("IDS_AUTO_STRAIGHTEN_ON", resourceCulture);
            }
        }
        
        public static string IDS_AUTOMATIC {
            get {
                return ResourceManager.GetString("IDS_AUTOMATIC", resourceCulture);
            }
        }
        
        public static string IDS_AUTOMATIC_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_AUTOMATIC_ADJUSTMENTS", resourceCulture);
            }
        }
        
        public static string IDS_AUTOMATIC_COLOR {
            get {
                return ResourceManager.GetString("IDS_AUTOMATIC_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_AUTOMATICALLY_APPLY {
            get {
                return ResourceManager.GetString("IDS_AUTOMATICALLY_APPLY", resourceCulture);
            }
        }
        
        public static string IDS_AUTOSELECT {
            get {
                return ResourceManager.GetString("IDS_AUTOSELECT", resourceCulture);
            }
        }
        
        public static string IDS_AUX_ACCT_AUTHENTICATION_MSG {
            get {
                return ResourceManager.GetString("IDS_AUX_ACCT_AUTHENTICATION_MSG", resourceCulture);
            }
        }
        
        public static string IDS_AUXILIARY_ACCOUNTING {
            get {
                return ResourceManager.GetString("IDS_AUXILIARY_ACCOUNTING", resourceCulture);
            }
        }
        
        public static string IDS_B_W_COLON {
            get {
                return ResourceManager.GetString("IDS_B_W_COLON", resourceCulture);
            }
        }
        
        public static string IDS_BACK {
            get {
                return ResourceManager.GetString("IDS_BACK", resourceCulture);
            }
        }
        
        public static string IDS_BACK_COVER {
            get {
                return ResourceManager.GetString("IDS_BACK_COVER", resourceCulture);
            }
        }
        
        public static string IDS_BACK_COVER_PAPER {
            get {
                return ResourceManager.GetString("IDS_BACK_COVER_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_BACK_COVER_PRINTING {
            get {
                return ResourceManager.GetString("IDS_BACK_COVER_PRINTING", resourceCulture);
            }
        }
        
        public static string IDS_BACK_COVER_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_BACK_COVER_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_BACK_ONLY {
            get {
                return ResourceManager.GetString("IDS_BACK_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_BACKGROUND_EXPLANATION {
            get {
                return ResourceManager.GetString("IDS_BACKGROUND_EXPLANATION", resourceCulture);
            }
        }
        
        public static string IDS_BACKGROUND_SUPRESSION {
            get {
                return ResourceManager.GetString("IDS_BACKGROUND_SUPRESSION", resourceCulture);
            }
        }
        
        public static string IDS_BACKUP_HOST_NAME_AND_PORT {
            get {
                return ResourceManager.GetString("IDS_BACKUP_HOST_NAME_AND_PORT", resourceCulture);
            }
        }
        
        public static string IDS_BALANCED {
            get {
                return ResourceManager.GetString("IDS_BALANCED", resourceCulture);
            }
        }
        
        public static string IDS_BALANCED_NOTE {
            get {
                return ResourceManager.GetString("IDS_BALANCED_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_BALANCED_NOTE_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_BALANCED_NOTE_PREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_BANK {
            get {
                return ResourceManager.GetString("IDS_BANK", resourceCulture);
            }
        }
        
        public static string IDS_BANNER_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_BANNER_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_BANNER_PAGE {
            get {
                return ResourceManager.GetString("IDS_BANNER_PAGE", resourceCulture);
            }
        }
        
        public static string IDS_BASIC_FILTERS {
            get {
                return ResourceManager.GetString("IDS_BASIC_FILTERS", resourceCulture);
            }
        }
        
        public static string IDS_BASIC_PRINTING_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BASIC_PRINTING_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BASIC_PRINTING_MODE {
            get {
                return ResourceManager.GetString("IDS_BASIC_PRINTING_MODE", resourceCulture);
            }
        }
        
        public static string IDS_BATES_STAMP {
            get {
                return ResourceManager.GetString("IDS_BATES_STAMP", resourceCulture);
            }
        }
        
        public static string IDS_BEFORE_PAGE_1 {
            get {
                return ResourceManager.GetString("IDS_BEFORE_PAGE_1", resourceCulture);
            }
        }
        
        public static string IDS_BFM_BFM_FTMS {
            get {
                return ResourceManager.GetString("IDS_BFM_BFM_FTMS", resourceCulture);
            }
        }
        
        public static string IDS_BFM_BFM_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_BFM_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_BFM_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_BFM_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_BFM_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_BFM_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_BFM_PSK_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_BFM_PSK_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_FTMS {
            get {
                return ResourceManager.GetString("IDS_BFM_FTMS", resourceCulture);
            }
        }
        
        public static string IDS_BFM_FTMS_FTMS {
            get {
                return ResourceManager.GetString("IDS_BFM_FTMS_FTMS", resourceCulture);
            }
        }
        
        public static string IDS_BFM_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BFM_PSK_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_BFM_PSK_PSK_PSK_PSK", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_MULTIPLE_INSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_MULTIPLE_INSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_MULTIPLE_OUTSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_MULTIPLE_OUTSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_MULTIPLE_SHEETS {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_MULTIPLE_SHEETS", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_SINGLE {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_SINGLE", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_SINGLE_INSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_SINGLE_INSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_BI_FOLD_SINGLE_OUTSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_BI_FOLD_SINGLE_OUTSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_BIDI_WARNING_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_BIDI_WARNING_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_BIDIRECTIONAL_COMMUNICATION {
            get {
                return ResourceManager.GetString("IDS_BIDIRECTIONAL_COMMUNICATION", resourceCulture);
            }
        }
        
        public static string IDS_BILLING_ID {
            get {
                return ResourceManager.GetString("IDS_BILLING_ID", resourceCulture);
            }
        }
        
        public static string IDS_BILLING_ID_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_BILLING_ID_PASSCODE", resourceCulture);
            }
        }
        
        public static string IDS_BILLING_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_BILLING_PASSCODE", resourceCulture);
            }
        }
        
        public static string IDS_BIN1 {
            get {
                return ResourceManager.GetString("IDS_BIN1", resourceCulture);
            }
        }
        
        public static string IDS_BIN2 {
            get {
                return ResourceManager.GetString("IDS_BIN2", resourceCulture);
            }
        }
        
        public static string IDS_BIN3 {
            get {
                return ResourceManager.GetString("IDS_BIN3", resourceCulture);
            }
        }
        
        public static string IDS_BIN4 {
            get {
                return ResourceManager.GetString("IDS_BIN4", resourceCulture);
            }
        }
        
        public static string IDS_BIND_ON_LONG_EDGE {
            get {
                return ResourceManager.GetString("IDS_BIND_ON_LONG_EDGE", resourceCulture);
            }
        }
        
        public static string IDS_BIND_ON_SHORT_EDGE {
            get {
                return ResourceManager.GetString("IDS_BIND_ON_SHORT_EDGE", resourceCulture);
            }
        }
        
        public static string IDS_BINDING_EDGE {
            get {
                return ResourceManager.GetString("IDS_BINDING_EDGE", resourceCulture);
            }
        }
        
        public static string IDS_BLACK {
            get {
                return ResourceManager.GetString("IDS_BLACK", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_AND_WHITE {
            get {
                return ResourceManager.GetString("IDS_BLACK_AND_WHITE", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_AND_WHITE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BLACK_AND_WHITE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_AND_WHITE_ONLY {
            get {
                return ResourceManager.GetString("IDS_BLACK_AND_WHITE_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_AND_WHITE_SYNC {
            get {
                return ResourceManager.GetString("IDS_BLACK_AND_WHITE_SYNC", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_AND_WHITE_SYNCHRONIZATION {
            get {
                return ResourceManager.GetString("IDS_BLACK_AND_WHITE_SYNCHRONIZATION", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_IMPRESSIONS {
            get {
                return ResourceManager.GetString("IDS_BLACK_IMPRESSIONS", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_OVERPRINT {
            get {
                return ResourceManager.GetString("IDS_BLACK_OVERPRINT", resourceCulture);
            }
        }
        
        public static string IDS_BLACK_WHITE_EARTHSMART_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BLACK_WHITE_EARTHSMART_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BLANK_COVER_UNMARKED {
            get {
                return ResourceManager.GetString("IDS_BLANK_COVER_UNMARKED", resourceCulture);
            }
        }
        
        public static string IDS_BLANK_PAGE_DETECTION {
            get {
                return ResourceManager.GetString("IDS_BLANK_PAGE_DETECTION", resourceCulture);
            }
        }
        
        public static string IDS_BLANK_UNMARKED {
            get {
                return ResourceManager.GetString("IDS_BLANK_UNMARKED", resourceCulture);
            }
        }
        
        public static string IDS_BLEND_TRANSPARENCY {
            get {
                return ResourceManager.GetString("IDS_BLEND_TRANSPARENCY", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET {
            get {
                return ResourceManager.GetString("IDS_BOOKLET", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_CREASE {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_CREASE", resourceCulture);
            }
        }
    }
}
