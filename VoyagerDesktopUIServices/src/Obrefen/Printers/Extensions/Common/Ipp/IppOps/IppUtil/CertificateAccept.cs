/*
 * Stores a server certificate and returns an accept decision that was set beforehand. A caller
 * sets Acceptance first; acceptServerCertificate then echoes the peer, subject and issuer to the
 * optional writer, stores the certificate, writes its details and the decision to certinfo.txt,
 * and returns that decision. getCertificateInfo returns the last certificate stored.
 */
using System.IO;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil
{
    public class CertificateAccept : iCertificateAccept
    {
        private iDataOutputWriter dow = null;
        private iCertificateInfo certificateInfo = null;
        /// <summary>
        /// Starts false, so acceptServerCertificate rejects unless Acceptance was set to true
        /// first.
        /// </summary>
        private bool acceptCert = false;

        public CertificateAccept()
        {
        }

        /// <summary>
        /// With this constructor the certificate summary is also printed to dow; the parameterless
        /// one leaves dow null and skips that output.
        /// </summary>
        public CertificateAccept(iDataOutputWriter dow)
        {
            this.dow = dow;
        }

        public bool acceptServerCertificate(iCertificateInfo certificateInfo)
        {
            if (dow != null)
            {
                dow.println("Certificate Info:");
                dow.println("  Peer Host Name - " + certificateInfo.PeerHostName);
                dow.println("  Subject   Name - " + certificateInfo.SubjectDN);
                dow.println("  Issuer    Name - " + certificateInfo.IssuerDN);
            }

            // Must be stored before the file is written, because writeCertificateToFile reads this
            // field; a null certificateInfo throws NullReferenceException at its first property
            // access.
            this.certificateInfo = certificateInfo;

            writeCertificateToFile("certinfo.txt");

            return acceptCert;
        }

        public iCertificateInfo getCertificateInfo()
        {
            return certificateInfo;
        }

        /// <summary>
        /// FileMode.Create overwrites any earlier certinfo.txt, so only the latest certificate is
        /// kept; the relative name resolves against the current directory, and errors opening the
        /// file propagate out of acceptServerCertificate.
        /// </summary>
        private void writeCertificateToFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                DataOutputWriter aFilePrinter = new DataOutputWriter(fs);

                aFilePrinter.println("<CertificateInfo>");
                aFilePrinter.println("  <SubjectDN>" + certificateInfo.SubjectDN + "</SubjectDN>");
                aFilePrinter.println("  <PeerHostName>" + certificateInfo.PeerHostName + "</PeerHostName>");
                aFilePrinter.println("  <IssuerDN>" + certificateInfo.IssuerDN + "</IssuerDN>");
                aFilePrinter.println("  <NotAfter>" + certificateInfo.NotAfter + "</NotAfter>");
                aFilePrinter.println("  <NotBefore>" + certificateInfo.NotBefore + "</NotBefore>");
                aFilePrinter.println("  <SerialNumber>" + certificateInfo.SerialNumber + "</SerialNumber>");
                aFilePrinter.println("  <MD5FingerPrint>" + certificateInfo.MD5Fingerprint + "</MD5FingerPrint>");
                aFilePrinter.println("  <SHA1FingerPrint>" + certificateInfo.SHA1Fingerprint + "</SHA1FingerPrint>");
                aFilePrinter.println("  <DateIsValid>" + certificateInfo.isCertDateValid().ToString() + "</DateIsValid>");
                aFilePrinter.println("  <PeerIsValid>" + certificateInfo.isCertPeerValid().ToString() + "</PeerIsValid>");
                aFilePrinter.println("</CertificateInfo>");
                aFilePrinter.println();
                aFilePrinter.println("<UsetInputAcceptCert>" + acceptCert.ToString() + "</UsetInputAcceptCert>");
                aFilePrinter.flush();
                aFilePrinter.close();
                fs.Close();
            }
        }

        /// <summary>
        /// Write-only, so the decision can only be seen through acceptServerCertificate's return
        /// value or the file.
        /// </summary>
        public bool Acceptance
        {
            set { this.acceptCert = value;}
            
        }

    }
}
