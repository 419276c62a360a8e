namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Caller-side callback that decides whether a server certificate not yet trusted is accepted.
    /// </summary>
    public interface iCertificateAccept
    {
        bool acceptServerCertificate(iCertificateInfo certificateInfo);
    }
}
