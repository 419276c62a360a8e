// Stand-in for the vendor's user-token helper (WTSGetActiveConsoleSessionId, DuplicateTokenEx,
// ImpersonateLoggedOnUser, CreateProcessAsUser). Impersonation changes nothing here. A process
// started in a user's session can't be had: the request is appended to SpawnedProcesses.txt in
// the host folder (environment variable VOYAGER_HOST_DIR), one line per request:
//   <domain>\<user><TAB><command line>
using System;
using System.IO;
using System.Linq;
using TerminalServices;

namespace UserTokenServices
{
    public static class UTSManager
    {
        private const uint ERROR_INVALID_HANDLE = 6;

        /// <summary>
        /// The token of the first logged-on session (the console user), or zero when no one is
        /// logged on.
        /// </summary>
        public static IntPtr GetTokenToImpersonateCurrentLoggedInUser()
        {
            Tuple<IntPtr, string, string, string> session = TSManager.ListActiveSessionsByTokenSIDDomainAndUserName().FirstOrDefault();
            return session == null ? IntPtr.Zero : session.Item1;
        }

        /// <summary>
        /// Disposing the result ends the impersonation.
        /// </summary>
        public static IDisposable ImpersonateToken(IntPtr hToken)
        {
            return new Impersonation();
        }

        public static IDisposable ImpersonateCurrentLoggedInUser()
        {
            return ImpersonateToken(GetTokenToImpersonateCurrentLoggedInUser());
        }

        /// <summary>
        /// 0 on success, else the Win32 error.
        /// </summary>
        public static uint SpawnProcessAsUser(IntPtr hUserToken, string sCommandLine)
        {
            Tuple<IntPtr, string, string, string> session = TSManager.ListActiveSessionsByTokenSIDDomainAndUserName().FirstOrDefault(s => s.Item1 == hUserToken);
            if (session == null)
            {
                return ERROR_INVALID_HANDLE;
            }
            string sSpawnedProcessesFile = Path.Combine(Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR") ?? "", "SpawnedProcesses.txt");
            File.AppendAllText(sSpawnedProcessesFile, session.Item3 + "\\" + session.Item4 + "\t" + sCommandLine + Environment.NewLine);
            return 0;
        }

        private class Impersonation : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
