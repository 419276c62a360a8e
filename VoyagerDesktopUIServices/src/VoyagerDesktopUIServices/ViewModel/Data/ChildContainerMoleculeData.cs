/*
 * Reads a child-container molecule from its XML element: the container ID from the nested data
 * element and an optional state-id attribute from the molecule element itself. Parse errors are
 * swallowed, so the properties may be left null.
 */
using System;
using System.Xml.Linq;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class ChildContainerMoleculeData
    {
        public string ContainerId { get; set; }
        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }

        public ChildContainerMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;

            try
            {
                // If this element or its container-id child is missing, the exception is swallowed
                // and both ContainerId and StateId stay null. StateId is read after ContainerId,
                // so it is skipped as well.
                XElement childContainerMoleculeDataElement = xMoleculeElement.Element("child-container-molecule-data");

                ContainerId = childContainerMoleculeDataElement.Element("container-id").Value;

                // The state-id is taken from the outer molecule element, not from the nested data
                // element.
                XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (stateIdAttribute != null)
                {
                    StateId = stateIdAttribute.Value;
                }
            }
            catch { }
        }
    }
}
