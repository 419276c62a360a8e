/*
 * Exposes a run of localized user-interface strings as static read-only properties, each of which
 * looks its text up by key through the class's shared ResourceManager, passing the shared
 * resourceCulture. No value is cached here: every get does a fresh lookup, so a change to
 * resourceCulture between two reads changes the text the later read returns. Every property passes
 * a key string identical to its own name, and nothing else ties the two together. Renaming a
 * property therefore leaves its lookup as it was, while editing a string literal changes which
 * resource entry that property reads.
 */
namespace VoyagerDesktopUIServices.TextResources {
	public partial class TextResources {

        /// <summary>
        /// There is no setter and no backing field, so the text lives only in the resource store. A
        /// caller that needs a value to stay fixed across a culture switch must keep its own copy
        /// of the returned string.
        /// </summary>
        public static string IDS_TRIMMED_HEIGHT {
            get {
                // The key literal is the only link to the resource entry. Adding or renaming an
                // entry in the resource store means keeping this literal in step, since nothing in
                // this class checks that the key exists.
                return ResourceManager.GetString("IDS_TRIMMED_HEIGHT", resourceCulture);
            }
        }

        public static string IDS_TRIMMING {
            get {
                return ResourceManager.GetString("IDS_TRIMMING", resourceCulture);
            }
        }

        public static string IDS_TRIMMING_FINISHING {
            get {
                return ResourceManager.GetString("IDS_TRIMMING_FINISHING", resourceCulture);
            }
        }

        public static string IDS_TRIMMING_SIZE {
            get {
                return ResourceManager.GetString("IDS_TRIMMING_SIZE", resourceCulture);
            }
        }

        public static string IDS_TROUBLESHOOTING {
            get {
                return ResourceManager.GetString("IDS_TROUBLESHOOTING", resourceCulture);
            }
        }

        public static string IDS_TROUBLESHOOTING_BE_PATIENT {
            get {
                return ResourceManager.GetString("IDS_TROUBLESHOOTING_BE_PATIENT", resourceCulture);
            }
        }

        public static string IDS_TROUBLESHOOTING_SESSION_FAIL_TO_OPEN {
            get {
                return ResourceManager.GetString("IDS_TROUBLESHOOTING_SESSION_FAIL_TO_OPEN", resourceCulture);
            }
        }

