namespace VoyagerDesktopUtilities
{
    /// <summary>
    /// Holds the low-level facilities (logging, assertions) that the hosting program injects at
    /// start; Logging and ObrefenDebug go through them, and do nothing while none is injected.
    /// </summary>
    public static class LowLevelFacilitiesAccess
    {
        internal static ILowLevelFacilities _lowLevelFacilities = null;

        public static void InitializeLowLevelFacilitiesAccess(ILowLevelFacilities lowLevelFacilities)
        {
            _lowLevelFacilities = lowLevelFacilities;
        }
    }
}
