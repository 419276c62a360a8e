/*
 * Captures the details of a server certificate offered during a secure connection and decides
 * whether to accept it. Each check method first copies the subject, issuer, validity dates, serial
 * number, peer host, validity flags and fingerprints from the stack's certificate accessor into
 * fields. The read-only properties therefore reflect the most recently checked certificate.
 * Acceptance comes either from accept-all mode, set by the parameterless constructor, or from a
 * user callback that receives this object and reads those properties. A separate pause flag, set
 * and cleared by the two timer methods, is reported by isWaitingForUser.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    #region Imports

    using System;
    using System.Runtime.CompilerServices;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;
    using Obrefen.Printers.Extensions.Common.Utility;

    #endregion

    public class CertificateInfo : iCertificateInfo, iCertificateValidation
    {
        /// <summary>
        /// Stays null after the parameterless constructor. In that case isCertificateOK decides
        /// from acceptAllCertificates alone.
        /// </summary>
        private iCertificateAccept certificateAcceptUserCallback = null;
        private bool acceptAllCertificates = false;
        private bool pauseTimer = false;

        private const string EMPTY_STRING = "";

        private string subjectDN = EMPTY_STRING;
        private string issuerDN = EMPTY_STRING;
        private string notAfter = EMPTY_STRING;
        private string notBefore = EMPTY_STRING;
        private string serialNumber = EMPTY_STRING;
        private string peerHostName = EMPTY_STRING;
        private bool certDateIsValid = false;
        private bool certPeerIsValid = false;
        private string md5FingerPrint = EMPTY_STRING;
        private string sha1FingerPrint = EMPTY_STRING;

        internal CertificateInfo()
        {
            acceptAllCertificates = true;
        }

        /// <summary>
        /// The callback may be null. Then acceptAllCertificates stays false and isCertificateOK
        /// rejects every certificate.
        /// </summary>
        internal CertificateInfo(iCertificateAccept certificateAcceptUserCallback)
        {
            this.certificateAcceptUserCallback = certificateAcceptUserCallback;
        }

        public string SubjectDN
        {
            get
            {
                return subjectDN;
            }
        }

        public string IssuerDN
        {
            get
            {
                return issuerDN;
            }
        }

        public string NotAfter
        {
            get
            {
                return this.notAfter;
            }
        }

        public string NotBefore
        {
            get
            {
                return this.notBefore;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
        }

        public string PeerHostName
        {
            get
            {
                return this.peerHostName;
            }
        }

        public string MD5Fingerprint
        {
            get
            {
                return this.md5FingerPrint;
            }
        }

        public string SHA1Fingerprint
        {
            get
            {
                return this.sha1FingerPrint;
            }
        }

        public bool isCertDateValid()
        {
            return certDateIsValid;
        }

        public bool isCertPeerValid()
        {
            return certPeerIsValid;
        }

        /// <summary>
        /// The fields are refreshed before the decision so the callback sees the current
        /// certificate through this object's properties. The result is decided in this order:
        /// accept-all mode gives true, otherwise the callback's answer is used, otherwise false.
        /// </summary>
        public bool isCertificateOK(iCertificateAccess certificateFromStack)
        {
            bool isCertOK = false;
            this.getCertificateInfoFromIppStack(certificateFromStack);
            if (acceptAllCertificates)
            {
                isCertOK = true;
            }
            else
            {
                if (certificateAcceptUserCallback != null)
                {
                    isCertOK = certificateAcceptUserCallback.acceptServerCertificate(this);
                }
                else
                {
                    isCertOK = false;
                }
            }

            // The log message depends only on whether a callback exists, not on accept-all mode or
            // on how the decision was reached.
            if (certificateAcceptUserCallback != null)
            {
                if (isCertOK)
                {
                    Logging.Log1("User ACCEPTED the certificate");
                }
                else
                {
                    Logging.LogErr("User DID NOT ACCEPT the certificate");
                }
            }
            else
            {
                Logging.LogErr("User did not supply a callback, certificate was not accepted.");
            }

            return isCertOK;
        }

        /// <summary>
        /// Refreshes the cached certificate fields from the accessor, then logs and returns true.
        /// </summary>
        public bool isSecureOK(iCertificateAccess certificateFromStack)
        {
            bool isSecureOK = true;
            this.getCertificateInfoFromIppStack(certificateFromStack);

            if (isSecureOK)
            {
                Logging.Log1("Certificate is in the database, openning a secure channel");
            }
            else
            {
                Logging.Log1("Certificate is in database, but Client has disabled secure mode");
            }
            return isSecureOK;
        }

        /// <summary>
        /// Sets the flag that isWaitingForUser reports. enbleConnectionOpenTimer clears it again.
        /// </summary>
        public void disableConnectionOpenTimer()
        {
            this.pauseTimer = true;
        }

        public void enbleConnectionOpenTimer()
        {
            this.pauseTimer = false;
        }

        /// <summary>
        /// Synchronized locks this instance while the pause flag is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool isWaitingForUser()
        {
            return this.pauseTimer;
        }

        /// <summary>
        /// certificateAccess must not be null; the first call on it would throw
        /// NullReferenceException. The eight plain fields are copied without a guard, so an
        /// exception there propagates to the caller.
        /// </summary>
        private void getCertificateInfoFromIppStack(iCertificateAccess certificateAccess)
        {
            this.subjectDN = certificateAccess.getSubjectDN();
            this.issuerDN = certificateAccess.getIssuerDN();
            this.notAfter = certificateAccess.NotAfter;
            this.notBefore = certificateAccess.NotBefore;
            this.serialNumber = certificateAccess.SerialNumber;
            this.peerHostName = certificateAccess.PeerHostName;
            this.certDateIsValid = certificateAccess.isCertDateValid();
            this.certPeerIsValid = certificateAccess.isCertPeerValid();

            // If either fingerprint read throws, the error is logged and the failed field keeps
            // its earlier value, which is an empty string on first use. For example, if the MD5
            // read succeeds and the SHA-1 read throws, MD5 is new while SHA-1 is stale.
            try
            {
                this.md5FingerPrint = certificateAccess.getMD5Fingerprint();
                this.sha1FingerPrint = certificateAccess.getSHA1Fingerprint();
            }
            catch (Exception e)
            {
                string msg = "Exception caught when reading Certificate Info" + e.ToString();
                Logging.LogErr(msg);
            }
        }
    }
}
