using System;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace EvvoNor
{
	/*
	 * Maintains information about each of the supported Obrefen XML printer features & values
	 * 
	 * 
	 */
	internal class XmlConfigOptionValueEntry
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only, so an entry never changes after
		/// creation. Null or duplicate names are stored as given; nothing here checks them.
		/// </summary>
		private String m_sXmlConfigName;
		private String m_sPrintTicketName;
		private FeatureEnum m_eFeature;          // The logical feature - lib type
		private ValueEnum   m_eValue;            // The exact value - lib type

		/// <summary>
		/// Each pair of names maps to exactly one feature and value, letting writers translate
		/// either direction.
		/// </summary>
		public String        XmlConfigName    { get { return m_sXmlConfigName; } }
		public String        PrintTicketName  { get { return m_sPrintTicketName; } }
		public FeatureEnum   Feature    { get { return m_eFeature; } }
		public ValueEnum     Value      { get { return m_eValue; } }

		/*
		 * Constructor
		 * 
		 */
		public XmlConfigOptionValueEntry(String sXmlConfigName, String sPrintTicketName, FeatureEnum eFeature, ValueEnum eValue)
		{
			m_sXmlConfigName  = sXmlConfigName;
			m_sPrintTicketName = sPrintTicketName;
			m_eFeature   = eFeature;
			m_eValue     = eValue;
		}

	}  // end class XmlConfigOptionValueEntry
}  // end namespace EvvoNor
