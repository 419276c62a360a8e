namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {

        public static string IDS_BOOKLET_CREASE_AND_STAPLE {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_CREASE_AND_STAPLE", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_CREATION {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_CREATION", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_FOLD {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_FOLD", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_FOLD_AND_STAPLE {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_FOLD_AND_STAPLE", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_LAYOUT {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_LAYOUT", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_MARGINS {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_MARGINS", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_PAPER_SIZE {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_PAPER_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_BOOKLET_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_BOOKLET_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM {
            get {
                return ResourceManager.GetString("IDS_BOTTOM", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_JUSTIFY", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_LEFT {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_LEFT", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_LEFT_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_LEFT_JUSTIFY", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_RIGHT {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_RIGHT", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_RIGHT_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_RIGHT_JUSTIFY", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_RIGHT_TRAY {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_RIGHT_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_BOTTOM_ROTATION {
            get {
                return ResourceManager.GetString("IDS_BOTTOM_ROTATION", resourceCulture);
            }
        }
        
        public static string IDS_BRIGHTNESS {
            get {
                return ResourceManager.GetString("IDS_BRIGHTNESS", resourceCulture);
            }
        }
        
        public static string IDS_BUILD {
            get {
                return ResourceManager.GetString("IDS_BUILD", resourceCulture);
            }
        }
        
        public static string IDS_BUILD_JOB {
            get {
                return ResourceManager.GetString("IDS_BUILD_JOB", resourceCulture);
            }
        }
        
        public static string IDS_BUILD_JOB_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BUILD_JOB_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BUILD_JOB_DESCRIPTION_UPDATED {
            get {
                return ResourceManager.GetString("IDS_BUILD_JOB_DESCRIPTION_UPDATED", resourceCulture);
            }
        }
        
        public static string IDS_BUILD_JOB_ONE_TOUCH_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_BUILD_JOB_ONE_TOUCH_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_BUSINESS_ADDRESS {
            get {
                return ResourceManager.GetString("IDS_BUSINESS_ADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_BUSINESS_PHONE {
            get {
                return ResourceManager.GetString("IDS_BUSINESS_PHONE", resourceCulture);
            }
        }
        
        public static string IDS_BUTTON {
            get {
                return ResourceManager.GetString("IDS_BUTTON", resourceCulture);
            }
        }
        
        public static string IDS_BUY {
            get {
                return ResourceManager.GetString("IDS_BUY", resourceCulture);
            }
        }
        
        public static string IDS_BUY_FROM_FORMAT {
            get {
                return ResourceManager.GetString("IDS_BUY_FROM_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_BW_SYNC_NOTE {
            get {
                return ResourceManager.GetString("IDS_BW_SYNC_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_BYPASS_TRAY {
            get {
                return ResourceManager.GetString("IDS_BYPASS_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_C_FOLD_INSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_C_FOLD_INSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_C_FOLD_OUTSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_C_FOLD_OUTSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_C_TRI_FOLD {
            get {
                return ResourceManager.GetString("IDS_C_TRI_FOLD", resourceCulture);
            }
        }
        
        public static string IDS_CAC_PIV {
            get {
                return ResourceManager.GetString("IDS_CAC_PIV", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL {
            get {
                return ResourceManager.GetString("IDS_CANCEL", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_AND_RETURN {
            get {
                return ResourceManager.GetString("IDS_CANCEL_AND_RETURN", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_JOB_AND_RESCAN_QUESTION {
            get {
                return ResourceManager.GetString("IDS_CANCEL_JOB_AND_RESCAN_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_JOB_AND_SCAN_AGAIN {
            get {
                return ResourceManager.GetString("IDS_CANCEL_JOB_AND_SCAN_AGAIN", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_QUICK_SAVE_PROMPT {
            get {
                return ResourceManager.GetString("IDS_CANCEL_QUICK_SAVE_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_QUICK_SCAN_QUESTION {
            get {
                return ResourceManager.GetString("IDS_CANCEL_QUICK_SCAN_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_QUICK_SHARE_PROMPT {
            get {
                return ResourceManager.GetString("IDS_CANCEL_QUICK_SHARE_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_RESCAN {
            get {
                return ResourceManager.GetString("IDS_CANCEL_RESCAN", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_RETURN_HOME {
            get {
                return ResourceManager.GetString("IDS_CANCEL_RETURN_HOME", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_RETURN_TO_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_CANCEL_RETURN_TO_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_SCAN_JOB_CONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_CANCEL_SCAN_JOB_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string IDS_CANCEL_SCAN_JOB_QUESTION {
            get {
                return ResourceManager.GetString("IDS_CANCEL_SCAN_JOB_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_CANCELED_RESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_CANCELED_RESTRICTIONS", resourceCulture);
            }
        }
        
        public static string IDS_CANCELLING {
            get {
                return ResourceManager.GetString("IDS_CANCELLING", resourceCulture);
            }
        }
        
        public static string IDS_CAPTURE {
            get {
                return ResourceManager.GetString("IDS_CAPTURE", resourceCulture);
            }
        }
        
        public static string IDS_CAPTURE_SIGN_FROM_CAM_DESC {
            get {
                return ResourceManager.GetString("IDS_CAPTURE_SIGN_FROM_CAM_DESC", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_DARK_COLORS {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_DARK_COLORS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_DARK_FOLIAGE_GREEN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_DARK_FOLIAGE_GREEN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_DARK_SKIN_TONE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_DARK_SKIN_TONE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_DARK_SKY_BLUE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_DARK_SKY_BLUE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_LIGHT_COLORS {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_LIGHT_COLORS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_LIGHT_FOLIAGE_GREEN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_LIGHT_FOLIAGE_GREEN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_LIGHT_SKIN_TONE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_LIGHT_SKIN_TONE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_LIGHT_SKY_BLUE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_LIGHT_SKY_BLUE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_MEDIUM_COLORS {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_MEDIUM_COLORS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_MEDIUM_FOLIAGE_GREEN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_MEDIUM_FOLIAGE_GREEN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_MEDIUM_SKIN_TONE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_MEDIUM_SKIN_TONE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ALL_MEDIUM_SKY_BLUE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ALL_MEDIUM_SKY_BLUE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLACK_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLACK_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BLUE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BLUE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_BROWN_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_BROWN_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_CYAN_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_CYAN_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FOLIAGE_GREEN_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_FOLIAGE_GREEN_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FORMAT_1 {
            get {
                return ResourceManager.GetString("IDS_CBW_FORMAT_1", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FORMAT_2 {
            get {
                return ResourceManager.GetString("IDS_CBW_FORMAT_2", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FORMAT_3 {
            get {
                return ResourceManager.GetString("IDS_CBW_FORMAT_3", resourceCulture);
            }
        }
        
        public static string IDS_CBW_FORMAT_4 {
            get {
                return ResourceManager.GetString("IDS_CBW_FORMAT_4", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GRAY_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
    }
}
