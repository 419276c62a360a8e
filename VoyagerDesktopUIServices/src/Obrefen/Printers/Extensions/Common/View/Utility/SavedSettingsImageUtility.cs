/*
 * Translates print-setting image file names between two naming sets: the _24_ names used for the
 * DESKTOP context and the _32_ names used for the WSDA context. It also upgrades older option
 * image names, such as those starting with 1PrntOpt_ or 2ImgOpt_, into whichever set the caller
 * asks for. Three static dictionaries hold the mappings; static initializers build them once, when
 * the class is first touched, and nothing writes to them afterwards. GetImageList enumerates one
 * side of ImageMappings. ConvertImage uses the AppContext argument to choose which dictionaries to
 * consult and in what order. A name that none of the consulted tables knows comes back unchanged.
 */
using System;
using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.View.Utility
{

    /// <summary>
    /// Has no state apart from its static tables, so callers use the two static methods directly.
    /// Static field initializers run in the order they appear in the class, which is why each
    /// placeholder string is declared above the dictionary that uses it. A duplicate key in any
    /// collection initializer makes Dictionary throw ArgumentException while the type initializes.
    /// After that, every use of the class fails with TypeInitializationException, so each key must
    /// stay unique within its own table.
    /// </summary>
    public class SavedSettingsImageUtility
    {
        /// <summary>
        /// Sets the direction of conversion in both methods. DESKTOP wants _24_ names, taken from
        /// ImageMappings keys or DesktopUpdateMappings values. WSDA wants _32_ names, taken from
        /// ImageMappings or OldImageMappings values. Each method tests only for DESKTOP, so every
        /// other value takes the WSDA path, including an out-of-range integer cast to this enum.
        /// </summary>
        public enum AppContext { DESKTOP, WSDA };

        /*
         * NOTES:
         * -------------------------------------
         * You can use placeholders to substitute an unimportant image
         * You can use NULL to omit an image from the list completely
         * 
         * Images not inside of these mappings are left as is 
         */

        private static Dictionary<string, string> ImageMappings = new Dictionary<string, string>()
        {
            {"Presets_24_Default.png",                              "Presets_32_DriverDefaults.png"},

            {"JobType_24_NormalPrint.png",                          "Presets_32_QuickPrint.png"},
            {"JobType_24_SecurePrint.png",                          "JobType_32_SecurePrint.png"},
            {"JobType_24_ProofPrint.png",                           "JobType_32_ProofPrint.png"},
            {"JobType_24_DelayPrint.png",                           "JobType_32_DelayPrint.png"},
            {"JobType_24_SaveJob.png",                              "JobType_32_SaveJob.png"},
            {"JobType_24_PersonalPrint.png"  ,                      "JobType_32_PersonalPrint.png" },


            {"2Sided_24_1Sided.png",                                "2Sided_32_1Sided.png"},
            {"2Sided_24_2Sided.png",                                "2Sided_32_2Sided.png"},
            {"2Sided_24_2SidedFlip.png",                            "2Sided_32_2SidedFlip.png"},

            {"Paper_24_OtherPaper_OtherSize_FitToNewSize.png",      "Paper_32_Size_FitToNewSize.png"},
            {"Paper_24_OtherPaper_OtherSize_ChangeDocumentSize.png","Paper_32_Size_ChangeDocumentSize.png"},

            {"Paper_24_Mimic_BASE_White.png",                       "Paper_32_Color_White.png"},
            {"Paper_24_Mimic_BASE_Blue.png",                        "Paper_32_Color_Blue.png"},
            {"Paper_24_Mimic_BASE_Yellow.png",                      "Paper_32_Color_Yellow.png"},
            {"Paper_24_Mimic_BASE_Green.png",                       "Paper_32_Color_Green.png"},
            {"Paper_24_Mimic_BASE_Pink.png",                        "Paper_32_Color_Pink.png"},
            {"Paper_24_Mimic_BASE_Clear.png",                       "Paper_32_Color_Clear.png"},
            {"Paper_24_Mimic_BASE_Buff.png",                        "Paper_32_Color_Buff.png"},
            {"Paper_24_Mimic_BASE_Gray.png",                        "Paper_32_Color_Gray.png"},
            {"Paper_24_Mimic_BASE_Ivory.png",                       "Paper_32_Color_Ivory.png"},
            {"Paper_24_Mimic_BASE_Goldenrod.png",                   "Paper_32_Color_Goldenrod.png"},
            {"Paper_24_Mimic_BASE_Red.png",                         "Paper_32_Color_Red.png"},
            {"Paper_24_Mimic_BASE_Orange.png",                      "Paper_32_Color_Orange.png"},


            {"Paper_24_Type_archival.png",                          "Paper_32_Type_archival.png"},
            {"Paper_24_Type_textured.png",                          "Paper_32_Type_textured.png"},
            {"Paper_24_Type_envelope.png",                          "Paper_32_Type_envelope.png"},
            {"Paper_24_Type_full-cut-tabs.png",                     "Paper_32_Type_full-cut-tabs.png"},
            {"Paper_24_Type_stationary-glossy.png",                 "Paper_32_Type_stationary-glossy.png"},
            {"Paper_24_Type_labels.png",                            "Paper_32_Type_labels.png"},
            {"Paper_24_Type_stationary-letterhead.png",             "Paper_32_Type_stationary-letterhead.png" },
            {"Paper_24_Type_ordered.png",                           "Paper_32_Type_ordered.png"},
            {"Paper_24_Type_postcard.png",                          "Paper_32_Type_postcard.png"},
            {"Paper_24_Type_pre-cut-tabs.png",                      "Paper_32_Type_pre-cut-tabs.png"},
            {"Paper_24_Type_stationary-pre-printed.png",            "Paper_32_Type_stationary-pre-printed.png" },
            {"Paper_24_Type_stationary-pre-punched.png",            "Paper_32_Type_stationary-pre-punched.png" },
            {"Paper_24_Type_stationary-recycled.png",               "Paper_32_Type_stationary-recycled.png" },
            {"Paper_24_Type_stationary-reloaded.png",               "Paper_32_Type_stationary-reloaded.png" },
            {"Paper_24_Type_stationary-rough-surface.png",          "Paper_32_Type_stationary-rough-surface.png" },
            {"Paper_24_Type_transparency.png",                      "Paper_32_Type_transparency.png"},
            {"Paper_24_Type_custom.png",                            "Paper_32_Type_custom.png"},


            {"Finishing_24_Stapling_1.png",                         "Finishing_32_Stapling_1.png"},
            {"Finishing_24_Stapling_2.png",                         "Finishing_32_Stapling_2.png"},
            {"Finishing_24_Stapling_4.png",                         "Finishing_32_Stapling_4.png"},
            {"Finishing_24_Stapling_Center.png",                    "Finishing_32_Stapling_Center.png"},

            {"Finishing_24_HolePunching_2.png",                     "Finishing_32_HolePunching_2.png"},
            {"Finishing_24_HolePunching_3.png",                     "Finishing_32_HolePunching_3.png"},
            {"Finishing_24_HolePunching_4.png",                     "Finishing_32_HolePunching_4.png"},
            {"Finishing_24_HolePunching_Coil.png",                  "Finishing_32_HolePunching_Coil.png"},
            {"Finishing_24_PerfectBinding.png",                     "Finishing_32_PerfectBinding.png"},
            {"Finishing_24_Folding_BiFold_Single.png",              "Finishing_32_Folding_BiFold.png"},
            {"Finishing_24_Folding_BiFold_Multiple.png",            "Finishing_32_BookletCreation_FoldedBk.png"},
            {"Finishing_24_Folding_CTriFold.png",                   "Finishing_32_Folding_CTriFold.png"},
            {"Finishing_24_Folding_ZTriFold.png",                   "Finishing_32_Folding_ZTriFold.png"},
            {"Finishing_24_Folding_ZFoldHalf.png",                  "Finishing_32_Folding_ZTriFoldHalf.png"},

            {"Finishing_24_MultiFin_St_Hp.png",                     "Finishing_32_MultiFin_St_Hp.png"},
            {"Finishing_24_MultiFin_St_Fld.png",                    "Finishing_32_MultiFin_St_Fld.png"},
            {"Finishing_24_MultiFin_Hp_Fld.png",                    "Finishing_32_MultiFin_Hp_Fld.png"},
            {"Finishing_24_MultiFin_St_Hp_Fld.png",                 "Finishing_32_MultiFin_St_Hp_Fld.png"},

            {"Finishing_24_PadCreation_On.png",                     "Finishing_32_PadCreation.png"},
            
            {"PageLayout_24_PagesPerSheet_Booklet.png",             "PageLayout_32_PagesPerSheet_Booklet.png" },
            {"Finishing_24_BookletCreation_Fold.png",               "Finishing_32_BookletCreation_FoldedBk.png"},
            {"Finishing_24_BookletCreation_FoldAndStaple.png",      "Finishing_32_BookletCreation_FoldedStapledBk.png"},
            
            {"PrintQuality_24_Draft.png",                           "PrintQuality_32_Draft.png"},
            {"PrintQuality_24_Enhanced.png",                        "PrintQuality_32_Enhanced.png"},
            {"PrintQuality_24_FastColor.png",                       "PrintQuality_32_FastColor.png"},
            {"PrintQuality_24_HighResolution.png",                  "PrintQuality_32_HighResolution.png"},
            {"PrintQuality_24_HighSpeed.png",                       "PrintQuality_32_HighSpeed.png"},
            {"PrintQuality_24_Photo.png",                           "PrintQuality_32_Photo.png"},
            {"PrintQuality_24_Standard.png",                        "PrintQuality_32_Standard.png"},
            {"PrintQuality_24_TonerSaver.png",                      "PrintQuality_32_TonerSaver.png"},

            {"Image_ColorCorrection_24_Icon.png",                   "NULL"},
            {"Image_ObrefenBW_24_On.png",                             "Image_32_ObrefenBW_On.png"},
            {"Image_ColorCorrection_24_Automatic.png",              "Image_32_ColorCorrection_Automatic.png"},
            {"Image_ColorCorrection_24_Vivid.png",                  "Image_32_ColorCorrection_Vivid.png"},
            {"Image_ColorCorrection_24_SimulateLCD.png",            "Image_32_ColorCorrection_SimulateLCD.png"},
            {"Image_ColorCorrection_24_SimulateSRGB.png",           "Image_32_ColorCorrection_SimulateSRGB.png"},
            {"Image_ColorCorrection_24_None.png",                    "Image_32_ColorCorrection_None.png"},
            {"Image_ColorCorrection_24_Custom.png",                 "Image_32_ColorCorrection_Custom.png"},
            {"Image_ColorCorrection_24_FullColor.png",           "Image_ColorCorrection_32_FullColor.png"},

            {"Image_ColorCorrection_24_Custom_RGB.png",         "Image_ColorCorrection_32_Custom_RGB.png"},
            {"Image_ColorCorrection_24_Custom_CMYK.png",        "Image_ColorCorrection_32_Custom_CMYK.png"},
            {"Image_ColorCorrection_24_Custom_Spot.png",        "Image_ColorCorrection_32_Custom_Spot.png"},
            {"Image_ColorCorrection_24_Custom_CIE.png",         "Image_ColorCorrection_32_Custom_CIE.png"},
            {"Image_ColorCorrection_24_Custom_VividRGB.png",    "Image_ColorCorrection_32_Custom_VividRGB.png"},
            {"Image_ColorCorrection_24_Custom_BlackWhite.png",  "Image_ColorCorrection_32_Custom_BlackWhite.png"},

            {"Image_ColorByWords_24_Icon.png",                  "Image_ColorByWords_32_Icon.png"},

            {"Image_ColorAdjustments_24_Icon.png",                  "Image_ColorAdjustments_32_On.png"},

            {"Image_Enhancements_24_Icon.png",                      "Image_Enhancements_32_Icon.png"},

            {"PageLayout_24_PagesPerSheet_2.png",                   "PageLayout_32_PagesPerSheet_2.png"},
            {"PageLayout_24_PagesPerSheet_4.png",                   "PageLayout_32_PagesPerSheet_4.png"},
            {"PageLayout_24_PagesPerSheet_6.png",                   "PageLayout_32_PagesPerSheet_6.png"},
            {"PageLayout_24_PagesPerSheet_9.png",                   "PageLayout_32_PagesPerSheet_9.png"},
            {"PageLayout_24_PagesPerSheet_16.png",                  "PageLayout_32_PagesPerSheet_16.png"},

            {"SpecialPages_24_Covers.png",                          "SpecialPages_32_FrontCover.png"},
            {"SpecialPages_24_Inserts.png",                         "SpecialPages_32_Inserts.png"},
            {"SpecialPages_24_Exceptions.png",                      "SpecialPages_32_Exceptions.png"},

            {"Annotations_24_Comment.png",                          "Annotations_32_Annotations.png"},
            {"Annotations_24_TimeStamp.png",                        "Annotations_32_Type_TimeStamp.png" },
            {"Annotations_24_Image.png",                            "Annotations_32_Type_Image.png"},

            {"Annotaitons_24_FontColor_Black.png",                  "Annotations_32_Color_Black.png" },
            {"Annotaitons_24_FontColor_Red.png",                    "Annotations_32_Color_Red.png" },
            {"Annotaitons_24_FontColor_Green.png",                  "Annotations_32_Color_Green.png" },
            {"Annotaitons_24_FontColor_Blue.png",                   "Annotations_32_Color_Blue.png" },
            {"Annotaitons_24_FontColor_Indigo.png",                 "Annotations_32_Color_Indigo.png" },
            {"Annotaitons_24_FontColor_Pink.png",                   "Annotations_32_Color_Pink.png" },
            {"Annotaitons_24_FontColor_Gray.png",                   "Annotations_32_Color_Gray.png" },
            {"Annotaitons_24_FontColor_Cyan.png",                   "Annotations_32_Color_Cyan.png" },
            {"Annotaitons_24_FontColor_Magenta.png",                "Annotations_32_Color_Magenta.png" },
            {"Annotaitons_24_FontColor_Yellow.png",                 "Annotations_32_Color_Yellow.png" },
            {"Annotaitons_24_FontColor_Orange.png",                 "Annotations_32_Color_Orange.png" },
            {"Annotaitons_24_FontColor_Sienna.png",                 "Annotations_32_Color_Sienna.png" },

            {"Presets_24_QuickPrint.png",                           "Presets_32_QuickPrint.png" },

            {"EarthSmart_24_Icon.png",                              "EarthSmart_32_Icon.png" },
            {"Presets_24_QuickFax.png",                             "Presets_32_QuickFax.png"}
        };

        /// <summary>
        /// Must stay declared above OldImageMappings. If it came later, the dictionary would be
        /// built while this field was still null, and WSDA conversion of those old names would
        /// return null. The dictionary keeps the string it held at construction, so reassigning
        /// this field later would not change any entry. Its text equals the value
        /// Presets_24_Default.png maps to in ImageMappings. A DESKTOP conversion of this
        /// placeholder therefore returns Presets_24_Default.png through the reverse scan.
        /// </summary>
        private static string PLACEHOLDER_WSDA_IMAGE = "Presets_32_DriverDefaults.png";

        /// <summary>
        /// Maps older option image names, which end in .gif or .png, straight to _32_ names, so an
        /// older name converts in one lookup. Only ConvertImage's WSDA branch reads it, and only
        /// after ImageMappings has no key for the name. Entries without a matching _32_ image point
        /// at PLACEHOLDER_WSDA_IMAGE; for example, 2ImgOpt_Tabs_Enhancements.png becomes
        /// Presets_32_DriverDefaults.png. Keys use the default string comparer, which is ordinal
        /// and case-sensitive.
        /// </summary>
        private static Dictionary<string, string> OldImageMappings = new Dictionary<string, string>()
        {
         // Misc_Presets_BuiltIn
            {"Misc_Presets_Default.png",                            "Presets_32_DriverDefaults.png"}, // hamfisting in the old API logic

            {"1PrntOpt_JobType_NormalPrint.gif",                     "Presets_32_QuickPrint.png"},
            {"1PrntOpt_JobType_SecurePrint.gif",                     "JobType_32_SecurePrint.png"},
            {"1PrntOpt_JobType_SampleSet.gif",                       "JobType_32_ProofPrint.png"},
            {"1PrntOpt_JobType_DelayPrint.png",                       "JobType_32_DelayPrint.png"},
            {"1PrntOpt_JobType_SavedJob.gif",                        "JobType_32_SaveJob.png"},
            {"1PrntOpt_JobType_PersonalPrint.png",                   "JobType_32_PersonalPrint.png"},
            

            {"1PrntOpt_2SidedPrinting_1Sided.gif",                   "2Sided_32_1Sided.png"},
            {"1PrntOpt_2SidedPrinting_2Sided_LongEdge.gif",          "2Sided_32_2Sided.png"},
            {"1PrntOpt_2SidedPrinting_2Sided_ShortEdge.gif",         "2Sided_32_2SidedFlip.png"},
            
            {"1PrntOpt_Paper_OtherSize_FitToNewPaperSize.gif",       "Paper_32_Size_FitToNewSize.png"},
            {"1PrntOpt_Paper_OtherSize_DocumentSize.gif",            "Paper_32_Size_ChangeDocumentSize.png"},

            {"1PrntOpt_Paper_Mimic_Plain_White.gif",                 "Paper_32_Color_White.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Blue.gif",                  "Paper_32_Color_Blue.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Yellow.gif",                "Paper_32_Color_Yellow.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Green.gif",                 "Paper_32_Color_Green.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Pink.gif",                  "Paper_32_Color_Pink.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Clear.gif",                 "Paper_32_Color_Clear.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Buff.gif",                  "Paper_32_Color_Buff.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Gray.gif",                  "Paper_32_Color_Gray.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Ivory.gif",                 "Paper_32_Color_Ivory.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Goldenrod.gif",             "Paper_32_Color_Goldenrod.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Red.gif",                   "Paper_32_Color_Red.png"},
            {"1PrntOpt_Paper_Mimic_Plain_Orange.gif",                "Paper_32_Color_Orange.png"},

            {"1PrntOpt_Paper_OtherType_Archival.png",                "Paper_32_Type_archival.png"},
            {"1PrntOpt_Paper_OtherType_Embossed.png",                "Paper_32_Type_textured.png"},
            {"1PrntOpt_Paper_OtherType_Envelope.png",                "Paper_32_Type_envelope.png"},
            {"1PrntOpt_Paper_OtherType_FullCutTab.png",              "Paper_32_Type_full-cut-tabs.png"},
            {"1PrntOpt_Paper_OtherType_Gloss.png",                   "Paper_32_Type_stationary-glossy.png"},
            {"1PrntOpt_Paper_OtherType_Labels.png",                  "Paper_32_Type_labels.png"},
            {"1PrntOpt_Paper_OtherType_Letterhead.png",              "Paper_32_Type_stationary-letterhead.png" },
            {"1PrntOpt_Paper_OtherType_Ordered.png",                 "Paper_32_Type_ordered.png"},
            {"1PrntOpt_Paper_OtherType_Postcard.png",                "Paper_32_Type_postcard.png"},
            {"1PrntOpt_Paper_OtherType_PreCutTab.png",               "Paper_32_Type_pre-cut-tabs.png"},
            {"1PrntOpt_Paper_OtherType_Preprinted.png",              "Paper_32_Type_stationary-pre-printed.png" },
            {"1PrntOpt_Paper_OtherType_Punched.png",                 "Paper_32_Type_stationary-pre-punched.png" },
            {"1PrntOpt_Paper_OtherType_Recycled.png",                "Paper_32_Type_stationary-recycled.png" },
            {"1PrntOpt_Paper_OtherType_Reloaded.png",                "Paper_32_Type_stationary-reloaded.png" },
            {"1PrntOpt_Paper_OtherType_Rough.png",                   "Paper_32_Type_stationary-rough-surface.png" },
            {"1PrntOpt_Paper_OtherType_Transparency.png",            "Paper_32_Type_transparency.png"},
            {"1PrntOpt_Paper_OtherType_Custom.png",                  "Paper_32_Type_custom.png"},

            {"1PrntOpt_Finishing_St1.gif",                           "Finishing_32_Stapling_1.png"},
            {"1PrntOpt_Finishing_St2.gif",                           "Finishing_32_Stapling_2.png"},
            {"1PrntOpt_Finishing_St4.gif",                           "Finishing_32_Stapling_4.png"},
            {"1PrntOpt_Finishing_StC.gif",                           "Finishing_32_Stapling_Center.png"},


            {"1PrntOpt_Finishing_Hp2.gif",                           "Finishing_32_HolePunching_2.png"},
            {"1PrntOpt_Finishing_Hp3.gif",                           "Finishing_32_HolePunching_3.png"},
            {"1PrntOpt_Finishing_Hp4.gif",                           "Finishing_32_HolePunching_4.png"},
            {"1PrntOpt_Finishing_HpC.gif",                           "Finishing_32_HolePunching_Coil.png"},
            {"1PrntOpt_Finishing_PerfectBinding.png",                "Finishing_32_PerfectBinding.png"},
            {"1PrntOpt_Finishing_Fld_BiFold.gif",                    "Finishing_32_Folding_BiFold.png"},
            {"1PrntOpt_Finishing_Fld_BiFold_Multiple.gif",           "Finishing_32_BookletCreation_FoldedBk.png"},
            {"1PrntOpt_Finishing_Fld_CFold.gif",                     "Finishing_32_Folding_CTriFold.png"},
            {"1PrntOpt_Finishing_Fld_ZFold.gif",                     "Finishing_32_Folding_ZTriFold.png"},
            {"1PrntOpt_Finishing_Fld_ZFoldHalf_LeftBind.gif",        "Finishing_32_Folding_ZTriFoldHalf.png"},

            {"1PrntOpt_Finishing_MultiFin_StHp.gif",                 "Finishing_32_MultiFin_St_Hp.png"},
            {"1PrntOpt_Finishing_MultiFin_StFld.gif",                "Finishing_32_MultiFin_St_Fld.png"},
            {"1PrntOpt_Finishing_MultiFin_HpFld.gif",                "Finishing_32_MultiFin_Hp_Fld.png"},
            {"1PrntOpt_Finishing_MultiFin_StHpFld.gif",              "Finishing_32_MultiFin_St_Hp_Fld.png"},

            {"1PrntOpt_PadCreation_Enabled.png",                     "Finishing_32_PadCreation.png"},
            
            {"3DocOpt_PageLayout_Nup_Booklet.gif",                   "PageLayout_32_PagesPerSheet_Booklet.png" },
            {"1PrntOpt_BookletCreation_Fold.gif",                    "Finishing_32_BookletCreation_FoldedBk.png"},
            {"1PrntOpt_BookletCreation_Fold_Staple.gif",             "Finishing_32_BookletCreation_FoldedStapledBk.png"},
            
            {"1PrntOpt_PrintQuality_DraftMode.gif",                  "PrintQuality_32_Draft.png"},
            {"1PrntOpt_PrintQuality_Enhanced.gif",                   "PrintQuality_32_Enhanced.png"},
            {"1PrntOpt_PrintQuality_FastColor.gif",                  "PrintQuality_32_FastColor.png"},
            {"1PrntOpt_PrintQuality_HighRes.gif",                    "PrintQuality_32_HighResolution.png"},
            {"1PrntOpt_PrintQuality_HighSpeed.gif",                  "PrintQuality_32_HighSpeed.png"},
            {"1PrntOpt_PrintQuality_PhotoMode.gif",                  "PrintQuality_32_Photo.png"},
            {"1PrntOpt_PrintQuality_Standard.gif",                   "PrintQuality_32_Standard.png"},
            {"1PrntOpt_PrintQuality_TonerSaver.gif",                 "PrintQuality_32_TonerSaver.png"},

            {"2ImgOpt_ColorCorrection_Tab.png",                      PLACEHOLDER_WSDA_IMAGE },
            {"2ImgOpt_ColorCorrectionPresets_ObrefenBlackAndWhite.png","Image_32_ObrefenBW_On.png"},
            {"2ImgOpt_ColorCorrectionPresets_ObrefenAutomatic.png",    "Image_32_ColorCorrection_Automatic.png"},
            {"2ImgOpt_ColorCorrectionPresets_VividColorEnhancement.png","Image_32_ColorCorrection_Vivid.png"},
            {"2ImgOpt_ColorCorrectionPresets_Simulate_LCD_Display.png",  "Image_32_ColorCorrection_SimulateLCD.png"},
            {"2ImgOpt_ColorCorrectionPresets_Simulate_sRGB_Display.png", "Image_32_ColorCorrection_SimulateSRGB.png"},
            {"2ImgOpt_ColorCorrectionPresets_None.png",                  "Image_32_ColorCorrection_None.png"},
            {"2ImgOpt_ColorCorrectionPresets_CustomAutomatic.png",       "Image_32_ColorCorrection_Custom.png"},
            {"2ImgOpt_ColorCorrectionPresets_FullColor.png",         PLACEHOLDER_WSDA_IMAGE},

            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY_UseRGB.png",    PLACEHOLDER_WSDA_IMAGE},
            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY_UseCMYK.png",   PLACEHOLDER_WSDA_IMAGE},
            {"2ImgOpt_ColorCorrection_Custom_Space_SPOT.png",           PLACEHOLDER_WSDA_IMAGE},
            {"2ImgOpt_ColorCorrection_Custom_Space_CIE.png",            PLACEHOLDER_WSDA_IMAGE},
            {"2ImgOpt_ColorCorrection_Custom_Option_Vivid_RGB.png",     "Image_ColorCorrection_32_Custom_VividRGB.png"},
            {"2ImgOpt_ColorCorrection_BlackWhite.gif",                   "Image_ColorCorrection_32_Custom_BlackWhite.png"},

            {"2ImgOpt_ColorByWords_Tab.png",                          "Image_ColorByWords_32_Icon.png"},

            {"2ImgOpt_ColorAdjustments_Tab.png",                     PLACEHOLDER_WSDA_IMAGE},
            
            {"2ImgOpt_Tabs_Enhancements.png",                        PLACEHOLDER_WSDA_IMAGE},

            {"3DocOpt_PageLayout_Nup_2Pages.gif",                    "PageLayout_32_PagesPerSheet_2.png"},
            {"3DocOpt_PageLayout_Nup_4Pages.gif",                    "PageLayout_32_PagesPerSheet_4.png"},
            {"3DocOpt_PageLayout_Nup_6Pages.gif",                    "PageLayout_32_PagesPerSheet_6.png"},
            {"3DocOpt_PageLayout_Nup_9Pages.gif",                    "PageLayout_32_PagesPerSheet_9.png"},
            {"3DocOpt_PageLayout_Nup_16Pages.gif",                   "PageLayout_32_PagesPerSheet_16.png"},


            {"3DocOpt_SpecialPages_Covers_Option_FrontBackSame.gif",   "SpecialPages_32_FrontCover.png" },
            {"3DocOpt_SpecialPages_Inserts_Loc_AfterPageN.png",     "SpecialPages_32_Inserts.png" },
            {"3DocOpt_SpecialPages_Exceptions_Add.png",             "SpecialPages_32_Exceptions.png" },

            {"3DocOpt_Annotations_Comment.png",                      "Annotations_32_Annotations.png"},
            {"3DocOpt_Annotations_TimeStamp.png",                   PLACEHOLDER_WSDA_IMAGE},
            {"3DocOpt_Annotations_BatesStamp.png",                  PLACEHOLDER_WSDA_IMAGE},
            {"3DocOpt_Annotations_PageNumbers.png",                 PLACEHOLDER_WSDA_IMAGE},

            {"2DocOpt_Annotations_FontColor_Black.png",             PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Red.png",               PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Green.png",             PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Blue.png",              PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Indigo.png",            PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Pink.png",              PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Gray.png",              PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Cyan.png",              PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Magenta.png",           PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Yellow.png",            PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Orange.png",            PLACEHOLDER_WSDA_IMAGE},
            {"2DocOpt_Annotations_FontColor_Brown.png",             PLACEHOLDER_WSDA_IMAGE},

            {"Misc_Presets_EarthSmart.png",                         "EarthSmart_32_Icon.png" },
            {"1FaxOpt_Fax.png",                                     "Presets_32_QuickFax.png" },
        };

        // The below are placeholders for images that need them

        private static string PLACEHOLDER_DESKTOP_IMAGE = "Presets_24_Default.png";

        /// <summary>
        /// Maps the same kind of older option names to _24_ names for the DESKTOP context. Only
        /// ConvertImage's DESKTOP branch reads it, after the reverse scan of ImageMappings finds
        /// nothing. Its values need not be keys of ImageMappings. For example,
        /// 1PrntOpt_Finishing_St4.gif becomes Finishing_24_Stapling_4_Top.png, which ImageMappings
        /// does not list, so GetImageList never returns that name. PLACEHOLDER_DESKTOP_IMAGE sits
        /// just above this table for the same initialization-order reason as the WSDA placeholder,
        /// and supplies the BatesStamp and PageNumbers values.
        /// </summary>
        private static Dictionary<string, string> DesktopUpdateMappings = new Dictionary<string, string>()
        {
            {"Misc_Presets_Default.png",                                "Presets_24_Default.png"},

            {"1PrntOpt_JobType_DelayPrint.png",                         "JobType_24_DelayPrint.png" },
            {"1PrntOpt_JobType_HoldJob.png",                            "JobType_24_HoldJob.png" },
            {"1PrntOpt_JobType_NormalPrint.gif",                        "JobType_24_NormalPrint.png" },
            {"1PrntOpt_JobType_PersonalPrint.png",                      "JobType_24_PersonalPrint.png" },
            {"1PrntOpt_JobType_SampleSet.gif",                          "JobType_24_ProofPrint.png" },
            {"1PrntOpt_JobType_SavedJob.gif",                           "JobType_24_SaveJob.png" },
            {"1PrntOpt_JobType_SecurePrint.gif",                        "JobType_24_SecurePrint.png"},
            
            {"1PrntOpt_2SidedPrinting_1Sided.gif",                      "2Sided_24_1Sided.png" },
            {"1PrntOpt_2SidedPrinting_2Sided_LongEdge.gif",             "2Sided_24_2Sided.png" },
            {"1PrntOpt_2SidedPrinting_2Sided_ShortEdge.gif",            "2Sided_24_2SidedFlip.png" },
                                
            {"1PrntOpt_Paper_OtherSize_DocumentSize.gif",               "Paper_24_OtherPaper_OtherSize_ChangeDocumentSize.png" },
            {"1PrntOpt_Paper_OtherSize_FitToNewPaperSize.gif",          "Paper_24_OtherPaper_OtherSize_FitToNewSize.png" },
                                                                        
            {"1PrntOpt_Paper_Mimic_Plain_Blue.gif",                     "Paper_24_Mimic_BASE_Blue.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Buff.gif",                     "Paper_24_Mimic_BASE_Buff.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Clear.gif",                    "Paper_24_Mimic_BASE_Clear.png" }, 
            {"1PrntOpt_Paper_Mimic_Plain_Goldenrod.gif",                "Paper_24_Mimic_BASE_Goldenrod.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Gray.gif",                     "Paper_24_Mimic_BASE_Gray.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Green.gif",                    "Paper_24_Mimic_BASE_Green.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Ivory.gif",                    "Paper_24_Mimic_BASE_Ivory.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Pink.gif",                     "Paper_24_Mimic_BASE_Pink.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Orange.gif",                   "Paper_24_Mimic_BASE_Orange.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Red.gif",                      "Paper_24_Mimic_BASE_Red.png" },
            {"1PrntOpt_Paper_Mimic_Plain_White.gif",                    "Paper_24_Mimic_BASE_White.png" },
            {"1PrntOpt_Paper_Mimic_Plain_Yellow.gif",                   "Paper_24_Mimic_BASE_Yellow.png" },

            {"1PrntOpt_Paper_OtherType_Archival.png",                   "Paper_24_Type_archival.png" },
            {"1PrntOpt_Paper_OtherType_Embossed.png",                   "Paper_24_Type_textured.png" },
            {"1PrntOpt_Paper_OtherType_Envelope.png",                   "Paper_24_Type_envelope.png" },
            {"1PrntOpt_Paper_OtherType_FullCutTab.png",                 "Paper_24_Type_full-cut-tabs.png" },
            {"1PrntOpt_Paper_OtherType_Gloss.png",                      "Paper_24_Type_stationary-glossy.png" },
            {"1PrntOpt_Paper_OtherType_Labels.png",                     "Paper_24_Type_labels.png" },
            {"1PrntOpt_Paper_OtherType_Letterhead.png",                 "Paper_24_Type_stationary-letterhead.png" },
            {"1PrntOpt_Paper_OtherType_Ordered.png",                    "Paper_24_Type_ordered.png" },
            {"1PrntOpt_Paper_OtherType_Postcard.png",                   "Paper_24_Type_postcard.png" },
            {"1PrntOpt_Paper_OtherType_PreCutTab.png",                  "Paper_24_Type_pre-cut-tabs.png" },
            {"1PrntOpt_Paper_OtherType_Preprinted.png",                 "Paper_24_Type_stationary-pre-printed.png" },
            {"1PrntOpt_Paper_OtherType_PreprintedReload.png",           "Paper_24_Type_stationary-pre-printed.png" },
            {"1PrntOpt_Paper_OtherType_Punched.png",                    "Paper_24_Type_stationary-pre-punched.png" },
            {"1PrntOpt_Paper_OtherType_Recycled.png",                   "Paper_24_Type_stationary-recycled.png" },
            {"1PrntOpt_Paper_OtherType_Rough.png",                      "Paper_24_Type_stationary-rough-surface.png" },
            {"1PrntOpt_Paper_OtherType_Transparency.png",               "Paper_24_Type_transparency.png" },
            {"1PrntOpt_Paper_OtherType_Custom.png",                     "Paper_24_Type_custom.png" },

            {"1PrntOpt_Finishing_Fld_BiFold_Multiple.gif",              "Finishing_24_Folding_BiFold_Multiple.png" },
            {"1PrntOpt_Finishing_Fld_BiFold.gif",                       "Finishing_24_Folding_BiFold.png" },
            {"1PrntOpt_Finishing_Fld_CFold.gif",                        "Finishing_24_Folding_CTriFold.png" },
            {"1PrntOpt_Finishing_Fld_ZFold.gif",                        "Finishing_24_Folding_ZTriFold.png" },
            {"1PrntOpt_Finishing_Fld_ZFoldHalf_LeftBind.gif",           "Finishing_24_BindEdge_Left.png" },
            {"1PrntOpt_Finishing_Hp2.gif",                              "Finishing_24_HolePunching_2.png" },
            {"1PrntOpt_Finishing_Hp3.gif",                              "Finishing_24_HolePunching_3.png" },
            {"1PrntOpt_Finishing_Hp4.gif",                              "Finishing_24_HolePunching_4.png" },
            {"1PrntOpt_Finishing_HpC.gif",                              "Finishing_24_HolePunching_Coil.png" },
            {"1PrntOpt_Finishing_MultiFin_HpFld.gif",                   "Finishing_24_MultiFin_Hp_Fld.png" },
            {"1PrntOpt_Finishing_MultiFin_StFld.gif",                   "Finishing_24_MultiFin_St_Fld.png" },
            {"1PrntOpt_Finishing_MultiFin_StHp.gif",                    "Finishing_24_MultiFin_St_Hp.png" },
            {"1PrntOpt_Finishing_MultiFin_StHpFld.gif",                 "Finishing_24_MultiFin_St_Hp_Fld.png" },
            {"1PrntOpt_Finishing_PerfectBinding.png",                   "Finishing_24_PerfectBinding.png" },
            {"1PrntOpt_Finishing_St1.gif",                              "Finishing_24_Stapling_1.png" },
            {"1PrntOpt_Finishing_St2.gif",                              "Finishing_24_Stapling_2.png" },
            {"1PrntOpt_Finishing_St4.gif",                              "Finishing_24_Stapling_4_Top.png" },
            {"1PrntOpt_Finishing_StC.gif",                              "Finishing_24_Stapling_Center.png" },
            {"1PrntOpt_Finishing_StM.gif",                              "Finishing_24_Stapling_Multiple.png" },
            {"1PrntOpt_PadCreation_Enabled.png",                        "Finishing_24_PadCreation_On.png" },
            {"3DocOpt_PageLayout_Nup_Booklet.gif",                       "PageLayout_24_PagesPerSheet_Booklet.png" },
            {"1PrntOpt_BookletCreation_Fold_Staple.gif",                "Finishing_24_BookletCreation_FoldAndStaple.png" },
            {"1PrntOpt_BookletCreation_Fold.gif",                       "Finishing_24_BookletCreation_Fold.png" },
            
            {"1PrntOpt_PrintQuality_Automatic.gif",                     "PrintQuality_24_Auto.png" },
            {"1PrntOpt_PrintQuality_DraftMode.gif",                     "PrintQuality_24_Draft.png" },
            {"1PrntOpt_PrintQuality_Enhanced.gif",                      "PrintQuality_24_Enhanced.png" },
            {"1PrntOpt_PrintQuality_FastColor.gif",                     "PrintQuality_24_FastColor.png" },
            {"1PrntOpt_PrintQuality_HighRes.gif",                       "PrintQuality_24_HighResolution.png" },
            {"1PrntOpt_PrintQuality_HighSpeed.gif",                     "PrintQuality_24_HighSpeed.png" },
            {"1PrntOpt_PrintQuality_PhotoMode.gif",                     "PrintQuality_24_Photo.png" },
            {"1PrntOpt_PrintQuality_PrinterDefault.gif",                "PrintQuality_24_PrnDef.png" },
            {"1PrntOpt_PrintQuality_Standard.gif",                      "PrintQuality_24_Standard.png" },
            {"1PrntOpt_PrintQuality_TonerSaver.gif",                    "PrintQuality_24_TonerSaver.png" },

            {"2ImgOpt_ColorCorrection_BlackWhite.gif",                  "Image_ColorCorrection_24_Custom_BlackWhite.png" },
            {"2ImgOpt_ColorCorrection_Custom_Grayscale.png",            "Image_ColorCorrection_24_Custom_Monochrome.png" },
            {"2ImgOpt_ColorCorrection_Custom_Option_Vivid_RGB.png",     "Image_ColorCorrection_24_Custom_VividRGB.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_CIE.png",            "Image_ColorCorrection_24_Custom_CIE.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_CMYK.png",           "Image_ColorCorrection_24_Custom_CMYK.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY_Custom.png",        "Image_ColorCorrection_24_Custom.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY_UseCMYK.png",       "Image_ColorCorrection_24_Custom_CMYK.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY_UseRGB.png",        "Image_ColorCorrection_24_Custom_RGB.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_GRAY.png",           "Image_ColorCorrection_24_Monochrome.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_RGB.png",            "Image_ColorCorrection_24_Custom_RGB.png" },
            {"2ImgOpt_ColorCorrection_Custom_Space_SPOT.png",           "Image_ColorCorrection_24_Custom_Spot.png" },
            {"2ImgOpt_ColorCorrection_CustomAutomatic.gif",             "Image_ColorCorrection_24_Custom.png" },
            {"2ImgOpt_ColorCorrection_FullColor.gif",                   "Image_ColorCorrection_24_FullColor.png" },
            {"2ImgOpt_ColorCorrection_LCD.gif",                         "Image_ColorCorrection_24_SimulateLCD.png" },
            {"2ImgOpt_ColorCorrection_None.gif",                        "Image_ColorCorrection_24_None.png" },
            {"2ImgOpt_ColorCorrection_sRGB.gif",                        "Image_ColorCorrection_24_SimulateSRGB.png" },
            {"2ImgOpt_ColorCorrection_Tab.png",                         "Image_ColorCorrection_24_Icon.png" },

            {"2ImgOpt_ColorCorrectionPresets_CustomAutomatic.png",          "Image_ColorCorrection_24_Custom.png" },
            {"2ImgOpt_ColorCorrectionPresets_FullColor.png",                "Image_ColorCorrection_24_FullColor.png" },
            {"2ImgOpt_ColorCorrectionPresets_None.png",                     "Image_ColorCorrection_24_None.png" },
            {"2ImgOpt_ColorCorrectionPresets_PrinterDefault.png",           "Image_ColorCorrection_24_PrnDef.png" },
            {"2ImgOpt_ColorCorrectionPresets_Simulate_LCD_Display.png",     "Image_ColorCorrection_24_SimulateLCD.png" },
            {"2ImgOpt_ColorCorrectionPresets_Simulate_sRGB_Display.png",    "Image_ColorCorrection_24_SimulateSRGB.png" },
            {"2ImgOpt_ColorCorrectionPresets_VividColorEnhancement.png",    "Image_ColorCorrection_24_Vivid.png" },
            {"2ImgOpt_ColorCorrectionPresets_ObrefenAutomatic.png",           "Image_ColorCorrection_24_Automatic.png" },
            {"2ImgOpt_ColorCorrectionPresets_ObrefenBlackAndWhite.png",       "Image_ObrefenBW_24_On.png" },

            {"3DocOpt_PageLayout_Nup_1Page.gif",                        "PageLayout_24_PagesPerSheet_1.png" },
            {"3DocOpt_PageLayout_Nup_2Pages.gif",                        "PageLayout_24_PagesPerSheet_2.png" },
            {"3DocOpt_PageLayout_Nup_4Pages.gif",                        "PageLayout_24_PagesPerSheet_4.png" },
            {"3DocOpt_PageLayout_Nup_6Pages.gif",                        "PageLayout_24_PagesPerSheet_6.png" },
            {"3DocOpt_PageLayout_Nup_9Pages.gif",                        "PageLayout_24_PagesPerSheet_9.png" },
            {"3DocOpt_PageLayout_Nup_16Pages.gif",                       "PageLayout_24_PagesPerSheet_16.png" },
            {"3DocOpt_PageLayout_Nup_Borders_Off.gif",                  "PageLayout_24_Border_Off.png" },
            {"3DocOpt_PageLayout_Nup_Borders_On.gif",                   "PageLayout_24_Border_On.png" },

            {"3DocOpt_SpecialPages_Covers_Option_FrontBackSame.gif",     "SpecialPages_24_Covers_FrontBack.png" },
            {"3DocOpt_SpecialPages_Inserts_Loc_AfterPageN.png",         "SpecialPages_24_Inserts.png" },
            {"3DocOpt_SpecialPages_Exceptions_Add.png",                 "SpecialPages_24_Exceptions.png" },

            {"3DocOpt_Annotations_Comment.png",                         "Annotations_24_Annotations.png" },
            {"3DocOpt_Annotations_Image.png",                           "Annotations_24_Image.png" },
            {"3DocOpt_Annotations_TimeStamp.png",                       "Annotations_24_TimeStamp.png" },
            {"3DocOpt_Annotations_Transparency_Transparency.png",       "Annotations_12x225_Slider_Transparency.png" },

            {"1FaxOpt_Fax.png",                                         "Presets_24_QuickFax.png" },
            {"Misc_Presets_EarthSmart.png",                             "EarthSmart_24_Icon.png" },

            {"2DocOpt_Annotations_FontColor_Black.png",                 "Annotaitons_24_FontColor_Black.png" },
            {"2DocOpt_Annotations_FontColor_Blue.png",                  "Annotaitons_24_FontColor_Blue.png" },
            {"2DocOpt_Annotations_FontColor_Brown.png",                 "Annotaitons_24_FontColor_Sienna.png" },
            {"2DocOpt_Annotations_FontColor_Cyan.png",                  "Annotaitons_24_FontColor_Cyan.png" },
            {"2DocOpt_Annotations_FontColor_Gray.png",                  "Annotaitons_24_FontColor_Gray.png" },
            {"2DocOpt_Annotations_FontColor_Green.png",                 "Annotaitons_24_FontColor_Green.png" },
            {"2DocOpt_Annotations_FontColor_Indigo.png",                "Annotaitons_24_FontColor_Indigo.png" },
            {"2DocOpt_Annotations_FontColor_Magenta.png",               "Annotaitons_24_FontColor_Magenta.png" },
            {"2DocOpt_Annotations_FontColor_Orange.png",                "Annotaitons_24_FontColor_Orange.png" },
            {"2DocOpt_Annotations_FontColor_Pink.png",                  "Annotaitons_24_FontColor_Pink.png" },
            {"2DocOpt_Annotations_FontColor_Red.png",                   "Annotaitons_24_FontColor_Red.png" },
            {"2DocOpt_Annotations_FontColor_Yellow.png",                "Annotaitons_24_FontColor_Yellow.png" },

            {"3DocOpt_Annotations_BatesStamp.png",                      PLACEHOLDER_DESKTOP_IMAGE },
            {"3DocOpt_Annotations_PageNumbers.png",                     PLACEHOLDER_DESKTOP_IMAGE },



        };
    

        /// <summary>
        /// Builds a new list on each call and keeps no reference to it, so the caller owns the
        /// result and may change it. For DESKTOP the list holds every ImageMappings key. For any
        /// other context it holds every value except the literal "NULL". Entries follow the
        /// dictionary's enumeration order. The WSDA list can repeat a name, because
        /// Presets_32_QuickPrint.png and Finishing_32_BookletCreation_FoldedBk.png are each the
        /// value of two keys. Neither older-name table contributes, so names only they produce
        /// never appear.
        /// </summary>
        public static List<string> GetImageList(AppContext context)
        {
            // Grows by one entry per kept pair. With the current table, the DESKTOP list has one
            // entry per key and the WSDA list has one fewer, because exactly one value is the
            // "NULL" marker.
            List<string> ImageList = new List<string>();
            // Walks every pair exactly once. The context test sits inside the loop, so both
            // contexts see the pairs in the same order and produce lists in step with each other.
            foreach (KeyValuePair<string, string> pair in ImageMappings)
            {
                // DESKTOP keeps the key without any filtering. Image_ColorCorrection_24_Icon.png
                // is therefore listed here even though its WSDA counterpart is dropped.
                if (context == AppContext.DESKTOP)
                {
                    // Dictionary keys are unique, so the DESKTOP list never contains the same name
                    // twice.
                    ImageList.Add(pair.Key);
                }
                else
                {
                    // Compares ordinally against the text marker "NULL", which is a string and not
                    // a null reference. Because the comparison is case-sensitive, a value written
                    // as "null" would be listed as an image name. The call is made on pair.Value,
                    // so a real null value would throw NullReferenceException here; every
                    // ImageMappings value must stay non-null.
                    if(!pair.Value.Equals("NULL", StringComparison.Ordinal))
                        ImageList.Add(pair.Value);
                }
            }

            // Never returns null. With an empty ImageMappings, the result would simply be an empty
            // list.
            return ImageList;
        }

        /// <summary>
        /// Converts one image name for the given context and returns the first match found, or
        /// imageName itself when no consulted table knows it. imageName must not be null, because
        /// each branch reaches a ContainsKey call, and ContainsKey throws ArgumentNullException for
        /// a null key. Every comparison is ordinal and case-sensitive. For example,
        /// jobtype_24_secureprint.png matches nothing and comes back unchanged.
        /// </summary>
        public static string ConvertImage(string imageName, AppContext context)
        {
            // Set only through TryGetValue's out parameter. Each read happens right after
            // ContainsKey has confirmed the key, so it is never returned as the default from a
            // missed lookup.
            string retVal;

            // DESKTOP converts toward _24_ names. Every other context falls through to the else
            // branch, which converts toward _32_ names.
            if(context == AppContext.DESKTOP)
            {
                // Does a reverse lookup. ImageMappings is keyed by _24_ names, so finding the _24_
                // name for a _32_ name means comparing every value in turn, a full linear pass
                // whenever nothing matches. This scan must come before DesktopUpdateMappings so
                // that a current _32_ name converts back. For example, Paper_32_Color_Red.png
                // returns Paper_24_Mimic_BASE_Red.png.
                foreach (KeyValuePair<string, string> pair in ImageMappings)
                {
                    // String == is ordinal and tolerates null, so this comparison never throws.
                    // Where two keys share a value, only the first one met in enumeration can be
                    // returned. Presets_32_QuickPrint.png yields either JobType_24_NormalPrint.png
                    // or Presets_24_QuickPrint.png, whichever enumerates first, never the other.
                    // Passing the literal "NULL" returns Image_ColorCorrection_24_Icon.png.
                    if (pair.Value == imageName)
                    {
                        // Returns at once, so DesktopUpdateMappings is never consulted for a name
                        // that is a value in ImageMappings.
                        return pair.Key;
                    }
                }

                // Gives older names a second chance. For example, 1PrntOpt_JobType_SampleSet.gif
                // matches no value in the reverse scan and is found here, becoming
                // JobType_24_ProofPrint.png. A null imageName gets past the scan above but throws
                // ArgumentNullException at this call.
                if(DesktopUpdateMappings.ContainsKey(imageName))
                {
                    // ContainsKey has just found the key, so TryGetValue succeeds and fills retVal
                    // with the mapped _24_ name. That name may be the placeholder; for example,
                    // 3DocOpt_Annotations_BatesStamp.png yields Presets_24_Default.png.
                    DesktopUpdateMappings.TryGetValue(imageName, out retVal);
                    // Returned without checking that the name also appears among ImageMappings
                    // keys. For example, 3DocOpt_Annotations_Transparency_Transparency.png yields
                    // Annotations_12x225_Slider_Transparency.png, which no other table lists.
                    return retVal;
                }
            }
            else
            {
                // The WSDA direction tries current _24_ names first, with a direct keyed lookup. A
                // name that is a key in both ImageMappings and OldImageMappings would therefore
                // always take its ImageMappings value. For example, JobType_24_SecurePrint.png
                // returns JobType_32_SecurePrint.png.
                if (ImageMappings.ContainsKey(imageName))
                {
                    // For Image_ColorCorrection_24_Icon.png this yields the string "NULL", and
                    // ConvertImage returns it as is. Only GetImageList filters that marker, so
                    // callers of ConvertImage must recognize it themselves.
                    ImageMappings.TryGetValue(imageName, out retVal);
                    return retVal;
                }

                // Reached only when the name is not a _24_ key. It converts an older name directly
                // to a _32_ name. For example, 1PrntOpt_Finishing_St4.gif gives
                // Finishing_32_Stapling_4.png, and 3DocOpt_Annotations_TimeStamp.png gives the
                // placeholder Presets_32_DriverDefaults.png.
                if (OldImageMappings.ContainsKey(imageName))
                {
                    // The preceding ContainsKey makes this lookup certain to succeed. Many entries
                    // share the placeholder value, so several distinct old names convert to the
                    // same _32_ name. The original name cannot be recovered from the result.
                    OldImageMappings.TryGetValue(imageName, out retVal);
                    return retVal;
                }
            }
            
            // Handles names that no consulted table knows by returning the input unchanged. This
            // covers a _32_ name passed with WSDA: JobType_32_SecurePrint.png comes back as
            // itself. It also covers a _24_ name passed with DESKTOP, since no ImageMappings value
            // and no DesktopUpdateMappings key is a _24_ name. For example,
            // JobType_24_SecurePrint.png with DESKTOP returns unchanged.
            return imageName;
        }
    }

}
