/*
 * Holds one queue's configuration either as a ConfigurationFeatureSet or as its serialized XML
 * bytes, and derives the other form on first request. Each derived form is cached, so later
 * changes to the feature set do not alter bytes already produced. The hash is computed once from
 * the bytes and cached as well.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Text;

namespace EvvoNor {
    class QueueConfigurationData {
		#region Public methods
        public QueueConfigurationData(ConfigurationFeatureSet theConfigurationFeatures) {
            m_configurationFeatures = theConfigurationFeatures;
        }

        public QueueConfigurationData(byte[] theQueueConfigurationXml) {
            m_bQueueConfigurationXml = theQueueConfigurationXml;
        }
        #endregion

        #region  Data accessors
        /// <summary>
        /// Builds and caches the XML from the feature set when only the set was supplied; throws
        /// when neither form is present.
        /// </summary>
        public byte[] QueueConfigurationXmlBytes { 
            get {
                if (m_bQueueConfigurationXml == null) {
                    if (m_configurationFeatures != null) {
                        m_bQueueConfigurationXml = m_configurationFeatures.CreateQueueConfigurationXml();
                    } else {
                        throw new NullReferenceException("The ConfigurationFeatureSet is null and cannot be used to construction the queue configuration XML");
                    }
                }
                return m_bQueueConfigurationXml;
            }
        }

        /// <summary>
        /// Decodes the bytes again on every call.
        /// </summary>
        public string QueueConfigurationXmlString {
            get {
                string sXmlConfigBytes = Encoding.UTF8.GetString(QueueConfigurationXmlBytes);

                return sXmlConfigBytes;
            }
        }

        /// <summary>
        /// Parses the stored bytes on first use, which can throw
        /// XMLConfigurationFileParseFailedException or an XML parsing exception for bad content.
        /// </summary>
        public ConfigurationFeatureSet QueueConfigurationFeatures { 
            get {
                if (m_configurationFeatures == null) {
                    if (m_bQueueConfigurationXml != null) {
                        m_configurationFeatures = new ConfigurationFeatureSet(m_bQueueConfigurationXml);
                    } else {
                        throw new NullReferenceException("Queue configuration XML member is null and cannot be used to construction the list of ConfigurationFeature objects");
                    }
                }
                return m_configurationFeatures;
            }
        }

        /// <summary>
        /// False for an empty feature set, because CreateQueueConfigurationXml returns a
        /// zero-length array in that case.
        /// </summary>
        internal bool QueueConfigurationExists {
            get {
                return QueueConfigurationXmlBytes.Length != 0;
            }
        }

        /// <summary>
        /// The empty string marks "not yet computed"; computing the hash also forces the XML bytes
        /// to be built.
        /// </summary>
        internal string QueueConfigurationHash {
            get {
                if (m_sCachedQueueConfigurationHash.Length == 0) {
                    m_sCachedQueueConfigurationHash = PersistentHash.ComputePersistentHashStringForBytes(QueueConfigurationXmlBytes);
                }
                return m_sCachedQueueConfigurationHash;
            }
        }
        #endregion
        #region Private methods
        private byte[] CreateQueueConfigurationXmlFromFeatures(ConfigurationFeatureSet theConfigurationFeatures) {
            return (theConfigurationFeatures.CreateQueueConfigurationXml());
        }
        #endregion
        private byte[] m_bQueueConfigurationXml;
        private ConfigurationFeatureSet m_configurationFeatures;
        private string m_sCachedQueueConfigurationHash = "";
    }
}
