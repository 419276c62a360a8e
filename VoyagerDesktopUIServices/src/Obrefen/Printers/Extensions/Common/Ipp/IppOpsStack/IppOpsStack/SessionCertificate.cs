/*
 * Wraps a server certificate together with the peer name it was presented for, exposing the
 * details that iCertificateAccess offers to a user callback. The constructor can check, once, that
 * the peer's reverse-DNS host name matches the certificate's subject DNS name, and caches the
 * answer for isCertPeerValid. The other members read the certificate on each call.
 * ValidateAndSaveCert builds these objects and hands them to iCertificateValidation.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    public class SessionCertificate : iCertificateAccess
    {
        private string peer;
        X509Certificate2 cert;
        bool validName = true;
        bool validDate = true;

        public SessionCertificate(X509Certificate2 certificate, string peerName, bool testPeer)
        {
            cert = certificate;
            peer = peerName;
            // With testPeer false no DNS lookup runs, and validName keeps its initial true.
            if (!testPeer) return;

            try
            {
                // Some VPN clients (CheckPoint) don't configure reverse DNS for the tunnel device and so IP=>Name doesn't work.
                string peerHost = Dns.GetHostEntry(GetIPAddress(peer)).HostName;

                string certSubject = getSubjectDN();
                // The comparison ignores case. Any exception from either lookup or from reading
                // the name marks the peer invalid instead of propagating.
                validName = peerHost.Equals(certSubject, StringComparison.OrdinalIgnoreCase);
            }
            catch(Exception)
            {
                validName = false;
            }
        }

        /// <summary>
        /// Returns the first IPv4 address the host name resolves to, as text, or an empty string
        /// when only other address families come back.
        /// </summary>
        public string GetIPAddress(string hostname)
        {
            string ip = string.Empty;
            IPAddress[] IPs = Dns.GetHostAddresses(hostname);
            foreach (IPAddress IP in IPs)
            {
                if (IP.AddressFamily.ToString() == AddressFamily.InterNetwork.ToString())
                {
                    ip = IP.ToString();
                    break;
                }
            }
            return ip;
        }

        public string Subject 
        { 
            get { return cert.Subject; }
        }

        public string getSubjectDN()
        {
            return cert.GetNameInfo(X509NameType.DnsName, false);
        }

        public string Issuer
        {
            get { return cert.Issuer; }
        }

        public string getIssuerDN()
        {
            return cert.GetNameInfo(X509NameType.DnsName, true);
        }

        public string NotAfter
        {
            // Formatted with DateTime.ToString in the current culture, so the text is meant for
            // display rather than parsing.
            get { return cert.NotAfter.ToString(); }
        }

        public string NotBefore
        {
            get { return cert.NotBefore.ToString(); }
        }

        public string SerialNumber
        {
            get { return cert.SerialNumber; }
        }

        public string PeerHostName
        {
            get { return peer; }
        }

        private static string ToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("x2"));
            }

            return sb.ToString();
        }

        public string getMD5Fingerprint()
        {
            Md5 md5 = new Md5();
            return md5.Encode(cert.GetRawCertData());
        }

        public string getSHA1Fingerprint()
        {
            // Hashes the raw certificate bytes with SHA-256, which gives 32 bytes and 64 hex
            // characters through ToHexString.
            SHA256 sha1 = SHA256.Create();
            byte[] hash = sha1.ComputeHash(cert.GetRawCertData());
            return ToHexString(hash);
        }

        public bool isCertDateValid()
        {
            try
            {
                // A null certificate counts as out of date. Both bounds are inclusive, and the
                // outcome is also kept in validDate.
                if ((cert != null) && ((DateTime.Now <= cert.NotAfter) && (DateTime.Now >= cert.NotBefore)))
                {
                    validDate = true;
                }
                else
                {
                    validDate = false;
                }
            }
            catch (CryptographicException)
            {
                return validDate = false;
            }
            return validDate;
        }

        public bool isValid()
        {
            bool isvalid = false;
            try
            {
                // Verify builds and checks the chain under the platform's basic policy. A
                // CryptographicException is reported as not valid.
                isvalid = cert.Verify();
            }
            catch (CryptographicException)
            {
                isvalid = false;
            }
            return isvalid;
        }

        public bool isCertPeerValid()
        {
            return validName;
        }
    }
}
