namespace ObbeNo
{
    /// <summary>
    /// This class only wraps ValueEnum, so callers write DataModelIdsClr.ValueEnum. Components
    /// exchange the numbers, not the names, so an existing value must never change or be given a
    /// new meaning. Every new member needs a number that no member uses yet.
    /// </summary>
    public partial class DataModelIdsClr
    {
        /// <summary>
        /// Data Model Constant ID values for CLR <br />
        /// Allocated range 5001 to 12000
        /// </summary>
        public enum ValueEnum
        {
            /// <summary>
            /// Unspecified value
            /// </summary>
            VAL_UNSPECIFIED = 5001,


            // CapDimensionMapping = 5010 to 5012
            VAL_MS_ORIENTATION_PORTRAIT = 5010,
            /// <summary>
            /// These orientation values (5010 to 5012) are separate from VAL_PORTRAIT (10208),
            /// VAL_ORIENTATION_PORTRAIT (10235) and VAL_ANNOTATION_PORTRAIT (10843). Compare
            /// against the member of the setting being read, never against a look-alike from
            /// another group.
            /// </summary>
            VAL_MS_ORIENTATION_LANDSCAPE = 5011,
            VAL_MS_ORIENTATION_ROTATED_LANDSCAPE = 5012,

            // CapDimensionMapping = 5020 to 5035
            VAL_RESOLUTION_200_X_200_DPI = 5020,
            /// <summary>
            /// Values are not ordered by dots per inch: 2400x2400 is 5028, 400x200 is 5029 and
            /// 72x72 is 5031. Comparing two members with &lt; or &gt; therefore says nothing about
            /// which resolution is finer; take the dimensions from the name.
            /// </summary>
            VAL_RESOLUTION_300_X_300_DPI = 5021,
            VAL_RESOLUTION_400_X_400_DPI = 5022,
            VAL_RESOLUTION_600_X_600_DPI = 5023,
            /// <summary>
            /// 600x1200 (5024) and 1200x600 (5025) are different members, so the two axes cannot be
            /// swapped without changing the value.
            /// </summary>
            VAL_RESOLUTION_600_X_1200_DPI = 5024,
            VAL_RESOLUTION_1200_X_600_DPI = 5025,
            VAL_RESOLUTION_1200_X_1200_DPI = 5026,
            VAL_RESOLUTION_1800_X_1800_DPI = 5027,
            VAL_RESOLUTION_2400_X_2400_DPI = 5028,
            VAL_RESOLUTION_400_X_200_DPI = 5029,
            VAL_RESOLUTION_2400_X_1200_DPI = 5030,
            VAL_RESOLUTION_72_X_72_DPI = 5031,
            VAL_RESOLUTION_100_X_100_DPI = 5032,
            VAL_RESOLUTION_150_X_150_DPI = 5033,
            VAL_RESOLUTION_75_X_75_DPI = 5034,
            VAL_RESOLUTION_2400_X_600_DPI = 5035,

            // CapTTOption = 5050 to 5053
            VAL_MS_TT_OPTION_BITMAP = 5050,
            VAL_MS_TT_OPTION_DOWNLOAD = 5051,
            VAL_MS_TT_OPTION_OUTLINE = 5052,
            VAL_MS_TT_OPTION_SUBSTIUTE_DEVICE = 5053,

            // CapIcmMethod = 5070 to 5073
            VAL_MS_ICM_METHOD_NONE = 5070,
            VAL_MS_ICM_METHOD_SYSTEM = 5071,
            VAL_MS_ICM_METHOD_DRIVER = 5072,
            VAL_MS_ICM_METHOD_DEVICE = 5073,

            // CapIcmIntent = 5090 to 5093
            VAL_MS_ICM_INTENT_ABS_COLORIMETRIC = 5090,
            /// <summary>
            /// The intent order here (absolute colorimetric first) differs from the
            /// output-rendering group at 6200 (saturation first). No fixed offset maps one group
            /// onto the other: absolute colorimetric is 5090 here and 6202 there.
            /// </summary>
            VAL_MS_ICM_INTENT_COLORIMETRIC = 5091,
            VAL_MS_ICM_INTENT_CONTRAST = 5092,
            VAL_MS_ICM_INTENT_SATURATION = 5093,

            // CapBooklet = 5110 to 5111
            VAL_BOOKLET_OFF = 5110,
            /// <summary>
            /// Here OFF has the lower value, but in other pairs ON is lower, for example black
            /// overprint (ON 5990, OFF 5991). Never infer on or off from which of two values is
            /// smaller.
            /// </summary>
            VAL_BOOKLET_ON = 5111,

            // CapPageOrder = 5120 to 5121
            VAL_MS_PAGE_ORDER_NORMAL = 5120,
            /// <summary>
            /// Reverse delivery also appears in the page-delivery group at 7100 to 7104. The two
            /// groups have their own numbers and are not interchangeable.
            /// </summary>
            VAL_MS_PAGE_ORDER_REVERSE = 5121,

            // CapUniQuality = 5130 to 5133
            VAL_MS_UNI_QUALITY_BEST = 5130,
            /// <summary>
            /// BEST has the lowest value and DRAFT follows NORMAL, so a larger value does not mean
            /// lower or higher quality. CUSTOM is a fourth state, not a level.
            /// </summary>
            VAL_MS_UNI_QUALITY_NORMAL = 5131,
            VAL_MS_UNI_QUALITY_DRAFT = 5132,
            VAL_MS_UNI_QUALITY_CUSTOM = 5133,

            // CapAdvPrintingFeat = 5150 to 5151
            VAL_MS_ADV_PRINTING_FEAT_OFF = 5150,
            VAL_MS_ADV_PRINTING_FEAT_ON = 5151,

            // CapPsOutputOpt = 5160 to 5163
            VAL_MS_PS_OUTPUT_OPT_FOR_SPEED = 5160,
            VAL_MS_PS_OUTPUT_OPT_FOR_PORTABILITY = 5161,
            /// <summary>
            /// The EPS and archive outputs share this group with the two optimisation choices, so
            /// one setting holds exactly one of the four values.
            /// </summary>
            VAL_MS_PS_OUTPUT_EPS = 5162,
            VAL_MS_PS_OUTPUT_ARCHIVE = 5163,

            // CapPsLevel = 5170 to 5172
            VAL_MS_PS_LEVEL_1 = 5170,
            /// <summary>
            /// Level n is 5169 + n for n from 1 to 3, so level 3 is 5172.
            /// </summary>
            VAL_MS_PS_LEVEL_2 = 5171,
            VAL_MS_PS_LEVEL_3 = 5172,

            // CapPsSendErrorHandler = 5180 to 5181
            VAL_MS_PS_SEND_ERROR_HANDLER_OFF = 5180,
            VAL_MS_PS_SEND_ERROR_HANDLER_ON = 5181,

            // CapPsMirrored = 5190 to 5191  
            VAL_MS_PS_MIRRORED_OFF = 5190,
            VAL_MS_PS_MIRRORED_ON = 5191,

            // CapPsNegative = 5200 to 5201
            VAL_MS_PS_NEGATIVE_OFF = 5200,
            VAL_MS_PS_NEGATIVE_ON = 5201,

            // CapPsTtDownloadFormat = 5210 to 5213
            VAL_MS_PS_TT_DOWNLOAD_AUTO = 5210,
            /// <summary>
            /// This group (auto, outline, bitmap, native) and the one at 5250 (TrueType, bitmap,
            /// none) list different choices in different orders. Bitmap is 5212 here and 5251
            /// there, so no offset converts between them.
            /// </summary>
            VAL_MS_PS_TT_DOWNLOAD_OUTLINE = 5211,
            VAL_MS_PS_TT_DOWNLOAD_BITMAP = 5212,
            VAL_MS_PS_TT_DOWNLOAD_NATIVE = 5213,

            // CapUniPrintOptimization = 5220 to 5221
            VAL_MS_UNI_PRINT_OPTIMIZATION_OFF = 5220,
            VAL_MS_UNI_PRINT_OPTIMIZATION_ON = 5221,

            // CapGraphicsMode = 5230 to 5231
            VAL_MS_GRAPHICS_MODE_RASTER = 5230,
            VAL_MS_GRAPHICS_MODE_VECTOR = 5231,

            // CapUniContone = 5240 to 5242
            VAL_MS_UNI_HALFTONE_NORMAL = 5240,
            VAL_MS_UNI_HALFTONE_HI_CONTRAST = 5241,
            VAL_MS_UNI_HALFTONE_HI_BRIGHTNESS = 5242,

            // CapUniTtDownloadFormat = 5250 to 5252
            VAL_MS_UNI_TT_DOWNLOAD_TRUETYPE = 5250,
            VAL_MS_UNI_TT_DOWNLOAD_BITMAP = 5251,
            VAL_MS_UNI_TT_DOWNLOAD_NONE = 5252,

            // CapEdgeToEdgePrinting = 5260 to 5261
            VAL_MS_EDGE_TO_EDGE_OFF = 5260,
            VAL_MS_EDGE_TO_EDGE_ON = 5261,

            // CapCopies = 5400 to 5402
            VAL_USE_APPLICATION_COPIES = 5400,
            /// <summary>
            /// Copies has three states, not two: use the application's count, override it, or use
            /// the default.
            /// </summary>
            VAL_OVERRIDE_APPLICATION_COPIES = 5401,
            VAL_DEFAULT_COPIES = 5402,

            // CapCollate = 5410 to 5411
            VAL_COLLATED = 5410,
            /// <summary>
            /// The collation-selection group at 8090 to 8093 adds "use application" and "printer
            /// default", and there COLLATED is 8092 rather than 5410. Code translating between the
            /// two needs an explicit mapping.
            /// </summary>
            VAL_UNCOLLATED = 5411,

            // CapSides = 5420 to 5423
            VAL_SIDES_ONE_SIDED = 5420,
            /// <summary>
            /// The configuration group at 10105 to 10108 lists one-sided, long edge, short edge and
            /// a fourth two-sided choice in this same order. A layout therefore sits at the same
            /// offset in both: long edge is 5421 here and 10106 there.
            /// </summary>
            VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE = 5421,
            VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE = 5422,
            VAL_SIDES_TWO_SIDED_ANY = 5423,

            // CapBannerSheet = 5430 to 5431
            VAL_BANNER_SHEET_OFF = 5430,
            VAL_BANNER_SHEET_ON = 5431,

            // CapFeedOrientation = 5440 to 5442
            VAL_FEED_ORIENTATION_LONG = 5440,
            VAL_FEED_ORIENTATION_SHORT = 5441,
            /// <summary>
            /// Members whose names end in _DEPRECATED keep their numbers, so a stored value still
            /// converts back to a named member. Do not reuse such a number for a new choice.
            /// </summary>
            VAL_FEED_ORIENTATION_NORMAL_DEPRECATED = 5442,

            // CapBookletImageOrder = 5460 to 5461
            VAL_BOOKLET_IMAGE_ORDER_LEFT_HAND_FOLD = 5460,
            VAL_BOOKLET_IMAGE_ORDER_RIGHT_HAND_FOLD = 5461,

            // CapQuality = 5470 to 5483
            VAL_QUALITY_ENHANCED = 5470,
            /// <summary>
            /// Quality values are not ordered by quality; DRAFT (5473) sits between PHOTO and
            /// FAST_COLOR.
            /// </summary>
            VAL_QUALITY_STANDARD = 5471,
            VAL_QUALITY_PHOTO = 5472,
            VAL_QUALITY_DRAFT = 5473,
            VAL_QUALITY_FAST_COLOR = 5474,
            VAL_QUALITY_AUTOMATIC = 5475,
            /// <summary>
            /// 5476 and 5477 have no member. They still lie inside the stated 5470 to 5483 range,
            /// so a value placed there would read as a quality setting.
            /// </summary>
            VAL_QUALITY_HIGHEST_RESOLUTION = 5478,
            VAL_QUALITY_HIGHEST_QUALITY = 5479,
            VAL_QUALITY_HIGH_SPEED = 5480,
            VAL_QUALITY_TONER_SAVER = 5481,
            /// <summary>
            /// These two are quality members, not resolutions. The resolution group is 5020 to
            /// 5035.
            /// </summary>
            VAL_QUALITY_600_DEPRECATED = 5482,
            VAL_QUALITY_1200_DEPRECATED = 5483,

            // CapImageSmoothing = 5490 to 5491
            VAL_IMAGE_SMOOTHING_OFF = 5490,
            VAL_IMAGE_SMOOTHING_ON = 5491,

            // CapSendObrefenJobTicket = 5500 to 5501
            VAL_SEND_OBREFEN_JOB_TICKET_ON = 5500,
            VAL_SEND_OBREFEN_JOB_TICKET_OFF = 5501,

            // CapImposition = 5510 to 5511
            VAL_IMPOSITION_NONE = 5510,
            VAL_IMPOSITION_SIGNATURE = 5511,

            // CapDisposition = 5530 to 5532
            VAL_DISPOSITION_PRINT = 5530,
            /// <summary>
            /// The disposition values are IDs, not bit flags: 5530 | 5531 is 5531, which is SAVE,
            /// not PRINT_SAVE.
            /// </summary>
            VAL_DISPOSITION_SAVE = 5531,
            /// <summary>
            /// "Print and save" has its own value and must be tested for directly. Testing for
            /// PRINT and for SAVE does not cover it.
            /// </summary>
            VAL_DISPOSITION_PRINT_SAVE = 5532,

            // CapSaveFormat = 5550 to 5554
            VAL_SAVE_FORMAT_FAST_REPRINT = 5550,
            VAL_SAVE_FORMAT_FAST_REPRINT_DRI = 5551,
            VAL_SAVE_FORMAT_SINGLE_TIFF = 5552,
            VAL_SAVE_FORMAT_MULTIPLE_TIFF = 5553,
            VAL_SAVE_FORMAT_PDF = 5554,

            // CapFormCycle = 5570 to 5571
            VAL_FORM_CYCLE_START_TYPE = 5570,
            VAL_FORM_CYCLE_AUTO_TYPE = 5571,

            // CapAntialiasing = 5590 to 5592
            VAL_ANTIALIASING_ON = 5590,
            /// <summary>
            /// Antialiasing has three states. Treating everything other than OFF as "on" also picks
            /// up HIGH_RESOLUTION (5592).
            /// </summary>
            VAL_ANTIALIASING_OFF = 5591,
            VAL_ANTIALIASING_HIGH_RESOLUTION = 5592,

            // CapRotate = 5600 to 5603
            VAL_ROTATE_0 = 5600,
            /// <summary>
            /// Value is 5600 + degrees / 90, so 270 degrees is 5603. Only right angles have a
            /// member.
            /// </summary>
            VAL_ROTATE_90 = 5601,
            VAL_ROTATE_180 = 5602,
            VAL_ROTATE_270 = 5603,

            // CapOpi = 5610 to 5622
            VAL_OPI_INSERT = 5610,
            /// <summary>
            /// The 5610 to 5622 range holds two separate choices: insert or not (5610, 5611) and
            /// prescan mode (5620 to 5622). 5612 to 5619 have no member.
            /// </summary>
            VAL_OPI_DO_NOT_INSERT = 5611,
            VAL_OPI_PRESCAN = 5620,
            VAL_OPI_NO_PRESCAN = 5621,
            VAL_OPI_PRESCAN_GATHER = 5622,

            // CapPostscriptHalftone = 5640 to 5708
            VAL_HALFTONE_NONE = 5640,
            /// <summary>
            /// Halftone names mix levels, lines per inch, dots per inch and NORMAL/LIGHT/DARK
            /// variants, and values are not ordered by frequency. 134LPI_ENHANCED (5699) comes
            /// after 156_DARK (5698), and 160DPI (5704) after 283LPI_ENHANCED (5703).
            /// </summary>
            VAL_HALFTONE_LOW_FREQ_DOT = 5641,
            VAL_HALFTONE_MID_FREQ_DOT = 5642,
            VAL_HALFTONE_HIGH_FREQ_DOT = 5643,
            VAL_HALFTONE_HIGHEST_FREQ_DOT = 5644,
            VAL_HALFTONE_LOW_FREQ_LINE = 5645,
            VAL_HALFTONE_MID_FREQ_LINE = 5646,
            VAL_HALFTONE_HIGH_FREQ_LINE = 5647,
            VAL_HALFTONE_HIGHEST_FREQ_LINE = 5648,
            VAL_HALFTONE_STOCHASTIC = 5649,
            VAL_HALFTONE_42LPI = 5650,
            VAL_HALFTONE_53LPI = 5651,
            VAL_HALFTONE_54LPI = 5652,
            VAL_HALFTONE_56LPI = 5653,
            VAL_HALFTONE_60LPI = 5654,
            VAL_HALFTONE_71LPI = 5655,
            VAL_HALFTONE_85LPI = 5656,
            VAL_HALFTONE_85LPI_ENHANCED = 5657,
            VAL_HALFTONE_85_NORMAL = 5658,
            VAL_HALFTONE_85_LIGHT = 5659,
            VAL_HALFTONE_85_DARK = 5660,
            VAL_HALFTONE_106LPI = 5661,
            VAL_HALFTONE_106LPI_ENHANCED = 5662,
            VAL_HALFTONE_106_NORMAL = 5663,
            VAL_HALFTONE_106_LIGHT = 5664,
            VAL_HALFTONE_106_DARK = 5665,
            VAL_HALFTONE_107_NORMAL = 5666,
            VAL_HALFTONE_107_LIGHT = 5667,
            VAL_HALFTONE_107_DARK = 5668,
            VAL_HALFTONE_120LPI = 5669,
            VAL_HALFTONE_120_NORMAL = 5670,
            VAL_HALFTONE_120_LIGHT = 5671,
            VAL_HALFTONE_120_DARK = 5672,
            VAL_HALFTONE_125LPI = 5673,
            VAL_HALFTONE_125_NORMAL = 5674,
            VAL_HALFTONE_125_LIGHT = 5675,
            VAL_HALFTONE_125_DARK = 5676,
            VAL_HALFTONE_134LPI = 5677,
            VAL_HALFTONE_134_NORMAL = 5678,
            VAL_HALFTONE_134_LIGHT = 5679,
            VAL_HALFTONE_134_DARK = 5680,
            VAL_HALFTONE_141LPI = 5681,
            /// <summary>
            /// 150DPI (5682) and 150LPI (5683) are distinct members. The same holds for the 175,
            /// 200, 300 and 600 pairs that follow.
            /// </summary>
            VAL_HALFTONE_150DPI = 5682,
            VAL_HALFTONE_150LPI = 5683,
            VAL_HALFTONE_156LPI = 5684,
            VAL_HALFTONE_171LPI = 5685,
            VAL_HALFTONE_175DPI = 5686,
            VAL_HALFTONE_175LPI = 5687,
            VAL_HALFTONE_200DPI = 5688,
            VAL_HALFTONE_200LPI = 5689,
            VAL_HALFTONE_300DPI = 5690,
            VAL_HALFTONE_300LPI = 5691,
            VAL_HALFTONE_600DPI = 5692,
            VAL_HALFTONE_600LPI = 5693,
            VAL_HALFTONE_HT1_CF = 5694,
            VAL_HALFTONE_HT2_CF = 5695,
            VAL_HALFTONE_156_NORMAL = 5696,
            VAL_HALFTONE_156_LIGHT = 5697,
            VAL_HALFTONE_156_DARK = 5698,
            VAL_HALFTONE_134LPI_ENHANCED = 5699,
            VAL_HALFTONE_150LPI_ENHANCED = 5700,
            VAL_HALFTONE_190LPI_ENHANCED = 5701,
            VAL_HALFTONE_212LPI_ENHANCED = 5702,
            VAL_HALFTONE_283LPI_ENHANCED = 5703,
            VAL_HALFTONE_160DPI = 5704,
            VAL_HALFTONE_180DPI = 5705,
            VAL_HALFTONE_210DPI = 5706,
            VAL_HALFTONE_250DPI = 5707,
            /// <summary>
            /// This single member carries both numbers in its name. It is one choice, not a range
            /// to be split.
            /// </summary>
            VAL_HALFTONE_180_250DPI = 5708,

            // CapHighlight = 5750 to 5763
            VAL_HIGHLIGHT_PRINT_RED = 5750,
            /// <summary>
            /// HIGHLIGHT_MAP (5800 to 5813) lists the same colours in the same order exactly 50
            /// higher: red is 5750 and 5800, USE_LOADED is 5763 and 5813. The colorant list at 9960
            /// and the font colours at 11087 follow different orders.
            /// </summary>
            VAL_HIGHLIGHT_PRINT_GREEN = 5751,
            VAL_HIGHLIGHT_PRINT_BLUE = 5752,
            VAL_HIGHLIGHT_PRINT_CYAN = 5753,
            VAL_HIGHLIGHT_PRINT_MAGENTA = 5754,
            VAL_HIGHLIGHT_PRINT_BLACK = 5755,
            VAL_HIGHLIGHT_PRINT_CARDINAL = 5756,
            VAL_HIGHLIGHT_PRINT_ROYAL = 5757,
            VAL_HIGHLIGHT_PRINT_RUBY = 5758,
            VAL_HIGHLIGHT_PRINT_VIOLET = 5759,
            VAL_HIGHLIGHT_PRINT_BROWN = 5760,
            VAL_HIGHLIGHT_PRINT_YELLOW = 5761,
            VAL_HIGHLIGHT_PRINT_OTHER = 5762,
            VAL_HIGHLIGHT_PRINT_USE_LOADED = 5763,

            // CapHighlightMap = 5800 to 5813
            VAL_HIGHLIGHT_MAP_RED = 5800,
            VAL_HIGHLIGHT_MAP_GREEN = 5801,
            VAL_HIGHLIGHT_MAP_BLUE = 5802,
            VAL_HIGHLIGHT_MAP_CYAN = 5803,
            VAL_HIGHLIGHT_MAP_MAGENTA = 5804,
            VAL_HIGHLIGHT_MAP_BLACK = 5805,
            VAL_HIGHLIGHT_MAP_CARDINAL = 5806,
            VAL_HIGHLIGHT_MAP_ROYAL = 5807,
            VAL_HIGHLIGHT_MAP_RUBY = 5808,
            VAL_HIGHLIGHT_MAP_VIOLET = 5809,
            VAL_HIGHLIGHT_MAP_BROWN = 5810,
            VAL_HIGHLIGHT_MAP_YELLOW = 5811,
            VAL_HIGHLIGHT_MAP_OTHER = 5812,
            VAL_HIGHLIGHT_MAP_USE_LOADED = 5813,

            // CapHighlightMapAlg = 5850 to 5855
            VAL_HIGHLIGHT_MAP_ALG_AUTO = 5850,
            VAL_HIGHLIGHT_MAP_ALG_PICT = 5851,
            VAL_HIGHLIGHT_MAP_ALG_PRESENT = 5852,
            VAL_HIGHLIGHT_MAP_ALG_COLORTABL = 5853,
            VAL_HIGHLIGHT_MAP_ALG_COLORTOHIGH = 5854,
            VAL_HIGHLIGHT_MAP_ALG_MONOGRAY = 5855,

            // CapHighlightMismatch = 5900 to 5903
            VAL_HIGHLIGHT_MISMATCH_USECURRENT = 5900,
            VAL_HIGHLIGHT_MISMATCH_HOLD = 5901,
            VAL_HIGHLIGHT_MISMATCH_CANCEL = 5902,
            VAL_HIGHLIGHT_MISMATCH_STOP = 5903,

            // CapCoverPrint = 5950 to 5954
            VAL_COVER_PRINT_NONE = 5950,
            /// <summary>
            /// This group has four cover choices plus COVER_PRINTED. The cover-option group at 7760
            /// to 7764 uses other numbers and splits "both" into same and different.
            /// </summary>
            VAL_COVER_PRINT_FRONT = 5951,
            VAL_COVER_PRINT_BACK = 5952,
            VAL_COVER_PRINT_BOTH = 5953,
            /// <summary>
            /// COVER_PRINTED is named differently from the four placement choices before it but
            /// shares their range.
            /// </summary>
            VAL_COVER_PRINTED = 5954,

            // CapColorEffects = 5970 to 5972
            VAL_COLOR_EFFECTS_COLOR = 5970,
            /// <summary>
            /// COLOR_CORRECTION (11083 to 11085) and UI_COLOR_EFFECTS (11105 to 11107) also start
            /// with colour and then grayscale or monochrome. Their third member is named
            /// differently in each group.
            /// </summary>
            VAL_COLOR_EFFECTS_GRAYSCALE = 5971,
            VAL_COLOR_EFFECTS_CUSTOM_MONO = 5972,

            // CapBlackOverPrint = 5990 to 5991
            VAL_BLACK_OVERPRINT_ON = 5990,
            /// <summary>
            /// ON has the lower value in this pair, the opposite of the booklet pair at 5110.
            /// </summary>
            VAL_BLACK_OVERPRINT_OFF = 5991,

            // CapTrapping = 6000 to 6002
            VAL_TRAPPING_ON = 6000,
            VAL_TRAPPING_OFF = 6001,
            /// <summary>
            /// Trapping has three states; BLACK_ONLY is neither fully on nor off.
            /// </summary>
            VAL_TRAPPING_BLACK_ONLY = 6002,

            // CapSourceRGB = 6010 to 6020
            VAL_SOURCE_RGB_XRXCONSISTENT = 6010,
            VAL_SOURCE_RGB_XRXCONSISTENT_GAMMA = 6011,
            VAL_SOURCE_RGB_SRGB = 6012,
            VAL_SOURCE_RGB_SMPTE = 6013,
            VAL_SOURCE_RGB_APPLE = 6014,
            VAL_SOURCE_RGB_SRGB_VIVID = 6015,
            /// <summary>
            /// 6016 has no member. The range ends at 6020 and user-defined profiles begin at 6021,
            /// so this group has no spare number at its top.
            /// </summary>
            VAL_SOURCE_RGB_NONE = 6017,
            VAL_SOURCE_RGB_BLACK_AND_WHITE = 6018,
            VAL_SOURCE_RGB_AUTOMATIC = 6019,
            VAL_SOURCE_RGB_ADOBE = 6020,

            // CapSourceUserDefinedProfiles = 6021 to 6040
            VAL_SOURCE_USER_DEFINED_VCD_1 = 6021,
            /// <summary>
            /// Profile n is 6020 + n for n from 1 to 20, so VCD_7 is 6027. 6020 belongs to the
            /// source RGB group, so n = 0 has no member.
            /// </summary>
            VAL_SOURCE_USER_DEFINED_VCD_2 = 6022,
            VAL_SOURCE_USER_DEFINED_VCD_3 = 6023,
            VAL_SOURCE_USER_DEFINED_VCD_4 = 6024,
            VAL_SOURCE_USER_DEFINED_VCD_5 = 6025,
            VAL_SOURCE_USER_DEFINED_VCD_6 = 6026,
            VAL_SOURCE_USER_DEFINED_VCD_7 = 6027,
            VAL_SOURCE_USER_DEFINED_VCD_8 = 6028,
            VAL_SOURCE_USER_DEFINED_VCD_9 = 6029,
            VAL_SOURCE_USER_DEFINED_VCD_10 = 6030,
            VAL_SOURCE_USER_DEFINED_VCD_11 = 6031,
            VAL_SOURCE_USER_DEFINED_VCD_12 = 6032,
            VAL_SOURCE_USER_DEFINED_VCD_13 = 6033,
            VAL_SOURCE_USER_DEFINED_VCD_14 = 6034,
            VAL_SOURCE_USER_DEFINED_VCD_15 = 6035,
            VAL_SOURCE_USER_DEFINED_VCD_16 = 6036,
            VAL_SOURCE_USER_DEFINED_VCD_17 = 6037,
            VAL_SOURCE_USER_DEFINED_VCD_18 = 6038,
            VAL_SOURCE_USER_DEFINED_VCD_19 = 6039,
            VAL_SOURCE_USER_DEFINED_VCD_20 = 6040,

            // CapAdjustColor = 6041 to 6049
            VAL_ADJUST_COLOR_VIVID = 6041,
            VAL_ADJUST_COLOR_SIMULATE_LCD_DEPRECATED = 6042,
            VAL_ADJUST_COLOR_SIMULATE_SRGB_DEPRECATED = 6043,
            VAL_ADJUST_COLOR_SRGB_SCIENTIFIC = 6044,
            VAL_ADJUST_COLOR_LCD_DISPLAY = 6045,
            VAL_ADJUST_COLOR_SRGB_DISPLAY = 6046,
            /// <summary>
            /// 6047 to 6049 are named as RGB sources but lie outside 6010 to 6020. A range test on
            /// the source RGB group misses them.
            /// </summary>
            VAL_SOURCE_APPLE_RGB = 6047,
            VAL_SOURCE_COLOR_MATCH_RGB = 6048,
            VAL_SOURCE_RGB_LCD = 6049,

            // CapSourceCMYK = 6060 to 6078
            VAL_SOURCE_CMYK_NATIVE = 6060,
            /// <summary>
            /// Further CMYK sources lie outside 6060 to 6078: 6088 to 6094, 11078, 11079 and 11086.
            /// A range test on this block alone misses them.
            /// </summary>
            VAL_SOURCE_CMYK_SWOP = 6061,
            VAL_SOURCE_CMYK_SWOP_PLUS = 6062,
            VAL_SOURCE_CMYK_COMMERCIAL = 6063,
            VAL_SOURCE_CMYK_FOGRA_GLOSS_COATED = 6064,
            VAL_SOURCE_CMYK_FOGRA_MATTE_COATED = 6065,
            VAL_SOURCE_CMYK_FOGRA_UNCOATED = 6066,
            VAL_SOURCE_CMYK_FOGRA_WEB_OFFSET = 6067,
            VAL_SOURCE_CMYK_FOGRA_PLUS = 6068,
            VAL_SOURCE_CMYK_JAPAN_COLOR_2001_PLUS = 6069,
            VAL_SOURCE_CMYK_JAPAN_COLOR_2001_TYPE_1_ART = 6070,
            VAL_SOURCE_CMYK_JAPAN_COLOR_2001_TYPE_2_MATTE = 6071,
            VAL_SOURCE_CMYK_JAPAN_COLOR_2001_TYPE_3_COATED = 6072,
            VAL_SOURCE_CMYK_JAPAN_COLOR_2001_TYPE_4_UNCOATED = 6073,
            VAL_SOURCE_CMYK_SNAP = 6074,
            VAL_SOURCE_CMYK_EURO_SCALE = 6075,
            VAL_SOURCE_CMYK_JAPAN_COLOR = 6076,
            VAL_SOURCE_CMYK_ISO_COATED = 6077,
            VAL_SOURCE_CMYK_ISO_UNCOATED = 6078,

            // CapSourceSpotColor = 6079
            VAL_SOURCE_SPOT_SPOT_COLOR = 6079,

            // CapOutputColorCorrection = 6080 to 6081
            VAL_OUTPUT_COLOR_CORRECTION_PRESS_MATCH = 6080,
            VAL_OUTPUT_COLOR_CORRECTION_PRNT_SETTING = 6081,

            // CapSourceGray = 6085 to 6086
            VAL_SOURCEG_GRAY_MONOCHROME_GRAPHICS = 6085,
            VAL_SOURCEG_GRAY_MONOCHROME_IMAGES = 6086,

            // CapCustomColorCorrection = 6087
            VAL_CUSTOM_COLOR_CORRECTION = 6087,

            // CapSourceCmyk 2016 = 6088 to 6094
            VAL_SOURCE_CMYK_SWOP_NEW = 6088,
            /// <summary>
            /// The _NEW members are distinct from SWOP (6061) and COMMERCIAL (6063). A setting
            /// holding one does not equal the other.
            /// </summary>
            VAL_SOURCE_CMYK_COMMERCIAL_NEW = 6089,
            VAL_SOURCE_US_SHEET_FED_COATED_CMY = 6090,
            VAL_SOURCE_EUROSCALE_COATED_CMYK = 6091,
            VAL_SOURCE_GRACOL_2006_COATED_CMYK = 6092,
            VAL_SOURCE_ISO_COATED_V2_ECI = 6093,
            /// <summary>
            /// ISO_UNCOATED here (6094) is a different member from SOURCE_CMYK_ISO_UNCOATED (6078),
            /// despite the shared words.
            /// </summary>
            VAL_SOURCE_ISO_UNCOATED = 6094,

            // CapOutputEmulation = 6110 to 6116
            VAL_OUTPUT_EMULATION_NONE = 6110,
            VAL_OUTPUT_EMULATION_SWOP = 6111,
            VAL_OUTPUT_EMULATION_EURO = 6112,
            VAL_OUTPUT_EMULATION_JAPAN = 6113,
            VAL_OUTPUT_EMULATION_ENHANCED_SWOP = 6114,
            VAL_OUTPUT_EMULATION_EURO_MATTE = 6115,
            VAL_OUTPUT_EMULATION_EURO_UNCOATED = 6116,

            // CapOutputDest = 6160
            VAL_OUTPUT_DEST_SYSTEM_SPECIFIED = 6160,

