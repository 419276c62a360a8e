namespace VoyagerDesktopUIServices.TextResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class TextResources {
        
        public static string IDS_EDIT_PRESETS {
            get {
                return ResourceManager.GetString("IDS_EDIT_PRESETS", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_RECIPIENT {
            get {
                return ResourceManager.GetString("IDS_EDIT_RECIPIENT", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_SAVED_SETTING {
            get {
                return ResourceManager.GetString("IDS_EDIT_SAVED_SETTING", resourceCulture);
            }
        }

        public static string IDS_EDIT_TOOLS_TT
        {
            get
            {
                return ResourceManager.GetString("IDS_EDIT_TOOLS_TT", resourceCulture);
            }
        }
        public static string IDS_ELIMINATE_BANNER_PAGE
        {
            get
            {
                return ResourceManager.GetString("IDS_ELIMINATE_BANNER_PAGE", resourceCulture);
            }
        }
        public static string IDS_ELIMINATE_BANNER_PAGE_TITLE
        {
            get
            {
                return ResourceManager.GetString("IDS_ELIMINATE_BANNER_PAGE_TITLE", resourceCulture);
            }
        }
        public static string IDS_ELLIPSIS
        {
            get
            {
                return ResourceManager.GetString("IDS_ELLIPSIS", resourceCulture);
            }
        }
        public static string IDS_EMAIL_ADDRESS
        {
            get
            {
                return ResourceManager.GetString("IDS_EMAIL_ADDRESS", resourceCulture);
            }
        }
        public static string IDS_EMBEDDED_CLEAR
        {
            get
            {
                return ResourceManager.GetString("IDS_EMBEDDED_CLEAR", resourceCulture);
            }
        }
        public static string IDS_EMBEDDED_WHITE
        {
            get
            {
                return ResourceManager.GetString("IDS_EMBEDDED_WHITE", resourceCulture);
            }
        }
        public static string IDS_ENABLE_ENCRYPTION
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_ENCRYPTION", resourceCulture);
            }
        }
        public static string IDS_ENABLE_PROMPT
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_PROMPT", resourceCulture);
            }
        }
        public static string IDS_ENABLE_SECURE_PRINT
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_SECURE_PRINT", resourceCulture);
            }
        }
        public static string IDS_ENABLE_SMART_2UP
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_SMART_2UP", resourceCulture);
            }
        }
        public static string IDS_ENABLE_SMART_PROOF
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_SMART_PROOF", resourceCulture);
            }
        }
        public static string IDS_ENABLE_SMART_SAMPLE_SET
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLE_SMART_SAMPLE_SET", resourceCulture);
            }
        }
        public static string IDS_ENABLED
        {
            get
            {
                return ResourceManager.GetString("IDS_ENABLED", resourceCulture);
            }
        }
        public static string IDS_ENCRYPT_ALL_DOCUMENTS
        {
            get
            {
                return ResourceManager.GetString("IDS_ENCRYPT_ALL_DOCUMENTS", resourceCulture);
            }
        }
        public static string IDS_ENFORCED_BY_ADMIN
        {
            get
            {
                return ResourceManager.GetString("IDS_ENFORCED_BY_ADMIN", resourceCulture);
            }
        }
        public static string IDS_ENFORCED_BY_ADMINISTRATOR
        {
            get
            {
                return ResourceManager.GetString("IDS_ENFORCED_BY_ADMINISTRATOR", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_80PPM_HIGH_CAPACITY_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_80PPM_HIGH_CAPACITY_STACKER", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_COLOR_MODE
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_COLOR_MODE", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_IMAGE_QUALITY
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_IMAGE_QUALITY", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_MODE_BLACK_WHITE
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_MODE_BLACK_WHITE", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_MODE_COLOR
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_MODE_COLOR", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_MODE_MONO
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_MODE_MONO", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_PRINT_QUEUE_SUPPORT
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_PRINT_QUEUE_SUPPORT", resourceCulture);
            }
        }
        public static string IDS_ENHANCED_PRINT_QUEUE_SUPPORT_DESC
        {
            get
            {
                return ResourceManager.GetString("IDS_ENHANCED_PRINT_QUEUE_SUPPORT_DESC", resourceCulture);
            }
        }
        public static string IDS_ENJOYING_THIS_APP
        {
            get
            {
                return ResourceManager.GetString("IDS_ENJOYING_THIS_APP", resourceCulture);
            }
        }
        public static string IDS_ENTER_AT_DEVICE
        {
            get
            {
                return ResourceManager.GetString("IDS_ENTER_AT_DEVICE", resourceCulture);
            }
        }
        public static string IDS_ENTER_FILENAME
        {
            get
            {
                return ResourceManager.GetString("IDS_ENTER_FILENAME", resourceCulture);
            }
        }
        public static string IDS_ENTER_NOW
        {
            get
            {
                return ResourceManager.GetString("IDS_ENTER_NOW", resourceCulture);
            }
        }
        public static string IDS_ENTER_NUMERIC_PASSCODE
        {
            get
            {
                return ResourceManager.GetString("IDS_ENTER_NUMERIC_PASSCODE", resourceCulture);
            }
        }
        public static string IDS_ENTER_PASSCODE
        {
            get
            {
                return ResourceManager.GetString("IDS_ENTER_PASSCODE", resourceCulture);
            }
        }
        public static string IDS_ENVELOPE_PAPER_SIZE_WARNING
        {
            get
            {
                return ResourceManager.GetString("IDS_ENVELOPE_PAPER_SIZE_WARNING", resourceCulture);
            }
        }
        public static string IDS_ENVELOPE_PAPER_SIZE_WARNING_HEADING
        {
            get
            {
                return ResourceManager.GetString("IDS_ENVELOPE_PAPER_SIZE_WARNING_HEADING", resourceCulture);
            }
        }
        public static string IDS_ENVELOPE_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_ENVELOPE_TRAY", resourceCulture);
            }
        }
        public static string IDS_ERR_CHECK_LUI
        {
            get
            {
                return ResourceManager.GetString("IDS_ERR_CHECK_LUI", resourceCulture);
            }
        }
        public static string IDS_ERR_OPERATION_NOT_ALLOWED
        {
            get
            {
                return ResourceManager.GetString("IDS_ERR_OPERATION_NOT_ALLOWED", resourceCulture);
            }
        }
        public static string IDS_ERROR
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR", resourceCulture);
            }
        }
        public static string IDS_ERROR_CONNECTIVITY
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_CONNECTIVITY", resourceCulture);
            }
        }
        public static string IDS_ERROR_SCANNER_NOT_READY
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_SCANNER_NOT_READY", resourceCulture);
            }
        }
        public static string IDS_ERROR_SCANNER_UNAVAILABLE
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_SCANNER_UNAVAILABLE", resourceCulture);
            }
        }
        public static string IDS_EUROSCALE
        {
            get
            {
                return ResourceManager.GetString("IDS_EUROSCALE", resourceCulture);
            }
        }
        public static string IDS_EUROSCALE_PRESS
        {
            get
            {
                return ResourceManager.GetString("IDS_EUROSCALE_PRESS", resourceCulture);
            }
        }
        public static string IDS_EVERY_1_MIN
        {
            get
            {
                return ResourceManager.GetString("IDS_EVERY_1_MIN", resourceCulture);
            }
        }
        public static string IDS_EVERY_30_SEC
        {
            get
            {
                return ResourceManager.GetString("IDS_EVERY_30_SEC", resourceCulture);
            }
        }
        public static string IDS_EVERY_5_MIN
        {
            get
            {
                return ResourceManager.GetString("IDS_EVERY_5_MIN", resourceCulture);
            }
        }
        public static string IDS_EVERY_DAY_RESTRICTED
        {
            get
            {
                return ResourceManager.GetString("IDS_EVERY_DAY_RESTRICTED", resourceCulture);
            }
        }
        public static string IDS_EXAMPLE
        {
            get
            {
                return ResourceManager.GetString("IDS_EXAMPLE", resourceCulture);
            }
        }
        public static string IDS_EXCEEDED_MAX_RECIPIENTS_MSG
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCEEDED_MAX_RECIPIENTS_MSG", resourceCulture);
            }
        }
        public static string IDS_EXCEEDED_MAXIMUM_RECIPIENTS
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCEEDED_MAXIMUM_RECIPIENTS", resourceCulture);
            }
        }
        public static string IDS_EXCEPTION_AT_PAGE
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCEPTION_AT_PAGE", resourceCulture);
            }
        }
        public static string IDS_EXCEPTION_PAGE_AT_FORMAT
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCEPTION_PAGE_AT_FORMAT", resourceCulture);
            }
        }
        public static string IDS_EXCEPTIONS
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCEPTIONS", resourceCulture);
            }
        }
        public static string IDS_EXCLUDE
        {
            get
            {
                return ResourceManager.GetString("IDS_EXCLUDE", resourceCulture);
            }
        }
        public static string IDS_EXPERT_IN_PARENS
        {
            get
            {
                return ResourceManager.GetString("IDS_EXPERT_IN_PARENS", resourceCulture);
            }
        }
        public static string IDS_EXPORT
        {
            get
            {
                return ResourceManager.GetString("IDS_EXPORT", resourceCulture);
            }
        }
        public static string IDS_EXPORT_OBREFEN_JOB_TICKET
        {
            get
            {
                return ResourceManager.GetString("IDS_EXPORT_OBREFEN_JOB_TICKET", resourceCulture);
            }
        }
        public static string IDS_EXTENDED_GAMUT
        {
            get
            {
                return ResourceManager.GetString("IDS_EXTENDED_GAMUT", resourceCulture);
            }
        }
        public static string IDS_EXTENDED_METER
        {
            get
            {
                return ResourceManager.GetString("IDS_EXTENDED_METER", resourceCulture);
            }
        }
        public static string IDS_FACE_DOWN_RECOMMENDED
        {
            get
            {
                return ResourceManager.GetString("IDS_FACE_DOWN_RECOMMENDED", resourceCulture);
            }
        }
        public static string IDS_FAILED_OR_CANCELLED_JOBS
        {
            get
            {
                return ResourceManager.GetString("IDS_FAILED_OR_CANCELLED_JOBS", resourceCulture);
            }
        }
        public static string IDS_FAQ
        {
            get
            {
                return ResourceManager.GetString("IDS_FAQ", resourceCulture);
            }
        }
        public static string IDS_FAQ_FOR_THIS_APP
        {
            get
            {
                return ResourceManager.GetString("IDS_FAQ_FOR_THIS_APP", resourceCulture);
            }
        }
        public static string IDS_FAQ_INFO
        {
            get
            {
                return ResourceManager.GetString("IDS_FAQ_INFO", resourceCulture);
            }
        }
        public static string IDS_FAST_REPRINT
        {
            get
            {
                return ResourceManager.GetString("IDS_FAST_REPRINT", resourceCulture);
            }
        }
        public static string IDS_FAST_REPRINT_WITH_DRI
        {
            get
            {
                return ResourceManager.GetString("IDS_FAST_REPRINT_WITH_DRI", resourceCulture);
            }
        }
        public static string IDS_FAX
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX", resourceCulture);
            }
        }
        public static string IDS_FAX_CONFIRMATION
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_CONFIRMATION", resourceCulture);
            }
        }
        public static string IDS_FAX_CONFIRMATION_RECIPIENTS
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_CONFIRMATION_RECIPIENTS", resourceCulture);
            }
        }
        public static string IDS_FAX_NUMBER
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_NUMBER", resourceCulture);
            }
        }
        public static string IDS_FAX_OPTIONS
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_OPTIONS", resourceCulture);
            }
        }
        public static string IDS_FAX_PAPER_SIZE
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_PAPER_SIZE", resourceCulture);
            }
        }
        public static string IDS_FAX_PHONEBOOK
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_PHONEBOOK", resourceCulture);
            }
        }
        public static string IDS_FAX_RESOLUTION
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_RESOLUTION", resourceCulture);
            }
        }
        public static string IDS_FAX_SEND_OPTIONS
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_SEND_OPTIONS", resourceCulture);
            }
        }
        public static string IDS_FAX_SETTINGS
        {
            get
            {
                return ResourceManager.GetString("IDS_FAX_SETTINGS", resourceCulture);
            }
        }
        public static string IDS_FEAT_NOT_APPLIED_WHEN_MULTIPLE_IMAGES_SCANNED
        {
            get
            {
                return ResourceManager.GetString("IDS_FEAT_NOT_APPLIED_WHEN_MULTIPLE_IMAGES_SCANNED", resourceCulture);
            }
        }
        public static string IDS_FEATURE_ONLY_AVAILABLE_WITH_PREVIEW_NOTE
        {
            get
            {
                return ResourceManager.GetString("IDS_FEATURE_ONLY_AVAILABLE_WITH_PREVIEW_NOTE", resourceCulture);
            }
        }
        public static string IDS_FEATURE_ORDER
        {
            get
            {
                return ResourceManager.GetString("IDS_FEATURE_ORDER", resourceCulture);
            }
        }
        public static string IDS_FEEDER_ERROR
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER_ERROR", resourceCulture);
            }
        }
        public static string IDS_FEEDER_FAULT
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER_FAULT", resourceCulture);
            }
        }
        public static string IDS_FEEDER_RAISED
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER_RAISED", resourceCulture);
            }
        }
        public static string IDS_FEEDER1_TRAY1
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER1_TRAY1", resourceCulture);
            }
        }
        public static string IDS_FEEDER1_TRAY2
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER1_TRAY2", resourceCulture);
            }
        }
        public static string IDS_FEEDER1_TRAY3
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER1_TRAY3", resourceCulture);
            }
        }
        public static string IDS_FEEDER1_TRAY4
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER1_TRAY4", resourceCulture);
            }
        }
        public static string IDS_FEEDER2_TRAY1
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER2_TRAY1", resourceCulture);
            }
        }
        public static string IDS_FEEDER2_TRAY2
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER2_TRAY2", resourceCulture);
            }
        }
        public static string IDS_FEEDER2_TRAY3
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER2_TRAY3", resourceCulture);
            }
        }
        public static string IDS_FEEDER2_TRAY4
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER2_TRAY4", resourceCulture);
            }
        }
        public static string IDS_FEEDER3_TRAY1
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER3_TRAY1", resourceCulture);
            }
        }
        public static string IDS_FEEDER3_TRAY2
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER3_TRAY2", resourceCulture);
            }
        }
        public static string IDS_FEEDER3_TRAY3
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER3_TRAY3", resourceCulture);
            }
        }
        public static string IDS_FEEDER3_TRAY4
        {
            get
            {
                return ResourceManager.GetString("IDS_FEEDER3_TRAY4", resourceCulture);
            }
        }
        public static string IDS_FILE
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE", resourceCulture);
            }
        }
        public static string IDS_FILE_CANNOT_BE_OPENED_CORRUPT
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_CANNOT_BE_OPENED_CORRUPT", resourceCulture);
            }
        }
        public static string IDS_FILE_COPIED_TO_CLIPBOARD
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_COPIED_TO_CLIPBOARD", resourceCulture);
            }
        }
        public static string IDS_FILE_DISTRIBUTION_PROMPT
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_DISTRIBUTION_PROMPT", resourceCulture);
            }
        }
        public static string IDS_FILE_IN_FOLDER_INFO
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_IN_FOLDER_INFO", resourceCulture);
            }
        }
        public static string IDS_FILE_PREVIEW
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_PREVIEW", resourceCulture);
            }
        }
        public static string IDS_FILE_SAVED_TO_FOLDER
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_SAVED_TO_FOLDER", resourceCulture);
            }
        }
        public static string IDS_FILE_SHARED_WITH_APP
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_SHARED_WITH_APP", resourceCulture);
            }
        }
        public static string IDS_FILE_UPLOADED_TO_WORKFLOW_CENTRAL
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_UPLOADED_TO_WORKFLOW_CENTRAL", resourceCulture);
            }
        }
        public static string IDS_FILE_UPLOADED_TO_XWC
        {
            get
            {
                return ResourceManager.GetString("IDS_FILE_UPLOADED_TO_XWC", resourceCulture);
            }
        }
        public static string IDS_FILENAME
        {
            get
            {
                return ResourceManager.GetString("IDS_FILENAME", resourceCulture);
            }
        }
        public static string IDS_FILES_COPIED_TO_CLIPBOARD
        {
            get
            {
                return ResourceManager.GetString("IDS_FILES_COPIED_TO_CLIPBOARD", resourceCulture);
            }
        }
        public static string IDS_FILES_SAVED_TO_FOLDER
        {
            get
            {
                return ResourceManager.GetString("IDS_FILES_SAVED_TO_FOLDER", resourceCulture);
            }
        }
        public static string IDS_FILES_SHARED_WITH_APP
        {
            get
            {
                return ResourceManager.GetString("IDS_FILES_SHARED_WITH_APP", resourceCulture);
            }
        }
        public static string IDS_FILTERS
        {
            get
            {
                return ResourceManager.GetString("IDS_FILTERS", resourceCulture);
            }
        }
        public static string IDS_FINE
        {
            get
            {
                return ResourceManager.GetString("IDS_FINE", resourceCulture);
            }
        }
        public static string IDS_FINISHED
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHED", resourceCulture);
            }
        }
        public static string IDS_FINISHER_A_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_A_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_A_STACKER_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_A_STACKER_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_A_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_A_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_AUTO_SWITCH
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_AUTO_SWITCH", resourceCulture);
            }
        }
        public static string IDS_FINISHER_B_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_B_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_B_STACKER_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_B_STACKER_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_B_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_B_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_C_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_C_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_C_STACKER_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_C_STACKER_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_C_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_C_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_D_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_D_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_D_STACKER_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_D_STACKER_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_D_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_D_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_E_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_E_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_E_STACKER_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_E_STACKER_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_E_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_E_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_F_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_F_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_F_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_F_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_G_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_G_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_G_TOP_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_G_TOP_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHER_HCS_MAIN_STACKER
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_HCS_MAIN_STACKER", resourceCulture);
            }
        }
        public static string IDS_FINISHER_MFF_PROFESSIONAL
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_MFF_PROFESSIONAL", resourceCulture);
            }
        }
        public static string IDS_FINISHER_MFF_PROFESSIONAL_PLUS
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_MFF_PROFESSIONAL_PLUS", resourceCulture);
            }
        }
        public static string IDS_FINISHER_SLASH_OUTPUT_TRAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHER_SLASH_OUTPUT_TRAY", resourceCulture);
            }
        }
        public static string IDS_FINISHERS_COLON
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHERS_COLON", resourceCulture);
            }
        }
        public static string IDS_FINISHING
        {
            get
            {
                return ResourceManager.GetString("IDS_FINISHING", resourceCulture);
            }
        }
        public static string IDS_FIT_TO_NEW_PAPER_SIZE
        {
            get
            {
                return ResourceManager.GetString("IDS_FIT_TO_NEW_PAPER_SIZE", resourceCulture);
            }
        }
        public static string IDS_FIXED_RANGE_WITH_DIGITS
        {
            get
            {
                return ResourceManager.GetString("IDS_FIXED_RANGE_WITH_DIGITS", resourceCulture);
            }
        }
        public static string IDS_FLIP_ON_SHORTEDGE
        {
            get
            {
                return ResourceManager.GetString("IDS_FLIP_ON_SHORTEDGE", resourceCulture);
            }
        }
        public static string IDS_FLOOD_CLEAR
        {
            get
            {
                return ResourceManager.GetString("IDS_FLOOD_CLEAR", resourceCulture);
            }
        }
        public static string IDS_FLOOD_WHITE
        {
            get
            {
                return ResourceManager.GetString("IDS_FLOOD_WHITE", resourceCulture);
            }
        }
        public static string IDS_FOGRA_GLOSS_COATED_CMYK
        {
            get
            {
                return ResourceManager.GetString("IDS_FOGRA_GLOSS_COATED_CMYK", resourceCulture);
            }
        }
        public static string IDS_FOGRA_MATTE_COATED_CMYK
        {
            get
            {
                return ResourceManager.GetString("IDS_FOGRA_MATTE_COATED_CMYK", resourceCulture);
            }
        }
        public static string IDS_FOGRA_PLUS_CMYK
        {
            get
            {
                return ResourceManager.GetString("IDS_FOGRA_PLUS_CMYK", resourceCulture);
            }
        }
        public static string IDS_FOGRA_UNCOATED_CMYK
        {
            get
            {
                return ResourceManager.GetString("IDS_FOGRA_UNCOATED_CMYK", resourceCulture);
            }
        }
        public static string IDS_FOGRA_WEB_OFFSET_CMYK
        {
            get
            {
                return ResourceManager.GetString("IDS_FOGRA_WEB_OFFSET_CMYK", resourceCulture);
            }
        }
        public static string IDS_FOLDED_AND_STAPLED_BOOKLET
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDED_AND_STAPLED_BOOKLET", resourceCulture);
            }
        }
        public static string IDS_FOLDED_BOOKLET
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDED_BOOKLET", resourceCulture);
            }
        }
        public static string IDS_FOLDER
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDER", resourceCulture);
            }
        }
        public static string IDS_FOLDER_NUMBER
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDER_NUMBER", resourceCulture);
            }
        }
        public static string IDS_FOLDER_NUMBER_FORMAT
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDER_NUMBER_FORMAT", resourceCulture);
            }
        }
        public static string IDS_FOLDING
        {
            get
            {
                return ResourceManager.GetString("IDS_FOLDING", resourceCulture);
            }
        }
        public static string IDS_FONT
        {
            get
            {
                return ResourceManager.GetString("IDS_FONT", resourceCulture);
            }
        }
        public static string IDS_FONT_COLOR
        {
            get
            {
                return ResourceManager.GetString("IDS_FONT_COLOR", resourceCulture);
            }
        }
        public static string IDS_FORCED_BY_ADMINISTRATOR_FORMAT
        {
            get
            {
                return ResourceManager.GetString("IDS_FORCED_BY_ADMINISTRATOR_FORMAT", resourceCulture);
            }
        }
        public static string IDS_FORE
        {
            get
            {
                return ResourceManager.GetString("IDS_FORE", resourceCulture);
            }
        }
        public static string IDS_FORMAT
        {
            get
            {
                return ResourceManager.GetString("IDS_FORMAT", resourceCulture);
            }
        }
        public static string IDS_FORMATTING
        {
            get
            {
                return ResourceManager.GetString("IDS_FORMATTING", resourceCulture);
            }
        }
        public static string IDS_FREEFORM
        {
            get
            {
                return ResourceManager.GetString("IDS_FREEFORM", resourceCulture);
            }
        }
        public static string IDS_FREQUENCY
        {
            get
            {
                return ResourceManager.GetString("IDS_FREQUENCY", resourceCulture);
            }
        }
        public static string IDS_FRIDAY
        {
            get
            {
                return ResourceManager.GetString("IDS_FRIDAY", resourceCulture);
            }
        }
        public static string IDS_FROM_COLON
        {
            get
            {
                return ResourceManager.GetString("IDS_FROM_COLON", resourceCulture);
            }
        }
        public static string IDS_FRONT_AND_BACK
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_AND_BACK", resourceCulture);
            }
        }
        public static string IDS_FRONT_AND_BACK_DIFFERENT
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_AND_BACK_DIFFERENT", resourceCulture);
            }
        }

        public static string IDS_FRONT_AND_BACK_SAME
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_AND_BACK_SAME", resourceCulture);
            }
        }
        public static string IDS_FRONT_COVER
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_COVER", resourceCulture);
            }
        }
        public static string IDS_FRONT_COVER_PAPER
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_COVER_PAPER", resourceCulture);
            }
        }
        public static string IDS_FRONT_COVER_PRINTING
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_COVER_PRINTING", resourceCulture);
            }
        }
        public static string IDS_FRONT_COVER_SETTINGS
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_COVER_SETTINGS", resourceCulture);
            }
        }
        public static string IDS_FRONT_ONLY
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_ONLY", resourceCulture);
            }
        }
        public static string IDS_FRONT_ROTATION
        {
            get
            {
                return ResourceManager.GetString("IDS_FRONT_ROTATION", resourceCulture);
            }
        }
        public static string IDS_FTMS
        {
            get
            {
                return ResourceManager.GetString("IDS_FTMS", resourceCulture);
            }
        }
        public static string IDS_FTMS_FTMS
        {
            get
            {
                return ResourceManager.GetString("IDS_FTMS_FTMS", resourceCulture);
            }
        }
        public static string IDS_FULL_BLEED
        {
            get
            {
                return ResourceManager.GetString("IDS_FULL_BLEED", resourceCulture);
            }
        }
    }
}
