/*
 * Builds a time molecule's settings from XML. It reads the feature and label from the
 * time-molecule-data child element, and state-id and job-context-only from the molecule element
 * itself. Errors are reported through a debug assertion rather than thrown.
 */
using System;
using System.Xml.Linq;
using CoreInterop;

using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class TimeMoleculeData
    {
        public StringData Label { get; set; }
        public FeatureIdentifierClr Feature { get; set; }

        public string VerticalSpacing { get; set; }
		public string StateId { get; set; }

        public bool IsJobContextOnly { get; set; }

		public TimeMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            // Set before parsing and never read from XML.
            this.VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

		private void InitializeFromXml(XElement xMoleculeElement)
		{
			try
			{
				var featureDataElement = xMoleculeElement.Element("time-molecule-data");

				this.Feature = DataUtility.ReadFeatureFromParentElement(featureDataElement);
				this.Label = DataUtility.ReadStringDataFromGrandparentElement(featureDataElement, "label", true);

                var stateIdAttr = xMoleculeElement.Attribute("state-id");
                if (stateIdAttr != null)
                {
                    this.StateId = stateIdAttr.Value;
                }

                var jobContextOnlyAttr = xMoleculeElement.Attribute("job-context-only");
                if (jobContextOnlyAttr != null)
                {
                    // Only the exact lowercase text "true" turns this on; an absent attribute
                    // gives false.
                    this.IsJobContextOnly = jobContextOnlyAttr.Value == "true";
                }
                else
                {
                    this.IsJobContextOnly = false;
                }

			}
			catch
			{
				// The exception is swallowed, so properties set before the failure keep their
				// values.
				ObrefenDebug.Assert(false, "Error initializing TimeMoleculeData");
			}
        }
    }
}
