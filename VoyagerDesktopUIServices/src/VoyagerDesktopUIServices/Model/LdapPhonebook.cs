/*
 * Checks whether an LDAP directory can be reached and searches it for people to use as email or
 * fax recipients. IsLdapPhonebookAvailable reads the server names, ports, search root and name
 * attribute from networking features. It then starts a background task that probes the primary
 * server and, if that fails, the backup server, and writes the outcome to the connection-status
 * option in the data model. The probe stores the last DirectoryEntry it built in _ldapConnection,
 * and SearchForRecipients reads that field after waiting on _connectionCheck, so availability must
 * be established before any search returns results. Search hits are filtered, cleaned by the
 * Validate helpers and returned sorted by name.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.Model
{
    /// <summary>
    /// The LDAP phonebook manager
    /// </summary>
    internal class LdapPhonebook
    {
        /// <summary>
        /// Set once IsLdapPhonebookAvailable has started a connection check; from then on that
        /// method returns true at once and SearchForRecipients is allowed to query.
        /// </summary>
        private bool _ldapServerInitialized;
        private readonly IFeatureManagerProvider _featureManagerProvider;
        private readonly ViewModel.UIServices _uiServices;
        private readonly IDataModelManager _dataModelManager;
        /// <summary>
        /// Written on a thread-pool thread by CheckLdapServerConnection, first with default
        /// credentials and then anonymously; after a backup probe it holds the backup server's
        /// entry, whatever either probe's outcome.
        /// </summary>
        private DirectoryEntry _ldapConnection;
        /// <summary>
        /// The background probe started by IsLdapPhonebookAvailable; searches wait on it so that
        /// _ldapConnection is no longer being replaced while they use it.
        /// </summary>
        private Task<bool> _connectionCheck;

        /// <summary>
        /// Initializes a new instance of the <see cref="LdapPhonebook" /> class.
        /// </summary>
        /// <param name="provider">The feature manager provider</param>
        public LdapPhonebook(IFeatureManagerProvider provider, ViewModel.UIServices uiServices, IDataModelManager dataModelManager)
        {
            _featureManagerProvider = provider;
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
        }

        /// <summary>
        /// Determines whether the ldap phonebook is available.
        /// </summary>
        /// <returns>true if available; otherwise, false.</returns>
        public bool IsLdapPhonebookAvailable()
        {
            // Once a check has been started, every later call returns true without looking at the
            // data model again, even if the background probe ended with No_Server.
            if (_ldapServerInitialized)
            {
                return true;
            }

            // Each early exit below records No_Server in the data model before returning false, so
            // the status option is updated even when no probe runs.
            if (!_uiServices.GetBidiUtility().IsBidiDataAvailable())
            {
                UpdateLdapConnectionStatus(ValueEnum.kConfigOptionLdapConnectionStatus_No_Server);
                return false;
            }

            if (!_dataModelManager.GetLDAPServerSettings())
            {
                UpdateLdapConnectionStatus(ValueEnum.kConfigOptionLdapConnectionStatus_No_Server);
                return false;
            }

            // Empty strings mean not configured; every feature read below overwrites its variable
            // only when the feature manager exists and reports the feature as supported.
            string ldapServerName = "";
            string ldapServerNameSettings = "";
            string ldapServerNameDiscovery = "";
            string ldapServerPort = "";

            string ldapBackupServerName = "";
            string ldapBackupServerNameSettings = "";
            string ldapBackupServerNameDiscovery = "";
            string ldapBackupServerPort = "";

            string ldapSearchRoot = "";

            // First: Get values from printer DataModel
            IStringFeatureManager stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapBackupSearchRoot));
            if (stringFeatureManager != null && stringFeatureManager.IsSupported())
            {
                ldapSearchRoot = stringFeatureManager.GetCurrentValue();
            }

            stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLDAPServerNameDiscovered));
            if (stringFeatureManager != null && stringFeatureManager.IsSupported())
            {
                ldapServerNameDiscovery = stringFeatureManager.GetCurrentValue();
            }

            stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapServerName));
            if (stringFeatureManager != null && stringFeatureManager.IsSupported())
            {
                ldapServerNameSettings = stringFeatureManager.GetCurrentValue();
            }

            IIntegerFeatureManager integerFeatureManager = _featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapServerPort));
            // The port is read only when it is also specified, so an unset port stays empty and
            // the LDAP path is built without a port suffix.
            if (integerFeatureManager != null && integerFeatureManager.IsSupported() && integerFeatureManager.IsSpecified())
            {
                ldapServerPort = integerFeatureManager.GetCurrentValue().ToString();
            }

            stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLDAPBackupServerNameDiscovered));
            if (stringFeatureManager != null && stringFeatureManager.IsSupported())
            {
                ldapBackupServerNameDiscovery = stringFeatureManager.GetCurrentValue();
            }

            stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLDAPBackupServerNameSettings));
            if (stringFeatureManager != null && stringFeatureManager.IsSupported())
            {
                ldapBackupServerNameSettings = stringFeatureManager.GetCurrentValue();
            }

            integerFeatureManager = _featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLDAPBackupServerPort));
            if (integerFeatureManager != null && integerFeatureManager.IsSupported() && integerFeatureManager.IsSpecified())
            {
                ldapBackupServerPort = integerFeatureManager.GetCurrentValue().ToString();
            }

            // A primary server is required, but either the configured or the discovered name will
            // do; a missing backup name is allowed and only skips the fallback probe.
            if (string.IsNullOrEmpty(ldapServerNameSettings) && string.IsNullOrEmpty(ldapServerNameDiscovery))
            {
                UpdateLdapConnectionStatus(ValueEnum.kConfigOptionLdapConnectionStatus_No_Server);
                return false;
            }

            // A configured name wins over a discovered one, for example settings "dir1" and
            // discovered "dir2" give "dir1"; an empty setting falls back to the discovered name,
            // and the backup name is chosen the same way.
            ldapServerName = string.IsNullOrEmpty(ldapServerNameSettings) ? ldapServerNameDiscovery : ldapServerNameSettings;
            ldapBackupServerName = string.IsNullOrEmpty(ldapBackupServerNameSettings) ? ldapBackupServerNameDiscovery : ldapBackupServerNameSettings;

            // Second: Get attribute Name
            IStringFeatureManager stringFeatureManagerAccount = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapAttribute_AccountName));
            // Falls back to "cn" when the account-name attribute feature is not supported; the
            // probe uses this attribute in its test query.
            string ldapAttributeName_Name = "cn";
            if (stringFeatureManagerAccount != null && stringFeatureManagerAccount.IsSupported())
            {
                ldapAttributeName_Name = stringFeatureManagerAccount.GetCurrentValue();
            }

            // Created cold rather than run right away, so the continuation can be attached before
            // Start; the body blocks a pool thread while it waits on each probe in turn.
            var connectionTask = new Task<bool>(() =>
            {
                var checkTask = CheckLdapServerConnection(ldapSearchRoot, ldapServerName, ldapServerPort, ldapAttributeName_Name);
                checkTask.Wait();
                if (!checkTask.Result)
                {
                    if (!string.IsNullOrEmpty(ldapBackupServerName))
                    {
                        checkTask = CheckLdapServerConnection(ldapSearchRoot, ldapBackupServerName, ldapBackupServerPort, ldapAttributeName_Name);
                        checkTask.Wait();
                    }
                }

                // Gives the primary result when that probe succeeded or when no backup name
                // exists; otherwise it gives the backup probe's result.
                return checkTask.Result;
            });

            // The status update runs on the synchronization context of the calling thread, so this
            // method must be called where SynchronizationContext.Current is set (such as a UI
            // thread); otherwise FromCurrentSynchronizationContext throws before the probe starts.
            Task uiUpdate = connectionTask.ContinueWith(t =>
            {
                if (t.Result)
                {
                    UpdateLdapConnectionStatus(ValueEnum.kConfigOptionLdapConnectionStatus_Ok);
                }
                else
                {
                    UpdateLdapConnectionStatus(ValueEnum.kConfigOptionLdapConnectionStatus_No_Server);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());

            connectionTask.Start();
            _connectionCheck = connectionTask;

            // Set before the probe finishes, so the method reports true while the connection is
            // still being tested; the real outcome reaches only the status option.
            _ldapServerInitialized = true;

            return true;
        }

        /// <summary>
        /// Searches for recipients based on the specified filter and if email is required or not.
        /// </summary>
        /// <param name="sFilter">The s filter.</param>
        /// <param name="fEmailRequired">if set to <c>true</c> [f email required].</param>
        /// <returns>The phonebook recipient entries</returns>
        public List<PhonebookRecipientEntry> SearchForRecipients(string sFilter, bool fEmailRequired = false)
        {
            // Stays empty, and is returned empty, when no availability check has been started,
            // when nothing matches, or when an exception is thrown before any entry is added.
            List<PhonebookRecipientEntry> colRecipientEntries = new List<PhonebookRecipientEntry>();
            int searchCount = 0;
            int numberOfNoEmailOrFaxAddressInSearch = 0;

            if (_ldapServerInitialized)
            {
                try
                {
                    // Get attribute name values if any
                    string emailAttributeName = "mail";
                    string nameAttributeName = "cn";
                    string phoneNumberAttributeName = "telephoneNumber";
                    string faxNumberAttributeName = "facsimileTelephoneNumber";

                    // Each attribute name falls back to the default above unless its networking
                    // feature is supported; these names drive both the LDAP filter and the
                    // property reads below.
                    var fmAttributeName_n = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapAttribute_AccountName));
                    if (fmAttributeName_n != null && fmAttributeName_n.IsSupported())
                    {
                        nameAttributeName = fmAttributeName_n.GetCurrentValue();
                    }

                    var fmAttributeName_pn = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapAttribute_OfficeVoice));
                    if (fmAttributeName_pn != null && fmAttributeName_pn.IsSupported())
                    {
                        phoneNumberAttributeName = fmAttributeName_pn.GetCurrentValue();
                    }

                    var fmAttributeName_fn = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapAttribute_OfficeFax));
                    if (fmAttributeName_fn != null && fmAttributeName_fn.IsSupported())
                    {
                        faxNumberAttributeName = fmAttributeName_fn.GetCurrentValue();
                    }

                    var fmAttributeName_e = _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapAttribute_Email));
                    if (fmAttributeName_e != null && fmAttributeName_e.IsSupported())
                    {
                        emailAttributeName = fmAttributeName_e.GetCurrentValue();
                    }

                    // If the probe task faulted, Wait throws an AggregateException, which the
                    // catch at the end turns into an empty result.
                    if (_connectionCheck != null)
                    {
                        _connectionCheck.Wait();
                    }

                    DirectorySearcher directorySearcher = new DirectorySearcher(_ldapConnection);
                    directorySearcher.PropertiesToLoad.Add(emailAttributeName); // add email here
                    directorySearcher.PropertiesToLoad.Add(nameAttributeName); // add name here
                    directorySearcher.PropertiesToLoad.Add(phoneNumberAttributeName);  // add phone here
                    directorySearcher.PropertiesToLoad.Add(faxNumberAttributeName); // add fax here
                    // A nonzero PageSize makes the searcher request paged results in pages of
                    // 1000, so large directories are read page by page.
                    directorySearcher.PageSize = 1000;

                    // only accept filter input made of safe characters
                    string rexPattern = "^[\\-\\.a-zA-Z0-9 ÇüéâäàåçêëèïîíìÄÅÉæÆôöòûùÖÜáíóúñÑÀÁÂÃÈÊËÌÍÎÏÐÒÓÔÕØÙÚÛÝßãðõøýþÿ]+$";
                    // The allowed set is letters including Latin-1 accented ones, digits, space,
                    // hyphen and dot; any other character makes the whole prefix empty, so the
                    // name clause below becomes "attr=*" and matches every value.
                    var elFilter = sFilter.Trim();
                    Regex regex = new Regex(rexPattern);
                    if (regex.IsMatch(elFilter))
                    {
                        sFilter = sFilter.Trim();
                    }
                    else
                    {
                        sFilter = "";
                    }

                    if (fEmailRequired)
                    {
                        // For example, with name attribute "cn", prefix "Jo" and email attribute
                        // "mail", the filter is
                        // "(&(objectClass=user)(objectCategory=person)(cn=Jo*)(mail=*)(!mail='
                        // '))", which keeps only person entries whose name starts with the prefix
                        // and that have the attribute.
                        directorySearcher.Filter = string.Format("(&(objectClass=user)(objectCategory=person)({0}={1}*)({2}=*)(!{2}=' '))", nameAttributeName, sFilter, emailAttributeName);
                    }
                    else
                    {
                        // Without the email requirement, the filter requires the fax attribute
                        // instead, so this search yields fax recipients.
                        directorySearcher.Filter = string.Format("(&(objectClass=user)(objectCategory=person)({0}={1}*)({2}=*)(!{2}=' '))", nameAttributeName, sFilter, faxNumberAttributeName);
                    }

                    // Makes up to three attempts, sleeping 500 ms after each empty result (the
                    // third one included), and stops after the first non-empty result set is
                    // processed.
                    for (int count = 0; count < 3; count++)
                    {
                        var dirSearchResults = directorySearcher.FindAll();

                        // Return number of search results found
                        searchCount = dirSearchResults.Count;

                        if (0 == dirSearchResults.Count)
                        {
                            // wait then redo search
                            Thread.Sleep(500);
                        }
                        else
                        {
                            foreach (SearchResult searchResult in dirSearchResults)
                            {
                                bool isEmailOrFax = false;
                                if (fEmailRequired)
                                {
                                    if (searchResult.Properties[emailAttributeName].Count > 0)
                                    {
                                        isEmailOrFax = true;
                                    }
                                }
                                else
                                {
                                    if (searchResult.Properties[faxNumberAttributeName].Count > 0)
                                    {
                                        isEmailOrFax = true;
                                    }
                                }

                                // Uses the non-short-circuit &, so both operands are always
                                // evaluated; an entry is built only when it has a name and the
                                // required email or fax attribute.
                                if ((searchResult.Properties[nameAttributeName].Count > 0) & isEmailOrFax)   // skip this entry if there is no name and email
                                {
                                    var recipientEntry = new PhonebookRecipientEntry
                                    {
                                        Id = Guid.NewGuid().ToString(),
                                        Name = (searchResult.Properties[nameAttributeName].Count > 0 ? ValidateName(searchResult.Properties[nameAttributeName][0].ToString()) : string.Empty),
                                        PhoneNumber = searchResult.Properties[phoneNumberAttributeName].Count > 0 ? ValidateFaxOrPhoneNumber(searchResult.Properties[phoneNumberAttributeName][0].ToString()) : string.Empty,
                                        EmailAddress = searchResult.Properties[emailAttributeName].Count > 0 ? ValidateEmail(searchResult.Properties[emailAttributeName][0].ToString()) : string.Empty,
                                        FaxNumber = searchResult.Properties[faxNumberAttributeName].Count > 0 ? ValidateFaxOrPhoneNumber(searchResult.Properties[faxNumberAttributeName][0].ToString()) : string.Empty 
                                    };

                                    if (fEmailRequired)
                                    {
                                        // A raw value may exist but become blank after cleaning,
                                        // for example a fax value made only of letters other than
                                        // A, B, C, D and S; such entries are counted and dropped.
                                        if (!string.IsNullOrWhiteSpace(recipientEntry.EmailAddress))
                                        {
                                            colRecipientEntries.Add(recipientEntry);
                                        }
                                        else
                                        {
                                            numberOfNoEmailOrFaxAddressInSearch++;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrWhiteSpace(recipientEntry.FaxNumber))
                                        {
                                            colRecipientEntries.Add(recipientEntry);
                                        }
                                        else
                                        {
                                            numberOfNoEmailOrFaxAddressInSearch++;
                                        }
                                    }
                                }
                            }

                            dirSearchResults.Dispose();
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are written to the console and not rethrown, so callers get
                    // whatever entries were added before the failure.
                    Console.WriteLine("Exception caught:\n\n" + e.ToString());
                }
            }

            // Sorts by Name with the default string comparer, so the order is independent of the
            // directory's return order.
            return colRecipientEntries.OrderBy(o => o.Name).ToList();
        }

        /// <summary>
        /// This method connects to LDAP server
        /// </summary>
        /// <param name="searchRoot">The search root</param>
        /// <param name="serverName">Name of the server</param>
        /// <param name="serverPort">The port</param>
        /// <param name="ldapAttributeName_Name">The name attribute</param>
        /// <returns>true if ldap server is accessible; otherwise, false.</returns>
        private async Task<bool> CheckLdapServerConnection(string searchRoot, string serverName, string serverPort, string ldapAttributeName_Name)
        {
            // NULL username and password will result in using windows credentials
            bool fResult = true;

            // The DirectoryEntry construction and the test queries run on the thread pool; fResult
            // is captured by the lambda and read after the await.
            await Task.Run(() =>
            {
                string target = serverName;

                int port;
                if (!string.IsNullOrWhiteSpace(serverPort) && int.TryParse(serverPort, out port))
                {
                    target += ":" + serverPort;
                }

                try
                {
                    string path = "LDAP://" + target;

                    if (!string.IsNullOrEmpty(searchRoot))
                    {
                        path += "/" + searchRoot;
                    }

                    // Binds first with the current Windows credentials (null user and password);
                    // if the test query fails, it retries with an anonymous bind, and only if both
                    // fail is the result false.
                    _ldapConnection = new DirectoryEntry(path);
                    if (!CheckCredentials(_ldapConnection, ldapAttributeName_Name))
                    {
                        _ldapConnection = new DirectoryEntry(path, null, null, AuthenticationTypes.Anonymous);
                        if (!CheckCredentials(_ldapConnection, ldapAttributeName_Name))
                            fResult = false;
                    }
                }
                catch (Exception e)
                {
                    // An exception here, including a malformed path, counts as an unreachable
                    // server, and the primary-to-backup fallback then applies.
                    Console.WriteLine("Exception caught while creating DirectoryEntry:\n\n" + e.ToString());
                    fResult = false;
                }
            });

            return fResult;
        }

        /// <summary>
        /// This method checks credentials
        /// </summary>
        /// <param name="ldapConnection">The ldap connection is valid or not</param>
        /// <returns></returns>
        private bool CheckCredentials(DirectoryEntry ldapConnection, string ldapAttributeName_Name)
        {
            if (null == ldapConnection)
                return false;

            // Reachability is proven by running a real query, because a DirectoryEntry binds
            // lazily and constructing it does not contact the server.
            DirectorySearcher directorySearcher = new DirectorySearcher(ldapConnection);

            // add only name property to load list
            directorySearcher.PropertiesToLoad.Add(ldapAttributeName_Name);

            // filter to search aliased or unaliased entries
            directorySearcher.Filter = string.Format("(&(objectClass=user)(objectCategory=person)({0}=test))", ldapAttributeName_Name);

            try
            {
                // The result is discarded; success means only that the query finished without
                // throwing, even when no entry with the name "test" exists.
                var searchResult = directorySearcher.FindOne();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught:\n\n" + e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update Ldap connection status
        /// </summary>
        /// <param name="enumLdapStatus">enumerated ldap connection status</param>
        private void UpdateLdapConnectionStatus(ValueEnum enumLdapStatus)
        {
            // Both the feature identifier and the feature reference are disposed after the write;
            // the cast result is used without a null check, so the feature must be an option
            // feature.
            using (FeatureIdentifierClr featureIdClr = new FeatureIdentifierClr(FeatureEnum.kConfigOptionLdapConnectionStatus))
            {
                using (OptionFeatureRefClr objectClr = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdClr) as OptionFeatureRefClr)
                {
                    objectClr.SetCurrentOptionValue(enumLdapStatus);
                }
            }
        }

        /// <summary>
        /// Validates the name and returns a sanitized name.
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>The validated and sanitized name</returns>
        private string ValidateName(string name)
        {
            // remove brackets and truncate to 31 chars
            string validName = Truncate(CleanInput(name, @"\[|\]"), 31);
            if (string.IsNullOrWhiteSpace(validName))
            {
                return string.Empty;
            }
            return validName;
        }

        /// <summary>
        /// Validates the fax or phone number and returns a sanitized fax or phone number.
        /// </summary>
        /// <param name="faxOrPhoneNumber">The fax or phone number</param>
        /// <returns>The validated and sanitized fax or phone number</returns>
        private string ValidateFaxOrPhoneNumber(string faxOrPhoneNumber)
        {
            // remove any character not allowed in a dial string and truncate to 46 chars
            string validFaxNumber = Truncate(CleanInput(faxOrPhoneNumber, @"([^0123456789\!#\$\*\(\)=:/,<>ABCDS ])*"), 46);
            if (string.IsNullOrWhiteSpace(validFaxNumber))
            {
                return string.Empty;
            }
            return validFaxNumber;
        }

        /// <summary>
        /// Validates the email and returns a sanitized email.
        /// </summary>
        /// <param name="email">The email</param>
        /// <returns>The validated and sanitized email</returns>
        private string ValidateEmail(string email)
        {
            // truncate to 59 chars
            string validEmail = Truncate(email, 59);
            if (string.IsNullOrWhiteSpace(validEmail))
            {
                return string.Empty;
            }
            return validEmail;
        }

        /// <summary>
        /// Performs truncation if the input source string.
        /// </summary>
        /// <param name="source">The source to be sanitize</param>
        /// <param name="maxLength">The maximum length</param>
        /// <returns>The truncated string which is well-formed</returns>
        private string Truncate(string source, int maxLength)
        {
            // Keeps the first maxLength UTF-16 code units, so a surrogate pair at the cut can be
            // split.
            if (source.Length > maxLength)
            {
                source = source.Substring(0, maxLength);
            }

            return source;
        }

        /// <summary>
        /// Deletes every match of the pattern; a regex error, such as an invalid pattern, yields an
        /// empty string, which the Validate helpers pass on as empty.
        /// </summary>
        private string CleanInput(string source, string pattern)
        {
            try
            {
                return Regex.Replace(source, pattern, "", RegexOptions.None);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
