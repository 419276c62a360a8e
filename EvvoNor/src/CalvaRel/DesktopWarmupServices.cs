/*
 * Picks a printer for the user who is currently logged in and starts ObrefenPrintExperience.exe in
 * that user's session, passing the printer name and a -warmup flag. The constructor runs first and
 * fails with ApplicationException unless it gets an impersonation token and then finds an active
 * session whose SID matches the impersonated identity. WarmupDesktopAppForTheCurrentlyLoggedInUser
 * tries three printer sources in order: the Obrefen property bag value in the user's hive under
 * HKEY_USERS, the user's default printer, then the installed printers. It keeps the first one that
 * PrintSpoolerApi.IsCompatibleVoyagerV4Driver accepts. Lookup and spawn failures are logged and
 * become null or false rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Drawing.Printing;
using UserTokenServices;
using TerminalServices;
using System.Threading;

namespace CalvaRel
{
    internal class DesktopWarmupServices
    {
        private Logger _logger;
        /// <summary>
        /// Nonzero after a successful constructor. Used only inside using blocks that impersonate
        /// the user for the current thread.
        /// </summary>
        private IntPtr _userImpersonationToken = IntPtr.Zero;
        /// <summary>
        /// Item1 of the matching session tuple; SpawnProcessAsUser uses it to start the warmup
        /// process in that session.
        /// </summary>
        private IntPtr _userSessionToken = IntPtr.Zero;
        /// <summary>
        /// The user's SID string, which is also the name of the user's subkey under HKEY_USERS;
        /// both registry lookups open the hive through it.
        /// </summary>
        private string _userRootKeyName = "";
        private string _userDomain = "";
        private string _userName = "";

        /// <summary>
        /// The order is required: GetCurrentlyLoggedInUserTokenSIDDomainAndUserName impersonates
        /// with _userImpersonationToken, so the token has to be obtained and checked first.
        /// </summary>
        public DesktopWarmupServices(Logger oLogger)
        {
            _logger = oLogger;

            // Get token to impersonate the currently logged-in user.
            try
            {
                _userImpersonationToken = UTSManager.GetTokenToImpersonateCurrentLoggedInUser();
            }
            catch (Exception e)
            {
                oLogger.LogMessage("==== Exception! While trying to get token to impersonate the current logged in user: " + e.Message);
            }
            // Only the token value decides failure here; an exception inside the call is logged
            // and leaves the field at IntPtr.Zero, which then triggers the throw.
            if (IntPtr.Zero == _userImpersonationToken)
            {
                throw new ApplicationException("Failed to get a token to impersonate the currently logged in user. Can't perform a warmup!");
            }

            // Get session token and other information for this user.
            Tuple<IntPtr, string, string, string> user = GetCurrentlyLoggedInUserTokenSIDDomainAndUserName();
            if (user != null)
            {
                _userSessionToken = user.Item1;
                _userRootKeyName = user.Item2;
                _userDomain = user.Item3;
                _userName = user.Item4;
            }
            else
            {
                throw new ApplicationException("Failed to get active session information for this user. Can't perform a warmup!");
            }
        }

        /// <summary>
        /// Returns false when no printer qualifies, without spawning and without touching the
        /// mutex, so the caller still owns it and releases it in its own finally block.
        /// </summary>
        public bool WarmupDesktopAppForTheCurrentlyLoggedInUser(Mutex warmupMutex, ref bool warmupMutexOwned)
        {
            string nameOfPrinterToWarmup = GetNameOfPrinterToWarmup();
            if (string.IsNullOrWhiteSpace(nameOfPrinterToWarmup))
            {
                return false;
            }

            return SpawnDesktopPrintExperienceAsThisUserToWarmupPrinter(nameOfPrinterToWarmup, warmupMutex, ref warmupMutexOwned);
        }

        /// <summary>
        /// Each fallback runs only when the previous result is null, empty or whitespace, so a
        /// whitespace-only registry value also moves on to the next source.
        /// </summary>
        private string GetNameOfPrinterToWarmup()
        {
            // 1st attempt: Get DesktopPrintExperienceLastOpenedPrinter
            string printerNameFromPropertyBag = TryGetDesktopPrintExperienceLastOpenedPrinter();
            if (string.IsNullOrWhiteSpace(printerNameFromPropertyBag))
            {
                // 2nd attempt: Get name of default printer for this user.
                string defaultPrinterForUser = TryGetDefaultPrinter();
                if (string.IsNullOrWhiteSpace(defaultPrinterForUser))
                {
                    // 3rd attempt: Get name of any V4-compatible for this user.
                    string v4CompatiblePrinterForUser = TryGetAnyV4CompatiblePrinter();
                    if (string.IsNullOrWhiteSpace(v4CompatiblePrinterForUser))
                    {
                        // Out of luck. Skip warmup, which is a best-effort operation anyways!
                        return null;
                    }
                    else
                    {
                        return v4CompatiblePrinterForUser;
                    }
                }
                else
                {
                    return defaultPrinterForUser;
                }
            }
            else
            {
                return printerNameFromPropertyBag;
            }
        }

        /// <summary>
        /// Returns true only when SpawnProcessAsUser reports 0. Any other value, or an exception,
        /// is logged and gives false.
        /// </summary>
        private bool SpawnDesktopPrintExperienceAsThisUserToWarmupPrinter(string nameOfPrinterToWarmup, Mutex warmupMutex, ref bool warmupMutexOwned)
        {
            try
            {
                // Spawn instance of Desktop Print Experience In Warmup Mode for this user.
                Process currentProcess = Process.GetCurrentProcess();
                string fullPathToThisExecutable = currentProcess.MainModule.FileName;
                string directoryOfThisExecutable = Path.GetDirectoryName(fullPathToThisExecutable);
                // The warmup executable is expected beside the running executable, in the
                // directory of the main module of this process.
                string fileNameOfWarmupExecutable = Path.Combine(directoryOfThisExecutable, "ObrefenPrintExperience.exe");

                if (warmupMutexOwned)
                {
                    // Spawned warmup process will attempt to lock the mutex below.
                    // If we're holding on to it, we'll be causing a conflict/deadlock.
                    // So, release mutex if we still own it, before spawning the warmup process.
                    warmupMutex.ReleaseMutex();
                    // Clearing the caller's flag through ref stops Program's finally block from
                    // calling ReleaseMutex a second time. The mutex stays released even if the
                    // spawn below then fails.
                    warmupMutexOwned = false;
                }
                // Both the path and the printer name are quoted so that spaces survive, e.g.
                // "C:\dir\ObrefenPrintExperience.exe" "Printer A" -warmup.
                uint lastError = UTSManager.SpawnProcessAsUser(_userSessionToken, "\"" + fileNameOfWarmupExecutable + "\" \"" + nameOfPrinterToWarmup + "\" -warmup");
                if (0 == lastError)
                {
                    _logger.LogMessage("Warmup Desktop App with printer {0}, completed for the user, '{1}'. Spawned an instance of the application, '{2}', in warmup mode.", nameOfPrinterToWarmup, _userRootKeyName, fileNameOfWarmupExecutable);
                    return true;
                }
                else
                {
                    _logger.LogMessage("==== Error! (last error = {0}) Failed to warmup Desktop App for the user, '{1}', and printer, {2}, by spawning an instance of the application, '{3}', in warmup mode!", (int)lastError, _userRootKeyName, nameOfPrinterToWarmup, fileNameOfWarmupExecutable);
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Trying to spawn ObrefenPrintExperience to warmup with printer '{0}'! {1}", nameOfPrinterToWarmup, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Reads a value that is written per user and checks it before returning it. Every failure
        /// path logs and returns null so that GetNameOfPrinterToWarmup can fall back.
        /// </summary>
        private string TryGetDesktopPrintExperienceLastOpenedPrinter()
        {
            string devicePropertyBagInFormatWeUnderstandSoFar = null;
            const string UserPropertyBagSubKeyRootNonGlobal = @"SOFTWARE\Classes\Local Settings\Printers\PropertyBags\Manufacturers\Obrefen";
            const string PropertyBagValueForLastOpenedPrinter = "DesktopPrintExperienceLastOpenedPrinter";

            try
            {
                string userRootKeyName = _userRootKeyName;
                // Both opens request read access only; if either key is missing, the value stays
                // null and the empty-value branch logs it.
                RegistryKey userHive = Registry.Users.OpenSubKey(userRootKeyName, RegistryKeyPermissionCheck.ReadSubTree);
                if (userHive != null)
                {
                    RegistryKey bagRegKey = userHive.OpenSubKey(UserPropertyBagSubKeyRootNonGlobal, RegistryKeyPermissionCheck.ReadSubTree);
                    if (bagRegKey != null)
                    {
                        // The as cast gives null for a missing value or a value that is not a
                        // string, and both cases count as empty.
                        devicePropertyBagInFormatWeUnderstandSoFar = bagRegKey.GetValue(PropertyBagValueForLastOpenedPrinter) as string;
                    }
                }

                // An exception from the compatibility check is caught by this inner handler, so a
                // printer that has been removed or is broken gives null and the next fallback is
                // tried.
                if (!string.IsNullOrEmpty(devicePropertyBagInFormatWeUnderstandSoFar))
                {
                    try
                    {
                        // The printer associated with DesktopPrintExperienceLastOpenedPrinter may no longer use the DPE.
                        // So, as a good neighbor, we won't warm that printer,
                        // and we'll try to fall back onto picking another printer for this user hive.
                        if (PrintSpoolerApi.IsCompatibleVoyagerV4Driver(devicePropertyBagInFormatWeUnderstandSoFar))
                        {
                            _logger.LogMessage("Printer, {0}, was last-opened by {1} with the Desktop Print Experience. Returning it: {1}", devicePropertyBagInFormatWeUnderstandSoFar, _userName);
                            return devicePropertyBagInFormatWeUnderstandSoFar;
                        }
                        else
                        {
                            _logger.LogMessage("Printer, {0}, was last-opened by {1} with the Desktop Print Experience, but is not associated with the Desktop Print Experience anymore!", devicePropertyBagInFormatWeUnderstandSoFar, _userName);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogMessage("==== Exception! Trying to get {0} from UserPropertyBag for user, '{1}', with registry root, '{2}'. {3}", PropertyBagValueForLastOpenedPrinter, _userName, _userRootKeyName, e.Message);
                    }
                }
                else
                {
                    _logger.LogMessage("{0} value in the User Property Bag is non-existent or empty", PropertyBagValueForLastOpenedPrinter);
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Trying to get {0} from UserPropertyBag for user, '{1}', with registry root, '{2}'. {3}", PropertyBagValueForLastOpenedPrinter, _userName, _userRootKeyName, e.Message);
            }

            return null;
        }

        /// <summary>
        /// Reads the user's default printer from the Device value of that hive's Windows key, not
        /// from the printer APIs. This works while the process runs as another account.
        /// </summary>
        private string TryGetDefaultPrinter()
        {
            try
            {
                const string UserHiveSubKeyRootNonGlobal = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Windows";
                RegistryKey userHive = Registry.Users.OpenSubKey(_userRootKeyName, RegistryKeyPermissionCheck.ReadSubTree);
                if (userHive != null)
                {
                    RegistryKey bagRegKey = userHive.OpenSubKey(UserHiveSubKeyRootNonGlobal, RegistryKeyPermissionCheck.ReadSubTree);
                    if (bagRegKey != null)
                    {
                        string defaultPrinter = bagRegKey.GetValue("Device") as string;
                        if (!string.IsNullOrEmpty(defaultPrinter))
                        {
                            // Only the text before the first comma is used as the name, e.g.
                            // "Printer A,x,y" gives "Printer A". A value that starts with a comma
                            // gives an empty name and is skipped.
                            string[] defaultPrinterElements = defaultPrinter.Split(new char[] { ',' });
                            string defaultPrinterName = defaultPrinterElements[0];
                            if (!string.IsNullOrEmpty(defaultPrinterName))
                            {
                                try
                                {
                                    if (PrintSpoolerApi.IsCompatibleVoyagerV4Driver(defaultPrinterName))
                                    {
                                        _logger.LogMessage("Default printer, {0}, is associated with the Desktop Print Experience for user, {1}", defaultPrinterName, _userName);
                                        return defaultPrinterName;
                                    }
                                    else
                                    {
                                        _logger.LogMessage("Default printer, {0}, is NOT associated with the Desktop Print Experience for user, {1}", defaultPrinterName, _userName);
                                    }
                                }
                                catch (Exception e)
                                {
                                    _logger.LogMessage("==== Exception! Trying to determine if the default printer, '{0}', for user, {1}, is a compatible V4 driver! {2}", defaultPrinterName, _userName, e.Message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Trying to identify the default printer for user, {0}! {1}", _userName, e.Message);
            }

            return null;
        }

        /// <summary>
        /// Last fallback. It returns the first compatible printer in the order InstalledPrinters
        /// lists them, or null if none is compatible or the list can't be read.
        /// </summary>
        private string TryGetAnyV4CompatiblePrinter()
        {
            try
            {
                // Impersonate currently logged in user (has to be done within the context of this process).
                using (UTSManager.ImpersonateToken(_userImpersonationToken))
                {
                    // The enumeration runs while impersonating, so the list is read as the
                    // logged-in user instead of as the account of this process.
                    string[] localPrinters = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
                    foreach (string nextPrinter in localPrinters)
                    {
                        // A failure on one printer is logged and the loop goes on to the next, so
                        // one bad queue doesn't end the search.
                        try
                        {
                            if (PrintSpoolerApi.IsCompatibleVoyagerV4Driver(nextPrinter))
                            {
                                _logger.LogMessage("{0} is a Compatible Voyager V4 printer", nextPrinter);
                                return nextPrinter;
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.LogMessage("==== Exception! Trying to determine if the  printer, '{0}', is a compatible V4 driver! {1}", nextPrinter, e.Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Trying to get list of all installed printers for this user, '{0}'! {1}", _userName, e.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the active-session tuple (token, SID, and the two strings stored as domain and
        /// user name) for the impersonated user, or null when there is no match or a step throws.
        /// </summary>
        private Tuple<IntPtr, string, string, string> GetCurrentlyLoggedInUserTokenSIDDomainAndUserName()
        {
            Tuple<IntPtr, string, string, string> matchingUserSessionInfo = null;
            try
            {
                SecurityIdentifier currentUserSid;
                string currentUserName = "";
                // The SID is captured while impersonating, so it is the logged-in user's SID and
                // not the SID of this process's account.
                using (UTSManager.ImpersonateToken(_userImpersonationToken))
                {
                    WindowsIdentity wiCurrentIdentity = WindowsIdentity.GetCurrent();
                    currentUserSid = wiCurrentIdentity.User;
                    currentUserName = wiCurrentIdentity.Name;
                }

                try
                {
                    List<Tuple<IntPtr, string, string, string>> activeSessions = TSManager.ListActiveSessionsByTokenSIDDomainAndUserName();

                    // Find session for current logged-in user.
                    string [] keyNamesAtUserRoot = Registry.Users.GetSubKeyNames();
                    foreach (Tuple<IntPtr, string, string, string> nextSessionInfo in activeSessions)
                    {
                        foreach (string nextRootKey in keyNamesAtUserRoot)   // NOTE: First two entries are is ".Default" and "S-1-5-18" (i.e., Local System).
                        {
                            // A tuple matches only when its SID equals both an existing HKEY_USERS
                            // subkey name and the impersonated SID. This guarantees that the hive
                            // later opened by name is loaded.
                            if (nextSessionInfo.Item2 == nextRootKey && nextRootKey == currentUserSid.Value)  // NOTE: Item2 is the User's SID's Value.
                            {
                                _logger.LogMessage("Found active session for the currently logged in user, {0}", currentUserName);
                                // The loops don't break, so if several sessions share the SID the
                                // last one listed is kept.
                                matchingUserSessionInfo = nextSessionInfo;
                            }
                        }
                    }

                    if (matchingUserSessionInfo == null)
                    {
                        _logger.LogMessage("Failed to find an active user session for the currently logged in user, {0}. Nothing to return.", currentUserName);
                    }
                }
                catch (Exception e)
                {
                    _logger.LogMessage("==== Exception! Trying to get session information for the currently logged in user, {0}! {1}", currentUserName, e.Message);
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Trying to get SID and user name for the currently logged in user! {0}", e.Message);
            }

            return matchingUserSessionInfo;
        }
    }

}
