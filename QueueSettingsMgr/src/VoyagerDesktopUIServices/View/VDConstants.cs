using System.Linq;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Sizes in device-independent pixels unless noted; spacing values are strings for use in
    /// markup.
    /// </summary>
    public static class VDConstants
    {
        // Fixed margin stuff
        public static readonly string STANDARD_VERTICAL_SPACING = "10";
        public static readonly string STANDARD_HORIZONTAL_MARGIN = "10";

        // Standard column frame size
        public static readonly string STANDARD_COLUMN_WIDTH = "200";
        
       // Summary sizes
        public static readonly int SUMMARY_HEIGHT_NO_HEADER_1_FEATURE = 20;
        public static readonly int SUMMARY_HEIGHT_1_FEATURE = 34;
        /// <summary>
        /// Each added feature adds about 15 pixels, e.g. 3 features is 60 and 4 is 75.
        /// </summary>
        public static readonly int SUMMARY_HEIGHT_2_FEATURE = 45;
        public static readonly int SUMMARY_HEIGHT_3_FEATURE = 60;
        public static readonly int SUMMARY_HEIGHT_4_FEATURE = 75;
        public static readonly int SUMMARY_HEIGHT_5_FEATURE = 90;
        public static readonly int SUMMARY_HEIGHT_6_FEATURE = 105;

        // Window sizes
        public static readonly int APP_WINDOW_HEADER_HEIGHT = 72;
        public static readonly int APP_WINDOW_CONTENT_HEIGHT = 470;
        /// <summary>
        /// 470 + 72 = 542.
        /// </summary>
        public static readonly int APP_WINDOW_WITH_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT + APP_WINDOW_HEADER_HEIGHT;
        public static readonly int APP_WINDOW_NO_HEADER_HEIGHT = APP_WINDOW_CONTENT_HEIGHT;

        // Image Template
        public static readonly int IMAGE_TEMPLATE_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 130;

        // Image Preview
        public static readonly int IMAGE_PREVIEW_HEIGHT = 130;

        // Tab control
        public static readonly int APP_TAB_HEIGHT = APP_WINDOW_CONTENT_HEIGHT - 90;

        // ColorByWords control
        public static readonly int COLOR_BY_WORDS_HEIGHT = (APP_TAB_HEIGHT - 172);

        // Some controls set their own width - these are the widths each control sets for itself
        public static readonly double CHECKBOX_TEXT_WIDTH = 180;
        public static readonly double RADIOLISTBOX_TEXT_WIDTH = 175;
        public static readonly double COMBOBOX_SELECTION_BOX_WIDTH = 200;
        public static readonly double SUMMARY_TEXT_WIDTH = 195;
        public static readonly double CBW_TEXT_WIDTH = 175;

        // The Summary column has a fixed width - Summary menu columns require a slightly wider value
        public static readonly int APP_WINDOW_WIDTH = 565;  // matches JTUI window width
        public static readonly int JOB_TRACKER_WINDOW_WIDTH = 325;
        /// <summary>
        /// Follows APP_WINDOW_WIDTH, so both are 565 and change together.
        /// </summary>
        public static readonly int QUEUE_APP_WINDOW_WIDTH = APP_WINDOW_WIDTH;
        public static readonly int OK_CANCEL_DIALOG_WINDOW_WIDTH = 300;
        public static readonly int OK_CANCEL_HIDE_DIALOG_WINDOW_WIDTH = 500;
        public static readonly double NO_SUMMERY_MENU_COLUMN_WIDTH = 225;

        // Annotation Store control
        public static readonly double ANNOTATION_STORE_OPEN_DIALOG_LIST_HEIGHT = 240;
        public static readonly double ANNOTATION_STORE_SAVE_DIALOG_LIST_HEIGHT = 200;

        // Annotation Stamp Style Control
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_WIDTH = 224;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 224;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT = 264;

        // Annotation Text Page Size is different from other types
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_WIDTH = 220;
        public static readonly double ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 220;
        public static readonly double ANNOTATION_FAX_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT = 260;

        // Common Units
        public static readonly double ANNOTATION_PAPER_UNITS_PER_INCH = 1200;
        public static readonly double ANNOTATION_SCREEN_UNITS_PER_INCH = 96;
        public static readonly double ANNOTATION_INT_DOUBLE_DECIMALS = 100000;
        /// <summary>
        /// A relative value of 1000 spans the full range, so 500 marks the center.
        /// </summary>
        public static readonly double ANNOTATION_RELATIVE_UNITS = 1000;             // Used to migrate between annot info int value on device and double values in UI
        public static readonly double ANNOTATION_HALF_RELATIVE_UNITS = (ANNOTATION_RELATIVE_UNITS / 2);            // Used for  centering text
        public static readonly double ANNOTATION_RELATIVE_UNITS_UI_INCREMENT = 5;   // Provides an increment of 5 relative units to the UI
        public static readonly double ANNOTATION_RELATIVE_UNITS_INCHES_UI_INCREMENT = 5000;     // Provides an increment of 5000 inch.decimal to the UI

        // Justification identifier (all in 1 value on device annot info)
        public static readonly int ANNOTATION_NO_JUSTIFY = 0;
        /// <summary>
        /// Bit flags, so one value can combine them, e.g. left plus top is 1 | 4 = 5.
        /// </summary>
        public static readonly int ANNOTATION_LEFT_JUSTIFY = 1;
        public static readonly int ANNOTATION_RIGHT_JUSTIFY = 2;
        public static readonly int ANNOTATION_TOP_JUSTIFY = 4;
        public static readonly int ANNOTATION_BOTTOM_JUSTIFY = 8;
        public static readonly int ANNOTATION_MAX_ELEMENTS = 8;     // device max elements for date/time/pageNumOfTotNum


        public static readonly int DIALOG_POSITIONING_BORDER_FACTOR = 10;
    }
}
