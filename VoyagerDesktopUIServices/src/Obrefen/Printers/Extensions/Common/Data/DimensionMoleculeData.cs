/*
 * Reads a dimension molecule's XML into a model for a numeric value with optional units. The model
 * covers labels, images, a toast message, a popup container and spinbox options. The constructor
 * parses once. Features, labels and images come from "dimension-molecule-data". State id and
 * job-context flag are attributes of the outer molecule element. Everything is read in a single
 * try block. Any exception raises a debug assertion and leaves all later properties at their
 * defaults: 0, false, null or TEXT.
 */
using System;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class DimensionMoleculeData
    {
        public FeatureIdentifierClr ValueFeature { get; set; }
        public FeatureIdentifierClr UnitsFeature { get; set; }
        public StringData Label { get; set; }
        public StringData RangeLabel { get; set; }
        public ImageData Image { get; set; }
        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }
        public int EnglishDecimalPlaces { get; set; }
        public int MetricDecimalPlaces { get; set; }
        public bool ShowSpecifiedCheckbox { get; set; }
        public bool ShowRangeLabel { get; set; }
        public ImageData UnspecifiedImage { get; set; }
        public bool IsJobContextOnly { get; set; }

        public PresentationType Presentation { get; set; }

        public enum PresentationType
        {
            TEXT = 0x00,
            SPIN = 0x01
        }

        public StringData ToastMessage { get; set; }

        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }

        public string PopupContainerId { get; set; }
        private PopupAlignmentType AlignmentType { get; set; }

        public enum PopupAlignmentType
        {
            TOP = 0x00,
            BOTTOM = 0x01,
            CENTER = 0x02
        }

        /// <summary>
        /// verticalSpacing may be left out. In that case VerticalSpacing stays null.
        /// </summary>
        public DimensionMoleculeData(XElement xMoleculeElement, string verticalSpacing = null)
        {
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement xDimensionMoleculeData = xMoleculeElement.Element("dimension-molecule-data");
                ValueFeature = DataUtility.ReadFeatureFromParentElement(xDimensionMoleculeData);
                // This is the same reader as for ValueFeature, but it is given the element name
                // "units-feature" instead of its default.
                UnitsFeature = DataUtility.ReadFeatureFromParentElement(xDimensionMoleculeData, "units-feature"); //optional
                Label = DataUtility.ReadLabelFromParentElement(xDimensionMoleculeData);
                RangeLabel = DataUtility.ReadStringDataFromGrandparentElement(xDimensionMoleculeData, "range-label", false);
                ToastMessage = DataUtility.ReadToastMessageFromParentElement(xDimensionMoleculeData);
                Image = DataUtility.ReadImageFromParent(xDimensionMoleculeData);
                UnspecifiedImage = DataUtility.ReadImageFromParent(xDimensionMoleculeData, "unspecified-image");

                XAttribute xStateId = xMoleculeElement.Attribute("state-id");
                if (xStateId != null)
                {
                    StateId = xStateId.Value;
                }

                XAttribute xJobContextOnly = xMoleculeElement.Attribute("job-context-only");
                if (xJobContextOnly != null)
                {
                    // Only the exact ordinal string "true" sets the flag. "True" or "1" leave it
                    // false.
                    IsJobContextOnly = ( String.CompareOrdinal(xJobContextOnly.Value, "true") == 0 );
                }
                else
                {
                    IsJobContextOnly = false;
                }

                // The alignment is only considered when a popup container id exists, and it then
                // defaults to CENTER. Only "top" and "bottom" change it, so "left" stays CENTER.
                // Without a container id, an alignment element is ignored.
                XElement popupContainerIdElement = xDimensionMoleculeData.Element("popup-container-id");
                if (popupContainerIdElement != null)
                {
                    PopupContainerId = popupContainerIdElement.Value;

                    AlignmentType = PopupAlignmentType.CENTER;
                    XElement alignmentTypeElement = xDimensionMoleculeData.Element("popup-container-alignment");
                    if (alignmentTypeElement != null)
                    {
                        switch (alignmentTypeElement.Value)
                        {
                            case "top":
                                AlignmentType = PopupAlignmentType.TOP;
                                break;
                            case "bottom":
                                AlignmentType = PopupAlignmentType.BOTTOM;
                                break;
                        }
                    }
                }

                //spinbox configs:
                XElement optionsElement = xDimensionMoleculeData.Element("params");
                if (optionsElement != null)
                {
                    //Default to no decimal places in English
                    XAttribute englishDecimalPlaces = optionsElement.Attribute("english-decimal-places");
                    // int.Parse throws on a value such as "1.5" or "". That throw skips every
                    // later assignment, including margins, checkbox, range label and presentation.
                    EnglishDecimalPlaces = (englishDecimalPlaces == null ? 0 : int.Parse(englishDecimalPlaces.Value));

                    XAttribute metricDecimalPlaces = optionsElement.Attribute("metric-decimal-places");
                    //Default to no decimal places in Metric
                    MetricDecimalPlaces = (metricDecimalPlaces == null ? 0 : int.Parse(metricDecimalPlaces.Value));

                    XAttribute showSpecifiedCheckbox = optionsElement.Attribute("show-specified-checkbox");
                    // An absent attribute means false. A present one must parse as a bool or
                    // parsing aborts in the outer catch.
                    ShowSpecifiedCheckbox = (showSpecifiedCheckbox != null && bool.Parse(showSpecifiedCheckbox.Value));

                    //optional horizontal margin values for the dimension molecule, in pixels
                    XAttribute xLeftMargin = optionsElement.Attribute("leftMargin");
                    LeftMargin = (xLeftMargin == null) ? 0 : int.Parse(xLeftMargin.Value);
                    XAttribute xRightMargin = optionsElement.Attribute("rightMargin");
                    RightMargin = (xRightMargin == null) ? 0 : int.Parse(xRightMargin.Value);

                    XAttribute showRangeLabel = optionsElement.Attribute("showRangeLabel");
                    ShowRangeLabel = (showRangeLabel != null && bool.Parse(showRangeLabel.Value));

                    XAttribute xMDMPresentation = optionsElement.Attribute("presentation");
                    // Only the exact value "spin" selects SPIN. Any other value, or none, gives
                    // TEXT.
                    if(xMDMPresentation != null) //optional - default to TEXT
                    {
                        string strPresentation = xMDMPresentation.Value;
                        switch(strPresentation)
                        {
                            case "spin":
                            {
                                Presentation = PresentationType.SPIN;
                            }
                            break;

                            default:
                                Presentation = PresentationType.TEXT;
                                break;
                        }
                    }
                    else
                    {
                        Presentation = PresentationType.TEXT;
                    }
                }
                else //optional
                {
                    // Without "params" these are reset to their defaults. Margins and
                    // ShowRangeLabel are not assigned here, so they keep the 0 and false of a new
                    // instance.
                    EnglishDecimalPlaces = 0;
                    MetricDecimalPlaces = 0;
                    ShowSpecifiedCheckbox = false;
                    Presentation = PresentationType.TEXT;
                }
            }
            catch
            {
                // Reached after a failure at any step. The object stays usable, with only the
                // properties read before the failure filled in.
                ObrefenDebug.Assert(false, "Error initializing DimensionMoleculeData");
            }
        }
    }
}
