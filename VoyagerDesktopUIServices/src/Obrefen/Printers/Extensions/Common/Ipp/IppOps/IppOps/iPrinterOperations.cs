namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The printer operations of an IppObject (Get-Printer-Attributes, Get-Jobs, Print-Job, ...).
    /// </summary>
    public interface iPrinterOperations
    {

    }
}
