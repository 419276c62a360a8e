namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The connection side of an IppObject.
    /// </summary>
    public interface iConnection
    {

    }
}
