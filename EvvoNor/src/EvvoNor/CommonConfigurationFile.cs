/*
 * Locates the shared configuration XML through a registry value under HKLM, loads its bytes into a
 * CommonConfigurationData, and hands out per-queue configuration built from that data. All loading
 * happens once, in ReinitializeFromSourceData, which each constructor calls; afterwards the object
 * only reads its fields. When the file cannot be found or read, the data field still holds an
 * empty CommonConfigurationData and the path is cleared, so CommonConfigurationHash and
 * CreateQueueConfigurationData can be called without a null check. The logger is optional, and
 * every log call is skipped when it is null.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Security;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Security.AccessControl;


#region External Namespace Aliases
using Logger = Microsoft.Samples.Printing.PrinterExtension.Logger;
#endregion

namespace EvvoNor {
    class CommonConfigurationFile {

        #region Public Methods
        public CommonConfigurationFile() {
            ReinitializeFromSourceData();
        }

        /// <summary>
        /// The logger must be assigned before ReinitializeFromSourceData runs, otherwise the
        /// messages written while loading are lost.
        /// </summary>
        public CommonConfigurationFile(Logger theLogger) {
            m_logger = theLogger;

            ReinitializeFromSourceData();
        }

        /// <summary>
        /// True only after ReadXmlConfigFile has built the configuration data from the file; false
        /// when the registry key or value is missing, the file is absent, or building the data
        /// failed.
        /// </summary>
        public bool ConfigurationFileExists {
			get {
				return m_fCommonConfigurationFileExists;
			}
        }

        /// <summary>
        /// Empty whenever ConfigurationFileExists is false, even if a path was computed from the
        /// registry before the read failed.
        /// </summary>
        public string ConfigurationFilePathAndFileName {
			get {
				return m_sCommonConfigurationXmlFullPathAndFileName;
			}
        }

        public string CommonConfigurationHash {
            get {
                return m_bCommonConfigurationData.CommonConfigurationHash;
            }
        }

        /// <summary>
        /// Passes the stored logger through and forwards fReportErrorOnlyOncePerProcess unchanged;
        /// when no file was read this works on the empty default data.
        /// </summary>
        public QueueConfigurationData CreateQueueConfigurationData(string sModel, string sQueue, bool fReportErrorOnlyOncePerProcess = false) {
            return m_bCommonConfigurationData.CreateQueueConfigurationData(sModel, sQueue, m_logger, fReportErrorOnlyOncePerProcess);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Resetting first means a failure at any later step leaves the object in the "no file"
        /// state, which the final block turns into empty defaults.
        /// </summary>
        private void ReinitializeFromSourceData() {
            m_fCommonConfigurationFileExists = false;
            m_sCommonConfigurationXmlFullPathAndFileName = "";
            m_bCommonConfigurationData = null;

            try {
                // The 64-bit view is requested explicitly, so a 32-bit process reads the same HKLM
                // key as a 64-bit one.
                using (RegistryKey rkConfigurationLocalMachineRootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)) {
                    // OpenSubKey returns null for a missing key, which leaves the defaults in
                    // place without logging anything; the key is opened read-only.
                    using (RegistryKey rkConfigurationKey = rkConfigurationLocalMachineRootKey?.OpenSubKey(Constants.ksConfigurationRegistryKeyName, false)) {
                        if (rkConfigurationKey != null) {
                            try {
                                // A value that is missing or not of string type gives null here,
                                // and an empty string is treated the same way, so neither leads to
                                // a file read.
                                string sConfigfileRepositoryUNC = rkConfigurationKey.GetValue(ksRepositoryUNCPathValueName) as string;
                                if (sConfigfileRepositoryUNC != null && sConfigfileRepositoryUNC.Length > 0) {
                                    // The file name is appended to the repository folder; for a
                                    // registry value R the result is R\CommonConfiguration.xml.
                                    m_sCommonConfigurationXmlFullPathAndFileName = System.IO.Path.Combine(sConfigfileRepositoryUNC, ksCommonConfigurationXmlFileName);
                                    if (! ReadXmlConfigFile(m_sCommonConfigurationXmlFullPathAndFileName)) {
                                        // If file read fails it could just be a permissions problem
                                        // trying to look in a shared folder. Try again impersonating
                                        // the logged in user.
                                        m_logger?.LogMessage("==== Attempting to impersonate logged in user and re-read the XML Config file in case it was a permissions issue");
                                        using ( UserTokenServices.UTSManager.ImpersonateCurrentLoggedInUser()) {
                                            // The result of this second attempt is not checked,
                                            // because success is recorded in
                                            // m_fCommonConfigurationFileExists; the object
                                            // returned by the impersonation call is disposed as
                                            // soon as the read finishes.
                                            ReadXmlConfigFile(m_sCommonConfigurationXmlFullPathAndFileName);
                                        }
                                    }
                                }
                            } catch (Exception anyExceptionGettingConfigRepoUncLocation) {
                                // Catches errors from reading the value, combining the path or
                                // impersonating; the outer catch is reached only by failures
                                // opening the keys.
                                m_logger?.LogMessage("==== Exception! Failed to get the configuration file name from the HKLM value named '" + ksRepositoryUNCPathValueName + "': " + anyExceptionGettingConfigRepoUncLocation.Message);
                            }
                        }
                    }
                }
            } catch (Exception anyOpenKeyException) {
                m_logger?.LogMessage("==== Exception! Failed to open the HKLM registry key, '" + Constants.ksConfigurationRegistryKeyName + "': " + anyOpenKeyException.Message);
            }

            // Falls back to an empty CommonConfigurationData so callers never see a null data
            // object.
            if (!m_fCommonConfigurationFileExists) {
                m_sCommonConfigurationXmlFullPathAndFileName = "";
                m_bCommonConfigurationData = new CommonConfigurationData();
            } else {
                m_logger?.LogMessage("==== Success reading the CommonConfigurationData from the configuration file, " + m_sCommonConfigurationXmlFullPathAndFileName);
            }
        }

        /// <summary>
        /// Returns true and sets the exists flag only when the file is present and
        /// CommonConfigurationData accepts its bytes. A missing file, or any exception while
        /// reading or building the data, logs a failure and returns false, leaving the flag
        /// unchanged.
        /// </summary>
        private bool ReadXmlConfigFile(string sFilePath) {
            if (File.Exists(m_sCommonConfigurationXmlFullPathAndFileName)) {
                try {
                    m_bCommonConfigurationData = new CommonConfigurationData(File.ReadAllBytes(m_sCommonConfigurationXmlFullPathAndFileName));
                    m_fCommonConfigurationFileExists = true;
                    return true;
                } catch (Exception anyExceptionReadingConfigXmlFile) {
                    m_logger?.LogMessage("==== Exception! Failed to create CommonConfigurationData from the configuration file, " + m_sCommonConfigurationXmlFullPathAndFileName + ": " + anyExceptionReadingConfigXmlFile.Message);
                }
            }
            m_logger?.LogMessage("==== Failure:  Could not read CommonConfigurationData from the configuration file, " + m_sCommonConfigurationXmlFullPathAndFileName);
            return false;
        }

        private FileStream ConfigurationFileStream {
            get {
                try {
                    if (m_fCommonConfigurationFileExists && m_sCommonConfigurationXmlFullPathAndFileName.Length > 0) {
                        return File.OpenRead(m_sCommonConfigurationXmlFullPathAndFileName); 
                    }
                    if (m_logger != null) {
                        m_logger.LogMessage("==== Error! Can't open configuration file because it doesn't exist.");
                        throw (new FileNotFoundException("Can't open configuration file because it doesn't exist"));
                    }
                } catch (Exception exceptionTryingToOpenFile) {
                    if (m_logger != null) {
                        m_logger.LogMessage("==== Exception! Trying to open " + m_sCommonConfigurationXmlFullPathAndFileName + ": " + exceptionTryingToOpenFile.Message);
                        throw (new FileLoadException("Failed to load configuration file", m_sCommonConfigurationXmlFullPathAndFileName, exceptionTryingToOpenFile));
                    }
                }
                return null;
            }
        }
        #endregion
        #region Private Attributes
        private static string ksRepositoryUNCPathValueName = "RepositoryUNCPath";
        private static string ksCommonConfigurationXmlFileName = "CommonConfiguration.xml";
        private Logger m_logger;
        private bool m_fCommonConfigurationFileExists;
        private CommonConfigurationData m_bCommonConfigurationData;
        private string m_sCommonConfigurationXmlFullPathAndFileName = "";
        #endregion
    }
}
