using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Net;
using Obrefen.Printers.Extensions.Common.Utility;


#if DESKTOP
namespace Microsoft.Samples.Printing.PrinterExtension
{
    public sealed class PrinterPropertyBagUsingLocalSettings_Desktop : IUserPropertyBagSyncer
    {
        static Mutex _FileAccessMutex = new Mutex(false, "VirtPropBagMutex_72AD47256B01");

        private string _propertyBagTemporaryNameEncoded;
        private string _propertyBagNameHashedAndEncoded;
        private PropertyBagTypeEnum _ePropertyBagType;
        private bool _isReadOnly;
        private string _ePropertyBagTypeName;
        private string _propertyBagFilename = null;
        private string _propertyBagStreamsFolderName = null;
        private string _temporaryPropertyBagStreamsFolderName = null;
        private string _propertyBagFullPath = null;

        /// <summary>
        /// Compute the SHA256 hash of the propertyname and encode the 
        /// base64 representation of the hash to make it xml Element Tag friendly.
        /// Example: To create a file where "1-2-2000" is hashed, you
        /// will have to provide both the the original file name(1-2-2000) and
        /// then hash it to get the actual file name.
        /// </summary>
        ///
        /// <param name="input">Input Property which has to be hashed</param>
        ///
        /// <returns>SHASH256 hash of input.</returns>
        private string HashAndEncodeString(string input)
        {
            string encodedHashedString = null;

            if (input != null)
            {
                using (HashAlgorithm sha256Hash = new SHA256CryptoServiceProvider())
                {
                    Byte[] hashBytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(input.ToLowerInvariant()));
                    string hashedStringBase64 = Convert.ToBase64String(hashBytes);
                    encodedHashedString = WebUtility.UrlEncode(hashedStringBase64);
                }
            }
            return encodedHashedString;
        }

        public static PrinterPropertyBagUsingLocalSettings_Desktop GetVirtualUserPropertyBagForIppQueues()
        {
            return new PrinterPropertyBagUsingLocalSettings_Desktop("Obrefen", null , PropertyBagTypeEnum.UserPropertyBag, false);
        }

        public PrinterPropertyBagUsingLocalSettings_Desktop(
            string propertyBagName, string optionalTemporaryPropertyBagName, 
            PropertyBagTypeEnum ePropertyBagType, bool isReadOnly)
        {
            _ePropertyBagType = ePropertyBagType;
            _ePropertyBagTypeName = Enum.GetName(typeof(PropertyBagTypeEnum), ePropertyBagType);
            _propertyBagNameHashedAndEncoded = (propertyBagName != null) ? HashAndEncodeString(propertyBagName) : null;
            _propertyBagTemporaryNameEncoded = (optionalTemporaryPropertyBagName != null) ? WebUtility.UrlEncode(optionalTemporaryPropertyBagName) : null;

            // windows not allowed charl list
            // Path length Limitation
            // The fully qualified file name must be less than 260 characters, and the directory name must be less than 248 characters. 
            // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx#Maximum_Path_Length_Limitation

            //While the file system preserves case when it saves a name,
            //it does not enforce case sensitivity when performing name
            //look-up operations. For this reason you cannot create two
            //files of the same name where only the case of characters
            //is different. 



            // Following is not allowed in file names. Replace it with _
            //: < > * ? / \ |

            // Following is not allowed as file names(case insensitive) : This also applies anywhere in the
            // file name(even if in a subdirectory).

            // CON, PRN, AUX, NUL, COM[1-9], LPT[1 - 9]

            if (_propertyBagTemporaryNameEncoded != null)
            {
                _propertyBagTemporaryNameEncoded = _propertyBagTemporaryNameEncoded.Replace(":", "_");
            }
            

            _temporaryPropertyBagStreamsFolderName = _ePropertyBagTypeName + "_" + _propertyBagTemporaryNameEncoded;

            if (_propertyBagNameHashedAndEncoded != null)
            {
                _propertyBagStreamsFolderName = _ePropertyBagTypeName + "_" + _propertyBagNameHashedAndEncoded;
            }
            else if (_propertyBagTemporaryNameEncoded != null)
            {
                _propertyBagStreamsFolderName = _temporaryPropertyBagStreamsFolderName;
            }

            _propertyBagFilename = _ePropertyBagTypeName + ".xml";
            _propertyBagFullPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Packages\\" + "ObrefenCorp.PrintExperience_f7egpvdyrs2a8" + "\\LocalState\\" + _propertyBagStreamsFolderName + "\\" + _propertyBagFilename;
            _isReadOnly = isReadOnly;
        }

