/*
 * Turns a button molecule's XML into the settings the UI needs to draw and run one button. The
 * constructor stores the vertical spacing and then parses the molecule element once. The
 * presentation type decides which of label, image and feature get read. Border transparency,
 * action, size, bold text and state id are then read in a fixed order. If any step throws, the
 * outer catch raises a debug assertion and every later step is skipped, so those properties keep
 * their defaults.
 */
using System;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class ButtonMoleculeData
    {
        public ButtonMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement xButtonMoleculeData = xMoleculeElement.Element("button-molecule-data");
                try
                {
                    // A missing "presentation" element, or any exception raised by the reads
                    // inside this switch, lands in the inner catch. That catch forces TEXT, and
                    // parsing then goes on with the remaining elements. Any Label or Image
                    // assigned before the throw is kept.
                    switch (xButtonMoleculeData.Element("presentation").Value)
                    {
                        case "text":
                            Presentation = PresentationType.TEXT;
                            Label = DataUtility.ReadLabelFromParentElement(xButtonMoleculeData);
                            break;
                        case "image":
                            Presentation = PresentationType.IMAGE;
                            Image = DataUtility.ReadImageFromParent(xButtonMoleculeData);
                            Label = DataUtility.ReadLabelFromParentElement(xButtonMoleculeData);
                            break;
                        case "full-column":
                            Presentation = PresentationType.FULL_COLUMN;
                            Label = DataUtility.ReadLabelFromParentElement(xButtonMoleculeData);
                            Image = DataUtility.ReadImageFromParent(xButtonMoleculeData);
                            break;
                        case "layered-image":
                            Presentation = PresentationType.LAYERED_IMAGE;
                            Label = DataUtility.ReadLabelFromParentElement(xButtonMoleculeData);
                            Image = DataUtility.ReadImageFromParent(xButtonMoleculeData);
                            Feature = DataUtility.ReadFeatureFromParentElement(xButtonMoleculeData);
                            break;
                        // An unknown value reads no label, image or feature. Presentation keeps
                        // its current value, which is TEXT (0) on a new instance.
                        default:
                            break;
                    }
                }
                catch
                {
                    Presentation = PresentationType.TEXT;
                }

                useTransparentButtonBorder = false;
                XElement paramsElement = xButtonMoleculeData.Element("params");
                // The border flag is honoured only for IMAGE buttons. The comparison is exact and
                // case-sensitive, so "true" gives true while "True" or "1" gives false.
                if ((paramsElement != null) && (PresentationType.IMAGE == Presentation))
                {
                    XAttribute useTransparentButtonBorderAttribute = paramsElement.Attribute("useTransparentButtonBorder");
                    if (useTransparentButtonBorderAttribute != null)
                    {
                        useTransparentButtonBorder = (useTransparentButtonBorderAttribute.Value == "true" ? true : false);
                    }
                }

                Action = DataUtility.ReadActionFromParent(xButtonMoleculeData);

                XElement xWidth = xButtonMoleculeData.Element("width");
                if (xWidth != null)
                {
                    Width = xWidth.Value;
                }

                //Optional field
                XElement xUseBoldText = xButtonMoleculeData.Element("useBoldText");
                if (xUseBoldText != null)
                {
                    // Boolean.Parse ignores case and surrounding whitespace, so "True" is
                    // accepted. A value such as "yes" throws, which jumps to the outer catch
                    // before Height and StateId are read.
                    UseBoldText = Boolean.Parse(xUseBoldText.Value);
                }

                XElement xHeight = xButtonMoleculeData.Element("height");
                if (xHeight != null)
                {
                    Height = xHeight.Value;
                }

                // The state id is an attribute of the outer molecule element, not of
                // "button-molecule-data".
                XAttribute xStateId = xMoleculeElement.Attribute("state-id");
                if (xStateId != null)
                {
                    StateId = xStateId.Value;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing ButtonMoleculeData");
            }
        }

        public PresentationType Presentation { get; set; }

        public bool useTransparentButtonBorder { get; set; }

        public FeatureIdentifierClr Feature { get; set; }
        public StringData Label { get; set; }
        public ImageData Image { get; set; }
        public ActionData Action { get; set; }

        public string StateId { get; set; }

        public bool UseBoldText { get; set; }

        public string Width { get; set; }
        public string Height { get; set; }
        public string VerticalSpacing { get; set; }

        public enum PresentationType
        {
            TEXT = 0x00,
            IMAGE = 0x01,
            FULL_COLUMN = 0x02,
            LAYERED_IMAGE = 0x03
        }
    }
}
