namespace VoyagerDesktopUIServices.TextResources {
    using System;
    
    
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    public partial class TextResources {

        /// <summary>
        ///   Looks up a localized string similar to Skip and continue scan.
        /// </summary>
        public static string IDS_SKIP_AND_CONTINUE_SCAN {
            get {
                return ResourceManager.GetString("IDS_SKIP_AND_CONTINUE_SCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip Blank Pages.
        /// </summary>
        public static string IDS_SKIP_BLANK_PAGES {
            get {
                return ResourceManager.GetString("IDS_SKIP_BLANK_PAGES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip this.
        /// </summary>
        public static string IDS_SKIP_THIS {
            get {
                return ResourceManager.GetString("IDS_SKIP_THIS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip this and continue print.
        /// </summary>
        public static string IDS_SKIP_THIS_AND_CONTINUE_PRINT {
            get {
                return ResourceManager.GetString("IDS_SKIP_THIS_AND_CONTINUE_PRINT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip trial.
        /// </summary>
        public static string IDS_SKIP_TRIAL {
            get {
                return ResourceManager.GetString("IDS_SKIP_TRIAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip trial, I have an account.
        /// </summary>
        public static string IDS_SKIP_TRIAL_HAVE_ACCOUNT {
            get {
                return ResourceManager.GetString("IDS_SKIP_TRIAL_HAVE_ACCOUNT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Small Preview.
        /// </summary>
        public static string IDS_SMALL_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_SMALL_PREVIEW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart 2-Up.
        /// </summary>
        public static string IDS_SMART_2_UP {
            get {
                return ResourceManager.GetString("IDS_SMART_2_UP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 2-Up.
        /// </summary>
        public static string IDS_SMART_2UP {
            get {
                return ResourceManager.GetString("IDS_SMART_2UP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart 2-Up prints 2 pages per sheet on portrait media, and prints 1 page per sheet on landscape media.
        /// </summary>
        public static string IDS_SMART_2UP_ALERT {
            get {
                return ResourceManager.GetString("IDS_SMART_2UP_ALERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart Card reader required.
        /// </summary>
        public static string IDS_SMART_CARD_READER_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_SMART_CARD_READER_REQUIRED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A Smart Card reader is required for secure pull printing.
        /// </summary>
        public static string IDS_SMART_CARD_READER_REQUIRED_MSG {
            get {
                return ResourceManager.GetString("IDS_SMART_CARD_READER_REQUIRED_MSG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart Card service not started.
        /// </summary>
        public static string IDS_SMART_CARD_SERVICE_NOT_STARTED {
            get {
                return ResourceManager.GetString("IDS_SMART_CARD_SERVICE_NOT_STARTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Smart Card service is not running.&lt;br/&gt;&lt;a target=&quot;_tab&quot; href=&apos;https://support.microsoft.com/help/4026926/microsoft-start-the-smart-card-service&apos;&gt;Click here&lt;/a&gt; for details on starting it.
        /// </summary>
        public static string IDS_SMART_CARD_SERVICE_NOT_STARTED_MSG {
            get {
                return ResourceManager.GetString("IDS_SMART_CARD_SERVICE_NOT_STARTED_MSG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart Sample Set.
        /// </summary>
        public static string IDS_SMART_SAMPLE_SET {
            get {
                return ResourceManager.GetString("IDS_SMART_SAMPLE_SET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart Sample Set prints the requested number of copies of the first set. The rest of the sets print with one copy.
        /// </summary>
        public static string IDS_SMART_SMAPLE_SET_ALERT {
            get {
                return ResourceManager.GetString("IDS_SMART_SMAPLE_SET_ALERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snap.
        /// </summary>
        public static string IDS_SNAP {
            get {
                return ResourceManager.GetString("IDS_SNAP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snap image.
        /// </summary>
        public static string IDS_SNAP_PRESS {
            get {
                return ResourceManager.GetString("IDS_SNAP_PRESS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Community Name.
        /// </summary>
        public static string IDS_SNMP_COMMUNITY_NAME {
            get {
                return ResourceManager.GetString("IDS_SNMP_COMMUNITY_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Community Name (read only).
        /// </summary>
        public static string IDS_SNMP_COMMUNITY_NAME_READ {
            get {
                return ResourceManager.GetString("IDS_SNMP_COMMUNITY_NAME_READ", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Community Name (read/write).
        /// </summary>
        public static string IDS_SNMP_COMMUNITY_NAME_WRITE {
            get {
                return ResourceManager.GetString("IDS_SNMP_COMMUNITY_NAME_WRITE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read:.
        /// </summary>
        public static string IDS_SNMP_READ {
            get {
                return ResourceManager.GetString("IDS_SNMP_READ", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SNMP Read.
        /// </summary>
        public static string IDS_SNMP_READ_LABEL {
            get {
                return ResourceManager.GetString("IDS_SNMP_READ_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Write:.
        /// </summary>
        public static string IDS_SNMP_WRITE {
            get {
                return ResourceManager.GetString("IDS_SNMP_WRITE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SNMP Write.
        /// </summary>
        public static string IDS_SNMP_WRITE_LABEL {
            get {
                return ResourceManager.GetString("IDS_SNMP_WRITE_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apple RGB.
        /// </summary>
        public static string IDS_SOURCE_APPLE_RGB {
            get {
                return ResourceManager.GetString("IDS_SOURCE_APPLE_RGB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CMYK direct to device.
        /// </summary>
        public static string IDS_SOURCE_CMYK_DIRECT {
            get {
                return ResourceManager.GetString("IDS_SOURCE_CMYK_DIRECT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ColorMatch RGB.
        /// </summary>
        public static string IDS_SOURCE_COLOR_MATCH_RGB {
            get {
                return ResourceManager.GetString("IDS_SOURCE_COLOR_MATCH_RGB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EuroScale Coated v2.
        /// </summary>
        public static string IDS_SOURCE_EUROSCALE_COATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_SOURCE_EUROSCALE_COATED_CMYK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GRACoL 2006 Coated v2.
        /// </summary>
        public static string IDS_SOURCE_GRACOL_2006_COATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_SOURCE_GRACOL_2006_COATED_CMYK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ISO Coated v2 300% (ECI).
        /// </summary>
        public static string IDS_SOURCE_ISO_COATED_V2_ECI {
            get {
                return ResourceManager.GetString("IDS_SOURCE_ISO_COATED_V2_ECI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to U.S. Sheetfed Coated.
        /// </summary>
        public static string IDS_SOURCE_US_SHEET_FED_COATED_CMY {
            get {
                return ResourceManager.GetString("IDS_SOURCE_US_SHEET_FED_COATED_CMY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Special Page Limit.
        /// </summary>
        public static string IDS_SPECIAL_PAGE_LIMIT {
            get {
                return ResourceManager.GetString("IDS_SPECIAL_PAGE_LIMIT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Special Pages.
        /// </summary>
        public static string IDS_SPECIAL_PAGES {
            get {
                return ResourceManager.GetString("IDS_SPECIAL_PAGES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Special pages limit exceeded.
        /// </summary>
        public static string IDS_SPECIAL_PAGES_LIMIT_EXCEEDED {
            get {
                return ResourceManager.GetString("IDS_SPECIAL_PAGES_LIMIT_EXCEEDED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Special Pages Preview.
        /// </summary>
        public static string IDS_SPECIAL_PAGES_PREVIEW {
            get {
                return ResourceManager.GetString("IDS_SPECIAL_PAGES_PREVIEW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spot color.
        /// </summary>
        public static string IDS_SPOT_COLOR {
            get {
                return ResourceManager.GetString("IDS_SPOT_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Square.
        /// </summary>
        public static string IDS_SQUARE {
            get {
                return ResourceManager.GetString("IDS_SQUARE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1.
        /// </summary>
        public static string IDS_SQUARE_1 {
            get {
                return ResourceManager.GetString("IDS_SQUARE_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 2.
        /// </summary>
        public static string IDS_SQUARE_2 {
            get {
                return ResourceManager.GetString("IDS_SQUARE_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Square/Fold.
        /// </summary>
        public static string IDS_SQUARE_FOLD {
            get {
                return ResourceManager.GetString("IDS_SQUARE_FOLD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1. Saddle Stitch.
        /// </summary>
        public static string IDS_SQUARE_MINUS_1 {
            get {
                return ResourceManager.GetString("IDS_SQUARE_MINUS_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 2. Staple/Fold
        ///.
        /// </summary>
        public static string IDS_SQUARE_MINUS_2 {
            get {
                return ResourceManager.GetString("IDS_SQUARE_MINUS_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Square/Staple.
        /// </summary>
        public static string IDS_SQUARE_NORMAL {
            get {
                return ResourceManager.GetString("IDS_SQUARE_NORMAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to sRGB.
        /// </summary>
        public static string IDS_SRGB {
            get {
                return ResourceManager.GetString("IDS_SRGB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to sRGB Display.
        /// </summary>
        public static string IDS_SRGB_DISPLAY {
            get {
                return ResourceManager.GetString("IDS_SRGB_DISPLAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to sRGB Scientific.
        /// </summary>
        public static string IDS_SRGB_SCIENTIFIC {
            get {
                return ResourceManager.GetString("IDS_SRGB_SCIENTIFIC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stacker Tray.
        /// </summary>
        public static string IDS_STACKER_TRAY {
            get {
                return ResourceManager.GetString("IDS_STACKER_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stacker Tray (HCS).
        /// </summary>
        public static string IDS_STACKER_TRAY_HCS {
            get {
                return ResourceManager.GetString("IDS_STACKER_TRAY_HCS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stacker Tray S1 (HCS).
        /// </summary>
        public static string IDS_STACKER_TRAY_HCS1 {
            get {
                return ResourceManager.GetString("IDS_STACKER_TRAY_HCS1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stacker Tray S2 (HCS).
        /// </summary>
        public static string IDS_STACKER_TRAY_HCS2 {
            get {
                return ResourceManager.GetString("IDS_STACKER_TRAY_HCS2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string IDS_STANDARD {
            get {
                return ResourceManager.GetString("IDS_STANDARD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard Finisher (PSK).
        /// </summary>
        public static string IDS_STANDARD_FINISHER_PSK {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_PSK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSK.
        /// </summary>
        public static string IDS_STANDARD_FINISHER_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_PSK_PSK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSK/PSK.
        /// </summary>
        public static string IDS_STANDARD_FINISHER_PSK_PSK_PSK {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_PSK_PSK_PSK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard Finisher (XPS).
        /// </summary>
        public static string IDS_STANDARD_FINISHER_XPS {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_XPS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (XPS)
        ///.
        /// </summary>
        public static string IDS_STANDARD_FINISHER_XPS_XPS {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_XPS_XPS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (XPS)/(XPS).
        /// </summary>
        public static string IDS_STANDARD_FINISHER_XPS_XPS_XPS {
            get {
                return ResourceManager.GetString("IDS_STANDARD_FINISHER_XPS_XPS_XPS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard Quality.
        /// </summary>
        public static string IDS_STANDARD_QUALITY {
            get {
                return ResourceManager.GetString("IDS_STANDARD_QUALITY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard Quality - Standard quality and speed. Best for most print tasks or when conserving ink or toner by printing in pencil mode is not required.
        /// </summary>
        public static string IDS_STANDARD_QUALITY_DESC {
            get {
                return ResourceManager.GetString("IDS_STANDARD_QUALITY_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staple 4.
        /// </summary>
        public static string IDS_STAPLE_FOUR {
            get {
                return ResourceManager.GetString("IDS_STAPLE_FOUR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staple Multiple.
        /// </summary>
        public static string IDS_STAPLE_MULTI {
            get {
                return ResourceManager.GetString("IDS_STAPLE_MULTI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staple 1.
        /// </summary>
        public static string IDS_STAPLE_ONE {
            get {
                return ResourceManager.GetString("IDS_STAPLE_ONE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staple 2.
        /// </summary>
        public static string IDS_STAPLE_TWO {
            get {
                return ResourceManager.GetString("IDS_STAPLE_TWO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stapling.
        /// </summary>
        public static string IDS_STAPLING {
            get {
                return ResourceManager.GetString("IDS_STAPLING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Scanning.
        /// </summary>
        public static string IDS_START_SCANNING {
            get {
                return ResourceManager.GetString("IDS_START_SCANNING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Screen.
        /// </summary>
        public static string IDS_START_SCREEN {
            get {
                return ResourceManager.GetString("IDS_START_SCREEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        public static string IDS_STATE {
            get {
                return ResourceManager.GetString("IDS_STATE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string IDS_STATUS {
            get {
                return ResourceManager.GetString("IDS_STATUS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ready to print.
        /// </summary>
        public static string IDS_STATUS_READY {
            get {
                return ResourceManager.GetString("IDS_STATUS_READY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stock Library.
        /// </summary>
        public static string IDS_STOCK_LIBRARY {
            get {
                return ResourceManager.GetString("IDS_STOCK_LIBRARY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The annotation Name must be unique, otherwise the printer overwrites the old annotation.
        ///
        ///Do you want to continue for duplicate annotation name?.
        /// </summary>
        public static string IDS_STORE_ANNOTATION_DUPLICATE_NAME_WARNING {
            get {
                return ResourceManager.GetString("IDS_STORE_ANNOTATION_DUPLICATE_NAME_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to If the file has the same name as an existing file in the folder, the printer appends a number to the name of the new file.
        ///
        ///Do you want to continue adding a duplicate file name to a folder?.
        /// </summary>
        public static string IDS_STORE_FILE_IN_FOLDER {
            get {
                return ResourceManager.GetString("IDS_STORE_FILE_IN_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The printer must have both Staples and 3 hole punch.
        ///
        ///Do you want to continue?.
        /// </summary>
        public static string IDS_STOREAPP_DEVICE_CONFIG_WARNING {
            get {
                return ResourceManager.GetString("IDS_STOREAPP_DEVICE_CONFIG_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Straighten.
        /// </summary>
        public static string IDS_STRAIGHTEN {
            get {
                return ResourceManager.GetString("IDS_STRAIGHTEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Straightening is applied after Crop is done.
        /// </summary>
        public static string IDS_STRAIGHTENING_IS_APPLIED_AFTER_CROP {
            get {
                return ResourceManager.GetString("IDS_STRAIGHTENING_IS_APPLIED_AFTER_CROP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Submitting....
        /// </summary>
        public static string IDS_SUBMITTING {
            get {
                return ResourceManager.GetString("IDS_SUBMITTING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Submitting... be patient.
        /// </summary>
        public static string IDS_SUBMITTING_BE_PATIENT {
            get {
                return ResourceManager.GetString("IDS_SUBMITTING_BE_PATIENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subsequent Rotation.
        /// </summary>
        public static string IDS_SUBSEQUENT_ROTATION {
            get {
                return ResourceManager.GetString("IDS_SUBSEQUENT_ROTATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 180 Rotation.
        /// </summary>
        public static string IDS_SUBSEQUENT180 {
            get {
                return ResourceManager.GetString("IDS_SUBSEQUENT180", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every N Pages.
        /// </summary>
        public static string IDS_SUBSET_EVERY_N_PAGES {
            get {
                return ResourceManager.GetString("IDS_SUBSET_EVERY_N_PAGES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subset Pages can contain up to 256 pages.
        /// </summary>
        public static string IDS_SUBSET_PAGES_WARNING {
            get {
                return ResourceManager.GetString("IDS_SUBSET_PAGES_WARNING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subsets.
        /// </summary>
        public static string IDS_SUBSETS {
            get {
                return ResourceManager.GetString("IDS_SUBSETS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The order of feature selection will be suggested. You can override this choice.
        /// </summary>
        public static string IDS_SUGGEST_FEATURE_ORDER_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_SUGGEST_FEATURE_ORDER_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string IDS_SUMMARY {
            get {
                return ResourceManager.GetString("IDS_SUMMARY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string IDS_SUNDAY {
            get {
                return ResourceManager.GetString("IDS_SUNDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Superfine.
        /// </summary>
        public static string IDS_SUPERFINE {
            get {
                return ResourceManager.GetString("IDS_SUPERFINE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier.
        /// </summary>
        public static string IDS_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier {0}:
        ///{1}.
        /// </summary>
        public static string IDS_SUPPLIER_DETAILS_FORMAT {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_DETAILS_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier info does not match with the device.
        /// </summary>
        public static string IDS_SUPPLIER_INFO_DOES_NOT_MATCH {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_INFO_DOES_NOT_MATCH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier Management.
        /// </summary>
        public static string IDS_SUPPLIER_MANAGEMENT {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_MANAGEMENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier Name.
        /// </summary>
        public static string IDS_SUPPLIER_NAME {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier {0} Notes:
        ///{1}.
        /// </summary>
        public static string IDS_SUPPLIER_NOTES_FORMAT {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_NOTES_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier on App.
        /// </summary>
        public static string IDS_SUPPLIER_ON_APP {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_ON_APP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier on printer (Recommended).
        /// </summary>
        public static string IDS_SUPPLIER_ON_PRINTER_RECOMMENDED {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_ON_PRINTER_RECOMMENDED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplier Profile.
        /// </summary>
        public static string IDS_SUPPLIER_PROFILE {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER_PROFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplies Log.
        /// </summary>
        public static string IDS_SUPPLIES_LOG {
            get {
                return ResourceManager.GetString("IDS_SUPPLIES_LOG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplies Plan.
        /// </summary>
        public static string IDS_SUPPLIES_PLAN {
            get {
                return ResourceManager.GetString("IDS_SUPPLIES_PLAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Support Center.
        /// </summary>
        public static string IDS_SUPPORT_CENTER {
            get {
                return ResourceManager.GetString("IDS_SUPPORT_CENTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Suppress Clear.
        /// </summary>
        public static string IDS_SUPPRESS_CLEAR {
            get {
                return ResourceManager.GetString("IDS_SUPPRESS_CLEAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Suppress White.
        /// </summary>
        public static string IDS_SUPPRESS_WHITE {
            get {
                return ResourceManager.GetString("IDS_SUPPRESS_WHITE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sustainability:.
        /// </summary>
        public static string IDS_SUSTAINABILITY {
            get {
                return ResourceManager.GetString("IDS_SUSTAINABILITY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Printers that request Color supplies to print in monochrome settings may increase their environmental impact.
        /// </summary>
        public static string IDS_SUSTAINABILITY_INFO {
            get {
                return ResourceManager.GetString("IDS_SUSTAINABILITY_INFO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SWOP.
        /// </summary>
        public static string IDS_SWOP {
            get {
                return ResourceManager.GetString("IDS_SWOP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SWOP (Coated), 40L, 50B, 150TIL.
        /// </summary>
        public static string IDS_SWOP_COATED_CMYK {
            get {
                return ResourceManager.GetString("IDS_SWOP_COATED_CMYK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SWOP Simulation.
        /// </summary>
        public static string IDS_SWOP_PRESS {
            get {
                return ResourceManager.GetString("IDS_SWOP_PRESS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronize computer settings with the &lt;{0}&gt;.
        /// </summary>
        public static string IDS_SYNC_APP_AND_DRIVER {
            get {
                return ResourceManager.GetString("IDS_SYNC_APP_AND_DRIVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Specified.
        /// </summary>
        public static string IDS_SYSTEM_SPECIFIED {
            get {
                return ResourceManager.GetString("IDS_SYSTEM_SPECIFIED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bank.
        /// </summary>
        public static string IDS_TAB_BANK {
            get {
                return ResourceManager.GetString("IDS_TAB_BANK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Margin/Shift.
        /// </summary>
        public static string IDS_TAB_MARGIN_SHIFT_NO_COLON {
            get {
                return ResourceManager.GetString("IDS_TAB_MARGIN_SHIFT_NO_COLON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 11 x 17 Tabloid.
        /// </summary>
        public static string IDS_TABLOID_RATIO {
            get {
                return ResourceManager.GetString("IDS_TABLOID_RATIO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to If you ever need to contact the printer or server, this is the phone number:.
        /// </summary>
        public static string IDS_TELEPHONE_NUMBER {
            get {
                return ResourceManager.GetString("IDS_TELEPHONE_NUMBER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to When you use the Print app, you agree to share certain information, such as your IP address, hashed printer serial number, app version, operating system version, and the number of pages and applications used during sessions of different lengths. This information may be associated with your account ID, if you use one, and helps us understand and improve how the app performs. Read the full privacy policy for details..
        /// </summary>
        public static string IDS_TERMS_OF_USE {
            get {
                return ResourceManager.GetString("IDS_TERMS_OF_USE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string IDS_TEXT {
            get {
                return ResourceManager.GetString("IDS_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text Objects.
        /// </summary>
        public static string IDS_TEXT_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_TEXT_OBJECTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text/Graphics.
        /// </summary>
        public static string IDS_TEXT_SLASH_GRAPHICS {
            get {
                return ResourceManager.GetString("IDS_TEXT_SLASH_GRAPHICS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The scanning function is unavailable. Use your product&apos;s control panel.
        /// </summary>
        public static string IDS_THE_SCANNING_FUNCTION_UNAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_THE_SCANNING_FUNCTION_UNAVAILABLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thick Line.
        /// </summary>
        public static string IDS_THICK_LINE {
            get {
                return ResourceManager.GetString("IDS_THICK_LINE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thickest Line.
        /// </summary>
        public static string IDS_THICKEST_LINE {
            get {
                return ResourceManager.GetString("IDS_THICKEST_LINE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thin Line.
        /// </summary>
        public static string IDS_THIN_LINE {
            get {
                return ResourceManager.GetString("IDS_THIN_LINE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thinnest Line.
        /// </summary>
        public static string IDS_THINNEST_LINE {
            get {
                return ResourceManager.GetString("IDS_THINNEST_LINE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This feature is part of {0}.
        /// </summary>
        public static string IDS_THIS_FEATURE_IS_HIDDEN {
            get {
                return ResourceManager.GetString("IDS_THIS_FEATURE_IS_HIDDEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You&apos;ve connected to an unsupported printer. Disconnect the printer and connect to a different printer. You won&apos;t be able to print with this printer..
        /// </summary>
        public static string IDS_THIS_IS_UNSUPPORTED_PRINTER {
            get {
                return ResourceManager.GetString("IDS_THIS_IS_UNSUPPORTED_PRINTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Three Dimension List (19.3 x 13 inch), Square (13 x 13 inch), Cover (19.3 x27.3 inch), Cover with large flap L (19.3 x 29.5 inch), Cover with large flap XL (19.3 x 31.8 inch).
        /// </summary>
        public static string IDS_THREE_DIMENSION_LIST_INCHES {
            get {
                return ResourceManager.GetString("IDS_THREE_DIMENSION_LIST_INCHES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Three Dimension List (487 x 330 mm), Square (330 x 330 mm), Cover (487 x 694 mm), Cover with large flap L (487 x 748 mm), Cover with large flap XL (487 x 806 mm).
        /// </summary>
        public static string IDS_THREE_DIMENSION_LIST_MM {
            get {
                return ResourceManager.GetString("IDS_THREE_DIMENSION_LIST_MM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string IDS_THURSDAY {
            get {
                return ResourceManager.GetString("IDS_THURSDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string IDS_TIME {
            get {
                return ResourceManager.GetString("IDS_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Stamp.
        /// </summary>
        public static string IDS_TIME_STAMP {
            get {
                return ResourceManager.GetString("IDS_TIME_STAMP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time to Print.
        /// </summary>
        public static string IDS_TIME_TO_PRINT {
            get {
                return ResourceManager.GetString("IDS_TIME_TO_PRINT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string IDS_TITLE_OPEN {
            get {
                return ResourceManager.GetString("IDS_TITLE_OPEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to To: .
        /// </summary>
        public static string IDS_TO_COLON {
            get {
                return ResourceManager.GetString("IDS_TO_COLON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toner.
        /// </summary>
        public static string IDS_TONER {
            get {
                return ResourceManager.GetString("IDS_TONER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        public static string IDS_TOP {
            get {
                return ResourceManager.GetString("IDS_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top cover open.
        /// </summary>
        public static string IDS_TOP_COVER_OPEN {
            get {
                return ResourceManager.GetString("IDS_TOP_COVER_OPEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Right Justify.
        /// </summary>
        public static string IDS_TOP_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_TOP_JUSTIFY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Left.
        /// </summary>
        public static string IDS_TOP_LEFT {
            get {
                return ResourceManager.GetString("IDS_TOP_LEFT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Left Justify.
        /// </summary>
        public static string IDS_TOP_LEFT_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_TOP_LEFT_JUSTIFY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Right.
        /// </summary>
        public static string IDS_TOP_RIGHT {
            get {
                return ResourceManager.GetString("IDS_TOP_RIGHT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Right Justify.
        /// </summary>
        public static string IDS_TOP_RIGHT_JUSTIFY {
            get {
                return ResourceManager.GetString("IDS_TOP_RIGHT_JUSTIFY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upper Right Tray.
        /// </summary>
        public static string IDS_TOP_RIGHT_TRAY {
            get {
                return ResourceManager.GetString("IDS_TOP_RIGHT_TRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Rotation.
        /// </summary>
        public static string IDS_TOP_ROTATION {
            get {
                return ResourceManager.GetString("IDS_TOP_ROTATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Tray.
        /// </summary>
        public static string IDS_TOP_TRAY {
            get {
                return ResourceManager.GetString("IDS_TOP_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Tray (HCS).
        /// </summary>
        public static string IDS_TOP_TRAY_HCS {
            get {
                return ResourceManager.GetString("IDS_TOP_TRAY_HCS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Tray S1 (HCS).
        /// </summary>
        public static string IDS_TOP_TRAY_HCS1 {
            get {
                return ResourceManager.GetString("IDS_TOP_TRAY_HCS1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Tray S2 (HCS).
        /// </summary>
        public static string IDS_TOP_TRAY_HCS2 {
            get {
                return ResourceManager.GetString("IDS_TOP_TRAY_HCS2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Tray.
        /// </summary>
        public static string IDS_TOP_TRAY3 {
            get {
                return ResourceManager.GetString("IDS_TOP_TRAY3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Impressions.
        /// </summary>
        public static string IDS_TOTAL_IMPRESSIONS {
            get {
                return ResourceManager.GetString("IDS_TOTAL_IMPRESSIONS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL tracks all jobs.
        /// </summary>
        public static string IDS_TRACKING_ALL_JOBS {
            get {
                return ResourceManager.GetString("IDS_TRACKING_ALL_JOBS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL only tracks Color jobs.
        /// </summary>
        public static string IDS_TRACKING_ONLY_COLOR {
            get {
                return ResourceManager.GetString("IDS_TRACKING_ONLY_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL only tracks Color and Fax jobs.
        /// </summary>
        public static string IDS_TRACKING_ONLY_COLOR_AND_FAX {
            get {
                return ResourceManager.GetString("IDS_TRACKING_ONLY_COLOR_AND_FAX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL only tracks Fax jobs.
        /// </summary>
        public static string IDS_TRACKING_ONLY_FAX {
            get {
                return ResourceManager.GetString("IDS_TRACKING_ONLY_FAX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL only tracks Print jobs.
        /// </summary>
        public static string IDS_TRACKING_ONLY_PRINT {
            get {
                return ResourceManager.GetString("IDS_TRACKING_ONLY_PRINT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PCL XL Tracking Options.
        /// </summary>
        public static string IDS_TRACKING_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_TRACKING_OPTIONS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transparent.
        /// </summary>
        public static string IDS_TRANSPARENT {
            get {
                return ResourceManager.GetString("IDS_TRANSPARENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trapping.
        /// </summary>
        public static string IDS_TRAPPING {
            get {
                return ResourceManager.GetString("IDS_TRAPPING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Black Only.
        /// </summary>
        public static string IDS_TRAPPING_BLACK_ONLY {
            get {
                return ResourceManager.GetString("IDS_TRAPPING_BLACK_ONLY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trapping on &apos;Illustration/Image&apos; can cause unwanted results.
        ///Keep &apos;TRAPPING&apos; off unless necessary.
        /// </summary>
        public static string IDS_TRAPPING_ON_ILLUS_IMAGE_MSG {
            get {
                return ResourceManager.GetString("IDS_TRAPPING_ON_ILLUS_IMAGE_MSG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trapping Range.
        /// </summary>
        public static string IDS_TRAPPING_RANGE {
            get {
                return ResourceManager.GetString("IDS_TRAPPING_RANGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray.
        /// </summary>
        public static string IDS_TRAY {
            get {
                return ResourceManager.GetString("IDS_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 1.
        /// </summary>
        public static string IDS_TRAY_1 {
            get {
                return ResourceManager.GetString("IDS_TRAY_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Custom tray (Tray 1).
        /// </summary>
        public static string IDS_TRAY_1_MANUAL_FEED_TRAY {
            get {
                return ResourceManager.GetString("IDS_TRAY_1_MANUAL_FEED_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 2.
        /// </summary>
        public static string IDS_TRAY_2 {
            get {
                return ResourceManager.GetString("IDS_TRAY_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multipurpose tray (Tray 2).
        /// </summary>
        public static string IDS_TRAY_2_BYPASS_TRAY {
            get {
                return ResourceManager.GetString("IDS_TRAY_2_BYPASS_TRAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 3.
        /// </summary>
        public static string IDS_TRAY_3 {
            get {
                return ResourceManager.GetString("IDS_TRAY_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 4.
        /// </summary>
        public static string IDS_TRAY_4 {
            get {
                return ResourceManager.GetString("IDS_TRAY_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 5.
        /// </summary>
        public static string IDS_TRAY_5 {
            get {
                return ResourceManager.GetString("IDS_TRAY_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 6.
        /// </summary>
        public static string IDS_TRAY_6 {
            get {
                return ResourceManager.GetString("IDS_TRAY_6", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 7.
        /// </summary>
        public static string IDS_TRAY_7 {
            get {
                return ResourceManager.GetString("IDS_TRAY_7", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 8.
        /// </summary>
        public static string IDS_TRAY_8 {
            get {
                return ResourceManager.GetString("IDS_TRAY_8", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 9.
        /// </summary>
        public static string IDS_TRAY_9 {
            get {
                return ResourceManager.GetString("IDS_TRAY_9", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray A1-1.
        /// </summary>
        public static string IDS_TRAY_A1_1 {
            get {
                return ResourceManager.GetString("IDS_TRAY_A1_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray A1-2.
        /// </summary>
        public static string IDS_TRAY_A1_2 {
            get {
                return ResourceManager.GetString("IDS_TRAY_A1_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low paper.
        /// </summary>
        public static string IDS_TRAY_STATUS_PAPER_LOW {
            get {
                return ResourceManager.GetString("IDS_TRAY_STATUS_PAPER_LOW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray T1.
        /// </summary>
        public static string IDS_TRAY_T1 {
            get {
                return ResourceManager.GetString("IDS_TRAY_T1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray T2.
        /// </summary>
        public static string IDS_TRAY_T2 {
            get {
                return ResourceManager.GetString("IDS_TRAY_T2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tray 1.
        /// </summary>
        public static string IDS_TRAY1_INSERTER {
            get {
                return ResourceManager.GetString("IDS_TRAY1_INSERTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 6.
        /// </summary>
        public static string IDS_TRAY6_INSERTER {
            get {
                return ResourceManager.GetString("IDS_TRAY6_INSERTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 7.
        /// </summary>
        public static string IDS_TRAY7_INSERTER {
            get {
                return ResourceManager.GetString("IDS_TRAY7_INSERTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tray 8.
        /// </summary>
        public static string IDS_TRAY8_INSERTER {
            get {
                return ResourceManager.GetString("IDS_TRAY8_INSERTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trim Adjustments.
        /// </summary>
        public static string IDS_TRIM_ADJUSTMENTS {
            get {
                return ResourceManager.GetString("IDS_TRIM_ADJUSTMENTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trim Distance.
        /// </summary>
        public static string IDS_TRIM_DISTANCE {
            get {
                return ResourceManager.GetString("IDS_TRIM_DISTANCE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trim Outside Edge.
        /// </summary>
        public static string IDS_TRIM_OUTSIDE_EDGE {
            get {
                return ResourceManager.GetString("IDS_TRIM_OUTSIDE_EDGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trim Size.
        /// </summary>
        public static string IDS_TRIM_SIZE {
            get {
                return ResourceManager.GetString("IDS_TRIM_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trim Top/Bottom Edges.
        /// </summary>
        public static string IDS_TRIM_TOP_BOTTOM_EDGES {
            get {
                return ResourceManager.GetString("IDS_TRIM_TOP_BOTTOM_EDGES", resourceCulture);
            }
        }
    }
}
