/*
 * Static class of fixed layout and annotation values: spacing, margins and column width as
 * strings, and window, dialog, control and annotation sizes as numbers. Several heights are
 * derived from APP_WINDOW_CONTENT_HEIGHT, so changing that value moves the header, image, tab and
 * colour-by-words heights with it. Static readonly initializers run in textual order, so a derived
 * field must stay below the fields it reads; otherwise it would read 0.
 */
namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// This is a class containing very useful constants.
    ///
    /// </summary>
    public static class VDConstants
    {
        /// <summary>
        /// View Consts
        /// </summary>
        public static readonly string STANDARD_VERTICAL_SPACING = "10";  //force to string

        /// <summary>
        /// Kept as a string like the spacing above, not as a number.
        /// </summary>
        public static readonly string STANDARD_HORIZONTAL_MARGIN = "10";  //force to string

        /// <summary>
        /// set at 200 to allow for leader lines and numerals on the right if required
        /// </summary>
        public static readonly string STANDARD_COLUMN_WIDTH = "200";  //force to string

        /// <summary>
        /// From three features on, each extra feature adds 15 to the height.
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
        /// 470 - 130 = 340, which leaves exactly IMAGE_PREVIEW_HEIGHT (130) of the 470 content
        /// height.
        /// </summary>
        public static readonly int IMAGE_TEMPLATE_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 130;
        public static readonly int IMAGE_PREVIEW_HEIGHT = 130;

        public static readonly int APP_TAB_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 90;
        /// <summary>
        /// Derived from the tab height: 470 - 90 = 380 for the tab, then 380 - 172 = 208.
        /// </summary>
        public static readonly int COLOR_BY_WORDS_HEIGHT = APP_TAB_HEIGHT - 172;

        public static readonly int APP_WINDOW_WIDTH = 565;
        public static readonly int JOB_TRACKER_WINDOW_WIDTH = 325;
        /// <summary>
        /// Follows APP_WINDOW_WIDTH, so it is 565 unless that value changes.
        /// </summary>
        public static readonly int QUEUE_APP_WINDOW_WIDTH = APP_WINDOW_WIDTH;
        public static readonly int OK_CANCEL_DIALOG_WINDOW_WIDTH = 300;
        public static readonly int OK_CANCEL_HIDE_DIALOG_WINDOW_WIDTH = 500;

        public static readonly double CHECKBOX_TEXT_WIDTH = 180;
        public static readonly double RADIOLISTBOX_TEXT_WIDTH = 175;
        public static readonly double COMBOBOX_SELECTION_BOX_WIDTH = 200;
        public static readonly double SUMMARY_TEXT_WIDTH = 195;
        public static readonly double CBW_TEXT_WIDTH = 175;
        public static readonly double NO_SUMMERY_MENU_COLUMN_WIDTH = 225;

        // VOI JobRelease
        public static readonly double ANNOTATION_STORE_OPEN_DIALOG_LIST_HEIGHT = 240;
        public static readonly double ANNOTATION_STORE_SAVE_DIALOG_LIST_HEIGHT = 200;
        /// <summary>
        /// Each border is 4 larger than its canvas: 224 against 220, and 264 against 260 for the
        /// fax heights.
        /// </summary>
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_WIDTH = 224;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 224;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 264;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_WIDTH = 220;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 220;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 260;
        /// <summary>
        /// 1200 paper units against 96 screen units per inch gives 12.5 paper units per screen
        /// unit.
        /// </summary>
        public static readonly double ANNOTATION_PAPER_UNITS_PER_INCH = 1200;
        public static readonly double ANNOTATION_SCREEN_UNITS_PER_INCH = 96;
        public static readonly double ANNOTATION_INT_DOUBLE_DECIMALS = 100000;  // Used to fix precision to 0.00001 to mitigate rounding error

        public static readonly double ANNOTATION_RELATIVE_UNITS = 1000;
        /// <summary>
        /// Half of 1000, i.e. 500.
        /// </summary>
        public static readonly double ANNOTATION_HALF_RELATIVE_UNITS = ANNOTATION_RELATIVE_UNITS / 2;


        public static readonly double ANNOTATION_RELATIVE_UNITS_UI_INCREMENT = 5;
        public static readonly double ANNOTATION_RELATIVE_UNITS_INCHES_UI_INCREMENT = 5000;


        /// <summary>
        /// Each non-zero value is a distinct power of two, so they can be combined with bitwise OR;
        /// for example, left plus top gives 5, which no single value equals.
        /// </summary>
        public static readonly int ANNOTATION_NO_JUSTIFY = 0;
        public static readonly int ANNOTATION_LEFT_JUSTIFY = 1;
        public static readonly int ANNOTATION_RIGHT_JUSTIFY = 2;
        public static readonly int ANNOTATION_TOP_JUSTIFY = 4;
        public static readonly int ANNOTATION_BOTTOM_JUSTIFY = 8;

        public static readonly int ANNOTATION_MAX_ELEMENTS = 8;

        /// <summary>
        /// the message dialog positioning border factor.
        /// </summary>
        /// <remarks>
        /// this factor is used to control the virtual border around the dialogs. it reduces the avaliable
        /// screen size when doing adjacent positioning.
        /// </remarks>
        public static readonly int DIALOG_POSITIONING_BORDER_FACTOR = 10;
    }
}
