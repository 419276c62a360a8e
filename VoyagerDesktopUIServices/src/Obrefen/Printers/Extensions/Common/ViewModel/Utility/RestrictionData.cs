using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Utility;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    /// <summary>
    /// The class contains information about a product UI restriction.
    /// A UI restriction has a name and a list of options. Based on the restriction type,
    /// the list of options may be for immediate restriction or may be disabled options.
    /// </summary>
    public class RestrictionData
    {
        /// <summary>
        /// A UI restriction has three possible types.
        /// </summary>
        public enum Type { RESTRICTED_VALUES, PRINTING_RESTRICTION, ENFORCED_VALUE, ULPG_RESTRICTION, RUAL_PERMISSION_RESTRICTION };

        /// <summary>
        /// Feature name under which this restriction is listed in UI Data.
        /// </summary>
        public StringData FeatureName { get; set; }

        /// <summary>
        /// List of options that are restricted by the current restriction type.
        /// </summary>
        public List<OptionData> Options { get; set; }
        
        /// <summary>
        /// Restriction Type: Printing Restriction or Restricted Values or Exclusive Enforced Value
        /// </summary>
        public Type RestrictionType { get; set; }

        /// <summary>
        /// This method creates and initializes a RestrictionData object.
        /// </summary>
        /// <param name="restrictionId"></param>
        /// <param name="optionDefinitionElement"></param>
        /// <param name="restrictionDefinitionElement"></param>
        /// <returns></returns>
        public static RestrictionData CreateRestrictionData(string restrictionId, XElement optionDefinitionElement, XElement restrictionDefinitionElement)
        {
            // Options start as null and RestrictionType as its default RESTRICTED_VALUES until set
            // below.
            RestrictionData returnValue = new RestrictionData();

            // Any failure, including no restriction with this id, since First throws on an empty
            // sequence, asserts in debug and returns null.
            try
            {
                // Based on the incoming restrictionId, Create a new RestrictionData object with initialized data.
                XElement restrictionElement = (from xelem in restrictionDefinitionElement.Descendants("restriction")
                                               where (string)xelem.Attribute("id") == restrictionId
                                               select xelem).First();

                // Lookup takes the first restriction with the id; later duplicates are ignored.
                returnValue.FeatureName = DataUtility.ReadFeatureNameFromParentElement(restrictionElement);

                returnValue.Options = new List<OptionData>();
                List<string> optionIds = DataUtility.ReadOptionIdsFromParentElement(restrictionElement);
                // Each option id may expand to several OptionData entries, all appended in order.
                foreach (string optionId in optionIds)
                {
                    // Only the option list from each read is kept; the out values are discarded.
                    bool rightJustifyForDocInstTray = false;
                    bool isSpecialBaseOption;
                    ImageData optionImageData;
                    ImageData additionalImageData;
                    ActionData actionData;
                    returnValue.Options.AddRange(DataUtility.ReadOptionsFromParentElement(optionId, optionDefinitionElement, out rightJustifyForDocInstTray, out optionImageData, out isSpecialBaseOption, out additionalImageData, out actionData));
                }

                // A missing type attribute throws here and is handled by the catch, returning
                // null.
                switch (restrictionElement.Attribute("type").Value)
                {
                    case "printing-restriction":
                        returnValue.RestrictionType = RestrictionData.Type.PRINTING_RESTRICTION;
                        break;
                    case "restricted-values":
                        returnValue.RestrictionType = RestrictionData.Type.RESTRICTED_VALUES;
                        break;
                    // An unknown type, ENFORCED_VALUE included since no string maps to it, keeps
                    // the default RESTRICTED_VALUES and the object is still returned.
                    default:
                        ObrefenDebug.Assert(false, "Error - Exception thrown in CreateRestrictionData: Unexpected Type " + restrictionElement.Attribute("type").Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateRestrictionData: " + ex.Message);
                return null;
            }
            
            return returnValue;
        }
    }

    /// <summary>
    /// The RestrictionReader class contains methods to read restriction elements from UI Data.
    /// </summary>
    public class RestrictionReader
    {
        /// <summary>
        /// Read the Restriction-Order-List specified by the incoming parameter from UI Data, 
        /// then construct a dictionary of <FeatureIdentifierClr, RestrictionData> and return.
        /// </summary>
        /// <param name="restrictionOrderingId"></param>
        /// <param name="uiDataDocument"></param>
        /// <param name="optionDefinitionElement"></param>
        /// <param name="restrictionDefinitionElement"></param>
        /// <returns></returns>
        public static Dictionary<CoreInterop.FeatureIdentifierClr, RestrictionData> 
            GetOrderedListOfRestrictions(string restrictionOrderingId, XDocument uiDataDocument,
                                         XElement optionDefinitionElement, XElement restrictionDefinitionElement)
        {
            // Keys are feature identifiers, so the caller gets one restriction per feature.
            Dictionary<CoreInterop.FeatureIdentifierClr, RestrictionData> returnValue = new Dictionary<CoreInterop.FeatureIdentifierClr, RestrictionData>();

            // Exceptions are swallowed, returning whatever entries were added before the failure.
            try
            {
                // Get the restriction-order-list node for the specified restrictionOrderingId
                var restrictionOrderLists = from restrictionOrder in uiDataDocument.Root.Element("restriction-order-lists").Elements("restriction-order")
                                            where (string)restrictionOrder.Attribute("id") == restrictionOrderingId
                                            select restrictionOrder;

                // A missing ordering id returns null after the assert; an ordering with no
                // children returns an empty dictionary.
                if (restrictionOrderLists == null || restrictionOrderLists.Count() == 0)
                {
                    ObrefenDebug.Assert(false, "Unable to find restriction-order data with id=" + restrictionOrderingId + " in the UI Data.");
                    return null;
                }

                // Based on the restriction-order-list node, construct restriction data objects one by one, and 
                // add them to the returning dictionary.
                foreach (XElement restrictionOrderElement in restrictionOrderLists.Elements())
                {
                    // Get the FeatureIdentifierClr
                    FeatureIdentifierClr featureId = FeatureIdentifierClr.ConstructFromXmlFeatureElement(restrictionOrderElement.Attribute("feature").Value);

                    // Get the restriction data object for this restriction-id
                    string restrictionId = restrictionOrderElement.Attribute("restriction-id").Value;
                    // Restrictions that fail to build are skipped, leaving the rest of the list
                    // intact.
                    RestrictionData restrictionData = RestrictionData.CreateRestrictionData(restrictionId, optionDefinitionElement, restrictionDefinitionElement);
                    if (restrictionData != null)
                    {
                        // Add throws on a duplicate feature key, which the outer catch turns into
                        // an early return of the entries added so far.
                        returnValue.Add(featureId, restrictionData);
                    }
                }
            }
            catch { }

            return returnValue;
        }
    }
}
