namespace CoreInterop
{
    /// <summary>
    /// The printer's stock (paper) library: whether the printer has one, loading it, and using one
    /// of its stocks in a context.
    /// </summary>
    public interface IStockLibraryServicesClr
    {
        bool IsStockLibrarySupported();
        /// <summary>
        /// Returns the library's load state as a number (the caller's StockLibraryState).
        /// </summary>
        int LoadStockLibraryFromCacheOrDevice();
        void LoadStockLibraryFromDevice();
        void UseStockFromLibrary(uint uiStockIndex, FeatureIdentifierClr hoContext);
    }
}