        public string PropertyBagName
        {
            get
            {
                return _propertyBagNameHashedAndEncoded;
            }
        }

        public PropertyBagTypeEnum PropertyBagTypeEnum
        {
            get
            {
                return _ePropertyBagType;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
        }

        Exception NewExceptionForValueNotFoundOrWrongType(string propertyName)
        {
            return new FileNotFoundException(string.Format("Value not found or wrong type for " + _ePropertyBagTypeName + " key, '" + propertyName + "'."));
        }

        void ThrowExceptionIfReadOnly(string propertyName)
        {
            if (_isReadOnly)
            {
                throw new UnauthorizedAccessException(
                    string.Format("Could not write '" + propertyName + "' in " + _ePropertyBagTypeName + " because this property bag is read-only or you do not " +
                    "have sufficient permission to write."
                    ));
            }
        }

        private string MakeElementName(string propertyName, string propertyType)
        {
            string elementName = propertyName + "_" + propertyType.ToLower();
            return elementName;
        }

        void WritePropertyToXmlFile(string propertyName, string propertyType, string propertyValue)
        {
            try
            {
                _FileAccessMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The thread that previously owned the mutex could have
                // terminated without releasing the mutex. We still own
                // the mutex, so treat it the same way as getting it from the
                // first thread that created the mutex.
            }

            try
            {
                if (string.IsNullOrEmpty(_propertyBagFullPath) || !File.Exists(_propertyBagFullPath))
                {
                    //The file may have got deleted or cleared. We will sync again next time we have to write.
                    return;
                }

                string elementName = MakeElementName(propertyName, propertyType);

                string xmlContent = File.ReadAllText(_propertyBagFullPath);
                XDocument xmlDoc = XDocument.Parse(xmlContent);

                bool keyFound = false;
                string encodedElementName = System.Xml.XmlConvert.EncodeLocalName(elementName);
                foreach (var el in xmlDoc.Root.Descendants())
                {
                    if (el.Name.ToString() == encodedElementName)
                    {
                        el.Value = propertyValue;
                        keyFound = true;
                        break;
                    }
                }
                if (!keyFound)
                {
                    xmlDoc.Root.Add(new XElement(encodedElementName, propertyValue));
                }
                // Save
                xmlDoc.Save(_propertyBagFullPath);
            }
            catch (Exception e)
            {
                throw new ApplicationException("Create or Write failed for '" + _propertyBagFilename + "': " + e.Message);
            }
            finally
            {
                _FileAccessMutex.ReleaseMutex();
            }
        }

        bool TryReadPropertyFromXmlFile(string propertyName, string propertyType, out string propertyValue)
        {
            try
            {
                _FileAccessMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The thread that previously owned the mutex could have
                // terminated without releasing the mutex. We still own
                // the mutex, so treat it the same way as getting it from the
                // first thread that created the mutex.
            }

            string propValue = "";
            bool bFileRead = false;

            try
            {
                //Throws file not found exception
                XDocument xmlDoc = XDocument.Load(_propertyBagFullPath);

                string elementName = MakeElementName(propertyName, propertyType);
                string encodedElementName = System.Xml.XmlConvert.EncodeLocalName(elementName);
                foreach (var el in xmlDoc.Root.Descendants())
                {
                    if (el.Name.ToString() == encodedElementName)
                    {
                        propValue = el.Value;
                        break;
                    }
                }

                // If the requested elementName was not found and hence propValue
                // is empty, xml read was still successful because this was not a
                // failure.
                bFileRead = true;
            }
            catch (Exception)
            {
                //The file may have not be found or is corrupt.
                //So, we will ignore this failure to read.
            }
            finally
            {
                    _FileAccessMutex.ReleaseMutex();
            }

            propertyValue = propValue;
            return bFileRead;
        }

        // Since this is a readonly property bag, CPS may check for the existence of <Obrefen/> property bag
        // to determine whether PSA has been setup for this particular printer. If not, CPS will bail out
        // early on a given print job.
        public bool PsaUserPropertyBagExists()
        {
            return File.Exists(_propertyBagFullPath);
        }

        public bool GetBool(string propertyName)
        {
            string propValue;
            if (TryReadPropertyFromXmlFile(propertyName, "bool", out propValue))
            {
                bool result;
                if (bool.TryParse(propValue, out result))
                {
                    return result;
                }
            }
            throw NewExceptionForValueNotFoundOrWrongType(propertyName);
        }

        public byte[] GetBytes(string propertyName)
        {
            string propValue;
            if (TryReadPropertyFromXmlFile(propertyName, "bytes", out propValue))
            {
                if (propValue.Length > 0)
                {
                    var result = Convert.FromBase64String(propValue);
                    return result;
                }
            }
            return null;
        }

        public int GetInt(string propertyName)
        {
            string propValue;
            if (TryReadPropertyFromXmlFile(propertyName, "int", out propValue))
            {
                int result;
                if (Int32.TryParse(propValue, out result))
                {
                    return result;
                }
            }
            throw NewExceptionForValueNotFoundOrWrongType(propertyName);
        }

        public String GetString(string propertyName)
        {
            // When the propertyName is not found in the xml, returning string.empty instead of an exception
            string propValue;
            if (TryReadPropertyFromXmlFile(propertyName, "string", out propValue))
            {
                return propValue;
            }
            return string.Empty;
        }

        public void SetBool(string propertyName, bool value)
        {
            if (_ePropertyBagType == PropertyBagTypeEnum.UserPropertyBag && UserPropertyBagSyncWriter.UpbSyncWriter.IsSyncableProperty(propertyName))
            {
                UserPropertyBagSyncWriter.UpbSyncWriter.SyncBool(propertyName, value);
            }
            else
            {
                ThrowExceptionIfReadOnly(propertyName);
                WritePropertyToXmlFile(propertyName, "bool", value.ToString());
            }
        }

        public void SetBytes(string propertyName, [ReadOnlyArray] byte[] value)
        { 
            if (_ePropertyBagType == PropertyBagTypeEnum.UserPropertyBag && UserPropertyBagSyncWriter.UpbSyncWriter.IsSyncableProperty(propertyName))
            {
                UserPropertyBagSyncWriter.UpbSyncWriter.SyncBytes(propertyName, value);
            }
            else
            {
                ThrowExceptionIfReadOnly(propertyName);
                var encodedBytes = Convert.ToBase64String(value);

                WritePropertyToXmlFile(propertyName, "bytes", encodedBytes);
            }
        }

        public void SetInt(string propertyName, Int32 value)
        {
            if (_ePropertyBagType == PropertyBagTypeEnum.UserPropertyBag && UserPropertyBagSyncWriter.UpbSyncWriter.IsSyncableProperty(propertyName))
            {
                UserPropertyBagSyncWriter.UpbSyncWriter.SyncInt(propertyName, value);
            }
            else
            {
                ThrowExceptionIfReadOnly(propertyName);
                WritePropertyToXmlFile(propertyName, "int", value.ToString());
            }
        }

        public void SetString(string propertyName, String value)
        {
            if (_ePropertyBagType == PropertyBagTypeEnum.UserPropertyBag && UserPropertyBagSyncWriter.UpbSyncWriter.IsSyncableProperty(propertyName))
            {
                UserPropertyBagSyncWriter.UpbSyncWriter.SyncString(propertyName, value);
            }
            else
            {
                ThrowExceptionIfReadOnly(propertyName);
                WritePropertyToXmlFile(propertyName, "string", value.ToString());
            }
        }
        
        public void SyncBool(string propertyName, bool value)
        {
            ThrowExceptionIfReadOnly(propertyName);
            WritePropertyToXmlFile(propertyName, "bool", value.ToString());
        }

        public void SyncBytes(string propertyName, [ReadOnlyArray] byte[] value)
        {
            ThrowExceptionIfReadOnly(propertyName);
            var encodedBytes = Convert.ToBase64String(value);

            WritePropertyToXmlFile(propertyName, "bytes", encodedBytes);
        }

        public void SyncInt(string propertyName, Int32 value)
        {
            ThrowExceptionIfReadOnly(propertyName);
            WritePropertyToXmlFile(propertyName, "int", value.ToString());
        }

        public void SyncString(string propertyName, String value)
        {
            ThrowExceptionIfReadOnly(propertyName);
            WritePropertyToXmlFile(propertyName, "string", value.ToString());
        }

        public void SyncBytesToStream(string propertyName, [ReadOnlyArray] byte[] content)
        {
            throw new NotSupportedException();
        }
    }
}
#endif
