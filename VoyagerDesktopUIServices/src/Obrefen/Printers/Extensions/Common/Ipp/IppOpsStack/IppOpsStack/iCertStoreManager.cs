namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// A store of the server certificates the user has trusted.
    /// </summary>
    public interface iCertStoreManager
    {
        System.Security.Cryptography.X509Certificates.X509Certificate2Collection getX509Certificate2Collection();

        bool addTrustedCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert2);

        void Close();
    }
}
