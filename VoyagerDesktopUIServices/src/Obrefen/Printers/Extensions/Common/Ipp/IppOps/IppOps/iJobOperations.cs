namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The job operations of an IppObject (Cancel-Job, Hold-Job, Get-Job-Attributes, ...).
    /// </summary>
    public interface iJobOperations
    {

    }
}
