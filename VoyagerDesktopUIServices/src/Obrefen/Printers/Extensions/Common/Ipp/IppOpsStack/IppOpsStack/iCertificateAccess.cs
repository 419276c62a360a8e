namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// Access to the details of a session certificate
    /// </summary>
    public interface iCertificateAccess
    {
        /// <summary>
        /// Will return the Subject Distinguished Name x500
        /// </summary>
        string getSubjectDN();

        /// <summary>
        /// Will return the Issuer Distinguished Name x500
        /// </summary>
        string getIssuerDN();

        /// <summary>
        /// Will return the MD5 fingerprint of the certificate
        /// </summary>
        string getMD5Fingerprint();

        /// <summary>
        /// Will return the SHA fingerprint of the certificate
        /// </summary>
        string getSHA1Fingerprint();

        /// <summary>
        /// Will return the certificate serial number
        /// </summary>
        string SerialNumber
        {
            get;
        }

        /// <summary>
        /// Is the current date within the cert's validity period?
        /// </summary>
        bool isCertDateValid();

        /// <summary>
        /// Does the cert pass verification?
        /// </summary>
        bool isValid();

        bool isCertPeerValid();

        /// <summary>
        /// return the not valid after date.
        /// </summary>
        string NotAfter
        {
            get;
        }

        /// <summary>
        /// return the not valid before date.
        /// </summary>
        string NotBefore
        {
            get;
        }

        /// <summary>
        /// return the host name the certificate was presented for.
        /// </summary>
        string PeerHostName
        {
            get;
        }
    }
}
