using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// NONE is 0, so an unset ImageRequest is NONE.
    /// </summary>
    public enum ImageRequest
    {
        NONE,
        FIXED_SUMMERY_IMAGE,
        OPTION_BASED,
        PAPER,
        TWO_SIDED_WITH_ORIENTATION,
        FINISHING_WITH_ORIENTATION,
        UNSPECIFIED_MEDIA_TYPE,
        UNSPECIFIED_MEDIA_COLOR,
        BYPASS_TRAY_PICK_BY_TRAY,
        COLOR_MONO,
        CURRENT_SAVED_SETTING,
        FOLDING,
        SVG32,
        SVG96,

        // Names that callers use for NONE, the request that takes Source as it is.
        Direct = NONE,
        UNREGISTERED = NONE
    }
}
