namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// Told the running total of bytes sent while a document file is written to the printer.
    /// </summary>
    public interface iProgressObserver
    {
        void notify(long bytesSent);
    }
}
