/*
 * Parses a masked text-entry molecule's XML into its feature, label, optional mask feature and
 * mask on/off options. It also reads the state id, the job-context flag and the entry style.
 * Everything is read in one try block in a fixed order. A failure at any step raises a debug
 * assertion and leaves the remaining properties at their defaults.
 */
using System;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class MaskedTextEntryMoleculeData
    {
        private OptionData _trueOptionData;
        private OptionData _falseOptionData;

        public MaskedTextEntryMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement xMolecule = xMoleculeElement.Element("masked-test-entry-molecule-data");
                Feature = DataUtility.ReadFeatureFromParentElement(xMolecule);
                Label = DataUtility.ReadLabelFromParentElement(xMolecule);

                // The on/off options are read only when a mask feature exists; otherwise
                // MaskOnOptionData and MaskOffOptionData stay null. When the mask feature is
                // present, the chained Element calls need "true-false-options", then "true-option"
                // or "false-option", then "option" to all exist. A missing one throws and skips
                // the state id, job-context and style reads.
                MaskFeature = DataUtility.ReadOptionalFeatureFromParentElement("mask-feature", xMolecule);
                if (MaskFeature != null)
                {
                    _trueOptionData = DataUtility.ReadOptionFromParentElement(xMolecule.Element("true-false-options").Element("true-option").Element("option"));
                    _falseOptionData = DataUtility.ReadOptionFromParentElement(xMolecule.Element("true-false-options").Element("false-option").Element("option"));
                }

                XAttribute xStateId = xMoleculeElement.Attribute("state-id");
                if (xStateId != null)
                {
                    StateId = xStateId.Value;
                }

                XAttribute xJobContextOnly = xMoleculeElement.Attribute("job-context-only");
                if (xJobContextOnly != null)
                {
                    // An ordinal, case-sensitive match, so only "true" counts.
                    IsJobContextOnly = (String.CompareOrdinal(xJobContextOnly.Value, "true") == 0);
                }
                else
                {
                    IsJobContextOnly = false;
                }

                Style = MaskedTextEntryStyle.NORMAL;
                XElement paramsElement = xMolecule.Element("params");
                if (paramsElement != null)
                {
                    XAttribute styleAttribute = paramsElement.Attribute("style");
                    // Style is NORMAL unless the exact value "pop-up-password" is given.
                    if ((styleAttribute != null) && (styleAttribute.Value == "pop-up-password"))
                    {
                        Style = MaskedTextEntryStyle.POP_UP_PASSWORD;
                    }
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing CheckBoxMoleculeData");
            }
        }


        /// <summary>
        /// Returns the option parsed from "true-option", mapping the feature's true state to "mask
        /// on".
        /// </summary>
        public OptionData MaskOnOptionData
        {
            get
            {
                return _trueOptionData;
            }
        }

        public OptionData MaskOffOptionData
        {
            get
            {
                return _falseOptionData;
            }
        }

        public FeatureIdentifierClr Feature { get; set; }
        public FeatureIdentifierClr MaskFeature { get; set; }
        public StringData Label { get; set; }
        public string FeatureName { get; set; }

        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }

        public bool IsJobContextOnly { get; set; }

        public MaskedTextEntryStyle Style { get; set; }

        public enum MaskedTextEntryStyle
        {
            NORMAL,
            POP_UP_PASSWORD
        }
    }
}
