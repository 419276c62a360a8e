namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The details of a server certificate shown to an iCertificateAccept callback.
    /// </summary>
    public interface iCertificateInfo
    {
        string SubjectDN { get; }

        string IssuerDN { get; }

        string NotAfter { get; }

        string NotBefore { get; }

        string SerialNumber { get; }

        string PeerHostName { get; }

        string MD5Fingerprint { get; }

        string SHA1Fingerprint { get; }

        bool isCertDateValid();

        bool isCertPeerValid();
    }
}