            // CapOutputRendering = 6200 to 6204
            VAL_OUTPUT_RENDERING_SATURATION = 6200,
            /// <summary>
            /// Saturation is the first rendering value here, while in the ICM intent group (5090 to
            /// 5093) saturation comes last.
            /// </summary>
            VAL_OUTPUT_RENDERING_RELATIVE_COLORIMETRIC = 6201,
            VAL_OUTPUT_RENDERING_ABSOLUTE_COLORIMETRIC = 6202,
            VAL_OUTPUT_RENDERING_PERCEPTUAL = 6203,
            VAL_OUTPUT_RENDERING_PURETEXT = 6204,

            // CapFinishing = 6250 to 6300
            VAL_FIN_NONE = 6250,
            /// <summary>
            /// The same finishing operation has a different number in each finishing family:
            /// VAL_FIN_ (6250 to 6300), VAL_FINISHING_ (8020 and later) and VAL_UI_FINISHING_
            /// (10610 and later). Booklet fold, for example, is 6278 and 8039.
            /// </summary>
            VAL_FIN_BOUND = 6251,
            VAL_FIN_BOOKLET_MAKER = 6252,
            VAL_FIN_OFFSET = 6253,
            /// <summary>
            /// Corners run TL, BL, TR, BR, which VAL_FINISHING_1_STAPLE_ (8023) and
            /// VAL_UI_FINISHING_1_STAPLE_ (10980) repeat. A corner therefore keeps its offset: BR
            /// is 6257, 8026 and 10983.
            /// </summary>
            VAL_FIN_1_STAPLE_TL = 6254,
            VAL_FIN_1_STAPLE_BL = 6255,
            VAL_FIN_1_STAPLE_TR = 6256,
            VAL_FIN_1_STAPLE_BR = 6257,
            /// <summary>
            /// Each edge group lists L, T, R, B, so the edge adds 0 to 3 to the group's first
            /// value: 2_STAPLE_B is 6258 + 3 = 6261.
            /// </summary>
            VAL_FIN_2_STAPLE_L = 6258,
            VAL_FIN_2_STAPLE_T = 6259,
            VAL_FIN_2_STAPLE_R = 6260,
            VAL_FIN_2_STAPLE_B = 6261,
            /// <summary>
            /// In this family two-staple comes before centre-staple, but in the VAL_FINISHING_
            /// family centre-staple (8027) comes before two-staple (8031). Offsets between whole
            /// groups do not carry across families.
            /// </summary>
            VAL_FIN_CENTER_STAPLE_L = 6262,
            VAL_FIN_CENTER_STAPLE_T = 6263,
            VAL_FIN_CENTER_STAPLE_R = 6264,
            VAL_FIN_CENTER_STAPLE_B = 6265,
            /// <summary>
            /// Hole-punch positions run PLLT, PTLR, PBLL, PRLB. The coil-punch groups (6287 and
            /// 9725) run PTLR, PBLL, PLLT, PRLB, so a hole-punch offset does not carry over to coil
            /// punch.
            /// </summary>
            VAL_FIN_HOLEPUNCH_PLLT = 6266,
            VAL_FIN_HOLEPUNCH_PTLR = 6267,
            VAL_FIN_HOLEPUNCH_PBLL = 6268,
            VAL_FIN_HOLEPUNCH_PRLB = 6269,
            /// <summary>
            /// The value is 6268 plus the number of holes: 3HOLE is 6271. The VAL_FINISHING_ form
            /// is 8018 + holes and the UI form is 10612 + holes.
            /// </summary>
            VAL_FIN_HOLEPUNCH_2HOLE = 6270,
            VAL_FIN_HOLEPUNCH_3HOLE = 6271,
            VAL_FIN_HOLEPUNCH_4HOLE = 6272,
            VAL_FIN_ZFOLD_HALFSHEET_LB = 6273,
            VAL_FIN_ZFOLD_HALFSHEET_RB = 6274,
            VAL_FIN_BOUND_LEFT = 6275,
            VAL_FIN_BOUND_RIGHT = 6276,
            VAL_FIN_BOOKLET_FOLD_STAPLE = 6277,
            VAL_FIN_BOOKLET_FOLD = 6278,
            VAL_FIN_CFOLD = 6279,
            VAL_FIN_ZFOLD = 6280,
            VAL_FIN_BIFOLD_PI = 6281,
            VAL_FIN_BIFOLD_PO = 6282,
            VAL_FIN_CFOLD_PO = 6283,
            VAL_FIN_ZFOLD_PO = 6284,
            VAL_FIN_4_STAPLE = 6285,
            VAL_FIN_MULTIPLE_STAPLE = 6286,
            /// <summary>
            /// Coil punch starts with PTLR, unlike the hole-punch block above; compare by member,
            /// not by offset from that block.
            /// </summary>
            VAL_FIN_COIL_PUNCH_PTLR = 6287,
            VAL_FIN_COIL_PUNCH_PBLL = 6288,
            VAL_FIN_COIL_PUNCH_PLLT = 6289,
            VAL_FIN_COIL_PUNCH_PRLB = 6290,
            /// <summary>
            /// The edge variants of four and multiple staples come after the plain 4_STAPLE (6285)
            /// and MULTIPLE_STAPLE (6286), which name no edge.
            /// </summary>
            VAL_FIN_4_STAPLE_L = 6291,
            VAL_FIN_4_STAPLE_T = 6292,
            VAL_FIN_4_STAPLE_R = 6293,
            VAL_FIN_4_STAPLE_B = 6294,
            VAL_FIN_MULTI_STAPLE_L = 6295,
            VAL_FIN_MULTI_STAPLE_T = 6296,
            VAL_FIN_MULTI_STAPLE_R = 6297,
            VAL_FIN_MULTI_STAPLE_B = 6298,
            VAL_FIN_HOLEPUNCH_ON = 6299,
            VAL_FIN_BIFOLD_MULTI_PI = 6300,

            // CapSeparator = 6350 to 6352
            VAL_SEPARATOR_SLIPSHEET = 6350,
            /// <summary>
            /// NONE is the middle value, not the first; 6350 is a slip sheet.
            /// </summary>
            VAL_SEPARATOR_NONE = 6351,
            VAL_SEPARATOR_ENDSHEET = 6352,

            // CapJobOffset = 6360 to 6364
            VAL_JOB_OFFSET_NONE = 6360,
            VAL_JOB_OFFSET_JOB = 6361,
            VAL_JOB_OFFSET_SET = 6362,
            VAL_JOB_OFFSET_SUBSET = 6363,
            VAL_JOB_OFFSET_SET_AND_SUBSET = 6364,

            // CapOutputBin 6380 to 6424
            VAL_OUTPUT_BIN_AUTO = 6380,
            /// <summary>
            /// 6387, 6388, 6392, 6406, 6407, 6409 and 6410 have no member. More bins lie outside
            /// 6380 to 6424 (9440, 10290, 10291, 11515 to 11520), so a range test on this block
            /// misses them.
            /// </summary>
            VAL_OUTPUT_BIN_TOP = 6381,
            VAL_OUTPUT_BIN_CENTER = 6382,
            VAL_OUTPUT_BIN_RIGHT_TOP = 6383,
            VAL_OUTPUT_BIN_RIGHT_MIDDLE = 6384,
            VAL_OUTPUT_BIN_RIGHT_BOTTOM = 6385,
            VAL_OUTPUT_BIN_STACKER = 6386,
            VAL_OUTPUT_BIN_MAIN = 6389,
            VAL_OUTPUT_BIN_BOOKLET_MAKER = 6390,
            VAL_OUTPUT_BIN_FINISHER_OUTPUT = 6391,
            /// <summary>
            /// Mailbox n is 6392 + n for n from 1 to 10, so MAILBOX7 is 6399. VAL_MAILBOX_10_BINS
            /// (10338) is a separate member.
            /// </summary>
            VAL_OUTPUT_BIN_MAILBOX1 = 6393,
            VAL_OUTPUT_BIN_MAILBOX2 = 6394,
            VAL_OUTPUT_BIN_MAILBOX3 = 6395,
            VAL_OUTPUT_BIN_MAILBOX4 = 6396,
            VAL_OUTPUT_BIN_MAILBOX5 = 6397,
            VAL_OUTPUT_BIN_MAILBOX6 = 6398,
            VAL_OUTPUT_BIN_MAILBOX7 = 6399,
            VAL_OUTPUT_BIN_MAILBOX8 = 6400,
            VAL_OUTPUT_BIN_MAILBOX9 = 6401,
            VAL_OUTPUT_BIN_MAILBOX10 = 6402,
            /// <summary>
            /// Stackers and trays of this kind are not contiguous (stackers at 6403, 6404, 6411 and
            /// 6421 to 6423; trays at 6412, 6413, 6419 and 6420), so no formula gives their
            /// numbers.
            /// </summary>
            VAL_OUTPUT_BIN_CPSS_STACKER1 = 6403,
            VAL_OUTPUT_BIN_CPSS_STACKER2 = 6404,
            VAL_OUTPUT_BIN_SIDE = 6405,
            VAL_OUTPUT_BIN_CENTER_TOP = 6408,
            VAL_OUTPUT_BIN_CPSS_STACKER3 = 6411,
            VAL_OUTPUT_BIN_CPSS_TRAY1 = 6412,
            VAL_OUTPUT_BIN_CPSS_TRAY2 = 6413,
            VAL_OUTPUT_BIN_LEFT_TOP = 6414,
            VAL_OUTPUT_BIN_BOTTOM = 6415,
            VAL_OUTPUT_BIN_LEFT = 6416,
            VAL_OUTPUT_BIN_RIGHT = 6417,
            VAL_OUTPUT_BIN_FINISHER = 6418,
            VAL_OUTPUT_BIN_CPSS_TRAY3 = 6419,
            VAL_OUTPUT_BIN_CPSS_TRAY4 = 6420,
            VAL_OUTPUT_BIN_CPSS_STACKER4 = 6421,
            VAL_OUTPUT_BIN_CPSS_STACKER5 = 6422,
            VAL_OUTPUT_BIN_CPSS_STACKER6 = 6423,
            VAL_OUTPUT_BIN_EXTERNAL = 6424,

            // CapMediaSizeColor 6430 to 6529
            VAL_MEDIA_SIZE_OPTIONS_LETTER_8_5X11 = 6430,
            /// <summary>
            /// The number pair in each name gives the sheet's two dimensions, with an underscore
            /// between digits standing for a decimal point. LETTER_8_5X11 is 8.5 by 11 inches and
            /// A4_210X297 is 210 by 297 millimetres; the value itself carries no size.
            /// </summary>
            VAL_MEDIA_SIZE_OPTIONS_TABLOID_11X17 = 6431,
            VAL_MEDIA_SIZE_OPTIONS_LEGAL_8_5X14 = 6432,
            VAL_MEDIA_SIZE_OPTIONS_STATEMENT_5_5X8_5 = 6433,
            VAL_MEDIA_SIZE_OPTIONS_EXECUTIVE_7_25X10_5 = 6434,
            VAL_MEDIA_SIZE_OPTIONS_A3_297X420 = 6435,
            VAL_MEDIA_SIZE_OPTIONS_A4_210X297 = 6436,
            VAL_MEDIA_SIZE_OPTIONS_A5_148X210 = 6437,
            VAL_MEDIA_SIZE_OPTIONS_JIS_B4_257X364 = 6438,
            VAL_MEDIA_SIZE_OPTIONS_JIS_B5_182X257 = 6439,
            VAL_MEDIA_SIZE_OPTIONS_FOLIO_8_5X13 = 6440,
            VAL_MEDIA_SIZE_OPTIONS_ENV_10_4_125X9_5 = 6441,
            VAL_MEDIA_SIZE_OPTIONS_ENV_DL_110X220 = 6442,
            VAL_MEDIA_SIZE_OPTIONS_ENV_C5_162X229 = 6443,
            VAL_MEDIA_SIZE_OPTIONS_ENV_C4_229X324 = 6444,
            VAL_MEDIA_SIZE_OPTIONS_ENV_C6_114X162 = 6445,
            VAL_MEDIA_SIZE_OPTIONS_ENV_B5_176X250 = 6446,
            VAL_MEDIA_SIZE_OPTIONS_ENV_MONARCH_3_875X7_5 = 6447,
            VAL_MEDIA_SIZE_OPTIONS_ISO_B4_250X353 = 6448,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_100X148 = 6449,
            VAL_MEDIA_SIZE_OPTIONS_9X11 = 6450,
            VAL_MEDIA_SIZE_OPTIONS_OVERSIZED_TABLOID_12X18 = 6451,
            VAL_MEDIA_SIZE_OPTIONS_A6_105X148 = 6452,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_148X200 = 6453,
            VAL_MEDIA_SIZE_OPTIONS_JIS_B6_128X182 = 6454,
            /// <summary>
            /// ISO_B5 (6455) and ENV_B5 (6446) name the same dimensions but are separate members,
            /// and JIS_B5 (6439) is a third size. Likewise ISO_B4 (6448) differs from JIS_B4
            /// (6438).
            /// </summary>
            VAL_MEDIA_SIZE_OPTIONS_ISO_B5_176X250 = 6455,
            VAL_MEDIA_SIZE_OPTIONS_ENV_A7_5_25X7_25 = 6456,
            VAL_MEDIA_SIZE_OPTIONS_SRA3_320X450 = 6457,
            VAL_MEDIA_SIZE_OPTIONS_OVERSIZED_A4_223X297 = 6458,
            VAL_MEDIA_SIZE_OPTIONS_5X7 = 6459,
            VAL_MEDIA_SIZE_OPTIONS_ISO_B6_125X176 = 6460,
            VAL_MEDIA_SIZE_OPTIONS_8X10 = 6461,
            VAL_MEDIA_SIZE_OPTIONS_INDEXCARD_3X5 = 6462,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_4X6 = 6463,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_4_5X6 = 6464,
            /// <summary>
            /// 6465 and 6498 have no member inside the size block.
            /// </summary>
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_6X9 = 6466,
            VAL_MEDIA_SIZE_OPTIONS_7X10 = 6467,
            VAL_MEDIA_SIZE_OPTIONS_8X13 = 6468,
            VAL_MEDIA_SIZE_OPTIONS_9X14 = 6469,
            VAL_MEDIA_SIZE_OPTIONS_DOCUPAC_9_25X11_75 = 6470,
            VAL_MEDIA_SIZE_OPTIONS_9_5X11 = 6471,
            VAL_MEDIA_SIZE_OPTIONS_2UP_6X9 = 6472,
            VAL_MEDIA_SIZE_OPTIONS_11X15 = 6473,
            VAL_MEDIA_SIZE_OPTIONS_12X18_5 = 6474,
            VAL_MEDIA_SIZE_OPTIONS_12X19 = 6475,
            VAL_MEDIA_SIZE_OPTIONS_12_6X18_5 = 6476,
            VAL_MEDIA_SIZE_OPTIONS_12_6X19_2 = 6477,
            VAL_MEDIA_SIZE_OPTIONS_13X18 = 6478,
            VAL_MEDIA_SIZE_OPTIONS_13X19 = 6479,
            VAL_MEDIA_SIZE_OPTIONS_ISO_B3_353X500 = 6480,
            VAL_MEDIA_SIZE_OPTIONS_OVERSIZED_A5_161X210 = 6481,
            VAL_MEDIA_SIZE_OPTIONS_215X315 = 6482,
            VAL_MEDIA_SIZE_OPTIONS_SRA4_225X320 = 6483,
            /// <summary>
            /// 8K and 16K each have two members with different dimensions, so the paper name alone
            /// does not select one value.
            /// </summary>
            VAL_MEDIA_SIZE_OPTIONS_8K_267X388 = 6484,
            VAL_MEDIA_SIZE_OPTIONS_8K_270X390 = 6485,
            VAL_MEDIA_SIZE_OPTIONS_16K_194X267 = 6486,
            VAL_MEDIA_SIZE_OPTIONS_16K_195X270 = 6487,
            VAL_MEDIA_SIZE_OPTIONS_210X270 = 6488,
            VAL_MEDIA_SIZE_OPTIONS_210X330 = 6489,
            VAL_MEDIA_SIZE_OPTIONS_215X275 = 6490,
            VAL_MEDIA_SIZE_OPTIONS_220X330 = 6491,
            VAL_MEDIA_SIZE_OPTIONS_226X310 = 6492,
            VAL_MEDIA_SIZE_OPTIONS_252X358 = 6493,
            VAL_MEDIA_SIZE_OPTIONS_310X432 = 6494,
            VAL_MEDIA_SIZE_OPTIONS_328X453 = 6495,
            VAL_MEDIA_SIZE_OPTIONS_ENV_6X9 = 6496,
            VAL_MEDIA_SIZE_OPTIONS_ENV_9X12 = 6497,
            VAL_MEDIA_SIZE_OPTIONS_ENV_220X312 = 6499,
            VAL_MEDIA_SIZE_OPTIONS_ENV_OPEN_CAT_6X9 = 6500,
            VAL_MEDIA_SIZE_OPTIONS_ENV_OPEN_CAT_7X10 = 6501,
            VAL_MEDIA_SIZE_OPTIONS_ENV_OPEN_CAT_178X254 = 6502,
            VAL_MEDIA_SIZE_OPTIONS_ENV_OPEN_CAT_C5_162X262 = 6503,
            VAL_MEDIA_SIZE_OPTIONS_215X330 = 6504,
            VAL_MEDIA_SIZE_OPTIONS_5_5X7 = 6505,
            VAL_MEDIA_SIZE_OPTIONS_ENV_5_5_4_375X5_75 = 6506,
            VAL_MEDIA_SIZE_OPTIONS_ENV_6_75_3_625_6_5 = 6507,
            VAL_MEDIA_SIZE_OPTIONS_ENV_CHOUKEI_3_GOU_120X235 = 6508,
            VAL_MEDIA_SIZE_OPTIONS_ENV_CHOUKEI_4_GOU_90X205 = 6509,
            VAL_MEDIA_SIZE_OPTIONS_ENV_9_3_875X8_875 = 6510,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_3_5X5_5 = 6511,
            VAL_MEDIA_SIZE_OPTIONS_8_5X13_4 = 6512,
            VAL_MEDIA_SIZE_OPTIONS_12_99X18 = 6513,
            VAL_MEDIA_SIZE_OPTIONS_12_99X19 = 6514,
            VAL_MEDIA_SIZE_OPTIONS_OVERSIZED_TABLOID_12X17_99 = 6515,
            VAL_MEDIA_SIZE_OPTIONS_8X10_5 = 6516,
            /// <summary>
            /// NAME_CUSTOM, SEF_PAPER_ONLY (6520) and ALL_PAPER_SIZES (6521) sit inside 6430 to
            /// 6529 but are not fixed sheet sizes. Code that treats every value in the range as a
            /// physical size must exclude them.
            /// </summary>
            VAL_MEDIA_SIZE_NAME_CUSTOM = 6517,
            VAL_MEDIA_SIZE_OPTIONS_A4_TAB_225X297 = 6518,
            VAL_MEDIA_SIZE_OPTIONS_ENV_KAKUGATA_2_GOU_240X332 = 6519,
            VAL_MEDIA_SIZE_SEF_PAPER_ONLY = 6520,
            VAL_MEDIA_SIZE_ALL_PAPER_SIZES = 6521,
            VAL_MEDIA_SIZE_OPTIONS_ENV_YOUKEI_2_GOU_114X162 = 6522,
            VAL_MEDIA_SIZE_OPTIONS_ENV_YOUKEI_3_GOU_98X148 = 6523,
            VAL_MEDIA_SIZE_OPTIONS_ENV_YOUKEI_4_GOU_105X235 = 6524,
            VAL_MEDIA_SIZE_OPTIONS_ENV_KAKUGATA_20_GOU_229X324 = 6525,
            VAL_MEDIA_SIZE_OPTIONS_ENV_KAKUGATA_6_GOU_162X229 = 6526,
            VAL_MEDIA_SIZE_OPTIONS_ENV_YOU_CHOUKEI_3_GOU_120X235 = 6527,
            VAL_MEDIA_SIZE_OPTIONS_POSTCARD_4_25X5_5 = 6528,
            VAL_MEDIA_SIZE_OPTIONS_ENV_5_1_2_4_375X5_75 = 6529,

            // To port extra media sizes to Trivalent DFE = 6730 to 6736
            VAL_MEDIA_SIZE_OPTIONS_XRX_CUSTOM = 6730,
            /// <summary>
            /// 6730 to 6736 lie outside the main 6430 to 6529 block, so range tests on that block
            /// miss them. The first three are not fixed sizes.
            /// </summary>
            VAL_MEDIA_SIZE_OPTIONS_TRANSIENT = 6731,
            VAL_MEDIA_SIZE_OPTIONS_MIXED_SIZES = 6732,
            VAL_MEDIA_SIZE_OPTIONS_210X900_BANNER = 6733,
            VAL_MEDIA_SIZE_OPTIONS_297X1200_BANNER = 6734,
            VAL_MEDIA_SIZE_OPTIONS_12_5X18_5 = 6735,
            VAL_MEDIA_SIZE_OPTIONS_216X340 = 6736,

            // CapMediaColor 6750 to 6777
            VAL_MEDIA_COLOR_NO_COLOR = 6750,
            /// <summary>
            /// NO_COLOR (6750) and WHITE (6751) are different members; white is a colour here, not
            /// the absence of one.
            /// </summary>
            VAL_MEDIA_COLOR_WHITE = 6751,
            VAL_MEDIA_COLOR_PINK = 6752,
            VAL_MEDIA_COLOR_YELLOW = 6753,
            VAL_MEDIA_COLOR_BLUE = 6754,
            VAL_MEDIA_COLOR_GREEN = 6755,
            VAL_MEDIA_COLOR_BUFF = 6756,
            VAL_MEDIA_COLOR_GOLDENROD = 6757,
            VAL_MEDIA_COLOR_RED = 6758,
            VAL_MEDIA_COLOR_GRAY = 6759,
            VAL_MEDIA_COLOR_IVORY = 6760,
            VAL_MEDIA_COLOR_ORANGE = 6761,
            VAL_MEDIA_COLOR_OTHER = 6762,
            /// <summary>
            /// Custom colour n is 6763 + n for n from 1 to 10, so CUSTOM_4 is 6767. 6763 itself has
            /// no member.
            /// </summary>
            VAL_MEDIA_COLOR_CUSTOM_1 = 6764,
            VAL_MEDIA_COLOR_CUSTOM_2 = 6765,
            VAL_MEDIA_COLOR_CUSTOM_3 = 6766,
            VAL_MEDIA_COLOR_CUSTOM_4 = 6767,
            VAL_MEDIA_COLOR_CUSTOM_5 = 6768,
            VAL_MEDIA_COLOR_CUSTOM_6 = 6769,
            VAL_MEDIA_COLOR_CUSTOM_7 = 6770,
            VAL_MEDIA_COLOR_CUSTOM_8 = 6771,
            VAL_MEDIA_COLOR_CUSTOM_9 = 6772,
            VAL_MEDIA_COLOR_CUSTOM_10 = 6773,
            /// <summary>
            /// The last four members are not colours, so a list of real paper colours stops at
            /// CUSTOM_10 (6773).
            /// </summary>
            VAL_MEDIA_COLOR_UNKNOWN = 6774,
            VAL_MEDIA_COLOR_DEVICE_DEFAULT = 6775,
            VAL_MEDIA_COLOR_USE_READY = 6776,
            VAL_MEDIA_COLOR_PRINT_TICKET_CUSTOM = 6777,

            // CapMediaType = 6800 to 6893
            VAL_MEDIA_TYPE_STATIONERY = 6800,
            /// <summary>
            /// Two parallel families use the same words with different numbers: VAL_MEDIA_TYPE_
            /// (6800 and later) and VAL_MEDIA_ (9132 and later). Transparency is 6801 and 9134
            /// while labels are 6805 and 9139, so the distance is not fixed and conversion needs an
            /// explicit table.
            /// </summary>
            VAL_MEDIA_TYPE_TRANSPARENCY = 6801,
            VAL_MEDIA_TYPE_TAB_MEDIA = 6802,
            VAL_MEDIA_TYPE_PRE_CUT_TABS = 6803,
            VAL_MEDIA_TYPE_FULL_CUT_TABS = 6804,
            VAL_MEDIA_TYPE_LABELS = 6805,
            VAL_MEDIA_TYPE_ENVELOPE = 6806,
            VAL_MEDIA_TYPE_HEAVYWEIGHT = 6807,
            VAL_MEDIA_TYPE_BOND = 6808,
            VAL_MEDIA_TYPE_OTHER = 6809,
            VAL_MEDIA_TYPE_DEVICE_DEFAULT = 6810,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_BOND = 6811,
            VAL_MEDIA_TYPE_TACK_FILM = 6812,
            VAL_MEDIA_TYPE_STANDARD_LABELS = 6813,
            VAL_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT = 6814,
            VAL_MEDIA_TYPE_GLOSSY_A = 6815,
            VAL_MEDIA_TYPE_GLOSSY_B = 6816,
            VAL_MEDIA_TYPE_STATIONERY_S1 = 6817,
            VAL_MEDIA_TYPE_STATIONERY_RELOADED_S1 = 6818,
            VAL_MEDIA_TYPE_CARDSTOCK_S1 = 6819,
            VAL_MEDIA_TYPE_CARDSTOCK_GLOSSY = 6820,
            VAL_MEDIA_TYPE_LETTERHEAD = 6821,
            VAL_MEDIA_TYPE_CARDSTOCK = 6822,
            /// <summary>
            /// 6823, 6824, 6826 to 6829, 6831 and 6835 to 6837 have no member in the media-type
            /// block.
            /// </summary>
            VAL_MEDIA_TYPE_PHOTOGRAPHIC = 6825,
            VAL_MEDIA_TYPE_STATIONERY_COLORED = 6830,
            VAL_MEDIA_TYPE_STATIONERY_LIGHTWEIGHT = 6832,
            VAL_MEDIA_TYPE_STATIONERY_PRE_PUNCHED = 6833,
            VAL_MEDIA_TYPE_PREPRINTED = 6834,
            VAL_MEDIA_TYPE_SECONDSIDE = 6838,
            VAL_MEDIA_TYPE_RECYCLED = 6839,
            /// <summary>
            /// Custom type n is 6839 + n for n from 1 to 7, so CUSTOM_5 is 6844. 6839 is RECYCLED,
            /// so n = 0 has no member.
            /// </summary>
            VAL_MEDIA_TYPE_CUSTOM_1 = 6840,
            VAL_MEDIA_TYPE_CUSTOM_2 = 6841,
            VAL_MEDIA_TYPE_CUSTOM_3 = 6842,
            VAL_MEDIA_TYPE_CUSTOM_4 = 6843,
            VAL_MEDIA_TYPE_CUSTOM_5 = 6844,
            VAL_MEDIA_TYPE_CUSTOM_6 = 6845,
            VAL_MEDIA_TYPE_CUSTOM_7 = 6846,
            VAL_MEDIA_TYPE_CARDSTOCK_RELOADED = 6851,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_RELOADED = 6853,
            VAL_MEDIA_TYPE_LABELS_HEAVYWEIGHT = 6854,
            VAL_MEDIA_TYPE_LABELS_EXTRA_HEAVYWEIGHT = 6855,
            VAL_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_GLOSSY = 6856,
            VAL_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_GLOSSY_RELOADED = 6857,
            VAL_MEDIA_TYPE_CARDSTOCK_GLOSSY_RELOADED = 6859,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_GLOSSY = 6860,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_GLOSSY_RELOADED = 6861,
            VAL_MEDIA_TYPE_STATIONERY_2 = 6862,
            VAL_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_RELOADED = 6863,
            VAL_MEDIA_TYPE_TEXTURED_SURFACE = 6864,
            VAL_MEDIA_TYPE_ARCHIVAL = 6868,
            VAL_MEDIA_TYPE_CARDSTOCK_POSTCARD = 6869,
            VAL_MEDIA_TYPE_LABELS_PLASTIC = 6870,
            VAL_MEDIA_TYPE_STATIONERY_LIGHTWEIGHT_GLOSSY = 6873,
            VAL_MEDIA_TYPE_STATIONERY_LIGHTWEIGHT_GLOSSY_RELOADED = 6874,
            VAL_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_PRE_PRINTED = 6875,
            VAL_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT = 6877,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT = 6878,
            VAL_MEDIA_TYPE_PRE_CUT_TABS_EMBOSSED = 6879,
            VAL_MEDIA_TYPE_FULL_CUT_TABS_EMBOSSED = 6880,
            VAL_MEDIA_TYPE_ORDERED_STOCK_EMBOSSED = 6881,
            VAL_MEDIA_TYPE_FILM_SYNTHETIC = 6882,
            VAL_MEDIA_TYPE_TEXTURED_EMBOSSED = 6883,
            VAL_MEDIA_TYPE_USE_READY = 6884,
            VAL_MEDIA_TYPE_PRE_CUT_TABS_CARDSTOCK = 6885,
            VAL_MEDIA_TYPE_PRE_CUT_TABS_HEAVYWEIGHT_CARDSTOCK = 6886,
            VAL_MEDIA_TYPE_PRE_CUT_TABS_EXTRA_HEAVYWEIGHT_CARDSTOCK = 6887,
            VAL_MEDIA_TYPE_STATIONERY_LIGHTWEIGHT_PRE_PRINTED = 6888,
            VAL_MEDIA_TYPE_STATIONERY_HEAVYWEIGHT_PRE_PRINTED = 6889,
            /// <summary>
            /// These four lack the TYPE_ word but lie in the media-type range.
            /// VAL_MEDIA_PRE_PRINTED (6890) is a different member from VAL_MEDIA_PREPRINTED (9140).
            /// </summary>
            VAL_MEDIA_PRE_PRINTED = 6890,
            VAL_MEDIA_BLANK = 6891,
            VAL_MEDIA_PRE_PRINTED_LETTERHEAD = 6892,
            VAL_MEDIA_PRE_PRINTED_LETTERHEAD_LEGACY = 6893,


            // CapMediaRecycled = 6910 to 6911
            VAL_MEDIA_RECYCLED_STANDARD = 6910,
            VAL_MEDIA_RECYCLED_NONE = 6911,

            // CapMediaDrilled = 6920 to 6921
            VAL_MEDIA_NOT_DRILLED = 6920,
            VAL_MEDIA_DRILLED = 6921,

            // CapMediaCoating = 6930 to 6935
            VAL_MEDIA_COATING_NONE = 6930,
            /// <summary>
            /// Coating TREATED belongs with these by name but sits at 10971, outside 6930 to 6935.
            /// </summary>
            VAL_MEDIA_COATING_GLOSSY = 6931,
            VAL_MEDIA_COATING_HIGH_GLOSS = 6932,
            VAL_MEDIA_COATING_SEMI_GLOSS = 6933,
            VAL_MEDIA_COATING_SATIN = 6934,
            VAL_MEDIA_COATING_MATTE = 6935,

            // CapMediaSidesCoated = 6980 to 6982
            VAL_MEDIA_SIDES_COATED_UNCOATED = 6980,
            VAL_MEDIA_SIDES_COATED_ONE_SIDED = 6981,
            VAL_MEDIA_SIDES_COATED_TWO_SIDED = 6982,

            // CapMediaUnifiedFinish = 7030 to 7033
            VAL_MEDIA_UF_SMOOTH = 7030,
            /// <summary>
            /// SEMI_ROUGH (7033) comes after ROUGH, so the values do not form a smoothness scale.
            /// </summary>
            VAL_MEDIA_UF_REGULAR = 7031,
            VAL_MEDIA_UF_ROUGH = 7032,
            VAL_MEDIA_UF_SEMI_ROUGH = 7033,

            // CapMediaGrain = 7050 to 7051
            VAL_MEDIA_GRAIN_LONG = 7050,
            VAL_MEDIA_GRAIN_SHORT = 7051,

            // CapTonerSaver = 7060 to 7061
            VAL_TONER_SAVER_ON = 7060,
            VAL_TONER_SAVER_OFF = 7061,

            // CapEmulation = 7070 to 7071
            VAL_EMULATION_NONE = 7070,
            VAL_EMULATION_DT6180 = 7071,

            // CapJobHold = 7090 to 7092
            VAL_JOB_HOLD_INDEFINITE = 7090,
            /// <summary>
            /// INDEFINITE is the lowest value and NO is in the middle, so 7090 is not "no hold".
            /// </summary>
            VAL_JOB_HOLD_NO = 7091,
            VAL_JOB_HOLD_PERSONAL_RELEASE = 7092,

            // CapPageDelivery = 7100 to 7104
            VAL_PAGE_DELIVERY_FACE_UP = 7100,
            VAL_PAGE_DELIVERY_FACE_DOWN = 7101,
            VAL_PAGE_DELIVERY_REVERSE_FACE_UP = 7102,
            VAL_PAGE_DELIVERY_REVERSE_FACE_DOWN = 7103,
            VAL_PAGE_DELIVERY_SYSTEM_SPECIFIED = 7104,

