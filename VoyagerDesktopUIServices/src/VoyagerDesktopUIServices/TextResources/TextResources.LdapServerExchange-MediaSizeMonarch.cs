namespace VoyagerDesktopUIServices.TextResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // StronglyTypedResourceBuilder 類別是透過 ResGen 或 Visual Studio 這類工具
    // 透過類別，例如 WriteCodeIdentifier 自動產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (使用 /str 選項)，或重建您的 VS 專案。
    public partial class TextResources {

        /// <summary>
        ///   查閱類似 Microsoft Exchange 之類的本土化字串。
        /// </summary>
        public static string IDS_LDAP_SERVER_EXCHANGE {
            get {
                return TextResources.ResourceManager.GetString("IDS_LDAP_SERVER_EXCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Netscape 目錄伺服器 之類的本土化字串。
        /// </summary>
        public static string IDS_LDAP_SERVER_NETSCAPE {
            get {
                return TextResources.ResourceManager.GetString("IDS_LDAP_SERVER_NETSCAPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Novell 安全全球認證服務 (NDS) 之類的本土化字串。
        /// </summary>
        public static string IDS_LDAP_SERVER_NETWARE {
            get {
                return TextResources.ResourceManager.GetString("IDS_LDAP_SERVER_NETWARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 {0} 設定 之類的本土化字串。
        /// </summary>
        public static string IDS_LDAP_SETTINGS {
            get {
                return TextResources.ResourceManager.GetString("IDS_LDAP_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 更多資訊... 之類的本土化字串。
        /// </summary>
        public static string IDS_LEARN_MORE_ELLIPSES {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEARN_MORE_ELLIPSES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 學習模式 之類的本土化字串。
        /// </summary>
        public static string IDS_LEARNING_MODE {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEARNING_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 左 之類的本土化字串。
        /// </summary>
        public static string IDS_LEFT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 左面板開啟 之類的本土化字串。
        /// </summary>
        public static string IDS_LEFT_COVER_OPEN {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEFT_COVER_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 置左 之類的本土化字串。
        /// </summary>
        public static string IDS_LEFT_JUSTIFY {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEFT_JUSTIFY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 左側出紙盤 之類的本土化字串。
        /// </summary>
        public static string IDS_LEFT_SIDE_OUTPUT_TRAY {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEFT_SIDE_OUTPUT_TRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 由左至右 之類的本土化字串。
        /// </summary>
        public static string IDS_LEFT_TO_RIGHT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEFT_TO_RIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8½x14 in 之類的本土化字串。
        /// </summary>
        public static string IDS_LEGAL_RATIO {
            get {
                return TextResources.ResourceManager.GetString("IDS_LEGAL_RATIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 我們來開始吧 之類的本土化字串。
        /// </summary>
        public static string IDS_LETS_GET_STARTED {
            get {
                return TextResources.ResourceManager.GetString("IDS_LETS_GET_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8.5x11 in 之類的本土化字串。
        /// </summary>
        public static string IDS_LETTER_RATIO {
            get {
                return TextResources.ResourceManager.GetString("IDS_LETTER_RATIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 轉輕量裝訂機 （每份設定） 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHT_PRODUCTION_C_FINISHER {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHT_PRODUCTION_C_FINISHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 輕量製作裝訂機 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHT_PRODUCTION_FINISHER {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHT_PRODUCTION_FINISHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 輕便型大批量生產精裝裝訂機 （內外折疊） 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHT_PRODUCTION_FINISHER_FOLD {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHT_PRODUCTION_FINISHER_FOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 輕量製作的釘書機C – 單套設定 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHT_PRODUCTION_HCS_C_FINISHER {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHT_PRODUCTION_HCS_C_FINISHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 亮度 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHTNESS {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHTNESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 亮度 / 對比 之類的本土化字串。
        /// </summary>
        public static string IDS_LIGHTNESS_CONTRAST {
            get {
                return TextResources.ResourceManager.GetString("IDS_LIGHTNESS_CONTRAST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 行寬調整 之類的本土化字串。
        /// </summary>
        public static string IDS_LINE_WEIGHT_ADJUSTMENT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LINE_WEIGHT_ADJUSTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 載入註解 之類的本土化字串。
        /// </summary>
        public static string IDS_LOAD_ANNOTATION {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOAD_ANNOTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 支援的紙張格式 之類的本土化字串。
        /// </summary>
        public static string IDS_LOADED_PAPER_FORMAT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOADED_PAPER_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 當地會計業務 之類的本土化字串。
        /// </summary>
        public static string IDS_LOCAL_ACCOUNTING {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOCAL_ACCOUNTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 登入名稱 之類的本土化字串。
        /// </summary>
        public static string IDS_LOGIN_NAME {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOGIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 遺失篩選 之類的本土化字串。
        /// </summary>
        public static string IDS_LOST_FILTER_INFO_PROMPT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOST_FILTER_INFO_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 低 之類的本土化字串。
        /// </summary>
        public static string IDS_LOW {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 低 (%) 之類的本土化字串。
        /// </summary>
        public static string IDS_LOW_PERCENT_FORMAT {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOW_PERCENT_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 下饋入 之類的本土化字串。
        /// </summary>
        public static string IDS_LOWER_FEEDER {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOWER_FEEDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 低品質 之類的本土化字串。
        /// </summary>
        public static string IDS_LOWER_QUALITY {
            get {
                return TextResources.ResourceManager.GetString("IDS_LOWER_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 月／日／年 之類的本土化字串。
        /// </summary>
        public static string IDS_M_D_Y {
            get {
                return TextResources.ResourceManager.GetString("IDS_M_D_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 機械服務 之類的本土化字串。
        /// </summary>
        public static string IDS_MACHINE_SERVICES {
            get {
                return TextResources.ResourceManager.GetString("IDS_MACHINE_SERVICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 洋紅色 之類的本土化字串。
        /// </summary>
        public static string IDS_MAGENTA {
            get {
                return TextResources.ResourceManager.GetString("IDS_MAGENTA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 洋紅色到綠色 之類的本土化字串。
        /// </summary>
        public static string IDS_MAGENTA_TO_GREEN {
            get {
                return TextResources.ResourceManager.GetString("IDS_MAGENTA_TO_GREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 新增位置 之類的本土化字串。
        /// </summary>
        public static string IDS_MAKE_ONE_TOUCH {
            get {
                return TextResources.ResourceManager.GetString("IDS_MAKE_ONE_TOUCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理 {0} 屬性和喜好設定 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_PROPERTIES_AND_PREFERENCES_FORMAT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_PROPERTIES_AND_PREFERENCES_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理 {0} 佇列屬性 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_QUEUE_PROPERTIES_FORMAT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_QUEUE_PROPERTIES_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理 {0} 的設定 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_SETTINGS_FOR_FORMAT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_SETTINGS_FOR_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理此裝置的設定 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_SETTINGS_FOR_THIS_DEVICE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_SETTINGS_FOR_THIS_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理建議 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_SUGGESTIONS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_SUGGESTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理建議... 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_SUGGESTIONS_ELLIPSES {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_SUGGESTIONS_ELLIPSES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 管理... 之類的本土化字串。
        /// </summary>
        public static string IDS_MANAGE_WITH_ELLIPSIS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANAGE_WITH_ELLIPSIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動調整 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_ADJUSTMENT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_ADJUSTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 雙向調整 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_BIDI {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_BIDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 旁邊的手動送紙盤 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_FEED_TRAY {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_FEED_TRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動面頁分層 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_LAYERING {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_LAYERING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動選取錯誤 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_SELECTION_WARNING {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_SELECTION_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動同步 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUAL_SYNC {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUAL_SYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動加密文件 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUALLY_ENCRYPT_DOCUMENTS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUALLY_ENCRYPT_DOCUMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 手動重新命名每個檔案 之類的本土化字串。
        /// </summary>
        public static string IDS_MANUALLY_RENAME_EACH_FILE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MANUALLY_RENAME_EACH_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 邊界移位 之類的本土化字串。
        /// </summary>
        public static string IDS_MARGIN_SHIFT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MARGIN_SHIFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 邊界 之類的本土化字串。
        /// </summary>
        public static string IDS_MARGINS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MARGINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 邊界都是零間距。 之類的本土化字串。
        /// </summary>
        public static string IDS_MARGINS_NONE_DESC {
            get {
                return TextResources.ResourceManager.GetString("IDS_MARGINS_NONE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 左右邊界為 .75 英吋。 之類的本土化字串。
        /// </summary>
        public static string IDS_MARGINS_STANDARD_DESC {
            get {
                return TextResources.ResourceManager.GetString("IDS_MARGINS_STANDARD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 降價 之類的本土化字串。
        /// </summary>
        public static string IDS_MARKUP {
            get {
                return TextResources.ResourceManager.GetString("IDS_MARKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 屏蔽帳戶 ID 之類的本土化字串。
        /// </summary>
        public static string IDS_MASK_ACCOUNT_ID {
            get {
                return TextResources.ResourceManager.GetString("IDS_MASK_ACCOUNT_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 屏蔽所有程式碼 之類的本土化字串。
        /// </summary>
        public static string IDS_MASK_ALL_CODES {
            get {
                return TextResources.ResourceManager.GetString("IDS_MASK_ALL_CODES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 遮罩帳單詳細資訊 之類的本土化字串。
        /// </summary>
        public static string IDS_MASK_BILLING_ID_NO_ASTERISKS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MASK_BILLING_ID_NO_ASTERISKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 屏蔽用戶 ID 之類的本土化字串。
        /// </summary>
        public static string IDS_MASK_USER_ID {
            get {
                return TextResources.ResourceManager.GetString("IDS_MASK_USER_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 最大值 之類的本土化字串。
        /// </summary>
        public static string IDS_MAXIMUM {
            get {
                return TextResources.ResourceManager.GetString("IDS_MAXIMUM", resourceCulture);
            }
        }
        
        /// <summary>
        /// 查詢類似 用戶端列印設定已強制予以停用由印表機 ，因為 XPS 列印 API 不支援手動進紙盒設定。為了能夠使用用戶端列印設定，安全應用程式管理員需要重新啟用的管理 &gt; 列印選項下的設定 存取限制。 的本土化字串。
        /// </summary>
        public static string IDS_MED_CONFIG_ENFORCED_DEFAULT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MED_CONFIG_ENFORCED_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 高度光澤 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COATING_HIGH_GLOSS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COATING_HIGH_GLOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 高度光澤 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COATING_MATTE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COATING_MATTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 富光光澤 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COATING_SATIN {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COATING_SATIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 半光澤 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COATING_SEMI_GLOSS {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COATING_SEMI_GLOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 處理過 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COATING_TREATED {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COATING_TREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 反斜線 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_BLUE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_BLUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 米色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_BUFF {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_BUFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 微明 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CLEAR {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CLEAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 1 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_1 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 2 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_2 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 3 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_3 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 4 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 5 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 6 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_6 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 自訂 7 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_CUSTOM_7 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_CUSTOM_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 金棒 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_GOLDENROD {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_GOLDENROD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 灰色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_GRAY {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_GRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 綠色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_GREEN {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_GREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 象牙色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_IVORY {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_IVORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 橘色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_ORANGE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_ORANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 光程 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_OTHER {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 粉紅色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_PINK {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_PINK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 印表機預設值 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_PRINTER_DEFAULT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_PRINTER_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 紅色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_RED {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_RED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 白色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_WHITE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_WHITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 黃色 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_COLOR_YELLOW {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_COLOR_YELLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 紋理 長 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_GRAIN_LONG {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_GRAIN_LONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 粒度短 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_GRAIN_SHORT {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_GRAIN_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 十號系列 信封 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_10_ENV {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_10_ENV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 11 x 15 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_11X15 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_11X15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 12.5 x 18.5 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_12_5X18_5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_12_5X18_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 12.6 x 19.2 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_12_6X19_2 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_12_6X19_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 12 x 18.5 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_12X18_5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_12X18_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 12 x 19 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_12X19 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_12X19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 13 x 18 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_13X18 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_13X18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 13 x 19 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_13X19 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_13X19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 16K 194 x 267 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_16K_194X267 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_16K_194X267", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 16K 195 x 270 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_16K_195X270 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_16K_195X270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 210 x 270 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_210X270 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_210X270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 210 x 330 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_210X330 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_210X330", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 215 x 275 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_215X275 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_215X275", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 215 x 315 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_215X315 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_215X315", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 216 x 340 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_216X340 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_216X340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 220 x 330 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_220X330 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_220X330", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 226 x 310 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_226X310 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_226X310", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 252 x 358 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_252X358 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_252X358", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 2up 6 x 9” 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_2UP_6X9 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_2UP_6X9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 310 x 432 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_310X432 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_310X432", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 328 x 453 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_328X453 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_328X453", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 5.5 x 7 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_5_5X7 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_5_5X7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 5 x 7 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_5X7 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_5X7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 7 x 10 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_7X10 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_7X10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8.5 x 13.4 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8_5X13_4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8_5X13_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8½x13.4 in (SEF) 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8_5X13_4_SEF {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8_5X13_4_SEF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8K 267 x 388 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8K_267X388 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8K_267X388", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8K 270 x 390 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8K_270X390 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8K_270X390", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8 x 10” 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8X10 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8X10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 8x13 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_8X13 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_8X13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 9.5 x 11 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_9_5X11 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_9_5X11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 9 x 11” 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_9X11 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_9X11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 9” x 14 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_9X14 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_9X14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 列印 製作 「 A3 」 成： 297 × 420 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A3 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 製作列印A4 （210×297的毫米） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 A4 過大 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A4_OVRSIZED {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A4_OVRSIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 製作列印A4 （210毫米 x 297的毫米） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A4_TAB {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A4_TAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 製作列印A5 （148×210毫米） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 製作列印A6 （105x148.5毫米） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_A6 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_A6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 列印 製作 「 B3 」 成： 364 × 515 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_B3 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_B3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 列印 製作 「 B5 」 成： 182 × 257 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_B5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_B5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 列印 製作 「 B6 」 成： 128 × 182 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_B6 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_B6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 旗幟 210 × 900 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_BANNER_210X900 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_BANNER_210X900", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 旗幟 297 × 1200 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_BANNER_297X1200 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_BANNER_297X1200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 C5 開放 env 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_C5_OPEN_ENV {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_C5_OPEN_ENV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 choukei (長號碼) 2. 抗毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_CHOUKEI_2_GOU {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_CHOUKEI_2_GOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 choukei (長號碼) 3 信封 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_CHOUKEI_3_ENV {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_CHOUKEI_3_ENV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 choukei (長號碼) 4. 抗毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_CHOUKEI_4_GOU {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_CHOUKEI_4_GOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env 220 × 312 mm 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_220X312 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_220X312", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env 5 1/2 x 4 3/8 × 5 3/4 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_5_5_4_375X5_75 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_5_5_4_375X5_75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 5 1/2 x 8 1/2 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_5_5_DISC {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_5_5_DISC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 6 3/4 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_6_75 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_6_75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env 6 × 9 （ 6 x 9.5 ″） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_6X9 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_6X9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 9 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_9 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 9 x 12 in 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_9X12 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_9X12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env a7 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_A7 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_A7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env c4 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_C4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_C4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env c5 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_C5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_C5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env c6 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_C6 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_C6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env dl 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_DL {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_DL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env 抗毫米（ 2 號碼） 240 × 332 公釐 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_KAKUGATA_2_GOU_240X332 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_KAKUGATA_2_GOU_240X332", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env open cat (178 x 254 mm) 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_OPEN_CAT_178X254 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_OPEN_CAT_178X254", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env open cat (6 x 9 in) 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_OPEN_CAT_6X9 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_OPEN_CAT_6X9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 env open cat (7 x 10 in) 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ENV_OPEN_CAT_7X10 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ENV_OPEN_CAT_7X10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 行政 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_EXECUTIVE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_EXECUTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 開本 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_FOLIO {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_FOLIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 3x5 index card 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_INDEXCARD_3X5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_INDEXCARD_3X5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 iso b4 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ISO_B4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ISO_B4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 iso b5 env 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_ISO_B5_ENVELOPE {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_ISO_B5_ENVELOPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 jis b4 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_JIS_B4 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_JIS_B4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 jis b5 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_JIS_B5 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_JIS_B5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 製作列印JIS B6 （128 × 182 公釐） 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_JIS_B6 {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_JIS_B6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 kakugata (長號碼) 20 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_KAKUGATA_20_GOU {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_KAKUGATA_20_GOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 kakugata (長號碼) 6 毫米 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_KAKUGATA_6_GOU {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_KAKUGATA_6_GOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 法律 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_LEGAL {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_LEGAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 信函 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_LETTER {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_LETTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 monarch env 之類的本土化字串。
        /// </summary>
        public static string IDS_MEDIA_SIZE_MONARCH_ENV {
            get {
                return TextResources.ResourceManager.GetString("IDS_MEDIA_SIZE_MONARCH_ENV", resourceCulture);
            }
        }
    }
}
