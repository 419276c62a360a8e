/*
 * Represents one <Feature> element of a queue configuration. The constructor reads its <Setting>
 * child to get the chosen value and behavior. Lookups by XML name in XmlConfigFeatureDictionary
 * and XmlConfigOptionValueDictionary then translate that into data-model enums, mode, syntax and
 * parent features. Any structural problem in the XML raises
 * XMLConfigurationFileParseFailedException. AddChildElement writes the feature back in the same
 * shape it was read, so ConfigurationFeatureSet uses this class both to parse and to regenerate
 * queue XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using ObbeNo;


namespace EvvoNor {
    /// <summary>
    /// Thrown for any malformed or unexpected element or attribute found while parsing
    /// configuration XML, both here and in ConfigurationFeatureSet.
    /// </summary>
    internal class XMLConfigurationFileParseFailedException : Exception {
        #region public methods
        public XMLConfigurationFileParseFailedException(string sReason) : base(sReason) { }
        #endregion
    }

    class ConfigurationFeature {
        #region Public methods
        /// <summary>
        /// Only the first child node of parentElement is examined. If it is not an element, for
        /// example an XML comment, the setting counts as missing, and any further &lt;Setting&gt;
        /// siblings are ignored. An absent Behavior attribute is treated as EnforcedSetting.
        /// </summary>
        public ConfigurationFeature(XElement parentElement, string featureName) {
            m_sFeature = featureName;
            XElement settingElement = parentElement.FirstNode as XElement;
            if (settingElement != null) {
                if (settingElement.Name == Constants.ksSettingKeyword) {
                    XAttribute valueAttribute = settingElement.Attribute(Constants.ksNameKeyword);
                    if (valueAttribute != null) {
                        m_sValue = valueAttribute.Value;
                        XAttribute behaviorAttribute = settingElement.Attribute(Constants.ksBehaviorKeyword);
                        if (behaviorAttribute != null) {
                            m_sBehavior = behaviorAttribute.Value;
                        } else {
                            m_sBehavior = Constants.ksBehaviorValueEnforcedSetting;
                        }
                        // Throws for an unknown behavior string, so a feature with a bad Behavior
                        // is never constructed.
                        m_eBehavior = ConvertBehaviorString(m_sBehavior);
                    } else {
                        throw new XMLConfigurationFileParseFailedException("Encountered a <Setting> element without a Name attribute in the configuration file");
                    }
                } else {
                    throw new XMLConfigurationFileParseFailedException("Expected a <Setting> element but found <" + settingElement.Name + "> in the configuration file");
                }
            } else {
                throw new XMLConfigurationFileParseFailedException("Missing <Setting> element in the configuration file");
            }
        }

        public string XmlConfigFeature => m_sFeature;

        public string XmlConfigValue => m_sValue;

        public string BehaviorString => m_sBehavior;

        public BehaviorEnum Behavior => m_eBehavior;

        /// <summary>
        /// Callers should check this before reading Mode, Syntax, Feature, Value, GetCpssFeatName
        /// or the parent-feature members. Those members dereference the lookup result and would
        /// throw NullReferenceException on a null entry.
        /// </summary>
        public bool IsSupportedFeature() {
            XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
            return configFeatureEntry != null;
        }

        public XmlConfigFeatureEntry.ModeEnum Mode {
            get {
                XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
                return configFeatureEntry.Mode;
            }
        }

        public XmlConfigFeatureEntry.SyntaxEnum Syntax {
            get {
                XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
                return configFeatureEntry.Syntax;
            }
        }

        public DataModelIdsClr.FeatureEnum Feature {
            get {
                XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
                return configFeatureEntry.Feature;
            }
        }

        /// <summary>
        /// Combines the feature enum with the raw value string to find the option entry, so the
        /// same value name can map to different enums under different features.
        /// </summary>
        public DataModelIdsClr.ValueEnum Value {
            get {
                XmlConfigOptionValueEntry OptionEntry = OptionValueDictionary.GetEntryByFeatureAndXmlConfigName(Feature, XmlConfigValue);
                return OptionEntry.Value;
            }
        }

        public string GetCpssFeatName {
            get {
                XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
                return configFeatureEntry.CpssName;
            }
        }

        /// <summary>
        /// The match is case-insensitive: "Enabled", "TRUE", "on" or "t" give true, and any other
        /// text, such as "yes" or "1", gives false.
        /// </summary>
        public bool BooleanValue {
            get {
                String stringValue = this.XmlConfigValue.ToLower();
                return stringValue == "enabled" || stringValue == "true" || stringValue == "on" || stringValue == "t";
            }
        }

        public bool HasParentFeatures() {
            XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
            return configFeatureEntry.HasParentFeatures();
        }

        public List<DataModelIdsClr.FeatureEnum> ParentFeatures {
            get {
                XmlConfigFeatureEntry configFeatureEntry = FeatureDictionary.GetEntryByXmlConfigName(m_sFeature);
                return configFeatureEntry.ParentFeatures;
            }
        }
        #endregion

        #region Enums   
        public enum BehaviorEnum {
            DEFAULT,
            ENFORCED_DEFAULT,
            ENFORCED_SETTING
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Created on first use and kept per instance, so each ConfigurationFeature builds its own
        /// dictionary object.
        /// </summary>
        private XmlConfigFeatureDictionary FeatureDictionary {
            get {
                if (m_featureDictionary == null) {
                    m_featureDictionary = new XmlConfigFeatureDictionary();
                }
                return m_featureDictionary;
            }
        }

        private XmlConfigOptionValueDictionary OptionValueDictionary {
            get {
                if (m_optionValueDictionary == null) {
                    m_optionValueDictionary = new XmlConfigOptionValueDictionary();
                }
                return m_optionValueDictionary;
            }
        }

        /// <summary>
        /// Comparisons are exact and case-sensitive, so "default" is rejected. An empty string maps
        /// to ENFORCED_SETTING, just like a missing attribute.
        /// </summary>
        private BehaviorEnum ConvertBehaviorString(String sBehavior) {
            if (sBehavior == Constants.ksBehaviorValueDefault) {
                return BehaviorEnum.DEFAULT;
            }
            if (sBehavior == Constants.ksBehaviorValueEnforcedDefault) {
                return BehaviorEnum.ENFORCED_DEFAULT;
            }
            if (sBehavior == Constants.ksBehaviorValueEnforcedSetting) {
                return BehaviorEnum.ENFORCED_SETTING;
            }
            if (sBehavior.Length == 0) {
                return BehaviorEnum.ENFORCED_SETTING;
            }
            throw new XMLConfigurationFileParseFailedException("Invalid Behavior attribute value, " + sBehavior + ", in the configuration file");
        }

        /// <summary>
        /// Writes &lt;Feature Name="..."&gt;&lt;Setting Name="..."
        /// Behavior="..."/&gt;&lt;/Feature&gt; using the stored behavior text rather than the enum,
        /// so a value read from XML is written back unchanged.
        /// </summary>
        internal void AddChildElement(XElement rootElement) {
            XElement childElement = new XElement(Constants.ksFeatureKeyword);
            childElement.SetAttributeValue(Constants.ksNameKeyword, m_sFeature);
            
            XElement gChildElement = new XElement(Constants.ksSettingKeyword);
            gChildElement.SetAttributeValue(Constants.ksNameKeyword, m_sValue);
            gChildElement.SetAttributeValue(Constants.ksBehaviorKeyword, m_sBehavior);
            childElement.Add(gChildElement);

            rootElement.Add(childElement);
        }
        #endregion

        #region Private attributes
        private string m_sFeature;
        private string m_sValue;
        private string m_sBehavior;
        private BehaviorEnum m_eBehavior;

        private XmlConfigFeatureDictionary m_featureDictionary;
        private XmlConfigOptionValueDictionary m_optionValueDictionary;
        #endregion
    }
}
