namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Result of loading the stock library (from the cache or the device): loaded, or in limbo
    /// when the device could not be reached and nothing usable is cached.
    /// </summary>
    public enum StockLibraryState
    {
        STOCK_LIBRARY_LOADED,
        STOCK_LIBRARY_IN_LIMBO
    }
}
