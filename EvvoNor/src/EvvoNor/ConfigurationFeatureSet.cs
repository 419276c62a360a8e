/*
 * Holds the configuration features of one queue, keyed and ordered by their XML feature name,
 * together with the model name and UID. The byte-array constructor parses queue configuration XML
 * into ConfigurationFeature objects and keeps only the features the feature dictionary recognizes.
 * CreateQueueConfigurationXml goes the other way and serializes the set to UTF-8 XML bytes.
 * GetDocumentFeatures and GetDeviceFeatures split the set by mode into new sets that share the
 * same feature objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.IO;
using Obrefen.Printers.Extensions.Common.Utility;

namespace EvvoNor {
    class ConfigurationFeatureSet {
		public ConfigurationFeatureSet() {
		}

		/// <summary>
		/// Exact key lookup by XML feature name; returns null when the name is absent.
		/// </summary>
		public ConfigurationFeature TryGetFeature(string sXmlConfigFeature) {
			ConfigurationFeature aConfigFeature = null;
			m_configurationFeatures.TryGetValue(sXmlConfigFeature, out aConfigFeature);
			return aConfigFeature;
        }

        /// <summary>
        /// Scans in key order and returns the first feature whose mapped enum matches, or null when
        /// none does.
        /// </summary>
        public ConfigurationFeature TryGetFeature(ObbeNo.DataModelIdsClr.FeatureEnum eFeature) {
            foreach (KeyValuePair<string, ConfigurationFeature> kvp in m_configurationFeatures) {
                if (kvp.Value.Feature == eFeature) {
                    return kvp.Value;
                }
            }
            return null;
        }

        public IEnumerable<ConfigurationFeature> Features => m_configurationFeatures.Values;

        public ConfigurationFeatureSet GetDocumentFeatures() {
            return GetFeaturesWithThisMode(XmlConfigFeatureEntry.ModeEnum.DOCUMENT);
        }

        public ConfigurationFeatureSet GetDeviceFeatures() {
            return GetFeaturesWithThisMode(XmlConfigFeatureEntry.ModeEnum.DEVICE);
        }

        /// <summary>
        /// Null or empty input leaves an empty set. ModelName and UID elements are accepted but not
        /// read, so ModelName and ModelUid stay null after parsing, and any other non-Feature child
        /// of the root throws. Features with unsupported names are dropped without an error.
        /// </summary>
        public ConfigurationFeatureSet(byte[] bTheQueueConfigurationXml) {
            if (bTheQueueConfigurationXml == null || bTheQueueConfigurationXml.Length == 0) {
                return;
            }
            MemoryStream mStream = new MemoryStream(bTheQueueConfigurationXml);
            XDocument doc = XDocument.Load(mStream);
            IEnumerable<XElement> theFeatureElements = doc.Root.Elements();

            foreach (XElement featureElement in theFeatureElements) {
                if (featureElement.Name == Constants.ksFeatureKeyword) {
                    XAttribute nameAttribute = featureElement.Attribute(Constants.ksNameKeyword);
                    if (nameAttribute != null) {
                        ConfigurationFeature newFeature = new ConfigurationFeature(featureElement, nameAttribute.Value);
                        if (newFeature != null && newFeature.IsSupportedFeature()) {
                            Add(newFeature);
                        }
                    } else {
                        throw new XMLConfigurationFileParseFailedException("Encountered a <Feature> element without a Name attribute in the configuration file");
                    }
                } else if (featureElement.Name != Constants.ksModelNameKeyword && featureElement.Name != Constants.ksModelUidKeyword) { // this is okay, but we don't need it here.
                    throw new XMLConfigurationFileParseFailedException("Encountered <" + featureElement.Name + "> element when expecting a <Feature> element in the configuration file");
                }
            }
        }

		
        /// <summary>
        /// SortedList.Add throws ArgumentException for a name that is already present, so duplicate
        /// &lt;Feature&gt; names in parsed XML make the constructor fail.
        /// </summary>
        public void Add(ConfigurationFeature aConfigurationFeatureToAdd) {
			m_configurationFeatures.Add(aConfigurationFeatureToAdd.XmlConfigFeature, aConfigurationFeatureToAdd);
		}

        public string ModelName {
            get {
                return m_modelName;
            }
            set {
                m_modelName = value;
            }
        }

        public string ModelUid {
            get {
                return m_modelUid;
            }
            set {
                m_modelUid = value;
            }
        }

        /// <summary>
        /// An empty set yields a zero-length array, which QueueConfigurationData treats as "no
        /// queue configuration".
        /// </summary>
        public byte[] CreateQueueConfigurationXml() {
            if (m_configurationFeatures == null || m_configurationFeatures.Count == 0) {
                return new byte[0];
            }

            // If SecurePrintOnly is set (enabled) to True then also remove JobType
            int iIndexForJobType = m_configurationFeatures.IndexOfKey(Constants.ksJobTypeFeatureKeyword);
            // The removal changes this set itself, so JobType is also missing from later calls and
            // from Features. The SecurePrintOnly value must be exactly "Enabled".
            if (iIndexForJobType >= 0) {
                ConfigurationFeature tempFeature = null;
                if (m_configurationFeatures.TryGetValue(Constants.ksSecurePrintOnlyFeatureKeyword, out tempFeature)) {
                    if (tempFeature.XmlConfigValue == Constants.ksEnabledKeyword) {
                        m_configurationFeatures.RemoveAt(iIndexForJobType);
                    }
                }
            }

            XDocument theNewQueueConfigurationDocument;
            string sPlainXmlContent = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<ConfigurationPolicy>
</ConfigurationPolicy>
";
            theNewQueueConfigurationDocument = XDocument.Parse(sPlainXmlContent);

            XElement theRootElement = theNewQueueConfigurationDocument.Root;
            // SetElementValue with a null value adds no element, so a null ModelName or ModelUid
            // is left out of the output.
            theRootElement.SetElementValue(Constants.ksModelNameKeyword, ModelName);
            theRootElement.SetElementValue(Constants.ksModelUidKeyword, ModelUid);
            foreach (KeyValuePair<string, ConfigurationFeature> theConfigFeatures in m_configurationFeatures) {
                theConfigFeatures.Value.AddChildElement(theRootElement);
            }

            var stringWriter = new ObbeNo.Utf8StringWriter();
            theNewQueueConfigurationDocument.Save(stringWriter, SaveOptions.None);

            // Encoding.UTF8.GetBytes adds no byte-order mark to the result.
            byte[] bQueueConfigurationXmlBytes = Encoding.UTF8.GetBytes(stringWriter.ToString());

            return bQueueConfigurationXmlBytes;
        }
        #region PrivateMethods
        /// <summary>
        /// The returned set shares its feature objects with this one and does not copy ModelName or
        /// ModelUid.
        /// </summary>
        private ConfigurationFeatureSet GetFeaturesWithThisMode(XmlConfigFeatureEntry.ModeEnum eMode) {
            ConfigurationFeatureSet returnSet = new ConfigurationFeatureSet();
            foreach (KeyValuePair<string, ConfigurationFeature> kvp in m_configurationFeatures) {
                if (kvp.Value.Mode == eMode) {
                    returnSet.Add(kvp.Value);
                }
            }
            return returnSet;
        }
        #endregion
        #region Attributes
        private string m_modelName;
        private string m_modelUid;
        private SortedList<string, ConfigurationFeature> m_configurationFeatures = new SortedList<string, ConfigurationFeature>();
		#endregion
	}
}