        /// <summary>
        /// This is a separate resource entry from IDS_TROUBLESHOOTING and is looked up
        /// independently. Neither string is built from the other in code, so each one must be
        /// maintained and translated on its own.
        /// </summary>
        public static string IDS_TROUBLESHOOTING_WITH_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_TROUBLESHOOTING_WITH_ELLIPSES", resourceCulture);
            }
        }

        public static string IDS_TRY_AGAIN {
            get {
                return ResourceManager.GetString("IDS_TRY_AGAIN", resourceCulture);
            }
        }

        public static string IDS_TUESDAY {
            get {
                return ResourceManager.GetString("IDS_TUESDAY", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_PREVIEW_EDIT {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_PREVIEW_EDIT", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_PREVIEW_TO_VERIFY {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_PREVIEW_TO_VERIFY", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_SAMPLE_SET_MSG {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_SAMPLE_SET_MSG", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_SMART_2_UP {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_SMART_2_UP", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_SMART_2_UP_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_SMART_2_UP_MESSAGE", resourceCulture);
            }
        }

        public static string IDS_TURN_ON_SMART_SAMPLE_SET {
            get {
                return ResourceManager.GetString("IDS_TURN_ON_SMART_SAMPLE_SET", resourceCulture);
            }
        }

        /// <summary>
        /// The inch and millimetre variants below are two separate keys. Choosing between them is
        /// left to the caller, since nothing here selects one by unit.
        /// </summary>
        public static string IDS_TWO_DIMENSION_LIST_INCHES {
            get {
                return ResourceManager.GetString("IDS_TWO_DIMENSION_LIST_INCHES", resourceCulture);
            }
        }

        public static string IDS_TWO_DIMENSION_LIST_MM {
            get {
                return ResourceManager.GetString("IDS_TWO_DIMENSION_LIST_MM", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_FLIP_ON_SHORT_EDGE_PRINT_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_FLIP_ON_SHORT_EDGE_PRINT_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_PRINT {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_PRINT", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_PRINT_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_PRINT_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_PRINT_FLIP_SHORT_EDGE {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_PRINT_FLIP_SHORT_EDGE", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_SCAN {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_SCAN", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_SCAN_ROTATE {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_SCAN_ROTATE", resourceCulture);
            }
        }

        public static string IDS_TWO_SIDED_SCAN_SE {
            get {
                return ResourceManager.GetString("IDS_TWO_SIDED_SCAN_SE", resourceCulture);
            }
        }

        public static string IDS_TWO_UP_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TWO_UP_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_TWO_UP_TWO_SIDED {
            get {
                return ResourceManager.GetString("IDS_TWO_UP_TWO_SIDED", resourceCulture);
            }
        }

        public static string IDS_TYPE {
            get {
                return ResourceManager.GetString("IDS_TYPE", resourceCulture);
            }
        }

        public static string IDS_TYPE_COLON {
            get {
                return ResourceManager.GetString("IDS_TYPE_COLON", resourceCulture);
            }
        }

        public static string IDS_TYPE_NEW_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_TYPE_NEW_SIGNATURE", resourceCulture);
            }
        }

        public static string IDS_TYPE_OF_CHANGE {
            get {
                return ResourceManager.GetString("IDS_TYPE_OF_CHANGE", resourceCulture);
            }
        }

        public static string IDS_TYPE_SIGN {
            get {
                return ResourceManager.GetString("IDS_TYPE_SIGN", resourceCulture);
            }
        }

        public static string IDS_U_APPEAR2B_IN_0_TRUST {
            get {
                return ResourceManager.GetString("IDS_U_APPEAR2B_IN_0_TRUST", resourceCulture);
            }
        }

        public static string IDS_ULTRAFINE {
            get {
                return ResourceManager.GetString("IDS_ULTRAFINE", resourceCulture);
            }
        }

        public static string IDS_UNABLE_2_FIND_A_SUPPORTED_PRINTER {
            get {
                return ResourceManager.GetString("IDS_UNABLE_2_FIND_A_SUPPORTED_PRINTER", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_CONNECT_TO_SCANNER {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_CONNECT_TO_SCANNER", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_CONNECT_TO_WORKFLOW_CENTRAL {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_CONNECT_TO_WORKFLOW_CENTRAL", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_CONNECT_TO_XWC {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_CONNECT_TO_XWC", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_CONNECT_TO_XWC_MSG {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_CONNECT_TO_XWC_MSG", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_CONTACT_PRINTER {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_CONTACT_PRINTER", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_LOAD_DEFAULT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_LOAD_DEFAULT_SETTINGS", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_OPEN_FILE {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_OPEN_FILE", resourceCulture);
            }
        }

        public static string IDS_UNABLE_TO_PROCESS_REQUEST {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_PROCESS_REQUEST", resourceCulture);
            }
        }

        public static string IDS_UNAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_UNAVAILABLE", resourceCulture);
            }
        }

        public static string IDS_UNCOATED {
            get {
                return ResourceManager.GetString("IDS_UNCOATED", resourceCulture);
            }
        }

        public static string IDS_UNCOATED_FINISH {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_UNCOATED_FINISH, this entry and the regular, rough, semi-rough and smooth entries
        /// that follow are all independent keys. The code derives none of them from another, so
        /// each needs its own resource text.
        /// </summary>
        public static string IDS_UNCOATED_FINISH_COLON {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH_COLON", resourceCulture);
            }
        }

        public static string IDS_UNCOATED_FINISH_REGULAR {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH_REGULAR", resourceCulture);
            }
        }

        public static string IDS_UNCOATED_FINISH_ROUGH {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH_ROUGH", resourceCulture);
            }
        }

        public static string IDS_UNCOATED_FINISH_SEMI_ROUGH {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH_SEMI_ROUGH", resourceCulture);
            }
        }

        public static string IDS_UNCOATED_FINISH_SMOOTH {
            get {
                return ResourceManager.GetString("IDS_UNCOATED_FINISH_SMOOTH", resourceCulture);
            }
        }

        public static string IDS_UNCOLLATED {
            get {
                return ResourceManager.GetString("IDS_UNCOLLATED", resourceCulture);
            }
        }

        public static string IDS_UNCONFIRMED_ASTERISK {
            get {
                return ResourceManager.GetString("IDS_UNCONFIRMED_ASTERISK", resourceCulture);
            }
        }

        public static string IDS_UNDO {
            get {
                return ResourceManager.GetString("IDS_UNDO", resourceCulture);
            }
        }

        /// <summary>
        /// This key is distinct from any other units entry. Each property reads only the single
        /// resource named by its own literal.
        /// </summary>
        public static string IDS_UNITS_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_UNITS_NO_COLON", resourceCulture);
            }
        }

        public static string IDS_UNIVERSAL_PRINT_CONNECTOR {
            get {
                return ResourceManager.GetString("IDS_UNIVERSAL_PRINT_CONNECTOR", resourceCulture);
            }
        }

        public static string IDS_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_UNKNOWN", resourceCulture);
            }
        }

        public static string IDS_UNKNOWN_ERROR {
            get {
                return ResourceManager.GetString("IDS_UNKNOWN_ERROR", resourceCulture);
            }
        }

        public static string IDS_UNKNOWN_JOB_NAME {
            get {
                return ResourceManager.GetString("IDS_UNKNOWN_JOB_NAME", resourceCulture);
            }
        }

        public static string IDS_UNKNOWN_USER {
            get {
                return ResourceManager.GetString("IDS_UNKNOWN_USER", resourceCulture);
            }
        }

        public static string IDS_UNSPECIFIED {
            get {
                return ResourceManager.GetString("IDS_UNSPECIFIED", resourceCulture);
            }
        }

        public static string IDS_UNSUPPORTED_PRINTER {
            get {
                return ResourceManager.GetString("IDS_UNSUPPORTED_PRINTER", resourceCulture);
            }
        }

        public static string IDS_UPC_QUEUES_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_UPC_QUEUES_NOT_SUPPORTED", resourceCulture);
            }
        }

        public static string IDS_UPDATE_DESKTOPAPP_PROMPT {
            get {
                return ResourceManager.GetString("IDS_UPDATE_DESKTOPAPP_PROMPT", resourceCulture);
            }
        }

        public static string IDS_UPDATE_RECOMMENDED {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RECOMMENDED", resourceCulture);
            }
        }

        public static string IDS_UPLOAD {
            get {
                return ResourceManager.GetString("IDS_UPLOAD", resourceCulture);
            }
        }

        public static string IDS_UPLOAD_TO_WORKFLOW_CENTRAL {
            get {
                return ResourceManager.GetString("IDS_UPLOAD_TO_WORKFLOW_CENTRAL", resourceCulture);
            }
        }

        public static string IDS_UPLOAD_TO_XWC {
            get {
                return ResourceManager.GetString("IDS_UPLOAD_TO_XWC", resourceCulture);
            }
        }

        public static string IDS_UPLOADING_SCANNED_IMAGES_MSG {
            get {
                return ResourceManager.GetString("IDS_UPLOADING_SCANNED_IMAGES_MSG", resourceCulture);
            }
        }

        public static string IDS_UPLOADING_TO_WORKFLOW_CENTRAL {
            get {
                return ResourceManager.GetString("IDS_UPLOADING_TO_WORKFLOW_CENTRAL", resourceCulture);
            }
        }

        public static string IDS_UPLOADING_TO_WORKFLOW_CENTRAL_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_UPLOADING_TO_WORKFLOW_CENTRAL_ELLIPSES", resourceCulture);
            }
        }

        public static string IDS_UPLOADING_TO_XWC {
            get {
                return ResourceManager.GetString("IDS_UPLOADING_TO_XWC", resourceCulture);
            }
        }

        public static string IDS_UPQUEUE_OFFLINE {
            get {
                return ResourceManager.GetString("IDS_UPQUEUE_OFFLINE", resourceCulture);
            }
        }

        public static string IDS_URL_LANGUAGE {
            get {
                return ResourceManager.GetString("IDS_URL_LANGUAGE", resourceCulture);
            }
        }

        public static string IDS_USB {
            get {
                return ResourceManager.GetString("IDS_USB", resourceCulture);
            }
        }

        public static string IDS_USE_CMYK_COLOR_SETTINGS_FOR_BLACK {
            get {
                return ResourceManager.GetString("IDS_USE_CMYK_COLOR_SETTINGS_FOR_BLACK", resourceCulture);
            }
        }

        public static string IDS_USE_DOCUMENT_COLOR {
            get {
                return ResourceManager.GetString("IDS_USE_DOCUMENT_COLOR", resourceCulture);
            }
        }

        public static string IDS_USE_DOCUMENT_NAME {
            get {
                return ResourceManager.GetString("IDS_USE_DOCUMENT_NAME", resourceCulture);
            }
        }

        public static string IDS_USE_DOCUMENT_SIZE {
            get {
                return ResourceManager.GetString("IDS_USE_DOCUMENT_SIZE", resourceCulture);
            }
        }

        public static string IDS_USE_JOB_SETTING {
            get {
                return ResourceManager.GetString("IDS_USE_JOB_SETTING", resourceCulture);
            }
        }

        public static string IDS_USE_LEADING_PAGES {
            get {
                return ResourceManager.GetString("IDS_USE_LEADING_PAGES", resourceCulture);
            }
        }

        public static string IDS_USE_LOGIN_NAME {
            get {
                return ResourceManager.GetString("IDS_USE_LOGIN_NAME", resourceCulture);
            }
        }

        public static string IDS_USE_NAME_ONLY_EXPERT {
            get {
                return ResourceManager.GetString("IDS_USE_NAME_ONLY_EXPERT", resourceCulture);
            }
        }

        public static string IDS_USE_RGB_COLOR_SETTINGS_FOR_BLACK {
            get {
                return ResourceManager.GetString("IDS_USE_RGB_COLOR_SETTINGS_FOR_BLACK", resourceCulture);
            }
        }

        public static string IDS_USE_THIS_FEATURE_TO_PREVENT {
            get {
                return ResourceManager.GetString("IDS_USE_THIS_FEATURE_TO_PREVENT", resourceCulture);
            }
        }

        public static string IDS_USE_THIS_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_USE_THIS_SUPPLIER", resourceCulture);
            }
        }

        public static string IDS_USER_EXPERIENCE {
            get {
                return ResourceManager.GetString("IDS_USER_EXPERIENCE", resourceCulture);
            }
        }

        public static string IDS_USER_EXPERIENCE_DESC_8_0 {
            get {
                return ResourceManager.GetString("IDS_USER_EXPERIENCE_DESC_8_0", resourceCulture);
            }
        }

        public static string IDS_USER_ID {
            get {
                return ResourceManager.GetString("IDS_USER_ID", resourceCulture);
            }
        }

        public static string IDS_USER_ID_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_USER_ID_PASSCODE", resourceCulture);
            }
        }

        public static string IDS_USER_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_USER_PASSCODE", resourceCulture);
            }
        }

        public static string IDS_VERIFY_AUTO_CROP {
            get {
                return ResourceManager.GetString("IDS_VERIFY_AUTO_CROP", resourceCulture);
            }
        }

        public static string IDS_VERIFY_BLANK_PAGES {
            get {
                return ResourceManager.GetString("IDS_VERIFY_BLANK_PAGES", resourceCulture);
            }
        }

        public static string IDS_VERIFY_BLANK_PAGES_NOTE {
            get {
                return ResourceManager.GetString("IDS_VERIFY_BLANK_PAGES_NOTE", resourceCulture);
            }
        }

        public static string IDS_VERIFY_PRIOR_TO_CROPPING {
            get {
                return ResourceManager.GetString("IDS_VERIFY_PRIOR_TO_CROPPING", resourceCulture);
            }
        }

        public static string IDS_VERIFY_PRIOR_TO_REMOVING {
            get {
                return ResourceManager.GetString("IDS_VERIFY_PRIOR_TO_REMOVING", resourceCulture);
            }
        }

        public static string IDS_VERIFY_PRIOR_TO_REMOVING_OFF {
            get {
                return ResourceManager.GetString("IDS_VERIFY_PRIOR_TO_REMOVING_OFF", resourceCulture);
            }
        }

        public static string IDS_VERIFY_PRIOR_TO_REMOVING_ON {
            get {
                return ResourceManager.GetString("IDS_VERIFY_PRIOR_TO_REMOVING_ON", resourceCulture);
            }
        }

        public static string IDS_VERIFY_REMOVAL_NOTE_ABOUT_QUICK_SCAN {
            get {
                return ResourceManager.GetString("IDS_VERIFY_REMOVAL_NOTE_ABOUT_QUICK_SCAN", resourceCulture);
            }
        }

        public static string IDS_VERSION {
            get {
                return ResourceManager.GetString("IDS_VERSION", resourceCulture);
            }
        }

        public static string IDS_VERTICAL_POSITION {
            get {
                return ResourceManager.GetString("IDS_VERTICAL_POSITION", resourceCulture);
            }
        }

        public static string IDS_VIEW_DEVICE_WEB_PAGE {
            get {
                return ResourceManager.GetString("IDS_VIEW_DEVICE_WEB_PAGE", resourceCulture);
            }
        }

        public static string IDS_VIEW_SUPPLY_LEVELS {
            get {
                return ResourceManager.GetString("IDS_VIEW_SUPPLY_LEVELS", resourceCulture);
            }
        }

        public static string IDS_VIEW_THE_DEVICE_WEB_PAGE_TO_ENSURE {
            get {
                return ResourceManager.GetString("IDS_VIEW_THE_DEVICE_WEB_PAGE_TO_ENSURE", resourceCulture);
            }
        }

        public static string IDS_VIVID {
            get {
                return ResourceManager.GetString("IDS_VIVID", resourceCulture);
            }
        }

        public static string IDS_VIVID_RGB {
            get {
                return ResourceManager.GetString("IDS_VIVID_RGB", resourceCulture);
            }
        }

        public static string IDS_VIVID_SRGB {
            get {
                return ResourceManager.GetString("IDS_VIVID_SRGB", resourceCulture);
            }
        }

        public static string IDS_WAITING_FOR_SUCCESSFUL_PRINTER_CX {
            get {
                return ResourceManager.GetString("IDS_WAITING_FOR_SUCCESSFUL_PRINTER_CX", resourceCulture);
            }
        }

        public static string IDS_WAITING_TO_PRINT {
            get {
                return ResourceManager.GetString("IDS_WAITING_TO_PRINT", resourceCulture);
            }
        }

        public static string IDS_WAITING_TO_PROCESS {
            get {
                return ResourceManager.GetString("IDS_WAITING_TO_PROCESS", resourceCulture);
            }
        }

        public static string IDS_WARNING {
            get {
                return ResourceManager.GetString("IDS_WARNING", resourceCulture);
            }
        }

        public static string IDS_WASTE {
            get {
                return ResourceManager.GetString("IDS_WASTE", resourceCulture);
            }
        }

        public static string IDS_WASTE_ALERT {
            get {
                return ResourceManager.GetString("IDS_WASTE_ALERT", resourceCulture);
            }
        }

        public static string IDS_WASTE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_WASTE_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_WASTE_REDUCTION {
            get {
                return ResourceManager.GetString("IDS_WASTE_REDUCTION", resourceCulture);
            }
        }

        public static string IDS_WEBSITE_URL {
            get {
                return ResourceManager.GetString("IDS_WEBSITE_URL", resourceCulture);
            }
        }

        public static string IDS_WEDNESDAY {
            get {
                return ResourceManager.GetString("IDS_WEDNESDAY", resourceCulture);
            }
        }

        /// <summary>
        /// The date and date-time entries are returned exactly as stored. Any placeholders they
        /// contain are filled by callers, not here.
        /// </summary>
        public static string IDS_WEEKDAY_DATE {
            get {
                return ResourceManager.GetString("IDS_WEEKDAY_DATE", resourceCulture);
            }
        }

        public static string IDS_WEEKDAY_DATE_TIME {
            get {
                return ResourceManager.GetString("IDS_WEEKDAY_DATE_TIME", resourceCulture);
            }
        }

        public static string IDS_WEIGHT {
            get {
                return ResourceManager.GetString("IDS_WEIGHT", resourceCulture);
            }
        }

        public static string IDS_WEIGHT_COLON {
            get {
                return ResourceManager.GetString("IDS_WEIGHT_COLON", resourceCulture);
            }
        }

        public static string IDS_WELCOME {
            get {
                return ResourceManager.GetString("IDS_WELCOME", resourceCulture);
            }
        }

        public static string IDS_WELCOME_DESC {
            get {
                return ResourceManager.GetString("IDS_WELCOME_DESC", resourceCulture);
            }
        }

        public static string IDS_WELCOME_TIP {
            get {
                return ResourceManager.GetString("IDS_WELCOME_TIP", resourceCulture);
            }
        }

        public static string IDS_WHAT_COLOR_TO_CHANGE_EDIT {
            get {
                return ResourceManager.GetString("IDS_WHAT_COLOR_TO_CHANGE_EDIT", resourceCulture);
            }
        }

        public static string IDS_WHAT_TO_CHANGE {
            get {
                return ResourceManager.GetString("IDS_WHAT_TO_CHANGE", resourceCulture);
            }
        }

        public static string IDS_WHAT_TYPE_OF_CHANGE_EDIT {
            get {
                return ResourceManager.GetString("IDS_WHAT_TYPE_OF_CHANGE_EDIT", resourceCulture);
            }
        }

        public static string IDS_WHATS_NEW {
            get {
                return ResourceManager.GetString("IDS_WHATS_NEW", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_ADAPTIVELEARNING_7_0 {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_ADAPTIVELEARNING_7_0", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_FEATURE_ENHANCEMENTS {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_FEATURE_ENHANCEMENTS", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_FEATURE_SUPPORT_7_0 {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_FEATURE_SUPPORT_7_0", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_PERSONALIZATION_7_0 {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_PERSONALIZATION_7_0", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_UX {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_UX", resourceCulture);
            }
        }

        public static string IDS_WHATSNEW_UX_7_0 {
            get {
                return ResourceManager.GetString("IDS_WHATSNEW_UX_7_0", resourceCulture);
            }
        }

        public static string IDS_WIDTH {
            get {
                return ResourceManager.GetString("IDS_WIDTH", resourceCulture);
            }
        }

        public static string IDS_WIN_PIN_PRINTING {
            get {
                return ResourceManager.GetString("IDS_WIN_PIN_PRINTING", resourceCulture);
            }
        }

        public static string IDS_WORKFLOW {
            get {
                return ResourceManager.GetString("IDS_WORKFLOW", resourceCulture);
            }
        }

        public static string IDS_WORKFLOW_CENTRAL {
            get {
                return ResourceManager.GetString("IDS_WORKFLOW_CENTRAL", resourceCulture);
            }
        }

        public static string IDS_WRITE_NEW_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_WRITE_NEW_SIGNATURE", resourceCulture);
            }
        }

        public static string IDS_WRITE_NEW_SIGNATURE_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_WRITE_NEW_SIGNATURE_SUMMARY", resourceCulture);
            }
        }

        public static string IDS_WRITE_SIGN {
            get {
                return ResourceManager.GetString("IDS_WRITE_SIGN", resourceCulture);
            }
        }

        /// <summary>
        /// The IDS_OBREFEN_* entries sit between the W and X keys. Where a property sits in the
        /// class has no effect on lookup, which goes only by the key string.
        /// </summary>
        public static string IDS_OBREFEN_COPYRIGHT {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_COPYRIGHT", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_COPYRIGHT_TRADEMARK {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_COPYRIGHT_TRADEMARK", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_DEVICE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_DEVICE_SETTINGS", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_DOTCOM {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_DOTCOM", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_ENHANCED_MODE_BLACK_AND_WHITE {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_ENHANCED_MODE_BLACK_AND_WHITE", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_ENHANCED_MODE_COLOR {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_ENHANCED_MODE_COLOR", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_JOB_TICKET {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_JOB_TICKET", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_PDF_DIRECT_PRINTING {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_PDF_DIRECT_PRINTING", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_PRINTER_DRIVER_SETTINGS_TITLE {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_PRINTER_DRIVER_SETTINGS_TITLE", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_RETAIL {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_RETAIL", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_RETAIL_STORE {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_RETAIL_STORE", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_SUSTAINABILITY_EFFORTS {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_SUSTAINABILITY_EFFORTS", resourceCulture);
            }
        }

        public static string IDS_OBREFEN_WORKFLOW_CENTRAL {
            get {
                return ResourceManager.GetString("IDS_OBREFEN_WORKFLOW_CENTRAL", resourceCulture);
            }
        }

        public static string IDS_XPS_PRODUCTION_STACKER {
            get {
                return ResourceManager.GetString("IDS_XPS_PRODUCTION_STACKER", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_XPS_XPS and IDS_XPS_XPS_XPS are two distinct keys that read two separate resource
        /// entries, even though their names overlap.
        /// </summary>
        public static string IDS_XPS_XPS {
            get {
                return ResourceManager.GetString("IDS_XPS_XPS", resourceCulture);
            }
        }

        public static string IDS_XPS_XPS_XPS {
            get {
                return ResourceManager.GetString("IDS_XPS_XPS_XPS", resourceCulture);
            }
        }

        public static string IDS_XPSE_IS_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_XPSE_IS_NOT_SUPPORTED", resourceCulture);
            }
        }

        public static string IDS_XWC_AND_MORE {
            get {
                return ResourceManager.GetString("IDS_XWC_AND_MORE", resourceCulture);
            }
        }

        public static string IDS_XWC_CONVERT_TO_AUDIO {
            get {
                return ResourceManager.GetString("IDS_XWC_CONVERT_TO_AUDIO", resourceCulture);
            }
        }

        public static string IDS_XWC_CONVERT_TO_OFFICE {
            get {
                return ResourceManager.GetString("IDS_XWC_CONVERT_TO_OFFICE", resourceCulture);
            }
        }

        public static string IDS_XWC_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_XWC_DESCRIPTION", resourceCulture);
            }
        }

        public static string IDS_XWC_HANDWRITING {
            get {
                return ResourceManager.GetString("IDS_XWC_HANDWRITING", resourceCulture);
            }
        }

        public static string IDS_XWC_SELECT_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_XWC_SELECT_CONTINUE", resourceCulture);
            }
        }

        public static string IDS_XWC_SELECT_UPLOAD {
            get {
                return ResourceManager.GetString("IDS_XWC_SELECT_UPLOAD", resourceCulture);
            }
        }

        public static string IDS_XWC_THANK_YOU {
            get {
                return ResourceManager.GetString("IDS_XWC_THANK_YOU", resourceCulture);
            }
        }

        public static string IDS_XWC_TRANSLATE {
            get {
                return ResourceManager.GetString("IDS_XWC_TRANSLATE", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last accessor in the block. A new string added here needs both a matching
        /// resource entry and a key literal equal to the name the callers use.
        /// </summary>
        public static string IDS_XWC_UPDATE {
            get {
                return ResourceManager.GetString("IDS_XWC_UPDATE", resourceCulture);
            }
        }
    }
}
