// Stand-in for the operating-system queries of the product's WinRT component
// ObrefenPrinterExtensionAdditionsWRT, which is not part of this tree and cannot be built here.
// It answers from the .NET Environment of the running process.
using System;

namespace ObrefenPrinterExtensionAdditionsWRT
{
    public static class OperatingSystem
    {
        /// <summary>
        /// Build number of the operating system, such as "19045".
        /// </summary>
        public static string BuildNumber
        {
            get { return Environment.OSVersion.Version.Build.ToString(); }
        }

        public static string GetCurrentOSNameForLowLevelUtilitiesAndTelemetry()
        {
            return Environment.OSVersion.VersionString;
        }

        public static string GetOsArchitectureName()
        {
            return Environment.Is64BitOperatingSystem ? "x64" : "x86";
        }

        /// <summary>
        /// The user as DOMAIN\name.
        /// </summary>
        public static string GetCurrentUserNameForLowLevelUtilitiesAndTelemetry()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }
    }
}
