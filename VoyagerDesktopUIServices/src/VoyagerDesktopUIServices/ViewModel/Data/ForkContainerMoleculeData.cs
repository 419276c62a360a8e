/*
 * Parses a fork-container molecule from its "fork-container-molecule-data" child. The constructor
 * first checks whether a feature is present: if so, forks are keyed by feature values (FEATURE);
 * otherwise they are keyed by action parameters (ACTION). Each "fork" element becomes a ForkData
 * pairing that key with a container id. Any parsing exception is swallowed after an assert,
 * leaving the object partly filled.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    /// <summary>
    /// One fork entry; only the field matching the owner's ForkType is filled, and the other keeps
    /// its default.
    /// </summary>
    public class ForkData
    {
        public ValueEnum ValueEnum { get; set; } // that's for FEATURE only
        public string ActionParam { get; set; } // can be null, that's for FEATURE only
        public string ContainerId { get; set; }
    }

    public class ForkContainerMoleculeData
    {
        public enum ForkType
        {
            FEATURE,
            ACTION
        }

        public FeatureIdentifierClr Feature { get; set; }
        public ActionData Action { get; set; }
        public ForkType Type { get; set; }
        public string StateId { get; set; }
        public List<ForkData> ForkDataItems;
        public string VerticalSpacing { get; set; }
        
        public ForkContainerMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            
            try
            {
                XElement xForkContainerMoleculeData = xMoleculeElement.Element("fork-container-molecule-data");

                // Note that the feature value can be null because some tile requires action
                Feature = DataUtility.ReadOptionalFeatureFromParentElement("feature", xForkContainerMoleculeData);
                Action = DataUtility.ReadActionFromParent(xForkContainerMoleculeData);
                ObrefenDebug.Assert(Feature != null || Action != null);  // need at least one
                // FEATURE wins whenever a feature is present, even if an action was also read.
                Type = Feature != null ? ForkType.FEATURE : ForkType.ACTION;

                // The list is created before any fork is read, so it exists, possibly empty,
                // unless an earlier step threw.
                ForkDataItems = new List<ForkData>();
                IEnumerable<XElement> xForks = xForkContainerMoleculeData.Elements("fork");
                foreach (XElement item in xForks)
                {
                    ForkData newForkData = new ForkData();
                    // ACTION forks need a "param" child and FEATURE forks a "value" child; a
                    // missing one asserts, then throws on .Value and ends the parse.
                    if (Type == ForkType.ACTION)
                    {
                        XElement paramElement = item.Element("param");
                        ObrefenDebug.Assert(paramElement != null);
                        newForkData.ActionParam = paramElement.Value;
                    }
                    else
                    {
                        XElement valueElement = item.Element("value");
                        ObrefenDebug.Assert(valueElement != null);
                        string valueString = valueElement.Value;
                        newForkData.ValueEnum = DataModelIdsClr.ConvertValueEnumString(valueString);
                    }
                    // "container-id" is required on every fork, whatever the type.
                    newForkData.ContainerId = item.Element("container-id").Value;
                    // DO we care if two identical type of data acquired, probably not, leave it to caller to handle 
                    ForkDataItems.Add(newForkData);
                }

                // This is read after the forks, so a failure in any fork leaves StateId null even
                // when the attribute exists.
                XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (stateIdAttribute != null)
                {
                    StateId = stateIdAttribute.Value;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing ForkContainerMoleculeData");
            }
        }
    }
}
