#pragma warning disable 1591

namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_CBW_GRAY_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GRAY_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_GREEN_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_GREEN_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_HOW_MUCH_CHANGE {
            get {
                return ResourceManager.GetString("IDS_CBW_HOW_MUCH_CHANGE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_MAGENTA_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_MAGENTA_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_BLACK {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_BLACK", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_BLUE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_BLUE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_BRIGHT {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_BRIGHT", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_BRIGHT_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_BRIGHT_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_BROWN {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_BROWN", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_COLORFUL {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_COLORFUL", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_COLORFUL_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_COLORFUL_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_CONTRASTY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_CONTRASTY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_CONTRASTY_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_CONTRASTY_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_COOL {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_COOL", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_COOL_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_COOL_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_CYAN {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_CYAN", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_DARK {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_DARK", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_DARK_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_DARK_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_FLAT {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_FLAT", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_FLAT_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_FLAT_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_GRAY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_GRAY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_GREEN {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_GREEN", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_HAZY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_HAZY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_HAZY_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_HAZY_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_LIGHT {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_LIGHT", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_LIGHT_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_LIGHT_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_MAGENTA {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_MAGENTA", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_ORANGE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_ORANGE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_PINK {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_PINK", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_PURPLE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_PURPLE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_RED {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_RED", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_SUNNY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_SUNNY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_SUNNY_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_SUNNY_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_VIVID {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_VIVID", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_VIVID_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_VIVID_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_WARM {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_WARM", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_WARM_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_WARM_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_WHITE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_WHITE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_YELLOW {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_YELLOW", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_ZIPPY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_ZIPPY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLADJ_ZIPPY_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLADJ_ZIPPY_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_A_LOT_LESS {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_A_LOT_LESS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_A_LOT_LESS_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_A_LOT_LESS_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_A_LOT_MORE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_A_LOT_MORE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_A_LOT_MORE_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_A_LOT_MORE_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_COMPLETELY {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_COMPLETELY", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_COMPLETELY_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_COMPLETELY_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_LESS {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_LESS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_LESS_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_LESS_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_MORE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_MORE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_MORE_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_MORE_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_SLIGHTLY_LESS {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_SLIGHTLY_LESS", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_SLIGHTLY_LESS_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_SLIGHTLY_LESS_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_SLIGHTLY_MORE {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_SLIGHTLY_MORE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMAG_SLIGHTLY_MORE_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMAG_SLIGHTLY_MORE_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_DARK {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_DARK", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_DARK_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_DARK_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_EXCEPT_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_EXCEPT_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_LIGHT {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_LIGHT", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_LIGHT_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_LIGHT_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_MEDIUM {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_MEDIUM", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_MEDIUM_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_MEDIUM_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_VERY_DARK {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_VERY_DARK", resourceCulture);
            }
        }
        
        public static string IDS_CBW_NLMOD_VERY_DARK_CAP {
            get {
                return ResourceManager.GetString("IDS_CBW_NLMOD_VERY_DARK_CAP", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_ORANGE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_ORANGE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PINK_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PINK_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_PURPLE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_PURPLE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_RED_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_RED_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_EXCEPT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_EXCEPT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_EXCEPT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_EXCEPT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_LIGHT_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_LIGHT_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_LIGHT_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_LIGHT_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_MEDIUM_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_MEDIUM_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_MEDIUM_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_MEDIUM_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_VERY_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_VERY_DARK_MENU", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKIN_TONE_COLORS_VERY_DARK_SENTENCE {
            get {
                return ResourceManager.GetString("IDS_CBW_SKIN_TONE_COLORS_VERY_DARK_SENTENCE", resourceCulture);
            }
        }
        
        public static string IDS_CBW_SKY_BLUE_COLORS_DARK_MENU {
            get {
                return ResourceManager.GetString("IDS_CBW_SKY_BLUE_COLORS_DARK_MENU", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
