namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {

        public static string IDS_INSERTERA_TRAY4 {
            get {
                return ResourceManager.GetString("IDS_INSERTERA_TRAY4", resourceCulture);
            }
        }
        
        public static string IDS_INSERTERB_TRAY1 {
            get {
                return ResourceManager.GetString("IDS_INSERTERB_TRAY1", resourceCulture);
            }
        }
        
        public static string IDS_INSERTERB_TRAY2 {
            get {
                return ResourceManager.GetString("IDS_INSERTERB_TRAY2", resourceCulture);
            }
        }
        
        public static string IDS_INSERTERB_TRAY3 {
            get {
                return ResourceManager.GetString("IDS_INSERTERB_TRAY3", resourceCulture);
            }
        }
        
        public static string IDS_INSERTERB_TRAY4 {
            get {
                return ResourceManager.GetString("IDS_INSERTERB_TRAY4", resourceCulture);
            }
        }
        
        public static string IDS_INSERTS {
            get {
                return ResourceManager.GetString("IDS_INSERTS", resourceCulture);
            }
        }
        
        public static string IDS_INSTALL_PRINTER_POPUP {
            get {
                return ResourceManager.GetString("IDS_INSTALL_PRINTER_POPUP", resourceCulture);
            }
        }
        
        public static string IDS_INSTALL_PRINTERS {
            get {
                return ResourceManager.GetString("IDS_INSTALL_PRINTERS", resourceCulture);
            }
        }
        
        public static string IDS_INSTALL_PRINTERS_MSG {
            get {
                return ResourceManager.GetString("IDS_INSTALL_PRINTERS_MSG", resourceCulture);
            }
        }
        
        public static string IDS_INSTALLABLE_OPTION_SQUAREFOLD_TRIMMER_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_INSTALLABLE_OPTION_SQUAREFOLD_TRIMMER_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_INSTALLABLE_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_INSTALLABLE_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_INSTALLABLE_PERFECT_BIND_UNIT_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_INSTALLABLE_PERFECT_BIND_UNIT_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_INSTALLED {
            get {
                return ResourceManager.GetString("IDS_INSTALLED", resourceCulture);
            }
        }
        
        public static string IDS_INSTALLING_PRINTER_ELLIPSIS {
            get {
                return ResourceManager.GetString("IDS_INSTALLING_PRINTER_ELLIPSIS", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_1024MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_1024MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_2_3_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_2_3_PUNCH_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_2_4_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_2_4_PUNCH_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_2_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_2_PUNCH_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_256MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_256MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_3_TRAY_MODULE {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_3_TRAY_MODULE", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_3_TRAYS_HCF {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_3_TRAYS_HCF", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_3_TRAYS_HIGH_CAPACITY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_3_TRAYS_HIGH_CAPACITY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_384MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_384MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_4_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_4_PUNCH_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_4_TRAYS_HCF {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_4_TRAYS_HCF", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_4_TRAYS_HIGH_CAPACITY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_4_TRAYS_HIGH_CAPACITY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_5_TRAYS_HCF {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_5_TRAYS_HCF", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_5_TRAYS_HI_CAP_TANDEM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_5_TRAYS_HI_CAP_TANDEM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_5_TRAYS_HIGH_CAPACITY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_5_TRAYS_HIGH_CAPACITY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_512MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_512MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_640MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_640MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_768MB_RAM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_768MB_RAM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_CSS {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_CSS", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_DISABLED {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_DISABLED", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_ENABLED {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_ENABLED", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_ENVELOPE_MEDIA {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_ENVELOPE_MEDIA", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_FEEDER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_FEEDER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_FINISHER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_FINISHER_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_FINISHER_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_FIVE_TRAYS {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_FIVE_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_FOUR_TRAYS {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_FOUR_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_GBCADVANCED_PUNCH {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_GBCADVANCED_PUNCH", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_GLOBAL_INTEGRATED_OFFICE_FINISHER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_GLOBAL_INTEGRATED_OFFICE_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_HCS_HIGH_CAPACITY_STACKER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_HCS_HIGH_CAPACITY_STACKER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_HIGH_CAP_FEEDER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_HIGH_CAP_FEEDER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_HIGH_CAP_TANDEM_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_HIGH_CAP_TANDEM_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_HIGH_CAP_TANDEM_TRAYS {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_HIGH_CAP_TANDEM_TRAYS", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_INSERTER_MODULE {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_INSERTER_MODULE", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_INTEGRATED_OFFICE_FINISHER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_INTEGRATED_OFFICE_FINISHER", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_MAILBOX {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_MAILBOX", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_MAIN_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_MAIN_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_MEMORY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_MEMORY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_OCT_OFFSET_CATCH_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_OCT_OFFSET_CATCH_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_OFFICE_FINISHER_BM {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_OFFICE_FINISHER_BM", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_OFFSET_CATCH_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_OFFSET_CATCH_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_OUTPUT_TRAY {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_OUTPUT_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_SPARTA_COIL_PUNCH_ANSI_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_SPARTA_COIL_PUNCH_ANSI_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_SPARTA_COIL_PUNCH_ISO_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_SPARTA_COIL_PUNCH_ISO_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_SPARTA_COIL_PUNCH_UNIT {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_SPARTA_COIL_PUNCH_UNIT", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_THREE_TRAYS_WITH_STAND {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_THREE_TRAYS_WITH_STAND", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_TRIFOLD_MODULE {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_TRIFOLD_MODULE", resourceCulture);
            }
        }
        
        public static string IDS_INSTOPT_TWO_SIDED_TRIMMER {
            get {
                return ResourceManager.GetString("IDS_INSTOPT_TWO_SIDED_TRIMMER", resourceCulture);
            }
        }
        
        public static string IDS_INSTRUCTIONS {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTIONS", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_PAGE_ORIENTATIONS_ROTATE {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_PAGE_ORIENTATIONS_ROTATE", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_PAGE_SIZES_ROTATE {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_PAGE_SIZES_ROTATE", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_ROTATION {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_ROTATION", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_ROTATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_ROTATION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_ROTATION_NO_DEGREE {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_ROTATION_NO_DEGREE", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_ROTATION_OFF {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_ROTATION_OFF", resourceCulture);
            }
        }
        
        public static string IDS_INTELLIGENT_ROTATION_ON_RECOMMENDED {
            get {
                return ResourceManager.GetString("IDS_INTELLIGENT_ROTATION_ON_RECOMMENDED", resourceCulture);
            }
        }
        
        public static string IDS_INTENSITY {
            get {
                return ResourceManager.GetString("IDS_INTENSITY", resourceCulture);
            }
        }
        
        public static string IDS_INTERNAL_SERVER_ERROR {
            get {
                return ResourceManager.GetString("IDS_INTERNAL_SERVER_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_INTERNET_FAX {
            get {
                return ResourceManager.GetString("IDS_INTERNET_FAX", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_1TOUCH {
            get {
                return ResourceManager.GetString("IDS_INTRO_1TOUCH", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_DEVICE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_INTRO_DEVICE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_INSTALL_PRINTERS {
            get {
                return ResourceManager.GetString("IDS_INTRO_INSTALL_PRINTERS", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_PRINT {
            get {
                return ResourceManager.GetString("IDS_INTRO_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_SCAN {
            get {
                return ResourceManager.GetString("IDS_INTRO_SCAN", resourceCulture);
            }
        }
        
        public static string IDS_INTRO_XWC {
            get {
                return ResourceManager.GetString("IDS_INTRO_XWC", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_1_TOUCH_NAME {
            get {
                return ResourceManager.GetString("IDS_INVALID_1_TOUCH_NAME", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_EMAIL_ADDRESS {
            get {
                return ResourceManager.GetString("IDS_INVALID_EMAIL_ADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_ID {
            get {
                return ResourceManager.GetString("IDS_INVALID_ID", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_ID_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_INVALID_ID_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_INSERT_PAGE_RANGE {
            get {
                return ResourceManager.GetString("IDS_INVALID_INSERT_PAGE_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_INVALID_PASSCODE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_PASSCODE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_INVALID_PASSCODE_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_RECIPIENT_EMAIL_MSG {
            get {
                return ResourceManager.GetString("IDS_INVALID_RECIPIENT_EMAIL_MSG", resourceCulture);
            }
        }
        
        public static string IDS_IP_CHANGE_WARNING {
            get {
                return ResourceManager.GetString("IDS_IP_CHANGE_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_IP_CHANGE_WARNING_MSG {
            get {
                return ResourceManager.GetString("IDS_IP_CHANGE_WARNING_MSG", resourceCulture);
            }
        }
        
        public static string IDS_ISO_COATED {
            get {
                return ResourceManager.GetString("IDS_ISO_COATED", resourceCulture);
            }
        }
        
        public static string IDS_ISO_UNCOATED {
            get {
                return ResourceManager.GetString("IDS_ISO_UNCOATED", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR_2001_PLUS_CMYK {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR_2001_PLUS_CMYK", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR_2001_TYPE_1_ART_CMYK {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR_2001_TYPE_1_ART_CMYK", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR_2001_TYPE_2_MATTE_CMYK {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR_2001_TYPE_2_MATTE_CMYK", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR_2001_TYPE_3_COATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR_2001_TYPE_3_COATED_CMYK", resourceCulture);
            }
        }
        
        public static string IDS_JAPAN_COLOR_2001_TYPE_4_UNCOATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_JAPAN_COLOR_2001_TYPE_4_UNCOATED_CMYK", resourceCulture);
            }
        }
        
        public static string IDS_JOB_ABORTED {
            get {
                return ResourceManager.GetString("IDS_JOB_ABORTED", resourceCulture);
            }
        }
        
        public static string IDS_JOB_CANCELED {
            get {
                return ResourceManager.GetString("IDS_JOB_CANCELED", resourceCulture);
            }
        }
        
        public static string IDS_JOB_COMPLETED {
            get {
                return ResourceManager.GetString("IDS_JOB_COMPLETED", resourceCulture);
            }
        }
        
        public static string IDS_JOB_FORMAT {
            get {
                return ResourceManager.GetString("IDS_JOB_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_JOB_HELD {
            get {
                return ResourceManager.GetString("IDS_JOB_HELD", resourceCulture);
            }
        }
        
        public static string IDS_JOB_HELD_NOTE {
            get {
                return ResourceManager.GetString("IDS_JOB_HELD_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_ID {
            get {
                return ResourceManager.GetString("IDS_JOB_ID", resourceCulture);
            }
        }
        
        public static string IDS_JOB_ID_DISABLE {
            get {
                return ResourceManager.GetString("IDS_JOB_ID_DISABLE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_IDENTIFICATION {
            get {
                return ResourceManager.GetString("IDS_JOB_IDENTIFICATION", resourceCulture);
            }
        }
        
        public static string IDS_JOB_NAME {
            get {
                return ResourceManager.GetString("IDS_JOB_NAME", resourceCulture);
            }
        }
        
        public static string IDS_JOB_NOTES {
            get {
                return ResourceManager.GetString("IDS_JOB_NOTES", resourceCulture);
            }
        }
        
        public static string IDS_JOB_NOTIFICATION {
            get {
                return ResourceManager.GetString("IDS_JOB_NOTIFICATION", resourceCulture);
            }
        }
        
        public static string IDS_JOB_OFFSET {
            get {
                return ResourceManager.GetString("IDS_JOB_OFFSET", resourceCulture);
            }
        }
        
        public static string IDS_JOB_OFFSET_SET {
            get {
                return ResourceManager.GetString("IDS_JOB_OFFSET_SET", resourceCulture);
            }
        }
        
        public static string IDS_JOB_OFFSET_SET_AND_SUBSET {
            get {
                return ResourceManager.GetString("IDS_JOB_OFFSET_SET_AND_SUBSET", resourceCulture);
            }
        }
        
        public static string IDS_JOB_OFFSET_SUBSET {
            get {
                return ResourceManager.GetString("IDS_JOB_OFFSET_SUBSET", resourceCulture);
            }
        }
        
        public static string IDS_JOB_PAUSED {
            get {
                return ResourceManager.GetString("IDS_JOB_PAUSED", resourceCulture);
            }
        }
        
        public static string IDS_JOB_PENDING {
            get {
                return ResourceManager.GetString("IDS_JOB_PENDING", resourceCulture);
            }
        }
        
        public static string IDS_JOB_PROCESSING {
            get {
                return ResourceManager.GetString("IDS_JOB_PROCESSING", resourceCulture);
            }
        }
        
        public static string IDS_JOB_QUEUE {
            get {
                return ResourceManager.GetString("IDS_JOB_QUEUE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_JOB_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_JOB_START_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_JOB_START_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_STORAGE {
            get {
                return ResourceManager.GetString("IDS_JOB_STORAGE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_JOB_SUMMARY", resourceCulture);
            }
        }
        
        public static string IDS_JOB_TYPE {
            get {
                return ResourceManager.GetString("IDS_JOB_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_JOB_TYPE_SAMPLE_SET {
            get {
                return ResourceManager.GetString("IDS_JOB_TYPE_SAMPLE_SET", resourceCulture);
            }
        }
        
        public static string IDS_JPEG {
            get {
                return ResourceManager.GetString("IDS_JPEG", resourceCulture);
            }
        }
        
        public static string IDS_JPG {
            get {
                return ResourceManager.GetString("IDS_JPG", resourceCulture);
            }
        }
        
        public static string IDS_JRE_NOT_INSTALLED {
            get {
                return ResourceManager.GetString("IDS_JRE_NOT_INSTALLED", resourceCulture);
            }
        }
        
        public static string IDS_JRE_STOCK_LIBRARY_MSG {
            get {
                return ResourceManager.GetString("IDS_JRE_STOCK_LIBRARY_MSG", resourceCulture);
            }
        }
        
        public static string IDS_KEEP_THIS_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_KEEP_THIS_SUPPLIER", resourceCulture);
            }
        }
        
        public static string IDS_KILOBYTES_APPROXIMATE {
            get {
                return ResourceManager.GetString("IDS_KILOBYTES_APPROXIMATE", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_3 {
            get {
                return ResourceManager.GetString("IDS_LABEL_3", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_4 {
            get {
                return ResourceManager.GetString("IDS_LABEL_4", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_5 {
            get {
                return ResourceManager.GetString("IDS_LABEL_5", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_6 {
            get {
                return ResourceManager.GetString("IDS_LABEL_6", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_8 {
            get {
                return ResourceManager.GetString("IDS_LABEL_8", resourceCulture);
            }
        }
        
        public static string IDS_LAN_FAX_EMAIL_CONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_LAN_FAX_EMAIL_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string IDS_LAN_FAX_MODULE {
            get {
                return ResourceManager.GetString("IDS_LAN_FAX_MODULE", resourceCulture);
            }
        }
        
        public static string IDS_LANDSCAPE {
            get {
                return ResourceManager.GetString("IDS_LANDSCAPE", resourceCulture);
            }
        }
        
        public static string IDS_LANDSCAPE_BOTTOM {
            get {
                return ResourceManager.GetString("IDS_LANDSCAPE_BOTTOM", resourceCulture);
            }
        }
        
        public static string IDS_LANDSCAPE_PAGES {
            get {
                return ResourceManager.GetString("IDS_LANDSCAPE_PAGES", resourceCulture);
            }
        }
        
        public static string IDS_LANDSCAPE_TOP {
            get {
                return ResourceManager.GetString("IDS_LANDSCAPE_TOP", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_FIXED_G3 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_FIXED_G3", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_14000 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_14000", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_19200 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_19200", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_28800 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_28800", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_AUTO {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_AUTO", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_FIXED_INTERNATIONAL {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_FIXED_INTERNATIONAL", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_FORCED_4800 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_FORCED_4800", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G3_INTERNATIONAL {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G3_INTERNATIONAL", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_G4_AUTO {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_G4_AUTO", resourceCulture);
            }
        }
        
        public static string IDS_LANFAX_SPEED_SUPER_G3 {
            get {
                return ResourceManager.GetString("IDS_LANFAX_SPEED_SUPER_G3", resourceCulture);
            }
        }
        
        public static string IDS_LANGUAGE {
            get {
                return ResourceManager.GetString("IDS_LANGUAGE", resourceCulture);
            }
        }
        
        public static string IDS_LAST_ORDERED {
            get {
                return ResourceManager.GetString("IDS_LAST_ORDERED", resourceCulture);
            }
        }
        
        public static string IDS_LAST_ORDERED_FORMAT {
            get {
                return ResourceManager.GetString("IDS_LAST_ORDERED_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_LAST_SYNC_FAILED {
            get {
                return ResourceManager.GetString("IDS_LAST_SYNC_FAILED", resourceCulture);
            }
        }
        
        public static string IDS_LAST_USED {
            get {
                return ResourceManager.GetString("IDS_LAST_USED", resourceCulture);
            }
        }
        
        public static string IDS_LAUNCH_CWIS_DEFAULT_BROWSER {
            get {
                return ResourceManager.GetString("IDS_LAUNCH_CWIS_DEFAULT_BROWSER", resourceCulture);
            }
        }
        
        public static string IDS_LAUNCH_CWIS_DEFAULT_BROWSER_deprecated {
            get {
                return ResourceManager.GetString("IDS_LAUNCH_CWIS_DEFAULT_BROWSER_deprecated", resourceCulture);
            }
        }
        
        public static string IDS_LAUNCH_ESOLUTIONS_DEFAULT_BROWSER {
            get {
                return ResourceManager.GetString("IDS_LAUNCH_ESOLUTIONS_DEFAULT_BROWSER", resourceCulture);
            }
        }
        
        public static string IDS_LAYERS_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_LAYERS_NO_COLON", resourceCulture);
            }
        }
        
        public static string IDS_LAYOUT {
            get {
                return ResourceManager.GetString("IDS_LAYOUT", resourceCulture);
            }
        }
        
        public static string IDS_LAYOUT_2 {
            get {
                return ResourceManager.GetString("IDS_LAYOUT_2", resourceCulture);
            }
        }
        
        public static string IDS_LAYOUT_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_LAYOUT_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_LCD_DISPLAY {
            get {
                return ResourceManager.GetString("IDS_LCD_DISPLAY", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_LDAP_INFORMATION", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_MAPPINGS {
            get {
                return ResourceManager.GetString("IDS_LDAP_MAPPINGS", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_PHONEBOOK {
            get {
                return ResourceManager.GetString("IDS_LDAP_PHONEBOOK", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_SERVER {
            get {
                return ResourceManager.GetString("IDS_LDAP_SERVER", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_SERVER_ADS {
            get {
                return ResourceManager.GetString("IDS_LDAP_SERVER_ADS", resourceCulture);
            }
        }
        
        public static string IDS_LDAP_SERVER_DOMINO {
            get {
                return ResourceManager.GetString("IDS_LDAP_SERVER_DOMINO", resourceCulture);
            }
        }
    }
}
