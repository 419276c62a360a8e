/*
 * Holds shared layout sizes and annotation settings as static readonly values. Some of them are
 * strings, some ints and some doubles, and several are computed from other fields.
 */
namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Fields are static readonly, so derived ones are computed at type initialization in source
    /// order. Moving a derived field above the field it reads would make it read 0.
    /// </summary>
    public static class VDConstants
    {
        public static readonly string STANDARD_VERTICAL_SPACING = "10";
        public static readonly string STANDARD_HORIZONTAL_MARGIN = "10";
        public static readonly string STANDARD_COLUMN_WIDTH = "200";

        /// <summary>
        /// From two features on, each extra feature adds 15 (45, 60, 75, 90, 105), while the step
        /// from one feature at 34 to two at 45 is 11.
        /// </summary>
        public static readonly int SUMMARY_HEIGHT_NO_HEADER_1_FEATURE = 20;
        public static readonly int SUMMARY_HEIGHT_1_FEATURE = 34;
        public static readonly int SUMMARY_HEIGHT_2_FEATURE = 45;
        public static readonly int SUMMARY_HEIGHT_3_FEATURE = 60;
        public static readonly int SUMMARY_HEIGHT_4_FEATURE = 75;
        public static readonly int SUMMARY_HEIGHT_5_FEATURE = 90;
        public static readonly int SUMMARY_HEIGHT_6_FEATURE = 105;
        public static readonly int APP_WINDOW_HEADER_HEIGHT = 72;
        public static readonly int APP_WINDOW_CONTENT_HEIGHT = 470;

        /// <summary>
        /// 470 + 72 = 542.
        /// </summary>
        public static readonly int APP_WINDOW_WITH_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT + APP_WINDOW_HEADER_HEIGHT;
        public static readonly int APP_WINDOW_NO_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT;
        /// <summary>
        /// 470 - 130 = 340, which adds up with IMAGE_PREVIEW_HEIGHT (130) to the 470 content
        /// height.
        /// </summary>
        public static readonly int IMAGE_TEMPLATE_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 130;
        public static readonly int IMAGE_PREVIEW_HEIGHT = 130;
        /// <summary>
        /// 470 - 90 = 380, so COLOR_BY_WORDS_HEIGHT below is 380 - 172 = 208.
        /// </summary>
        public static readonly int APP_TAB_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 90;
        public static readonly int COLOR_BY_WORDS_HEIGHT = APP_TAB_HEIGHT - 172;
        public static readonly int APP_WINDOW_WIDTH = 565;
        public static readonly int JOB_TRACKER_WINDOW_WIDTH = 325;
        public static readonly int QUEUE_APP_WINDOW_WIDTH = APP_WINDOW_WIDTH;
        public static readonly int OK_CANCEL_DIALOG_WINDOW_WIDTH = 300;
        public static readonly int OK_CANCEL_HIDE_DIALOG_WINDOW_WIDTH = 500;

        public static readonly double CHECKBOX_TEXT_WIDTH = 180;
        public static readonly double RADIOLISTBOX_TEXT_WIDTH = 175;
        public static readonly double COMBOBOX_SELECTION_BOX_WIDTH = 200;
        public static readonly double SUMMARY_TEXT_WIDTH = 195;
        public static readonly double CBW_TEXT_WIDTH = 175;

        public static readonly double NO_SUMMERY_MENU_COLUMN_WIDTH = 225;
        public static readonly double ANNOTATION_STORE_OPEN_DIALOG_LIST_HEIGHT = 240;
        public static readonly double ANNOTATION_STORE_SAVE_DIALOG_LIST_HEIGHT = 200;

        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_WIDTH = 224;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 224;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 264;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_WIDTH = 220;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 220;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 260;

        /// <summary>
        /// Paper and screen units differ by a factor of 1200 / 96 = 12.5 per inch.
        /// </summary>
        public static readonly double ANNOTATION_PAPER_UNITS_PER_INCH = 1200;
        public static readonly double ANNOTATION_SCREEN_UNITS_PER_INCH = 96;
        public static readonly double ANNOTATION_INT_DOUBLE_DECIMALS = 100000;

        public static readonly double ANNOTATION_RELATIVE_UNITS = 1000;
        /// <summary>
        /// 1000 / 2 = 500.
        /// </summary>
        public static readonly double ANNOTATION_HALF_RELATIVE_UNITS = ANNOTATION_RELATIVE_UNITS / 2;
        public static readonly double ANNOTATION_RELATIVE_UNITS_UI_INCREMENT = 5;
        public static readonly double ANNOTATION_RELATIVE_UNITS_INCHES_UI_INCREMENT = 5000;

        /// <summary>
        /// The justify values 1, 2, 4 and 8 are distinct bits and can be combined with |, so LEFT |
        /// TOP = 5, and 0 means no bits set.
        /// </summary>
        public static readonly int ANNOTATION_NO_JUSTIFY = 0;
        public static readonly int ANNOTATION_LEFT_JUSTIFY = 1;
        public static readonly int ANNOTATION_RIGHT_JUSTIFY = 2;
        public static readonly int ANNOTATION_TOP_JUSTIFY = 4;
        public static readonly int ANNOTATION_BOTTOM_JUSTIFY = 8;
        public static readonly int ANNOTATION_MAX_ELEMENTS = 8;

        public static readonly int DIALOG_POSITIONING_BORDER_FACTOR = 10;
    }
}
