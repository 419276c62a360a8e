/*
 * Decides whether a user belongs to the local Administrators group by reading it through the WinNT
 * directory provider. Both public methods open the group entry and hand it to IsMemberOfGroup.
 * That method matches each member's path against the domain and user names, and can descend into
 * nested groups. The current-user variant takes both names from the Windows identity and keeps its
 * answer in a static cache. Any exception is reported and turns into false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;


using System.DirectoryServices;
using System.Security.Principal;

using Obrefen.Printers.Extensions.Common.Utility;


namespace Microsoft.Samples.Printing.PrinterExtension
{  
    public class ActiveDirectoryGroupUtilities
    {
        /// <summary>
        /// Null until a lookup succeeds; after that the stored value is returned without touching
        /// the directory again.
        /// </summary>
        private static bool? isCurrentUserMembersOfAdministratorsGroupCachedValue;

        static bool IsMemberOfGroup(string userDomainName, string userName, DirectoryEntry groupDirectoryEntry, bool recurse)
        {
           

            List<DirectoryEntry> subgroupList = new List<DirectoryEntry>();

            // Invokes the ADSI Members method; the result is enumerated as plain COM objects, each
            // wrapped below.
            object members = groupDirectoryEntry.Invoke("Members", null);

            foreach (object member in (IEnumerable)members)
            {
                DirectoryEntry groupEntry = new DirectoryEntry(member);
                // We can never match the user we care about unless the path contains at least 4 elements.
                string[] pathComponents = groupEntry.Path.Split('/');
                if (pathComponents.Length > 3)
                {
                    string entryUser = pathComponents[3];
                    string entryDomain = pathComponents[2];

                    // Do NOT do a case sensitive comparison.
                    if (String.Equals(userDomainName, entryDomain, StringComparison.CurrentCultureIgnoreCase) &&
                        String.Equals(userName, entryUser, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;

                    }                    
                }
                // The case-sensitive match on "Group" decides which members are searched later;
                // all direct members are checked before any subgroup.
                if (string.Equals(groupEntry.SchemaClassName, "Group"))
                {
                    subgroupList.Add(groupEntry);
                }
            }

            if (recurse)
            {
                foreach (DirectoryEntry subgroupEntry in subgroupList)
                {
                    if (IsMemberOfGroup(userDomainName, userName, subgroupEntry, recurse))
                    {
                        return true;
                    }                    
                }               
            }
            return false;

        }

        public static bool IsMembersOfAdministratorsGroup(String optionalUserDomainName, String userName, bool recurse = true)
        {
            bool isMembersOfAdministratorsGroup = false;
            if (String.IsNullOrEmpty(optionalUserDomainName))
            {
                // Local accounts carry the machine name as their domain segment, so an empty
                // domain is matched against it.
                optionalUserDomainName = Environment.MachineName;
            }

            List<string> memberNames = new List<string>();
           
            try
            {
                using (DirectoryEntry entry = new DirectoryEntry("WinNT://./Administrators,group"))
                {                  
                    isMembersOfAdministratorsGroup = IsMemberOfGroup(optionalUserDomainName, userName, entry, recurse);
                }
            }
            catch (Exception e)
            {
               
                // Any failure is reported here, and the method still returns false.
                ObrefenDebug.Unreachable("IsMembersOfAdministratorsGroup() FAILED! Will return  false and continue: " + e.Message);
            }

            return isMembersOfAdministratorsGroup;
        }

        public static bool IsCurrentUserMemberOfAdministratorsGroup()
        {
            if (isCurrentUserMembersOfAdministratorsGroupCachedValue != null)
            {
                return (bool)isCurrentUserMembersOfAdministratorsGroupCachedValue;
            }

            List<string> memberNames = new List<string>();

            try
            {
                string [] userWithDomainNames = WindowsIdentity.GetCurrent().Name.Split('\\');    
                using (DirectoryEntry entry = new DirectoryEntry("WinNT://./Administrators,group"))
                {                 
                    isCurrentUserMembersOfAdministratorsGroupCachedValue = IsMemberOfGroup(userWithDomainNames[0],userWithDomainNames[1], entry, true);
                }
            }
            catch (Exception e)
            {

                ObrefenDebug.Unreachable("IsMembersOfAdministratorsGroup() FAILED! Will return  false and continue: " + e.Message);
            }

            // After an exception the cache stays null, so this returns false and the next call
            // tries the lookup again.
            return isCurrentUserMembersOfAdministratorsGroupCachedValue ?? false;
        }

 

        
    }
}
