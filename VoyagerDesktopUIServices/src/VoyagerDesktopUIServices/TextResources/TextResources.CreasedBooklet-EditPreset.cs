namespace VoyagerDesktopUIServices.TextResources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class TextResources {

        /// <summary>
        ///  Looks up a localized string similar to Creased booklet.
        /// </summary>
        public static string IDS_CREASED_BOOKLET {
            get {
                return ResourceManager.GetString("IDS_CREASED_BOOKLET", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Credit card.
        /// </summary>
        public static string IDS_CREDIT_CARD {
            get {
                return ResourceManager.GetString("IDS_CREDIT_CARD", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Creep.
        /// </summary>
        public static string IDS_CREEP {
            get {
                return ResourceManager.GetString("IDS_CREEP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop.
        /// </summary>
        public static string IDS_CROP {
            get {
                return ResourceManager.GetString("IDS_CROP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop/Rotate/Straighten.
        /// </summary>
        public static string IDS_CROP_ROTATE_STRAIGHTEN {
            get {
                return ResourceManager.GetString("IDS_CROP_ROTATE_STRAIGHTEN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop/Rotate/Straighten....
        /// </summary>
        public static string IDS_CROP_ROTATE_STRAIGHTEN_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_CROP_ROTATE_STRAIGHTEN_ELLIPSES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop to multiple images.
        /// </summary>
        public static string IDS_CROP_TO_MULTIPLE {
            get {
                return ResourceManager.GetString("IDS_CROP_TO_MULTIPLE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop to multiple images....
        /// </summary>
        public static string IDS_CROP_TO_MULTIPLE_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_CROP_TO_MULTIPLE_ELLIPSES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Crop to multiple images.
        /// </summary>
        public static string IDS_CROP_TO_MULTIPLE_IMAGES {
            get {
                return ResourceManager.GetString("IDS_CROP_TO_MULTIPLE_IMAGES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Custom.
        /// </summary>
        public static string IDS_CUSTOM {
            get {
                return ResourceManager.GetString("IDS_CUSTOM", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Automatic.
        /// </summary>
        public static string IDS_CUSTOM_AUTOMATIC_COLOR {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_AUTOMATIC_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to CMYK.
        /// </summary>
        public static string IDS_CUSTOM_CMYK {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_CMYK", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to CMYK Color.
        /// </summary>
        public static string IDS_CUSTOM_CMYK_COLOR {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_CMYK_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Color.
        /// </summary>
        public static string IDS_CUSTOM_COLOR {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Custom DFA Finisher Profile.
        /// </summary>
        public static string IDS_CUSTOM_DFA_FINISHER_PROFILE {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_DFA_FINISHER_PROFILE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Gray.
        /// </summary>
        public static string IDS_CUSTOM_GRAY {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_GRAY", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Gray Color.
        /// </summary>
        public static string IDS_CUSTOM_GRAY_COLOR {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_GRAY_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Custom Paper Sizes.
        /// </summary>
        public static string IDS_CUSTOM_PAPER_SIZES {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_PAPER_SIZES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to RGB.
        /// </summary>
        public static string IDS_CUSTOM_RGB {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_RGB", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to RGB Color.
        /// </summary>
        public static string IDS_CUSTOM_RGB_COLOR {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_RGB_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {0:0.0}mm x {1:0.0}mm.
        /// </summary>
        public static string IDS_CUSTOM_SIZE_DISPLAY_FORMAT_MM {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_SIZE_DISPLAY_FORMAT_MM", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to W:{0:0.00}&quot; x H:{1:0.00}&quot;.
        /// </summary>
        public static string IDS_CUSTOM_SIZE_FORMAT {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_SIZE_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {0:0.0}&quot; x {1:0.0}&quot;.
        /// </summary>
        public static string IDS_CUSTOM_SIZE_FORMAT_INCHES {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_SIZE_FORMAT_INCHES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to W:{0:0.00}mm x H:{1:0.00}mm.
        /// </summary>
        public static string IDS_CUSTOM_SIZE_FORMAT_MM {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_SIZE_FORMAT_MM", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Custom Trim Size.
        /// </summary>
        public static string IDS_CUSTOM_TRIM_SIZE {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_TRIM_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Custom Weight.
        /// </summary>
        public static string IDS_CUSTOM_WEIGHT {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_WEIGHT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Cyan.
        /// </summary>
        public static string IDS_CYAN {
            get {
                return ResourceManager.GetString("IDS_CYAN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Cyan to Red.
        /// </summary>
        public static string IDS_CYAN_TO_RED {
            get {
                return ResourceManager.GetString("IDS_CYAN_TO_RED", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {Day}/{Month}/{Year}.
        /// </summary>
        public static string IDS_D_M_Y {
            get {
                return ResourceManager.GetString("IDS_D_M_Y", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Date.
        /// </summary>
        public static string IDS_DATE {
            get {
                return ResourceManager.GetString("IDS_DATE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Date + Time.
        /// </summary>
        public static string IDS_DATE_TIME {
            get {
                return ResourceManager.GetString("IDS_DATE_TIME", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Day/Time.
        /// </summary>
        public static string IDS_DAY_TIME_LABEL {
            get {
                return ResourceManager.GetString("IDS_DAY_TIME_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Decimal Point.
        /// </summary>
        public static string IDS_DECIMAL_POINT {
            get {
                return ResourceManager.GetString("IDS_DECIMAL_POINT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Decrement.
        /// </summary>
        public static string IDS_DECREMENT {
            get {
                return ResourceManager.GetString("IDS_DECREMENT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to %USERNAME% (Logged-In user account).
        /// </summary>
        public static string IDS_DEFAULT_ACCOUNT_ID {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_ACCOUNT_ID", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default accounting codes:.
        /// </summary>
        public static string IDS_DEFAULT_ACCOUNTING_CODES_COLON {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_ACCOUNTING_CODES_COLON", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to %USERNAME% (Logged-In user account).
        /// </summary>
        public static string IDS_DEFAULT_BILLING_ID {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_BILLING_ID", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to 0000.
        /// </summary>
        public static string IDS_DEFAULT_BILLING_ID_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_BILLING_ID_PASSCODE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default codes (optional):.
        /// </summary>
        public static string IDS_DEFAULT_CODES_OPTIONAL {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_CODES_OPTIONAL", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default account.
        /// </summary>
        public static string IDS_DEFAULT_GROUP_ACCT {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_GROUP_ACCT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to %USER% (Logged-in user).
        /// </summary>
        public static string IDS_DEFAULT_NAME {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Password Protected.
        /// </summary>
        public static string IDS_DEFAULT_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_PASSCODE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default.
        /// </summary>
        public static string IDS_DEFAULT_PHONEBOOK {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_PHONEBOOK", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default Scan Setting.
        /// </summary>
        public static string IDS_DEFAULT_SCAN_SETTING_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_SCAN_SETTING_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Default Settings.
        /// </summary>
        public static string IDS_DEFAULT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_SETTINGS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Restore Default Settings will set the settings back to Default.
        /// </summary>
        public static string IDS_DEFAULT_SETTINGS_TEACHING_TIP {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_SETTINGS_TEACHING_TIP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to %USERNAME% (Logged-In user account).
        /// </summary>
        public static string IDS_DEFAULT_USER_ID {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_USER_ID", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to 0000.
        /// </summary>
        public static string IDS_DEFAULT_USER_ID_PASSCODE {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_USER_ID_PASSCODE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Defaults saved successfully.
        /// </summary>
        public static string IDS_DEFAULTS_SAVED {
            get {
                return ResourceManager.GetString("IDS_DEFAULTS_SAVED", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {0}°.
        /// </summary>
        public static string IDS_DEGREES {
            get {
                return ResourceManager.GetString("IDS_DEGREES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delay Print.
        /// </summary>
        public static string IDS_DELAY_PRINT {
            get {
                return ResourceManager.GetString("IDS_DELAY_PRINT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete.
        /// </summary>
        public static string IDS_DELETE {
            get {
                return ResourceManager.GetString("IDS_DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete All.
        /// </summary>
        public static string IDS_DELETE_ALL {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete all annotations?.
        /// </summary>
        public static string IDS_DELETE_ALL_ANNOTATIONS {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_ANNOTATIONS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to The Annotation Display page will revert to default settings..
        /// </summary>
        public static string IDS_DELETE_ALL_ANNOTATIONS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_ANNOTATIONS_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete All Sentences?.
        /// </summary>
        public static string IDS_DELETE_ALL_SENTENCES {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_SENTENCES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Deleting cannot be undone. Are you sure you want to delete all sentences?.
        /// </summary>
        public static string IDS_DELETE_ALL_SENTENCES_MSG {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_SENTENCES_MSG", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete All...
        /// </summary>
        public static string IDS_DELETE_ALL_SP {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_SP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to All Smart Presets will be permanently deleted..
        /// </summary>
        public static string IDS_DELETE_ALL_SP_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_DELETE_ALL_SP_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to permanently delete {0} ?.
        /// </summary>
        public static string IDS_DELETE_ANNOTATION_ELEMENT_WARNING {
            get {
                return ResourceManager.GetString("IDS_DELETE_ANNOTATION_ELEMENT_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to permanently delete {0} ? This cannot be undone..
        /// </summary>
        public static string IDS_DELETE_ANNOTATION_WARNING {
            get {
                return ResourceManager.GetString("IDS_DELETE_ANNOTATION_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Crop Marker.
        /// </summary>
        public static string IDS_DELETE_CROP_MARKER {
            get {
                return ResourceManager.GetString("IDS_DELETE_CROP_MARKER", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Are you sure you want to delete this Custom Paper Size?.
        /// </summary>
        public static string IDS_DELETE_CUSTOM_PAPER_SIZE_Q {
            get {
                return ResourceManager.GetString("IDS_DELETE_CUSTOM_PAPER_SIZE_Q", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Are you sure you want to delete this Custom Size?.
        /// </summary>
        public static string IDS_DELETE_CUSTOM_SIZE_PROMPT {
            get {
                return ResourceManager.GetString("IDS_DELETE_CUSTOM_SIZE_PROMPT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Group.
        /// </summary>
        public static string IDS_DELETE_GROUP {
            get {
                return ResourceManager.GetString("IDS_DELETE_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete image?.
        /// </summary>
        public static string IDS_DELETE_IMAGE_QUESTION {
            get {
                return ResourceManager.GetString("IDS_DELETE_IMAGE_QUESTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Images.
        /// </summary>
        public static string IDS_DELETE_IMAGES {
            get {
                return ResourceManager.GetString("IDS_DELETE_IMAGES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete the images?.
        /// </summary>
        public static string IDS_DELETE_IMAGES_PROMPT {
            get {
                return ResourceManager.GetString("IDS_DELETE_IMAGES_PROMPT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Job.
        /// </summary>
        public static string IDS_DELETE_JOB {
            get {
                return ResourceManager.GetString("IDS_DELETE_JOB", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Are you sure you want to delete the job?.
        /// </summary>
        public static string IDS_DELETE_JOB_CONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_DELETE_JOB_CONFIRMATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you really want to delete this OneTouch Applet?.
        /// </summary>
        public static string IDS_DELETE_ONE_TOUCH_APPLET_QUESTION {
            get {
                return ResourceManager.GetString("IDS_DELETE_ONE_TOUCH_APPLET_QUESTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you really want to delete this settings from OneTouch?.
        /// </summary>
        public static string IDS_DELETE_ONE_TOUCH_QUESTION {
            get {
                return ResourceManager.GetString("IDS_DELETE_ONE_TOUCH_QUESTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Preset.
        /// </summary>
        public static string IDS_DELETE_PRESET {
            get {
                return ResourceManager.GetString("IDS_DELETE_PRESET", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {0} will be permanently deleted.
        /// </summary>
        public static string IDS_DELETE_PRESET_CONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_DELETE_PRESET_CONFIRMATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Recipient.
        /// </summary>
        public static string IDS_DELETE_RECIPIENT {
            get {
                return ResourceManager.GetString("IDS_DELETE_RECIPIENT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to You are about to delete this signature. Your changes will change the settings of any Scan, Copy, Email, and MFP Email services that use this signature. If you continue, click delete..
        /// </summary>
        public static string IDS_DELETE_SIGNATURE_DIALOG_CONTENT {
            get {
                return ResourceManager.GetString("IDS_DELETE_SIGNATURE_DIALOG_CONTENT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to delete the selected signature.
        /// </summary>
        public static string IDS_DELETE_SIGNATURE_QUESTION {
            get {
                return ResourceManager.GetString("IDS_DELETE_SIGNATURE_QUESTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Supplier?.
        /// </summary>
        public static string IDS_DELETE_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_DELETE_SUPPLIER", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete Supplier?.
        /// </summary>
        public static string IDS_DELETE_SUPPLIER_Q {
            get {
                return ResourceManager.GetString("IDS_DELETE_SUPPLIER_Q", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to delete the saved supplier?.
        /// </summary>
        public static string IDS_DELETE_SUPPLIER_TEXT {
            get {
                return ResourceManager.GetString("IDS_DELETE_SUPPLIER_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete this date?.
        /// </summary>
        public static string IDS_DELETE_THIS_DATE {
            get {
                return ResourceManager.GetString("IDS_DELETE_THIS_DATE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delete this signature?.
        /// </summary>
        public static string IDS_DELETE_THIS_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_DELETE_THIS_SIGNATURE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Description.
        /// </summary>
        public static string IDS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Description:.
        /// </summary>
        public static string IDS_DESCRIPTION_COLON {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION_COLON", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to A brief description of the preset.
        /// </summary>
        public static string IDS_DESCRIPTION_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION_TOOLTIP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Deselect All.
        /// </summary>
        public static string IDS_DESELECT_ALL {
            get {
                return ResourceManager.GetString("IDS_DESELECT_ALL", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Destination.
        /// </summary>
        public static string IDS_DESTINATION {
            get {
                return ResourceManager.GetString("IDS_DESTINATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Destination Profile.
        /// </summary>
        public static string IDS_DESTINATION_PROFILE {
            get {
                return ResourceManager.GetString("IDS_DESTINATION_PROFILE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Other relevant settings can be accessed on the &apos;Preview&apos; screen..
        /// </summary>
        public static string IDS_DESTINATION_SETTINGS_ON_PREVIEW_SCREEN_NOTE {
            get {
                return ResourceManager.GetString("IDS_DESTINATION_SETTINGS_ON_PREVIEW_SCREEN_NOTE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Details.
        /// </summary>
        public static string IDS_DETAILS {
            get {
                return ResourceManager.GetString("IDS_DETAILS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Detection.
        /// </summary>
        public static string IDS_DETECTION {
            get {
                return ResourceManager.GetString("IDS_DETECTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Detection Sensitivity.
        /// </summary>
        public static string IDS_DETECTION_SENSITIVITY {
            get {
                return ResourceManager.GetString("IDS_DETECTION_SENSITIVITY", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device.
        /// </summary>
        public static string IDS_DEVICE {
            get {
                return ResourceManager.GetString("IDS_DEVICE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Configuration.
        /// </summary>
        public static string IDS_DEVICE_CONFIGURATION {
            get {
                return ResourceManager.GetString("IDS_DEVICE_CONFIGURATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Connection.
        /// </summary>
        public static string IDS_DEVICE_CONNECTION {
            get {
                return ResourceManager.GetString("IDS_DEVICE_CONNECTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Information.
        /// </summary>
        public static string IDS_DEVICE_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_DEVICE_INFORMATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Model.
        /// </summary>
        public static string IDS_DEVICE_MODEL {
            get {
                return ResourceManager.GetString("IDS_DEVICE_MODEL", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device name or address.
        /// </summary>
        public static string IDS_DEVICE_NAME_OR_ADDR {
            get {
                return ResourceManager.GetString("IDS_DEVICE_NAME_OR_ADDR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device name or IP Address.
        /// </summary>
        public static string IDS_DEVICE_NAME_OR_IP_ADDR {
            get {
                return ResourceManager.GetString("IDS_DEVICE_NAME_OR_IP_ADDR", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device name or IP Address:.
        /// </summary>
        public static string IDS_DEVICE_NAME_OR_IP_ADDR_COLEN {
            get {
                return ResourceManager.GetString("IDS_DEVICE_NAME_OR_IP_ADDR_COLEN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Power On/Off.
        /// </summary>
        public static string IDS_DEVICE_POWER_ONOFF {
            get {
                return ResourceManager.GetString("IDS_DEVICE_POWER_ONOFF", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Settings.
        /// </summary>
        public static string IDS_DEVICE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_DEVICE_SETTINGS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Status.
        /// </summary>
        public static string IDS_DEVICE_STATUS {
            get {
                return ResourceManager.GetString("IDS_DEVICE_STATUS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Status.
        /// </summary>
        public static string IDS_DEVICE_STATUS_APP_NAME {
            get {
                return ResourceManager.GetString("IDS_DEVICE_STATUS_APP_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to {0} v{1} - {2}.
        /// </summary>
        public static string IDS_DEVICE_STATUS_FORMAT {
            get {
                return ResourceManager.GetString("IDS_DEVICE_STATUS_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device web page....
        /// </summary>
        public static string IDS_DEVICE_WEB_PAGE_ELLIPSES {
            get {
                return ResourceManager.GetString("IDS_DEVICE_WEB_PAGE_ELLIPSES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to DFA Finisher Profile.
        /// </summary>
        public static string IDS_DFA_FINISHER_PROFILE {
            get {
                return ResourceManager.GetString("IDS_DFA_FINISHER_PROFILE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to DFA Finisher Profiles.
        /// </summary>
        public static string IDS_DFA_FINISHER_PROFILES {
            get {
                return ResourceManager.GetString("IDS_DFA_FINISHER_PROFILES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to DFA Module.
        /// </summary>
        public static string IDS_DFA_MODULE {
            get {
                return ResourceManager.GetString("IDS_DFA_MODULE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Dialing Prefix.
        /// </summary>
        public static string IDS_DIALING_PREFIX {
            get {
                return ResourceManager.GetString("IDS_DIALING_PREFIX", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Did you know.
        /// </summary>
        public static string IDS_DID_YOU_KNOW {
            get {
                return ResourceManager.GetString("IDS_DID_YOU_KNOW", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Direct Connection.
        /// </summary>
        public static string IDS_DIRECT_CONNECTION {
            get {
                return ResourceManager.GetString("IDS_DIRECT_CONNECTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Disable embedding xps/pwg job ticket for Print To File.
        /// </summary>
        public static string IDS_DISABLE_XPIF_TICKET_WHEN_PRINT_TO_FILE {
            get {
                return ResourceManager.GetString("IDS_DISABLE_XPIF_TICKET_WHEN_PRINT_TO_FILE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Disabled.
        /// </summary>
        public static string IDS_DISABLED {
            get {
                return ResourceManager.GetString("IDS_DISABLED", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to ON.
        /// </summary>
        public static string IDS_DISPLAY_STRING_ON {
            get {
                return ResourceManager.GetString("IDS_DISPLAY_STRING_ON", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Distribute....
        /// </summary>
        public static string IDS_DISTRIBUTE {
            get {
                return ResourceManager.GetString("IDS_DISTRIBUTE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Distribute Scanned Images.
        /// </summary>
        public static string IDS_DISTRIBUTE_SCANNED_IMAGES {
            get {
                return ResourceManager.GetString("IDS_DISTRIBUTE_SCANNED_IMAGES", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Distribution.
        /// </summary>
        public static string IDS_DISTRIBUTION {
            get {
                return ResourceManager.GetString("IDS_DISTRIBUTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do More.
        /// </summary>
        public static string IDS_DO_MORE {
            get {
                return ResourceManager.GetString("IDS_DO_MORE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not notify when print complete.
        /// </summary>
        public static string IDS_DO_NOT_NOTIFY {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_NOTIFY", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not print a confirmation sheet.
        /// </summary>
        public static string IDS_DO_NOT_PRINT_A_CONFIRMATION_SHEET {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_PRINT_A_CONFIRMATION_SHEET", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not print a job ID page.
        /// </summary>
        public static string IDS_DO_NOT_PRINT_JOB_ID {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_PRINT_JOB_ID", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not scale.
        /// </summary>
        public static string IDS_DO_NOT_SCALE {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_SCALE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not show single address book contacts as a list of recipients.
        /// </summary>
        public static string IDS_DO_NOT_SHOW_RECIPIENTS {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_SHOW_RECIPIENTS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do not show this again.
        /// </summary>
        public static string IDS_DO_NOT_SHOW_THIS_AGAIN {
            get {
                return ResourceManager.GetString("IDS_DO_NOT_SHOW_THIS_AGAIN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Document Encryption.
        /// </summary>
        public static string IDS_DOC_ENCRYPTION {
            get {
                return ResourceManager.GetString("IDS_DOC_ENCRYPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Document Orientation.
        /// </summary>
        public static string IDS_DOC_ORIENTATION {
            get {
                return ResourceManager.GetString("IDS_DOC_ORIENTATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to document.
        /// </summary>
        public static string IDS_DOCUMENT {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Document header.
        /// </summary>
        public static string IDS_DOCUMENT_HEADER {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT_HEADER", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Document Size.
        /// </summary>
        public static string IDS_DOCUMENT_SIZE {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Select the size of paper that was scanned..
        /// </summary>
        public static string IDS_DOCUMENT_SIZE_TEACHING_TIP {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT_SIZE_TEACHING_TIP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Documentation.
        /// </summary>
        public static string IDS_DOCUMENTATION {
            get {
                return ResourceManager.GetString("IDS_DOCUMENTATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Done.
        /// </summary>
        public static string IDS_DONE {
            get {
                return ResourceManager.GetString("IDS_DONE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Done -[ 0 ] Pages Scanned.
        /// </summary>
        public static string IDS_DONE_SCANNING {
            get {
                return ResourceManager.GetString("IDS_DONE_SCANNING", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Don&apos;t add sample OneTouch applets.
        /// </summary>
        public static string IDS_DONT_ADD_SAMPLE_ONE_TOUCH_APPLETS {
            get {
                return ResourceManager.GetString("IDS_DONT_ADD_SAMPLE_ONE_TOUCH_APPLETS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Don&apos;t show this again.
        /// </summary>
        public static string IDS_DONT_SHOW_THIS_AGAIN {
            get {
                return ResourceManager.GetString("IDS_DONT_SHOW_THIS_AGAIN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Don&apos;t show this printer again.
        /// </summary>
        public static string IDS_DONT_SHOW_THIS_PRINTER_AGAIN {
            get {
                return ResourceManager.GetString("IDS_DONT_SHOW_THIS_PRINTER_AGAIN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to .jpg.
        /// </summary>
        public static string IDS_DOT_JPG {
            get {
                return ResourceManager.GetString("IDS_DOT_JPG", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to .pdf.
        /// </summary>
        public static string IDS_DOT_PDF {
            get {
                return ResourceManager.GetString("IDS_DOT_PDF", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Download the XSS Installer.
        /// </summary>
        public static string IDS_DOWNLOAD_THE_XSS_INSTALLER {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD_THE_XSS_INSTALLER", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Draft.
        /// </summary>
        public static string IDS_DRAFT {
            get {
                return ResourceManager.GetString("IDS_DRAFT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Draft is supported only when printer is in Autoselect paper source mode or Stapling is supported and set. In this case and other scenarios, the condition for Draft will be ignored and will print in regular mode..
        /// </summary>
        public static string IDS_DRAFT_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DRAFT_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Draft Mode.
        /// </summary>
        public static string IDS_DRAFT_MODE {
            get {
                return ResourceManager.GetString("IDS_DRAFT_MODE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Draft mode is intended to print a few piece of selected pages. Select pages that do not contain images or use this selection wisely otherwise it may cause the printer to get stuck. Note: This feature does not work if job is duplex.
        /// </summary>
        public static string IDS_DRAFT_MODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DRAFT_MODE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Select pages you want to print in Draft Mode.
        /// </summary>
        public static string IDS_DRAFT_MODE_PAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DRAFT_MODE_PAGE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to DRAFT.
        /// </summary>
        public static string IDS_DRAFT_WATERMARK {
            get {
                return ResourceManager.GetString("IDS_DRAFT_WATERMARK", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Drag the preset to the right position.
        /// </summary>
        public static string IDS_DRAG_DROP_CHANGE_ORDER {
            get {
                return ResourceManager.GetString("IDS_DRAG_DROP_CHANGE_ORDER", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Driver Defaults.
        /// </summary>
        public static string IDS_DRIVER_DEFAULTS {
            get {
                return ResourceManager.GetString("IDS_DRIVER_DEFAULTS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Driver Version: {0}.
        /// </summary>
        public static string IDS_DRIVER_VERSION_FORMAT {
            get {
                return ResourceManager.GetString("IDS_DRIVER_VERSION_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Drivers and Downloads.
        /// </summary>
        public static string IDS_DRIVERS_AND_DOWNLOADS {
            get {
                return ResourceManager.GetString("IDS_DRIVERS_AND_DOWNLOADS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Dual-Center Tray.
        /// </summary>
        public static string IDS_DUAL_CENTER_TRAY {
            get {
                return ResourceManager.GetString("IDS_DUAL_CENTER_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Dual print engine.
        /// </summary>
        public static string IDS_DUAL_PRINT_ENGINE {
            get {
                return ResourceManager.GetString("IDS_DUAL_PRINT_ENGINE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Automatically print on both sides.
        /// </summary>
        public static string IDS_DUPLEX_PRINT_DESCRIPTIVE {
            get {
                return ResourceManager.GetString("IDS_DUPLEX_PRINT_DESCRIPTIVE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Duplicate OneTouch.
        /// </summary>
        public static string IDS_DUPLICATE_1_TOUCH {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_1_TOUCH", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to create a duplicate copy of your selected preset..
        /// </summary>
        public static string IDS_DUPLICATE_1_TOUCH_PROMPT {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_1_TOUCH_PROMPT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Duplicate Group.
        /// </summary>
        public static string IDS_DUPLICATE_GROUP {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Duplicate Preset.
        /// </summary>
        public static string IDS_DUPLICATE_PRESET {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_PRESET", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Do you want to create a duplicate copy of your selected preset..
        /// </summary>
        public static string IDS_DUPLICATE_PRESET_PROMPT {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_PRESET_PROMPT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Duplicate Recipient.
        /// </summary>
        public static string IDS_DUPLICATE_RECIPIENT {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_RECIPIENT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Earth Smart.
        /// </summary>
        public static string IDS_EARTH_SMART {
            get {
                return ResourceManager.GetString("IDS_EARTH_SMART", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Earth Smart 2-Up.
        /// </summary>
        public static string IDS_EARTH_SMART_2UP {
            get {
                return ResourceManager.GetString("IDS_EARTH_SMART_2UP", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Prints two pages per side with an optional printed banner page..
        /// </summary>
        public static string IDS_EARTH_SMART_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_EARTH_SMART_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Earth Smart Printing.
        /// </summary>
        public static string IDS_EARTH_SMART_PRINTING {
            get {
                return ResourceManager.GetString("IDS_EARTH_SMART_PRINTING", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Earth Smart 2-Up Optimized for Large files.
        /// </summary>
        public static string IDS_EARTHSMART_2_UP_DESC {
            get {
                return ResourceManager.GetString("IDS_EARTHSMART_2_UP_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Note: Banner Page does not comply with 2-Up printing options. As a result of this, additional pages may be printed..
        /// </summary>
        public static string IDS_EARTHSMART_BANNER_PAGE_WARNING {
            get {
                return ResourceManager.GetString("IDS_EARTHSMART_BANNER_PAGE_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Prints two pages per side with an optional printed banner page.
        /// </summary>
        public static string IDS_EARTHSMART_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_EARTHSMART_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Earth Smart 2-Up No Banner.
        /// </summary>
        public static string IDS_EARTHSMART_NO_BANNER_DESC {
            get {
                return ResourceManager.GetString("IDS_EARTHSMART_NO_BANNER_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit.
        /// </summary>
        public static string IDS_EDIT {
            get {
                return ResourceManager.GetString("IDS_EDIT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit Custom Paper Size.
        /// </summary>
        public static string IDS_EDIT_CUSTOM_PAPER_SIZE {
            get {
                return ResourceManager.GetString("IDS_EDIT_CUSTOM_PAPER_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit Device Configuration.
        /// </summary>
        public static string IDS_EDIT_DEVICE_CONFIGURATION {
            get {
                return ResourceManager.GetString("IDS_EDIT_DEVICE_CONFIGURATION", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit Device Name.
        /// </summary>
        public static string IDS_EDIT_DEVICE_NAME {
            get {
                return ResourceManager.GetString("IDS_EDIT_DEVICE_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device Name is a friendly way to identify a device in apps..
        /// </summary>
        public static string IDS_EDIT_DEVICE_NAME_DESC {
            get {
                return ResourceManager.GetString("IDS_EDIT_DEVICE_NAME_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit Home Screen.
        /// </summary>
        public static string IDS_EDIT_HOME_SCREEN {
            get {
                return ResourceManager.GetString("IDS_EDIT_HOME_SCREEN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit OneTouch.
        /// </summary>
        public static string IDS_EDIT_ONE_TOUCH {
            get {
                return ResourceManager.GetString("IDS_EDIT_ONE_TOUCH", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Edit Preset.
        /// </summary>
        public static string IDS_EDIT_PRESET {
            get {
                return ResourceManager.GetString("IDS_EDIT_PRESET", resourceCulture);
            }
        }
    }
}
