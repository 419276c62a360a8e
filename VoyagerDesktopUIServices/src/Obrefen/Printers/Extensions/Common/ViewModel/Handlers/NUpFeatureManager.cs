using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// The values of the core n-up (pages per sheet) feature that the booklet and n-up screens
    /// map to their own values.
    /// </summary>
    public static class NUpFeatureManager
    {
        public static class Values
        {
            public const ValueEnum NUP_2 = ValueEnum.VAL_PAGE_LAYOUT_NUP_2;

            /// <summary>
            /// Two pages per sheet, laid out left to right.
            /// </summary>
            public const ValueEnum NUP_212 = ValueEnum.VAL_PAGE_LAYOUT_NUP_2_LEFT_TO_RIGHT;

            public const ValueEnum NUP_4 = ValueEnum.VAL_PAGE_LAYOUT_NUP_4;

            public const ValueEnum NUP_6 = ValueEnum.VAL_PAGE_LAYOUT_NUP_6;

            public const ValueEnum NUP_8 = ValueEnum.VAL_PAGE_LAYOUT_NUP_8;

            public const ValueEnum NUP_9 = ValueEnum.VAL_PAGE_LAYOUT_NUP_9;
        }
    }
}
