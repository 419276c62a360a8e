namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_XWC_UPLOAD_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_XWC_UPLOAD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_XWC_WELCOME {
            get {
                return ResourceManager.GetString("IDS_XWC_WELCOME", resourceCulture);
            }
        }
        
        public static string IDS_Y_M_D {
            get {
                return ResourceManager.GetString("IDS_Y_M_D", resourceCulture);
            }
        }
        
        public static string IDS_YELLOW {
            get {
                return ResourceManager.GetString("IDS_YELLOW", resourceCulture);
            }
        }
        
        public static string IDS_YELLOW_TO_BLUE {
            get {
                return ResourceManager.GetString("IDS_YELLOW_TO_BLUE", resourceCulture);
            }
        }
        
        public static string IDS_YES {
            get {
                return ResourceManager.GetString("IDS_YES", resourceCulture);
            }
        }
        
        public static string IDS_YOU_CAN_ALSO_DOWNLOAD_THE_XSS {
            get {
                return ResourceManager.GetString("IDS_YOU_CAN_ALSO_DOWNLOAD_THE_XSS", resourceCulture);
            }
        }
        
        public static string IDS_YOU_CAN_CHANGE_THESE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_YOU_CAN_CHANGE_THESE_SETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_YOU_CAN_OPTIONALLY_ADD_NOTES {
            get {
                return ResourceManager.GetString("IDS_YOU_CAN_OPTIONALLY_ADD_NOTES", resourceCulture);
            }
        }
        
        public static string IDS_YOU_CAN_STILL_PRINT {
            get {
                return ResourceManager.GetString("IDS_YOU_CAN_STILL_PRINT", resourceCulture);
            }
        }
        
        public static string IDS_YOU_HAVE_SAVED_COLON {
            get {
                return ResourceManager.GetString("IDS_YOU_HAVE_SAVED_COLON", resourceCulture);
            }
        }
        
        public static string IDS_YOURE_ON_METERED_PLAN {
            get {
                return ResourceManager.GetString("IDS_YOURE_ON_METERED_PLAN", resourceCulture);
            }
        }
        
        public static string IDS_YOURE_ON_PAGE_PACK_PLAN {
            get {
                return ResourceManager.GetString("IDS_YOURE_ON_PAGE_PACK_PLAN", resourceCulture);
            }
        }
        
        public static string IDS_YYYYMMDD {
            get {
                return ResourceManager.GetString("IDS_YYYYMMDD", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_BOTTOM_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_BOTTOM_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_LANDSCAPE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_LANDSCAPE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_LEFT_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_LEFT_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_PORTRAIT {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_PORTRAIT", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_RIGHT_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_RIGHT_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALF_TOP_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALF_TOP_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_HALFSHEET_ORIENTATION {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_HALFSHEET_ORIENTATION", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_INSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_INSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_ORIENTATION {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_ORIENTATION", resourceCulture);
            }
        }
        
        public static string IDS_Z_FOLD_OUTSIDE_NEWLINE {
            get {
                return ResourceManager.GetString("IDS_Z_FOLD_OUTSIDE_NEWLINE", resourceCulture);
            }
        }
        
        public static string IDS_Z_TRI_FOLD {
            get {
                return ResourceManager.GetString("IDS_Z_TRI_FOLD", resourceCulture);
            }
        }
        
        public static string IDS_ZERO_PERCENT_EMPTY {
            get {
                return ResourceManager.GetString("IDS_ZERO_PERCENT_EMPTY", resourceCulture);
            }
        }
        
        public static string IDS_ZIP_CODE {
            get {
                return ResourceManager.GetString("IDS_ZIP_CODE", resourceCulture);
            }
        }
        
        public static string IDS_ZOOM {
            get {
                return ResourceManager.GetString("IDS_ZOOM", resourceCulture);
            }
        }
        
        public static string IDS_ZOOM_IN {
            get {
                return ResourceManager.GetString("IDS_ZOOM_IN", resourceCulture);
            }
        }
        
        public static string IDS_ZOOM_OUT {
            get {
                return ResourceManager.GetString("IDS_ZOOM_OUT", resourceCulture);
            }
        }
        
        public static string IDS_ZOOM_TO_FIT {
            get {
                return ResourceManager.GetString("IDS_ZOOM_TO_FIT", resourceCulture);
            }
        }
        
        public static string IDS_ZOOM_TO_WINDOW {
            get {
                return ResourceManager.GetString("IDS_ZOOM_TO_WINDOW", resourceCulture);
            }
        }
        
        public static string ISD_INSERTERA_TRAY2 {
            get {
                return ResourceManager.GetString("ISD_INSERTERA_TRAY2", resourceCulture);
            }
        }
    }
}
