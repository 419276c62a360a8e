namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// Callback through which the user accepts or rejects certificates.
    /// </summary>
    public interface iCertificateValidation
    {
        /// <summary>
        /// Called for a certificate that is not yet in the trusted store.
        /// </summary>
        /// <param name="certGen">cert info</param>
        /// <returns>do you accept this certificate as valid?</returns>
        bool isCertificateOK(iCertificateAccess certGen);

        /// <summary>
        /// Called for a certificate that is already in the trusted store.
        /// </summary>
        /// <param name="certGen">cert info</param>
        /// <returns>another chance to deny any changes pertaining to certificates</returns>
        bool isSecureOK(iCertificateAccess certGen);

        /// <summary>
        /// While the user is deciding on a certificate, the connection open timeout is paused.
        /// </summary>
        bool isWaitingForUser();
    }
}
