/*
 * Provides two stores for trusted printer certificates behind the same calls: read the collection,
 * add one certificate, and close. The factory hands out the Windows machine store. The XML file
 * store keeps each certificate as Base64 raw data inside a Certificate element under a
 * CertificateStore root. Both stores keep their backing object between calls, so Close should come
 * last. After Close, the Windows store is gone, and the XML store reports no certificates until an
 * add reloads or recreates the file.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
    using System.Xml.Linq;
    using System.Linq;
    using System.Xml.XPath;

	public class CertificateStoreManager
	{
		/// <summary>
		/// Every call creates and opens a new Windows store; the XML file store is never returned
		/// here.
		/// </summary>
		public static iCertStoreManager GetCertStoreInstance()
		{
            return new WindowsCertStoreManager();
		}
	} // endclass CertificateStoreManager

        public class XmlFileCertManager : iCertStoreManager
        {
            private string _xmlFilename;
            private XDocument document;
            const string XML_CERT_STORE_ROOT = "CertificateStore";
            const string XML_CERT = "Certificate";
            const string XML_CERT_ATTR_ISSUED_TO = "IssuedTo";
            const string XML_CERT_ATTR_ISSUED_BY = "IssuedBy";
            const string XML_CERT_ATTR_SUB = "Subject";

            public string Name
            {
                get
                {
                    return _xmlFilename;
                }
            }
            /// <summary>
            /// Any failure to resolve or load the file is swallowed and leaves the document null,
            /// which later reads as an empty store.
            /// </summary>
            public XmlFileCertManager(string xmlFileName)
            {
                _xmlFilename = xmlFileName;

                try
                {
                    string filePath = Path.GetFullPath(xmlFileName);
                    document = XDocument.Load(filePath);
                }
                catch (Exception)
                {
                }
            }
            /// <summary>
            /// Returns null, not an empty collection, when no document is loaded or it holds no
            /// Certificate elements; the collection is created when the first certificate is found.
            /// </summary>
            public X509Certificate2Collection getX509Certificate2Collection()
            {
                X509Certificate2Collection collection = null;
                if (document != null)
                {
                    // Elements on the document matches only the root, so entries are found only
                    // when the root element is named CertificateStore.
                    var item = from obj in document.Elements(XML_CERT_STORE_ROOT).Elements(XML_CERT) 
                               select obj;

                    foreach (var i in item)
                    {
                        // Each Certificate element must carry a Subject attribute, because its
                        // value is read before the certificate text is Base64-decoded.
                        string subName = i.Attribute(XML_CERT_ATTR_SUB).Value;
                        X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(i.Value));

                        if (collection == null)
                        {
                            collection = new X509Certificate2Collection(cert);
                        }
                        else
                        {
                            collection.Add(cert);
                        }
                    }
                }
                return collection;
            }

            /// <summary>
            /// Always returns false, whether the file was extended or created. A null certificate
            /// throws ArgumentNullException before any file is touched.
            /// </summary>
            public bool addTrustedCertificate(X509Certificate2 cert2)
            {
                bool retValue = false;
                if (cert2 == null)
                {
                    throw new ArgumentNullException();
                }
                if (File.Exists(Path.GetFullPath(_xmlFilename)))
                {
                    // Reloading from disk discards the in-memory document, so the saved file is
                    // the disk copy plus this one new entry.
                    document = XDocument.Load(Path.GetFullPath(_xmlFilename));
                    // The false and true flags of GetNameInfo pick the subject's and the issuer's
                    // DNS name for IssuedTo and IssuedBy.
                    document.Root.Add(
                        new XElement(XML_CERT,
                            new XAttribute(XML_CERT_ATTR_ISSUED_TO, cert2.GetNameInfo(X509NameType.DnsName, false)),
                            new XAttribute(XML_CERT_ATTR_ISSUED_BY, cert2.GetNameInfo(X509NameType.DnsName, true)),
                            new XAttribute(XML_CERT_ATTR_SUB, cert2.Subject),
                            new XText(Convert.ToBase64String(cert2.GetRawCertData()))
                            ));

                    document.Save(_xmlFilename);
                }
                else
                {   
                    // With no file yet, a fresh document is built holding the root and this first
                    // certificate, and saving it creates the file.
                    document = new XDocument(
                        new XDeclaration("1.0", "utf-8", "yes"),
                        new XComment("Printer Certificate store file"),

                        new XElement(XML_CERT_STORE_ROOT,
                            new XElement(XML_CERT,
                                new XAttribute(XML_CERT_ATTR_ISSUED_TO, cert2.GetNameInfo(X509NameType.DnsName, false)),
                                new XAttribute(XML_CERT_ATTR_ISSUED_BY, cert2.GetNameInfo(X509NameType.DnsName, true)),
                                new XAttribute(XML_CERT_ATTR_SUB, cert2.Subject),
                                new XText(Convert.ToBase64String(cert2.GetRawCertData()))
                                )
                            ));

                    document.Save(_xmlFilename);
                }
                return retValue;
                
            }
            public void Close()
            {
                document = null;
            }
        }

        /// <summary>
        /// Uses the local machine trusted people store, which keeps the accepted printer certificates
        /// without making them root authorities; adding needs rights to change machine stores.
        /// </summary>
        public class WindowsCertStoreManager : iCertStoreManager
        {
            private X509Store keyStore;

            public WindowsCertStoreManager()
            {
                keyStore = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
                // MaxAllowed opens the store with the highest access the process is granted; Add
                // succeeds only when that access includes writing.
                keyStore.Open(OpenFlags.MaxAllowed);
            }

            public X509Certificate2Collection getX509Certificate2Collection()
            {
                return keyStore.Certificates;
            }

            public bool addTrustedCertificate(X509Certificate2 cert2)
            {
                bool retValue = false;
                keyStore.Add(cert2);
                return retValue;
            }

            public void Close()
            {
                keyStore.Close();
                keyStore = null;
            }

            /// <summary>
            /// Closes the store if Close was never called; after Close the field is null and this
            /// does nothing.
            /// </summary>
            ~WindowsCertStoreManager()
            {
                if (keyStore != null)
                    keyStore.Close();
            }
        }
}
