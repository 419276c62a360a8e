using System;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.InteropServices;

using Obrefen.Printers.ProductInformation;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.Extensions.Common.Utility;


namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// Reads go through the reader straight to the property bag, and writes rewrite the whole XML
    /// document under a machine-wide named mutex, so only one writer at a time changes a queue's
    /// properties across processes.
    /// </summary>
    public sealed class ObrefenQueuePropertiesReaderWriter
    {
        internal QueuePropertyBag _queuePropertyBag = null;

        internal ObrefenQueuePropertiesReader _reader = null;

        internal ObrefenQueuePropertiesReaderWriter(QueuePropertyBag queuePropertyBag)
        {
            _queuePropertyBag = queuePropertyBag;
            _reader = new ObrefenQueuePropertiesReader(_queuePropertyBag);
        }

        /// <summary>
        /// This is the minimal document: an XML declaration and an empty ObrefenQueueProperties
        /// root with no property elements.
        /// </summary>
        internal string GetDefaultEmptyObrefenQueuePropertiesXmlString()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><ObrefenQueueProperties></ObrefenQueueProperties>";
        }

        // This one is the publicly accessible version...
        // ...because it's the .xml file that is used to actually store changes between invocations of Add/Remove Printer.
        public string GetObrefenQueuePropertiesXmlString()
        {
            string sRetVal;
            sRetVal = _queuePropertyBag.GetObrefenQueuePropertiesXmlString();  // Unless there is a bug somewhere, should never return null
            return sRetVal;
        }

        // This one is the publicly accessible version...
        // ...because it's the .xml file that is used to actually store changes between invocations of Add/Remove Printer.
        public void SetObrefenQueuePropertiesXmlString(string contents, bool fUpdateChangeCounter)
        {
            try
            {
                try
                {
                    // An AbandonedMutexException still hands ownership to this thread, so the
                    // write goes ahead and the finally block releases the mutex.
                    _writeMutex.WaitOne();
                }
                catch (System.Threading.AbandonedMutexException)
                {
                    // ignored
                }

                _queuePropertyBag.SetObrefenQueuePropertiesXmlString(contents, fUpdateChangeCounter);
                return;
            }
            catch (System.Exception e)
            {
                ObrefenDebug.Assert(false, "Failed to save changes to the Obrefen Queue Properties XML for: " + _queuePropertyBag.PrintQueueName + "\n\n" + e.Message);
            }
            finally
            {
                // This runs even if WaitOne threw something other than AbandonedMutexException; in
                // that case the mutex is not owned and ReleaseMutex throws from here.
                _writeMutex.ReleaseMutex();
            }
        }

        public string BackupObrefenQueuePropertiesToString()
        {
            return GetObrefenQueuePropertiesXmlString();
        }

        public void RestoreObrefenQueuePropertiesFromString(string contents)
        {
            SetObrefenQueuePropertiesXmlString(contents, true); // yes..increment the change counter on a restore since it's the right thing to do 
        }

        /// <summary>
        /// Returns the element's XML as a string without a leading UTF-8 BOM, or an empty string
        /// for null input.
        /// </summary>
        internal string GetRawXMLFromXElement(XElement elementSource)
        {
            if (elementSource == null)
            {
                return "";
            }

            // We have to strip the default UTF-8 BOM added by the XML Writer 
            // because it will make attempts to send our printjob to the driver fail...
            // ...if it persists (due to a bug in the customized System.Printing component).

            XmlWriterSettings ws = new XmlWriterSettings();
            ws.Encoding = Encoding.UTF8;  // this will actually generate the 3-byte marker at the front of the output

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlWriter xw = XmlWriter.Create(memoryStream, ws))
                {
                    elementSource.WriteTo(xw);
                    xw.Flush();
                }

                // The raw UTF-8 bytes are kept here and decoded as UTF-8 once the BOM is skipped.
                byte[] charArrayWithBom = memoryStream.ToArray();

                // strip any incoming BOM before SaveToString() is called.  Just to be safe we check for its existence.

                int iStartingUnicodeCharacter = 0;

                int iLength = charArrayWithBom.GetLength(0);

                byte[] bomMarkerCharArray = { 0xEF, 0xBB, 0xBF };

                // An element always writes at least a few bytes, so indexes 0 to 2 exist; the
                // bytes are compared directly, for example 0xEF against the byte with value 239.
                if (charArrayWithBom[0] == bomMarkerCharArray[0] &&
                    charArrayWithBom[1] == bomMarkerCharArray[1] &&
                    charArrayWithBom[2] == bomMarkerCharArray[2])
                {
                    iStartingUnicodeCharacter = 3;
                    // With a BOM, a 40-byte buffer gives a 37-byte span that starts at index 3.
                    iLength = iLength - 3;
                }
                
                // Return the rest of the string so the BOM is not etched into the .xml file on disk.
                return Encoding.UTF8.GetString(charArrayWithBom, iStartingUnicodeCharacter, iLength);

            }

        }

        private void CommitChangesToObrefenQueueProperties(XElement rootElement, bool fUpdateChangeCounter)
        {

            // The null check only guards against a null return, because GetRawXMLFromXElement
            // returns an empty string rather than null.
            string contents = GetRawXMLFromXElement(rootElement)?.Trim();  
            
            _queuePropertyBag.SetObrefenQueuePropertiesXmlString(contents, fUpdateChangeCounter);
        }
      
 
       
 
  
        public string GetObrefenDeviceSettings()
        {
            return _reader.GetObrefenDeviceSettings();
        }

        public string GetObrefenDeviceSettingValue(string setting)
        {
            return _reader.GetObrefenDeviceSettingValue(setting);
        }


        public string GetObrefenQueuePrePostConfiguration()
        {
            return _reader.GetObrefenQueuePrePostConfiguration();
        }

        public string GetGlobalPrintDriverManualModelOverride(string sSysObjectID)
        {
            return _reader.GetGlobalPrintDriverManualModelOverride(sSysObjectID);
        }

        public string GetRawIpOrHostName()
        {
            return _reader.GetRawIpOrHostName();
        }

        public string GetAutomaticIpOrHostName()
        {
            return _reader.GetAutomaticRawIpOrHostName();
        }

        public string GetFullyQualifiedDomainName()
        {
            return _reader.GetFullyQualifiedDomainName();
        }

        public string GetDeviceSerialNumber()
        {
            return _reader.GetDeviceSerialNumber();
        }

        public string GetDeviceName()
        {
            return _reader.GetDeviceName();
        }

        public bool GetRawIpOrHostNameManuallyOverridden()
        {
            return _reader.GetRawIpOrHostNameManuallyOverridden();
        }

        public string GetSnmpReadCommunityName()
        {
            return _reader.GetSnmpReadCommunityName();
        }

        public string GetJobAccountingRequiredFromUiValue()
        {
            return _reader.GetJobAccountingRequiredFromUiValue();
        }

        public string GetJobAccountingRequiredFromBelmerenValue()
        {
            return _reader.GetJobAccountingRequiredFromBelmerenValue();
        }

        public bool GetSnmpReadCommunityNameManuallyOverridden()
        {
            return _reader.GetSnmpReadCommunityNameManuallyOverridden();
        }

        public string GetSnmpWriteCommunityName()
        {
            return _reader.GetSnmpWriteCommunityName();
        }

        public Obrefen.Printers.ProductInformation.CbrLevelForProductEnum GetCbrLevel()
        {
            return _reader.GetCbrLevel();
        }

        public string GetAutoConfigRegData()
        {
            return _reader.GetAutoConfigRegData();
        }

        public string GetTelemetryData()
        {
            return _reader.GetTelemetryData();
        }

       
  
        public string GetPrintServerResidentTtfFonts()
        {
            return _reader.GetPrintServerResidentTtfFonts();
        }

        public string GetRawIpOrHostnameWithFallbackAndCommunicationEnum(out BidiCommunicationEnum eBidiCommunication)
        {
            return _reader.GetRawIpOrHostnameWithFallbackAndCommunicationEnum(out eBidiCommunication);
        }

        public bool GetGlobalPrintDriver()
        {
            return _reader.GetGlobalPrintDriver();
        }

        public string GetPortInfo()
        {
            return _reader.GetPortInfo();
        }

        /// <summary>
        /// An empty value removes the element, a value equal to the current one writes nothing, and
        /// any other value replaces the element's content with one CDATA node. Returns true only
        /// when the document was committed.
        /// </summary>
        private bool SetObrefenQueueProperty(string key, string contents, bool fUpdateChangeCounter)
        {
            bool wasSet = false;
            try
            {
                try
                {
                    _writeMutex.WaitOne();
                }
                catch (System.Threading.AbandonedMutexException)
                {
                    // ignored
                }

                // The document is read again while the mutex is held, so changes from other
                // processes made since the last read are kept and not overwritten.
                XElement rootElement = _reader.ReadAndParseObrefenQueuePropertiexXmlString();

                // A null value throws here; the catch below turns that into an assert, and the
                // method returns false.
                if (contents.Length > 0)
                {
                    // If existing key does not exist, add a blank element for the key.
                    if (rootElement.Element(key) == null)
                    {
                        rootElement.Add(new XElement(key));
                    }
                    else
                    {
                        // If the existing value for the element is the same as we're trying to set, just return.
                        if (rootElement.Element(key).Value == contents)
                        {
                            // Returning early avoids a rewrite and a change-counter bump when
                            // nothing changed; the finally block still releases the mutex.
                            return wasSet;
                        }
                    }

                    // Add or update the key with new contents.
                    // NOTE: XCData stores encoded and/or embedded invalid XML characters correctly, i.e. unmodified.
                    rootElement.Element(key).RemoveAll();
                    rootElement.Element(key).Add(new XCData(contents));

                    CommitChangesToObrefenQueueProperties(rootElement, fUpdateChangeCounter);

                    // we actually wrote it to the .xml file
                    wasSet = true;
                }
                else // contents.Length == 0
                {
                    if (rootElement.Element(key) != null)
                    {
                        rootElement.Element(key).Remove();

                        CommitChangesToObrefenQueueProperties(rootElement, fUpdateChangeCounter);

                        // we actually wrote it to the .xml file
                        wasSet = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                ObrefenDebug.Assert(false, "Error setting queue property: " + key + "\n\n" + e.Message);
            }
            finally
            {
                _writeMutex.ReleaseMutex();
            }

            return wasSet;
        }

        /// <summary>
        /// Unlike SetObrefenQueueProperty, an empty value is stored as an empty CDATA element
        /// instead of removing the key, and the change counter is always updated even when the
        /// value is unchanged.
        /// </summary>
        private void SetObrefenQueuePropertyAndAllowEmptyValue(string key, string contents)
        {
            try
            {
                try
                {
                    _writeMutex.WaitOne();
                }
                catch (System.Threading.AbandonedMutexException)
                {
                    // ignored
                }

                XElement rootElement = _reader.ReadAndParseObrefenQueuePropertiexXmlString();

                // If the key does not exist, add a blank element for the key.
                if (rootElement.Element(key) == null)
                {
                    rootElement.Add(new XElement(key));
                }

                // Add or update the key with new contents.
                // NOTE: XCData stores encoded and/or embedded invalid XML characters correctly, i.e. unmodified.
                rootElement.Element(key).RemoveAll();
                rootElement.Element(key).Add(new XCData(contents));

                CommitChangesToObrefenQueueProperties(rootElement, true);
            }
            catch (System.Exception e)
            {
                ObrefenDebug.Assert(false, "Error setting queue property: " + key + "\n\n" + e.Message);
            }
            finally
            {
                _writeMutex.ReleaseMutex();
            }
        }
        
        public void SetGlobalPrintDriverManualModelOverride(string sysObjectID, string sInfModelName)
        {
            // Each SysObjectID gets its own key; for example, ID "1.3.6" gives
            // "GlobalPrintDriverManualModelOverride_1.3.6".
            string sOverrideValue = string.Format("GlobalPrintDriverManualModelOverride_{0}", sysObjectID);

            SetObrefenQueueProperty(sOverrideValue, sInfModelName, true);
        }

        // Keep in mind this can be cleared or written to on every other reboot in Windows 7.   
        // Asserting each time it is called will be needed in such instances.
        public void SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData(string ipOrHostName)
        {
            ipOrHostName = IpAddressUtility.UnescapeUrlReadyIpOrHostname(ipOrHostName);
           
            // The old value must be read before the write, so the code can tell a first-time set
            // (old value empty) from a real change of address.
            String oldIpOrHostName = GetRawIpOrHostName();

            bool setAndChanged = SetObrefenQueueProperty("IpOrHostName", ipOrHostName, true);

            // Setting the IpOrHostname this way (DiscoveryWizard) will do simple cleanup of stale data...
            // ...but only if it's different from what was set before (i.e. remove/add printer using same queue name).
            // 
            // Note: we've tried quite a few methods to partition our data without removing everything but this 
            // is the least likely to introduce unexpected behavior.  We don't want our dynamically retrieved data
            // to contaminate or be visible to other copies of our printer (if that's at all possible).
            //
            // If the device is NOT running XSA, and the IpOrHostname has been set by the DiscoveryWIzard, and the SDP page already
            // exists, the SDP page will not be updated at all by PNP-X because it will think everything is up to date since
            // the device's serial number does not change.
            //
            // In the past, we tried forcing an update of PNP-X's state by blasting away the *.cab file on every other successful call
            // to SetRawIpOrHostName().   However, this caused other issues we didn't want to deal with (such as blasting away the printer's greated http:// SDP web page link).
            if (oldIpOrHostName.Length > 0 && setAndChanged) 
            {
                // An empty value removes each key, which is handled by SetObrefenQueueProperty's
                // empty-contents branch.
                SetDeviceName("", true);
                SetDeviceSerialNumber("", true);
                SetFullyQualifiedDomainName("", true);
                SetTelemetryData("", true);
            }

                       
        }

        public void SetAutomaticIpOrHostName(string automaticIpOrHostName)
        {
            automaticIpOrHostName = IpAddressUtility.UnescapeUrlReadyIpOrHostname(automaticIpOrHostName);
            SetObrefenQueueProperty("AutomaticIpOrHostName", automaticIpOrHostName, true);
        }

        // Do not call GetFullyQualifiedDomainName on DNS-SD printers until they get fixed so the attribute is a list or linked list instead of a simple linear array.
        public void SetFullyQualifiedDomainName(string FullyQualifiedDomainName, bool fUpdateChangeCounter)
        {
            SetObrefenQueueProperty("FullyQualifiedDomainName", FullyQualifiedDomainName, fUpdateChangeCounter);
        }

  
        // May be set from BiDi or PNP-X
        public void SetDeviceSerialNumber(string DeviceSerialNumber, bool fUpdateChangeCounter)
        {
            SetObrefenQueueProperty("DeviceSerialNumber", DeviceSerialNumber, fUpdateChangeCounter);
        }

 

        public void SetDeviceName(string DeviceName, bool fUpdateChangeCounter)
        {
            SetObrefenQueueProperty("DeviceName", DeviceName, fUpdateChangeCounter);
        }

      
   

        public void SetRawIpOrHostNameManuallyOverridden(bool ipOrHostNameManuallyOverridden)
        {            
            // Booleans are stored as "1" or "0"; "0" is a non-empty value, so it is stored and not
            // removed.
            SetObrefenQueueProperty("IpOrHostNameManuallyOverridden", ipOrHostNameManuallyOverridden ? "1" : "0", true);
        }

        public void SetSnmpReadCommunityName(string snmpReadCommunityName)
        {
            SetObrefenQueueProperty("SnmpReadCommunityName", snmpReadCommunityName, true);
        }

        public void SetJobAccountingRequiredFromUiValue(string jobAccountingRequiredFromUiValue)
        {
            // The stored key name differs from the method name; readers must use
            // "BelmerenPrintTimePromptValue".
            SetObrefenQueueProperty("BelmerenPrintTimePromptValue", jobAccountingRequiredFromUiValue, true);
        }

        public void SetobAccountingRequiredFromBelmerenValue(string jobAccountingRequiredFromBelmerenValue)
        {
            SetObrefenQueueProperty("BelmerenPrintTimePromptResponse", jobAccountingRequiredFromBelmerenValue, true);
        }
   
        public void SetSnmpReadCommunityNameManuallyOverridden(bool snmpReadCommunityNameManuallyOverridden)
        {
            SetObrefenQueueProperty("SnmpReadCommunityNameManuallyOverridden", snmpReadCommunityNameManuallyOverridden ? "1" : "0", true);
        }

        public void SetSnmpWriteCommunityName(string snmpWriteCommunityName)
        {
            SetObrefenQueueProperty("SnmpWriteCommunityName", snmpWriteCommunityName, true);
        }

        /// <summary>
        /// CBR level uses the allow-empty path, so an empty level is kept as an element instead of
        /// deleting the key.
        /// </summary>
        public void SetCbrLevel(string cbrLevel)
        {
            SetObrefenQueuePropertyAndAllowEmptyValue("CBRLevel", cbrLevel);
        }

        public void SetAutoConfigRegData(string autoConfigRegData, bool fUpdateChangeCounter)
        {
            SetObrefenQueueProperty("AutoConfigRegData", autoConfigRegData, fUpdateChangeCounter);
        }

   
        public void SetTelemetryData(string TelemData, bool fUpdateChangeCounter)
        {
            SetObrefenQueueProperty("TelemetryData", TelemData, fUpdateChangeCounter);
        }


        public void SetObrefenDeviceSettings(string deviceSettings)
        {
            SetObrefenQueueProperty("ObrefenDeviceSettings", deviceSettings, true);
        }

        public void SetObrefenQueuePrePostConfigurationFromXElement(XElement queuePrePostConfigurationElement)
        {
            string queuePrePostConfigurationString = GetRawXMLFromXElement(queuePrePostConfigurationElement);

            SetObrefenQueuePrePostConfiguration(queuePrePostConfigurationString);
        }

        public void SetObrefenQueuePrePostConfiguration(string sObrefenQueuePrePostConfigurationXml)
        {
            SetObrefenQueueProperty("ObrefenQueuePrePostConfiguration", sObrefenQueuePrePostConfigurationXml, true);
        }

        
      
        public void SetPrintServerResidentTtfFonts(string printServerResidentTtfFonts)
        {
            SetObrefenQueueProperty("PrintServerResidentTtfFonts", printServerResidentTtfFonts, true);
        }

        public void SetGlobalPrintDriver(bool isGlobalPrintDriver)
        {
            SetObrefenQueueProperty("GlobalPrintDriver", isGlobalPrintDriver ? "1" : "0", true);
        }

        public void SetPortInfo(string portInfo)
        {
            SetObrefenQueueProperty("PortInfo", portInfo, true);
        }

        /// <summary>
        /// A named mutex is shared by every process on the session or machine that opens the same
        /// name, and it is static, so all instances and queues in this process use the same lock.
        /// </summary>
        private static Mutex _writeMutex = new Mutex(false, "QPBWriteMutex_6ED93BAB-B627-4A97-883E-66D8FE927D6E");
    }
}
