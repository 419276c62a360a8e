/*
 * Ties a CommonConfigurationFile, a driver or model name and a printer name to the per-queue
 * configuration. The QueueConfigurationData is created lazily on first access and kept for the
 * builder's lifetime. Callers set the two change flags and then call
 * EnsureTrackedStatusForQueueIsUpdated, which forwards only the flagged updates to the
 * last-processed tracker.
 */
using Obrefen.Printers.Extensions.Common.Utility;

using Logger = Microsoft.Samples.Printing.PrinterExtension.Logger;



namespace EvvoNor {
    // Main driver for building the queue configuration object
    internal class QueueConfigurationDataBuilder {
        #region Public
        public QueueConfigurationDataBuilder(CommonConfigurationFile oXmlConfigFile, string sDriverOrModelName, string printerName, AutoConfigLastProcessedQueueConfigurationTracker oLastProcessedQueueConfigurationTracker, Logger theLogger = null) {
            m_oXmlConfigFile = oXmlConfigFile;
            m_sDriverOrModelName = sDriverOrModelName;
            m_printerName = printerName;
            m_oLastProcessedQueueConfigurationTracker = oLastProcessedQueueConfigurationTracker;
            m_logger = theLogger;

        }

        public QueueConfigurationData QueueConfigurationDataInstance {
            get {
                if (m_theQueueConfigurationData == null) {
                    // The last argument asks for errors to be reported only once per process. If
                    // the result is null it is returned as is, and creation is tried again on the
                    // next access.
                    m_theQueueConfigurationData = m_oXmlConfigFile.CreateQueueConfigurationData(m_sDriverOrModelName, m_printerName, true);

                    if (m_theQueueConfigurationData != null) {
                        // Builds the queue configuration xml so it is cached with the data object.
                        byte[] cachedConfigurationXml = m_theQueueConfigurationData.QueueConfigurationXmlBytes;
                    }
                }
                return m_theQueueConfigurationData;
            }
        }

        /// <summary>
        /// Does nothing when neither flag is set. The two updates are independent, so both run when
        /// both flags are set, with the queue status first.
        /// </summary>
        public void EnsureTrackedStatusForQueueIsUpdated() {
            if (m_fQueueConfigurationStatusHasChanged) {
                // Reading the instance here may create the queue data if it has not been accessed
                // yet.
                m_oLastProcessedQueueConfigurationTracker.UpdateQueueConfigurationTrackedStatus(QueueConfigurationDataInstance);
            }
            if (m_fCommonConfigurationStatusHasChangedForQueue) {
                m_oLastProcessedQueueConfigurationTracker.UpdateCommonConfigurationTrackedStatusForQueue(m_oXmlConfigFile);
            }
        }

        /// <summary>
        /// Read only by EnsureTrackedStatusForQueueIsUpdated; setting this flag alone does not
        /// update the tracker.
        /// </summary>
        public bool CommonConfigurationStatusHasChangedForQueue { 
            get {
                return m_fCommonConfigurationStatusHasChangedForQueue;
            }
            set {
                m_fCommonConfigurationStatusHasChangedForQueue = value;
            }
        }

        public bool QueueConfigurationStatusHasChanged {
            get {
                return m_fQueueConfigurationStatusHasChanged;
            }
            set {
                m_fQueueConfigurationStatusHasChanged = value;
            }
        }
        #endregion
        #region PrivateAttributes
        private CommonConfigurationFile m_oXmlConfigFile;
        private AutoConfigLastProcessedQueueConfigurationTracker m_oLastProcessedQueueConfigurationTracker;
        private Logger m_logger;

        private QueueConfigurationData m_theQueueConfigurationData;
        private string m_sDriverOrModelName = "";
        private string m_printerName = "";
        private bool m_fCommonConfigurationStatusHasChangedForQueue;
        private bool m_fQueueConfigurationStatusHasChanged;
        #endregion
    }
}
