using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using static Microsoft.Samples.Printing.PrinterExtension.PrintSpoolerApi;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// This class is a helper for inspecting, managing, and reacting to,
    /// Obrefen Global Print Drivers whose unique models are based on '.GPD files; these drivers are referred to
    /// as "Global" or "GPD" in casual conversation.
    /// See https://docs.microsoft.com/en-us/windows/win32/printdocs/printing-and-print-spooler-architecture?redirectedfrom=MSDN#global-printer-drivers 
    /// and https://docs.microsoft.com/en-us/previous-versions/windows/hardware/design/dn442319(v=vs.85) 
    /// for further information about the architecture of "Global" rendering print drivers installation architecture.
    /// </summary>
    public class GlobalPrintDriverModelManager
    {
        private String _sPrintQueueName;
        private QueuePropertyBag _queuePropertyBag;
        private Logger _loggerOptional;
        private IPrinterExtensionContext _printeExtensionContext = null;
        private XDocument _xdocXcap = null;


        [DllImport("printui.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern void PrintUIEntryW(IntPtr hwnd, IntPtr hinst, string lpszCmdLine, int nCmdShow);
        public bool IsRemotePrinterConnection { get; }

        private String sReleaseDescColor = "ObrefenFallbackModeColor";
        private String sReleaseDescMono = "ObrefenFallbackModeMonochrome";

        public GlobalPrintDriverModelManager(String printerName, QueuePropertyBag queuePropertyBag,Logger loggerOptional=null)
        {
            _queuePropertyBag = queuePropertyBag;
            _sPrintQueueName = printerName;
            _loggerOptional = loggerOptional;
            IsRemotePrinterConnection = PrintSpoolerApi.IsRemotePrinterConnection(_sPrintQueueName); // remote queues like '\\PrintServerName\PrinterName' have no HKLM settings to manage
        }

        public Boolean LogMessageIfHaveALogger(String msg)
        {
            if (_loggerOptional != null)
            {
                _loggerOptional.LogMessage(msg);
                return true;
            }
            return false;
        }

        public enum BidiDataFlag
        {
            BELMEREN_COLOR,
            BELMEREN_MONO,
            SNMP,
            UNKNOWN,
            // Named by callers (003): a lookup without user interaction, and the enhanced-mode fallbacks.
            BL_NO_USER_INTERACTION,
            BL_ENHANCED_MODE_FAMILIAL_MATCH,
            BL_ENHANCED_MODE_COLOR_FALLBACK
        };

        /// <summary>
        /// Used to encapsulate invocation of 'ForceUpdateofDefaultPrinterForAllInteractiveUsers' logic based on unmanaged 'CoreInterop.dll'.
        /// Please see that function's header comment for more info.
        /// </summary>
        /// <param name="sXgpdPrinterName"></param>
        /// <returns>
        /// Return value is "0" if successful.
        /// </returns>
        delegate int ForceUpdateofDefaultPrinterForAllInteractiveUsersDelegate([In, MarshalAs(UnmanagedType.LPWStr)] String sXgpdPrinterName);

        /// <summary>
        /// Used to encapsulate invocation of 'GetBidiDataViaBelmerenOrSnmp' logic based on unmanaged 'CoreInterop.dll'.
        /// Please see that function's header comment for more info.
        /// </summary>
        /// <param name="sIpOrHostName"></param>
        /// <param name="sSnmpReadCommunityName"></param>
        /// <param name="szSysObjectIdOut_cch256"></param>
        /// <returns>
        /// Returns an integer value with a "BidiDataFlag" coded value with possible meanings:
        ///  BELMEREN_COLOR = 0,
        ///  BELMEREN_MONO = 1,
        ///  SNMP = 2,
        ///  UNKNOWN = 3       
        /// </returns>
        delegate BidiDataFlag GetBidiDataViaBelmerenOrSnmpDelegate(
           [In, MarshalAs(UnmanagedType.LPWStr)] String sIpOrHostName,
           [In, MarshalAs(UnmanagedType.LPWStr)] String sSnmpReadCommunityName,
           [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder szSysObjectIdOut_cch256);

        /// <summary>
        /// Used to encapsulate invocation of 'SetDriverForPrintQueue' logic based on unmanaged 'CoreInterop.dll'.
        /// Please see that function's header comment for more info.
        /// </summary>
        /// <param name="sPrinterName"></param>
        /// <param name="sNewDriverName"></param>
        /// <param name="szLogMessageText_cch512"></param>
        /// <returns>
        /// Returns true if the driver of the print queue was changed.
        /// </returns>
        delegate bool SetDriverForPrintQueueDelegate(
           [In, MarshalAs(UnmanagedType.LPWStr)] String sPrinterName,
           [In, MarshalAs(UnmanagedType.LPWStr)] String sNewDriverName,
           [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder szLogMessageText_cch512);

        /// <summary>
        /// This method makes the switch to the new model (if the printer is determined to be a global driver 
        /// AND a switch is needed), while preserving settings unique
        /// to the device.
        /// </summary>
        /// <param name="sPackageName"></param>
        /// <param name="sIpOrHostName">
        /// Please use the expression ((!String.IsNullOrWhiteSpace(sIpOrHostName)) && (!String.IsNullOrWhiteSpace(sSnmpReadCommunityName)))
        /// to check if all data needed to query the device via network is available. </param>
        /// <param name="sSnmpReadCommunityName">
        /// Please use the expression ((!String.IsNullOrWhiteSpace(sIpOrHostName)) && (!String.IsNullOrWhiteSpace(sSnmpReadCommunityName)))
        /// to check if all data needed to query the device via network is available.
        /// </param>
        /// <param name="forceModelCheck">
        /// Please set this to "false" except when debugging.
        /// </param>
        /// <param name="fGlobalPrintDriverModelChanged"></param>
        /// <param name="sSysObjectIDOut"></param>
        /// <param name="fIsSysObjectIdSupportedModelOut"></param>
        /// <param name="eBidiFlagOut"></param>
        /// <returns>
        /// Returns TRUE on success, FALSE on an error. On return, the following output parameters are set as follows:
        ///    "fGlobalPrintDriverModelChanged" - True if a new GPD model was loaded.
        ///    "sSysOBjectIdOut" - the SysObjectID queried if available, else the empty string.
        ///    "fIsSysObjectIdSupportedModelOut" - True if the SysObjectId is supported by the name of the selected INF model.
        /// </returns>
        public bool SyncAutoModelSelectionIfGlobalPrintDriver(String sPackageName, String sIpOrHostName, String sSnmpReadCommunityName, bool forceModelCheck,
            out bool fGlobalPrintDriverModelChanged, out String sSysObjectIDOut, out bool fIsSysObjectIdSupportedModelOut,out BidiDataFlag eBidiFlagOut)
        {
            return SyncAutoModelSelectionIfGlobalPrintDriverImpl(sPackageName, null, sIpOrHostName, sSnmpReadCommunityName,forceModelCheck, out fGlobalPrintDriverModelChanged,
                        out sSysObjectIDOut, out fIsSysObjectIdSupportedModelOut, out eBidiFlagOut);
        }

        public bool ManuallySetGlobalPrintDriverInfModel(String sPackageName, String sInfModelName, out bool fGlobalPrintDriverModelChanged)
        {
            String sSysObjectIDOut;
            bool fIsSysObjectIdSupportedModelOut;
            BidiDataFlag eBidiFlagOut = BidiDataFlag.UNKNOWN;
            return SyncAutoModelSelectionIfGlobalPrintDriverImpl(sPackageName, sInfModelName, null, null, false, out fGlobalPrintDriverModelChanged,
                        out sSysObjectIDOut, out fIsSysObjectIdSupportedModelOut, out eBidiFlagOut);

        }

        private static String ConvertPrinterNameToSafeFileName(String sPrinterName)
        {
            // Printer names can contain unsafe characters according to here:
            // https://learn.microsoft.com/en-us/windows/win32/printdocs/sharing-a-printer
            // > If you're sharing a printer, a printer name has more restrictions. It can be 
            // >  from 1 through 31 characters long, and it can't have leading or trailing spaces.
            // >  It also can't include the following characters: , / \ : ; " and *, ? < > 
            String sSafeMutexFileName = sPrinterName;
            // Each character is replaced by a comma plus a two-letter code, so the result never
            // holds a path separator. Two different names can still map to the same result. For
            // example, "a:b" becomes "a,CNb", which is also what the literal name "a,CNb" maps to.
            // Both names then share one mutex.
            sSafeMutexFileName = sSafeMutexFileName.Replace("\\", ",BS");
            sSafeMutexFileName = sSafeMutexFileName.Replace("/", ",FS");
            sSafeMutexFileName = sSafeMutexFileName.Replace(":", ",CN");
            sSafeMutexFileName = sSafeMutexFileName.Replace("*", ",AS");
            sSafeMutexFileName = sSafeMutexFileName.Replace("?", ",QM");
            sSafeMutexFileName = sSafeMutexFileName.Replace("\"", ",DQ");
            sSafeMutexFileName = sSafeMutexFileName.Replace("<", ",LT");
            sSafeMutexFileName = sSafeMutexFileName.Replace(">", ",GT");
            sSafeMutexFileName = sSafeMutexFileName.Replace("|", ",PI");
            return sSafeMutexFileName;
        }

        /// <summary>
        /// Creates a mutex for coordinating operations, such as installing, checking, or
        /// repairing an installation, for a Obrefen Global Print Driver queue based on the queue's
        /// name.
        /// </summary>
        /// <param name="sQueueName"></param>
        /// <returns></returns>
        public static Mutex CreateGlobalPrintDriverModelSwitchMutex(String sQueueName)
        {
            String sSafeMutexFileName= ConvertPrinterNameToSafeFileName(sQueueName);

            // The mutex name is derived only from the queue name. Every process that switches
            // models for the same queue waits on the same named kernel object, while different
            // queues never block each other. For example, a queue named "Office\1" maps to the
            // name suffix "Office,BS1".
            String sPrinterMapBehaviorMutexName = "Global\\XgpdModelSwithMutex_4E07C84A-" + "77CB-4EE0-A3F4-B10FDA374063" + sSafeMutexFileName;
            try
            {
                // A mutex created with default security can run into problems when multiple distinctly named
                // print queues are installed at the same time under different accounts, such as
                // NT AUTHORITY/SYSTEM and interactive users.
                // The relaxation of ACLs in the code below lets all authenticated users and
                // administrators share the mutex.
                //
                // Please see the examples at
                //  https://learn.microsoft.com/en-US/dotnet/api/system.threading.mutex.-ctor?redirectedfrom=MSDN&view=net-6.0#System_Threading_Mutex__ctor_System_Boolean_System_String_System_Boolean__
                // for more information.
                bool createdNewMutex = false;
                MutexSecurity mxSec = new MutexSecurity();

                // Full rights to the role 'Builtin\Administrators'
                MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                    MutexRights.FullControl, AccessControlType.Allow);

                mxSec.AddAccessRule(rule);

                // Full rights for authenticated users.
                // The well-known SID is used so the localized name of 'Authenticated Users' is not needed.
                rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                   MutexRights.FullControl, AccessControlType.Allow);

                mxSec.AddAccessRule(rule);
                // The mutex is created unowned (false). The caller must still call WaitOne before
                // working. createdNewMutex is not used, so it makes no difference whether this
                // call created the mutex or opened an existing one.
                return new Mutex(false, sPrinterMapBehaviorMutexName, out createdNewMutex, mxSec);
            }
            catch
            {
                // We didn't need to specially handle this one. The fallback method is good enough.
                return new Mutex(false, sPrinterMapBehaviorMutexName);
            }
        }
    
        private bool SyncAutoModelSelectionIfGlobalPrintDriverImpl(String sPackageName, String sInfModelName, String sIpOrHostName, String sSnmpReadCommunityName, bool forceModelCheck,
            out bool fGlobalPrintDriverModelChanged, out String sSysObjectID, out bool fIsSysObjectIdSupportedModelOut, out BidiDataFlag eBidiFlagOut)
        {
            sSysObjectID = "";
            bool fSuccess = true;
            fGlobalPrintDriverModelChanged = false;
            fIsSysObjectIdSupportedModelOut = false;
            eBidiFlagOut = BidiDataFlag.UNKNOWN;
            try
            {
                if (IsGlobalPrintDriver())
                {
                    using (Mutex mutex = CreateGlobalPrintDriverModelSwitchMutex(_sPrintQueueName))
                    {
                        try
                        {
                            try
                            {
                                // WaitOne has no timeout, so this thread blocks for as long as
                                // another process holds the mutex for this queue.
                                mutex.WaitOne();
                            }
                            catch (AbandonedMutexException)
                            {
                                // Do nothing.
                            }
                            BidiDataFlag eBidiFlag = BidiDataFlag.UNKNOWN;
                            // A caller-supplied model name (the manual path) skips the network
                            // query. sSysObjectID then stays "", and the output flags stay false
                            // and UNKNOWN.
                            if (sInfModelName == null)
                            {
                                sSysObjectID = QueryDeviceForSysObjectIdViaBelmerenOrSnmp(sIpOrHostName, sSnmpReadCommunityName, ref eBidiFlag);
                            }
                            // A switch is attempted only if the device reported a SysObjectID, a
                            // model was given explicitly, or forceModelCheck is set. If the device
                            // query returns "" and nothing forces it, the queue is left untouched.
                            if (((sSysObjectID.Length > 0) || (sInfModelName != null)) || forceModelCheck)
                            {
                                // backup the printer info properties
                                String sBackupPropertiesString = _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.BackupObrefenQueuePropertiesToString();
                                Dictionary<string, string> prevInstallableOptionsActual = _queuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();
                                String sInstallableOptionPinPrintingActual;
                                // TryGetValue leaves the out value null when the key is absent. A
                                // null value later means "nothing to restore" for that option.
                                prevInstallableOptionsActual.TryGetValue("windows-pin-printing", out sInstallableOptionPinPrintingActual);

                                String sInstallableOptionModuleAuthNameActual;
                                prevInstallableOptionsActual.TryGetValue("installable-authentication-module-actual", out sInstallableOptionModuleAuthNameActual);
                                //
                                // choose the model
                                //            
                                if (sInfModelName == null)
                                {

                                    sInfModelName = GetInfModelFromSysObjectID(_sPrintQueueName, sSysObjectID, out fIsSysObjectIdSupportedModelOut, eBidiFlag);
                                    eBidiFlagOut = eBidiFlag;
                                    // A manual override is looked up only when the SysObjectID has
                                    // no supported model. An override is applied only if
                                    // IsInfModelValid finds it in this queue's product data, so an
                                    // override naming a model the driver does not ship is ignored
                                    // and logged.
                                    if (!fIsSysObjectIdSupportedModelOut)
                                    {
                                        ObrefenQueuePropertiesReaderWriter xp = _queuePropertyBag.ObrefenQueuePropertiesReaderWriter;
                                        String sOverrideInfModelName = xp.GetGlobalPrintDriverManualModelOverride(sSysObjectID);
                                        if (sOverrideInfModelName != "")
                                        {
                                            if (IsInfModelValid(_sPrintQueueName, sOverrideInfModelName))
                                            {
                                                sInfModelName = sOverrideInfModelName;
                                                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Manual model override to '" + sOverrideInfModelName + "' found for SysObjectID='" + sSysObjectID + "'.");
                                            }
                                            else
                                            {
                                                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "':Skipping manual model override to '" + sOverrideInfModelName + "' found for SysObjectID='" + sSysObjectID + "' because it is not supported by this driver.");
                                            }
                                        }
                                    }
                                }
                                // SetPrintDriver throws if the native switch fails. The outer
                                // catch then logs the error and returns false, and the properties
                                // captured above are not restored.
                                SetPrintDriver(sInfModelName, out fGlobalPrintDriverModelChanged);
                                if (fGlobalPrintDriverModelChanged)
                                {
                                    //
                                    // If we have queue backup properties, preserve BIDI settings
                                    // These properties which point to CPSI pre/post processes must be cleared out 
                                    // so the CPSI Pre/Post logic doesn't get confused.
                                    // 
                                    if(sBackupPropertiesString.Length>0)
                                    {
                                        // replace the new model defaults with the original configuration, which may include manual bidi changes or 
                                        // bidi configuration from a custom or legacy driver packages.
                                        _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.RestoreObrefenQueuePropertiesFromString(sBackupPropertiesString);

                                        //also clear out pre/post process config to avoid some unexpected issues.
                                        _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration("");

                                        //
                                        // If we have installable options pin printing and CAC, restore overried from custom packages or scripts
                                        // sInagtallableOptionPinPrintingActual, sInstallableOptionModuleAuthNameActual
                                        //
                                        if ((sInstallableOptionPinPrintingActual != null) || (sInstallableOptionModuleAuthNameActual != null))
                                        {
                                            Dictionary<string, string> existingInstallableOptionsActual = _queuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();
                                            String foundValue;
                                            // A saved value is written back only if the new model
                                            // also exposes that option. The option set of the new
                                            // model is never extended with keys it lacks.
                                            if ((sInstallableOptionPinPrintingActual != null) && existingInstallableOptionsActual.TryGetValue("windows-pin-printing", out foundValue))
                                            {
                                                existingInstallableOptionsActual["windows-pin-printing"] = sInstallableOptionPinPrintingActual;
                                            }
                                            if ((sInstallableOptionModuleAuthNameActual != null) && existingInstallableOptionsActual.TryGetValue("installable-authentication-module-actual", out foundValue))
                                            {
                                              existingInstallableOptionsActual["installable-authentication-module-actual"] = sInstallableOptionModuleAuthNameActual;
                                            }
                                            // All options are written back in one call, built from
                                            // the new model's current set with at most these two
                                            // values replaced.
                                            _queuePropertyBag.SetInstallableOptionsUsingReverseEngineering(existingInstallableOptionsActual);
                                        }
                                    

                                        LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Switched queue to '" + sInfModelName + "', and preserved BiDi connection, PIN printing, and CAC settings.");
                                    }
                                    else
                                    {
                                        LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Switched queue to '" + sInfModelName + "'.");
                                    }
                                    
                                }
                            }
                        }
                        catch (Exception except)
                        {
                            LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Exception while checking or switching model: '" + except.Message);
                            fSuccess = false;
                        }
                        finally
                        {
                            // The mutex is released in finally only after WaitOne has returned or
                            // been abandoned. Every path that reaches here owns the mutex.
                            mutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception except)
            {
                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Exception while preparing to check or switch model: '" + except.Message);
                fSuccess = false;
            }
            return fSuccess;
        }

        /// <summary>
        /// A method to check if Obrefen Enhanced Printing is in basic print mode.
        /// The print mode does not make any difference to the printing behavior.
        /// It is used to switch the Port Monitor from PCL XL to PS 
        /// based on a pre-defined criteria.
        /// </summary>
        /// <returns>true if Basic Print Mode, false otherwise</returns>
        public bool IsGlobalPrintDriverInBasicPrintingMode()
        {
            bool isBasicPrintMode = false;
            if (IsGlobalPrintDriver())
            {
                string infModelOnQueue = this.GetInfModelOfDriverInstalledOnQueue();
                string infModelBasicPrintMode = this.GetGlobalPrintDriverBasicPrintingModeModelName();
                // This is an ordinal, case-sensitive string comparison.
                // GetGlobalPrintDriverBasicPrintingModeModelName throws if the product data XML is
                // missing, and that exception is not caught here.
                if(infModelOnQueue == infModelBasicPrintMode)
                {
                    isBasicPrintMode = true;
                }
            }
            return isBasicPrintMode;
        }

        /// <summary>
        /// A method to check if Obrefen Enhanced Printing is in Enhanced Color Mode 
        /// or Enhanced Monochrome Mode.
        /// The print mode does not make any difference to the printing behavior.
        /// It is used to switch the Port Monitor from PCL XL to PS 
        /// based on a pre-defined criteria.
        /// </summary>
        /// <returns>true if Enhanced Color Mode or Enhanced Monochrome Mode, false otherwise</returns>
        public bool IsGlobalPrintDriverInEnhancedColorOrMonochromeMode()
        {
            bool isEcm_Mm = false;
            if (IsGlobalPrintDriver())
            {
                string infModelOnQueue = this.GetInfModelOfDriverInstalledOnQueue();
                string infModelEcmContains = "EnhancedColorMode.gpd";
                string infModelMmContains = "EnhancedMonochromeMode.gpd";

                // Both sides are lowercased, so the match ignores case and finds the file name
                // anywhere in the model string.
                infModelOnQueue = infModelOnQueue.ToLowerInvariant();
                infModelEcmContains = infModelEcmContains.ToLowerInvariant();
                infModelMmContains = infModelMmContains.ToLowerInvariant();
                if (infModelOnQueue.Contains(infModelEcmContains) || infModelOnQueue.Contains(infModelMmContains))
                {
                    isEcm_Mm = true;
                }
            }
            return isEcm_Mm;
        }

        public bool IsGlobalPrintDriver()
        {
            return _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.GetGlobalPrintDriver();
        }
        public bool IsGlobalPrintDriverFlagSetInProductDataXml()
        {
            bool fIsGPD = false;
            try
            {
                String sPrintQueueProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(_sPrintQueueName);
                if (sPrintQueueProductDataXmlFullPath.Length > 0)
                {
                    XDocument xDoc = XDocument.Load(sPrintQueueProductDataXmlFullPath);
                    // The explicit string cast returns null when the element is missing, which
                    // makes the flag false. Any load or parse error is also swallowed and gives
                    // false.
                    string fIsGPDFlag = (string)xDoc.Root.Element("IsGlobalPrintDriver");
                    fIsGPD = fIsGPDFlag == "1";
                }
            }
            catch (Exception)
            {

            }
            return fIsGPD;
        }

        /// <summary>
        /// Check if we actually are running a Global Print driver, based on either the product data XML
        /// or the queue property bag.
        /// Use IsGlobalPrintDriverFlagSetInProductDataXml() if you need to check the product data XML only.
        /// </summary>
        public bool IsGlobalPrintDriverFlagSetInProductDataXmlOrQueuePropertyBag()
        {
            // The XML check runs first and catches its own errors. IsGlobalPrintDriver is
            // evaluated only when the XML check returns false.
            return IsGlobalPrintDriverFlagSetInProductDataXml() || IsGlobalPrintDriver();
        }

        /// <summary>
        /// Returns the Inf model name that should be selected when "basic printing mode" is selected in the property page. 
        /// </summary>
        /// <returns></returns>
        public String GetGlobalPrintDriverBasicPrintingModeModelName()
        {
            String sPrintQueueProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(_sPrintQueueName);
            XDocument xDoc = XDocument.Load(sPrintQueueProductDataXmlFullPath);
            // This chain throws a NullReferenceException if any of the models, PrinterModel or
            // DefaultGlobalPrintDriverInfModel elements is missing. The method has no catch.
            string sInfModelName=(string)xDoc.Root.Element("models").Element("PrinterModel").Element("DefaultGlobalPrintDriverInfModel");
            return sInfModelName;
        }

        /// <summary>
        /// Returns the full path of the product data xml file for the inf model installed on the queue in question. This is
        /// NOT always the full path of the xml that exists for the queue name (a re-registration may be needed)! 
        /// </summary>
        /// <returns></returns>
        public String GetProductDataXmlFileFullPath()
        {
            return PrintSpoolerApi.GetProductDataXmlFullPath(GetInfModelOfDriverInstalledOnQueue());
        }

        /// <summary>
        /// This API reads the 'product.xcp' that is currently installed on a print queue (whether it's a Obrefen driver or not),
        /// and checks to see if an installable option is present, and if so, if a specific value is among the approved list
        /// of values through inspecting the 'product.xcp'
        /// 'policy-constraints-value-possibilities' 
        /// element for that installable option.          
        /// 
        /// For example, if the client provides "email-http-checkbox-adapter-mode-actual" as installable option to use, and 
        /// "anonymous" as the specific installable option value, then the first thing that will happen is the 'product.xcp'
        /// will be inspected for a set of possible values for "email-http-checkbox-adapter-mode" based on the driver for 
        /// the present in the print queue (the call fails if there is no driver installed generally)."
        /// 
        /// If the call returns false, either the value does not exist or is invalid.          
        /// </summary>
        /// <param name="sInstallableOptionActual"></param>
        /// <param name="sInstallableOptionValueToConfirm"></param>
        /// <param name="isOptionConfigurableOut"></param>
        /// <param name="isValueRecognizedOut"></param>
        /// <returns></returns>
        public bool LookUpInstallableOptionInXcap(String sInstallableOptionActual, String sInstallableOptionValueToConfirm, bool autoMapBetweenStackAndSheetPunchUnits, out bool isOptionConfigurableOut, out bool isValueRecognizedOut, out String sInstallableOptionValueMatchedOut)
        {
            isOptionConfigurableOut = false;
            isValueRecognizedOut = false;
            sInstallableOptionValueMatchedOut = null;

            // The name of the "-possible" element is derived from the "-actual" option name. For
            // example, "email-http-checkbox-adapter-mode-actual" becomes
            // "email-http-checkbox-adapter-mode-possible". A name without "-actual" is rejected by
            // the check that follows.
            String sInstallableOptionPossible = sInstallableOptionActual.Replace("-actual", "-possible");
            if(!sInstallableOptionPossible.Contains("-possible"))
            {
                return false;
            }

            XDocument xDocXcap = TryGetXcapForDriverInstalledOnQueue();
            if (xDocXcap == null)
            {
                return false;
            }

            bool fSuccess = true;
            try
            {                   
                // If any element along this path is missing, the chain throws. The catch below
                // then reports failure, not "not configurable".
                var installableOptionPossibleElements = xDocXcap.Root
                    .Element("capabilities-attributes")
                    .Element("installable-options-actual-col-context")
                    .Element(sInstallableOptionPossible)
                    .Descendants()
                    .Select(entry => entry.Value);

                // The option counts as configurable only when more than one descendant value is
                // listed. A single listed value leaves both output flags false while the method
                // still returns true. Count() enumerates the whole query once, and the matching
                // below enumerates it again.
                if (installableOptionPossibleElements.Count() > 1)
                {                    
                    isOptionConfigurableOut = true;
                    // The fuzzy match drops the last 4 characters of both strings. For example,
                    // "2-3-hole-sheet" would not match "2-3-hole-stack" ("sheet" and "stack" are
                    // both 5 letters, so the cut leaves "2-3-hole-s" and "2-3-hole-s", which are
                    // equal). A value shorter than 4 characters makes Substring throw, and the
                    // catch turns that into false.
                    if (autoMapBetweenStackAndSheetPunchUnits && (sInstallableOptionValueToConfirm.Contains("-hole-sheet") || sInstallableOptionValueToConfirm.Contains("-hole-stack")))
                    {
                        //Do fuzzy matching between stack and sheet punch units, because it is a known issue that some printers only enumerate one,
                        //but not the other, producing a costly false negative and user frustration. Since we know that the 'terminal data' terms
                        //behind the values are always the same for this class of options (either 'stack' or 'sheet'), we can match
                        //on everyting except the final 4 terminal characters. The main API can control whether or not to enable this type
                        //matching separately as needed.
                        String sGenericValuetoConfirm = sInstallableOptionValueToConfirm.Substring(0, sInstallableOptionValueToConfirm.Length - 4);//Just the value and NOT the -stack/sheet terminal data.
                        sInstallableOptionValueMatchedOut = installableOptionPossibleElements.Where(value => sGenericValuetoConfirm.Equals(value.Substring(0, value.Length - 4))).FirstOrDefault(); // Take the first value (or none if none match).
                                                                                                                              
                    }
                    else
                    {
                        //Precise matching between requested value and enumerated values for a given value.                    
                        sInstallableOptionValueMatchedOut = installableOptionPossibleElements.Where(value => sInstallableOptionValueToConfirm.Equals(value)).FirstOrDefault(); // Take the first value (or none if none match).
                    }
                    if (sInstallableOptionValueMatchedOut != null)
                    {
                        isValueRecognizedOut = true;
                    }
                }
            }
            catch
            {
                fSuccess=false;
            }
            
            return fSuccess;            
        }

        /// <summary>
        /// Helper method to load up and cache the product.xcp for the dirvero currently installed on the printer queue referenced by this object.
        /// This allows the developer to make repeat calls to specific methods, such as 'LookUpInstallableOptionInXcap()' which rely on this
        /// cache to minimize, repeated overhead querying the xml file from print spooler APIs, file system APIs, etc.
        /// </summary>
        /// <returns></returns>
        public XDocument TryGetXcapForDriverInstalledOnQueue()
        {
            // The cached document is returned without re-reading. If the queue's driver changes
            // during this object's lifetime, the stale Product.xcp is still returned.
            if(_xdocXcap != null)
            {
                return _xdocXcap;
            }
            try
            {
                if (_printeExtensionContext == null)
                {
                    PrintSpoolerApi papi = new PrintSpoolerApi();
                    _printeExtensionContext = papi.GetPrinterExtensionContextObject(_sPrintQueueName);
                }
                IPrinterPropertyBag driverProperties = _printeExtensionContext.DriverProperties; //v.s. _printerProperties
                Stream seResult= new MemoryStream();

                // The MemoryStream assigned above is immediately replaced by the spooler's read
                // stream.
                seResult = _printeExtensionContext.DriverProperties.GetReadStream("Product.xcp"); //v.s. _printerProperties
                _xdocXcap = XDocument.Load(seResult);                
            }
            catch
            { 
                // Failures leave the cache empty; callers treat a null result as "not available".
            }

            return _xdocXcap;
        }
        /// <summary>
        /// Gets the default inf model for the driver installed on the queue that exists as an object off this object.
        /// </summary>
        /// <returns>
        /// If the queue is not found, or on any other failure, "" is returned.
        /// </returns>
        public String GetInfModelOfDriverInstalledOnQueue()
        {
            string  sInfModelName = "";
            try
            {
                DRIVER_INFO_3 spDriverInfo;
                List<String> sRelatedFiles;
                GetDriverInfo3(_sPrintQueueName, out spDriverInfo, out sRelatedFiles);                
                // pName is the driver name, which is used as the INF model name throughout this
                // class.
                sInfModelName =spDriverInfo.pName;
            }
            catch (Exception)
            {
                // Do nothing. The are legacy reasons aplicable to the old x-gpd tests that allow the queue not to be found (e.g, remote printer targets),
                // which is not of interest here.
            }
            return sInfModelName;
        }

        /// <summary>
        /// This method is used to purge stale user-specific default devmodes for a print queue that supports
        /// both GPDs and non-GPDs in different builds.
        /// The builtin printing logic for per-user settings, if not reset at time of driver change,
        /// can end up resulting in an OK switch (or installation) but a non-functional print queue,
        /// because even the builtin platform's "repair" of incompatible user devmodes imperfectly handles
        /// the error scenario.
        /// Importantly, if a devmode is deleted, calling <see cref="RefreshDefaultPrinterSelectionForAllInteractiveUsers"/> afterward reconciles the changed
        /// settings in the registry (if this is not done, the changes may not take effect
        /// until a user logs off, etc).
        /// </summary>
        /// <returns></returns>
        public static String PurgeStaleUserDefaultDevmodesFromGlobalPrintDriverModelSwitches_ForAllPrinterConnections()
        {
            String sLogMessages = "";
            // Every loaded hive under HKEY_USERS is scanned. This includes SIDs and their
            // "_Classes" subkeys, which usually lack the Printers key and are skipped by the null
            // check.
            String[] aAllUsers = Registry.Users.GetSubKeyNames();
            foreach (String aUser in aAllUsers)
            {
                String sUserPrintSettingsPath = aUser + "\\Printers\\Connections"; // note: no leading/trailing backslashes or trailing characters
                try
                {
                    using (RegistryKey rkey = Registry.Users.OpenSubKey(sUserPrintSettingsPath, false))
                    {
                        if (rkey != null)
                        {
                            var aSetting = rkey.GetSubKeyNames();
                            foreach (String s in aSetting)
                            {
                                using (RegistryKey rk = rkey.OpenSubKey(s, true))
                                {
                                    if (rk != null)
                                    {
                                        String sGuidPrinter = (String)rk.GetValue("GuidPrinter", "");
                                        // The connection key names are split on commas. A
                                        // connection stored as ",,Server,Printer" yields index 2 =
                                        // server and index 3 = printer. A key with fewer parts
                                        // throws, and the catch logs the error and moves on to the
                                        // next user.
                                        var aQueueNameParts = s.Split(new char[] { ',' });
                                        String serverPrintersPath = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Print\\Providers\\Client Side Rendering Print Provider\\Servers\\" +aQueueNameParts[2]+"\\Printers\\" + sGuidPrinter + "\\DsSpooler";
                                        RegistryKey subKey = Registry.LocalMachine.OpenSubKey(serverPrintersPath);
                                        if (subKey != null)
                                        {
                                            // A missing driverName value casts to null, and
                                            // .Length then throws. That throw is logged, and the
                                            // remaining connections for that user are skipped.
                                            String sCorrectDriverInf = (String)subKey.GetValue("driverName");
                                            if (sCorrectDriverInf.Length > 0)
                                            {
                                                String sCompareToDriverInfAfterLastModelSwitch = (String)rk.GetValue("xrLastInfDriverModel", "");
                                                // The DevMode value is deleted only when a previous
                                                // driver model was recorded and it differs from the
                                                // current one. On the first run the model is only
                                                // recorded, and nothing is deleted.
                                                if ((sCompareToDriverInfAfterLastModelSwitch.Length > 0) && (sCorrectDriverInf != sCompareToDriverInfAfterLastModelSwitch))
                                                {
                                                    rk.DeleteValue("DevMode", false);
                                                    if (sLogMessages.Length > 0)
                                                    {
                                                        sLogMessages += ", ";
                                                    }
                                                    sLogMessages += String.Format("Deleted a stale user default devmode for //{0}//{1} because the model changed", aQueueNameParts[2], aQueueNameParts[3]);
                                                }
                                                // Update the flag after doing the work, so we only do the work if the last known INF name changed.
                                                rk.SetValue("xrLastInfDriverModel", sCorrectDriverInf);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                   if (sLogMessages.Length > 0)
                    {
                        sLogMessages += ", ";
                    }
                    sLogMessages += String.Format("Failed purging stale user devmodes for connections: {0}", e.ToString());
                }
            }
            return sLogMessages;
        }
        public void PurgeStaleUserDefaultDevmodesFromGlobalPrintDriverModelSwitches_ForLocallyInstalledPrinter()
        {
            String[] aAllUsers = Registry.Users.GetSubKeyNames();
            foreach (String aUser in aAllUsers)
            {
                // Printing settings the user has opted in to using will cause problems if not reset at time of driver change.
                List<String> lUserPrintSettingsPaths = new List<String> { // note: no leading/trailing backslashes or trailing characters
                     aUser + "\\Printers\\DevModePerUser", // devmode for all print queues
                     aUser +"\\Printers\\DevModes2", // In this context, devmode just for this print queue
                     aUser + "\\Printers\\Settings" }; // In this context, devmode just for this print queue
                foreach (String sUserPrintSettingsPath in lUserPrintSettingsPaths)
                {
                    try
                    {
                        using (RegistryKey rkey = Registry.Users.OpenSubKey(sUserPrintSettingsPath, true))
                        {
                            if (rkey != null)
                            {
                                // The per-user value is named after the local queue. DeleteValue
                                // with false does nothing when the value is absent.
                                rkey.DeleteValue(_sPrintQueueName, false);
                                // The key is closed explicitly here. The using block also disposes
                                // it, and a second close does nothing.
                                rkey.Close(); // necessary for reconciliation below to take effect for legacy in-box drivers
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // It is okay to have not yet initialized these registry settings or have already cleaned them up. 
                    }
                }
            }
        }


        public void RefreshDefaultPrinterSelectionForAllInteractiveUsers()
        {
            try
            {
                String sAssemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                String sUnmanagedDll = System.IO.Path.Combine(sAssemblyPath, BuildTimeData.sCoreInteropDll);
                using (UnmanagedLibrary modelRegistryLibrary = new UnmanagedLibrary(sUnmanagedDll, true))
                {
                    var appHelperFunctor = modelRegistryLibrary.GetUnmanagedFunction<ForceUpdateofDefaultPrinterForAllInteractiveUsersDelegate>("ForceUpdateofDefaultPrinterForAllInteractiveUsers");
                    if (appHelperFunctor != null)
                    {
                        // The native result code is read but never checked.
                        int result = appHelperFunctor(_sPrintQueueName);
                    }
                }

            }
            catch (Exception e)
            {
                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Exception while resetting incompatible user default devmodes following model switch: '" + e.Message);
            }
        }

        private void SetPrintDriver(String sDriverName, out bool fGlobalPrintDriverModelChangedOut) /* Only sets Print $ Driver*/
        {
            bool fPrintDriverChanged = false;
            // Remote connections (names like \\Server\Printer) are never switched here. The output
            // flag then stays false.
            if (!IsRemotePrinterConnection) // have no HKLM settings to manage
            {   
                bool dwordFound = false;
                //Automatically handle bad states, such as a missing file in the driver store, a bad download from the internet, etc, which can cause the device to 'get stuck' 
                //in the Microsoft Basic PCL/PS driver.
                uint dwLastSwitchResult = 0;
                try
                {
                    // xModelSwitchResult is treated as 0 after a failed switch. When the value is
                    // missing or the read throws, dwordFound stays false and no retry logic runs.
                    dwordFound = PrintSpoolerApi.GetPrinterDataDword(_sPrintQueueName, "xModelSwitchResult", out dwLastSwitchResult);
                }
                catch (Exception except)
                {
                    LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Exception while attempting to read 'xModelSwitchResult': " + except.Message);
                }

               
                String sCurrentInfModel = GetInfModelOfDriverInstalledOnQueue();
                // If the model already differs from the target, a plain switch is attempted, which
                // also serves as the retry.
                if (sCurrentInfModel != sDriverName)
                {
                    if (dwordFound && (dwLastSwitchResult == 0))
                    {
                        LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': ** Last switch failed, so this may be a retry. Change from: '" + sCurrentInfModel + "' to: '" + sDriverName + "'.");

                    }

                    SetPrintDriver_Impl(sDriverName, out fPrintDriverChanged); // try directly
                }
                else
                {
                    // The model name already matches the target, but the last switch was recorded
                    // as failed. The queue may be half-installed, so it is switched away to the
                    // basic model and back again to force a reinstall.
                    if (dwordFound && (dwLastSwitchResult == 0))
                    {

                        LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': ** Last switch failed. Will switch to fallback and then retry the switch to repair: '" + sCurrentInfModel + "' to: '" + sDriverName + "'.");
                        String sFallbackInfModel = GetGlobalPrintDriverBasicPrintingModeModelName();
                        // If this switch fails, SetPrintDriver_Impl throws. The line after it is
                        // only reached when fPrintDriverChanged is true, or when the fallback
                        // model already matches.
                        SetPrintDriver_Impl(sFallbackInfModel, out fPrintDriverChanged);
                        if (!fPrintDriverChanged) // We can't set it to the fallback mode, we cannot repair by setting to fallback and restoring.
                        {
                            LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': ** Retry/repair FAILED while trying to revert to fallback.");
                        }
                        else// if we can revert to fallback, it is worth trying to see if the original intent can be restored on this attempt.
                        {
                            // There is a one-second pause between the two switches. This call
                            // blocks while holding the queue mutex.
                            Thread.Sleep(1000); // give the printspooler a second to clean up, and hopefully for the user to try again in any interactive session, new printui, etc. 
                            // If this second switch fails, SetPrintDriver_Impl throws before the
                            // failure message below is logged.
                            SetPrintDriver_Impl(sDriverName, out fPrintDriverChanged);
                            if (fPrintDriverChanged)
                            {
                                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': ** Retry/repair succeeded.");
                            }
                            else
                            {
                                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': ** Retry/repair FAILED.");
                            }
                        }

                    }
                }
            }
            fGlobalPrintDriverModelChangedOut = fPrintDriverChanged;
        }


        private void SetPrintDriver_Impl(String sDriverName, out bool fGlobalPrintDriverModelChangedOut) /* Only sets Print $ Driver*/
        {
            fGlobalPrintDriverModelChangedOut = false;
 
            String sCurrentInfModel = GetInfModelOfDriverInstalledOnQueue();
            // When the requested model already matches, this method returns without changes or
            // side effects, and the output flag stays false.
            if (sCurrentInfModel != sDriverName)
            {
                LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Requesting change from: '" + sCurrentInfModel + "' to: '" + sDriverName + "'.");
                bool switchResult = false;
                try
                { 
                    String sAssemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    String sUnmanagedDll = System.IO.Path.Combine(sAssemblyPath, BuildTimeData.sCoreInteropDll);
                    using (UnmanagedLibrary modelRegistryLibrary = new UnmanagedLibrary(sUnmanagedDll, true))
                    {                
                    var appHelperFunctor = modelRegistryLibrary.GetUnmanagedFunction<SetDriverForPrintQueueDelegate>("SetDriverForPrintQueue");
                    if (appHelperFunctor != null)
                    { 
                        // The capacity of 512 matches the native function's _cch512 output buffer.
                        StringBuilder sLogMessageText=new StringBuilder(512);
                        switchResult = appHelperFunctor(_sPrintQueueName, sDriverName,sLogMessageText);
                        LogMessageIfHaveALogger("==== X-GPD: " +sLogMessageText.ToString());
                    }
                    }
                }
                catch (Exception except)
                {
                    LogMessageIfHaveALogger("==== X-GPD: '" + _sPrintQueueName + "': Exception while attempting to switch INF model to '" + sDriverName + "': " + except.Message);
                }
                // Failures from the native call are caught above, but they leave switchResult
                // false. They then end in the exception below, not in a silent return.
                if (switchResult)
                {
                    fGlobalPrintDriverModelChangedOut = true;                       
                    // The per-user devmodes are purged before the refresh, so that the
                    // reconciliation sees the deleted values.
                    PurgeStaleUserDefaultDevmodesFromGlobalPrintDriverModelSwitches_ForLocallyInstalledPrinter(); // clean out settings that could interfere with print functionality, especially for legacy drivers (e.g, "Context").
                    RefreshDefaultPrinterSelectionForAllInteractiveUsers(); // make the driver change take effect immediately by reconciling settings for all users with the above change.
                }
                else
                {
                    throw new ApplicationException(string.Format("Failed to change model from '{0}' to '{1}' for '{2}'.",sCurrentInfModel, sDriverName, _sPrintQueueName)); // We do more than the user via printui.exe command, so we report the error message.
                }
            }
        }

        /// <summary>
        /// Will query BiDi data.
        /// </summary>
        /// <param name="sIpOrHostName"></param>
        /// <param name="sSnmpReadCommunityName"></param>
        /// <param name="eBidiFlag">A detailed indication of how the query was serviced, if conclusively determinable, else BidiDataFlag.UNKNOWN.</param>
        /// <returns>The SysObjectID reported by the device, or the empty string.</returns>
        public String QueryDeviceForSysObjectIdViaBelmerenOrSnmp(String sIpOrHostName, String sSnmpReadCommunityName, ref BidiDataFlag eBidiFlag)
        {
            //
            // Output string intentionally allocated 255 chars to allow the logic in the managed RPM and driver
            //  extension code to manage the string without issues. Increase the size to avoid buffer overruns, which
            //  will certainly fail given COM-style checking, but the memory should  ideally also be increased so the actual
            //  raw data can be passed to initiate a more complex logic flow pairing GPDs with dynamically loadable option sets.
            //
            String sAssemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String sUnmanagedDll = System.IO.Path.Combine(sAssemblyPath, BuildTimeData.sCoreInteropDll);
            // Here the capacity is 255, although the parameter name suggests 256. The native side
            // writes into this buffer.
            StringBuilder szSysObjectID_cch256 = new StringBuilder(255);
            using (UnmanagedLibrary modelRegistryLibrary = new UnmanagedLibrary(sUnmanagedDll, true))
            {
                var appHelperFunctor = modelRegistryLibrary.GetUnmanagedFunction<GetBidiDataViaBelmerenOrSnmpDelegate>("GetBidiDataViaBelmerenOrSnmp");
                // If the export is missing, the returned functor is null and this call throws.
                // Unlike the other native calls, nothing here catches the exception; it is caught
                // by the caller.
                eBidiFlag =appHelperFunctor(sIpOrHostName, sSnmpReadCommunityName, szSysObjectID_cch256);
            }
            return szSysObjectID_cch256.ToString();
        }

        /// <summary>
        /// Helper method to convert from the underlying XML of our 'builds' database resource to a list of the printer driver IDs
        /// (GUIDs encoded in strings, in upper case) found within its 'Product' elements.
        /// Note that errors may be encountered if the underlying contents of the XmlDocument objec passed as input are inconsistent.
        /// The actual contents of the file are recorded as a resource within the Visual Studio project instead of being
        /// hardcoded within the method itself.
        /// </summary>
        /// <param name="xDocPrinterDriverIDs"></param>
        /// <returns></returns>
        private static List<string> GetPrinterDriverIdToDriverNameMappingsFromGuidsDatabase(XDocument xDocPrinterDriverIDs)
        {
            List<String> retList = new List<String> {};
            try
            {
                var allEnclosingElements = from anElement in xDocPrinterDriverIDs.Descendants()
                    where (anElement.Name == "Product")
                    select anElement;               
                // Now drill-down one level further, to get elements within our enclosing element.

                foreach (XElement anEnclosingElement in allEnclosingElements)
                {
                    var inspectedElements = from anElement in anEnclosingElement.Descendants()
                        where (anElement.Name == "PrinterDriverID")
                        select anElement;
                    foreach (XElement anInspectedElement in inspectedElements)
                    {
                        // Making the in-memory representation of these links uppercase allows the code
                        // to avoid toupper() when actually checking.
                        String sPrinterDriverID = anInspectedElement.Attribute("Value").Value.ToUpperInvariant();
                        retList.Add(sPrinterDriverID);
                    }
                }
            }
            catch (Exception)
            {
                // Just ignore elements it was not possible to report on.
            }
            return retList;
        }

        private bool IsInstalledGPDProductSupportInDesktopApp(String sPrinterDriverID)
        {
            try
            {
                // Open the database describing print drivers.
                XDocument xDocPrinterDriverIDs; // Object to hold the contents of the file.

                // The resource name must match the embedded BuildPackageGUIDs.xml exactly. If the
                // resource is missing, the stream is null, and the load throws into the catch
                // below, which returns false.
                using (Stream stProductDataXml = Assembly.GetExecutingAssembly().GetManifestResourceStream("Microsoft.Samples.Printing.PrinterExtension.BuildPackageGUIDs.xml"))
                {
                    XmlReader xmlReader = XmlReader.Create(stProductDataXml);
                    // Just open the Xml doc, without any validation, which isn't needed in this scenario.
                    xDocPrinterDriverIDs = XDocument.Load(xmlReader);
                }
                List<String> defaultPrinterDriverIDs = GetPrinterDriverIdToDriverNameMappingsFromGuidsDatabase(xDocPrinterDriverIDs);

                // Check the list to see if the required driver ID is present
                return defaultPrinterDriverIDs.Where((key) => key.ToLower().Equals(sPrinterDriverID.ToLower())).Any();
            }
            catch (Exception except)
            {
                LogMessageIfHaveALogger("==== X-GPD: '" + sPrinterDriverID + "': Exception while checking the GUIDs packages with installed products GUID: '" + except.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks if an inf model is valid based on the
        /// provided queue name by inspecting the product.
        /// </summary>
        /// <param name="sGlobalPrintDriverQueueName"></param>
        /// <param name="sInfModel"></param>
        /// <returns>true if the inf model is supported, false otherwise</returns>
        public bool IsInfModelValid(String sGlobalPrintDriverQueueName, String sInfModel)
        {
            bool isSupported = false;
            string sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sGlobalPrintDriverQueueName);
            XDocument xDoc = XDocument.Load(sProductDataXmlFullPath);
            // A model is valid if any SysObjectIds descendant names it in InfModel and also has a
            // DisplayName attribute. Entries without a DisplayName do not count.
            var infModelMatchElement = from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                       where (sInfModel.Equals((string)anElement.Attribute("InfModel")))
                                       select (string)anElement.Attribute("DisplayName");
            var displayName = infModelMatchElement.FirstOrDefault();
            if(displayName != null)
            {
                isSupported = true;
            }
            return isSupported;
        }

        /// <summary>
        /// Returns the Inf model name that supports the sysObjectID provided as a paramater.
        /// </summary>
        /// <param name="sGlobalPrintDriverQueueName">The name of the Print Queue as recorded in the system configuration.</param>
        /// <param name="sSysObjectID">The ISO SysObjectID recorded for this device.</param>
        /// <returns>
        /// Inf model supporting the passed sysObjectId.
        ///</returns>
        public String GetInfModelFromSysObjectID(String sGlobalPrintDriverQueueName, String sSysObjectID, out bool fIsSysObjectIdSupportedModel, BidiDataFlag eBidiFlag = BidiDataFlag.UNKNOWN)
        {
            fIsSysObjectIdSupportedModel = false;
            String sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sGlobalPrintDriverQueueName);

            XDocument xDoc = XDocument.Load(sProductDataXmlFullPath);
            String sMatchingModel = null;
            String sPrinterDriverID = String.Empty;
            if (sSysObjectID.Length > 0)
            {

                // Note we pad the sSysObjectID with a '.', otherwise, "\.2549" would be matched against the 2549.2549 entry as well, which is
                // incorrect. This ensures the sysObjectID must match exactly up to and to including the '.' characters, the most generic substring
                // needed to identify.
                sPrinterDriverID = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                    where ((anElement.IsEmpty == false) && ((sSysObjectID + ".").StartsWith(((string)anElement) + ".", StringComparison.InvariantCulture)))
                                    select (string)anElement.Attribute("PrinterDriverID")).FirstOrDefault();
                // A SysObjectID match counts only if its PrinterDriverID is also listed in the
                // embedded build database. Otherwise the device falls through to the BiDi-based
                // fallback below.
                if ((!string.IsNullOrEmpty(sPrinterDriverID)) && IsInstalledGPDProductSupportInDesktopApp(sPrinterDriverID))
                {
                    // The same query is run again to read InfModel. It returns the first matching
                    // element, which is the same element that supplied the PrinterDriverID.
                    sMatchingModel = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                      where ((anElement.IsEmpty == false) && ((sSysObjectID + ".").StartsWith(((string)anElement) + ".", StringComparison.InvariantCulture)))
                                      select (string)anElement.Attribute("InfModel")).FirstOrDefault();
                }
                else
                {
                    sMatchingModel = null;
                }
            }
            // Exit above if we already have a match.
            if (sMatchingModel != null)
            {
                fIsSysObjectIdSupportedModel = true;
            }
            // Contextual model selection if no match was found above, that is, if a match was not found for a Obrefen device that is a known entity in this build, but whose vendor OID does not match.
            if (sMatchingModel == null )
            {
                // This value is read but not used in the selection below.
                String sDeviceTypeReleaseDescriptorFromXdmClabs = (string)xDoc.Root.Element("ReleaseDescriptorNoSpaces");

                switch (eBidiFlag)
                {
                    case BidiDataFlag.BELMEREN_COLOR:
                        sMatchingModel = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                          where (sReleaseDescColor.Equals((string)anElement.Attribute("ReleaseDescriptor")))
                                          select (string)anElement.Attribute("InfModel")).FirstOrDefault();
                        break;

                    case BidiDataFlag.BELMEREN_MONO:
                        sMatchingModel = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                          where (sReleaseDescMono.Equals((string)anElement.Attribute("ReleaseDescriptor")))
                                          select (string)anElement.Attribute("InfModel")).FirstOrDefault();
                        break;

                    // SNMP and UNKNOWN both get the queue's default model. If the color or mono
                    // queries find no entry, sMatchingModel stays null.
                    default:
                        // No model match found for this vendor's released SysObjectID (including SNMP queries), so fall back to the default model.
                        // Let the matching above determine if an OID is supported, and let this fallback generically apply to all devices behind the failed match as a default.
                        sMatchingModel = (string)xDoc.Root.Element("models").Element("PrinterModel").Element("DefaultGlobalPrintDriverInfModel");
                        break;
                }
            }
            return sMatchingModel;
        }

        /// <summary>
        /// Returns the Inf model name that supports the xml attribute 'DisplayName', typically a field in xml containing
        /// xml elements parsed directly from product.xml of a dynamically loadable option (DLO) set, e.g, product2.xml, to name one possible value.
        /// In short, given the model name of a print device supported by our print models, return the .inf associated with installing a supported driver
        /// for that device.
        ///
        /// </summary>
        /// <param name="sGlobalPrintDriverQueueName">The name of the Print Queue as recorded in the system configuration.</param>
        /// <param name="sModelDisplayName">model name to search for corresponding to a synchronized .inf file on the system providing support.</param>
        /// <returns>
        /// Inf model supporting the target printer model.
        /// If a matching model name is not found, the default model name for the print queue is returned as a fallback.
        ///</returns>
        public String GetGlobalPrintDriverInfModelFromModelDisplayName(String sGlobalPrintDriverQueueName, String sModelDisplayName)
        {
            String sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sGlobalPrintDriverQueueName);
            XDocument xDoc = XDocument.Load(sProductDataXmlFullPath);
            String sMatchingInfModelFileName = "";
            if (sModelDisplayName.Length > 0)
            {
                sMatchingInfModelFileName = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                            where ((String)anElement.Attribute("DisplayName") == sModelDisplayName)
                                            select (string)anElement.Attribute("InfModel")).FirstOrDefault();
            }
            // A display name of "" leaves the result as "", not null, so the default model is not
            // used, and the method returns "".
            if (sMatchingInfModelFileName == null)
            {
                sMatchingInfModelFileName = (string)xDoc.Root.Element("models").Element("PrinterModel").Element("DefaultGlobalPrintDriverInfModel");
            }
            return sMatchingInfModelFileName;
        }

        /// <summary>
        /// Returns the best possible value for a display name for a given inf model name, taken from the 'DisplayName' attribute of the first
        /// matching entry in the product data xml, or from its 'ModelName' if no entry matches. The value returned should be suitable for display
        /// to an end user. If no suitable name is found, the inf model name itself is returned.
        /// </summary>
        /// <param name="sGlobalPrintDriverQueueName"></param>
        /// <param name="sInfModelName"></param>
        /// <returns></returns>
        public static String GetGlobalPrintDriverDisplayNameForMatchingXmlConfig(String sGlobalPrintDriverQueueName, String sInfModelName)
        {
            // Any exception, for example a missing XML file, returns the INF model name unchanged.
            String sDisplayNameToReturn = sInfModelName; // Start with the inf model name to exploit any failure mode handling.
            try
            {
                String sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sGlobalPrintDriverQueueName);
                XDocument xDoc = XDocument.Load(sProductDataXmlFullPath);
                String sMatchingFriendlyName = "";
                if (sInfModelName.Length > 0)
                {
                    sMatchingFriendlyName = (from anElement in xDoc.Root.Element("models").Element("PrinterModel").Element("SysObjectIds").Descendants()
                                             where ((String)anElement.Attribute("InfModel") == sInfModelName)
                                             select (string)anElement.Attribute("DisplayName")).FirstOrDefault();
                }

                // If no entry matched, fall back to the model name of the product data xml.
                if (sMatchingFriendlyName == null)
                {
                    sMatchingFriendlyName = (string)xDoc.Root.Element("models").Element("PrinterModel").Element("ModelName");
                }
                // Names containing "Obrefen Enhanced Mode" and empty names are rejected, which
                // keeps the INF model name. A missing ModelName is null and throws here, which is
                // also caught.
                if ((sMatchingFriendlyName.Contains("Obrefen Enhanced Mode")==false) &&(sMatchingFriendlyName.Length>0))
                {
                    sDisplayNameToReturn = sMatchingFriendlyName;
                }
            }
            catch (Exception)
            {

                //Do nothing
            }
            return sDisplayNameToReturn;
        }

        /// <summary>
        /// Returns true if a given string is formated with an arc identifer noting the source of the identifier to match
        /// expectations form a Obrefen Sys Object ID, or the more general category of ISO identifiers for a private enterpise
        /// or organization.
        /// This check does not validate the remainder of the identifier (e.g. - 4.11.3.6.1.4.1.253.xx.xx.xx...).
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public Boolean IsSysObjectID(String sString)
        {

            // This is only a literal prefix test. "1.3.6.1.4.11.3.6.1.4.10" would also pass,
            // because no component boundary is checked.
            bool fIsSysObjectID = sString.StartsWith("1.3.6.1.4.11.3.6.1.4.1", StringComparison.InvariantCulture);
            return fIsSysObjectID;
        }

        /// <summary>
        /// Same as IsSysObjectID, but checks for a string which starts with the private enterprise and organization number for Obrefen specifically (253).
        /// This check does not validate the remainder of the identifier (e.g. - 4.11.3.6.1.4.1.253.xx.xx.xx...).
        /// This method is deprecated.
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public Boolean IsObrefenSysObjectID(String sString)
        {
            bool fIsObrefenSysObjectID = sString.StartsWith("1.3.6.1.4.11.3.6.1.4.1.253", StringComparison.InvariantCulture);
            return fIsObrefenSysObjectID;
        }


        /// <summary>
        /// This method is to be used in the repair workflow ONLY to force the value of the 'ObrefenGlobalPrintDriver'
        /// property within the queue property bag to synchronize with the state of the mode, as recorded in a machine readable
        /// means in the underlying model's xml file. This should not be used to 'convert' the model from GPD to in-box or vice versa,
        /// because if the state ultimately is not saved, a mismatch could readily occur. To be an effective hueristic, this is intended to be 
        /// used only after the queue/peristence check and other security checks have fully resolved, and this technique is known to be set appropriately from 'ground truth'.
        /// Please implement furhter checks on your platform to ensure only elevated (admin) callers call this method.
        /// </summary>
        /// <returns></returns>
        public bool FixUpGlobalPrintDriverFlagInQueuePropertyBagAfterManualDriverChangeUncommitted()
        {
            bool fResult = false;
            bool fIsGPD_XML = IsGlobalPrintDriverFlagSetInProductDataXml();
            bool fIsGPD_QUEUE_PBAG = _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.GetGlobalPrintDriver();
            // The property bag is written only when it disagrees with the product data XML. A
            // missing or unreadable XML counts as "not GPD" and clears the flag.
            if (fIsGPD_QUEUE_PBAG != fIsGPD_XML)
            {
                _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetGlobalPrintDriver(fIsGPD_XML);
            }
            return fResult; // The callers need the bool return to be consistent with the method signature; it is always false and of no actual use in any caller.
        }
    }
}
