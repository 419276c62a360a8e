namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Caller-side progress reporting for a Print-Job or Send-Document request that sends a document file.
    /// </summary>
    public interface iProgressObserverSupport
    {
        /// <summary>
        /// Returns the observer that is told the bytes sent so far, out of totalLength.
        /// </summary>
        Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack.iProgressObserver getProgressObserver(long totalLength);

        /// <summary>
        /// Called once when the request ends, with whether it was sent successfully.
        /// </summary>
        void done(bool success);
    }
}
