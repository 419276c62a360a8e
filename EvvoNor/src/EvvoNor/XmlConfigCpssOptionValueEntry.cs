/*
 * Holds one triple of a name string, a feature enum and a value enum. The triple is set only by
 * the constructor and exposed through read-only properties, and it serves as both key source and
 * result for the dictionary's two lookups.
 */
using ManagedFeatureEnum = ObbeNo.DataModelIdsClr.FeatureEnum;
using ManagedValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;

namespace EvvoNor
{
    internal class XmlConfigCpssOptionValueEntry
    {
        private string m_sCpssName;
        private ManagedFeatureEnum m_eFeature;
        private ManagedValueEnum m_eValue;

        public string CpssName
        {
            get
            {
                return m_sCpssName;
            }
        }

        public ManagedFeatureEnum Feature
        {
            get
            {
                return m_eFeature;
            }
        }

        public ManagedValueEnum Value
        {
            get
            {
                return m_eValue;
            }
        }

        /// <summary>
        /// Arguments are stored as given, without checks.
        /// </summary>
        public XmlConfigCpssOptionValueEntry(string sCpssName, ManagedFeatureEnum eFeature, ManagedValueEnum eValue)
        {
            m_sCpssName = sCpssName;
            m_eFeature = eFeature;
            m_eValue = eValue;
        }
    }
}