            // CapTraySources = 7120 to 7165
            VAL_TRAY_SOURCE_STANDARD = 7120,
            /// <summary>
            /// The delivery group at 7100 and this tray group have no shared offsets; each keeps
            /// its own range.
            /// </summary>
            VAL_TRAY_SOURCE_MANUAL_PAPER_FEED = 7121,
            VAL_TRAY_SOURCE_MANUAL_ENVELOPE_FEED = 7122,
            VAL_TRAY_SOURCE_LOWER = 7123,
            VAL_TRAY_SOURCE_LARGE_CAPACITY = 7124,
            VAL_TRAY_SOURCE_ENVELOPE_FEED = 7125,
            /// <summary>
            /// Large-capacity tray n is 7124 + n for n from 2 to 22, so LARGE_CAPACITY_10 is 7134.
            /// 7125 is ENVELOPE_FEED, so the unnumbered LARGE_CAPACITY (7124) does not fit the
            /// formula as n = 1.
            /// </summary>
            VAL_TRAY_SOURCE_LARGE_CAPACITY_2 = 7126,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_3 = 7127,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_4 = 7128,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_5 = 7129,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_6 = 7130,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_7 = 7131,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_8 = 7132,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_9 = 7133,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_10 = 7134,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_11 = 7135,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_12 = 7136,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_13 = 7137,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_14 = 7138,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_15 = 7139,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_16 = 7140,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_17 = 7141,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_18 = 7142,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_19 = 7143,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_20 = 7144,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_21 = 7145,
            VAL_TRAY_SOURCE_LARGE_CAPACITY_22 = 7146,
            VAL_TRAY_SOURCE_TOP = 7147,
            /// <summary>
            /// AUTO (7148) and AUTOMATIC (7165) are distinct members, and VAL_TRAY_SOURCE_MANUAL
            /// lies far away at 9163.
            /// </summary>
            VAL_TRAY_SOURCE_AUTO = 7148,
            VAL_TRAY_SOURCE_MIDDLE = 7149,
            VAL_TRAY_SOURCE_SIDE = 7150,
            VAL_TRAY_SOURCE_BYPASS = 7151,
            /// <summary>
            /// Tray n is 7152 + n for n from 1 to 9, so TRAY_SOURCE_4 is 7156. 7152 has no member.
            /// </summary>
            VAL_TRAY_SOURCE_1 = 7153,
            VAL_TRAY_SOURCE_2 = 7154,
            VAL_TRAY_SOURCE_3 = 7155,
            VAL_TRAY_SOURCE_4 = 7156,
            VAL_TRAY_SOURCE_5 = 7157,
            VAL_TRAY_SOURCE_6 = 7158,
            VAL_TRAY_SOURCE_7 = 7159,
            VAL_TRAY_SOURCE_8 = 7160,
            VAL_TRAY_SOURCE_9 = 7161,
            VAL_TRAY_SOURCE_HCF = 7162,
            VAL_TRAY_SOURCE_LARGEFMT = 7163,
            VAL_TRAY_SOURCE_SMALLFMT = 7164,
            VAL_TRAY_SOURCE_AUTOMATIC = 7165,

            // CapWatermarkTraySwitching = 7170 to 7172
            VAL_WATERMARK_BACKGROUND = 7170,
            /// <summary>
            /// The annotation layer uses the same three words at 10854, 10857 and 10858. Two
            /// unrelated members sit between them, so the distance is not fixed.
            /// </summary>
            VAL_WATERMARK_FOREGROUND = 7171,
            VAL_WATERMARK_BLENDED = 7172,

            // CapWatermarkType = 7200 to 7202
            VAL_WATERMARK_TYPE_NONE = 7200,
            VAL_WATERMARK_TYPE_BITMAP = 7201,
            VAL_WATERMARK_TYPE_TEXT = 7202,

            /// <summary>
            /// These annotation types continue right after the watermark types but lie beyond the
            /// 7200 to 7202 range named above. A range test on that heading excludes them, and
            /// "text" exists as both 7202 and 7203.
            /// </summary>
            VAL_ANNOTATION_TYPE_TEXT = 7203,
            VAL_ANNOTATION_TYPE_TIMESTAMP = 7204,
            VAL_ANNOTATION_TYPE_PICTURE = 7205,
            VAL_ANNOTATION_TYPE_BATES_STAMP = 7206,
            VAL_ANNOTATION_TYPE_PAGE_NUMBERS = 7207,

            // CapWatermarkDrawMode = 7220 to 7223
            VAL_WATERMARK_DRAWMODE_NONE = 7220,
            VAL_WATERMARK_DRAWMODE_DRAFT = 7221,
            VAL_WATERMARK_DRAWMODE_CONFIDENTIAL = 7222,
            VAL_WATERMARK_DRAWMODE_COPY = 7223,

            // CapPageLayout = 7240 to 7245
            VAL_PAGE_LAYOUT_NUP_1 = 7240,
            /// <summary>
            /// The value is not the page count: pages per sheet run 1, 2, 4, 6, 9, 16 at offsets 0
            /// to 5. The CONFIG_ group (10140) and UI_BNUP_ group (10662) use the same order, so
            /// 4-up is 7242, 10142 and 10664.
            /// </summary>
            VAL_PAGE_LAYOUT_NUP_2 = 7241,
            VAL_PAGE_LAYOUT_NUP_4 = 7242,
            VAL_PAGE_LAYOUT_NUP_6 = 7243,
            VAL_PAGE_LAYOUT_NUP_9 = 7244,
            VAL_PAGE_LAYOUT_NUP_16 = 7245,

            // CapImageScaling = 7260 to 7262
            VAL_AUTO_SCALE = 7260,
            VAL_NO_SCALE = 7261,
            VAL_MANUAL_SCALE = 7262,

            // CapSavedSettings = 7280 to 7283
            VAL_SAVED_SETTINGS_DRIVER_DEFAULTS = 7280,
            /// <summary>
            /// The context group at 9775 lists admin, user, app and explorer app, with no driver
            /// entry. Admin is 7281 here but 9775 there, so no offset converts between them.
            /// </summary>
            VAL_SAVED_SETTINGS_ADMIN_DEFAULTS = 7281,
            VAL_SAVED_SETTINGS_USER_DEFAULTS = 7282,
            VAL_SAVED_SETTINGS_APPLICATION_DEFAULTS = 7283,

            // CapOSType = 7330 to 7349
            VAL_OS_NT4 = 7330,
            /// <summary>
            /// Values are not in release order: VAL_OS_NEWER (7343) sits between the server 2008
            /// and Windows 8 entries, and 8.1 is at 10822 and 10823. The 32-bit and 64-bit members
            /// do not alternate consistently either, so neither order nor parity identifies the
            /// version or width.
            /// </summary>
            VAL_OS_WIN2000 = 7331,
            VAL_OS_WINXP = 7332,
            VAL_OS_DOTNETSERVER = 7333,
            VAL_OS_OTHER = 7334,
            VAL_OS_VISTA = 7335,
            VAL_OS_WINXP64 = 7336,
            VAL_OS_DOTNETSERVER64 = 7337,
            VAL_OS_VISTA64 = 7338,
            VAL_OS_WIN7_32 = 7339,
            VAL_OS_WIN7_64 = 7340,
            VAL_OS_WINSERVER2008_32 = 7341,
            VAL_OS_WINSERVER2008_64 = 7342,
            VAL_OS_NEWER = 7343,
            VAL_OS_WIN8_32 = 7344,
            VAL_OS_WIN8_64 = 7345,
            VAL_OS_WINSERVER2012_32 = 7346,
            VAL_OS_WINSERVER2012_64 = 7347,
            VAL_OS_WIN10_32 = 7348,
            VAL_OS_WIN10_64 = 7349,

            // CapDriverProperty = 7360 to 7451
            VAL_PRINTDRIVER_PCLXL = 7360,
            /// <summary>
            /// The names split 7360 to 7451 into four sets: page description language 7360 to 7366,
            /// base driver 7390 to 7394, colour capability 7420 and 7421, and inbox 7450 and 7451.
            /// A value from one set says nothing about the others.
            /// </summary>
            VAL_PRINTDRIVER_PCL5 = 7361,
            VAL_PRINTDRIVER_RASTER = 7362,
            VAL_PRINTDRIVER_PS = 7363,
            VAL_PRINTDRIVER_XPS = 7364,
            VAL_PRINTDRIVER_PDF = 7365,
            VAL_PRINTDRIVER_PCLM = 7366,
            VAL_PRINTDRIVER_BASE_UNIDRV4 = 7390,
            VAL_PRINTDRIVER_BASE_UNIDRV5 = 7391,
            VAL_PRINTDRIVER_BASE_PSCRIPT4 = 7392,
            VAL_PRINTDRIVER_BASE_PSCRIPT5 = 7393,
            VAL_PRINTDRIVER_BASE_XPSDRV = 7394,
            VAL_PRINTDRIVER_COLORCAPABILITY_COLOR = 7420,
            VAL_PRINTDRIVER_COLORCAPABILITY_MONO = 7421,
            VAL_PRINTDRIVER_INBOX = 7450,
            VAL_PRINTDRIVER_NOTINBOX = 7451,

            // CapAnchorPoint = 7460 to 7468
            VAL_ANCHOR_POINT_TOP_LEFT = 7460,
            /// <summary>
            /// The left column comes first (top, middle, bottom), then the right column, then the
            /// centre column, so BOTTOM_RIGHT is 7460 + 3 + 2 = 7465.
            /// </summary>
            VAL_ANCHOR_POINT_LEFT = 7461,
            VAL_ANCHOR_POINT_BOTTOM_LEFT = 7462,
            VAL_ANCHOR_POINT_TOP_RIGHT = 7463,
            VAL_ANCHOR_POINT_RIGHT = 7464,
            VAL_ANCHOR_POINT_BOTTOM_RIGHT = 7465,
            VAL_ANCHOR_POINT_TOP = 7466,
            VAL_ANCHOR_POINT_CENTER = 7467,
            VAL_ANCHOR_POINT_BOTTOM = 7468,

            // CapOnOff = 7480 to 7481
            VAL_ON = 7480,
            /// <summary>
            /// These generic on/off values differ from the feature-specific pairs. A feature
            /// storing VAL_TONER_SAVER_ON (7060) will never equal VAL_ON (7480).
            /// </summary>
            VAL_OFF = 7481,

            // capUnits = 7490 to 7492
            VAL_UNITS_SYSTEM_DEFAULT = 7490,
            VAL_UNITS_MILLIMETERS = 7491,
            VAL_UNITS_INCHES = 7492,

            // CapInputTrayStatus 7560 to 7572
            VAL_INPUT_TRAY_STATUS_DISABLED = 7560,
            /// <summary>
            /// Statuses are in alphabetical order with UNKNOWN last, so the value carries no
            /// severity. EMPTY (7561) is lower than READY (7569) only by spelling.
            /// </summary>
            VAL_INPUT_TRAY_STATUS_EMPTY = 7561,
            VAL_INPUT_TRAY_STATUS_JAMMED = 7562,
            VAL_INPUT_TRAY_STATUS_LIFTING = 7563,
            VAL_INPUT_TRAY_STATUS_LOW = 7564,
            VAL_INPUT_TRAY_STATUS_MISSING = 7565,
            VAL_INPUT_TRAY_STATUS_NOT_LOW = 7566,
            VAL_INPUT_TRAY_STATUS_NOT_READY = 7567,
            VAL_INPUT_TRAY_STATUS_OPEN = 7568,
            VAL_INPUT_TRAY_STATUS_READY = 7569,
            VAL_INPUT_TRAY_STATUS_STOCK_MISMATCH = 7570,
            VAL_INPUT_TRAY_STATUS_WARMING = 7571,
            VAL_INPUT_TRAY_STATUS_UNKNOWN = 7572,

            // CapOutlines = 7610 to 7611
            VAL_OUTLINES_ON = 7610,
            VAL_OUTLINES_OFF = 7611,

            // CapJobAccountingSystems = 7620 to 7631
            VAL_JOB_ACCT_SYSTEM_NONE= 7620,
            /// <summary>
            /// NONE is the lowest value. The later variants at 7628 to 7631 are distinct systems
            /// and not modifiers of the earlier ones.
            /// </summary>
            VAL_JOB_ACCT_SYSTEM_STANDARD = 7621,
            VAL_JOB_ACCT_SYSTEM_NETWORK = 7622,
            VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY = 7623,
            VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY = 7624,
            VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY = 7625,
            VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT = 7626,
            VAL_JOB_ACCT_SYSTEM_GREEN_ALL = 7627,
            VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN = 7628,
            VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN = 7629,
            VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN = 7630,
            VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN = 7631,

            // capAcctPrompts = 7640 to 7682
            VAL_ACCT_PROMPT_NEVER = 7640,
            /// <summary>
            /// Each tens block holds one setting: prompts 7640 to 7648, saved IDs 7650, masked user
            /// ID 7660, masked account ID 7670 and account kind 7680. The option values at 7642,
            /// 7643 and 7648 are interleaved with the prompts, and 7649 has no member.
            /// </summary>
            VAL_ACCT_PROMPT_EVERY_JOB = 7641,
            VAL_JOB_ACCT_FDI_OPTION_NOT_INSTALLED = 7642,
            VAL_JOB_ACCT_FDI_OPTION_INSTALLED = 7643,
            VAL_ACCT_PROMPT_FOR_COLOR = 7644,
            VAL_ACCT_PROMPT_FOR_FAX = 7645,
            VAL_ACCT_PROMPT_NOT_FOR_BLACK_WHITE = 7646,
            VAL_ACCT_PROMPT_FOR_COLOR_AND_FAX = 7647,
            VAL_JOB_ACCT_FDI_OPTION_NONE_DO_NOT_USE = 7648,
            VAL_ACCT_SAVE_IDS_ON = 7650,
            VAL_ACCT_SAVE_IDS_OFF = 7651,
            VAL_ACCT_MASK_USER_ID_ON = 7660,
            VAL_ACCT_MASK_USER_ID_OFF = 7661,
            VAL_ACCT_MASK_ACCOUNT_ID_ON = 7670,
            VAL_ACCT_MASK_ACCOUNT_ID_OFF = 7671,
            VAL_ACCT_DEFAULT_GROUP_ACCOUNT = 7680,
            VAL_ACCT_GENERAL_ACCOUNT = 7681,
            VAL_ACCT_GROUP_ACCOUNT = 7682,

            // CapPrintRateUnit = 7700 to 7703
            VAL_PRINTRATEUNIT_PPM = 7700,
            VAL_PRINTRATEUNIT_CPS = 7701,
            VAL_PRINTRATEUNIT_LPM = 7702,
            VAL_PRINTRATEUNIT_IPM = 7703,

            // capStaple = 7720 to 7721
            VAL_STAPLE_ON = 7720,
            /// <summary>
            /// The staple-count configuration values (10120 to 10123) are a separate setting from
            /// this on/off pair.
            /// </summary>
            VAL_STAPLE_OFF = 7721,

            // CapBidi = 7750 to 7752
            VAL_BIDI_AUTO = 7750,
            /// <summary>
            /// VAL_DEV_BIDI_ (11025), VAL_UI_BIDI_ (11023) and VAL_IPP_BIDI_ (11458) are further,
            /// separately numbered bidirectional settings.
            /// </summary>
            VAL_BIDI_OFF = 7751,
            VAL_BIDI_MANUAL = 7752,

            // CapCoverOption = 7760 to 7764 
            VAL_COVER_OPTION_NONE = 7760,
            /// <summary>
            /// "Both" is split into same and different covers here, unlike the cover-print group at
            /// 5950.
            /// </summary>
            VAL_COVER_FRONT_ONLY = 7761,
            VAL_COVER_BACK_ONLY = 7762,
            VAL_COVER_BOTH_SAME = 7763,
            VAL_COVER_BOTH_DIFFERENT = 7764,

            // CapInsertSheet = 7770 to 7771
            VAL_INSERT_AFTER_PAGE = 7770,
            VAL_INSERT_BEFORE_PAGE_1 = 7771,

