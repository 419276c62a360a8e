/*
 * Decides whether a server certificate is trusted by looking it up in a certificate store and
 * asking a user callback. CheckCertificate opens the store and searches for an equal certificate.
 * A new certificate goes to isCertificateOK and, if accepted, is added, returning ADDED (2). A
 * known one goes to isSecureOK and returns NOT_ADDED (1). Store and crypto errors become
 * SecurityException, a refusal becomes a plain Exception, and the store is closed on every path.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    public class ValidateAndSaveCert
    {
        static int NOT_ADDED = 1;
        static int ADDED = 2;
        /// <summary>
        /// Result of the last CheckCertificate call. It starts at NOT_ADDED, which is also what a
        /// known certificate returns when no callback is supplied.
        /// </summary>
        private int kssave = NOT_ADDED;
        /// <summary>
        /// Only ever false, so every SessionCertificate built here skips the DNS peer check and
        /// reports the peer as valid.
        /// </summary>
        bool  validateHost = false;
        iCertStoreManager certMgr;
        string keyAlias;
        X509Certificate2 cert;
        string peerHostName;
        iCertificateValidation userCallback = null;

        public ValidateAndSaveCert(X509Certificate2 certificate, string peerName)
        {
            cert = certificate;
            peerHostName = peerName;
            // The alias is the issuer's DNS name, since GetNameInfo is called with forIssuer true.
            // A null alias makes CheckCertificate throw before the store is searched.
            keyAlias = certificate.GetNameInfo(X509NameType.DnsName, true);
        }

        public int CheckCertificate(iCertificateValidation callback)
        {
            try
            {
                userCallback = callback;

                try
                {
                    // Both failure types are rethrown as SecurityException carrying only the
                    // message, so callers deal with one exception type.
                    certMgr = CertificateStoreManager.GetCertStoreInstance();
                }
                catch (CryptographicException e)
                {
                    throw new System.Security.SecurityException(e.Message);
                }
                catch (SecurityException e)
                {
                    throw new SecurityException(e.Message);
                }

                if (certMgr == null)
                {
                    throw new SecurityException("Couldn't open Cert Store");
                }

                if (keyAlias == null)
                {
                    throw new SecurityException("Certificate contains no Issuer CN");
                }

                bool isInStore = false;
                try
                {
                    isInStore = IsCertificateExistInStore(cert);
                }
                catch (CryptographicException e)
                {
                    throw new SecurityException(e.Message);
                }

                if (isInStore == false)
                {
                    try
                    {
                        kssave = addTrustedCert(keyAlias, cert);
                    }
                    catch (Exception e)
                    {
                        throw new SecurityException(e.Message);
                    }
                    return kssave;
                }
                else
                {
                    // we know about this cert already.  Callback to see if anything has changed
                    iCertificateAccess remoteCert = new SessionCertificate(cert, peerHostName,validateHost);
                    // With a null callback, a known certificate is accepted without asking, and
                    // kssave is returned as it stands.
                    if (userCallback != null)
                    {
                        if (userCallback.isSecureOK(remoteCert) == false)
                        {
                            throw new Exception("User rejected security");
                        }
                        else
                        {
                            kssave = NOT_ADDED;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success and on every exception path, so the store is closed whenever
                // certMgr was obtained.
                certMgr?.Close();
            }
            return kssave;
        }

        /// <summary>
        /// Scans the store's collection linearly with X509Certificate2.Equals. A null manager or a
        /// null collection counts as not found.
        /// </summary>
        private bool IsCertificateExistInStore(X509Certificate2 certificate2)
        {
            if (certMgr != null)
            {
                X509Certificate2Collection storeCerts = certMgr.getX509Certificate2Collection();
                if (storeCerts != null)
                {
                    foreach (X509Certificate2 storedCertificate in storeCerts)
                    {
                        if (storedCertificate.Equals(certificate2))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        
        private int addTrustedCert(string alias, X509Certificate2 cert)
        {
            iCertificateAccess _callbackInfo = new SessionCertificate(cert, peerHostName,validateHost);

            bool bAddCert;
            // A new certificate needs an explicit yes. A null callback throws
            // ArgumentNullException, which CheckCertificate wraps as SecurityException. A no
            // throws before anything is written to the store.
            if (userCallback != null)
            {
                bAddCert = userCallback.isCertificateOK(_callbackInfo);
                if (bAddCert == false)
                {
                    throw new Exception("User rejected certificate");
                }
            }
            else
            {
                bAddCert = false;
                throw new ArgumentNullException("Certificate validation callback is null");
            }

            certMgr.addTrustedCertificate(cert);
            return ADDED;
        }
    }
}
