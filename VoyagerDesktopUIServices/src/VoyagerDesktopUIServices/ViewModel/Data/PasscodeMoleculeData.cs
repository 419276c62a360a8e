/*
 * Builds a passcode molecule from XML. It reads the feature identifier from the nested passcode
 * data element, plus the optional state-id and job-context-only attributes from the molecule
 * element. Any exception stops parsing silently, and the fields not yet read keep their defaults.
 */
using System;
using System.Xml.Linq;

using CoreInterop;

using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class PasscodeMoleculeData
    {
        public PasscodeMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement passcodeMoleculeElement = xMoleculeElement.Element("passcode-molecule-data");

                // If this throws, StateId and IsJobContextOnly are skipped and keep their defaults
                // of null and false.
                Feature = DataUtility.ReadFeatureFromParentElement(passcodeMoleculeElement);

                XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (stateIdAttribute != null)
                {
                    StateId = stateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                if (jobContextOnlyAttribute != null)
                {
                    // The comparison is exact, so "True" or "1" gives false.
                    IsJobContextOnly = jobContextOnlyAttribute.Value == "true";
                }
                else
                {
                    IsJobContextOnly = false;
                }

                XElement parametersElement = passcodeMoleculeElement.Element("params");
            }
            catch { }
        }

        public FeatureIdentifierClr Feature { get; set; }
        public string Label { get; set; }
        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }
        public bool IsJobContextOnly { get; set; }
    }
}
