/*
 * Static helpers that turn parts of an XML UI description into data objects: features, option
 * lists, single options, images, actions, display strings and value enums. Most take a parent
 * element and look up a named child, returning null, an empty object or a default when that child
 * is absent. The higher-level readers compose the lower ones: ReadOptionsFromParentElement calls
 * ReadOptionFromParentElement for each option, which in turn uses the image, action, boolean and
 * sub-menu readers. Helpers with a try report exceptions through ObrefenDebug.Assert and return a
 * fallback; those without one let exceptions reach the caller.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Xml.Linq;
using System.Windows;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// Holds no state; every member is static.
    /// </summary>
    public class DataUtility
    {
        #region Methods
        /// <summary>
        /// Shorthand for the overload below with the element name feature.
        /// </summary>
        public static FeatureIdentifierClr ReadFeatureFromParentElement(XElement xParentElement)
        {
            return ReadFeatureFromParentElement(xParentElement, "feature");
        }

        /// <summary>
        /// Returns null both when the child is missing and when parsing throws, but only the
        /// throwing case reports through ObrefenDebug.Assert. The element's text is handed
        /// unchanged to FeatureIdentifierClr.ConstructFromXmlFeatureElement.
        /// </summary>
        public static FeatureIdentifierClr ReadFeatureFromParentElement(XElement xParentElement, string elementName)
        {
            try
            {
                XElement xFeatureElement = xParentElement.Element(elementName);
                if (xFeatureElement == null) { return null; }

                string featureString = xFeatureElement.Value;
                return FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureString);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadFeatureFromParentElement: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Collects every direct feature child in document order and drops those whose conversion
        /// gives null. On any exception the list built so far is discarded, so callers get null
        /// rather than a partial list.
        /// </summary>
        public static List<FeatureIdentifierClr> ReadFeaturesFromParentElement(XElement xParentElement)
        {
            try
            {
                List<FeatureIdentifierClr> features = new List<FeatureIdentifierClr>();

                IEnumerable<XElement> featureElements = xParentElement.Elements("feature");
                foreach (XElement featureElement in featureElements)
                {
                    string featureString = featureElement.Value;
                    FeatureIdentifierClr fid = FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureString);
                    if (fid != null)
                    {
                        features.Add(fid);
                    }
                }
                return features;
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadFeatureFromParentElement: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as ReadFeatureFromParentElement(parent, name), with the arguments in the
        /// opposite order: tag name first, then parent.
        /// </summary>
        public static FeatureIdentifierClr ReadOptionalFeatureFromParentElement(string tagName, XElement xParentElement)
        {
            try
            {
                XElement xFeatureElement = xParentElement.Element(tagName);
                if (xFeatureElement == null)
                {
                    return null;
                }

                string featureString = xFeatureElement.Value;
                return FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureString);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadOptionalFeatureFromParentElement: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// There is no try block, so an options element without an id attribute throws
        /// NullReferenceException to the caller. Ids come back in document order, duplicates
        /// included.
        /// </summary>
        public static List<string> ReadOptionIdsFromParentElement(XElement xParentElement)
        {
            List<string> ids = new List<string>();
            IEnumerable<XElement> optionsElements = xParentElement.Elements("options");
            foreach (XElement optionsElement in optionsElements)
            {
                ids.Add(optionsElement.Attribute("id").Value);
            }
            return ids;
        }

        /// <summary>
        /// Finds the options element whose id equals optionsId under the definitions element and
        /// reads its option children. The out values are set before the try, so after a failure the
        /// caller still gets false or null outs plus whatever options were read.
        /// </summary>
        public static List<OptionData> ReadOptionsFromParentElement(string optionsId, XElement xOptionDefinitionsElement, out bool allowDynamicValues, out ImageData dynamicValueImage,
               out bool addCustomValueItem, out ImageData customValueImage, out ActionData customValueAction)
        {
            allowDynamicValues = false;
            dynamicValueImage = null;
            addCustomValueItem = false;
            customValueImage = null;
            customValueAction = null;

            List<OptionData> options = new List<OptionData>();
            try
            {

                // The string cast yields null for a missing id, so such elements never match a
                // non-null optionsId. First throws when nothing matches, and the catch then
                // returns the empty list.
                var xOptions = xOptionDefinitionsElement.Elements("options").Where(optionsElements => (string)optionsElements.Attribute("id") == optionsId);
                XElement xThisOptions = xOptions.First();

                // allow-dynamic-values is required: without it, .Value throws, the catch runs and
                // no options are read. Only the exact text true counts.
                allowDynamicValues = (xThisOptions.Attribute("allow-dynamic-values").Value == "true") ? true : false;
                XAttribute aAddCustomValueItem = xThisOptions.Attribute("add-custom-value-item");
                if (aAddCustomValueItem != null)
                {
                    addCustomValueItem = (aAddCustomValueItem.Value == "true") ? true : false;
                }

                IEnumerable<XElement> singleOptionElements = xThisOptions.Elements("option");
                // Each option also receives the definitions element, which is passed on to the
                // sub-menu reader. A failing option comes back as null from
                // ReadOptionFromParentElement and that null is still added.
                foreach (XElement singleOptionElement in singleOptionElements)
                {
                    OptionData option = ReadOptionFromParentElement(singleOptionElement, xOptionDefinitionsElement);
                    options.Add(option);
                }

                dynamicValueImage = ReadImageFromParent(xThisOptions, "dynamic-value-image");
                customValueImage = ReadImageFromParent(xThisOptions, "custom-value-image");
                // custom-value-action is an attribute holding an action id rather than an action
                // element, hence ReadActionFromAttribute.
                XAttribute xCustomActionAttribute = xThisOptions.Attribute("custom-value-action");
                customValueAction = ReadActionFromAttribute(xCustomActionAttribute);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadOptionsFromParentElement: " + e.Message);
            }
            return options;
        }

        /// <summary>
        /// Builds one OptionData from an option element. DisplayData is always a StringData, empty
        /// when there is no display-string, whereas DescriptionData is assigned only when a
        /// description element exists. The value child is required: without it the .Value access
        /// throws, and after the assert the whole option comes back as null.
        /// </summary>
        public static OptionData ReadOptionFromParentElement(XElement xParentElement, XElement xOptionDefinitionsElement = null)
        {
            try
            {
                OptionData optionData = new OptionData();

                // Display String and Request Type
                optionData.DisplayData = new StringData();
                XElement xDisplayElement = xParentElement.Element("display-string");
                if (xDisplayElement != null)
                {
                    optionData.DisplayData.BaseString = xDisplayElement.Value;

                    XAttribute xDisplayRequestAttribute = xDisplayElement.Attribute("string-request");
                    if (xDisplayRequestAttribute != null)
                    {
                        // The string-request text is converted by StringData.GetStringRequestEnum;
                        // without the attribute, Request keeps whatever StringData gives it.
                        optionData.DisplayData.Request = StringData.GetStringRequestEnum(xDisplayRequestAttribute.Value);
                    }
                }

                // Description String and Request Type
                XElement xDescriptionElement = xParentElement.Element("description");
                if (xDescriptionElement != null)
                {
                    optionData.DescriptionData = new StringData();
                    optionData.DescriptionData.BaseString = xDescriptionElement.Value;

                    XAttribute xDescriptionRequestAttribute = xDescriptionElement.Attribute("string-request");
                    if (xDescriptionRequestAttribute != null)
                    {
                        optionData.DescriptionData.Request = StringData.GetStringRequestEnum(xDescriptionRequestAttribute.Value);
                    }
                }

                // Image
                optionData.Image = ReadImageFromParent(xParentElement);

                // Action
                optionData.Action = ReadActionFromParent(xParentElement);

                // Summary data
                optionData.IsForSummaryPurposesOnly = ReadBooleanFromParentElement(xParentElement, "for-summary-purposes-only", false);

                // Default Value
                optionData.IsDefaultValue = ReadBooleanFromParentElement(xParentElement, "is-default", false);

                // Sub Menu
                optionData.SubMenuData = ReadSubMenuDataFromParent(xParentElement, xOptionDefinitionsElement);

                // Option Value
                string sValueName = xParentElement.Element("value").Value;
                // An empty value element maps to ValueEnum 0 instead of being passed to
                // ConvertValueEnumString; for example, <value/> gives 0.
                if (!sValueName.Equals(""))
                {
                    optionData.ValueEnum = DataModelIdsClr.ConvertValueEnumString(sValueName);
                }
                else
                {
                    optionData.ValueEnum = 0;
                }

                return optionData;
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadOptionFromParentElement: " + e.Message);
            }
            return null;
        }


        /// <summary>
        /// Looks for unspecified-value/option under the parent. Returns the parsed option, or null
        /// when either element is missing or parsing throws.
        /// </summary>
        public static OptionData ReadUnspecifiedOptionValueFromParentElement(XElement xParentElement, XElement xOptionDefinitionsElement)
        {
            try
            {
                OptionData optionData = new OptionData();
                XElement xUnspecifiedValueData = xParentElement.Element("unspecified-value");
                if (xUnspecifiedValueData != null)
                {
                    XElement xOption = xUnspecifiedValueData.Element("option");
                    if (xOption != null)
                    {
                        optionData = ReadOptionFromParentElement(xOption, xOptionDefinitionsElement);
                        return optionData;
                    }
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadUnspecifiedOptionValueFromParentElement: " + e.Message);
            }
            return null;
        }


        /// <summary>
        /// Compares the child's text exactly with true, so True, TRUE or 1 read as false;
        /// defaultValue is used only when the child is absent. With no try block, a null parent
        /// throws to the caller.
        /// </summary>
        public static bool ReadBooleanFromParentElement(XElement xParentElement, string sElementName, bool defaultValue)
        {
            XElement xElement = xParentElement.Element(sElementName);
            if (xElement != null)
            {
                return (xElement.Value == "true");
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns null when there is no menu-item child; otherwise hands that element and the
        /// definitions element, which may be null, to MenuData.CreateMenuItem.
        /// </summary>
        public static MenuItemData ReadSubMenuDataFromParent(XElement xParentElement, XElement xOptionDefinitionsElement)
        {
            XElement xMenuItemElement = xParentElement.Element("menu-item");
            if (xMenuItemElement != null)
            {
                return MenuData.CreateMenuItem(xMenuItemElement, xOptionDefinitionsElement);
            }
            else
            {
                return null;
            }
        }

        public static ImageData ReadImageFromParent(XElement xParentElement)
        {
            return ReadImageFromParent(xParentElement, "image");
        }

        /// <summary>
        /// Same as ReadImageFromParent, but reads the wsda-header-image child.
        /// </summary>
        public static ImageData ReadHeaderImageFromParent(XElement xParentElement)
        {
            return ReadImageFromParent(xParentElement, "wsda-header-image");
        }

        /// <summary>
        /// Source is the element's text. The image-request attribute is matched against a fixed set
        /// of exact strings; an unknown or absent value leaves Request as ImageData sets it on
        /// construction. Returns null only when the named child is missing, and no exceptions are
        /// caught.
        /// </summary>
        public static ImageData ReadImageFromParent(XElement xParentElement, string sElementName)
        {
            ImageData imageData = null;
            XElement xImageElement = xParentElement.Element(sElementName);
            if (xImageElement != null)
            {
                imageData = new ImageData();
                imageData.Source = xImageElement.Value;

                XAttribute xRequestAttribute = xImageElement.Attribute("image-request");
                if (xRequestAttribute != null)
                {
                    if (xRequestAttribute.Value == "fixed-summery-image")
                    {
                        imageData.Request = ImageRequest.FIXED_SUMMERY_IMAGE;
                    }
                    else if (xRequestAttribute.Value == "option-based")
                    {
                        imageData.Request = ImageRequest.OPTION_BASED;
                    }
                    else if (xRequestAttribute.Value == "paper")
                    {
                        imageData.Request = ImageRequest.PAPER;
                    }
                    else if (xRequestAttribute.Value == "two-sided-with-orientation")
                    {
                        imageData.Request = ImageRequest.TWO_SIDED_WITH_ORIENTATION;
                    }
                    else if (xRequestAttribute.Value == "finishing-with-orientation")
                    {
                        imageData.Request = ImageRequest.FINISHING_WITH_ORIENTATION;
                    }
                    else if (xRequestAttribute.Value == "unspecified-media-type")
                    {
                        imageData.Request = ImageRequest.UNSPECIFIED_MEDIA_TYPE;
                    }
                    else if (xRequestAttribute.Value == "unspecified-media-color")
                    {
                        imageData.Request = ImageRequest.UNSPECIFIED_MEDIA_COLOR;
                    }
                    else if (xRequestAttribute.Value == "color-mono")
                    {
                        imageData.Request = ImageRequest.COLOR_MONO;
                    }
                    else if (xRequestAttribute.Value == "bypass-tray-pick-by-tray")
                    {
                        imageData.Request = ImageRequest.BYPASS_TRAY_PICK_BY_TRAY;
                    }
                    else if (xRequestAttribute.Value == "current-saved-setting")
                    {
                        imageData.Request = ImageRequest.CURRENT_SAVED_SETTING;
                    }
                    else if (xRequestAttribute.Value == "folding")
                    {
                        imageData.Request = ImageRequest.FOLDING;
                    }
                    else if (xRequestAttribute.Value == "svg32")
                    {
                        imageData.Request = ImageRequest.SVG32;
                    }
                    else if (xRequestAttribute.Value == "svg96")
                    {
                        imageData.Request = ImageRequest.SVG96;
                    }
                }
            }
            return imageData;
        }

        /// <summary>
        /// Delegates parsing of the action child to ActionData.InitializeFromXml; returns null when
        /// there is no action child.
        /// </summary>
        public static ActionData ReadActionFromParent(XElement xParentElement)
        {
            ActionData actionData = null;
            XElement xActionElement = xParentElement.Element("action");
            if (xActionElement != null)
            {
                actionData = new ActionData();
                actionData.InitializeFromXml(xActionElement);
            }
            return actionData;
        }

        /// <summary>
        /// The attribute's text is treated as an action id rather than nested XML.
        /// </summary>
        public static ActionData ReadActionFromAttribute(XAttribute xAttribute)
        {
            if (xAttribute == null)
            {
                return null;
            }

            ActionData actionData = new ActionData();
            actionData.InitializeFromActionIdString(xAttribute.Value);

            return actionData;

        }

        /// <summary>
        /// Looks two levels down, grandparent/sParentElement/action, and returns null when either
        /// the middle element or the action is absent.
        /// </summary>
        public static ActionData ReadActionDataFromGrandparentElement(XElement xGrandParentElement, string sParentElement)
        {
            try
            {
                XElement xParentElement = xGrandParentElement.Element(sParentElement);
                if (xParentElement != null)
                {
                    return ReadActionFromParent(xParentElement);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadActionDataFromGrandparentElement: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// The label, toast-message and feature-name readers all ask for an empty StringData rather
        /// than null when their element is missing.
        /// </summary>
        public static StringData ReadLabelFromParentElement(XElement xParentElement)
        {
            return ReadStringDataFromGrandparentElement(xParentElement, "label", false);
        }

        public static StringData ReadToastMessageFromParentElement(XElement xParentElement)
        {
            return ReadStringDataFromGrandparentElement(xParentElement, "toast-message", false);
        }

        public static StringData ReadFeatureNameFromParentElement(XElement xParentElement)
        {
            return ReadStringDataFromGrandparentElement(xParentElement, "feature-name", false);
        }

        /// <summary>
        /// Reads sParentElement/display-string: its text becomes the base string, and the optional
        /// string-request, can-change-at-runtime and pad attributes fill in the rest. For example,
        /// &lt;label&gt;&lt;display-string pad="3"&gt;Copies&lt;/display-string&gt;&lt;/label&gt;
        /// gives StringData("Copies", null, 3, false). A parent without display-string throws, is
        /// reported through the assert, and then takes the same fallback as a missing parent.
        /// </summary>
        public static StringData ReadStringDataFromGrandparentElement(XElement xGrandParentElement, string sParentElement, bool returnNullIfNotFound=false)
        {
            try
            {
                XElement xParentElement = xGrandParentElement.Element(sParentElement);
                if (xParentElement != null)
                {
                    string sBaseString = xParentElement.Element("display-string").Value;
                    string sRequest = null;
                    XAttribute xRequestAttribute = xParentElement.Element("display-string").Attribute("string-request");
                    if (xRequestAttribute != null)
                    {
                        sRequest = xRequestAttribute.Value;
                    }
                    bool canChangeAtRuntime = false;
                    XAttribute xCanChangeAtRuntimeAttr = xParentElement.Element("display-string").Attribute("can-change-at-runtime");
                    // Only the exact text true allows runtime changes.
                    if (xCanChangeAtRuntimeAttr != null && xCanChangeAtRuntimeAttr.Value == "true")
                    {
                        canChangeAtRuntime = true;
                    }
                    int padLength = 0;
                    XAttribute xPadAttr = xParentElement.Element("display-string").Attribute("pad");
                    if (xPadAttr != null)
                    {
                        // A non-numeric pad makes TryParse set padLength to 0 without throwing.
                        Int32.TryParse(xPadAttr.Value, out padLength);
                    }

                    return new StringData(sBaseString, sRequest, padLength, canChangeAtRuntime);
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadDisplayStringFromGrandparentElement: " + e.Message);
            }

            // The absent-element path and the exception path both end here: null when the caller
            // asked for it, otherwise an empty StringData.
            if (returnNullIfNotFound)
            {
                return null;
            }

            return new StringData();
        }

        /// <summary>
        /// Returns the element's text (XElement.Value joins all descendant text), null when the
        /// element is absent, and an empty string only when an exception is caught, such as for a
        /// null grandparent.
        /// </summary>
        public static string ReadStringFromGrandparentElement(XElement xGrandParentElement, string sParentElement)
        {
            try
            {
                string sString = null;
                XElement xParentElement = xGrandParentElement.Element(sParentElement);
                if (xParentElement != null)
                {
                    sString = xParentElement.Value;
                    return sString;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadStringFromGrandparentElement: " + e.Message);
            }
            return "";
        }

        /// <summary>
        /// The nullable result separates a missing element (null) from a present one. Unlike
        /// ReadOptionFromParentElement, empty text is still passed to ConvertValueEnumString, and
        /// no exception is caught here.
        /// </summary>
        public static DataModelIdsClr.ValueEnum? ReadOptionalValueEnumFromParent(XElement xParentElement, string sElementName)
        {
            XElement xElement = xParentElement.Element(sElementName);
            if (xElement != null)
            {
                string sValueString = xElement.Value;      
                return DataModelIdsClr.ConvertValueEnumString(sValueString);
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