            /// <summary>
            /// From here on no headings mark the groups. Members of one setting share a name prefix
            /// but are often scattered, so find them by name rather than by range.
            /// </summary>
            VAL_TRAYS_INSTALLED = 7780,
            VAL_TRAYS_NOT_INSTALLED = 7781,
            /// <summary>
            /// The tray count cannot be computed from the value. One tray is 8881, two 7782, three
            /// 7871, four 7783, five 7867, six 8882 and seven 10949.
            /// </summary>
            VAL_2_PAPER_TRAYS = 7782,
            VAL_4_PAPER_TRAYS = 7783,
            VAL_1_EXTRA_PAPER_TRAY = 7784,
            VAL_2_EXTRA_PAPER_TRAYS = 7785,
            VAL_3_EXTRA_PAPER_TRAYS = 7786,
            /// <summary>
            /// Output delivery units are spread over 7787 to 7979, 8885 to 8896, 9890, 9998, 10287
            /// to 10293, 10341, 10342, 10609 and 11020. No single range covers them all.
            /// </summary>
            VAL_OUTPUT_DELIVERY_UNIT_INSTALLED = 7787,
            VAL_OUTPUT_DELIVERY_UNIT_NOT_INSTALLED = 7788,
            VAL_OUTPUT_DELIVERY_UNIT_OFFSET_CATCH_TRAY = 7789,
            VAL_OUTPUT_DELIVERY_UNIT_SIMPLE_CATCH_TRAY = 7790,
            VAL_OUTPUT_DELIVERY_UNIT_OCT_MAILBOX = 7791,
            VAL_OUTPUT_DELIVERY_UNIT_SCT_MAILBOX = 7792,
            VAL_OUTPUT_DELIVERY_UNIT_OCT_MAILBOX_STAPLER = 7793,
            VAL_OUTPUT_DELIVERY_UNIT_SCT_MAILBOX_STAPLER = 7794,
            VAL_OUTPUT_DELIVERY_UNIT_BASIC_OFFICE_FINISHER = 7795,
            VAL_OUTPUT_DELIVERY_UNIT_OFFICE_FINISHER = 7796,
            VAL_OUTPUT_DELIVERY_UNIT_ADVANCED_OFFICE_FINISHER = 7797,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_FINISHER = 7798,
            VAL_OUTPUT_DELIVERY_UNIT_PROFESSIONAL_FINISHER = 7799,
            VAL_OUTPUT_DELIVERY_UNIT_DFA_COMPLIANT = 7800,
            VAL_OUTPUT_DELIVERY_UNIT_HCS = 7801,
            VAL_OUTPUT_DELIVERY_UNIT_ENHANCED_HCS = 7802,
            VAL_OUTPUT_DELIVERY_UNIT_HCSS = 7803,
            VAL_OUTPUT_DELIVERY_UNIT_HVF = 7804,
            VAL_OUTPUT_DELIVERY_UNIT_HVF_BM = 7805,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_FINISHER_D = 7807,
            VAL_OUTPUT_DELIVERY_UNIT_ADVANCED_FINISHER_D = 7808,
            VAL_OUTPUT_DELIVERY_UNIT_PROFESSIONAL_FINISHER_D = 7809,
            VAL_OUTPUT_DELIVERY_UNIT_PRODUCTION_FINISHER_D = 7810,
            VAL_OUTPUT_DELIVERY_UNIT_ADVANCED_FINISHER_C = 7811,
            VAL_OUTPUT_DELIVERY_UNIT_PROFESSIONAL_FINISHER_C = 7812,
            VAL_OUTPUT_DELIVERY_UNIT_SBM = 7813,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_FINISHER_MAIN = 7814,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_FINISHER_SB = 7815,
            VAL_OUTPUT_DELIVERY_UNIT_DFA_COMPLIANT_MAIN = 7816,
            VAL_OUTPUT_DELIVERY_UNIT_DFA_COMPLIANT_SB = 7817,
            VAL_OUTPUT_DELIVERY_UNIT_DFA_COMPLIANT_CUSTOM = 7818,
            VAL_OUTPUT_DELIVERY_UNIT_EHCS_80 = 7819,
            VAL_OUTPUT_DELIVERY_UNIT_EHCSS_80 = 7820,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_AND_DFA = 7821,
            VAL_OUTPUT_DELIVERY_UNIT_CSS = 7822,
            VAL_OUTPUT_DELIVERY_UNIT_MFF_PROFESSIONAL = 7824,
            VAL_OUTPUT_DELIVERY_UNIT_BFM = 7825,
            VAL_OUTPUT_DELIVERY_UNIT_FTM = 7826,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM = 7827,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_FTM = 7828,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_FTM = 7829,
            /// <summary>
            /// The stacked and per-sheet punch configurations have their own members later at 10280
            /// to 10282, and UNKNOWN comes first here.
            /// </summary>
            VAL_HOLE_PUNCH_UNKNOWN = 7830,
            VAL_HOLE_PUNCH_NOT_INSTALLED = 7831,
            VAL_HOLE_PUNCH_3_HOLE_STACK = 7832,
            VAL_HOLE_PUNCH_2_AND_4_HOLE_STACK = 7833,
            VAL_HOLE_PUNCH_2_AND_3_HOLE_STACK = 7834,
            VAL_BOOKLET_MODULE_INSTALLED = 7835,
            VAL_BOOKLET_MODULE_NOT_INSTALLED = 7836,
            /// <summary>
            /// Memory sizes are not sorted by value: 1024M is 7843, 96M is 7876, 80M is 9448 and
            /// 160M is 9575. Sort by the size in the name, not by the enum value.
            /// </summary>
            VAL_MEMORY_128M = 7837,
            VAL_MEMORY_256M = 7838,
            VAL_MEMORY_384M = 7839,
            VAL_MEMORY_512M = 7840,
            VAL_MEMORY_640M = 7841,
            VAL_MEMORY_768M = 7842,
            VAL_MEMORY_1024M = 7843,
            VAL_PHASER_MODULE_DN = 7844,
            VAL_PHASER_MODULE_GX = 7845,
            VAL_PHASER_MODULE_DX = 7846,
            VAL_PHASER_MODULE_B = 7847,
            VAL_PHASER_MODULE_N = 7848,
            VAL_PHASER_MODULE_DT = 7849,
            /// <summary>
            /// NOT_INSTALLED is the lower value here, the reverse of the tray pair at 7780.
            /// </summary>
            VAL_HARD_DRIVE_NOT_INSTALLED = 7858,
            VAL_HARD_DRIVE_INSTALLED = 7859,
            VAL_DUPLEX_UNIT_NOT_INSTALLED = 7860,
            VAL_DUPLEX_UNIT_INSTALLED = 7861,
            VAL_HOLE_PUNCH_2_3_4_HOLE_STACK = 7862,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_B = 7864,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_C = 7865,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_C_BK = 7866,
            VAL_5_PAPER_TRAYS = 7867,
            VAL_5_PAPER_TRAYS_HC_TANDEM = 7868,
            VAL_EXTRA_TRAYS_NOT_INSTALLED = 7869,
            VAL_HOLE_PUNCH_4_HOLE_STACK = 7870,
            VAL_3_PAPER_TRAYS = 7871,
            VAL_OUTPUT_DELIVERY_UNIT_SBM_FOLDER = 7872,
            VAL_OUTPUT_DELIVERY_UNIT_PH_STACKER = 7873,
            VAL_OUTPUT_DELIVERY_UNIT_PH_ADVANCED = 7874,
            VAL_OUTPUT_DELIVERY_UNIT_PH_PROFESSIONAL = 7875,
            VAL_MEMORY_96M = 7876,
            VAL_MEMORY_64M = 7877,
            VAL_MEMORY_48M = 7878,
            VAL_HOLE_PUNCH_2_HOLE_STACK = 7879,
            VAL_HOLE_PUNCH_2_AND_4_HOLE = 7880,
            VAL_HOLE_PUNCH_2_AND_3_HOLE = 7881,
            VAL_PHASER_MODULE_S = 7882,
            VAL_PHASER_MODULE_X = 7883,
            VAL_PHASER_MODULE_XF = 7884,
            /// <summary>
            /// 7892 has no member, and NONE is 7904 rather than the first value, so 7890 means
            /// normal print.
            /// </summary>
            VAL_JOB_TYPE_NORMAL_PRINT = 7890,
            VAL_JOB_TYPE_SECURE_PRINT = 7891,
            VAL_JOB_TYPE_DELAYED_PRINT = 7893,
            VAL_JOB_TYPE_FAX_DEPRECATED = 7894,
            VAL_JOB_TYPE_SAVE = 7895,
            VAL_JOB_TYPE_PRINT_AND_SAVE = 7896,
            VAL_JOB_TYPE_PERSONAL_PRINT = 7897,
            VAL_JOB_TYPE_PERSONAL_SAVED_PRINT = 7898,
            VAL_JOB_TYPE_PROOF_PRINT = 7899,
            VAL_JOB_TYPE_SAVED_PRINT = 7900,
            VAL_JOB_TYPE_PRINT_WITH = 7901,
            VAL_JOB_TYPE_HOLD = 7902,
            VAL_JOB_TYPE_CREATE_BACKGROUND_FORM = 7903,
            VAL_JOB_TYPE_NONE = 7904,
            VAL_JOB_TYPE_PROOF_PRINT_WITH_JOB_NAME = 7905,
            VAL_FAX_OUT_NOT_INSTALLED = 7920,
            VAL_FAX_OUT_INSTALLED = 7921,
            VAL_FAX_WITH_SIP = 7922,
            VAL_FAX_EMAIL_NOTIFICATION_NOT_INSTALLED = 7923,
            VAL_FAX_EMAIL_NOTIFICATION_INSTALLED = 7924,
            VAL_OUTPUT_DELIVERY_UNIT_MFF_PROFESSIONAL_PLUS = 7942,
            VAL_OUTPUT_DELIVERY_UNIT_FTMS = 7943,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_FTMS = 7944,
            VAL_OUTPUT_DELIVERY_UNIT_FTMS_FTMS = 7945,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_FTMS_FTMS = 7946,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_FTMS = 7947,
            VAL_OUTPUT_DELIVERY_UNIT_PH_PROFESSIONAL_2 = 7948,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS = 7949,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_DFA = 7950,
            VAL_OUTPUT_DELIVERY_UNIT_D3_CLASS_FINISHER_HCS_HCS = 7951,
            VAL_OUTPUT_DELIVERY_UNIT_PSK = 7952,
            VAL_OUTPUT_DELIVERY_UNIT_PSK_PSK = 7953,
            VAL_OUTPUT_DELIVERY_UNIT_PSK_PSK_PSK = 7954,
            VAL_OUTPUT_DELIVERY_UNIT_PSK_PSK_PSK_PSK = 7955,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_PSK = 7956,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_PSK_PSK = 7957,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_PSK_PSK_PSK = 7958,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_PSK_PSK_PSK_PSK = 7959,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_PSK = 7960,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_PSK_PSK = 7961,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_PSK_PSK_PSK = 7962,
            VAL_OUTPUT_DELIVERY_UNIT_BFM_BFM_PSK_PSK_PSK_PSK = 7963,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_ADVANCED_FINISHER = 7964,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_PROFESSIONAL_FINISHER = 7965,
            VAL_OUTPUT_DELIVERY_UNIT_BUSINESS_READY_FINISHER = 7966,
            VAL_OUTPUT_DELIVERY_UNIT_BUSINESS_READY_BOOKLET_FINISHER = 7967,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_PSK = 7968,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_PSK_PSK = 7969,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_PSK_PSK_PSK = 7970,
            VAL_OUTPUT_DELIVERY_UNIT_PR_FINISHER = 7971,
            VAL_OUTPUT_DELIVERY_UNIT_PR_FINISHER_FTM = 7972,
            VAL_OUTPUT_DELIVERY_UNIT_PR_FINISHER_BOOKLET_MAKER = 7973,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_PR_FINISHER = 7974,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_PR_FINISHER_BOOKLET_MAKER = 7975,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_PR_FINISHER_FTM = 7976,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_PR_FINISHER = 7977,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_PR_FINISHER_BOOKLET_MAKER = 7978,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_PR_FINISHER_FTM = 7979,
            VAL_MARGINS_STANDARD = 8010,
            VAL_MARGINS_NONE = 8011,
            VAL_MARGINS_XRX_PS_CONSISTENT_PAGINATION = 8012,
            /// <summary>
            /// This family has no members at 8048, 8051 to 8057, 8066 and 8067. Its four-staple
            /// edges (10242), coil punch (9725), HOLE_PUNCH_ON (10669) and two Z-fold half-sheet
            /// values (10809, 10810) lie outside 8020 to 8068.
            /// </summary>
            VAL_FINISHING_2_HOLE_PUNCH = 8020,
            VAL_FINISHING_3_HOLE_PUNCH = 8021,
            VAL_FINISHING_4_HOLE_PUNCH = 8022,
            VAL_FINISHING_1_STAPLE_TL = 8023,
            VAL_FINISHING_1_STAPLE_BL = 8024,
            VAL_FINISHING_1_STAPLE_TR = 8025,
            VAL_FINISHING_1_STAPLE_BR = 8026,
            /// <summary>
            /// In this family centre-staple comes before two-staples, while VAL_FIN_ puts
            /// two-staple first. Edges still run L, T, R, B within each group of four.
            /// </summary>
            VAL_FINISHING_CENTER_STAPLE_L = 8027,
            VAL_FINISHING_CENTER_STAPLE_T = 8028,
            VAL_FINISHING_CENTER_STAPLE_R = 8029,
            VAL_FINISHING_CENTER_STAPLE_B = 8030,
            VAL_FINISHING_2_STAPLES_L = 8031,
            VAL_FINISHING_2_STAPLES_T = 8032,
            VAL_FINISHING_2_STAPLES_R = 8033,
            VAL_FINISHING_2_STAPLES_B = 8034,
            VAL_FINISHING_HOLE_PUNCH_PLLT = 8035,
            VAL_FINISHING_HOLE_PUNCH_PTLR = 8036,
            VAL_FINISHING_HOLE_PUNCH_PBLL = 8037,
            VAL_FINISHING_HOLE_PUNCH_PRLB = 8038,
            VAL_FINISHING_BOOKLET_FOLD = 8039,
            /// <summary>
            /// The fold order here (C, Z, bi inside, then bi, C, Z outside) differs from VAL_FIN_
            /// (6279 to 6284), so offsets cannot be copied between the families.
            /// </summary>
            VAL_FINISHING_C_FOLD_PI = 8040,
            VAL_FINISHING_Z_FOLD_PI = 8041,
            VAL_FINISHING_BI_FOLD_PI = 8042,
            VAL_FINISHING_BI_FOLD_PO = 8043,
            VAL_FINISHING_C_FOLD_PO = 8044,
            VAL_FINISHING_Z_FOLD_PO = 8045,
            VAL_FINISHING_Z_FOLD_HALFSHEET_LB = 8046,
            VAL_FINISHING_Z_FOLD_HALFSHEET_RB = 8047,
            VAL_FINISHING_BIND_LEFT = 8049,
            VAL_FINISHING_BIND_RIGHT = 8050,
            VAL_FINISHING_BI_FOLD_MULTI_PO = 8058,
            VAL_FINISHING_BOOKLET_FOLD_STAPLE = 8059,
            VAL_FINISHING_BOOKLET_NONE = 8060,
            /// <summary>
            /// These count-only values ignore position; NO_STAPLE comes last (8065), not first.
            /// </summary>
            VAL_FINISHING_1_STAPLE = 8061,
            VAL_FINISHING_2_STAPLES = 8062,
            VAL_FINISHING_4_STAPLES = 8063,
            VAL_FINISHING_MULTI_STAPLES = 8064,
            VAL_FINISHING_NO_STAPLE = 8065,
            VAL_FINISHING_BI_FOLD_MULTI_PI = 8068,
            VAL_COLLATION_SEL_USE_APPLICATION = 8090,
            VAL_COLLATION_SEL_PRINTER_DEFAULT = 8091,
            VAL_COLLATION_SEL_COLLATED = 8092,
            VAL_COLLATION_SEL_UNCOLLATED = 8093,
            /// <summary>
            /// 8101, 8103 and 8104 have no member, and SUPER_G3 sits far away at 9805.
            /// </summary>
            VAL_LANFAX_SPEED_FORCED = 8100,
            VAL_LANFAX_SPEED_G3 = 8102,
            VAL_LANFAX_SPEED_G3_AUTO = 8105,
            VAL_LANFAX_SPEED_G3_FIXED = 8106,
            VAL_LANFAX_SPEED_G3_FIXED_INTERNATIONAL = 8107,
            VAL_LANFAX_SPEED_G3_INTERNATIONAL = 8108,
            VAL_LANFAX_SPEED_G4_AUTO = 8109,
            /// <summary>
            /// Resolution rises with the value, from STANDARD (8110) to ULTRAFINE (8113).
            /// </summary>
            VAL_LANFAX_RESOLUTION_STANDARD = 8110,
            VAL_LANFAX_RESOLUTION_FINE = 8111,
            VAL_LANFAX_RESOLUTION_SUPERFINE = 8112,
            VAL_LANFAX_RESOLUTION_ULTRAFINE = 8113,
            VAL_PS_PASS_THROUGH_DISABLED = 8120,
            VAL_PS_PASS_THROUGH_ENABLED = 8121,
            VAL_SEPARATOR_END_OF_JOB = 8130,
            VAL_SEPARATOR_END_OF_SET = 8131,
            VAL_SEPARATOR_END_OF_PAGE = 8132,
            VAL_TRANSPARENCY_SEPARATOR_BLANK = 8140,
            VAL_TRANSPARENCY_SEPARATOR_PRINTED = 8141,
            VAL_APPLY_THROUGHOUT_JOB = 8150,
            VAL_APPLY_ONCE = 8151,
            VAL_APPLY_ONCE_THEN_REPEAT = 8152,
            /// <summary>
            /// INDEPENDENT is the first mode. Whether shift is applied at all is a separate pair
            /// (10864, 10865), and the per-side values are at 11021 and 11022.
            /// </summary>
            VAL_IMAGE_SHIFT_INDEPENDENT = 8170,
            VAL_IMAGE_SHIFT_MIRROR_X = 8171,
            VAL_IMAGE_SHIFT_MIRROR_Y = 8172,
            VAL_IMAGE_SHIFT_MIRROR_BOTH = 8173,
            VAL_IMAGE_SHIFT_MIRROR_X_TANDEM_Y = 8174,
            VAL_IMAGE_SHIFT_MIRROR_Y_TANDEM_X = 8175,
            VAL_IMAGE_SHIFT_TANDEM_X = 8176,
            VAL_IMAGE_SHIFT_TANDEM_Y = 8177,
            VAL_IMAGE_SHIFT_TANDEM_BOTH = 8178,
            VAL_IMAGE_OVERLAY_SAVE_TYPE_NONE = 8180,
            VAL_IMAGE_OVERLAY_SAVE_TYPE_PUBLIC = 8181,
            VAL_IMAGE_OVERLAY_SAVE_TYPE_PRIVATE = 8182,
            VAL_IMAGE_OVERLAY_MERGE_METHOD_BLEND = 8190,
            VAL_IMAGE_OVERLAY_MERGE_METHOD_WATERMARK = 8191,
            /// <summary>
            /// NONE (8200) and DISCONNECTED (8203) are distinct states, so a check for "not
            /// connected" has to consider both.
            /// </summary>
            VAL_DEVICE_CONNECTION_NONE = 8200,
            VAL_DEVICE_CONNECTION_CONNECTED = 8201,
            VAL_DEVICE_CONNECTION_CONNECTED_WITH_DATA = 8202,
            VAL_DEVICE_CONNECTION_DISCONNECTED = 8203,
            VAL_LANFAX_COVERSHEET_OFF = 8210,
            VAL_LANFAX_COVERSHEET_ON = 8211,
            VAL_LANFAX_CONFIRMATION_SHEET_NEVER = 8220,
            VAL_LANFAX_CONFIRMATION_SHEET_AFTER_ALL_RECIPIENTS = 8221,
            VAL_LANFAX_CONFIRMATION_SHEET_ONLY_ON_ALL_ERROR = 8222,
            VAL_LANFAX_CONFIRMATION_SHEET_EMAIL = 8223,
            VAL_LANFAX_LDAP_EXCHANGE_SERVER = 8250,
            VAL_LANFAX_LDAP_DOMINO_SERVER = 8251,
            VAL_LANFAX_LDAP_ACTIVEDIRECTORY_SERVER = 8252,
            VAL_LANFAX_LDAP_NETSCAPE_SERVER = 8253,
            VAL_LANFAX_LDAP_NETWARE_SERVER = 8254,
            VAL_LANFAX_LDAP_OTHER_SERVER = 8255,
            VAL_MEDIA_INSERTER = 8260,
            VAL_MEDIA_PB_WRAP_COVER_INSERTER = 8261,
            VAL_PHONEBOOK_LDAP = 8270,
            /// <summary>
            /// The UI copy of these three states sits exactly 2150 higher: DISABLED is 8290 and
            /// 10440.
            /// </summary>
            VAL_LDAP_STATUS_DISABLED = 8290,
            VAL_LDAP_STATUS_ENABLED = 8291,
            VAL_LDAP_STATUS_UNAVAILABLE = 8292,
            VAL_INSERTER_NOT_INSTALLED = 8300,
            VAL_INSERTER_INSTALLED = 8301,
            /// <summary>
            /// The UI group (11385 to 11390) lists not installed, hard drive, SD card, RAM disk,
            /// off and on, with installed at 11418. It does not mirror this order.
            /// </summary>
            VAL_JOB_STORAGE_NOT_INSTALLED = 8310,
            VAL_JOB_STORAGE_INSTALLED = 8311,
            VAL_JOB_STORAGE_HARD_DRIVE = 8312,
            VAL_JOB_STORAGE_SECURE_DIGITAL_CARD = 8313,
            VAL_JOB_STORAGE_RAM_DISK = 8314,
            /// <summary>
            /// The value rises with free space, from TOO_LOW (8320) to AMPLE (8322).
            /// </summary>
            VAL_DISK_SPACE_IS_TOO_LOW = 8320,
            VAL_DISK_SPACE_WARNING_IS_LOW = 8321,
            VAL_DISK_SPACE_AMPLE = 8322,
            /// <summary>
            /// 8345, 8346 and 8350 have no member. More reasons lie at 10192 to 10207, 10832, 11032
            /// and 11102, and NONE is at 11523.
            /// </summary>
            VAL_JOB_STATE_REASON_PRINTER_STOPPED = 8343,
            VAL_JOB_STATE_REASON_JOB_CANCELED = 8344,
            VAL_JOB_STATE_REASON_ABORTED_DUE_TO_RESTRICTIONS = 8347,
            VAL_JOB_STATE_REASON_COMPLETED_WITH_RESTRICTIONS = 8348,
            VAL_JOB_STATE_REASON_RETAINED = 8349,
            VAL_JOB_STATE_REASON_INCOMING = 8351,
            VAL_JOB_STATE_REASON_CBR_VIOLATION = 8352,
            VAL_JOB_STATE_REASON_CANCELED_BY_OPERATOR = 8353,
            /// <summary>
            /// PENDING lies at 10100, outside 8354 to 8359, so a range test on this block misses
            /// it. The job filters at 9910 to 9918 are separate members.
            /// </summary>
            VAL_JOB_STATE_PENDING_HELD = 8354,
            VAL_JOB_STATE_PROCESSING = 8355,
            VAL_JOB_STATE_PROCESSING_STOPPED = 8356,
            VAL_JOB_STATE_CANCELED = 8357,
            VAL_JOB_STATE_ABORTED = 8358,
            VAL_JOB_STATE_COMPLETED = 8359,
            VAL_LANFAX_RECIPIENTINFO_SHOW = 8360,
            VAL_LANFAX_RECIPIENTINFO_HIDE = 8361,
            VAL_LANFAX_RECIPIENTINFO_CUSTOM = 8362,
            VAL_LANFAX_SENDERINFO_SHOW = 8370,
            VAL_LANFAX_SENDERINFO_HIDE = 8371,
            VAL_LANFAX_SENDERINFO_CUSTOM = 8372,
            VAL_DRAFT_MODE_OFF = 8390,
            VAL_DRAFT_MODE_ON = 8391,
            VAL_NEUTRAL_GRAY_AUTOMATIC = 8410,
            VAL_NEUTRAL_GRAY_PURE_BLK = 8411,
            VAL_NEUTRAL_GRAY_COMPOSITE = 8412,
            VAL_NETURAL_GRAY_FULL_BLACK = 8413,
            VAL_USE_DOCUMENT_NAME = 8420,
            VAL_CONTROLLER_FAMILY_MERCURY = 8430,
            VAL_CONTROLLER_FAMILY_ENDEAVOR = 8431,
            VAL_CONTROLLER_FAMILY_DOCUSP = 8432,
            VAL_CONTROLLER_FAMILY_GREEN = 8433,
            VAL_CONTROLLER_FAMILY_DISCOVERY = 8434,
            VAL_CONTROLLER_FAMILY_SAMSUNG = 8435,
            VAL_CONTROLLER_FAMILY_A1 = 8436,
            VAL_CONTROLLER_FAMILY_B1 = 8437,
            VAL_CONTROLLER_FAMILY_LOWEND = 8438,
            VAL_MEDIA_WEIGHT_LIGHT = 8510,
            VAL_MEDIA_WEIGHT_MEDIUM = 8511,
            VAL_MEDIA_WEIGHT_HEAVY = 8512,
            VAL_MEDIA_WEIGHT_SPECIFIC = 8513,
            VAL_MEDIA_WEIGHT_CUSTOM = 8514,
            VAL_COLOR_ACCESS_NO_PERMISSION = 8600,
            VAL_COLOR_ACCESS_HAVE_PERMISSION = 8601,
            VAL_COLOR_ACCESS_SHOW_UI = 8602,
            VAL_PERSONAL_AND_SHARED = 8610,
            VAL_SHARED_ONLY = 8611,
            VAL_PERSONAL_ONLY = 8612,
            VAL_SECURE_PRINT_ONLY_ENABLED = 8620,
            VAL_SECURE_PRINT_ONLY_DISABLED = 8621,
            VAL_ADMIN_OVR_DEFAULTS_ENABLED = 8625,
            VAL_ADMIN_OVR_DEFAULTS_DISABLED = 8626,
            /// <summary>
            /// ANY_PDL (8634) is not a format in itself. Image and text formats continue at 11121
            /// to 11126.
            /// </summary>
            VAL_DOCUMENT_FORMAT_PS = 8630,
            VAL_DOCUMENT_FORMAT_PCL = 8631,
            VAL_DOCUMENT_FORMAT_PCL_XL = 8632,
            VAL_DOCUMENT_FORMAT_XPS = 8633,
            VAL_DOCUMENT_FORMAT_ANY_PDL = 8634,
            VAL_DOCUMENT_FORMAT_PDF = 8635,
            VAL_DOCUMENT_FORMAT_PCLM = 8636,
            VAL_FINISHER_DFA_NOT_INSTALLED = 8640,
            VAL_FINISHER_DFA_INSTALLED = 8641,
            VAL_FINISHER_DFA_SBM = 8642,
            VAL_PRINT_ENGINE_DUAL = 8660,
            VAL_PRINT_ENGINE_SINGLE = 8661,
            VAL_ENHANCED_IMAGE_QUALITY_NOT_INSTALLED = 8670,
            VAL_ENHANCED_IMAGE_QUALITY_INSTALLED = 8671,
            VAL_PRODUCTIVITY_PACK_NOT_INSTALLED = 8680,
            VAL_PRODUCTIVITY_PACK_INSTALLED = 8681,
            VAL_ACCEPTED = 8690,
            VAL_REJECTED_TOO_MUCH_DEVMODE_DATA = 8691,
            VAL_ASCII_JOB_TICKET_ALLOWED = 8700,
            VAL_ASCII_JOB_TICKET_REQUIRED = 8701,
            VAL_SHARED_SETTINGS_PERMISSIONS_FULL = 8705,
            VAL_SHARED_SETTINGS_PERMISSIONS_NONE = 8706,
            VAL_NAMED_PAPER_PRINTER = 8710,
            VAL_NAMED_PAPER_USER = 8711,
            VAL_PHASER_MODULE_DP = 8720,
            VAL_PHASER_MODULE_DXF = 8721,
            VAL_COMPANY_NAME_OBREFEN = 8725,
            VAL_COMPANY_NAME_FUJIXEROX = 8726,
            VAL_COMPANY_NAME_DELL = 8727,
            VAL_COMPANY_NAME_CYLAREL = 8728,
            VAL_OPERATION_PRINT_JOB = 8745,
            VAL_OPERATION_VALIDATE_JOB = 8746,
            VAL_OPERATION_CREATE_JOB = 8747,
            VAL_OPERATION_SEND_DOCUMENT = 8748,
            VAL_OPERATION_CANCEL_JOB = 8749,
            VAL_OPERATION_GET_JOB_ATTRIBUTES = 8750,
            VAL_OPERATION_GET_JOBS = 8751,
            VAL_OPERATION_GET_PRINTER_ATTRIBUTES = 8752,
            VAL_OPERATION_GET_CBRS = 8753,
            /// <summary>
            /// Sunday comes first, so value − 8775 equals System.DayOfWeek: Wednesday is 8778 −
            /// 8775 = 3.
            /// </summary>
            VAL_DAY_SUNDAY = 8775,
            VAL_DAY_MONDAY = 8776,
            VAL_DAY_TUESDAY = 8777,
            VAL_DAY_WEDNESDAY = 8778,
            VAL_DAY_THURSDAY = 8779,
            VAL_DAY_FRIDAY = 8780,
            VAL_DAY_SATURDAY = 8781,
            VAL_SAVE_CONTEXT_PUBLIC = 8785,
            VAL_SAVE_CONTEXT_PRIVATE = 8786,
            VAL_SAVE_CONTEXT_MAILBOX = 8787,
            /// <summary>
            /// SHA2_256 lies at 11536, outside 8790 to 8795, so a range test on this block misses
            /// it.
            /// </summary>
            VAL_PASSWORD_ENCRYPTION_NONE = 8790,
            VAL_PASSWORD_ENCRYPTION_MD2 = 8791,
            VAL_PASSWORD_ENCRYPTION_MD4 = 8792,
            VAL_PASSWORD_ENCRYPTION_MD5 = 8793,
            VAL_PASSWORD_ENCRYPTION_SECURE_HASH = 8794,
            VAL_PASSWORD_ENCRYPTION_SIMPLE = 8795,
            /// <summary>
            /// Durations rise with the value, but the offset from 8800 is a position, not hours:
            /// 8803 is two hours and 8807 is one day.
            /// </summary>
            VAL_SECURE_PRINT_EXPIRE_NEVER = 8800,
            VAL_SECURE_PRINT_EXPIRE_EVERY_JOB = 8801,
            VAL_SECURE_PRINT_EXPIRE_HOUR = 8802,
            VAL_SECURE_PRINT_EXPIRE_2_HOUR = 8803,
            VAL_SECURE_PRINT_EXPIRE_3_HOUR = 8804,
            VAL_SECURE_PRINT_EXPIRE_4_HOUR = 8805,
            VAL_SECURE_PRINT_EXPIRE_8_HOUR = 8806,
            VAL_SECURE_PRINT_EXPIRE_DAY = 8807,
            VAL_SECURE_PRINT_EXPIRE_5_DAY = 8808,
            VAL_SECURE_PRINT_EXPIRE_WEEK = 8809,
            VAL_SECURE_PRINT_EXPIRE_2_WEEK = 8810,
            VAL_SECURE_PRINT_EXPIRE_3_WEEK = 8811,
            VAL_SECURE_PRINT_EXPIRE_MONTH = 8812,
            VAL_SECURE_PRINT_EXPIRE_2_MONTH = 8813,
            VAL_SECURE_PRINT_EXPIRE_3_MONTH = 8814,
            VAL_SECURE_PRINT_PROMPT_EVERY = 8820,
            VAL_SECURE_PRINT_PROMPT_AT_EXPIRATION = 8821,
            /// <summary>
            /// Creator names run 8822 to 8839 and continue at 8855 to 8860, with the UPD_BASIC
            /// values in between, so they do not form one range.
            /// </summary>
            VAL_CREATOR_NAME_TRANSFORM_FILTER = 8822,
            VAL_CREATOR_NAME_ADVANCED_XCPT_FILTER = 8823,
            VAL_CREATOR_NAME_MODERN_UI_PRINT_EXPERIENCE = 8824,
            VAL_CREATOR_NAME_PS_DRIVER = 8825,
            VAL_CREATOR_NAME_PCL5E_DRIVER = 8826,
            VAL_CREATOR_NAME_PCL5C_DRIVER = 8827,
            VAL_CREATOR_NAME_PCL6_DRIVER = 8828,
            VAL_CREATOR_NAME_RASTER_DRIVER = 8829,
            VAL_CREATOR_NAME_XPS_DRIVER = 8830,
            VAL_CREATOR_NAME_DESKTOP_PRINT_EXPERIENCE = 8831,
            VAL_CREATOR_NAME_QUEUE_SETTINGS_MANAGER = 8832,
            VAL_CREATOR_NAME_UNKNOWN_APP = 8833,
            VAL_CREATOR_NAME_JOB_EVENT_MANAGER = 8834,
            VAL_CREATOR_NAME_PDL_UNKNOWN = 8835,
            VAL_CREATOR_NAME_PDL_EXPLORER = 8836,
            VAL_CREATOR_NAME_PDL_PRINTUI = 8837,
            VAL_CREATOR_NAME_JOB_TRACKER = 8838,
            VAL_CREATOR_NAME_PDF_DRIVER = 8839,
            /// <summary>
            /// One more member of this set lies at 10181.
            /// </summary>
            VAL_UPD_BASIC_MERCURY = 8840,
            VAL_UPD_BASIC_GREEN = 8841,
            VAL_UPD_BASIC_ENDEAVOR = 8842,
            VAL_UPD_BASIC_DOCUSP = 8843,
            VAL_UPD_BASIC_DISCOVERY = 8844,
            VAL_UPD_WALKUP = 8845,
            VAL_CREATOR_NAME_WSDA_PRINT_UI = 8855,
            VAL_CREATOR_NAME_WSDA_QUEUE_MANAGER = 8856,
            VAL_CREATOR_NAME_WSDA_SCAN_UI = 8857,
            VAL_CREATOR_NAME_PCLM_DRIVER = 8858,
            VAL_CREATOR_NAME_PSA_CAPABILITIES = 8859,
            VAL_CREATOR_NAME_PSA_PRINT = 8860,
            /// <summary>
            /// These counts extend the scattered set that begins at 7782.
            /// </summary>
            VAL_4_EXTRA_PAPER_TRAYS = 8880,
            VAL_1_PAPER_TRAY = 8881,
            VAL_6_PAPER_TRAYS = 8882,
            VAL_4_PAPER_TRAYS_HC_TANDEM = 8883,
            VAL_OUTPUT_DELIVERY_UNIT_OUTPUT_TRAY = 8885,
            VAL_OUTPUT_DELIVERY_UNIT_D_BM = 8886,
            VAL_OUTPUT_DELIVERY_UNIT_D_BM_FOLD = 8887,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_A = 8888,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_SB = 8889,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_SB_BK = 8890,
            VAL_OUTPUT_DELIVERY_UNIT_D3 = 8891,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_AND_D3 = 8892,
            VAL_OUTPUT_DELIVERY_UNIT_PROFESSIONAL_MFF_MOHICAN = 8893,
            VAL_OUTPUT_DELIVERY_UNIT_MAIN_TRAY = 8894,
            VAL_OUTPUT_DELIVERY_UNIT_OFFICE_FINISHER_BK = 8895,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_AB = 8896,
            VAL_MEDIA_DEFAULT = 8905,
            /// <summary>
            /// The early size-and-colour members have no fixed pattern: A4 is WHITE 8906, COLORED
            /// 8907, TRANSPARENT 8908. The regular triples start at 8997.
            /// </summary>
            VAL_MEDIA_ISO_A4_WHITE = 8906,
            VAL_MEDIA_ISO_A4_COLORED = 8907,
            VAL_MEDIA_ISO_A4_TRANSPARENT = 8908,
            VAL_MEDIA_ISO_A3_WHITE = 8909,
            VAL_MEDIA_ISO_A3_COLORED = 8910,
            VAL_MEDIA_ISO_A5_WHITE = 8911,
            VAL_MEDIA_ISO_A5_COLORED = 8912,
            VAL_MEDIA_ISO_B4_WHITE = 8913,
            VAL_MEDIA_ISO_B4_COLORED = 8914,
            VAL_MEDIA_ISO_B5_WHITE = 8915,
            VAL_MEDIA_ISO_B5_COLORED = 8916,
            VAL_MEDIA_JIS_B4_WHITE = 8917,
            VAL_MEDIA_JIS_B4_COLORED = 8918,
            VAL_MEDIA_JIS_B5_WHITE = 8919,
            VAL_MEDIA_JIS_B5_COLORED = 8920,
            VAL_MEDIA_NA_LETTER_WHITE = 8921,
            VAL_MEDIA_NA_LETTER_COLORED = 8922,
            VAL_MEDIA_NA_LETTER_TRANSPARENT = 8923,
            VAL_MEDIA_NA_LEGAL_WHITE = 8924,
            VAL_MEDIA_NA_LEGAL_COLORED = 8925,
            VAL_MEDIA_ISO_B4_ENVELOPE = 8926,
            VAL_MEDIA_ISO_B5_ENVELOPE = 8927,
            VAL_MEDIA_ISO_C3_ENVELOPE = 8928,
            VAL_MEDIA_ISO_C4_ENVELOPE = 8929,
            VAL_MEDIA_ISO_C5_ENVELOPE = 8930,
            VAL_MEDIA_ISO_C6_ENVELOPE = 8931,
            VAL_MEDIA_IS_DESIGNATED_LONG_ENVELOPE = 8932,
            VAL_MEDIA_NA_10X13_ENVELOPE = 8933,
            VAL_MEDIA_NA_9X12_ENVELOPE = 8934,
            VAL_MEDIA_MONARCH_ENVELOPE = 8935,
            VAL_MEDIA_NA_NUMBER_10_ENVELOPE = 8936,
            VAL_MEDIA_NA_7X9_ENVELOPE = 8937,
            VAL_MEDIA_NA_9X11_ENVELOPE = 8938,
            VAL_MEDIA_NA_10X14_ENVELOPE = 8939,
            VAL_MEDIA_NA_NUMBER_9_ENVELOPE = 8940,
            VAL_MEDIA_NA_6X9_ENVELOPE = 8941,
            VAL_MEDIA_NA_10X15_ENVELOPE = 8942,
            VAL_MEDIA_EXECUTIVE_WHITE = 8943,
            VAL_MEDIA_FOLIO_WHITE = 8944,
            VAL_MEDIA_INVOICE_WHITE = 8945,
            VAL_MEDIA_LEDGER_WHITE = 8946,
            VAL_MEDIA_QUARTO_WHITE = 8947,
            VAL_MEDIA_ISO_A0_WHITE = 8948,
            VAL_MEDIA_ISO_A0_TRANSPARENT = 8949,
            VAL_MEDIA_ISO_A0_TRANSLUCENT = 8950,
            VAL_MEDIA_ISO_A1_WHITE = 8951,
            VAL_MEDIA_ISO_A1_TRANSPARENT = 8952,
            VAL_MEDIA_ISO_A1_TRANSLUCENT = 8953,
            VAL_MEDIA_ISO_A2_WHITE = 8954,
            VAL_MEDIA_ISO_A2_TRANSPARENT = 8955,
            VAL_MEDIA_ISO_A2_TRANSLUCENT = 8956,
            VAL_MEDIA_ISO_A3_TRANSPARENT = 8957,
            VAL_MEDIA_ISO_A3_TRANSLUCENT = 8958,
            VAL_MEDIA_ISO_A4_TRANSLUCENT = 8959,
            VAL_MEDIA_ISO_A5_TRANSPARENT = 8960,
            VAL_MEDIA_ISO_A5_TRANSLUCENT = 8961,
            VAL_MEDIA_ISO_A6_WHITE = 8962,
            VAL_MEDIA_ISO_A7_WHITE = 8963,
            VAL_MEDIA_ISO_A8_WHITE = 8964,
            VAL_MEDIA_ISO_A9_WHITE = 8965,
            VAL_MEDIA_ISO_A10_WHITE = 8966,
            VAL_MEDIA_ISO_B0_WHITE = 8967,
            VAL_MEDIA_ISO_B1_WHITE = 8968,
            VAL_MEDIA_ISO_B2_WHITE = 8969,
            VAL_MEDIA_ISO_B3_WHITE = 8970,
            VAL_MEDIA_ISO_B6_WHITE = 8971,
            VAL_MEDIA_ISO_B7_WHITE = 8972,
            VAL_MEDIA_ISO_B8_WHITE = 8973,
            VAL_MEDIA_ISO_B9_WHITE = 8974,
            VAL_MEDIA_ISO_B10_WHITE = 8975,
            VAL_MEDIA_JIS_B0_WHITE = 8976,
            VAL_MEDIA_JIS_B0_TRANSPARENT = 8977,
            VAL_MEDIA_JIS_B0_TRANSLUCENT = 8978,
            VAL_MEDIA_JIS_B1_WHITE = 8979,
            VAL_MEDIA_JIS_B1_TRANSPARENT = 8980,
            VAL_MEDIA_JIS_B1_TRANSLUCENT = 8981,
            VAL_MEDIA_JIS_B2_WHITE = 8982,
            VAL_MEDIA_JIS_B2_TRANSPARENT = 8983,
            VAL_MEDIA_JIS_B2_TRANSLUCENT = 8984,
            VAL_MEDIA_JIS_B3_WHITE = 8985,
            VAL_MEDIA_JIS_B3_TRANSPARENT = 8986,
            VAL_MEDIA_JIS_B3_TRANSLUCENT = 8987,
            VAL_MEDIA_JIS_B4_TRANSPARENT = 8988,
            VAL_MEDIA_JIS_B4_TRANSLUCENT = 8989,
            VAL_MEDIA_JIS_B5_TRANSPARENT = 8990,
            VAL_MEDIA_JIS_B5_TRANSLUCENT = 8991,
            VAL_MEDIA_JIS_B6_WHITE = 8992,
            VAL_MEDIA_JIS_B7_WHITE = 8993,
            VAL_MEDIA_JIS_B8_WHITE = 8994,
            VAL_MEDIA_JIS_B9_WHITE = 8995,
            VAL_MEDIA_JIS_B10_WHITE = 8996,
            /// <summary>
            /// From 8997 to 9131 every size has WHITE, TRANSPARENT and TRANSLUCENT in that order,
            /// so (value − 8997) mod 3 gives 0, 1 or 2. ARCH_C_WHITE is 9033, and its transparent
            /// and translucent forms are 9034 and 9035.
            /// </summary>
            VAL_MEDIA_A_WHITE = 8997,
            VAL_MEDIA_A_TRANSPARENT = 8998,
            VAL_MEDIA_A_TRANSLUCENT = 8999,
            VAL_MEDIA_B_WHITE = 9000,
            VAL_MEDIA_B_TRANSPARENT = 9001,
            VAL_MEDIA_B_TRANSLUCENT = 9002,
            VAL_MEDIA_C_WHITE = 9003,
            VAL_MEDIA_C_TRANSPARENT = 9004,
            VAL_MEDIA_C_TRANSLUCENT = 9005,
            VAL_MEDIA_D_WHITE = 9006,
            VAL_MEDIA_D_TRANSPARENT = 9007,
            VAL_MEDIA_D_TRANSLUCENT = 9008,
            VAL_MEDIA_E_WHITE = 9009,
            VAL_MEDIA_E_TRANSPARENT = 9010,
            VAL_MEDIA_E_TRANSLUCENT = 9011,
            VAL_MEDIA_AXSYNCHRO_WHITE = 9012,
            VAL_MEDIA_AXSYNCHRO_TRANSPARENT = 9013,
            VAL_MEDIA_AXSYNCHRO_TRANSLUCENT = 9014,
            VAL_MEDIA_BXSYNCHRO_WHITE = 9015,
            VAL_MEDIA_BXSYNCHRO_TRANSPARENT = 9016,
            VAL_MEDIA_BXSYNCHRO_TRANSLUCENT = 9017,
            VAL_MEDIA_CXSYNCHRO_WHITE = 9018,
            VAL_MEDIA_CXSYNCHRO_TRANSPARENT = 9019,
            VAL_MEDIA_CXSYNCHRO_TRANSLUCENT = 9020,
            VAL_MEDIA_DXSYNCHRO_WHITE = 9021,
            VAL_MEDIA_DXSYNCHRO_TRANSPARENT = 9022,
            VAL_MEDIA_DXSYNCHRO_TRANSLUCENT = 9023,
            VAL_MEDIA_EXSYNCHRO_WHITE = 9024,
            VAL_MEDIA_EXSYNCHRO_TRANSPARENT = 9025,
            VAL_MEDIA_EXSYNCHRO_TRANSLUCENT = 9026,
            VAL_MEDIA_ARCH_A_WHITE = 9027,
            VAL_MEDIA_ARCH_A_TRANSPARENT = 9028,
            VAL_MEDIA_ARCH_A_TRANSLUCENT = 9029,
            VAL_MEDIA_ARCH_B_WHITE = 9030,
            VAL_MEDIA_ARCH_B_TRANSPARENT = 9031,
            VAL_MEDIA_ARCH_B_TRANSLUCENT = 9032,
            VAL_MEDIA_ARCH_C_WHITE = 9033,
            VAL_MEDIA_ARCH_C_TRANSPARENT = 9034,
            VAL_MEDIA_ARCH_C_TRANSLUCENT = 9035,
            VAL_MEDIA_ARCH_D_WHITE = 9036,
            VAL_MEDIA_ARCH_D_TRANSPARENT = 9037,
            VAL_MEDIA_ARCH_D_TRANSLUCENT = 9038,
            VAL_MEDIA_ARCH_E_WHITE = 9039,
            VAL_MEDIA_ARCH_E_TRANSPARENT = 9040,
            VAL_MEDIA_ARCH_E_TRANSLUCENT = 9041,
            VAL_MEDIA_ARCH_AXSYNCHRO_WHITE = 9042,
            VAL_MEDIA_ARCH_AXSYNCHRO_TRANSPARENT = 9043,
            VAL_MEDIA_ARCH_AXSYNCHRO_TRANSLUCENT = 9044,
            VAL_MEDIA_ARCH_BXSYNCHRO_WHITE = 9045,
            VAL_MEDIA_ARCH_BXSYNCHRO_TRANSPARENT = 9046,
            VAL_MEDIA_ARCH_BXSYNCHRO_TRANSLUCENT = 9047,
            VAL_MEDIA_ARCH_CXSYNCHRO_WHITE = 9048,
            VAL_MEDIA_ARCH_CXSYNCHRO_TRANSPARENT = 9049,
            VAL_MEDIA_ARCH_CXSYNCHRO_TRANSLUCENT = 9050,
            VAL_MEDIA_ARCH_DXSYNCHRO_WHITE = 9051,
            VAL_MEDIA_ARCH_DXSYNCHRO_TRANSPARENT = 9052,
            VAL_MEDIA_ARCH_DXSYNCHRO_TRANSLUCENT = 9053,
            VAL_MEDIA_ARCH_EXSYNCHRO_WHITE = 9054,
            VAL_MEDIA_ARCH_EXSYNCHRO_TRANSPARENT = 9055,
            VAL_MEDIA_ARCH_EXSYNCHRO_TRANSLUCENT = 9056,
            VAL_MEDIA_ISO_A1X3_WHITE = 9057,
            VAL_MEDIA_ISO_A1X3_TRANSPARENT = 9058,
            VAL_MEDIA_ISO_A1X3_TRANSLUCENT = 9059,
            VAL_MEDIA_ISO_A1X4_WHITE = 9060,
            VAL_MEDIA_ISO_A1X4_TRANSPARENT = 9061,
            VAL_MEDIA_ISO_A1X4_TRANSLUCENT = 9062,
            VAL_MEDIA_ISO_A2X3_WHITE = 9063,
            VAL_MEDIA_ISO_A2X3_TRANSPARENT = 9064,
            VAL_MEDIA_ISO_A2X3_TRANSLUCENT = 9065,
            VAL_MEDIA_ISO_A2X4_WHITE = 9066,
            VAL_MEDIA_ISO_A2X4_TRANSPARENT = 9067,
            VAL_MEDIA_ISO_A2X4_TRANSLUCENT = 9068,
            VAL_MEDIA_ISO_A2X5_WHITE = 9069,
            VAL_MEDIA_ISO_A2X5_TRANSPARENT = 9070,
            VAL_MEDIA_ISO_A2X5_TRANSLUCENT = 9071,
            VAL_MEDIA_ISO_A3X3_WHITE = 9072,
            VAL_MEDIA_ISO_A3X3_TRANSPARENT = 9073,
            VAL_MEDIA_ISO_A3X3_TRANSLUCENT = 9074,
            VAL_MEDIA_ISO_A3X4_WHITE = 9075,
            VAL_MEDIA_ISO_A3X4_TRANSPARENT = 9076,
            VAL_MEDIA_ISO_A3X4_TRANSLUCENT = 9077,
            VAL_MEDIA_ISO_A3X5_WHITE = 9078,
            VAL_MEDIA_ISO_A3X5_TRANSPARENT = 9079,
            VAL_MEDIA_ISO_A3X5_TRANSLUCENT = 9080,
            VAL_MEDIA_ISO_A3X6_WHITE = 9081,
            VAL_MEDIA_ISO_A3X6_TRANSPARENT = 9082,
            VAL_MEDIA_ISO_A3X6_TRANSLUCENT = 9083,
            VAL_MEDIA_ISO_A3X7_WHITE = 9084,
            VAL_MEDIA_ISO_A3X7_TRANSPARENT = 9085,
            VAL_MEDIA_ISO_A3X7_TRANSLUCENT = 9086,
            VAL_MEDIA_ISO_A4X3_WHITE = 9087,
            VAL_MEDIA_ISO_A4X3_TRANSPARENT = 9088,
            VAL_MEDIA_ISO_A4X3_TRANSLUCENT = 9089,
            VAL_MEDIA_ISO_A4X4_WHITE = 9090,
            VAL_MEDIA_ISO_A4X4_TRANSPARENT = 9091,
            VAL_MEDIA_ISO_A4X4_TRANSLUCENT = 9092,
            VAL_MEDIA_ISO_A4X5_WHITE = 9093,
            VAL_MEDIA_ISO_A4X5_TRANSPARENT = 9094,
            VAL_MEDIA_ISO_A4X5_TRANSLUCENT = 9095,
            VAL_MEDIA_ISO_A4X6_WHITE = 9096,
            VAL_MEDIA_ISO_A4X6_TRANSPARENT = 9097,
            VAL_MEDIA_ISO_A4X6_TRANSLUCENT = 9098,
            VAL_MEDIA_ISO_A4X7_WHITE = 9099,
            VAL_MEDIA_ISO_A4X7_TRANSPARENT = 9100,
            VAL_MEDIA_ISO_A4X7_TRANSLUCENT = 9101,
            VAL_MEDIA_ISO_A4X8_WHITE = 9102,
            VAL_MEDIA_ISO_A4X8_TRANSPARENT = 9103,
            VAL_MEDIA_ISO_A4X8_TRANSLUCENT = 9104,
            VAL_MEDIA_ISO_A4X9_WHITE = 9105,
            VAL_MEDIA_ISO_A4X9_TRANSPARENT = 9106,
            VAL_MEDIA_ISO_A4X9_TRANSLUCENT = 9107,
            VAL_MEDIA_ISA_A0XSYNCHRO_WHITE = 9108,
            VAL_MEDIA_ISA_A0XSYNCHRO_TRANSPARENT = 9109,
            VAL_MEDIA_ISA_A0XSYNCHRO_TRANSLUCENT = 9110,
            VAL_MEDIA_ISA_A1XSYNCHRO_WHITE = 9111,
            VAL_MEDIA_ISA_A1XSYNCHRO_TRANSPARENT = 9112,
            VAL_MEDIA_ISA_A1XSYNCHRO_TRANSLUCENT = 9113,
            VAL_MEDIA_ISA_A2XSYNCHRO_WHITE = 9114,
            VAL_MEDIA_ISA_A2XSYNCHRO_TRANSPARENT = 9115,
            VAL_MEDIA_ISA_A2XSYNCHRO_TRANSLUCENT = 9116,
            VAL_MEDIA_ISA_A3XSYNCHRO_WHITE = 9117,
            VAL_MEDIA_ISA_A3XSYNCHRO_TRANSPARENT = 9118,
            VAL_MEDIA_ISA_A3XSYNCHRO_TRANSLUCENT = 9119,
            VAL_MEDIA_ISA_A4XSYNCHRO_WHITE = 9120,
            VAL_MEDIA_ISA_A4XSYNCHRO_TRANSPARENT = 9121,
            VAL_MEDIA_ISA_A4XSYNCHRO_TRANSLUCENT = 9122,
            VAL_MEDIA_AUTO_WHITE = 9123,
            VAL_MEDIA_AUTO_TRANSPARENT = 9124,
            VAL_MEDIA_AUTO_TRANSLUCENT = 9125,
            VAL_MEDIA_AUTO_FIXED_SIZE_WHITE = 9126,
            VAL_MEDIA_AUTO_FIXED_SIZE_TRANSPARENT = 9127,
            VAL_MEDIA_AUTO_FIXED_SIZE_TRANSLUCENT = 9128,
            VAL_MEDIA_AUTO_SYNCHRO_WHITE = 9129,
            VAL_MEDIA_AUTO_SYNCHRO_TRANSPARENT = 9130,
            VAL_MEDIA_AUTO_SYNCHRO_TRANSLUCENT = 9131,
            /// <summary>
            /// These are types, not sizes. VAL_TRAY_SOURCE_MANUAL (9163) and the tray-like members
            /// around it sit inside this block despite their names.
            /// </summary>
            VAL_MEDIA_PLAIN = 9132,
            VAL_MEDIA_PRE_PUNCHED = 9133,
            VAL_MEDIA_TRANSPARENCY = 9134,
            VAL_MEDIA_LETTERHEAD = 9135,
            VAL_MEDIA_HEAVYWEIGHT = 9136,
            VAL_MEDIA_RECYCLED = 9137,
            VAL_MEDIA_BOND = 9138,
            VAL_MEDIA_LABELS = 9139,
            VAL_MEDIA_PREPRINTED = 9140,
            /// <summary>
            /// Custom n is 9140 + n for n from 1 to 7, so CUSTOM5 is 9145. 9140 is PREPRINTED.
            /// </summary>
            VAL_MEDIA_CUSTOM1 = 9141,
            VAL_MEDIA_CUSTOM2 = 9142,
            VAL_MEDIA_CUSTOM3 = 9143,
            VAL_MEDIA_CUSTOM4 = 9144,
            VAL_MEDIA_CUSTOM5 = 9145,
            VAL_MEDIA_CUSTOM6 = 9146,
            VAL_MEDIA_CUSTOM7 = 9147,
            VAL_MEDIA_STATIONERY = 9148,
            VAL_MEDIA_ENVELOPE = 9149,
            VAL_MEDIA_ENVELOPE_PLAIN = 9150,
            VAL_MEDIA_ENVELOPE_WINDOW = 9151,
            VAL_MEDIA_CONTINUOUS = 9152,
            VAL_MEDIA_CONTINUOUS_LONG = 9153,
            VAL_MEDIA_CONTINUOUS_SHORT = 9154,
            VAL_MEDIA_TAB_MEDIA = 9155,
            VAL_MEDIA_PRE_CUT_TABS = 9156,
            VAL_MEDIA_FULL_CUT_TABS = 9157,
            VAL_MEDIA_MULTI_PART_FORM = 9158,
            VAL_MEDIA_MULTI_LAYER = 9159,
            VAL_MEDIA_SCREEN = 9160,
            VAL_MEDIA_SCREEN_PAGED = 9161,
            VAL_MEDIA_BOTTOM = 9162,
            VAL_TRAY_SOURCE_MANUAL = 9163,
            VAL_MEDIA_LARGE_CAPACITY = 9164,
            VAL_MEDIA_MAIN = 9165,
            /// <summary>
            /// Size-only members follow size number: ISO An is 9166 + n, ISO Bn 9177 + n and JIS Bn
            /// 9206 + n, so A4 is 9170 and JIS B4 is 9210. These differ from VAL_MEDIA_ISO_A4_WHITE
            /// (8906) and VAL_MEDIA_SIZE_OPTIONS_A4_210X297 (6436).
            /// </summary>
            VAL_MEDIA_ISO_A0 = 9166,
            VAL_MEDIA_ISO_A1 = 9167,
            VAL_MEDIA_ISO_A2 = 9168,
            VAL_MEDIA_ISO_A3 = 9169,
            VAL_MEDIA_ISO_A4 = 9170,
            VAL_MEDIA_ISO_A5 = 9171,
            VAL_MEDIA_ISO_A6 = 9172,
            VAL_MEDIA_ISO_A7 = 9173,
            VAL_MEDIA_ISO_A8 = 9174,
            VAL_MEDIA_ISO_A9 = 9175,
            VAL_MEDIA_ISO_A10 = 9176,
            VAL_MEDIA_ISO_B0 = 9177,
            VAL_MEDIA_ISO_B1 = 9178,
            VAL_MEDIA_ISO_B2 = 9179,
            VAL_MEDIA_ISO_B3 = 9180,
            VAL_MEDIA_ISO_B4 = 9181,
            VAL_MEDIA_ISO_B5 = 9182,
            VAL_MEDIA_ISO_B6 = 9183,
            VAL_MEDIA_ISO_B7 = 9184,
            VAL_MEDIA_ISO_B8 = 9185,
            VAL_MEDIA_ISO_B9 = 9186,
            VAL_MEDIA_ISO_B10 = 9187,
            VAL_MEDIA_ISO_A4_WIDE = 9188,
            VAL_MEDIA_NA_LETTER = 9189,
            VAL_MEDIA_NA_LETTER_COVER = 9190,
            VAL_MEDIA_NA_LEGAL = 9191,
            VAL_MEDIA_JP_REPLY_POSTCARD = 9192,
            VAL_MEDIA_NA_8X10 = 9193,
            VAL_MEDIA_NA_5X7 = 9194,
            VAL_MEDIA_ISO_220X330 = 9195,
            VAL_MEDIA_EXECUTIVE = 9196,
            VAL_MEDIA_FOLIO = 9197,
            VAL_MEDIA_INVOICE = 9198,
            VAL_MEDIA_LEDGER = 9199,
            VAL_MEDIA_QUARTO = 9200,
            VAL_MEDIA_ISO_C3 = 9201,
            VAL_MEDIA_ISO_C4 = 9202,
            VAL_MEDIA_ISO_C5 = 9203,
            VAL_MEDIA_ISO_C6 = 9204,
            VAL_MEDIA_ISO_DESIGNATED_LONG = 9205,
            VAL_MEDIA_JIS_B0 = 9206,
            VAL_MEDIA_JIS_B1 = 9207,
            VAL_MEDIA_JIS_B2 = 9208,
            VAL_MEDIA_JIS_B3 = 9209,
            VAL_MEDIA_JIS_B4 = 9210,
            VAL_MEDIA_JIS_B5 = 9211,
            VAL_MEDIA_JIS_B6 = 9212,
            VAL_MEDIA_JIS_B7 = 9213,
            VAL_MEDIA_JIS_B8 = 9214,
            VAL_MEDIA_JIS_B9 = 9215,
            VAL_MEDIA_JIS_B10 = 9216,
            /// <summary>
            /// Letter sizes A to E are 9217 to 9221, and the ARCH letters follow at 9222 to 9226.
            /// </summary>
            VAL_MEDIA_A = 9217,
            VAL_MEDIA_B = 9218,
            VAL_MEDIA_C = 9219,
            VAL_MEDIA_D = 9220,
            VAL_MEDIA_E = 9221,
            VAL_MEDIA_ARCH_A = 9222,
            VAL_MEDIA_ARCH_B = 9223,
            VAL_MEDIA_ARCH_C = 9224,
            VAL_MEDIA_ARCH_D = 9225,
            VAL_MEDIA_ARCH_E = 9226,
            VAL_MEDIA_STATIONERY_2 = 9227,
            VAL_MEDIA_ARCHIVAL = 9228,
            VAL_MEDIA_CARDSTOCK_POSTCARD = 9229,
            VAL_MEDIA_STATIONERY_HEAVYWEIGHT = 9230,
            VAL_MEDIA_CARDSTOCK_LIGHTWEIGHT_RELOADED = 9231,
            VAL_MEDIA_OTHER = 9232,
            VAL_MEDIA_CARDSTOCK_GLOSSY = 9233,
            VAL_MEDIA_CARDSTOCK = 9234,
            VAL_MEDIA_CARDSTOCK_LIGHTWEIGHT = 9235,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT = 9236,
            VAL_MEDIA_TEXTURED_SURFACE = 9237,
            VAL_MEDIA_PHOTOGRAPHIC = 9238,
            VAL_MEDIA_STATIONERY_COLORED = 9239,
            VAL_MEDIA_STATIONERY_LIGHTWEIGHT = 9240,
            VAL_MEDIA_STATIONERY_PREPRINTED = 9241,
            VAL_MEDIA_STATIONERY_PRE_PUNCHED = 9242,
            VAL_MEDIA_CARDSTOCK_EXTRA_HEAVYWEIGHT = 9243,
            VAL_MEDIA_SECONDSIDE = 9244,
            VAL_MEDIA_CARDSTOCK_RELOADED = 9245,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT_RELOADED = 9246,
            VAL_MEDIA_LABELS_HEAVYWEIGHT = 9247,
            VAL_MEDIA_LABELS_EXTRA_HEAVYWEIGHT = 9248,
            VAL_MEDIA_CARDSTOCK_LIGHTWEIGHT_GLOSSY = 9249,
            VAL_MEDIA_CARDSTOCK_LIGHTWEIGHT_GLOSSY_RELOADED = 9250,
            VAL_MEDIA_CARDSTOCK_GLOSSY_RELOADED = 9251,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT_GLOSSY = 9252,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT_GLOSSY_RELOADED = 9253,
            /// <summary>
            /// 9254 to 9256 and 9268 to 9286 have no member in this block.
            /// </summary>
            VAL_MEDIA_DEVICE_DEFAULT = 9257,
            VAL_MEDIA_TYPE_SEQUENCED = 9258,
            VAL_MEDIA_STATIONERY_RECYCLED = 9259,
            VAL_MEDIA_STATIONERY_LIGHTWEIGHT_GLOSSY = 9260,
            VAL_MEDIA_STATIONERY_LIGHTWEIGHT_GLOSSY_RELOADED = 9261,
            VAL_MEDIA_STATIONERY_LETTERHEAD = 9262,
            VAL_MEDIA_PRE_CUT_TABS_EMBOSSED = 9263,
            VAL_MEDIA_FULL_CUT_TABS_EMBOSSED = 9264,
            VAL_MEDIA_ORDERED_STOCK_EMBOSSED = 9265,
            VAL_MEDIA_FILM_SYNTHETIC = 9266,
            VAL_MEDIA_TEXTURED_EMBOSSED = 9267,
            VAL_MEDIA_USE_READY = 9287,
            VAL_MEDIA_PRE_CUT_TABS_CARDSTOCK = 9288,
            VAL_MEDIA_PRE_CUT_TABS_HEAVYWEIGHT_CARDSTOCK = 9289,
            VAL_MEDIA_PRE_CUT_TABS_EXTRA_HEAVYWEIGHT_CARDSTOCK = 9290,
            VAL_MEDIA_HEAVYWEIGHT_BOND = 9291,
            VAL_MEDIA_STATIONERY_LIGHTWEIGHT_PRE_PRINTED = 9292,
            VAL_MEDIA_STATIONERY_HEAVYWEIGHT_PRE_PRINTED = 9293,
            VAL_MEDIA_CARDSTOCK_PRE_PRINTED = 9294,
            VAL_MEDIA_STATIONERY_HEAVYWEIGHT_GLOSSY = 9295,
            VAL_MEDIA_CARDSTOCK_EXTRAHEAVYWEIHT_PREPUNCH = 9296,
            VAL_MEDIA_TACK_FILM = 9297,
            VAL_MEDIA_STANDARD_LABELS = 9298,
            VAL_MEDIA_GLOSSY_A = 9299,
            VAL_MEDIA_GLOSSY_B = 9300,
            VAL_MEDIA_STATIONERY_S1 = 9301,
            VAL_MEDIA_STATIONERY_RELOADED_S1 = 9302,
            VAL_MEDIA_CARDSTOCK_S1 = 9303,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT_S1 = 9304,
            VAL_MEDIA_RECYCLED_S1 = 9305,
            VAL_MEDIA_PREPRINTED_S1 = 9306,
            VAL_MEDIA_STATIONERY_LIGHTWEIGHT_PRE_PRINTED_S1 = 9307,
            VAL_MEDIA_STATIONERY_HEAVYWEIGHT_PRE_PRINTED_S1 = 9308,
            VAL_MEDIA_CARDSTOCK_PRE_PRINTED_S1 = 9309,
            VAL_TRI_FOLD_INSTALLED = 9415,
            VAL_TRI_FOLD_NOT_INSTALLED = 9416,
            VAL_3_PAPER_TRAYS_HC = 9422,
            VAL_5_PAPER_TRAYS_HC = 9423,
            VAL_4_PAPER_TRAYS_HC = 9424,
            VAL_BLACK_AND_WHITE_ONLY_ENABLED = 9430,
            VAL_BLACK_AND_WHITE_ONLY_DISABLED = 9431,
            VAL_HIGH_CAPACITY_FEEDER_NOT_INSTALLED = 9435,
            VAL_HIGH_CAPACITY_FEEDER_HCF = 9436,
            VAL_OUTPUT_BIN_CENTER_BOTTOM = 9440,
            VAL_MEMORY_1280M = 9445,
            VAL_MEMORY_1536M = 9446,
            VAL_MEMORY_2048M = 9447,
            VAL_MEMORY_80M = 9448,
            VAL_MEMORY_1152M = 9449,
            /// <summary>
            /// Tray k of each unit is first value + k − 1: feeder 1 from 9450, feeder 2 from 9454,
            /// inserter A from 9458, inserter B from 9462. Tray 3 of inserter B is 9464.
            /// </summary>
            VAL_TRAY_1_FEEDER_1 = 9450,
            VAL_TRAY_2_FEEDER_1 = 9451,
            VAL_TRAY_3_FEEDER_1 = 9452,
            VAL_TRAY_4_FEEDER_1 = 9453,
            VAL_TRAY_1_FEEDER_2 = 9454,
            VAL_TRAY_2_FEEDER_2 = 9455,
            VAL_TRAY_3_FEEDER_2 = 9456,
            VAL_TRAY_4_FEEDER_2 = 9457,
            VAL_TRAY_1_INSERTER_A = 9458,
            VAL_TRAY_2_INSERTER_A = 9459,
            VAL_TRAY_3_INSERTER_A = 9460,
            VAL_TRAY_4_INSERTER_A = 9461,
            VAL_TRAY_1_INSERTER_B = 9462,
            VAL_TRAY_2_INSERTER_B = 9463,
            VAL_TRAY_3_INSERTER_B = 9464,
            VAL_TRAY_4_INSERTER_B = 9465,
            VAL_AD_COLOR_ACCESS_ENABLED = 9466,
            VAL_AD_COLOR_ACCESS_DISABLED = 9467,
            VAL_PRIVILEGED_COLOR_YES = 9468,
            VAL_PRIVILEGED_COLOR_NO = 9469,
            VAL_TRUE_GRAY_GRAPHICS_ON = 9470,
            VAL_TRUE_GRAY_GRAPHICS_OFF = 9471,
            /// <summary>
            /// Feeder n is 9479 + n for n from 1 to 8, so feeder 5 is 9484. The two inserters
            /// follow at 9488 and 9489.
            /// </summary>
            VAL_TRAY_FEEDER_1 = 9480,
            VAL_TRAY_FEEDER_2 = 9481,
            VAL_TRAY_FEEDER_3 = 9482,
            VAL_TRAY_FEEDER_4 = 9483,
            VAL_TRAY_FEEDER_5 = 9484,
            VAL_TRAY_FEEDER_6 = 9485,
            VAL_TRAY_FEEDER_7 = 9486,
            VAL_TRAY_FEEDER_8 = 9487,
            VAL_TRAY_INSERTER_A = 9488,
            VAL_TRAY_INSERTER_B = 9489,
            VAL_FIN_STAPLE_FRONT = 9500,
            VAL_FIN_STAPLE_REAR = 9501,
            VAL_COLOR_CONFIG_NORTH_AMERICA = 9505,
            VAL_COLOR_CONFIG_EUROPE = 9506,
            VAL_COLOR_CONFIG_JAPAN = 9507,
            VAL_COLOR_CONFIG_CUSTOM = 9508,
            /// <summary>
            /// The UI pair at 11100 and 11101 offers only never or apply, with no automatic choice.
            /// </summary>
            VAL_CIE_COLOR_EMBEDDED_PROFILES_ALWAYS = 9515,
            VAL_CIE_COLOR_EMBEDDED_PROFILES_NEVER = 9516,
            VAL_CIE_COLOR_EMBEDDED_PROFILES_AUTOMATIC = 9517,
            VAL_BLACK_CONFIG_USE_RGB_COLOR_SETTINGS = 9525,
            VAL_BLACK_CONFIG_USE_CMYK_COLOR_SETTINGS = 9526,
            VAL_BLACK_CONFIG_USE_GRAY_SETTINGS = 9527,
            VAL_THIN_LINE_ENHANCEMENT_ON = 9540,
            VAL_THIN_LINE_ENHANCEMENT_OFF = 9541,
            VAL_BLACK_ENHANCEMENT_ON = 9545,
            VAL_BLACK_ENHANCEMENT_OFF = 9546,
            VAL_PRINTER_MANAGE_HALFTONES = 9550,
            VAL_SOFTWARE_MANAGE_HALFTONES = 9551,
            /// <summary>
            /// Strength rises with the value from OFF (9565) to HEAVY (9568).
            /// </summary>
            VAL_EDGE_ENHANCEMENT_OFF = 9565,
            VAL_EDGE_ENHANCEMENT_LIGHT = 9566,
            VAL_EDGE_ENHANCEMENT_NORMAL = 9567,
            VAL_EDGE_ENHANCEMENT_HEAVY = 9568,
            VAL_MEMORY_160M = 9575,
            VAL_MEMORY_192M = 9576,
            VAL_MEMORY_288M = 9577,
            VAL_MEMORY_320M = 9578,
            VAL_JOB_SHEETS_NONE = 9585,
            VAL_JOB_SHEETS_STANDARD = 9586,
            VAL_JOB_SHEETS_JOB_START = 9587,
            VAL_JOB_SHEETS_JOB_END = 9588,
            VAL_JOB_SHEETS_JOB_BOTH = 9589,
            VAL_JOB_SHEETS_FIRST_PRINT_STREAM_PAGE = 9590,
            VAL_INTERLEAVE_NONE = 9595,
            VAL_INTERLEAVE_BLANK_AFTER = 9596,
            VAL_INTERLEAVE_BLANK_BEFORE = 9597,
            VAL_INTERLEAVE_DUP_AFTER = 9598,
            VAL_INTERLEAVE_DUP_BEFORE = 9599,
            VAL_TRAY_FEED_MANUAL = 9605,
            VAL_TRAY_FEED_STACK = 9606,
            VAL_TRAY_FEED_BOTH = 9607,
            VAL_MISMATCH_SWITCH_ELSE_RUN_AND_PROMPT = 9610,
            VAL_MISMATCH_RUN_AND_PROMPT = 9611,
            VAL_MISMATCH_IGNORE = 9612,
            VAL_MISMATCH_SIZE_CLIP = 9613,
            VAL_MISMATCH_SIZE_FIT_TO_PAGE = 9614,
            VAL_PRINT_SETTINGS_NONE = 9620,
            VAL_PRINT_SETTINGS_ALL = 9621,
            VAL_USE_PDL_VALUES = 9625,
            VAL_USE_LOCAL_PRINTER_VALUES = 9626,
            VAL_COLOR_MODE_SWITCHING_ON = 9630,
            VAL_COLOR_MODE_SWITCHING_OFF = 9631,
            VAL_CUSTOM_OBJECT_TYPE_IMAGES = 9635,
            VAL_CUSTOM_OBJECT_TYPE_TEXT_AND_GRAPHICS = 9636,
            VAL_CUSTOM_SPOT_EMULATION_NO = 9640,
            VAL_CUSTOM_SPOT_EMULATION_YES = 9641,
            VAL_CUSTOM_SOURCE_SPACE_RGB = 9645,
            VAL_CUSTOM_SOURCE_SPACE_CMYK = 9646,
            VAL_CUSTOM_SOURCE_SPACE_CIE = 9647,
            VAL_CUSTOM_SOURCE_SPACE_MONOCHROME = 9648,
            VAL_PUBLIC_FOLDER = 9655,
            VAL_PRINT_WITH_JOB = 9660,
            VAL_PRINT_WITH_PUBLIC = 9661,
            VAL_PRINT_WITH_PRIVATE = 9662,
            VAL_PAD_NO_COVER = 9665,
            VAL_PAD_BACK_COVER = 9666,
            /// <summary>
            /// The output gloss levels at 10166 and later form a separate setting with different
            /// numbers.
            /// </summary>
            VAL_GLOSS_LEVEL_NORMAL = 9675,
            VAL_GLOSS_LEVEL_ENHANCED = 9676,
            VAL_NOTIFICATION_ON = 9680,
            VAL_NOTIFICATION_OFF = 9681,
            VAL_HONOR_OUTPUT_SIZE_TRUE = 9685,
            VAL_HONOR_OUTPUT_SIZE_FALSE = 9686,
            /// <summary>
            /// There are three states here. Treating "not guaranteed" as "not attempted" loses
            /// ATTEMPTED.
            /// </summary>
            VAL_ATTEMPTED = 9690,
            VAL_NOT_ATTEMPTED = 9691,
            VAL_GUARANTEED = 9692,
            VAL_COIL_PUNCH_INSTALLED = 9700,
            VAL_COIL_PUNCH_NOT_INSTALLED = 9701,
            VAL_SQUARE_FOLD_TRIMMER_INSTALLED = 9705,
            VAL_SQUARE_FOLD_TRIMMER_NOT_INSTALLED = 9706,
            /// <summary>
            /// NORMAL is the middle value, so value − 9712 runs from −2 for HIGH_2 to +2 for LOW_2.
            /// </summary>
            VAL_SQUARE_FOLD_HIGH_2 = 9710,
            VAL_SQUARE_FOLD_HIGH_1 = 9711,
            VAL_SQUARE_FOLD_NORMAL = 9712,
            VAL_SQUARE_FOLD_LOW_1 = 9713,
            VAL_SQUARE_FOLD_LOW_2 = 9714,
            VAL_FINISHING_COIL_PUNCH_PTLR = 9725,
            VAL_FINISHING_COIL_PUNCH_PBLL = 9726,
            VAL_FINISHING_COIL_PUNCH_PLLT = 9727,
            VAL_FINISHING_COIL_PUNCH_PRLB = 9728,
            VAL_PRINT_PAGE_MODE_OFF = 9735,
            VAL_PRINT_PAGE_MODE_ON = 9736,
            VAL_BOOKLET_FOLD_N_CONVEX = 9750,
            VAL_BOOKLET_FOLD_1_CONVEX = 9751,
            VAL_BOOKLET_FOLD_1_CONCAVE = 9752,
            VAL_BOOKLET_STAPLE_NONE = 9755,
            VAL_BOOKLET_STAPLE_STANDARD = 9756,
            /// <summary>
            /// These contexts differ from the saved-settings group at 7280. See the note there
            /// before converting between them.
            /// </summary>
            VAL_ADMIN_DEFAULTS_CONTEXT = 9775,
            VAL_USER_DEFAULTS_CONTEXT = 9776,
            VAL_APP_DEFAULTS_CONTEXT = 9777,
            VAL_EXPLORER_APP_DEFAULTS_CONTEXT = 9778,
            VAL_GREEN_FEATURES_ENABLED = 9780,
            VAL_GREEN_FEATURES_DISABLED = 9781,
            VAL_NUMERIC = 9787,
            VAL_ALPHA_NUMERIC = 9788,
            VAL_ADV_SMART_PROOF_ENABLED = 9790,
            VAL_ADV_SMART_PROOF_DISABLED = 9791,
            VAL_ADV_SMART_2UP_ENABLED = 9795,
            VAL_ADV_SMART_2UP_DISABLED = 9796,
            VAL_HIDE_GREEN_BANNER_PAGE = 9800,
            VAL_SHOW_GREEN_BANNER_PAGE = 9801,
            VAL_GRAIN_COMPENSATION_OFF = 9802,
            VAL_GRAIN_COMPENSATION_ON = 9803,
            VAL_LANFAX_SPEED_SUPER_G3 = 9805,
            VAL_AUTHENTICATION_MODULE_CAC_PIV = 9815,
            VAL_AUTHENTICATION_MODULE_NONE = 9816,
            VAL_OUTPUT_BIN_SIDE_NOT_INSTALLED = 9820,
            VAL_OUTPUT_BIN_SIDE_INSTALLED = 9821,

