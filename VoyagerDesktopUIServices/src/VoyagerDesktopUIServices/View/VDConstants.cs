namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// These constants are used on various presentation tile.
    /// </summary>
    public static class VDConstants
    {
        /// <summary>
        /// These three are held as strings, while the sizes below are numbers.
        /// </summary>
        public readonly static string STANDARD_VERTICAL_SPACING = "10";
        public readonly static string STANDARD_HORIZONTAL_MARGIN = "10";
        public readonly static string STANDARD_COLUMN_WIDTH = "200";

        //Summary menu heights
        public readonly static int SUMMARY_HEIGHT_NO_HEADER_1_FEATURE = 20;
        /// <summary>
        /// From two features on, each extra feature adds 15 (45, 60, 75, 90, 105). The step from
        /// one feature to two adds 11.
        /// </summary>
        public readonly static int SUMMARY_HEIGHT_1_FEATURE = 34;
        public readonly static int SUMMARY_HEIGHT_2_FEATURE = 45;
        public readonly static int SUMMARY_HEIGHT_3_FEATURE = 60;
        public readonly static int SUMMARY_HEIGHT_4_FEATURE = 75;
        public readonly static int SUMMARY_HEIGHT_5_FEATURE = 90;
        public readonly static int SUMMARY_HEIGHT_6_FEATURE = 105;

        //App window heights
        public readonly static int APP_WINDOW_HEADER_HEIGHT = 72;
        /// <summary>
        /// Several fields below derive from this one. Static fields initialize in textual order, so
        /// a derived field placed above its source would read 0.
        /// </summary>
        public readonly static int APP_WINDOW_CONTENT_HEIGHT = 470;
        /// <summary>
        /// 470 + 72 = 542.
        /// </summary>
        public readonly static int APP_WINDOW_WITH_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT + APP_WINDOW_HEADER_HEIGHT;
        public readonly static int APP_WINDOW_NO_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT;

        //Image preview/templates heights
        public readonly static int IMAGE_TEMPLATE_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 130;
        /// <summary>
        /// The same 130 is subtracted from the content height for IMAGE_TEMPLATE_HEIGHT (470 - 130
        /// = 340). The two values are not linked, so changing one does not change the other.
        /// </summary>
        public readonly static int IMAGE_PREVIEW_HEIGHT = 130;

        //App tab height.  Tabheight = app window content height - 90.
        public readonly static int APP_TAB_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 90;

        /// <summary>
        /// APP_TAB_HEIGHT is 470 - 90 = 380, so this is 380 - 172 = 208.
        /// </summary>
        public readonly static int COLOR_BY_WORDS_HEIGHT = APP_TAB_HEIGHT - 172;

        public readonly static int APP_WINDOW_WIDTH = 565;
        public readonly static int JOB_TRACKER_WINDOW_WIDTH = 325;

		//Queue app window width
        public readonly static int QUEUE_APP_WINDOW_WIDTH = APP_WINDOW_WIDTH;

        //OK Cancel Dialog window width
        public readonly static int OK_CANCEL_DIALOG_WINDOW_WIDTH = 300;
        public readonly static int OK_CANCEL_HIDE_DIALOG_WINDOW_WIDTH = 500;

        //widths for specific presentation tiles
        public readonly static double CHECKBOX_TEXT_WIDTH = 180;
        public readonly static double RADIOLISTBOX_TEXT_WIDTH = 175;
        public readonly static double COMBOBOX_SELECTION_BOX_WIDTH = 200;
        public readonly static double SUMMARY_TEXT_WIDTH = 195;
        public readonly static double CBW_TEXT_WIDTH = 175;

        //widths for columns
        public readonly static double NO_SUMMERY_MENU_COLUMN_WIDTH = 225;

		//heights for open dialog and save dialog
        public readonly static double ANNOTATION_STORE_OPEN_DIALOG_LIST_HEIGHT = 240;
        public readonly static double ANNOTATION_STORE_SAVE_DIALOG_LIST_HEIGHT = 200;

        //Annotation Editor Drawing Surface Constants
        public readonly static double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_WIDTH = 224;
        public readonly static double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 224;
        public readonly static double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 264;
        public readonly static double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_WIDTH = 220;
        public readonly static double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 220;
        public readonly static double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 260;
        public readonly static double ANNOTATION_PAPER_UNITS_PER_INCH = 1200;  //Exported data is based on these units.
        /// <summary>
        /// With 1200 paper units per inch, one screen pixel spans 1200 / 96 = 12.5 paper units.
        /// </summary>
        public readonly static double ANNOTATION_SCREEN_UNITS_PER_INCH = 96;   //Converts to screen pixels for display.
        public readonly static double ANNOTATION_INT_DOUBLE_DECIMALS = 100000;
        public readonly static double ANNOTATION_RELATIVE_UNITS = 1000;    //Resolution is arbitrary and just needs to be high enough to satisfy precision differences.
        /// <summary>
        /// 1000 / 2 = 500.
        /// </summary>
        public readonly static double ANNOTATION_HALF_RELATIVE_UNITS = ANNOTATION_RELATIVE_UNITS / 2;      //Resolution is arbitrary and just needs to be high enough to satisfy precision differences.
        public readonly static double ANNOTATION_RELATIVE_UNITS_UI_INCREMENT = 5;   
        /// <summary>
        /// 5 * 1000 = 5000.
        /// </summary>
        public readonly static double ANNOTATION_RELATIVE_UNITS_INCHES_UI_INCREMENT = ANNOTATION_RELATIVE_UNITS_UI_INCREMENT * 1000;

        /// <summary>
        /// Each justify value is a single bit, so one horizontal and one vertical value combine
        /// with OR. For example, left | top = 0x05.
        /// </summary>
        public readonly static int ANNOTATION_NO_JUSTIFY = 0x00;
        public readonly static int ANNOTATION_LEFT_JUSTIFY = 0x01;
        public readonly static int ANNOTATION_RIGHT_JUSTIFY = 0x02;
        public readonly static int ANNOTATION_TOP_JUSTIFY = 0x04;
        public readonly static int ANNOTATION_BOTTOM_JUSTIFY = 0x08;
        /// <summary>
        /// Equals 8, the same bit as ANNOTATION_BOTTOM_JUSTIFY.
        /// </summary>
        public readonly static int ANNOTATION_MAX_ELEMENTS = 0x8;

        public readonly static int DIALOG_POSITIONING_BORDER_FACTOR = 10;
    }
}
