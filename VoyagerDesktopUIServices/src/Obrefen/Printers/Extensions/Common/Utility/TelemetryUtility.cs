using System;
using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Microsoft.Win32;
using CoreInterop;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Globalization;
using System.Diagnostics;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    public class TelemetryUtility
    {
        private static readonly TelemetryClient tc = new TelemetryClient(TelemetryConfiguration.CreateDefault());
        private object _telemetryUtilityBackgroundTaskLock = new object();
        private static object _telemetryLogFileLock = new object();
        private static string _productName;
        private static string InstrumentationKey { get; } = GetInstrumentationKey();
        private string _sessionId = Guid.NewGuid().ToString();
        private Dictionary<string, string> _CommonAttributes = new Dictionary<string, string>();
        private bool _bIsTelemetryEnabled;
        private IUIServices _uiServices;
        private IPrinterPropertyBag _userProperties;
        public const ushort IMAGE_FILE_MACHINE_I386 = 0x014C;   // AKA x86
        public const ushort IMAGE_FILE_MACHINE_AMD64 = 0x8664;
        public const ushort IMAGE_FILE_MACHINE_ARM64 = 0xAA64;  // ARM 64-bit "AArch64" (little endian)
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern ushort GetUserDefaultUILanguage();
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool IsWow64Process2(IntPtr process, out ushort processMachine, out ushort nativeMachine);
        public static string DeviceId { get; set; }
        public static string UserId { get; set; }

        public string SessionID
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        public static string CurrentOS 
        {
            get 
            { 
                if (_currentOS == null)
                {
                    _currentOS = ObrefenPrinterExtensionAdditionsWRT.OperatingSystem.GetCurrentOSNameForLowLevelUtilitiesAndTelemetry();
                }
                return _currentOS; 
            }
        }
        private static string _currentOS = null;
        public static string PRODUCT_NAME
        {
            get => _productName; 
            set 
            { 
                _productName = value; 
                // This does not automatically propagate to all copies of the common attribute Dictionary. 
            }
        }
        public string ApplicationName
        {
            get { if (!_CommonAttributes.TryGetValue("ApplicationName", out string v)) { return null; } return v; }
            set { _CommonAttributes["ApplicationName"] = value; }
        }
        public string ApplicationVersion { get; set; }
        private static string X_CPD_TELEMETRY_INSIGHTS_PROD => "<PROD_INSTRUMENTATION_KEY>";
        private static string X_CPD_TELEMETRY_INSIGHTS_TEST => "<TEST_INSTRUMENTATION_KEY>";
        private static string X_CPD_TELEMETRY_INSIGHTS_DEV => "<DEV_INSTRUMENTATION_KEY>";

        /// <summary>
        /// Selects the instrumentation key from the build number and the xTelemetryMode environment variable.
        /// </summary>
        /// <returns></returns>
        private static string GetInstrumentationKey()
        {
            string instrumentationKey;
            // The fourth comma-separated field of the version string picks the key: any field
            // containing "999" selects the dev key unless xTelemetryMode overrides it. For
            // example, "1, 2, 3, 999" gives the field "999". A version string with fewer than four
            // fields throws here, inside a static initializer.
            string place = VersionAndDate.VersionAndDate.XVERSION_NUM_STRING.Replace(" ", "").Split(',')[3];
            string xVar = null;
            xVar = System.Environment.GetEnvironmentVariable("xTelemetryMode");
            instrumentationKey = X_CPD_TELEMETRY_INSIGHTS_PROD;
            if (place.Contains("999"))
            {
                instrumentationKey = X_CPD_TELEMETRY_INSIGHTS_DEV;
            }
            // The environment variable wins over the build number. Values other than Dev, Test or
            // Prod (case-insensitive) leave the build-based choice unchanged.
            if (!string.IsNullOrEmpty(xVar))
            {
                if (xVar.Equals("Dev", StringComparison.OrdinalIgnoreCase))
                {
                    instrumentationKey = X_CPD_TELEMETRY_INSIGHTS_DEV;
                }
                else if (xVar.Equals("Test", StringComparison.OrdinalIgnoreCase))
                {
                    instrumentationKey = X_CPD_TELEMETRY_INSIGHTS_TEST;
                }
                else if (xVar.Equals("Prod", StringComparison.OrdinalIgnoreCase))
                {
                    instrumentationKey = X_CPD_TELEMETRY_INSIGHTS_PROD;
                }
            }

            return instrumentationKey;
        }

        private bool AreCommonAttributesSet { get; set; } = false;

        private IUIServices UIServices
        {
            get { return _uiServices; }
            set
            {
                _uiServices = value;
                // A null UIServices counts as enabled. Otherwise only the explicit "on" value of
                // the per-user feature enables telemetry, so any other value, including an unset
                // one, disables it.
                _bIsTelemetryEnabled = value == null || value.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FID_ShareDiagnosticDataUser)).GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.FV_ShareDiagnosticDataUser_On;
            }
        }

        private IPrinterPropertyBag UserPropertyBag
        {
            get { return _userProperties; }
            set { _userProperties = value; }
        }

        /// <summary>
        /// If UIServices is not provided then telemetry is enabled always unless explicitly turned off by setting bShareDiagnosticDataUserOverride to false.
        /// If UIServices is provided then telemetry is enabled unless the Connections.ShareDiagnosticDataUser option is set to off. 
        /// If neither UIServices nor UserProperties are provided then telemetry is always allowed. 
        /// </summary>
        /// <param name="uiServices"></param>
        /// <param name="userProperties"></param>
        /// <param name="bShareDiagnosticDataUserOverride"></param>
        public TelemetryUtility(IUIServices uiServices = null, IPrinterPropertyBag userProperties = null, bool bShareDiagnosticDataUserOverride = true)
        {
            UIServices = uiServices;
            // But if in the standalone parsing applications, such as the GTS application, must be set.
            if ( uiServices == null && userProperties == null )
            {
                _bIsTelemetryEnabled = bShareDiagnosticDataUserOverride;
            }
            UserPropertyBag = userProperties;
            // The property bag can only turn telemetry off, never back on, so an "off" here beats
            // an enabled UIServices feature. The comparison is case-sensitive, so only lowercase
            // "off" disables it.
            if (_userProperties != null )
            {
                try
                {
                    /// If the preference is not set, then it is this API that will set it, giving the default value. 
                    string strAllowTelemetryRollup = _userProperties.GetString("ShareDiagnosticDataUser");
                    if ( strAllowTelemetryRollup == "off" )
                    {
                        _bIsTelemetryEnabled = false;
                    }
                }
                catch { };
            }
        }

        /// <summary>
        /// This takes the current enabled state into account.
        /// Would we ever want to indicate that telemetry was allowed, even though the per-User preference was set to "off"?
        /// </summary>
        /// <returns></returns>
        public bool IsTelemetryAllowed()
        {
            return _bIsTelemetryEnabled;
        }

        /// <summary>
        /// This should be used when making an administrative decision as to whether or not to enable 
        /// telemetry data collection in the service. The clients should never be looking at these folders,
        /// but should instead be using the IsTelemetryAllowed() API.
        /// </summary>
        public static bool IsTelemetryAllowedAtAll
        {
            get
            {
                string strAllowTelemetry = null;
                /// 
                /// OpenBaseKey should not throw an exception for not found whereas OpenSubKey can throw
                /// an exception if permissions are insufficient.
                /// 
                try
                {
                    using (var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
                    using (var obrefenDriversKey = key?.OpenSubKey(@"Software\Classes\Local Settings\Printers\PropertyBags\Manufacturers\Obrefen"))
                    {
                        // If the Obrefen subkey is missing, obrefenDriversKey is null and this
                        // throws. The catch below then turns that into the "on" default.
                        strAllowTelemetry = (string)obrefenDriversKey.GetValue("ShareDiagnosticDataUser", "on");
                    }
                }
                catch { }
                // An unreadable or missing value counts as "on". The check ignores case, so "Off"
                // or "OFF" also disables telemetry.
                strAllowTelemetry = strAllowTelemetry?.ToLowerInvariant() ?? "on";
                bool bTelemetryAllowedAtUserLevel = strAllowTelemetry != "off";
                return bTelemetryAllowedAtUserLevel;
            }
        }
        /// <summary>
        /// Sets the current enabled state and stores the per-User preference when a property bag is available.
        /// </summary>
        public bool SetTelemetryAllowedAtAll 
        { 
            set 
            { 
                // This changes only this instance and the property bag. The HKCU value read by
                // IsTelemetryAllowedAtAll is written only if the bag is backed by it.
                _bIsTelemetryEnabled = value; 
                string pref = value ? "on" : "off";
                if ( UserPropertyBag != null )
                {
                    UserPropertyBag.SetString( "ShareDiagnosticDataUser", pref);
                }
            }
        }

        private void AppendTextToTelemetryLogFileIfAssertionsEnabled( string text )
        {
        }

        private void SetCommonAttributes()
        {
            // Runs once per instance, guarded by AreCommonAttributesSet. Any later change to
            // DeviceId, UserId or PRODUCT_NAME is not reflected in _CommonAttributes or the client
            // context.
            InitializeDeviceAndUserId();  // user might not have access to nic devices
            // tc is static and shared by every instance, so each instance that initializes here
            // overwrites the session, user and device ids for all of them.
            tc.Context.Device.OperatingSystem = CurrentOS;
            tc.Context.Session.Id = SessionID;
            tc.Context.InstrumentationKey = InstrumentationKey;
            tc.Context.User.Id = UserId;  // user might not have access to nic devices
            tc.Context.Device.Id = DeviceId; // user might not have access to nic devices
            _CommonAttributes["ClientOSLang"] = System.Globalization.CultureInfo.CurrentUICulture.Name;
            _CommonAttributes["ClientAppLang"] = GetLanguage();
            _CommonAttributes["Arch"] = ObrefenPrinterExtensionAdditionsWRT.OperatingSystem.GetOsArchitectureName(); 
            _CommonAttributes["ClientOSRegion"] = GetPlace();
            _CommonAttributes["device_Id"] = DeviceId;
            _CommonAttributes["ClientOSBuild"] = ObrefenPrinterExtensionAdditionsWRT.OperatingSystem.BuildNumber;
            _CommonAttributes["ApplicationVersion"] = VersionAndDate.VersionAndDate.XABOUT_BOX_VERSION_WO_DATE_STRING;
            // Readable host, domain and user names are added only when the key is not the
            // production one.
            if (InstrumentationKey != X_CPD_TELEMETRY_INSIGHTS_PROD)
            {
                _CommonAttributes["device_Id_Name"] = System.Net.Dns.GetHostName();
                // GetIPGlobalProperties is called twice. An empty DomainName falls back to the
                // machine name alone.
                if (IPGlobalProperties.GetIPGlobalProperties().DomainName.Length != 0)
                    _CommonAttributes["userDomain_Name"] = Environment.UserDomainName + "." + IPGlobalProperties.GetIPGlobalProperties().DomainName;
                else
                    _CommonAttributes["userDomain_Name"] = Environment.MachineName;
                string userName = ObrefenPrinterExtensionAdditionsWRT.OperatingSystem.GetCurrentUserNameForLowLevelUtilitiesAndTelemetry();
                if (!String.IsNullOrEmpty(userName))
                    _CommonAttributes["user_Id_Name"] = userName;
            }
            // Each identifier becomes a GUID built from the first 16 of the 32 SHA-256 bytes. The
            // same host name or user name always maps to the same RoleInstance or RoleName.
            using (HashAlgorithm hashAlgorithm = new SHA256CryptoServiceProvider())
            {
                byte[] byteData = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(System.Net.Dns.GetHostName()));
                byte[] hashBytes = new byte[16];
                Buffer.BlockCopy(byteData, 0, hashBytes, 0, 16);
                tc.Context.Cloud.RoleInstance = new Guid(hashBytes).ToString();

                byte[] byteData1 = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(Environment.UserName));
                byte[] hashBytes1 = new byte[16];
                Buffer.BlockCopy(byteData1, 0, hashBytes1, 0, 16);
                tc.Context.Cloud.RoleName = new Guid(hashBytes1).ToString();
            }
        }

        /// <summary>
        /// This retrieves the local IP Address used for outgoing traffic.
        /// </summary>
        /// <returns></returns>
        private string GetIPAddress()
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
            {
                string NICAddress;
                try
                {
                    // Connecting a UDP socket sends no packet. It only makes the OS pick the
                    // outgoing route, so LocalEndPoint shows the address of the interface that
                    // would be used.
                    socket.Connect("1.2.3.4", 12345);
                    IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                    NICAddress = endPoint.Address.ToString();
                }
                catch
                {
                    NICAddress = "0.0.0.0";
                }
                return NICAddress;
            }
        }  // full method GetIPAddress

        /// <summary>
        /// This is an alternative, we may want to use it to match up against the feedback ID
        /// </summary>
        private void InitializeDeviceAndUserId()
        {
            (string deviceId, string userId) = GetDeviceAndUserId();
            DeviceId = deviceId;
            UserId = userId;
        }

        internal static (string, string) GetDeviceAndUserId()
        {
            string deviceIdName = string.Empty;
            string userIdName = string.Empty;

            // Only the first WMI row is used. If the query returns no rows, obj stays null and the
            // indexer below throws. That exception surfaces in TrackEventIfAllowed's catch.
            ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT UUID, IdentifyingNumber FROM Win32_ComputerSystemProduct");
            ManagementObjectCollection collection = searcher.Get();
            ManagementObject obj = null;
            foreach (ManagementObject tmpObj in collection)
            {
                obj = tmpObj;
                break;
            }
            object objUuid = obj["UUID"];
            object objIdentifyingNumber = obj["IdentifyingNumber"];
            string tmpHostName = System.Net.Dns.GetHostName();
            // With an empty DomainName the name ends in a trailing dot, for example "pc01.CORP.".
            // The compound name still stays stable between runs.
            string tmpHostDnsName = tmpHostName + "." + System.Environment.UserDomainName + "." + System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            // UUID, serial number and DNS name together form the device id, so renaming the host
            // or joining a domain produces a new device id.
            string deviceIdCompoundName = string.Format("{0} : {1} : {2}", objUuid, objIdentifyingNumber, tmpHostDnsName);
            deviceIdName = GeneralUtility.GetCaseInsensitiveHashGuid(deviceIdCompoundName);
            string userIdCompoundName = System.Environment.UserName + " : " + tmpHostDnsName; // Not using GetCurrentUserNameForLowLevelUtilitiesAndTelemetry() because that includes DWM/DESKTOP- whereas the UserName does not.
            userIdName = GeneralUtility.GetCaseInsensitiveHashGuid(userIdCompoundName);
            return (deviceIdName, userIdName);
        }

        public void TrackEventIfAllowed( string eventType, Dictionary<string, string> properties = null, Dictionary<string, double> metrics = null, bool stateOverride = false )
        {
            // The first check returns early without taking the lock. The check repeated inside the
            // lock covers a change to the enabled flag made in the meantime.
            if ( !IsTelemetryAllowed() && !stateOverride )
            {
                return;
            }
            lock ( _telemetryUtilityBackgroundTaskLock )
            {
                try
                {
                    // The non-short-circuit | is harmless here because both sides are plain bools.
                    if ( _bIsTelemetryEnabled | stateOverride )
                    {
                        /// Only set ApplicationName if IsTelemetrySetting(Enabled) or if stateOverride
                        /// Alternatively it can be set by the caller. 
                        if ( string.IsNullOrEmpty( ApplicationName ) )
                        {
                            // The default is applied only on the first allowed send. A name set by
                            // the caller beforehand is kept.
                            ApplicationName = "ObrefenDesktopPrintExperience";
                        }
                        if ( !AreCommonAttributesSet )
                        {
                            SetCommonAttributes();
                            AreCommonAttributesSet = true;
                        }
                        if ( properties == null )
                        {
                            properties = new Dictionary<string, string>();
                        }
                        // Caller properties win on a key clash. Common attributes fill in only the
                        // keys the caller left out, and the caller's dictionary itself is not
                        // changed.
                        Dictionary<string, string> allProperties = properties.Concat( _CommonAttributes.Where( kvp => !properties.ContainsKey( kvp.Key ) ) )
                                        .ToDictionary( kvp => kvp.Key, kvp => kvp.Value );

                        if ( metrics != null )
                        {
                            tc.TrackEvent( eventType, allProperties, metrics );
                        }
                        else
                        {
                            tc.TrackEvent( eventType, allProperties );
                        }
                        // Flushing after every event trades throughput for not losing events when
                        // the process exits soon after.
                        Flush();
                    }
                }
                catch ( Exception ex )
                {
                    // Failures never reach the caller. They only assert in debug builds.
                    ObrefenDebug.Assert( false, $"Telemetry {eventType} event could not be sent: {ex.Message}" );
                }
            }
        }

        public void Flush()
        {
            tc.Flush();
        }

        public static string GetPlace()
        {
            string place = CultureInfo.CurrentCulture.EnglishName;
            try
            {
                // Takes the text inside the outermost parentheses, for example "English (United
                // States)" gives "United States". Without parentheses, IndexOf returns -1 and the
                // length goes negative, so the catch returns the whole English name.
                return place.Substring(place.IndexOf('(') + 1, place.LastIndexOf(')') - place.IndexOf('(') - 1);
            }
            catch
            {
                return place;
            }
        }

        public static string GetLanguage()
        {
            /// This is not a comprehensive table of language names, and thus returns
            /// an empty language name when outside of the range of this table.
            ushort lidNum = GetUserDefaultUILanguage();
            // Only the low byte, the primary language, is switched on. Sub-languages collapse to
            // one name, except for Chinese, which checks the full id.
            ushort lid = lidNum;
            string lang;
            switch (lid & 0xff)
            {
                case 0x01:
                    lang = "Arabic";
                    break;
                // SUBLANG_ARABIC_ALGERIA: id: 0x1401 (5121) - Arabic
                // SUBLANG_ARABIC_BAHRAIN: id: 0x3C01 (15361) - Arabic
                // SUBLANG_ARABIC_EGYPT: id: 0xC01 (3073) - Arabic
                // SUBLANG_ARABIC_IRAQ: id: 0x801 (2049) - Arabic
                // SUBLANG_ARABIC_JORDAN: id: 0x2C01 (11265) - Arabic
                // SUBLANG_ARABIC_KUWAIT: id: 0x3401 (13313) - Arabic
                // SUBLANG_ARABIC_LEBANON: id: 0x3001 (12289) - Arabic
                // SUBLANG_ARABIC_LIBYA: id: 0x1001 (4097) - Arabic
                // SUBLANG_ARABIC_MOROCCO: id: 0x1801 (6145) - Arabic
                // SUBLANG_ARABIC_OMAN: id: 0x2001 (8193) - Arabic
                // SUBLANG_ARABIC_QATAR: id: 0x4001 (16385) - Arabic
                // SUBLANG_ARABIC_SAUDI_ARABIA: id: 0x401 (1025) - Arabic
                // SUBLANG_ARABIC_SYRIA: id: 0x2801 (10241) - Arabic
                // SUBLANG_ARABIC_TUNISIA: id: 0x1C01 (7169) - Arabic
                // SUBLANG_ARABIC_UAE: id: 0x3801 (14337) - Arabic
                // SUBLANG_ARABIC_YEMEN: id: 0x2401 (9217) - Arabic
                case 0x09:
                    lang = "English (United States)";
                    break;
                // SUBLANG_ENGLISH_AUS: id: 0xC09 (3081) - English (Australian)
                // SUBLANG_ENGLISH_BELIZE: id: 0x2809 (10249) - English (Belize)
                // SUBLANG_ENGLISH_CAN: id: 0x1009 (4105) - English (Canadian)
                // SUBLANG_ENGLISH_CARIBBEAN: id: 0x2409 (9225) - English (Caribbean)
                // SUBLANG_ENGLISH_EIRE: id: 0x1809 (6153) - English (Irish)
                // SUBLANG_ENGLISH_EASTEUROPE: id: 0x2809 (10249) - English (EasternEurope)
                // SUBLANG_ENGLISH_INDIA: id: 0x4009 (16393) - English (India)
                // SUBLANG_ENGLISH_JAMAICA: id: 0x2009 (8201) - English (Jamaica)
                // SUBLANG_ENGLISH_MALAYSIA: id: 0x4409 (17417) - English (Malaysia)
                // SUBLANG_ENGLISH_NZ: id: 0x1409 (5129) - English (New Zealand)
                // SUBLANG_ENGLISH_PHILIPPINES: id: 0x3409 (13321) - English (Philippines)
                // SUBLANG_ENGLISH_SOUTH_AFRICA: id: 0x1C09 (7177) - English (South Africa)
                // SUBLANG_ENGLISH_TRINIDAD: id: 0x2C09 (11273) - English (Trinidad)
                // SUBLANG_ENGLISH_UK: id: 0x809 (2057) - English (UK)
                // SUBLANG_ENGLISH_US: id: 0x409 (1033) - English (United States)
                // SUBLANG_ENGLISH_ZIMBABWE: id: 0x3C09 (15369) - English (Zimbabwe)
                case 0x02:
                    lang = "Bulgarian";
                    break;
                case 0x03:
                    lang = "Catalan";
                    break;
                case 0x04:
                    // The full id tells simplified from traditional Chinese. Ids other than 0x0804
                    // and 0x1004 count as traditional.
                    switch (lid)
                    {
                        case 0x0404:
                            lang = "Tradiational Chinese";
                            break;
                        case 0x0804:
                        // SUBLANG_CHINESE_SINGAPORE: id: 0x1004 (4100) - Chinese
                        case 0x1004:
                            lang = "Simplified Chinese";
                            break;
                        // SUBLANG_CHINESE_HONGKONG: id: 0xC04 (3076) - Chinese
                        default:
                            lang = "Tradiational Chinese";
                            break;
                    }
                    break;
                case 0x05:
                    lang = "Czech";
                    break;
                case 0x06:
                    lang = "Danish";
                    break;
                case 0x07:
                    lang = "German";
                    break;
                case 0x08:
                    lang = "Greek";
                    break;
                case 0x0a:
                    lang = "Spanish (Castilian)";
                    break;
                // SUBLANG_SPANISH_ARGENTINA: id: 0x2C0A (11274) - Spanish
                // SUBLANG_SPANISH_BOLIVIA: id: 0x400A (16394) - Spanish
                // SUBLANG_SPANISH_CHILE: id: 0x340A (13322) - Spanish
                // SUBLANG_SPANISH_COLOMBIA: id: 0x240A (9226) - Spanish
                // SUBLANG_SPANISH_COSTA_RICA: id: 0x140A (5130) - Spanish
                // SUBLANG_SPANISH_DOMINICAN_REPUBLIC: id: 0x1C0A (7178) - Spanish
                // SUBLANG_SPANISH_ECUADOR: id: 0x300A (12298) - Spanish
                // SUBLANG_SPANISH_EL_SALVADOR: id: 0x440A (17418) - Spanish
                // SUBLANG_SPANISH_GUATEMALA: id: 0x100A (4106) - Spanish
                // SUBLANG_SPANISH_HONDURAS: id: 0x480A (18442) - Spanish
                // SUBLANG_SPANISH_MODERN: id: 0x3 (3) - Spanish
                // SUBLANG_SPANISH_MEXICAN: id: 0x80A (2058) - Spanish
                // SUBLANG_SPANISH_NICARAGUA: id: 0x4C0A (19466) - Spanish
                // SUBLANG_SPANISH_PANAMA: id: 0x180A (6154) - Spanish
                // SUBLANG_SPANISH_PARAGUAY: id: 0x3C0A (15370) - Spanish
                // SUBLANG_SPANISH_PERU: id: 0x280A (10250) - Spanish
                // SUBLANG_SPANISH_PUERTO_RICO: id: 0x500A (20490) - Spanish
                // SUBLANG_SPANISH_URUGUAY: id: 0x380A (14346) - Spanish
                // SUBLANG_SPANISH_VENEZUELA: id: 0x200A (8202) - Spanish
                case 0x0b:
                    lang = "Finnish";
                    break;
                case 0x0c:
                    lang = "French (Parisian)";
                    break;
                // SUBLANG_FRENCH_BELGIAN: id: 0x80C (2060) - French
                // SUBLANG_FRENCH_CANADIAN: id: 0xC0C (3084) - French
                // SUBLANG_FRENCH_LUXEMBOURG: id: 0x140C (5132) - French
                // SUBLANG_FRENCH_MONACO: id: 0x180C (6156) - French
                // SUBLANG_FRENCH_SWISS: id: 0x100C (4108) - French
                case 0x0d:
                    lang = "Hebrew";
                    break;
                case 0x1a:
                    lang = "Croation";
                    break;
                // SUBLANG_CROATIAN_BOSNIA_HERZEGOVINA_LATIN: id: 0x101A (4122) - Croatian
                // SUBLANG_CROATIAN_BOSNIA_HERZEGOVINA_CYRILLIC: id: 0x181A (6170) - Serbian (Cyrillic)
                // SUBLANG_SERBIAN_BOSNIA_HERZEGOVINA_LATIN: id: 0x181A (6170) - Croatian
                // SUBLANG_SERBIAN_BOSNIA_HERZEGOVINA_CYRILLIC: id: 0x1C1A (7194) - Serbian (Cyrillic)
                // SUBLANG_SERBIAN_LATIN: id: 0x81A (2074) - Serbian (Cyrillic)
                // SUBLANG_SERBIAN_CYRILLIC: id: 0xC1A (3098) - Serbian (Cyrillic)
                case 0x0e:
                    lang = "Hungarian";
                    break;
                case 0x10:
                    lang = "Italian";
                    break;
                // SUBLANG_ITALIAN_MODERN: id: 0x3 (3) - Italian
                // SUBLANG_ITALIAN_SWISS: id: 0x810 (2064) - Italian
                case 0x11:
                    lang = "Japanese";
                    break;
                case 0x12:
                    lang = "Korean";
                    break;
                case 0x13:
                    lang = "Netherlands";
                    break;
                // SUBLANG_DUTCH: id: 0x813 (2067) - Dutch
                // SUBLANG_DUTCH_BELGIAN: id: 0x813 (2067) - Dutch
                case 0x14:
                    lang = "Norwegian";
                    break;
                case 0x15:
                    lang = "Polish";
                    break;
                case 0x16:
                    lang = "Portugese (Brazilian)";
                    break;
                // SUBLANG_PORTUGUESE_BRAZILIAN: id: 0x816 (2070) - Portuguese
                // SUBLANG_PORTUGUESE: id: 0x816 (2070) - Portuguese
                case 0x18:
                    lang = "Romanian";
                    break;
                case 0x19:
                    lang = "Russian";
                    break;
                case 0x1d:
                    lang = "Swedish";
                    break;
                // SUBLANG_SWEDISH: id: 0x81D (2077) - Swedish
                // SUBLANG_SWEDISH_FINLAND: id: 0x81D (2077) - Swedish
                case 0x1f:
                    lang = "Turkish";
                    break;
                case 0x22:
                    lang = "Ukranian";
                    break;
                // Unlisted languages fall back to the US English name, never an empty string.
                default:
                    lang = "English (United States)";
                    break;
            }
            // ref: https://learn.microsoft.com/en-us/previous-versions/dynamics-ax-2012/developer/reservednumericallanguageidlcidchart-in-microsoft-dynamics-ax-2012
            // ref: https://learn.microsoft.com/en-us/windows/win32/intl/language-identifier-constants-and-strings

            return lang;
        }


        /// <summary>
        /// This creates a semicolon-separated pair of strings.
        /// The first is a unique device ID, and the second is a more human-readable "Hostname: foo.example.com" or "IP address: 192.168.1.123"
        /// The abstraction is not strictly necessary, but needed to avoid duplication:
        /// (1) Creation of the Unique 32-bit Device ID parameter for telemetry in the Print Experience
        /// (2) Creation of the Unique 32-bit Device ID parameter for telemetry in the Support application
        /// (3) Creation of the Device Identifier parameter for telemetry in 3A Devices in Cloud MS Teams, totally different version... 
        /// </summary>
        /// <param name="deviceIpOrHostName"></param>
        /// <param name="fqdn"></param>
        /// <param name="deviceSerialNumber"></param>
        /// <returns></returns>
        public static (string,string) GetPrinterIDTelemetryPropertyValue( string deviceIpOrHostName, string fqdn = null, string deviceSerialNumber = null )
        {
            string deviceId = "";
            string deviceLocationOrSerialNumber = "";

            bool bTelemetryExtraInfo = false; // Used when telemetry mode not Prod for debugging by... supportdev.
            // The readable location is added only when the key is not the production one, as
            // chosen by GetInstrumentationKey.
            if (InstrumentationKey != X_CPD_TELEMETRY_INSIGHTS_PROD)
            {
                bTelemetryExtraInfo = true;
            }

            // With neither fqdn nor serial number, the caller's address or host name is the only
            // thing that identifies the device.
            if ( string.IsNullOrEmpty( fqdn ) && string.IsNullOrEmpty( deviceSerialNumber ) ) // This is the "we don't have all the easy connection info that normally comes from SNMP discovery" situation. (Eg. without the JobValidate )
            {
                deviceId = "ADDR:" + GeneralUtility.GetCaseInsensitiveBase64EncodedHash(deviceIpOrHostName);
                if ( bTelemetryExtraInfo )
                {
                    /// Is supplied value an IP address or hostname?
                    bool weCouldNotDetermineTheDeviceName = true;
                    string[] nums = deviceIpOrHostName.Split('.');
                    // Four dot-separated, all-digit parts are read as an IPv4 address. A part with
                    // any non-digit makes it a host name. Empty parts also count as all digits, so
                    // "1..2.3" passes.
                    if ( nums.Length == 4 )
                    {
                        foreach( string s in nums )
                        {
                            if ( !s.All( x => Char.IsDigit(x) ) )
                            {
                                weCouldNotDetermineTheDeviceName = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        /// This "gets that we provided the hostname" can be improved to use a check of 
                        /// System.Net.IPAddress.TryParse or Obrefen.Printers.Validations.Validator.IP_IPv6_OnlyPatternIsValid
                        int colonCount = 0;
                        weCouldNotDetermineTheDeviceName = false;
                        for ( int i = 0; i < deviceIpOrHostName.Length ; i++ )
                        {
                            if ( deviceIpOrHostName[i] == ':') ++colonCount;
                            if ( colonCount > 2 )
                            {
                                weCouldNotDetermineTheDeviceName = true;
                                break;
                            }
                        }
                    }
                    if ( weCouldNotDetermineTheDeviceName )
                    {
                        deviceLocationOrSerialNumber = "IP address: " + deviceIpOrHostName;
                    }
                    else
                    {
                        deviceLocationOrSerialNumber = "Hostname: " + deviceIpOrHostName;
                    }
                }
            }
            else // This is the "we have all the easy connection info that normally comes from SNMP discovery." (Eg. the JobValidate was done)
            {
                int num_dots_in_fqdn = 0;
                int len = fqdn?.Length ?? 0;
                for ( int i = 0; i < len ; i++  )
                {
                    if ( fqdn[i] == '.') ++num_dots_in_fqdn;
                }
                // An fqdn with four or more dots, or a missing serial number, makes the name the
                // identifier. Otherwise the serial number is preferred. If the serial number is
                // missing and fqdn is null, fqdn.ToLower throws here.
                if (num_dots_in_fqdn >= 4 || String.IsNullOrEmpty(deviceSerialNumber))
                {
                    // Lowercasing with the invariant culture makes differently-cased names produce
                    // the same id.
                    deviceId = "NAME:" + GeneralUtility.GetCaseInsensitiveBase64EncodedHash(fqdn.ToLower(CultureInfo.InvariantCulture));
                    if (bTelemetryExtraInfo)
                    {
                        deviceLocationOrSerialNumber = "Hostname: " + fqdn;
                    }
                }
                else
                {
                    deviceId = "NUM:" + GeneralUtility.GetCaseInsensitiveBase64EncodedHash(deviceSerialNumber);
                    if (bTelemetryExtraInfo)
                    {
                        deviceLocationOrSerialNumber = "Serial Number: " + deviceSerialNumber;
                    }
                }
            }
            return (deviceId, deviceLocationOrSerialNumber);
        }

        /// <summary>
        /// ref: https://learn.microsoft.com/en-us/dotnet/api/system.diagnostics.process.handle?view=net-9.0
        /// ref: https://learn.microsoft.com/en-us/dotnet/api/system.diagnostics.process.getcurrentprocess?view=net-9.0
        /// </summary>
        /// <returns></returns>
        public static ushort GetNativeOsArchitecture()
        {
            var handle = System.Diagnostics.Process.GetCurrentProcess().Handle;
            // The return value is ignored. nativeMachine is compared against the
            // IMAGE_FILE_MACHINE_* constants above. On systems without IsWow64Process2, the entry
            // point cannot be found and the call throws.
            IsWow64Process2(handle, out ushort processMachine, out ushort nativeMachine);
            return nativeMachine;
        }
    }
}
