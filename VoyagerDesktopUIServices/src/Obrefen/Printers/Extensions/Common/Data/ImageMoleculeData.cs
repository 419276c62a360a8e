/*
 * Builds an image molecule's model from XML. It reads the image and action from
 * "image-molecule-data" and the optional state id from the outer molecule element. A failure
 * raises a debug assertion, and properties not yet read stay null.
 */
using System;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{

    public class ImageMoleculeData
    {
        public ImageData Image { get; set; }
        public ActionData Action { get; set; }

        public string StateId { get; set; }

        public string VerticalSpacing { get; set; }

        public ImageMoleculeData(
            XElement           xMoleculeElement,
            string             verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement xImageMoleculeData = xMoleculeElement.Element("image-molecule-data");
                Image = DataUtility.ReadImageFromParent(xImageMoleculeData);
                Action = DataUtility.ReadActionFromParent(xImageMoleculeData);

                // The state id lives on the outer molecule element. When the attribute is absent,
                // StateId remains null.
                XAttribute xStateId = xMoleculeElement.Attribute("state-id");
                if (xStateId != null)
                { 
                    StateId = xStateId.Value; 
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing ImageMoleculeData");
        }
    }
}
}
