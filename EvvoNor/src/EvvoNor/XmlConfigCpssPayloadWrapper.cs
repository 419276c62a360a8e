using System;
using System.Linq;
using System.Xml.Linq;

using Microsoft.Samples.Printing.PrinterExtension;
using static ObbeNo.DataModelIdsClr;

namespace EvvoNor
{
    /// <summary>
    /// Edits a CPSS payload (the queue's ObrefenDeviceSettings, or the JobObrefenPublicDocSettings
    /// of a PrintTicket): an XML document holding one element per setting, named with the
    /// setting's CPSS name from XmlConfigFeatureDictionary. An option's text is its CPSS option
    /// name from XmlConfigCpssOptionValueDictionary; a string setting's text is the string. An
    /// element with specified="false" holds a value that is not in force. Changes are tracked
    /// until the payload is read back with GetCpssPayloadAndResetChangeTracking.
    /// </summary>
    internal class XmlConfigCpssPayloadWrapper
    {
        #region Constructors

        /// <summary>
        /// Throws if the payload is not well-formed XML.
        /// </summary>
        public XmlConfigCpssPayloadWrapper(Logger logger, string sCpssPayloadXml)
        {
            m_logger = logger;
            m_cpssPayloadDocument = XDocument.Parse(sCpssPayloadXml);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the document counts as a change.
        /// </summary>
        public XDocument CpssPayloadXDocument
        {
            get
            {
                return m_cpssPayloadDocument;
            }
            set
            {
                m_cpssPayloadDocument = value;
                m_fChanged = true;
            }
        }

        public Boolean IsCpssPayloadChanged
        {
            get
            {
                return m_fChanged;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The payload as UTF-8 XML text, with its declaration.
        /// </summary>
        public string GetCpssPayloadAndResetChangeTracking()
        {
            ObbeNo.Utf8StringWriter writer = new ObbeNo.Utf8StringWriter();
            m_cpssPayloadDocument.Save(writer, SaveOptions.None);
            m_fChanged = false;
            return writer.ToString();
        }

        /// <summary>
        /// ValueEnum.Default, with isDefault set, when the payload holds no known value for the
        /// feature.
        /// </summary>
        public ValueEnum GetOptionValue(FeatureEnum eFeature, out bool isDefault)
        {
            isDefault = true;
            XElement settingElement = FindSettingElement(eFeature);
            if (settingElement != null)
            {
                XmlConfigCpssOptionValueEntry optionEntry = CpssOptionValueDictionary.GetEntryByFeatureAndCpssName(eFeature, settingElement.Value);
                if (optionEntry != null)
                {
                    isDefault = false;
                    return optionEntry.Value;
                }
            }
            return ValueEnum.Default;
        }

        /// <summary>
        /// Returns true only when the payload changed. A value without a CPSS option name is
        /// logged and left out.
        /// </summary>
        public bool SetOptionValue(FeatureEnum eFeature, ValueEnum eValue)
        {
            XmlConfigCpssOptionValueEntry optionEntry = CpssOptionValueDictionary.GetEntryByFeatureAndValueEnum(eFeature, eValue);
            if (optionEntry == null)
            {
                m_logger.LogMessage("==== Error! No CPSS option name for {0} = {1}. Leaving the CPSS payload unchanged for it.", eFeature.ToString(), eValue.ToString());
                return false;
            }
            return SetSettingElement(eFeature, optionEntry.CpssName, true);
        }

        public bool SetStringValue(FeatureEnum eFeature, string sValue)
        {
            return SetStringValue(eFeature, sValue, true);
        }

        /// <summary>
        /// Returns true only when the text or the specified flag changed.
        /// </summary>
        public bool SetStringValue(FeatureEnum eFeature, string sValue, bool fSpecified)
        {
            return SetSettingElement(eFeature, sValue, fSpecified);
        }

        /// <summary>
        /// The text and specified flag of the feature's element; fFeatureFound tells whether the
        /// payload has the element at all.
        /// </summary>
        public Tuple<string, bool> GetCpssValueAndSpecifiedFlagFromCpssPayloadFeature(FeatureEnum eFeature, out bool fFeatureFound)
        {
            XElement settingElement = FindSettingElement(eFeature);
            fFeatureFound = (settingElement != null);
            if (settingElement == null)
            {
                return new Tuple<string, bool>("", false);
            }
            return new Tuple<string, bool>(settingElement.Value, IsSpecified(settingElement));
        }
        #endregion

        #region Private Methods

        private bool SetSettingElement(FeatureEnum eFeature, string sValue, bool fSpecified)
        {
            XmlConfigFeatureEntry featureEntry = FeatureDictionary.GetEntryByFeatureEnum(eFeature);
            if (featureEntry == null)
            {
                m_logger.LogMessage("==== Error! No CPSS name for {0}. Leaving the CPSS payload unchanged for it.", eFeature.ToString());
                return false;
            }

            XElement settingElement = FindSettingElement(eFeature);
            if (settingElement == null)
            {
                settingElement = new XElement(featureEntry.CpssName, new XAttribute(ksSyntaxAttribute, GetCpssSyntax(featureEntry.Syntax)));
                m_cpssPayloadDocument.Root.Add(settingElement);
            }
            else if (settingElement.Value == sValue && IsSpecified(settingElement) == fSpecified)
            {
                return false;
            }

            settingElement.Value = sValue;
            settingElement.SetAttributeValue(ksSpecifiedAttribute, fSpecified ? null : "false");
            m_fChanged = true;
            return true;
        }

        private XElement FindSettingElement(FeatureEnum eFeature)
        {
            XmlConfigFeatureEntry featureEntry = FeatureDictionary.GetEntryByFeatureEnum(eFeature);
            if (featureEntry == null)
            {
                return null;
            }
            return m_cpssPayloadDocument.Root.Descendants(featureEntry.CpssName).FirstOrDefault();
        }

        private static bool IsSpecified(XElement settingElement)
        {
            return (string)settingElement.Attribute(ksSpecifiedAttribute) != "false";
        }

        private static string GetCpssSyntax(XmlConfigFeatureEntry.SyntaxEnum eSyntax)
        {
            switch (eSyntax)
            {
                case XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN:
                    return "boolean";
                case XmlConfigFeatureEntry.SyntaxEnum.STRING:
                    return "text";
                default:
                    return "keyword";
            }
        }

        private XmlConfigFeatureDictionary FeatureDictionary
        {
            get
            {
                if (m_featureDictionary == null)
                {
                    m_featureDictionary = new XmlConfigFeatureDictionary();
                }
                return m_featureDictionary;
            }
        }

        private XmlConfigCpssOptionValueDictionary CpssOptionValueDictionary
        {
            get
            {
                if (m_cpssOptionValueDictionary == null)
                {
                    m_cpssOptionValueDictionary = new XmlConfigCpssOptionValueDictionary();
                }
                return m_cpssOptionValueDictionary;
            }
        }
        #endregion

        #region Member variables

        private static String ksSyntaxAttribute = "syntax";
        private static String ksSpecifiedAttribute = "specified";

        private Logger m_logger = null;
        private XDocument m_cpssPayloadDocument = null;
        private Boolean m_fChanged = false;

        private XmlConfigFeatureDictionary m_featureDictionary = null;
        private XmlConfigCpssOptionValueDictionary m_cpssOptionValueDictionary = null;
        #endregion
    }
}
