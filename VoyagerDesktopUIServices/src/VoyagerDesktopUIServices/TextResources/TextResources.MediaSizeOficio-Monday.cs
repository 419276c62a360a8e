namespace VoyagerDesktopUIServices.TextResources {
    public partial class TextResources {
        
        public static string IDS_MEDIA_SIZE_OFICIO {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_OFICIO", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_100X148 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_100X148", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_148X200 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_148X200", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_3_5X5_5 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_3_5X5_5", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_4_25X5_5 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_4_25X5_5", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_4X6 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_4X6", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_POSTCARD_6X9 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_POSTCARD_6X9", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_SRA3 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_SRA3", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_SRA4 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_SRA4", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_STATEMENT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_STATEMENT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_TABLOID {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_TABLOID", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_SIZE_TABLOID_EXTRA {
            get {
                return ResourceManager.GetString("IDS_MEDIA_SIZE_TABLOID_EXTRA", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ADHESIVE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ADHESIVE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ARCHIVAL {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ARCHIVAL", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ARCHIVE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ARCHIVE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_AUTO_SELECT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_AUTO_SELECT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_BOND {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_BOND", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_PRE_PRINTED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_PRE_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_EXTRAHEAVYWEIGHT_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_EXTRAHEAVYWEIGHT_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_EXTRAHEAVYWEIHT_PREPUNCH {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_EXTRAHEAVYWEIHT_PREPUNCH", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_GLOSSY_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_GLOSSY_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_HOLE_PUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_HOLE_PUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_PRE_PRINTED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_PRE_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HW_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HW_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_HW_GLOSSY_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_HW_GLOSSY_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_HOLE_PUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_HOLE_PUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_LW_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_LW_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_LW_GLOSSY_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_LW_GLOSSY_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_PRE_PRINTED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_PRE_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_PRE_PUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_PRE_PUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CARDSTOCK_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CARDSTOCK_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_COLORED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_COLORED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_1 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_1", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_10 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_10", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_2 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_2", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_3 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_3", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_4 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_4", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_5 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_5", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_6 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_6", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_7 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_7", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_8 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_8", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_CUSTOM_9 {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_CUSTOM_9", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ENVELOPE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ENVELOPE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_GLOSS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_GLOSS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_GLOSS_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_GLOSS_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_LABELS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_LABELS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_EXTRATHICK_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_EXTRATHICK_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_FILM_SYNTHETIC {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_FILM_SYNTHETIC", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_FULL_CUT_TAB {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_FULL_CUT_TAB", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_FULL_CUT_TABS_EMBOSSED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_FULL_CUT_TABS_EMBOSSED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSS_COATING {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSS_COATING", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSS_COATING_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSS_COATING_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSSY_PAPER {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSSY_PAPER", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_GLOSSY_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_GLOSSY_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVY_PLAIN {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVY_PLAIN", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_BOND {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_BOND", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_COATING {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_COATING", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_COATING_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_COATING_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_LABELS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_LABELS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_PRE_PRINTED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_PRE_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HEAVYWEIGHT_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HEAVYWEIGHT_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_HOLE_PUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_HOLE_PUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LABELS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LABELS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LETTERHEAD {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LETTERHEAD", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LIGHT_PLAIN {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LIGHT_PLAIN", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LIGHT_PLAIN_MERCURY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LIGHT_PLAIN_MERCURY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LIGHTWEIGHT_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LIGHTWEIGHT_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LIGHTWEIGHT_PRE_PRINTED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LIGHTWEIGHT_PRE_PRINTED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LW_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LW_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_LW_GLOSSY_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_LW_GLOSSY_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ORDERED_STOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ORDERED_STOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_ORDERED_STOCK_EMBOSSED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_ORDERED_STOCK_EMBOSSED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_OTHER {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_OTHER", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PHOTOGRAPHIC {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PHOTOGRAPHIC", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PLAIN {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PLAIN", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PLAIN_RELOADED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PLAIN_RELOADED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_POSTCARD {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_POSTCARD", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRE_CUT_TAB_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRE_CUT_TAB_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRE_CUT_TAB_EXTRA_HEAVYWEIGHT_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRE_CUT_TAB_EXTRA_HEAVYWEIGHT_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRE_CUT_TAB_HEAVYWEIGHT_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRE_CUT_TAB_HEAVYWEIGHT_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRE_CUT_TABS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRE_CUT_TABS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRECUT_TABS_EMBOSSED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRECUT_TABS_EMBOSSED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PREPRINTED_WITH_HYPHEN {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PREPRINTED_WITH_HYPHEN", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PREPUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PREPUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PRINTER_DEFAULT {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PRINTER_DEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_PUNCHED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_PUNCHED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_RECYCLED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_RECYCLED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_SECONDSIDE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_SECONDSIDE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_SPECIAL {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_SPECIAL", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_STANDARD_LABELS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_STANDARD_LABELS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_STATIONERY_COLORED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_STATIONERY_COLORED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_STATIONERY_HEAVYWEIGHT_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_STATIONERY_HEAVYWEIGHT_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_TAB_STOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_TAB_STOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_TEXTURED_EMBOSSED {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_TEXTURED_EMBOSSED", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_TEXTURED_SURFACE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_TEXTURED_SURFACE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_THICK_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_THICK_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_THICK_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_THICK_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_THIN_CARDSTOCK {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_THIN_CARDSTOCK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_THIN_GLOSSY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_THIN_GLOSSY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_TRANSFER {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_TRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_TRANSPARENCY {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_TRANSPARENCY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_TYPE_VINYL_LABELS {
            get {
                return ResourceManager.GetString("IDS_MEDIA_TYPE_VINYL_LABELS", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_WEIGHT_RANGE {
            get {
                return ResourceManager.GetString("IDS_MEDIA_WEIGHT_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_MEDIA_WEIGHT_UNITS_GSM {
            get {
                return ResourceManager.GetString("IDS_MEDIA_WEIGHT_UNITS_GSM", resourceCulture);
            }
        }
        
        public static string IDS_MEDIUM {
            get {
                return ResourceManager.GetString("IDS_MEDIUM", resourceCulture);
            }
        }
        
        public static string IDS_MEDIUM_QUALITY {
            get {
                return ResourceManager.GetString("IDS_MEDIUM_QUALITY", resourceCulture);
            }
        }
        
        public static string IDS_MEDIUM_QUALITY_DESC {
            get {
                return ResourceManager.GetString("IDS_MEDIUM_QUALITY_DESC", resourceCulture);
            }
        }
        
        public static string IDS_MEDIUM_WEIGHT_RANGE {
            get {
                return ResourceManager.GetString("IDS_MEDIUM_WEIGHT_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_MEGABYTES_APPROXIMATE {
            get {
                return ResourceManager.GetString("IDS_MEGABYTES_APPROXIMATE", resourceCulture);
            }
        }
        
        public static string IDS_MENU {
            get {
                return ResourceManager.GetString("IDS_MENU", resourceCulture);
            }
        }
        
        public static string IDS_METERED {
            get {
                return ResourceManager.GetString("IDS_METERED", resourceCulture);
            }
        }
        
        public static string IDS_METERED_PLAN_INFO {
            get {
                return ResourceManager.GetString("IDS_METERED_PLAN_INFO", resourceCulture);
            }
        }
        
        public static string IDS_METERED_PLAN_INFO_FORMAT {
            get {
                return ResourceManager.GetString("IDS_METERED_PLAN_INFO_FORMAT", resourceCulture);
            }
        }
        
        public static string IDS_METERED_PLAN_INFO_FORMAT2 {
            get {
                return ResourceManager.GetString("IDS_METERED_PLAN_INFO_FORMAT2", resourceCulture);
            }
        }
        
        public static string IDS_METERS {
            get {
                return ResourceManager.GetString("IDS_METERS", resourceCulture);
            }
        }
        
        public static string IDS_MIDDLE_RIGHT_TRAY {
            get {
                return ResourceManager.GetString("IDS_MIDDLE_RIGHT_TRAY", resourceCulture);
            }
        }
        
        public static string IDS_MINIMUM {
            get {
                return ResourceManager.GetString("IDS_MINIMUM", resourceCulture);
            }
        }
        
        public static string IDS_MINUTES {
            get {
                return ResourceManager.GetString("IDS_MINUTES", resourceCulture);
            }
        }
        
        public static string IDS_MISSING_COMPONENTS {
            get {
                return ResourceManager.GetString("IDS_MISSING_COMPONENTS", resourceCulture);
            }
        }
        
        public static string IDS_MISSING_DESKTOPAPP_PROMPT {
            get {
                return ResourceManager.GetString("IDS_MISSING_DESKTOPAPP_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_MISSING_OR_INVALID_INFORMATION {
            get {
                return ResourceManager.GetString("IDS_MISSING_OR_INVALID_INFORMATION", resourceCulture);
            }
        }
        
        public static string IDS_MM {
            get {
                return ResourceManager.GetString("IDS_MM", resourceCulture);
            }
        }
        
        public static string IDS_MM_RANGE {
            get {
                return ResourceManager.GetString("IDS_MM_RANGE", resourceCulture);
            }
        }
        
        public static string IDS_MM_RANGE_IN_PARENS {
            get {
                return ResourceManager.GetString("IDS_MM_RANGE_IN_PARENS", resourceCulture);
            }
        }
        
        public static string IDS_MM_SYMBOL {
            get {
                return ResourceManager.GetString("IDS_MM_SYMBOL", resourceCulture);
            }
        }
        
        public static string IDS_MMDDYYYY {
            get {
                return ResourceManager.GetString("IDS_MMDDYYYY", resourceCulture);
            }
        }
        
        public static string IDS_MODIFIER {
            get {
                return ResourceManager.GetString("IDS_MODIFIER", resourceCulture);
            }
        }
        
        public static string IDS_MONDAY {
            get {
                return ResourceManager.GetString("IDS_MONDAY", resourceCulture);
            }
        }
    }
}
