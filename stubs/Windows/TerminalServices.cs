// Stand-in for the vendor's Terminal Services helper (WTSEnumerateSessions, WTSQueryUserToken and
// the token's SID and account). The user sessions logged on to this machine are listed in
// Sessions.xml in the host folder (environment variable VOYAGER_HOST_DIR):
//   <Sessions><Session Sid="S-1-5-21-..." Domain="HOST" User="alice" /></Sessions>
// The token of the n-th session (from 1) is the handle n.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

namespace TerminalServices
{
    public static class TSManager
    {
        /// <summary>
        /// Item1 the session's user token, Item2 the user's SID as HKEY_USERS names it, Item3 the
        /// domain, Item4 the user name. Empty when no one is logged on.
        /// </summary>
        public static List<Tuple<IntPtr, string, string, string>> ListActiveSessionsByTokenSIDDomainAndUserName()
        {
            List<Tuple<IntPtr, string, string, string>> sessions = new List<Tuple<IntPtr, string, string, string>>();
            string sSessionsFile = Path.Combine(Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR") ?? "", "Sessions.xml");
            if (!File.Exists(sSessionsFile))
            {
                return sessions;
            }

            // Mono's registry lists key names in lower case; give each SID in the form the user's
            // HKEY_USERS key has, as Windows does.
            string[] userKeyNames = Registry.Users.GetSubKeyNames();
            int iToken = 0;
            foreach (XElement session in XDocument.Load(sSessionsFile).Root.Elements("Session"))
            {
                string sSid = (string)session.Attribute("Sid");
                sSid = userKeyNames.FirstOrDefault(name => string.Equals(name, sSid, StringComparison.OrdinalIgnoreCase)) ?? sSid;
                sessions.Add(new Tuple<IntPtr, string, string, string>(new IntPtr(++iToken), sSid, (string)session.Attribute("Domain"), (string)session.Attribute("User")));
            }
            return sessions;
        }
    }
}
