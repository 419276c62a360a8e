/*
 * Holds the settings for a slider molecule, parsed from its slider-molecule-data element in the
 * constructor. The feature and label are read first, then the optional value label and image, then
 * the state-id and job-context-only attributes. Last come presentation values from an optional
 * params element: bordered background, maximum width, margins, tick frequency and thumb tooltip
 * type. An exception at any step skips the remaining ones and is handed to ObrefenDebug.Assert.
 */
using System;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class SliderMoleculeData
    {
        //Required member data
        public CoreInterop.FeatureIdentifierClr Feature { get; set; }
        public StringData Label { get; set; }
        //Optional member data
        public StringData CurrentValueLabel { get; set; }
        public ImageData Image { get; set; }
        //Optional Attributes
        //StateId attribute - Represents a Molecule group identified for state changes 
        public String StateId { get; set; }
        public String VerticalSpacing { get; set; }

        public Boolean ShowBorderedBackground { get; set; }

        //Does molecule have context-only behavior - condition on job selection
        public Boolean IsJobContextOnly { get; set; }
        public double MaxWidth { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }

        //Constructor - must have an xml molecule element as input
        public SliderMoleculeData(XElement xMoleculeElement, String verticalSpacing = null)
        {
            // The spacing is stored before parsing, so it is kept even if parsing fails.
            VerticalSpacing = verticalSpacing;
            InitializeFromXml(xMoleculeElement);
        }

        //Initialization from xml data
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement sliderMoleculeDataElement = xMoleculeElement.Element("slider-molecule-data");

                //Required member data
                Feature = DataUtility.ReadFeatureFromParentElement(sliderMoleculeDataElement);
                // The label is read through the grandparent helper with the element name "label",
                // the same call used for current-value-label.
                Label = DataUtility.ReadStringDataFromGrandparentElement(sliderMoleculeDataElement, "label", true);

                //Optional member data
                CurrentValueLabel = DataUtility.ReadStringDataFromGrandparentElement(sliderMoleculeDataElement, "current-value-label", true);
                Image = DataUtility.ReadImageFromParent(sliderMoleculeDataElement);

                //Common member data
                XAttribute xStateIdAttribute = xMoleculeElement.Attribute("state-id");
                if (null != xStateIdAttribute)
                {
                    StateId = xStateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                if (null != jobContextOnlyAttribute)
                {
                    // Only the exact text "true" sets the flag; any other value or no attribute
                    // gives false.
                    IsJobContextOnly = (jobContextOnlyAttribute.Value == "true");
                }
                else
                {
                    IsJobContextOnly = false;
                }

                // additional params
                XElement paramsElement = sliderMoleculeDataElement.Element("params");
                if (null != paramsElement)
                {
                    var xShowBorderedBackgroundAttribute = paramsElement.Attribute("showBorderedBackground");
                    // False when absent. A value bool.Parse cannot read as true or false throws
                    // and ends parsing.
                    ShowBorderedBackground = (null != xShowBorderedBackgroundAttribute && bool.Parse(xShowBorderedBackgroundAttribute.Value));

                    var xMaxWidthAttribute = paramsElement.Attribute("maxwidth");
                    if (null != xMaxWidthAttribute)
                    {
                        double maxWidth = 0;
                        // TryParse writes 0 on failure, so an unreadable width becomes 0 instead
                        // of throwing, unlike the int.Parse calls below. Without the attribute,
                        // MaxWidth keeps its default of 0 as well.
                        double.TryParse(xMaxWidthAttribute.Value, out maxWidth);
                        MaxWidth = maxWidth;
                    }

                    //LeftMargin RightMargin
                    XAttribute xLeftMarginAttribute = paramsElement.Attribute("leftMargin");
                    LeftMargin = (xLeftMarginAttribute == null) ? 0 : int.Parse(xLeftMarginAttribute.Value);

                    XAttribute xRightMarginAttribute = paramsElement.Attribute("rightMargin");
                    RightMargin = (xRightMarginAttribute == null) ? 0 : int.Parse(xRightMarginAttribute.Value);

                    //TickFrequency
                    var xTickFrequency = paramsElement.Attribute("tickFrequency");
                    // 0 when absent; a non-integer value throws and skips the tooltip step.
                    TickFrequency = (null == xTickFrequency) ? 0 : int.Parse(xTickFrequency.Value);

                    // Check if special thumbnail for darkness/contrast feature (e.g. darkness-contrast-group2) is set to slider
                    var xTooltipTypeAttribute = paramsElement.Attribute("TooltipType");
                    // Reset to NORMAL first, and only the exact lowercase "sensitivity" switches
                    // it to SENSITIVITY. Without params the property keeps the enum default, which
                    // is also NORMAL.
                    SliderThumbTooltipType = ThumbnailTooltipType.NORMAL;
                    if (null != xTooltipTypeAttribute && xTooltipTypeAttribute.Value == "sensitivity")
                    {
                        SliderThumbTooltipType = ThumbnailTooltipType.SENSITIVITY;
                    }
                }
                else
                {
                    ShowBorderedBackground = false;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing SliderMoleculeData");
            }
        }
        /// <summary>
        /// Value of the tickFrequency attribute; 0 when it is absent or when params is missing.
        /// </summary>
        public int TickFrequency {get; set;}
        public enum ThumbnailTooltipType
        {
            NORMAL,
            SENSITIVITY
        };
        public ThumbnailTooltipType SliderThumbTooltipType { get; set; }
    }
}
