/*
 * Builds a featureless molecule from its XML element. It maps a presentation string onto an enum
 * and picks up an optional state-id. Missing pieces fall back to SIMPLE_STATUS instead of failing.
 */
using System;
using System.Xml.Linq;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class FeaturelessMoleculeData
    {
        /// <summary>
        /// SIMPLE_STATUS is member 0, so it is also the value Presentation holds before any
        /// assignment.
        /// </summary>
        public enum PresentationType
        {
            SIMPLE_STATUS,
            SIMPLE_STATUS_WITH_MESSAGES,
            EXTENDED_STATUS,
            JOB_QUEUE,
        }

        public PresentationType Presentation { get; set; }
        public string VerticalSpacing { get; set; }
        public string StateId { get; set; }

        public FeaturelessMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

        /// <summary>
        /// The inner catch handles a missing featureless-molecule-data or presentation element by
        /// setting SIMPLE_STATUS. In that case the state-id is never read. The outer catch swallows
        /// anything else, such as a null molecule element.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement featurelessDataElement = xMoleculeElement.Element("featureless-molecule-data");
                try
                {
                    string presentationType = featurelessDataElement.Element("presentation").Value;
                    // Any string outside the four cases leaves Presentation at its default
                    // SIMPLE_STATUS. Matching is exact and case-sensitive.
                    switch (presentationType)
                    {
                        case "simple-status":
                            Presentation = PresentationType.SIMPLE_STATUS;
                            break;
                        case "simple-status-with-messages":
                            Presentation = PresentationType.SIMPLE_STATUS_WITH_MESSAGES;
                            break;
                        case "extended-status":
                            Presentation = PresentationType.EXTENDED_STATUS;
                            break;
                        case "job-queue":
                            Presentation = PresentationType.JOB_QUEUE;
                            break;
                    }
                    XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                    if (stateIdAttribute != null)
                    {
                        StateId = stateIdAttribute.Value;
                    }
                }
                catch
                {
                    Presentation = PresentationType.SIMPLE_STATUS;
                }
            }
            catch { }
        }
    }
}
