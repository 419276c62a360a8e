/*
 * Holds the data for a molecule that embeds a child container, read from its
 * child-container-molecule-data element. It keeps the container-id text, an optional state-id and
 * an optional do-not-validate-hidden-molecule flag from params, plus the spacing and special-page
 * context the caller passes in.
 */
using System;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class ChildContainerMoleculeData
    {
        //required member data
        public String ContainerId { get; set; }
        public SpecialPageContext Context { get; set; }

        //common member data
        public String StateId { get; set; }
        public String VerticalSpacing { get; set; }
        public bool DoNotValidateHiddenMolecule { get; set; }

        //Constructor - must have an xml molecule element as input
        public ChildContainerMoleculeData(XElement xMoleculeElement, String verticalSpacing, SpecialPageContext context)
        {
            VerticalSpacing = verticalSpacing;

            // A missing data or container-id element throws here, and the catch skips the rest,
            // leaving Context, StateId and the flag at their defaults. A non-boolean flag value
            // throws in bool.Parse the same way.
            try
            {
                XElement childContainerMoleculeDataElement = xMoleculeElement.Element("child-container-molecule-data");
                ContainerId = childContainerMoleculeDataElement.Element("container-id").Value;
                Context = context;
                XAttribute xStateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (null != xStateIdAttribute)
                {
                    StateId = xStateIdAttribute.Value;
                }
                XElement paramsElement = childContainerMoleculeDataElement.Element("params");
                XAttribute moleculeValidationElement = paramsElement?.Attribute("do-not-validate-hidden-molecule");
                DoNotValidateHiddenMolecule = moleculeValidationElement != null && bool.Parse(moleculeValidationElement.Value);
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing ChildContainerMoleculeData");
            }
        }
    }
}