            // CapEnvelopeTray ID 9822 to 9823
            VAL_ENVELOPE_TRAY_NOT_INSTALLED = 9822,
            /// <summary>
            /// NOT_INSTALLED is the lower value of this pair.
            /// </summary>
            VAL_ENVELOPE_TRAY_INSTALLED = 9823,

            VAL_DEVICE_CLIPS_PUNCHED_MEDIA = 9825,
            VAL_DEVICE_DOES_NOT_CLIP_PUNCHED_MEDIA = 9826,
            VAL_WL_PHASER_SMART = 9830,
            VAL_WL_SMART_ESOLUTIONS = 9831,
            /// <summary>
            /// 9840 has no member, and AUTOMATIC is the first edge choice.
            /// </summary>
            VAL_FIN_BIND_EDGE_AUTOMATIC = 9841,
            VAL_FIN_BIND_EDGE_LONG_EDGE = 9842,
            VAL_FIN_BIND_EDGE_SHORT_EDGE = 9843,
            /// <summary>
            /// More clear-coat UI members lie at 10935, 11047 to 11051 and 11077.
            /// </summary>
            VAL_UI_CLEARCOAT_NONE = 9844,
            VAL_UI_CLEARCOAT_CLEAR = 9845,
            VAL_UI_CLEARCOAT_STANDARD = 9846,
            /// <summary>
            /// 9851 to 9853 have no member.
            /// </summary>
            VAL_TRAY_POST_FUSER = 9849,
            VAL_TRAY_PRE_FUSER = 9850,
            VAL_TRAY_PAPER_PATH_BYPASS = 9854,
            VAL_TRAY_PAPER_PATH_ENVELOPE = 9855,
            VAL_TRAY_PAPER_PATH_NORMAL = 9856,
            /// <summary>
            /// RESOURCE_IDS (9887) and OFF (9891) are not languages, 9888 to 9890 belong to other
            /// settings, and CROATIAN sits at 11114. A range test from 9860 to 9891 is therefore
            /// both too wide and incomplete.
            /// </summary>
            VAL_LANGUAGE_USE_SYSTEM = 9860,
            VAL_LANGUAGE_BULGARIAN = 9861,
            VAL_LANGUAGE_CATALAN = 9862,
            VAL_LANGUAGE_CZECH = 9863,
            VAL_LANGUAGE_DANISH = 9864,
            VAL_LANGUAGE_GERMAN = 9865,
            VAL_LANGUAGE_GREEK = 9866,
            VAL_LANGUAGE_US_ENGLISH = 9867,
            VAL_LANGUAGE_SPANISH = 9868,
            VAL_LANGUAGE_FINNISH = 9869,
            VAL_LANGUAGE_FRENCH = 9870,
            VAL_LANGUAGE_HEBREW = 9871,
            VAL_LANGUAGE_HUNGARIAN = 9872,
            VAL_LANGUAGE_ITALIAN = 9873,
            VAL_LANGUAGE_JAPANESE = 9874,
            VAL_LANGUAGE_KOREAN = 9875,
            VAL_LANGUAGE_NETHERLANDS = 9876,
            VAL_LANGUAGE_NORWEGIAN = 9877,
            VAL_LANGUAGE_POLISH = 9878,
            VAL_LANGUAGE_PORTUGUESE = 9879,
            VAL_LANGUAGE_ROMANIAN = 9880,
            VAL_LANGUAGE_RUSSIAN = 9881,
            VAL_LANGUAGE_SWEDISH = 9882,
            VAL_LANGUAGE_TURKISH = 9883,
            VAL_LANGUAGE_UKRANIAN = 9884,
            VAL_LANGUAGE_SIMPLIFIED_CHINESE = 9885,
            VAL_LANGUAGE_TRADITIONAL_CHINESE = 9886,
            VAL_LANGUAGE_RESOURCE_IDS = 9887,
            VAL_HIGH_CAPACITY_FEEDER_HCF_OVERSIZED = 9888,
            VAL_HIGH_CAPACITY_FEEDER_HCF_OVERSIZED_2_TRAYS = 9889,
            VAL_OUTPUT_DELIVERY_UNIT_D_FOLD = 9890,
            VAL_LANGUAGE_OFF = 9891,
            /// <summary>
            /// ALL_JOBS (9918) is its own value, not a combination of the filters before it.
            /// </summary>
            VAL_COMPLETED_JOBS = 9910,
            VAL_NOT_COMPLETED_JOBS = 9911,
            VAL_PENDING_JOBS = 9912,
            VAL_PENDING_HELD_JOBS = 9913,
            VAL_PROCESSING_JOBS = 9914,
            VAL_PROCESSING_STOPPED_JOBS = 9915,
            VAL_CANCELED_JOBS = 9916,
            VAL_ABORTED_JOBS = 9917,
            VAL_ALL_JOBS = 9918,
            VAL_MIME_TYPE_CBR = 9930,
            VAL_MIME_TYPE_GET_JOBS = 9931,
            VAL_MIME_TYPE_XCAP = 9932,
            /// <summary>
            /// A lower value means a more severe alert: CRITICAL is 9940 and INFO is 9942.
            /// </summary>
            VAL_ALERT_SEVERITY_CRITICAL = 9940,
            VAL_ALERT_SEVERITY_WARNING = 9941,
            VAL_ALERT_SEVERITY_INFO = 9942,
            VAL_ALERT_AREA_PRINT = 9950,
            VAL_ALERT_AREA_SCAN = 9951,
            VAL_ALERT_AREA_FAX = 9952,
            VAL_ALERT_AREA_FINISH = 9953,
            VAL_ALERT_AREA_SYSTEM = 9954,
            /// <summary>
            /// Colorants are close to alphabetical with NONE in the middle (9969), and their order
            /// does not match the highlight colours at 5750. The same colour also differs from
            /// VAL_COLORANT_NAME_ (10907 and later): black is 9960 here and 10910 there.
            /// </summary>
            VAL_COLORANT_BLACK = 9960,
            VAL_COLORANT_BLACK1 = 9961,
            VAL_COLORANT_BLACK2 = 9962,
            VAL_COLORANT_BLUE = 9963,
            VAL_COLORANT_BROWN = 9964,
            VAL_COLORANT_CARDINAL = 9965,
            VAL_COLORANT_CYAN = 9966,
            VAL_COLORANT_GREEN = 9967,
            VAL_COLORANT_MAGENTA = 9968,
            VAL_COLORANT_NONE = 9969,
            VAL_COLORANT_OTHER = 9970,
            VAL_COLORANT_RED = 9971,
            VAL_COLORANT_ROYAL = 9972,
            VAL_COLORANT_RUBY = 9973,
            VAL_COLORANT_VIOLET = 9974,
            VAL_COLORANT_YELLOW = 9975,
            VAL_COLORANT_USE_LOADED = 9976,
            VAL_COLORANT_STATUS_READY = 9990,
            VAL_COLORANT_STATUS_NOT_IN_POSITION = 9991,
            VAL_COLORANT_STATUS_EMPTY = 9992,
            VAL_COLORANT_STATUS_NEAR_EMPTY = 9993,
            VAL_COLORANT_STATUS_MISMATCH = 9994,
            VAL_COLORANT_STATUS_LOADER_JAM = 9995,
            VAL_COLORANT_STATUS_COMM_FAIL = 9996,
            VAL_COLORANT_STATUS_3RD_PARTY_CRU_PRESENTED = 9997,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_A4 = 9998,
            VAL_COLORANT_TYPE_TONER = 10005,
            VAL_COLORANT_TYPE_SOLID_INK = 10006,
            VAL_COLORANT_TYPE_INK = 10007,
            VAL_COLORANT_TYPE_COLORQUBE = 10008,
            VAL_PRINTER_STATE_IDLE = 10015,
            VAL_PRINTER_STATE_PROCESSING = 10016,
            VAL_PRINTER_STATE_STOPPED = 10017,
            /// <summary>
            /// OTHER and NONE come first and the remaining reasons run alphabetically, so the value
            /// carries no severity.
            /// </summary>
            VAL_STATE_REASON_OTHER = 10025,
            VAL_STATE_REASON_NONE = 10026,
            VAL_STATE_REASON_CONNECTING_TO_DEVICE = 10027,
            VAL_STATE_REASON_COVER_OPEN = 10028,
            VAL_STATE_REASON_DEACTIVATED = 10029,
            VAL_STATE_REASON_DEVELOPER_EMPTY = 10030,
            VAL_STATE_REASON_DEVELOPER_LOW = 10031,
            VAL_STATE_REASON_DOOR_OPEN = 10032,
            VAL_STATE_REASON_FUSER_OVER_TEMP = 10033,
            VAL_STATE_REASON_FUSER_UNDER_TEMP = 10034,
            VAL_STATE_REASON_HOLD_NEW_JOBS = 10035,
            VAL_STATE_REASON_INPUT_TRAY_MISSING = 10036,
            VAL_STATE_REASON_INTERLOCK_OPEN = 10037,
            VAL_STATE_REASON_INTERPRETER_RESOURCE_UNAVAILABLE = 10038,
            VAL_STATE_REASON_MARKER_SUPPLY_EMPTY = 10039,
            VAL_STATE_REASON_MARKER_SUPPLY_LOW = 10040,
            VAL_STATE_REASON_MARKER_WASTE_ALMOST_FULL = 10041,
            VAL_STATE_REASON_MARKER_WASTE_FULL = 10042,
            VAL_STATE_REASON_MEDIA_EMPTY = 10043,
            VAL_STATE_REASON_MEDIA_JAM = 10044,
            VAL_STATE_REASON_MEDIA_LOW = 10045,
            VAL_STATE_REASON_MEDIA_NEEDED = 10046,
            VAL_STATE_REASON_MOVING_TO_PAUSED = 10047,
            VAL_STATE_REASON_OPC_LIFE_OVER = 10048,
            VAL_STATE_REASON_OPC_NEAR_EOL = 10049,
            VAL_STATE_REASON_OUTPUT_AREA_ALMOST_FULL = 10050,
            VAL_STATE_REASON_OUTPUT_AREA_FULL = 10051,
            VAL_STATE_REASON_OUTPUT_TRAY_MISSING = 10052,
            VAL_STATE_REASON_PAUSED = 10053,
            VAL_STATE_REASON_POWER_SAVER = 10054,
            VAL_STATE_REASON_POWER_SAVER_LOW = 10055,
            VAL_STATE_REASON_POWER_SAVER_SLEEP = 10056,
            VAL_STATE_REASON_SHUTDOWN = 10057,
            VAL_STATE_REASON_SPOOL_AREA_FULL = 10058,
            VAL_STATE_REASON_STOPPED_PARTLY = 10059,
            VAL_STATE_REASON_STOPPING = 10060,
            VAL_STATE_REASON_TIMED_OUT = 10061,
            VAL_STATE_REASON_TONER_EMPTY = 10062,
            VAL_STATE_REASON_TONER_LOW = 10063,
            VAL_UI_ALLOW_EDIT = 10095,
            VAL_UI_DISALLOW_EDIT = 10096,
            VAL_ADDRESSING_IPV4 = 10097,
            VAL_ADDRESSING_IPV6 = 10098,
            VAL_ADDRESSING_MAC = 10099,
            /// <summary>
            /// This is the pending job state, which lies outside 8354 to 8359.
            /// </summary>
            VAL_JOB_STATE_PENDING = 10100,
            VAL_CONFIG_ONE_SIDED = 10105,
            VAL_CONFIG_TWO_SIDED_LONG = 10106,
            VAL_CONFIG_TWO_SIDED_SHORT = 10107,
            VAL_CONFIG_TWO_SIDED_WHEN_ALLOWED = 10108,
            VAL_CONFIG_COLOR = 10110,
            VAL_CONFIG_MONO = 10111,
            /// <summary>
            /// 10112 has no member.
            /// </summary>
            VAL_CONFIG_DRAFT_DISABLED = 10113,
            VAL_CONFIG_DRAFT_ENABLED = 10114,
            /// <summary>
            /// Similar job-ID choices exist as VAL_PRINT_ID_ (10184 to 10186, 10343, 10673) and
            /// VAL_UI_PRINT_ID_ (11015 to 11018). Each is a separately numbered member.
            /// </summary>
            VAL_CONFIG_JOB_ID_DISABLED = 10115,
            VAL_CONFIG_JOB_ID_BANNER_SHEET = 10116,
            VAL_CONFIG_JOB_ID_MARGINS_FIRST_PAGE = 10117,
            VAL_CONFIG_JOB_ID_MARGINS_ALL_PAGES = 10118,
            /// <summary>
            /// The offset from 10120 is a position, not a staple count: FOUR is 10123.
            /// </summary>
            VAL_CONFIG_STAPLE_NONE = 10120,
            VAL_CONFIG_STAPLE_ONE = 10121,
            VAL_CONFIG_STAPLE_TWO = 10122,
            VAL_CONFIG_STAPLE_FOUR = 10123,
            VAL_CONFIG_DISABLE_NOTIFICATIONS = 10130,
            VAL_CONFIG_ENABLE_NOTIFICATIONS = 10131,
            VAL_CONFIG_ERRORS_AND_WARNINGS = 10132,
            VAL_CONFIG_ENABLE_NOTIFICATIONS_ON_CLIENT = 10133,
            VAL_CONFIG_DISABLE_BIDI = 10134,
            /// <summary>
            /// Same layout order as the N-up group at 7240: six-up is 10143 and 7243.
            /// </summary>
            VAL_CONFIG_ONE_UP = 10140,
            VAL_CONFIG_TWO_UP = 10141,
            VAL_CONFIG_FOUR_UP = 10142,
            VAL_CONFIG_SIX_UP = 10143,
            VAL_CONFIG_NINE_UP = 10144,
            VAL_CONFIG_SIXTEEN_UP = 10145,
            VAL_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_RELOADED = 10146,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_HOLE_PUNCHED = 10147,
            VAL_MEDIA_TYPE_CARDSTOCK_LIGHTWEIGHT_HOLE_PUNCHED = 10148,
            VAL_MEDIA_TYPE_CARDSTOCK_PRE_PUNCHED = 10149,
            VAL_MEDIA_TYPE_TRANSFER = 10150,
            VAL_MEDIA_TYPE_GLOSSY = 10151,
            VAL_MEDIA_TYPE_GLOSSY_RELOADED = 10152,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_RELOADED = 10153,
            VAL_MEDIA_CARDSTOCK_EXTRA_HEAVYWEIGHT_RELOADED = 10154,
            VAL_MEDIA_CARDSTOCK_HEAVYWEIGHT_HOLE_PUNCHED = 10155,
            VAL_MEDIA_CARDSTOCK_LIGHTWEIGHT_HOLE_PUNCHED = 10156,
            VAL_MEDIA_CARDSTOCK_PRE_PUNCHED = 10157,
            VAL_MEDIA_TRANSFER = 10158,
            VAL_MEDIA_GLOSSY = 10159,
            VAL_MEDIA_GLOSSY_RELOADED = 10160,
            VAL_MEDIA_HEAVYWEIGHT_RELOADED = 10161,
            /// <summary>
            /// Levels are not monotonic: CLEAR and NONE come first, and MAXIMUM (10169) precedes
            /// HIGH, MEDIUM and MINIMUM.
            /// </summary>
            VAL_OUTPUT_GLOSS_LEVEL_CLEAR = 10166,
            VAL_OUTPUT_GLOSS_LEVEL_NONE = 10167,
            VAL_OUTPUT_GLOSS_LEVEL_STANDARD = 10168,
            VAL_OUTPUT_GLOSS_LEVEL_MAXIMUM = 10169,
            VAL_OUTPUT_GLOSS_LEVEL_HIGH = 10170,
            VAL_OUTPUT_GLOSS_LEVEL_MEDIUM = 10171,
            VAL_OUTPUT_GLOSS_LEVEL_MINIMUM = 10172,
            /// <summary>
            /// One more scope value, ALL_OBJECT, lies at 11070.
            /// </summary>
            VAL_OUTPUT_GLOSS_SCOPE_FLOOD = 10173,
            VAL_OUTPUT_GLOSS_SCOPE_ONLY_IMAGES = 10174,
            VAL_OUTPUT_GLOSS_SCOPE_ONLY_TEXT = 10175,
            VAL_OUTPUT_GLOSS_SCOPE_ONLY_GRAPHICS = 10176,
            /// <summary>
            /// OFF, USE_PDL and ON run in that order. The white output pair at 11080 to 11082 uses
            /// the same pattern.
            /// </summary>
            VAL_OUTPUT_GLOSS_OFF = 10177,
            VAL_OUTPUT_GLOSS_USE_PDL = 10178,
            VAL_OUTPUT_GLOSS_ON = 10179,
            VAL_UPD_BASIC_ENDEAVOR_MONO = 10181,
            VAL_6_PAPER_TRAYS_HC = 10182,
            VAL_6_PAPER_TRAYS_HC_TANDEM = 10183,
            VAL_PRINT_ID_ON_BANNER_SHEET = 10184,
            VAL_PRINT_ID_ON_FIRST_PAGE = 10185,
            VAL_PRINT_ID_ON_ALL_PAGES = 10186,
            VAL_CONFIG_SECURE_PRINT_ONLY_DISABLED = 10190,
            VAL_CONFIG_SECURE_PRINT_ONLY_ENABLED = 10191,
            VAL_JOB_STATE_REASON_INTERPRETING = 10192,
            VAL_JOB_STATE_REASON_QUEUED_FOR_MARKER = 10193,
            VAL_JOB_STATE_REASON_PRINTING = 10194,
            VAL_JOB_STATE_REASON_SUSPENDED = 10195,
            VAL_JOB_STATE_REASON_SUSPENDED_BY_USER = 10196,
            VAL_JOB_STATE_REASON_COMPLETED_SUCCESSFULLY = 10197,
            VAL_JOB_STATE_REASON_PROOF_PRINT_WAIT = 10198,
            VAL_JOB_STATE_REASON_PASSWORD_WAIT = 10199,
            VAL_JOB_STATE_REASON_RESOURCES_NOT_READY = 10200,
            VAL_JOB_STATE_REASON_SUSPENDED_BY_SYSTEM = 10201,
            VAL_JOB_STATE_REASON_HOLD_UNTIL_SPECIFIED = 10202,
            VAL_JOB_STATE_REASON_RESOURCES_NOT_SUPPORTED = 10203,
            VAL_JOB_STATE_REASON_SERVICES_OFF_LINE = 10204,
            VAL_JOB_STATE_REASON_COMPLETED_WITH_ERRORS = 10205,
            VAL_JOB_STATE_REASON_ABORTED_BY_SYSTEM = 10206,
            VAL_JOB_STATE_REASON_SAVE_ERROR = 10207,
            /// <summary>
            /// These are separate from the other portrait and landscape members; see the note at
            /// 5011.
            /// </summary>
            VAL_PORTRAIT = 10208,
            VAL_LANDSCAPE = 10209,
            VAL_INSTALLABLE_HOLD_FOR_AUTHENTICATION_PIN = 10215,
            VAL_INSTALLABLE_HOLD_FOR_AUTHENTICATION_USER_ID = 10216,
            VAL_HOLD_FOR_AUTHENTICATION_NONE = 10220,
            VAL_HOLD_FOR_AUTHENTICATION_USER_ID = 10221,
            VAL_TRAY_SELECTION_POLICY_AUTOMATIC = 10225,
            VAL_TRAY_SELECTION_POLICY_DIRECT_ONLY = 10226,
            VAL_TRAY_CONFIGURATION_TYPE_DEDICATED = 10230,
            VAL_TRAY_CONFIGURATION_TYPE_FULLY_ADJUSTABLE = 10231,
            /// <summary>
            /// The third member allows both orientations, so this is not a two-way choice.
            /// </summary>
            VAL_ORIENTATION_PORTRAIT = 10235,
            VAL_ORIENTATION_LANDSCAPE = 10236,
            VAL_ORIENTATION_PORTRAIT_AND_LANDSCAPE = 10237,
            VAL_INTELLIGENT_ROTATION_ENABLE = 10238,
            VAL_INTELLIGENT_ROTATION_DISABLE = 10239,
            VAL_SUBSEQUENT_ROTATION_ENABLE = 10240,
            VAL_SUBSEQUENT_ROTATION_DISABLE = 10241,
            /// <summary>
            /// Edges run L, T, R, B as in the other finishing groups.
            /// </summary>
            VAL_FINISHING_4_STAPLES_L = 10242,
            VAL_FINISHING_4_STAPLES_T = 10243,
            VAL_FINISHING_4_STAPLES_R = 10244,
            VAL_FINISHING_4_STAPLES_B = 10245,
            VAL_IMAGE_ENHANCEMENT_OFF = 10246,
            VAL_IMAGE_ENHANCEMENT_ON = 10247,
            /// <summary>
            /// The numbers in these names are not the values: LOW_25 is 10249.
            /// </summary>
            VAL_IMAGE_ASSIST_THRESHOLD_DISABLED = 10248,
            VAL_IMAGE_ASSIST_THRESHOLD_LOW_25 = 10249,
            VAL_IMAGE_ASSIST_THRESHOLD_STD_100 = 10250,
            VAL_IMAGE_ASSIST_THRESHOLD_HIGH_255 = 10251,
            /// <summary>
            /// Enhancement has three states that are not contiguous: OFF 10246, ON 10247 and
            /// AUTOMATIC 10252.
            /// </summary>
            VAL_IMAGE_ENHANCEMENT_AUTOMATIC = 10252,
            VAL_PRINTPREVIEW_ON = 10253,
            VAL_PRINTPREVIEW_OFF = 10254,
            VAL_HOLE_PUNCH_2_AND_3_HOLE_SHEET = 10280,
            VAL_HOLE_PUNCH_2_AND_4_HOLE_SHEET = 10281,
            VAL_HOLE_PUNCH_4_HOLE_SHEET = 10282,
            VAL_HIGH_CAPACITY_FEEDER_HCF_2_TRAYS = 10286,
            VAL_OUTPUT_DELIVERY_UNIT_STANDARD_FINISHER_FTM = 10287,
            VAL_OUTPUT_DELIVERY_UNIT_BOOKLET_FINISHER = 10288,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_STANDARD_FINISHER = 10289,
            VAL_OUTPUT_BIN_TOP_HCS = 10290,
            VAL_OUTPUT_BIN_STACKER_HCS = 10291,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_BOOKLET_FINISHER = 10292,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_STANDARD_FINISHER_FTM = 10293,
            VAL_MEDIA_TYPE_CARDSTOCK_PRE_PRINTED = 10294,
            VAL_MEDIA_TYPE_STATIONERY_HEAVYWEIGHT_GLOSSY = 10295,
            VAL_MEDIA_TYPE_CARDSTOCK_EXTRAHEAVYWEIHT_PREPUNCH = 10296,
            VAL_ENABLE_TRIM = 10297,
            VAL_APP_DEFAULTS_AFTER_PRE_CONFIG = 10298,
            VAL_APP_DEFAULTS_BEFORE_PRE_CONFIG = 10299,
            VAL_BW_SYNC_OFF = 10300,
            VAL_BW_SYNC_ON = 10301,
            VAL_NOTIFY_COMPLETED_JOBS_ON = 10302,
            VAL_NOTIFY_COMPLETED_JOBS_OFF = 10303,
            VAL_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_ON = 10304,
            VAL_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_OFF = 10305,
            VAL_NOTIFICATION_ALERT_TONE_ON = 10306,
            VAL_NOTIFICATION_ALERT_TONE_OFF = 10307,
            VAL_DISPLAY_LINK_TO_ONLINE_HELP_ENABLE = 10308,
            VAL_DISPLAY_LINK_TO_ONLINE_HELP_DISABLE = 10309,
            VAL_HEAVYWEIGHT_PAPER_UNIT_INSTALLED = 10311,
            VAL_HEAVYWEIGHT_PAPER_UNIT_NOT_INSTALLED = 10312,
            VAL_MEDIA_TYPE_CARDSTOCK_EXTRA_HEAVYWEIGHT_GLOSSY = 10313,
            VAL_MEDIA_CARDSTOCK_EXTRA_HEAVYWEIGHT_GLOSSY = 10314,
            VAL_PB_TRIMMING_NO_TRIM = 10315,
            VAL_PB_TRIMMING_FACE = 10316,
            VAL_PB_TRIMMING_FULL_BLEED = 10317,
            VAL_PB_REF_EDGE_PT_LEFT_LN_TOP = 10318,
            VAL_PB_REF_EDGE_PT_RIGHT_LN_BTM = 10319,
            VAL_PB_WRAP_BLANK_PREPRINTED_COVERS = 10320,
            VAL_PB_WRAP_PRINTED_COVERS = 10321,
            VAL_MEDIA_SIZE_PB_TRIM_CUSTOM = 10322,
            VAL_PERF_BIND_UNIT_NOT_INSTALLED = 10323,
            VAL_PERF_BIND_UNIT_INSTALLED = 10324,
            VAL_ACCT_MASK_BILLING_ID_ON = 10325,
            VAL_ACCT_MASK_BILLING_ID_OFF = 10326,
            /// <summary>
            /// These repeat prompt choices from 7640, 7641, 7644 and 7645 under other numbers.
            /// </summary>
            VAL_ACCT_PROMPT_NEVER_BELMEREN = 10327,
            VAL_ACCT_PROMPT_EVERY_JOB_BELMEREN = 10328,
            VAL_ACCT_PROMPT_FOR_COLOR_BELMEREN = 10329,
            VAL_ACCT_PROMPT_FOR_FAX_BELMEREN = 10330,
            VAL_MAILBOX_UNIT_NOT_INSTALLED = 10337,
            VAL_MAILBOX_10_BINS = 10338,
            VAL_PHASER_MODULE_C6 = 10340,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_STANDARD_FINISHER = 10341,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_BOOKLET_FINISHER = 10342,
            VAL_PRINT_ID_CUSTOM_BANNER_SHEET = 10343,
            VAL_HIGH_CAPACITY_STACKER_NOT_INSTALLED = 10344,
            VAL_HIGH_CAPACITY_STACKER_INSTALLED = 10345,
            VAL_MEDIA_TYPE_STATIONERY_S1_FX = 10346,
            VAL_MEDIA_TYPE_STATIONERY_PLAIN_RELOADED_FX = 10347,
            VAL_MEDIA_TYPE_STATIONERY_PLAIN_RELOADED_S1_FX = 10348,
            VAL_MEDIA_TYPE_PUNCHED_FX = 10349,
            VAL_MEDIA_TYPE_LIGHTWEIGHT_FX = 10350,
            VAL_MEDIA_TYPE_PRE_PRINTED_FX = 10351,
            VAL_MEDIA_TYPE_PRE_PRINTED_S1_FX = 10352,
            VAL_MEDIA_TYPE_LIGHTWEIGHT_PRE_PRINTED_FX = 10353,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_PRE_PRINTED_FX = 10354,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_PRE_PRINTED_S1_FX = 10355,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PRE_PRINTED_FX = 10356,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PRE_PRINTED_S1_FX = 10357,
            VAL_MEDIA_TYPE_RECYCLED_FX = 10358,
            VAL_MEDIA_TYPE_LETTERHEAD_FX = 10359,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_FX = 10360,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_S1_FX = 10361,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_RELOADED_FX = 10362,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_FX = 10363,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_S1_FX = 10364,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_RELOADED_FX = 10365,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS_FX = 10366,
            VAL_MEDIA_TYPE_EXTRA_HEAVYWEIGHT_PLUS_RELOADED_FX = 10367,
            VAL_MEDIA_TYPE_GLOSS_FX = 10368,
            VAL_MEDIA_TYPE_GLOSS_RELOADED_FX = 10369,
            VAL_MEDIA_TYPE_GLOSS_A_FX = 10370,
            VAL_MEDIA_TYPE_GLOSS_B_FX = 10371,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_FX = 10372,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_GLOSS_RELOADED_FX = 10373,
            VAL_MEDIA_TYPE_LABELS_FX = 10374,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_LABELS_FX = 10375,
            VAL_MEDIA_TYPE_TAB_FX = 10376,
            VAL_MEDIA_TYPE_HEAVYWEIGHT_TAB_FX = 10377,
            VAL_MEDIA_TYPE_POSTCARD_FX = 10378,
            /// <summary>
            /// Custom n is 10378 + n for n from 1 to 5, so CUSTOM3_FX is 10381.
            /// </summary>
            VAL_MEDIA_TYPE_CUSTOM1_FX = 10379,
            VAL_MEDIA_TYPE_CUSTOM2_FX = 10380,
            VAL_MEDIA_TYPE_CUSTOM3_FX = 10381,
            VAL_MEDIA_TYPE_CUSTOM4_FX = 10382,
            VAL_MEDIA_TYPE_CUSTOM5_FX = 10383,
            /// <summary>
            /// 10384 to 10395 have no member.
            /// </summary>
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_S1 = 10396,
            VAL_MEDIA_TYPE_RECYCLED_S1 = 10397,
            VAL_MEDIA_TYPE_PREPRINTED_S1 = 10398,
            VAL_MEDIA_TYPE_STATIONERY_LIGHTWEIGHT_PRE_PRINTED_S1 = 10399,
            VAL_MEDIA_TYPE_STATIONERY_HEAVYWEIGHT_PRE_PRINTED_S1 = 10400,
            VAL_MEDIA_TYPE_CARDSTOCK_PRE_PRINTED_S1 = 10401,
            VAL_PRIV_APS_NORMAL = 10402,
            VAL_PRIV_APS_NO_FORCE_TRAY = 10403,
            VAL_PRIV_APS_NO_FORCE_TYPE = 10404,
            VAL_PRIV_APS_FORCE_NONE = 10405,
            /// <summary>
            /// Tray n is 10405 + n and its manual-feed form is 10414 + n for n from 1 to 9, so tray
            /// 6 is 10411 and its manual feed is 10420.
            /// </summary>
            VAL_PRIV_TRAY_1 = 10406,
            VAL_PRIV_TRAY_2 = 10407,
            VAL_PRIV_TRAY_3 = 10408,
            VAL_PRIV_TRAY_4 = 10409,
            VAL_PRIV_TRAY_5 = 10410,
            VAL_PRIV_TRAY_6 = 10411,
            VAL_PRIV_TRAY_7 = 10412,
            VAL_PRIV_TRAY_8 = 10413,
            VAL_PRIV_TRAY_9 = 10414,
            VAL_PRIV_TRAY_1_MANUAL_FEED = 10415,
            VAL_PRIV_TRAY_2_MANUAL_FEED = 10416,
            VAL_PRIV_TRAY_3_MANUAL_FEED = 10417,
            VAL_PRIV_TRAY_4_MANUAL_FEED = 10418,
            VAL_PRIV_TRAY_5_MANUAL_FEED = 10419,
            VAL_PRIV_TRAY_6_MANUAL_FEED = 10420,
            VAL_PRIV_TRAY_7_MANUAL_FEED = 10421,
            VAL_PRIV_TRAY_8_MANUAL_FEED = 10422,
            VAL_PRIV_TRAY_9_MANUAL_FEED = 10423,
            VAL_PRIV_TRAY_BYPASS = 10424,
            VAL_PRIV_TRAY_1_BYPASS = 10425,
            VAL_PRIV_TRAY_4_BYPASS = 10426,
            VAL_PRIV_TRAY_5_GR_BYPASS = 10427,
            /// <summary>
            /// The default-phonebook members repeat LDAP, personal and shared in the same order 3
            /// higher. The device-phonebook members sit at 10643 to 10645.
            /// </summary>
            VAL_UI_PHONEBOOK_LDAP = 10428,
            VAL_UI_PHONEBOOK_PERSONAL = 10429,
            VAL_UI_PHONEBOOK_SHARED = 10430,
            VAL_UI_DEFAULT_PHONEBOOK_LDAP = 10431,
            VAL_UI_DEFAULT_PHONEBOOK_PERSONAL = 10432,
            VAL_UI_DEFAULT_PHONEBOOK_SHARED = 10433,
            VAL_UI_EDIT_PHONEBOOK_OTHER = 10434,
            VAL_UI_EDIT_PHONEBOOK_PERSONAL = 10435,
            VAL_UI_EDIT_PHONEBOOK_SHARED = 10436,
            VAL_UI_LANFAX_PHONEBOOK_USE_OLD_PHONEBOOK = 10437,
            VAL_UI_LANFAX_PHONEBOOK_MOVE_OLD_PHONEBOOK = 10438,
            VAL_UI_LANFAX_PHONEBOOK_CREATE_NEW_PHONEBOOK = 10439,
            VAL_UI_LDAP_STATUS_DISABLED = 10440,
            VAL_UI_LDAP_STATUS_ENABLED = 10441,
            VAL_UI_LDAP_STATUS_UNAVAILABLE = 10442,
            VAL_UI_LANFAX_RECIPIENT_PERSONAL_GROUP = 10443,
            VAL_UI_LANFAX_RECIPIENT_PERSONAL_ENTRY = 10444,
            VAL_UI_LANFAX_RECIPIENT_SHARED_GROUP = 10445,
            VAL_UI_LANFAX_RECIPIENT_SHARED_ENTRY = 10446,
            VAL_UI_LANFAX_RECIPIENT_LDAP_ENTRY = 10447,
            VAL_PRIV_UI_SRGB = 10448,
            VAL_PRIV_UI_HSV = 10449,
            VAL_PRIV_UI_TAB_MARGIN_NONE = 10450,
            VAL_PRIV_UI_TAB_MARGIN_INCHES = 10451,
            VAL_PRIV_UI_TAB_MARGIN_MM = 10452,
            VAL_PRIV_UI_TAB_MARGIN_CUSTOM = 10453,
            /// <summary>
            /// Combinations have their own values rather than bits: 10454 | 10455 is 10455 (TYPE),
            /// not SIZE_AND_TYPE (10457).
            /// </summary>
            VAL_PRIV_UI_PAPER_MISMATCH_SIZE = 10454,
            VAL_PRIV_UI_PAPER_MISMATCH_TYPE = 10455,
            VAL_PRIV_UI_PAPER_MISMATCH_COLOR = 10456,
            VAL_PRIV_UI_PAPER_MISMATCH_SIZE_AND_TYPE = 10457,
            VAL_PRIV_UI_PAPER_MISMATCH_SIZE_AND_COLOR = 10458,
            VAL_PRIV_UI_PAPER_MISMATCH_TYPE_AND_COLOR = 10459,
            VAL_PRIV_UI_PAPER_MISMATCH_SIZE_TYPE_AND_COLOR = 10460,
            VAL_UI_LANFAX_USE_OLD_FORMAT = 10461,
            VAL_UI_LANFAX_USE_NEW_FORMAT = 10462,
            VAL_UI_LANFAX_USE_NO_CONVERSION = 10463,
            VAL_PRIV_UI_NP_SIS_NONE = 10464,
            VAL_PRIV_UI_NP_SIS_NORMAL = 10465,
            VAL_PRIV_UI_NP_SIS_UNSUPPORTED_VALUES = 10466,
            VAL_PRIV_UI_NP_SIS_UNSUPPORTED_ATTRIBUTES = 10467,
            VAL_PRIV_UI_PRINTED_COVER_NONE = 10468,
            VAL_PRIV_UI_PRINTED_COVER_ON = 10469,
            VAL_PRIV_UI_SAVED_SETTINGS_SHARED = 10470,
            VAL_PRIV_UI_SAVED_SETTINGS_UNSHARED = 10471,
            /// <summary>
            /// These share words with the annotation types at 7203 to 7205 but have other numbers.
            /// </summary>
            VAL_PRIV_UI_TEXT = 10472,
            VAL_PRIV_UI_TIMESTAMP = 10473,
            VAL_PRIV_UI_PICTURE = 10474,
            /// <summary>
            /// The time-stamp formats at 10835 list the same eight formats in the same order
            /// exactly 360 higher: DATE is 10476 here and 10836 there.
            /// </summary>
            VAL_PRIV_UI_DATETIME = 10475,
            VAL_PRIV_UI_DATE = 10476,
            VAL_PRIV_UI_TIME = 10477,
            VAL_PRIV_UI_WEEKDAY_DATETIME = 10478,
            VAL_PRIV_UI_WEEKDAY_DATE = 10479,
            VAL_PRIV_UI_WEEKDAY_DATETIME_TIMEZONE = 10480,
            VAL_PRIV_UI_DATETIME_TIMEZONE = 10481,
            VAL_PRIV_UI_TIME_TIMEZONE = 10482,
            VAL_PRIV_UI_WATERMARK_COLOR = 10483,
            VAL_PRIV_UI_WATERMARK_BW = 10484,
            VAL_PRIV_UI_LANFAX_TEXT = 10485,
            VAL_PRIV_UI_LANFAX_PICTURE = 10486,
            /// <summary>
            /// 10497 and 10499 have no member. The modifiers at 10774 use a different order, so
            /// offsets do not convert.
            /// </summary>
            VAL_PRIV_UI_NLMOD_ALL_COLORS_EXCEPT = 10487,
            VAL_PRIV_UI_NLMOD_LIGHT = 10488,
            VAL_PRIV_UI_NLMOD_MEDIUM = 10489,
            VAL_PRIV_UI_NLMOD_DARK = 10490,
            VAL_PRIV_UI_NLMOD_VERY_DARK = 10491,
            VAL_PRIV_UI_NLMOD_PALE = 10492,
            VAL_PRIV_UI_NLMOD_BRILLIANT = 10493,
            VAL_PRIV_UI_NLMOD_MEDIUM_DARK = 10494,
            VAL_PRIV_UI_NLMOD_MEDIUM_LIGHT = 10495,
            VAL_PRIV_UI_NLMOD_MODERATE = 10496,
            VAL_PRIV_UI_NLMOD_VERY_LIGHT = 10498,
            VAL_PRIV_UI_NLMOD_VERY_PALE = 10500,
            VAL_PRIV_UI_NLMOD_VIVID = 10501,
            VAL_PRIV_UI_NLMOD_ALL = 10502,
            VAL_PRIV_UI_NLC_COLORS = 10503,
            VAL_PRIV_UI_NLC_SKY_BLUE_COLORS = 10504,
            VAL_PRIV_UI_NLC_SKIN_COLORS = 10505,
            VAL_PRIV_UI_NLC_YELLOW_GREEN_COLORS = 10506,
            VAL_PRIV_UI_NLC_CYAN_COLORS = 10507,
            VAL_PRIV_UI_NLC_BLUE_COLORS = 10508,
            VAL_PRIV_UI_NLC_PURPLE_COLORS = 10509,
            VAL_PRIV_UI_NLC_PINK_COLORS = 10510,
            VAL_PRIV_UI_NLC_MAGENTA_COLORS = 10511,
            VAL_PRIV_UI_NLC_RED_COLORS = 10512,
            VAL_PRIV_UI_NLC_ORANGE_COLORS = 10513,
            VAL_PRIV_UI_NLC_YELLOW_COLORS = 10514,
            VAL_PRIV_UI_NLC_GREEN_COLORS = 10515,
            VAL_PRIV_UI_NLC_WHITE_COLORS = 10516,
            VAL_PRIV_UI_NLC_GRAY_COLORS = 10517,
            VAL_PRIV_UI_NLC_BROWN_COLORS = 10518,
            VAL_PRIV_UI_NLC_BLACK_COLORS = 10519,
            VAL_PRIV_UI_NLC_ALL_COLORS_EXCEPT_WHITE = 10520,
            /// <summary>
            /// The magnitude words at 10761 start with COMPLETELY and include extra steps, while
            /// here COMPLETELY is last. No offset maps one list onto the other.
            /// </summary>
            VAL_PRIV_UI_NLMAG_A_LOT_MORE = 10521,
            VAL_PRIV_UI_NLMAG_CONSIDERABLY_MORE = 10522,
            VAL_PRIV_UI_NLMAG_MODERATELY_MORE = 10523,
            VAL_PRIV_UI_NLMAG_MORE = 10524,
            VAL_PRIV_UI_NLMAG_SLIGHTLY_MORE = 10525,
            VAL_PRIV_UI_NLMAG_SLIGHTLY_LESS = 10526,
            VAL_PRIV_UI_NLMAG_MODERATELY_LESS = 10527,
            VAL_PRIV_UI_NLMAG_LESS = 10528,
            VAL_PRIV_UI_NLMAG_CONSIDERABLY_LESS = 10529,
            VAL_PRIV_UI_NLMAG_A_LOT_LESS = 10530,
            VAL_PRIV_UI_NLMAG_COMPLETELY = 10531,
            /// <summary>
            /// 10539 and 10555 have no member.
            /// </summary>
            VAL_PRIV_UI_NLADJ_DARK = 10532,
            VAL_PRIV_UI_NLADJ_LIGHT = 10533,
            VAL_PRIV_UI_NLADJ_CONTRASTY = 10534,
            VAL_PRIV_UI_NLADJ_COLORFUL = 10535,
            VAL_PRIV_UI_NLADJ_STRONG = 10536,
            VAL_PRIV_UI_NLADJ_SATURATED = 10537,
            VAL_PRIV_UI_NLADJ_BRIGHT = 10538,
            VAL_PRIV_UI_NLADJ_VIVID = 10540,
            VAL_PRIV_UI_NLADJ_WARM = 10541,
            VAL_PRIV_UI_NLADJ_WHITE = 10542,
            VAL_PRIV_UI_NLADJ_BLACK = 10543,
            VAL_PRIV_UI_NLADJ_RED = 10544,
            VAL_PRIV_UI_NLADJ_GREEN = 10545,
            VAL_PRIV_UI_NLADJ_BLUE = 10546,
            VAL_PRIV_UI_NLADJ_YELLOW = 10547,
            VAL_PRIV_UI_NLADJ_SUNNY = 10548,
            VAL_PRIV_UI_NLADJ_CLOUDY = 10549,
            VAL_PRIV_UI_NLADJ_SEDATE = 10550,
            VAL_PRIV_UI_NLADJ_FLAT = 10551,
            VAL_PRIV_UI_NLADJ_COOL = 10552,
            VAL_PRIV_UI_NLADJ_DULL = 10553,
            VAL_PRIV_UI_NLADJ_ZIPPY = 10554,
            VAL_PRIV_UI_NLADJ_FOGGY = 10556,
            VAL_PRIV_UI_NLADJ_HAZY = 10557,
            VAL_PRIV_UI_NLADJ_GRAY = 10558,
            VAL_PRIV_UI_NLADJ_BROWN = 10559,
            VAL_PRIV_UI_NLADJ_PURPLE = 10560,
            VAL_PRIV_UI_NLADJ_PINK = 10561,
            VAL_PRIV_UI_NLADJ_ORANGE = 10562,
            VAL_PRIV_UI_NLADJ_CYAN = 10563,
            VAL_PRIV_UI_NLADJ_MAGENTA = 10564,
            VAL_PRIV_UI_COLOR_MODE_BASIC = 10565,
            VAL_PRIV_UI_COLOR_MODE_ADVANCED = 10566,
            VAL_PRIV_UI_GREEN_TURN_OFF_BANNER_PAGE = 10567,
            VAL_PRIV_UI_GREEN_TURN_ON_BANNER_PAGE = 10568,
            VAL_PRIV_UI_GREEN_SMART_PROOF_ENABLED = 10569,
            VAL_PRIV_UI_GREEN_SMART_PROOF_DISABLED = 10570,
            VAL_PRIV_UI_USE_MORE_ADJUSTMENTS = 10571,
            VAL_PRIV_UI_PAD_DISABLED = 10572,
            VAL_PRIV_UI_PAD_ENABLED = 10573,
            VAL_PRIV_UI_PB_PORT_LEFT = 10574,
            VAL_PRIV_UI_PB_PORT_RIGHT = 10575,
            VAL_PRIV_UI_PB_LAND_TOP = 10576,
            VAL_PRIV_UI_PB_LAND_BOTTOM = 10577,
            VAL_PRIV_UI_PAPER_MISMATCH_PROMPT_AT_DEVICE = 10578,
            VAL_PRIV_UI_PAPER_MISMATCH_IGNORE = 10579,
            VAL_PRIV_UI_AM = 10580,
            VAL_PRIV_UI_PM = 10581,
            VAL_PRIV_UI_FAX_SEND_NOW = 10582,
            VAL_PRIV_UI_FAX_SEND_AT = 10583,
            VAL_PRIV_UI_TRAY_MAPPING_PRINTER_OTHER = 10584,
            VAL_PRIV_UI_TRAY_MAPPING_MANUAL_TRAY_ENTRY = 10585,
            VAL_PRIV_UI_TRAY_MAPPING_SELECT_ALL = 10586,
            VAL_PRIV_UI_DELETE_ALL_TRAY_MAPPINGS = 10587,
            VAL_PRIV_UI_DELETE_ALL_UNSUPPORTED_TRAY_MAPPINGS = 10588,
            VAL_PRIV_UI_PASSCODE_BASIC_MODE = 10589,
            VAL_PRIV_UI_PASSCODE_MULTI_MODE = 10590,
            VAL_PRIV_UI_REPLACE_PASSCODE = 10591,
            VAL_PRIV_UI_MANAGE_MULTIPLE_PASSCODES = 10592,
            /// <summary>
            /// The XPS pair at 10633 lists mono before colour, while the pairs here list colour
            /// before mono, so the order cannot be assumed.
            /// </summary>
            VAL_IMAGE_OPTIONS_OFFICE_COLOR_PS = 10595,
            VAL_IMAGE_OPTIONS_OFFICE_COLOR_PCL = 10596,
            VAL_IMAGE_OPTIONS_OFFICE_MONO_PS = 10597,
            VAL_IMAGE_OPTIONS_OFFICE_MONO_PCL = 10598,
            VAL_IMAGE_OPTIONS_GREEN_COLOR_PS = 10599,
            VAL_IMAGE_OPTIONS_GREEN_COLOR_PCL = 10600,
            VAL_IMAGE_OPTIONS_PRODUCTION_COLOR = 10601,
            VAL_IMAGE_OPTIONS_PRODUCTION_HIGHLIGHT_COLOR = 10602,
            VAL_IMAGE_OPTIONS_PRODUCTION_MONO = 10603,
            VAL_PRIV_2_COVER_TYPES = 10604,
            VAL_PRIV_3_OR_4_COVER_TYPES = 10605,
            VAL_PRIV_JOB_ID_MARGINS_NONE = 10606,
            VAL_PRIV_JOB_ID_MARGINS_FIRST_PAGE = 10607,
            VAL_PRIV_JOB_ID_MARGINS_ALL = 10608,
            VAL_OUTPUT_DELIVERY_UNIT_HCS_HCS_STANDARD_FINISHER_PLUS = 10609,
            /// <summary>
            /// 10620 to 10622 and 10624 have no member.
            /// </summary>
            VAL_UI_FINISHING_1_STAPLE = 10610,
            VAL_UI_FINISHING_2_STAPLES = 10611,
            VAL_UI_FINISHING_4_STAPLES = 10612,
            VAL_UI_FINISHING_MULTI_STAPLES = 10613,
            VAL_UI_FINISHING_2_HOLE_PUNCH = 10614,
            VAL_UI_FINISHING_3_HOLE_PUNCH = 10615,
            VAL_UI_FINISHING_4_HOLE_PUNCH = 10616,
            VAL_UI_FINISHING_NONE = 10617,
            VAL_UI_FINISHING_COIL_PUNCH = 10618,
            VAL_UI_FINISHING_BOOKLET = 10619,
            VAL_UI_FINISHING_FOLD = 10623,
            VAL_UI_FINISHING_MULTIPLE = 10625,
            /// <summary>
            /// NEVER lies at 11108, outside 10626 to 10629.
            /// </summary>
            VAL_PRIV_UI_REFRESH_30_SECONDS = 10626,
            VAL_PRIV_UI_REFRESH_1_MINUTE = 10627,
            VAL_PRIV_UI_REFRESH_5_MINUTES = 10628,
            VAL_PRIV_UI_REFRESH_CUSTOM = 10629,
            VAL_UI_SIMPLE_FIN_ADVANCED_STAPLING = 10630,
            VAL_RAM_DISK_NOT_INSTALLED = 10631,
            VAL_RAM_DISK_INSTALLED = 10632,
            VAL_IMAGE_OPTIONS_OFFICE_MONO_XPS = 10633,
            VAL_IMAGE_OPTIONS_OFFICE_COLOR_XPS = 10634,
            VAL_SECURE_DIGITAL_CARD_NOT_INSTALLED = 10635,
            VAL_SECURE_DIGITAL_CARD_INSTALLED = 10636,
            VAL_PRIV_UI_BG_FORM_NONE = 10637,
            VAL_PRIV_UI_BG_FORM_CUSTOM = 10638,
            VAL_MEDIA_TYPE_COTTON = 10639,
            VAL_MEDIA_COTTON = 10640,
            VAL_PRIV_UI_AUTO_BOOKLET_SIZE = 10641,
            VAL_PRIV_UI_MANUAL_BOOKLET_SIZE = 10642,
            VAL_UI_DEFAULT_PHONEBOOK_DEVICE = 10643,
            VAL_UI_PHONEBOOK_DEVICE = 10644,
            VAL_UI_LANFAX_RECIPIENT_DEVICE_ENTRY = 10645,
            VAL_PRIV_UI_IMPOSED_BY_DRIVER = 10646,
            VAL_PRIV_UI_PRE_IMPOSED_BY_APP = 10647,
            VAL_PRODUCT_FAMILY_MFP = 10648,
            VAL_PRODUCT_FAMILY_PHASER = 10649,
            VAL_UI_SIMPLE_FIN_OTHER = 10650,
            VAL_MEDIA_TYPE_CARDSTOCK_HEAVYWEIGHT_PRE_PRINTED = 10657,
            VAL_MEDIA_TYPE_SPECIAL = 10658,
            VAL_MEDIA_TYPE_USE_ANY = 10659,
            /// <summary>
            /// Same order as the N-up group at 7240: four-up is 10664 and 7242.
            /// </summary>
            VAL_UI_BNUP_1 = 10662,
            VAL_UI_BNUP_2 = 10663,
            VAL_UI_BNUP_4 = 10664,
            VAL_UI_BNUP_6 = 10665,
            VAL_UI_BNUP_9 = 10666,
            VAL_UI_BNUP_16 = 10667,
            VAL_UI_BNUP_BOOKLET_LAYOUT = 10668,
            VAL_FINISHING_HOLE_PUNCH_ON = 10669,
            VAL_UI_FINISHING_HOLE_PUNCH_ON = 10670,
            VAL_UI_FINISHING_C_FOLD = 10671,
            VAL_UI_FINISHING_Z_FOLD = 10672,
            VAL_PRINT_ID_OFF = 10673,
            VAL_UI_FINISHING_BI_FOLD = 10674,
            VAL_AUX_ACCT_ENTER_AT_DEVICE = 10675,
            VAL_AUX_ACCT_ENTER_NOW = 10676,
            VAL_PRINTER_PREFERENCES_MODE_TRUE = 10677,
            VAL_PRINTER_PREFERENCES_MODE_FALSE = 10678,
            VAL_AUTO_CONFIG_STATUS_UNKNOWN = 10679,
            VAL_AUTO_CONFIG_STATUS_NOT_CONFIGURED = 10680,
            VAL_AUTO_CONFIG_STATUS_DIRTY = 10681,
            VAL_AUTO_CONFIG_STATUS_CONFIGURED_BUT_EXPIRED_BELMEREN = 10682,
            VAL_AUTO_CONFIG_STATUS_CONFIGURED_BUT_EXPIRED_NON_BELMEREN = 10683,
            VAL_AUTO_CONFIG_STATUS_CONFIGURED_BELMEREN = 10684,
            VAL_AUTO_CONFIG_STATUS_CONFIGURED_NON_BELMEREN = 10685,
            VAL_AUTO_CONFIG_STATUS_CONFIGURATION_FAILED = 10686,
            VAL_AUTO_CONFIG_STATUS_NOT_CONFIGURABLE_USES_LOCAL_MON = 10687,
            VAL_AUTO_CONFIG_STATUS_NOT_CONFIGURABLE_IP_ADDRESS_UNKNOWN = 10688,
            VAL_OUTPUT_BIN_CENTER_NOT_INSTALLED = 10693,
            VAL_OUTPUT_BIN_CENTER_INSTALLED = 10694,
            VAL_OUTPUT_BIN_STACKER1_DEPRECATED = 10695,
            VAL_OUTPUT_BIN_STACKER2_DEPRECATED = 10696,
            VAL_PB_REF_EDGE_LN_TOP = 10697,
            /// <summary>
            /// The separate remove-blank pair at 11456 puts ON first.
            /// </summary>
            VAL_SKIP_BLANK_PAGES_NONE = 10698,
            VAL_SKIP_BLANK_PAGES_ALL = 10699,
            VAL_PB_WRAP_PRINT_INSIDE = 10700,
            VAL_PB_WRAP_PRINT_OUTSIDE = 10701,
            VAL_PB_WRAP_PRINT_BOTH = 10702,
            VAL_UI_BNUP_BOOKLET_CREATION = 10703,
            VAL_COLOR_BY_WORDS_STATE_NONE = 10704,
            VAL_COLOR_BY_WORDS_STATE_GET_COLOR = 10705,
            VAL_COLOR_BY_WORDS_STATE_GET_MAGNITUDE = 10706,
            VAL_COLOR_BY_WORDS_STATE_GET_ADJUSTMENT = 10707,
            VAL_COLOR_BY_WORDS_STATE_DONE = 10708,
            VAL_COLOR_BY_WORDS_STATE_EDIT = 10709,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_LIGHT = 10710,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_DARK = 10711,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_VIBRANT = 10712,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_RED = 10713,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_GREEN = 10714,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_CYAN = 10715,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_MAGENTA = 10716,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_YELLOW = 10717,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_WHITE = 10718,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_BLACK = 10719,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_GRAY = 10720,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_ORANGE = 10721,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_BROWN = 10722,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_PURPLE = 10723,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_PINK = 10724,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_FOGGY = 10725,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_HAZY = 10726,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_SEDATE = 10727,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_ZIPPY = 10728,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_CONTRASTY = 10729,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_STRONG = 10730,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_LIVELY = 10731,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_WARM = 10732,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_COOL = 10733,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_SUNNY = 10734,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_BRIGHT = 10735,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_DULL = 10736,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_COLORFUL = 10737,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_CLOUDY = 10738,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_FLAT = 10739,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_BLUE = 10740,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_SATURATED = 10741,
            VAL_COLOR_BY_WORDS_ADJUSTMENT_VIVID = 10742,
            VAL_COLOR_BY_WORDS_COLOR_RED = 10743,
            VAL_COLOR_BY_WORDS_COLOR_GREEN = 10744,
            VAL_COLOR_BY_WORDS_COLOR_BLUE = 10745,
            VAL_COLOR_BY_WORDS_COLOR_CYAN = 10746,
            VAL_COLOR_BY_WORDS_COLOR_MAGENTA = 10747,
            VAL_COLOR_BY_WORDS_COLOR_YELLOW = 10748,
            VAL_COLOR_BY_WORDS_COLOR_WHITE = 10749,
            VAL_COLOR_BY_WORDS_COLOR_BLACK = 10750,
            VAL_COLOR_BY_WORDS_COLOR_GRAY = 10751,
            VAL_COLOR_BY_WORDS_COLOR_SKINTONE = 10752,
            VAL_COLOR_BY_WORDS_COLOR_YELLOW_GREEN = 10753,
            VAL_COLOR_BY_WORDS_COLOR_ORANGE = 10754,
            VAL_COLOR_BY_WORDS_COLOR_PURPLE = 10755,
            VAL_COLOR_BY_WORDS_COLOR_PINK = 10756,
            VAL_COLOR_BY_WORDS_COLOR_BROWN = 10757,
            VAL_COLOR_BY_WORDS_COLOR_SKY_BLUE = 10758,
            VAL_COLOR_BY_WORDS_COLOR_FOLIAGE = 10759,
            VAL_COLOR_BY_WORDS_COLOR_ALL_COLORS = 10760,
            VAL_COLOR_BY_WORDS_MAGNITUDE_COMPLETELY = 10761,
            VAL_COLOR_BY_WORDS_MAGNITUDE_A_LOT_MORE = 10762,
            VAL_COLOR_BY_WORDS_MAGNITUDE_CONSIDERABLY_MORE = 10763,
            VAL_COLOR_BY_WORDS_MAGNITUDE_MORE = 10764,
            VAL_COLOR_BY_WORDS_MAGNITUDE_A_LITTLE_MORE = 10765,
            VAL_COLOR_BY_WORDS_MAGNITUDE_SLIGHTLY_MORE = 10766,
            VAL_COLOR_BY_WORDS_MAGNITUDE_BARELY_MORE = 10767,
            VAL_COLOR_BY_WORDS_MAGNITUDE_BARELY_LESS = 10768,
            VAL_COLOR_BY_WORDS_MAGNITUDE_SLIGHTLY_LESS = 10769,
            VAL_COLOR_BY_WORDS_MAGNITUDE_A_LITTLE_LESS = 10770,
            VAL_COLOR_BY_WORDS_MAGNITUDE_LESS = 10771,
            VAL_COLOR_BY_WORDS_MAGNITUDE_CONSIDERABLY_LESS = 10772,
            VAL_COLOR_BY_WORDS_MAGNITUDE_A_LOT_LESS = 10773,
            VAL_COLOR_BY_WORDS_MODIFIER_ALL = 10774,
            VAL_COLOR_BY_WORDS_MODIFIER_LIGHT = 10775,
            VAL_COLOR_BY_WORDS_MODIFIER_DARK = 10776,
            VAL_COLOR_BY_WORDS_MODIFIER_VIVID = 10777,
            VAL_COLOR_BY_WORDS_MODIFIER_PALE = 10778,
            VAL_COLOR_BY_WORDS_MODIFIER_BRILLIANT = 10779,
            VAL_COLOR_BY_WORDS_MODIFIER_MEDIUM_DARK = 10780,
            VAL_COLOR_BY_WORDS_MODIFIER_MEDIUM = 10781,
            VAL_COLOR_BY_WORDS_MODIFIER_MODERATE = 10782,
            VAL_COLOR_BY_WORDS_MODIFIER_STRONG = 10783,
            VAL_COLOR_BY_WORDS_MODIFIER_VERY_DARK = 10784,
            VAL_COLOR_BY_WORDS_MODIFIER_VERY_LIGHT = 10785,
            VAL_COLOR_BY_WORDS_MODIFIER_VERY_DEEP = 10786,
            VAL_COLOR_BY_WORDS_MODIFIER_VERY_PALE = 10787,
            VAL_COLOR_BY_WORDS_MODIFIER_ALL_COLORS_EXCEPT = 10788,
            VAL_BLEED_EDGE_PRINTING_NONE = 10789,
            VAL_BLEED_EDGE_PRINTING_ALL = 10790,
            VAL_NOTIFY_FAILED_OR_CANCELED_JOBS_ON = 10791,
            VAL_NOTIFY_FAILED_OR_CANCELED_JOBS_OFF = 10792,
            VAL_UI_BOOKLET_ONLY = 10793,
            VAL_UI_BOOKLET_FOLD = 10794,
            VAL_UI_BOOKLET_FOLD_STAPLE = 10795,
            VAL_IMPOSITION_BY_DRIVER = 10796,
            VAL_IMPOSITION_BY_APP = 10797,
            VAL_UI_FINISHING_CENTER_STAPLE = 10798,
            VAL_UI_FINISHING_BIND = 10799,
            VAL_UI_FINISHING_PERFECT_BINDING = 10801,
            VAL_FINISHING_COIL_PUNCH_ON = 10802,
            VAL_UI_FINISHING_POSITION_LEFT = 10803,
            VAL_UI_FINISHING_POSITION_RIGHT = 10804,
            VAL_UI_FINISHING_POSITION_TOP = 10805,
            VAL_UI_FINISHING_POSITION_BOTTOM = 10806,
            VAL_FINISHING_UNSPECIFIED_ON = 10807,
            VAL_FINISHING_UNSPECIFIED_OFF = 10808,
            VAL_FINISHING_Z_FOLD_HALFSHEET_TB = 10809,
            VAL_FINISHING_Z_FOLD_HALFSHEET_BB = 10810,
            VAL_USE_MEDIA_BY_NAME_ONLY_OFF = 10811,
            VAL_USE_MEDIA_BY_NAME_ONLY_ON = 10812,
            VAL_MEDIA_TYPE_PRINT_TICKET_CUSTOM = 10813,
            VAL_PRODUCT_MEDIA_TYPE_TRANSLATION_OFFICE = 10814,
            VAL_PRODUCT_MEDIA_TYPE_TRANSLATION_PRODUCTION = 10815,
            VAL_PRODUCT_MEDIA_TYPE_TRANSLATION_MIXED = 10816,
            /// <summary>
            /// NONE is the middle value, so value − 10819 runs from −2 for THINNEST to +2 for
            /// THICKEST.
            /// </summary>
            VAL_LINE_WEIGHT_ADJUSTMENT_THINNEST_LINE = 10817,
            VAL_LINE_WEIGHT_ADJUSTMENT_THIN_LINE = 10818,
            VAL_LINE_WEIGHT_ADJUSTMENT_NONE = 10819,
            VAL_LINE_WEIGHT_ADJUSTMENT_THICK_LINE = 10820,
            VAL_LINE_WEIGHT_ADJUSTMENT_THICKEST_LINE = 10821,
            VAL_OS_WIN8PT1_32 = 10822,
            VAL_OS_WIN8PT1_64 = 10823,
            /// <summary>
            /// A second PIN printing pair lies at 10855 and 10856.
            /// </summary>
            VAL_PIN_PRINTING_ON = 10824,
            VAL_PIN_PRINTING_OFF = 10825,
            VAL_Z_FOLD_HALF_SHEET_PORTRAIT = 10827,
            VAL_Z_FOLD_HALF_SHEET_LANDSCAPE = 10828,
            VAL_FINISHING_Z_FOLD_HALFSHEET_ON = 10829,
            VAL_UI_CONFIG_AUTOMATIC = 10830,
            VAL_UI_CONFIG_MANUAL = 10831,
            VAL_JOB_STATE_REASON_COMPLETED_WITH_WARNINGS = 10832,
            VAL_PERFECT_BINDING_OFF = 10833,
            VAL_PERFECT_BINDING_ON = 10834,
            /// <summary>
            /// These match the formats at 10475 to 10482 exactly 360 lower.
            /// </summary>
            VAL_ANNOTATION_TIME_STAMP_FORMAT_DATE_TIME = 10835,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_DATE = 10836,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_TIME = 10837,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_WEEKDAY_DATE_TIME = 10838,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_WEEKDAY_DATE = 10839,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_WEEKDAY_DATE_TIME_TIMEZONE = 10840,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_DATE_TIME_TIMEZONE = 10841,
            VAL_ANNOTATION_TIME_STAMP_FORMAT_TIME_TIMEZONE = 10842,
            VAL_ANNOTATION_PORTRAIT = 10843,
            VAL_ANNOTATION_LANDSCAPE = 10844,
            VAL_ANNOTATION_FORMAT_DATE_MDY = 10845,
            VAL_ANNOTATION_FORMAT_DATE_DMY = 10846,
            VAL_ANNOTATION_FORMAT_DATE_YMD = 10847,
            VAL_ANNOTATION_FORMAT_TIME_HM = 10848,
            VAL_ANNOTATION_FORMAT_TIME_HM_ZONE = 10849,
            VAL_ANNOTATION_FORMAT_HOUR_12 = 10850,
            VAL_ANNOTATION_FORMAT_HOUR_24 = 10851,
            VAL_ANNOTATION_PAGES_FIRST_ONLY = 10852,
            VAL_ANNOTATION_PAGES_ALL = 10853,
            VAL_ANNOTATION_BACKGROUND = 10854,
            VAL_WINDOWS_PIN_PRINTING_ON = 10855,
            VAL_WINDOWS_PIN_PRINTING_OFF = 10856,
            VAL_ANNOTATION_FOREGROUND = 10857,
            VAL_ANNOTATION_BLENDED = 10858,
            VAL_SIGNATURE_BOOKLET_MAKER = 10859,
            VAL_PAD_CREATION_OFF = 10860,
            VAL_PAD_CREATION_ON = 10861,
            VAL_ANNOTATIONS_ON = 10862,
            VAL_ANNOTATIONS_OFF = 10863,
            VAL_IMAGE_SHIFT_ON = 10864,
            VAL_IMAGE_SHIFT_OFF = 10865,
            VAL_IMAGE_OPTIONS_TYPE_ADVANCED_OFFICE_COLOR = 10866,
            VAL_IMAGE_OPTIONS_TYPE_OFFICE_COLOR = 10867,
            VAL_IMAGE_OPTIONS_TYPE_OFFICE_MONO = 10868,
            VAL_IMAGE_OPTIONS_TYPE_PRODUCTION_COLOR = 10869,
            VAL_IMAGE_OPTIONS_TYPE_PRODUCTION_MONO = 10870,
            VAL_IMAGE_OPTIONS_TYPE_PRODUCTION_HIGHLIGHT_COLOR = 10871,
            VAL_SOURCE_RGB_SIMULATE_ADOBE = 10872,
            VAL_OBJECT_RENDERING_SAME_OFF = 10873,
            VAL_OBJECT_RENDERING_SAME_ON = 10874,
            VAL_IMAGE_OPTIONS_TYPE_OFFICE_COLOR_WITH_COLOR_CAST = 10875,
            VAL_SPECIAL_PAGES_TYPE_ALL = 10876,
            VAL_SPECIAL_PAGES_TYPE_COVERS_ONLY = 10877,
            VAL_MARGIN_SHIFT_NONE = 10878,
            VAL_MARGIN_SHIFT_STANDARD = 10879,
            VAL_MARGIN_SHIFT_CUSTOM = 10880,
            VAL_IMPJT_IGNORE_ON = 10881,
            VAL_IMPJT_IGNORE_OFF = 10882,
            VAL_CLEARCOAT_USE_EMBEDDED_CLEAR = 10883,
            VAL_CLEARCOAT_FLOOD_CLEAR = 10884,
            VAL_CLEARCOAT_ONLY_IMAGES = 10885,
            VAL_CLEARCOAT_ONLY_TEXT = 10886,
            VAL_CLEARCOAT_ONLY_GRAPHICS = 10887,
            VAL_CLEARCOAT_NOT_IMAGES = 10888,
            VAL_CLEARCOAT_NOT_TEXT = 10889,
            VAL_CLEARCOAT_NOT_GRAPHICS = 10890,
            VAL_CLEARCOAT_SUPPRESS_CLEAR = 10891,
            /// <summary>
            /// Amount falls as the value rises: MAXIMUM is 10892 and MINIMUM is 10895. The white
            /// levels at 11066 to 11069 follow the same descending order.
            /// </summary>
            VAL_CLEAR_DRY_INK_MAXIMUM = 10892,
            VAL_CLEAR_DRY_INK_HIGH = 10893,
            VAL_CLEAR_DRY_INK_MEDIUM = 10894,
            VAL_CLEAR_DRY_INK_MINIMUM = 10895,
            VAL_ANNOTATION_PRE_IMPOSITION = 10896,
            VAL_ANNOTATION_POST_IMPOSITION = 10897,
            VAL_APPLICATION_MODE_ONE_TOUCH = 10898,
            VAL_APPLICATION_MODE_PRINT = 10899,
            VAL_APPLICATION_MODE_FAX = 10900,
            VAL_FAX_SEND_NOW = 10901,
            VAL_FAX_SEND_AT = 10902,
            VAL_SAVED_SETTING_SHARED_ON = 10903,
            VAL_SAVED_SETTING_SHARED_OFF = 10904,
            VAL_SAVED_SETTING_ONE_TOUCH_ON = 10905,
            VAL_SAVED_SETTING_ONE_TOUCH_OFF = 10906,
            VAL_COLORANT_NAME_CYAN = 10907,
            VAL_COLORANT_NAME_YELLOW = 10908,
            VAL_COLORANT_NAME_MAGENTA = 10909,
            VAL_COLORANT_NAME_BLACK = 10910,
            VAL_COLORANT_NAME_CLEAR = 10911,
            VAL_COLORANT_NAME_GREEN = 10912,
            VAL_COLORANT_NAME_RED = 10913,
            VAL_COLORANT_NAME_ORANGE = 10914,
            VAL_COLORANT_NAME_BLUE = 10915,
            VAL_COLORANT_NAME_VIOLET = 10916,
            VAL_COLORANT_NAME_GOLD = 10917,
            VAL_COLORANT_NAME_SILVER = 10918,
            VAL_COLORANT_SET_NAME_NORMAL = 10919,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_ORANGE = 10920,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_GREEN = 10921,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_BLUE = 10922,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_VIOLET = 10923,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_RED = 10924,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_ORANGE_SPOT = 10925,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_GREEN_SPOT = 10926,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_BLUE_SPOT = 10927,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_VIOLET_SPOT = 10928,
            VAL_COLORANT_SET_NAME_EXTENDED_GAMUT_RED_SPOT = 10929,
            VAL_COLORANT_SET_NAME_EXTENDED_SPOT = 10930,
            VAL_COLORANT_SET_NAME_EXTENDED_GLOSS = 10931,
            VAL_COLORANT_USE_SPOT = 10932,
            VAL_COLORANT_USE_PROCESS = 10933,
            VAL_COLORANT_USE_GLOSS = 10934,
            VAL_UI_CLEARCOAT_FLOOD_CLEAR = 10935,
            /// <summary>
            /// Spot colorants are split: 10936 to 10939, 10958 to 10960 and 11072. The UI list at
            /// 11040 moves CLEAR to the end, so offsets between the two do not match.
            /// </summary>
            VAL_SPOT_COLORANT_NORMAL = 10936,
            VAL_SPOT_COLORANT_GOLD = 10937,
            VAL_SPOT_COLORANT_SILVER = 10938,
            VAL_SPOT_COLORANT_CLEAR = 10939,
            VAL_HASH_256 = 10940,
            /// <summary>
            /// Encryption method (10941, 10942) and encryption enabled (10945, 10946) are two
            /// settings that share a prefix.
            /// </summary>
            VAL_PDL_ENCRYPTION_NONE = 10941,
            VAL_PDL_ENCRYPTION_AES_256_CBC = 10942,
            VAL_DOC_ENCRYPTION_NOT_INSTALLED = 10943,
            VAL_DOC_ENCRYPTION_INSTALLED = 10944,
            VAL_PDL_ENCRYPTION_ENABLED = 10945,
            VAL_PDL_ENCRYPTION_DISABLED = 10946,
            VAL_LANFAX_NOTIFICATION_EMAIL_CONFIRMATION_SEND = 10947,
            VAL_PB_REF_EDGE_LN_BOTTOM = 10948,
            VAL_7_PAPER_TRAYS = 10949,
            VAL_ENVELOPE_MEDIA_ENABLED = 10950,
            VAL_ENVELOPE_MEDIA_DISABLED = 10951,
            VAL_SPECIAL_PAGES_TYPE_NONE = 10952,
            VAL_COIL_SPARTA_PUNCH = 10953,
            VAL_LDAP_PHONEBOOK_CAPABILITY_AVAILABLE = 10954,
            VAL_LDAP_PHONEBOOK_CAPABILITY_NOT_SUPPORTED = 10955,
            VAL_UI_FINISHING_DFA = 10956,
            VAL_UI_FINISHING_PAD_PRINTING = 10957,
            VAL_SPOT_COLORANT_GREEN = 10958,
            VAL_SPOT_COLORANT_BLUE = 10959,
            VAL_SPOT_COLORANT_ORANGE = 10960,
            VAL_CONTROLLER_FAMILY_NEXTWAVE = 10961,
            VAL_COIL_PUNCH_SPARTA_ISO = 10962,
            VAL_COIL_PUNCH_SPARTA_ANSI = 10963,
            VAL_SEND_OBREFEN_JOB_TICKET_OFF_FOR_PRINT_TO_FILE = 10964,
            VAL_3_PAPER_TRAYS_WITH_STAND = 10965,
            VAL_3_PAPER_TRAYS_STM = 10966,
            VAL_TRAY_A1_1 = 10967,
            VAL_TRAY_A1_2 = 10968,
            VAL_TRAY_T1 = 10969,
            VAL_TRAY_T2 = 10970,
            VAL_MEDIA_COATING_TREATED = 10971,
            /// <summary>
            /// Drop size rises with the value from SMALL (10972) to MAX (10975).
            /// </summary>
            VAL_COLORANT_DROP_SIZE_SMALL = 10972,
            VAL_COLORANT_DROP_SIZE_MEDIUM = 10973,
            VAL_COLORANT_DROP_SIZE_LARGE = 10974,
            VAL_COLORANT_DROP_SIZE_MAX = 10975,
            VAL_UI_FOLD_SINGLE_SHEET = 10976,
            VAL_UI_FOLD_MULTI_SHEET = 10977,
            VAL_UI_FOLD_PRINT_INSIDE = 10978,
            VAL_UI_FOLD_PRINT_OUTSIDE = 10979,
            VAL_UI_FINISHING_1_STAPLE_TL = 10980,
            VAL_UI_FINISHING_1_STAPLE_BL = 10981,
            VAL_UI_FINISHING_1_STAPLE_TR = 10982,
            VAL_UI_FINISHING_1_STAPLE_BR = 10983,
            VAL_Z_FOLD_HALF_SHEET_ON_TRUE = 10984,
            VAL_Z_FOLD_HALF_SHEET_ON_FALSE = 10985,
            VAL_UI_BOOKLET_SQUARE_FOLD_ON = 10986,
            VAL_UI_BOOKLET_SQUARE_FOLD_OFF = 10987,
            VAL_UI_BOOKLET_TRIM_OUTSIDE_EDGE_ON = 10988,
            VAL_UI_BOOKLET_TRIM_OUTSIDE_EDGE_OFF = 10989,
            VAL_TRIM_TOP_BOTTOM_EDGES_ON = 10990,
            VAL_TRIM_TOP_BOTTOM_EDGES_OFF = 10991,
            VAL_TWO_SIDED_TRIMMER_INSTALLED = 10992,
            VAL_TWO_SIDED_TRIMMER_NOT_INSTALLED = 10993,
            VAL_DESKTOP_APP_AVAILABLE = 10994,
            VAL_DESKTOP_APP_UNAVAILABLE = 10995,
            VAL_ENVELOPE_WARNING_DIALOG_AVAILABLE = 10996,
            VAL_ENVELOPE_WARNING_DIALOG_NOT_SUPPORTED = 10997,
            VAL_OUTPUT_GLOSS_SPEED_STANDARD = 10998,
            VAL_OUTPUT_GLOSS_SPEED_ENHANCED = 10999,
            /// <summary>
            /// The value minus 10999 is the layer count: TWO is 11001.
            /// </summary>
            VAL_OUTPUT_LAYERCOUNT_ONE = 11000,
            VAL_OUTPUT_LAYERCOUNT_TWO = 11001,
            /// <summary>
            /// The value minus 11001 is the pass count: TWO is 11003.
            /// </summary>
            VAL_CLEAR_DRY_INK_NUMBER_OF_PASSES_ONE = 11002,
            VAL_CLEAR_DRY_INK_NUMBER_OF_PASSES_TWO = 11003,
            VAL_UI_COVER_ON = 11004,
            VAL_UI_COVER_OFF = 11005,
            VAL_TWO_SIDED_TRIMMER_OFF = 11006,
            VAL_TWO_SIDED_TRIMMER_ON = 11007,
            VAL_UI_FINISHING_TWO_SIDED_TRIMMING = 11008,
            /// <summary>
            /// Strength rises with the value from NONE (11009) to HIGH (11012).
            /// </summary>
            VAL_UI_EARTH_SMART_NONE = 11009,
            VAL_UI_EARTH_SMART_LOW = 11010,
            VAL_UI_EARTH_SMART_MEDIUM = 11011,
            VAL_UI_EARTH_SMART_HIGH = 11012,
            VAL_UI_JOB_ID_OFF = 11013,
            VAL_UI_JOB_ID_ON = 11014,
            VAL_UI_PRINT_ID_ON_BANNER_SHEET = 11015,
            VAL_UI_PRINT_ID_ON_FIRST_PAGE = 11016,
            VAL_UI_PRINT_ID_ON_ALL_PAGES = 11017,
            VAL_UI_PRINT_ID_CUSTOM_BANNER_SHEET = 11018,
            VAL_OUTPUT_GLOSS_SPEED_OPTIMAL = 11019,
            VAL_OUTPUT_DELIVERY_UNIT_TYPE_GA = 11020,
            VAL_IMAGE_SHIFT_ON_SIDE_ONE = 11021,
            VAL_IMAGE_SHIFT_ON_SIDE_TWO = 11022,
            VAL_UI_BIDI_ENABLE = 11023,
            VAL_UI_BIDI_DISABLE = 11024,
            VAL_DEV_BIDI_AUTO = 11025,
            VAL_DEV_BIDI_MANUAL = 11026,
            VAL_ACCT_PROMPT_ON = 11027,
            VAL_IS_SUPPORTED_MODEL_UNKNOWN = 11028,
            VAL_IS_SUPPORTED_MODEL_SYSOBJID_NOT_AVAILABLE = 11029,
            VAL_IS_SUPPORTED_MODEL_SUPPORTED = 11030,
            VAL_IS_SUPPORTED_MODEL_NOT_SUPPORTED = 11031,
            VAL_JOB_STATE_REASON_HELD_ON_CREATE = 11032,
            VAL_DOC_ENCRYPTION_DISABLED = 11033,
            VAL_DOC_ENCRYPTION_ENCRYPT_ALL_DOC = 11034,
            VAL_DOC_ENCRYPTION_MANUALLY_ENCRYPT_DOC = 11035,
            VAL_ADV_DOC_ENCYPRTION_ON = 11036,
            VAL_ADV_DOC_ENCYPRTION_OFF = 11037,
            VAL_COVERS_SAME = 11038,
            VAL_COVERS_DIFFERENT = 11039,
            VAL_UI_SPOT_COLORANT_NORMAL = 11040,
            VAL_UI_SPOT_COLORANT_GOLD = 11041,
            VAL_UI_SPOT_COLORANT_SILVER = 11042,
            VAL_UI_SPOT_COLORANT_GREEN = 11043,
            VAL_UI_SPOT_COLORANT_BLUE = 11044,
            VAL_UI_SPOT_COLORANT_ORANGE = 11045,
            VAL_UI_SPOT_COLORANT_CLEAR = 11046,
            VAL_UI_CLEARCOAT_USE_EMBEDDED_CLEAR = 11047,
            VAL_UI_CLEARCOAT_SUPPRESS_CLEAR = 11048,
            VAL_UI_CLEARCOAT_IMAGES = 11049,
            VAL_UI_CLEARCOAT_TEXT = 11050,
            VAL_UI_CLEARCOAT_GRAPHICS = 11051,
            VAL_UI_CLEAR_DRY_INK_TEXT_ENABLE = 11052,
            VAL_UI_CLEAR_DRY_INK_TEXT_DISABLE = 11053,
            VAL_UI_CLEAR_DRY_INK_IMAGES_ENABLE = 11054,
            VAL_UI_CLEAR_DRY_INK_IMAGES_DISABLE = 11055,
            VAL_UI_CLEAR_DRY_INK_GRAPHICS_ENABLE = 11056,
            VAL_UI_CLEAR_DRY_INK_GRAPHICS_DISABLE = 11057,
            VAL_UI_DOC_ENCRYPTION_DISABLE = 11058,
            VAL_UI_DOC_ENCRYPTION_ENABLE = 11059,
            VAL_UI_DOC_ENCRYPTION_ENCRYPT_ALL_DOC = 11060,
            VAL_UI_DOC_ENCRYPTION_MANUALLY_ENCRYPT_DOC = 11061,
            VAL_UI_MULTIPASS_ON = 11062,
            VAL_UI_MULTIPASS_OFF = 11063,
            VAL_PRINT_MULTIPASS_AUTO = 11064,
            VAL_PRINT_MULTIPASS_MANUAL = 11065,
            /// <summary>
            /// Levels fall as the value rises, as with clear dry ink at 10892.
            /// </summary>
            VAL_OUTPUT_WHITE_LEVEL_MAXIMUM = 11066,
            VAL_OUTPUT_WHITE_LEVEL_HIGH = 11067,
            VAL_OUTPUT_WHITE_LEVEL_MEDIUM = 11068,
            VAL_OUTPUT_WHITE_LEVEL_MINIMUM = 11069,
            VAL_OUTPUT_GLOSS_SCOPE_ALL_OBJECT = 11070,
            VAL_CLEARCOAT_ALL_OBJECT = 11071,
            VAL_SPOT_COLORANT_WHITE = 11072,
            VAL_UI_SPOT_COLORANT_WHITE = 11073,
            VAL_COLORANT_NAME_WHITE = 11074,
            VAL_UI_PRINT_MULTIPASS_AUTO = 11075,
            VAL_UI_PRINT_MULTIPASS_MANUAL = 11076,
            VAL_UI_CLEARCOAT_ALL_OBJECT = 11077,
            VAL_SOURCE_CMYK_FOGRA_51_COATED = 11078,
            VAL_SOURCE_GRACOL_2013_COATED_CMYK = 11079,
            VAL_OUTPUT_WHITE_OFF = 11080,
            VAL_OUTPUT_WHITE_USE_PDL = 11081,
            VAL_OUTPUT_WHITE_ON = 11082,
            VAL_COLOR_CORRECTION_COLOR = 11083,
            VAL_COLOR_CORRECTION_GRAYSCALE = 11084,
            VAL_COLOR_CORRECTION_CUSTOM = 11085,
            VAL_SOURCE_CMYK_DIRECT = 11086,
            VAL_PRIV_UI_FONT_COLOR_BLACK = 11087,
            VAL_PRIV_UI_FONT_COLOR_RED = 11088,
            VAL_PRIV_UI_FONT_COLOR_GREEN = 11089,
            VAL_PRIV_UI_FONT_COLOR_BLUE = 11090,
            VAL_PRIV_UI_FONT_COLOR_INDIGO = 11091,
            VAL_PRIV_UI_FONT_COLOR_PINK = 11092,
            VAL_PRIV_UI_FONT_COLOR_GRAY = 11093,
            VAL_PRIV_UI_FONT_COLOR_CYAN = 11094,
            VAL_PRIV_UI_FONT_COLOR_MAGENTA = 11095,
            VAL_PRIV_UI_FONT_COLOR_YELLOW = 11096,
            VAL_PRIV_UI_FONT_COLOR_ORANGE = 11097,
            VAL_PRIV_UI_FONT_COLOR_SIENNA = 11098,
            VAL_PRIV_UI_FONT_COLOR_CUSTOM = 11099,
            VAL_UI_NEVER_APPLY_EMBEDDED_PROFILE = 11100,
            VAL_UI_APPLY_EMBEDDED_PROFILE = 11101,
            VAL_JOB_STATE_REASON_CANCELED_BY_USER = 11102,
            VAL_UNIVERSAL_ENHANCED_MODE_COLOR = 11103,
            VAL_UNIVERSAL_ENHANCED_MODE_MONO = 11104,
            VAL_UI_COLOR_EFFECTS_COLOR = 11105,
            VAL_UI_COLOR_EFFECTS_MONOCHROME = 11106,
            VAL_UI_COLOR_EFFECTS_CUSTOM_COLOR = 11107,
            VAL_PRIV_UI_REFRESH_NEVER = 11108,
            VAL_BW_SYNC_NOT_FORCED = 11109,
            VAL_UI_ALWAYS_SYNCHRONIZE = 11110,
            VAL_UI_MANUALLY_SYNCHRONIZE = 11111,
            VAL_UI_BW_SYNC_DISABLE = 11112,
            VAL_UI_BW_SYNC_ENABLE = 11113,
            VAL_LANGUAGE_CROATIAN = 11114,
            VAL_ACCT_PROMPT_OPTION_BELMEREN_ENABLED = 11115,
            VAL_ACCT_PROMPT_OPTION_BELMEREN_DISABLED = 11116,
            VAL_ACCT_PROMPT_FOR_MONOCHROME_BELMEREN = 11117,
            VAL_ACCT_PROMPT_FOR_MONOCHROME_AND_COLOR = 11118,
            VAL_SHARE_DIAGNOSTIC_DATA_DISABLE = 11119,
            VAL_SHARE_DIAGNOSTIC_DATA_ENABLE = 11120,
            VAL_DOCUMENT_FORMAT_TIFF = 11121,
            VAL_DOCUMENT_FORMAT_JPEG = 11122,
            VAL_DOCUMENT_FORMAT_PNG = 11123,
            VAL_DOCUMENT_FORMAT_BMP = 11124,
            VAL_DOCUMENT_FORMAT_HPGL = 11125,
            VAL_DOCUMENT_FORMAT_TEXT = 11126,
            /// <summary>
            /// The numbers in these names are not derivable from the value, and OTHER comes last.
            /// </summary>
            VAL_PRIV_UI_TAB_BANK_3 = 11127,
            VAL_PRIV_UI_TAB_BANK_4 = 11128,
            VAL_PRIV_UI_TAB_BANK_5 = 11129,
            VAL_PRIV_UI_TAB_BANK_8 = 11130,
            VAL_PRIV_UI_TAB_BANK_OTHER = 11131,
            VAL_SCAN_INPUT_COLOR_MODE_AUTO = 11132,
            VAL_SCAN_INPUT_COLOR_MODE_BLACK_AND_WHITE = 11133,
            VAL_SCAN_INPUT_COLOR_MODE_COLOR = 11134,
            VAL_SCAN_INPUT_COLOR_MODE_MONOCHROME = 11135,
            /// <summary>
            /// Where a size has both feeds, LEF comes before SEF, and each feed is a separate
            /// member; A4 is 11164 long-edge and 11165 short-edge. 11136 to 11148 have no member.
            /// </summary>
            VAL_SIZE_AND_FEED_AUTO = 11149,
            VAL_SIZE_AND_FEED_MIXED = 11150,
            VAL_SIZE_AND_FEED_LETTER_8_5X11_LEF = 11151,
            VAL_SIZE_AND_FEED_LETTER_8_5X11_SEF = 11152,
            VAL_SIZE_AND_FEED_TABLOID_11X17_SEF = 11153,
            VAL_SIZE_AND_FEED_LEGAL_8_5X14_SEF = 11154,
            VAL_SIZE_AND_FEED_FOLIO_8_5X13_SEF = 11155,
            VAL_SIZE_AND_FEED_STATEMENT_5_5X8_5_LEF = 11156,
            VAL_SIZE_AND_FEED_STATEMENT_5_5X8_5_SEF = 11157,
            VAL_SIZE_AND_FEED_EXECUTIVE_7_25X10_5_LEF = 11158,
            VAL_SIZE_AND_FEED_EXECUTIVE_7_25X10_5_SEF = 11159,
            VAL_SIZE_AND_FEED_8X10_LEF = 11160,
            VAL_SIZE_AND_FEED_8X10_SEF = 11161,
            VAL_SIZE_AND_FEED_11X15_SEF = 11162,
            VAL_SIZE_AND_FEED_A3_297X420_SEF = 11163,
            VAL_SIZE_AND_FEED_A4_210X297_LEF = 11164,
            VAL_SIZE_AND_FEED_A4_210X297_SEF = 11165,
            VAL_SIZE_AND_FEED_A5_148X210_LEF = 11166,
            VAL_SIZE_AND_FEED_A5_148X210_SEF = 11167,
            VAL_SIZE_AND_FEED_A6_105X148_LEF = 11168,
            VAL_SIZE_AND_FEED_A6_105X148_SEF = 11169,
            VAL_SIZE_AND_FEED_ISO_B4_250X353_SEF = 11170,
            VAL_SIZE_AND_FEED_ISO_B5_176X250_LEF = 11171,
            VAL_SIZE_AND_FEED_ISO_B5_176X250_SEF = 11172,
            VAL_SIZE_AND_FEED_JIS_B4_257X364_SEF = 11173,
            VAL_SIZE_AND_FEED_JIS_B5_182X257_LEF = 11174,
            VAL_SIZE_AND_FEED_JIS_B5_182X257_SEF = 11175,
            VAL_SIZE_AND_FEED_JIS_B6_128X182_LEF = 11176,
            VAL_SIZE_AND_FEED_JIS_B6_128X182_SEF = 11177,
            VAL_SIZE_AND_FEED_215X315_SEF = 11178,
            VAL_SIZE_AND_FEED_5_5X7_LEF = 11179,
            VAL_SIZE_AND_FEED_5_5X7_SEF = 11180,
            VAL_SIZE_AND_FEED_POSTCARD_3_5X5_5_SEF = 11181,
            VAL_SIZE_AND_FEED_POSTCARD_4_25X5_5_SEF = 11182,
            VAL_SIZE_AND_FEED_POSTCARD_4X6_LEF = 11183,
            VAL_SIZE_AND_FEED_POSTCARD_4X6_SEF = 11184,
            VAL_SIZE_AND_FEED_5X7_SEF = 11185,
            VAL_SIZE_AND_FEED_8_5x13_4_SEF = 11186,
            /// <summary>
            /// Envelope members carry no feed suffix, and FULL_PLATEN is not a paper size.
            /// </summary>
            VAL_SIZE_AND_FEED_ISO_C6_ENVELOPE = 11187,
            VAL_SIZE_AND_FEED_FULL_PLATEN = 11188,
            VAL_SIZE_AND_FEED_ISO_C5_ENVELOPE_162X229 = 11189,
            VAL_SIZE_AND_FEED_ISO_DESIGNATED_LONG_ENVELOPE_DL = 11190,
            VAL_SIZE_AND_FEED_NA_3_9X7_5_ENVELOPE_MONARCH = 11191,
            VAL_SIZE_AND_FEED_NA_NUMBER_10_ENVELOPE = 11192,
            /// <summary>
            /// 11193 to 11339 have no member, and UNKNOWN is the first architecture value.
            /// </summary>
            VAL_DRIVER_ARCHITECTURE_UNKNOWN = 11340,
            VAL_DRIVER_ARCHITECTURE_V3 = 11341,
            VAL_DRIVER_ARCHITECTURE_V4 = 11342,
            VAL_DRIVER_ARCHITECTURE_IPP = 11343,
            VAL_DRIVER_ARCHITECTURE_UNIVERSAL_PRINT = 11344,
            VAL_DRIVER_ARCHITECTURE_MS_ENHANCED_PNP = 11345,
            VAL_SCAN_INPUT_BACKGROUND_SUPPRESSION_ON = 11350,
            VAL_SCAN_INPUT_BACKGROUND_SUPPRESSION_OFF = 11351,
            VAL_SELECT_BY_TRAY_OFF = 11352,
            VAL_SELECT_BY_TRAY_ON = 11353,
            VAL_UI_BNUP_FOLDED_BOOKLET = 11354,
            VAL_UI_BNUP_FOLDED_AND_STAPLED_BOOKLET = 11355,
            VAL_UI_SHOW_ADDITIONAL_FEATURE_ON = 11356,
            VAL_UI_SHOW_ADDITIONAL_FEATURE_OFF = 11357,
            VAL_UI_HOLE_PUNCH_NOT_INSTALLED = 11358,
            VAL_UI_HOLE_PUNCH_3_HOLE_STACK = 11359,
            VAL_UI_HOLE_PUNCH_2_AND_4_HOLE_STACK = 11360,
            VAL_UI_HOLE_PUNCH_2_AND_3_HOLE_STACK = 11361,
            VAL_UI_HOLE_PUNCH_2_3_4_HOLE_STACK = 11362,
            VAL_UI_HOLE_PUNCH_4_HOLE_STACK = 11363,
            VAL_UI_HOLE_PUNCH_2_HOLE_STACK = 11364,
            VAL_UI_HOLE_PUNCH_2_AND_4_HOLE = 11365,
            VAL_UI_HOLE_PUNCH_2_AND_3_HOLE = 11366,
            VAL_UI_HOLE_PUNCH_2_AND_3_HOLE_SHEET = 11367,
            VAL_UI_HOLE_PUNCH_2_AND_4_HOLE_SHEET = 11368,
            VAL_UI_HOLE_PUNCH_4_HOLE_SHEET = 11369,
            VAL_UI_HOLE_PUNCH_OFF = 11370,
            VAL_UI_HOLE_PUNCH_ON = 11371,
            VAL_UI_COIL_PUNCH_NOT_INSTALLED = 11372,
            VAL_UI_COIL_SPARTA_PUNCH = 11373,
            VAL_UI_COIL_PUNCH_SPARTA_ISO = 11374,
            VAL_UI_COIL_PUNCH_SPARTA_ANSI = 11375,
            VAL_UI_COIL_PUNCH_OFF = 11376,
            VAL_UI_COIL_PUNCH_ON = 11377,
            VAL_UI_HIGH_CAPACITY_FEEDER_NOT_INSTALLED = 11378,
            VAL_UI_HIGH_CAPACITY_FEEDER_INSTALLED = 11379,
            VAL_UI_HIGH_CAPACITY_FEEDER_HCF_OVERSIZED = 11380,
            VAL_UI_HIGH_CAPACITY_FEEDER_HCF_OVERSIZED_2_TRAYS = 11381,
            VAL_UI_HIGH_CAPACITY_FEEDER_HCF_2_TRAYS = 11382,
            VAL_UI_HIGH_CAPACITY_FEEDER_OFF = 11383,
            VAL_UI_HIGH_CAPACITY_FEEDER_ON = 11384,
            VAL_UI_JOB_STORAGE_NOT_INSTALLED = 11385,
            VAL_UI_JOB_STORAGE_HARD_DRIVE = 11386,
            VAL_UI_JOB_STORAGE_SECURE_DIGITAL_CARD = 11387,
            VAL_UI_JOB_STORAGE_RAM_DISK = 11388,
            VAL_UI_JOB_STORAGE_OFF = 11389,
            VAL_UI_JOB_STORAGE_ON = 11390,
            VAL_SCAN_METHOD_UNSUPPORTED = 11391,
            VAL_SCAN_METHOD_EIP = 11392,
            VAL_SCAN_METHOD_IPP = 11393,
            VAL_SCAN_METHOD_WSD = 11394,
            VAL_SCAN_METHOD_IMAGING = 11395,
            VAL_SCAN_METHOD_USBRAW = 11396,
            VAL_BI_FOLD = 11397,
            VAL_C_FOLD = 11398,
            VAL_Z_FOLD = 11399,
            VAL_Z_FOLD_HALFSHEET = 11400,
            VAL_PERFECT_BINDING_TRIM_OFF = 11401,
            VAL_PERFECT_BINDING_TRIM_ON = 11402,
            VAL_BOOKLET_TOGGLE_OFF = 11403,
            VAL_BOOKLET_TOGGLE_ON = 11404,
            /// <summary>
            /// Enabled and disabled values are interleaved with method values, so 11405 to 11413 is
            /// not one setting.
            /// </summary>
            VAL_UI_ACCOUNTING_ENABLED = 11405,
            VAL_UI_ACCT_METHOD_DISABLED = 11406,
            VAL_UI_ACCOUNTING_DISABLED = 11407,
            VAL_UI_ACCT_METHOD_CHARGE_ME = 11408,
            VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT = 11409,
            VAL_UI_ACCT_METHOD_PROMPT_ME = 11410,
            VAL_UI_ACCT_METHOD_CHARGE_PRINT = 11411,
            VAL_UI_ACCT_METHOD_NETWORK = 11412,
            VAL_UI_ACCT_METHOD_NONE = 11413,
            VAL_ACCT_PROMPT_TO_CHOOSE_ENABLED = 11414,
            VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED = 11415,
            VAL_UI_HOLE_PUNCH_UNKNOWN = 11416,
            VAL_UI_COIL_PUNCH_INSTALLED = 11417,
            VAL_UI_JOB_STORAGE_INSTALLED = 11418,
            VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED = 11419,
            VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED = 11420,
            VAL_IMAGE_AUTO_STRAIGHTEN_OFF = 11421,
            VAL_IMAGE_AUTO_STRAIGHTEN_ON = 11422,
            VAL_WARMUP_MODE_STATE_OFF = 11423,
            VAL_WARMUP_MODE_STATE_ON = 11424,
            VAL_SCAN_WORKFLOW_PREVIEW = 11425,
            VAL_SCAN_WORKFLOW_QUICK = 11426,
            VAL_SCAN_WORKFLOW_MANUAL = 11427,
            VAL_IMAGE_AUTO_CROP_OFF = 11428,
            VAL_IMAGE_AUTO_CROP_ON = 11429,
            VAL_SCAN_DESTINATION_SAVE = 11430,
            VAL_SCAN_DESTINATION_SHARE = 11431,
            VAL_SCAN_DESTINATION_MANUAL = 11432,
            VAL_FILE_TYPE_PDF = 11433,
            VAL_FILE_TYPE_JPG = 11434,
            VAL_IMAGE_AUTO_CROP_MULTI = 11435,
            VAL_SCAN_DESTINATION_COPY = 11436,
            VAL_APPLICATION_MODE_SCAN = 11437,
            VAL_APPLICATION_MODE_ONE_TOUCH_SCAN = 11438,
            VAL_APPLICATION_MODE_ONE_TOUCH_DIRECT_PRINT = 11439,
            VAL_SCAN_BUILD_JOB_ON = 11440,
            VAL_SCAN_BUILD_JOB_OFF = 11441,
            VAL_MS_PUNCH_NONE = 11442,
            VAL_MS_PUNCH_ON = 11443,
            /// <summary>
            /// Positions run TOP, LEFT, BOTTOM, RIGHT and hole counts step by 4, so QUAD_BOTTOM is
            /// 11444 + 8 + 2 = 11454. This edge order differs from the L, T, R, B order used by the
            /// finishing families.
            /// </summary>
            VAL_MS_PUNCH_DUAL_TOP = 11444,
            VAL_MS_PUNCH_DUAL_LEFT = 11445,
            VAL_MS_PUNCH_DUAL_BOTTOM = 11446,
            VAL_MS_PUNCH_DUAL_RIGHT = 11447,
            VAL_MS_PUNCH_TRIPLE_TOP = 11448,
            VAL_MS_PUNCH_TRIPLE_LEFT = 11449,
            VAL_MS_PUNCH_TRIPLE_BOTTOM = 11450,
            VAL_MS_PUNCH_TRIPLE_RIGHT = 11451,
            VAL_MS_PUNCH_QUAD_TOP = 11452,
            VAL_MS_PUNCH_QUAD_LEFT = 11453,
            VAL_MS_PUNCH_QUAD_BOTTOM = 11454,
            VAL_MS_PUNCH_QUAD_RIGHT = 11455,
            VAL_REMOVE_BLANK_PAGES_ON = 11456,
            VAL_REMOVE_BLANK_PAGES_OFF = 11457,
            VAL_IPP_BIDI_OFF = 11458,
            VAL_IPP_BIDI_ON = 11459,
            VAL_SCAN_REMOVE_BLANK_PAGES_VERIFICATION_ON = 11460,
            VAL_SCAN_REMOVE_BLANK_PAGES_VERIFICATION_OFF = 11461,
            VAL_IMAGE_AUTO_ROTATE_ON = 11462,
            VAL_IMAGE_AUTO_ROTATE_OFF = 11463,
            VAL_INSTALL_PRINTERS_ENABLED = 11464,
            VAL_INSTALL_PRINTERS_DISABLED = 11465,
            /// <summary>
            /// Quality rises with the value from REDUCED_SIZE (11466) to HIGHER (11469).
            /// </summary>
            VAL_IMAGE_QUALITY_REDUCED_SIZE = 11466,
            VAL_IMAGE_QUALITY_MEDIUM = 11467,
            VAL_IMAGE_QUALITY_STANDARD = 11468,
            VAL_IMAGE_QUALITY_HIGHER = 11469,
            VAL_SCAN_DESTINATION_WORKFLOW_CENTRAL = 11470,
            VAL_VERIFY_CROP_OFF = 11471,
            VAL_VERIFY_CROP_ON = 11472,
            VAL_OBREFEN_WORKFLOW_CENTRAL_DISABLED = 11473,
            VAL_OBREFEN_WORKFLOW_CENTRAL_ENABLED = 11474,
            VAL_SCAN_WFC_ACCOUNTED_TRUE = 11475,
            VAL_SCAN_WFC_ACCOUNTED_FALSE = 11476,
            VAL_INSTALL_AND_RUN_SERVICE_NO = 11477,
            VAL_INSTALL_AND_RUN_SERVICE_YES = 11478,
            VAL_INSTALL_AND_RUN_SERVICE_YES_LIMITED = 11479,
            VAL_SCAN_SEARCHABLE_ON = 11480,
            VAL_SCAN_SEARCHABLE_OFF = 11481,
            VAL_REVIEW_AND_FEEDBACK_DISABLED = 11482,
            VAL_REVIEW_AND_FEEDBACK_ENABLED = 11483,
            VAL_START_SCREEN_LAST_USED = 11484,
            VAL_START_SCREEN_SETTINGS = 11485,
            VAL_START_SCREEN_HOME = 11486,
            VAL_SUGGEST_REPETITIVE_SETTINGS_ON = 11487,
            VAL_SUGGEST_REPETITIVE_SETTINGS_OFF = 11488,
            VAL_SUGGEST_COMPLEX_SETTINGS_ON = 11489,
            VAL_SUGGEST_COMPLEX_SETTINGS_OFF = 11490,
            VAL_SUGGEST_APPLET_ORDER_ON = 11491,
            VAL_SUGGEST_APPLET_ORDER_OFF = 11492,
            VAL_SUGGEST_FEATURE_ORDER_ON = 11493,
            VAL_SUGGEST_FEATURE_ORDER_OFF = 11494,
            VAL_PREF_ON = 11495,
            VAL_PREF_OFF = 11496,
            VAL_AL_REPEAT_JOB_ENABLED = 11497,
            VAL_AL_REPEAT_JOB_DISABLED = 11498,
            VAL_AL_COMPLEX_JOB_ENABLED = 11499,
            VAL_AL_COMPLEX_JOB_DISABLED = 11500,
            VAL_COMPLEX_JOB = 11501,
            VAL_REPEATED_JOB = 11502,
            VAL_AL_REPEAT_SETTINGS_ENABLED = 11503,
            VAL_AL_REPEAT_SETTINGS_DISABLED = 11504,
            VAL_AL_COMPLEX_SETTINGS_ENABLED = 11505,
            VAL_AL_COMPLEX_SETTINGS_DISABLED = 11506,
            VAL_AL_HANDLER_ENABLED = 11507,
            VAL_AL_HANDLER_DISABLED = 11508,
            /// <summary>
            /// BALANCED is the middle value, so value − 11511 runs from −2 to +2.
            /// </summary>
            VAL_RBP_MOST_CONSERVATIVE = 11509,
            VAL_RBP_CONSERVATIVE = 11510,
            VAL_RBP_BALANCED = 11511,
            VAL_RBP_AGGRESSIVE = 11512,
            VAL_RBP_MOST_AGGRESSIVE = 11513,
            VAL_APPLICATION_MODE_PRINT_SAVED_SETTING = 11514,
            /// <summary>
            /// These bins lie far outside 6380 to 6424.
            /// </summary>
            VAL_OUTPUT_BIN_FACE_DOWN = 11515,
            VAL_OUTPUT_BIN_FACE_UP = 11516,
            VAL_OUTPUT_BIN_LARGE_CAPACITY = 11517,
            VAL_OUTPUT_BIN_MIDDLE = 11518,
            VAL_OUTPUT_BIN_MY_MAILBOX = 11519,
            VAL_OUTPUT_BIN_REAR = 11520,
            VAL_UI_HIGH_CAPACITY_FEEDER_HCVF_OVERSIZED_2_TRAYS = 11521,
            VAL_HIGH_CAPACITY_FEEDER_HCVF_OVERSIZED_2_TRAYS = 11522,
            /// <summary>
            /// This NONE reason sits far from the other job-state reasons, so range tests on them
            /// miss it.
            /// </summary>
            VAL_JOB_STATE_REASON_NONE = 11523,
            VAL_SCAN_MANUAL_RENAME_JPEG_ON = 11524,
            VAL_SCAN_MANUAL_RENAME_JPEG_OFF = 11525,
            VAL_SCAN_OPEN_FOLDER_AFTER_SAVE_ON = 11526,
            VAL_SCAN_OPEN_FOLDER_AFTER_SAVE_OFF = 11527,
            VAL_PSA_TONER_SAVER_MODE_ENABLE = 11528,
            VAL_PSA_TONER_SAVER_MODE_DISABLE = 11529,
            VAL_UI_2SIDED_OFF = 11530,
            VAL_UI_2SIDED_ON = 11531,
            VAL_PRIV_UI_2_UP_ON = 11532,
            VAL_PRIV_UI_2_UP_OFF = 11533,
            VAL_IMAGE_REMOVE_BACKGROUND_OFF = 11534,
            VAL_IMAGE_REMOVE_BACKGROUND_ON = 11535,
            /// <summary>
            /// This belongs with the password-encryption members at 8790 to 8795 by name.
            /// </summary>
            VAL_PASSWORD_ENCRYPTION_SHA2_256 = 11536,
            /// <summary>
            /// These are separate from the on/off pair at 11530 and 11531.
            /// </summary>
            VAL_UI_2SIDED = 11537,
            VAL_UI_2SIDED_ROTATE = 11538,
		}
    }
}
