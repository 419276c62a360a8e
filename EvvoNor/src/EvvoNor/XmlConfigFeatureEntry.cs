using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;

namespace EvvoNor
{
    //
    // In order to track what features have both a DEVICE (non-public PrintTicket features) and DOCUMENT (public PrintTicket features),
    // need to track their counterparty entries. This should not be considered a completely accurate mapping, but rather a way
    // to prevent generating identical CPSS for the same features that have the same name, but have different scope (DEVICE vs. DOCUMENT),
    // when parsing them from TicketUI.cs.
    //
    // NOTE: XmlConfigFeatureEntry.CpssName will not necessarily be the same as the XmlConfigName. 
    //
    //The purpose for this construct is to generate a packaged CPSS that contains a hierarchy of features. 
    //
    //Feature entries come from several sources including TicketUI.cs (a code generating utility) and Types.h.
    //This class captures the information being extracted out from code files and then used to construct a valid CPSS
    //configuration hierarchy. 
    //
    internal class XmlConfigFeatureEntry
    {
        /// <summary>
        /// Values are fixed explicitly, so reordering the members does not change their numbers;
        /// DEVICE is the default of a zero-initialized field.
        /// </summary>
        public enum ModeEnum { DEVICE = 0, DOCUMENT = 1 };
        public enum SyntaxEnum { BOOLEAN = 0, OPTION = 1, STRING = 2, INTEGER = 3, PARENT = 4 };
        /// <summary>
        /// No member has the value zero, so a default-initialized value of this type matches
        /// neither named state.
        /// </summary>
        public enum IsInPublicPrintTicketEnum { IsInPublicPrintTicket = 1, NotInPublicPrintTicket = 2 };

        private ModeEnum m_eMode;
        private SyntaxEnum m_eSytax;
        private string m_sCpssName;
        private string m_sXmlConfigName;
        private FeatureEnum m_eLeafFeature;
        private List<FeatureEnum> m_parentFeatures;
        private IsInPublicPrintTicketEnum m_eIsInPublicPrintTicket;
        private string m_sPrintTicketName;

        public ModeEnum Mode { 
            get { 
                return m_eMode; 
            } 
        }
        public SyntaxEnum Syntax { 
            get { 
                return m_eSytax; 
            } 
        }
        public string CpssName { 
            get { 
                return m_sCpssName; 
            } 
        }
        public string XmlConfigName { 
            get { 
                return m_sXmlConfigName; 
            } 
        }
        public FeatureEnum Feature { 
            get { 
                return m_eLeafFeature; 
            } 
        }
        public IsInPublicPrintTicketEnum IsInPublicPrintTicket { 
            get { 
                return m_eIsInPublicPrintTicket; 
            } 
        }
        public string PrintTicketName { 
            get { 
                return m_sPrintTicketName; 
            } 
        }
        /// <summary>
        /// Null when the entry was built with the leaf-only constructor; callers should test
        /// HasParentFeatures before reading it. The list is returned directly, so changes made
        /// through it alter this entry.
        /// </summary>
        public List<FeatureEnum> ParentFeatures { 
            get { 
                return m_parentFeatures; 
            } 
        }
        /// <summary>
        /// False both for a null list and for an empty one, so callers need not tell the two apart.
        /// </summary>
        public bool HasParentFeatures() {
            return (null != m_parentFeatures) && (m_parentFeatures.Count > 0);
        }

        /// <summary>
        /// Leaf-only entry: ParentFeatures stays null because no list is created here.
        /// </summary>
        public XmlConfigFeatureEntry( ModeEnum eMode, SyntaxEnum eSyntax, string sCpssName, string sXmlConfigName, FeatureEnum eLeafFeature, IsInPublicPrintTicketEnum eIsInPublicPrintTicket, string sPrintTicketName) {
            m_eMode = eMode;
            m_eSytax = eSyntax;
            m_sCpssName = sCpssName;
            m_sXmlConfigName = sXmlConfigName;
            m_eLeafFeature = eLeafFeature;
            m_eIsInPublicPrintTicket = eIsInPublicPrintTicket;
            m_sPrintTicketName = sPrintTicketName;
        }

        /// <summary>
        /// One-level hierarchy: ParentFeatures holds exactly one item, the top-level parent.
        /// </summary>
        public XmlConfigFeatureEntry( ModeEnum eMode, SyntaxEnum eSyntax, string sCpssName, string sXmlConfigName, FeatureEnum eTopLevelParentFeature, FeatureEnum eLeafFeature, IsInPublicPrintTicketEnum eIsInPublicPrintTicket, string sPrintTicketName) {
            m_eMode = eMode;
            m_eSytax = eSyntax;
            m_sCpssName = sCpssName;
            m_sXmlConfigName = sXmlConfigName;
            m_eLeafFeature = eLeafFeature;
            m_eIsInPublicPrintTicket = eIsInPublicPrintTicket;
            m_sPrintTicketName = sPrintTicketName;
            m_parentFeatures = new List<FeatureEnum>();
            m_parentFeatures.Add(eTopLevelParentFeature);
        }

        /// <summary>
        /// Two-level hierarchy: ParentFeatures is ordered from the top-level parent at index 0 to
        /// the immediate parent at index 1, with the leaf kept apart in Feature.
        /// </summary>
        public XmlConfigFeatureEntry( ModeEnum eMode, SyntaxEnum eSyntax, string sCpssName, string sXmlConfigName, FeatureEnum eTopLevelParentFeature, FeatureEnum eParentFeature, FeatureEnum eLeafFeature, IsInPublicPrintTicketEnum eIsInPublicPrintTicket, string sPrintTicketName) {
            m_eMode = eMode;
            m_eSytax = eSyntax;
            m_sCpssName = sCpssName;
            m_sXmlConfigName = sXmlConfigName;
            m_eLeafFeature = eLeafFeature;
            m_parentFeatures = new List<FeatureEnum>();
            m_eIsInPublicPrintTicket = eIsInPublicPrintTicket;
            m_sPrintTicketName = sPrintTicketName;
            // The order of these two adds sets the hierarchy order, so they must not be swapped.
            m_parentFeatures.Add(eTopLevelParentFeature);
            m_parentFeatures.Add(eParentFeature);
        }
    }
}
