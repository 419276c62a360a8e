using System;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Process-wide application identity values.
    /// </summary>
    public static class StoreAppCommonLibGlobals
    {
        // Some properties about the app that are read-only (not set at run time).
        public static readonly String _applicationName = "ObrefenPrintExperience";

        // Application version string
        public static readonly String _applicationVersion = VersionAndDate.VersionAndDate.XABOUT_BOX_VERSION_WO_DATE_STRING;

        // Application name with version string.  Good for debugging, logging, etc.
        public static readonly String _applicationNameWithVersion = String.Format("{0} v{1}", _applicationName, _applicationVersion);

        /// <summary>
        /// Mutable and empty until something assigns it, unlike the read-only fields above.
        /// </summary>
        public static String _productModelName = "";

    }
}
