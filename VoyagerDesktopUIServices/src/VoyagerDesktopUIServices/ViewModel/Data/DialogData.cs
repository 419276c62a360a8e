/*
 * Turns one dialog XML element into a settings object. InitializeFromXml reads the id, text
 * resources, template, position, help id, width and button list into public properties, and each
 * button's values go into a DialogButton. Template and position strings map to DialogStyle and
 * DialogPosition members through switches, with an assert and a fallback for unknown values.
 * Button images pass through GetHighContrastImage, which can swap one icon path for its
 * other-colored variant. Any exception during parsing is swallowed after an assert, so the object
 * can be left partly filled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class DialogData
    {
        /// <summary>
        /// Only the exact attribute value "wide" selects WIDE; a missing attribute or any other
        /// value, including "Wide", gives NORMAL.
        /// </summary>
        public enum WidthType
        {
            NORMAL,
            WIDE
        }

        public DialogData(XElement xMoleculeElement)
        {
            InitializeFromXml(xMoleculeElement);
        }

        /// <summary>
        /// The steps run in a fixed order inside one try block. If a step throws, every property
        /// assigned after it keeps its default value and the caller never sees the exception. For
        /// example, a missing "id", "dialog-template" or button "type" attribute makes .Value
        /// dereference null.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {

                // "id" is required: without it attr1 is null, the next line throws, and no
                // property gets set.
                XAttribute attr1 = xMoleculeElement.Attribute("id");

                DialogId = attr1.Value;
                // The title and supplemental data pass false as the last argument, while the two
                // button-text overrides pass true.
                DialogTitle = DataUtility.ReadStringDataFromGrandparentElement(xMoleculeElement, "title", false);
                OkButtonStringOverride = DataUtility.ReadStringDataFromGrandparentElement(xMoleculeElement, "okButtonStringOverride", true);
                CancelButtonStringOverride = DataUtility.ReadStringDataFromGrandparentElement(xMoleculeElement, "cancelButtonStringOverride", true);
                DialogSupplementalData = DataUtility.ReadStringDataFromGrandparentElement(xMoleculeElement, "supplemental-data", false);

                // "dialog-template" is also required; unlike position, help id and width, there is
                // no null check before .Value.
                string sDialogStyleType = xMoleculeElement.Attribute("dialog-template").Value;

                // Matching is exact and case-sensitive, and the "-conditional" templates map to
                // the HIDE styles; for example, "ok-conditional" gives DIALOG_OK_HIDE.
                switch (sDialogStyleType)
                {
                    case "ok-cancel":
                        StyleType = DialogStyle.DIALOG_OK_CANCEL;
                        break;
                    case "ok-cancel-two-column":
                        StyleType = DialogStyle.DIALOG_OK_CANCEL_TWO_COLUMN;
                        break;
                    case "ok-cancel-conditional":
                        StyleType = DialogStyle.DIALOG_OK_CANCEL_HIDE;
                        break;
                    case "ok-cancel-conditional-without-warning-icon":
                        StyleType = DialogStyle.DIALOG_OK_CANCEL_HIDE_WITHOUT_WARNING_ICON;
                        break;
                    case "ok-conditional":
                        StyleType = DialogStyle.DIALOG_OK_HIDE;
                        break;
                    case "ok":
                        StyleType = DialogStyle.DIALOG_OK;
                        break;
                    case "close":
                        StyleType = DialogStyle.DIALOG_CLOSE;
                        break;
                    case "without-ok-cancel":
                        StyleType = DialogStyle.DIALOG_WITHOUT_OK_CANCEL;
                        break;
                    case "message":
                        StyleType = DialogStyle.DIALOG_MESSAGE;
                        break;
                    case "warning":
                        StyleType = DialogStyle.DIALOG_WARNING;
                        break;
                    case "about":
                        StyleType = DialogStyle.DIALOG_ABOUT_BOX;
                        break;
                    case "cbr-summary":
                        StyleType = DialogStyle.DIALOG_CBR_SUMMARY;
                        break;
                    default:
                        // An unrecognized template, such as "OK" in capitals, trips the debug
                        // assert and then falls back to DIALOG_OK_CANCEL so parsing continues.
                        ObrefenDebug.Assert(false, "Unknown dialog style type: " + sDialogStyleType);
                        StyleType = DialogStyle.DIALOG_OK_CANCEL;
                        break;
                }

                // Position is optional: a missing attribute and an unknown value both end at
                // DIALOG_OWNER_CENTERED, but only the unknown value asserts.
                XAttribute xDialogPosition = xMoleculeElement.Attribute("dialog-position");
                if (xDialogPosition != null)
                {
                    string sDialogPositionType = xDialogPosition.Value;

                    switch (sDialogPositionType)
                    {
                        case "screen-centered":
                            PositionType = DialogPosition.DIALOG_SCREEN_CENTERED;
                            break;
                        case "owner-centered":
                            PositionType = DialogPosition.DIALOG_OWNER_CENTERED;
                            break;
                        case "owner-top-right":
                            PositionType = DialogPosition.DIALOG_OWNER_TOP_RIGHT;
                            break;
                        case "owner-centered-right":
                            PositionType = DialogPosition.DIALOG_OWNER_CENTERED_RIGHT;
                            break;
                        case "owner-bottom-right":
                            PositionType = DialogPosition.DIALOG_OWNER_BOTTOM_RIGHT;
                            break;
                        case "owner-top-left":
                            PositionType = DialogPosition.DIALOG_OWNER_TOP_LEFT;
                            break;
                        case "owner-centered-left":
                            PositionType = DialogPosition.DIALOG_OWNER_CENTERED_LEFT;
                            break;
                        case "owner-bottom-left":
                            PositionType = DialogPosition.DIALOG_OWNER_BOTTOM_LEFT;
                            break;
                        default:
                            ObrefenDebug.Assert(false, "Unknown dialog position type: " + sDialogPositionType);
                            PositionType = DialogPosition.DIALOG_OWNER_CENTERED;
                            break;
                    }
                }
                else
                {
                    PositionType = DialogPosition.DIALOG_OWNER_CENTERED;
                }

                XAttribute xHelpIdAttribute = xMoleculeElement.Attribute("help-id");
                if (xHelpIdAttribute != null)
                {
                    HelpId = xHelpIdAttribute.Value;
                }

                Width = WidthType.NORMAL;
                XAttribute xWidthAttribute = xMoleculeElement.Attribute("width-type");
                if (xWidthAttribute != null)
                {
                    string sWidthType = xWidthAttribute.Value;
                    if (sWidthType == "wide")
                    {
                        Width = WidthType.WIDE;
                    }
                }

                IEnumerable<XElement> xButtons = xMoleculeElement.Elements("button");
                foreach (XElement xButton in xButtons)
                {
                    DialogButton.DialogButtonType dialogButtonType = DialogButton.DialogButtonType.ACTION;
                    // "type" must be present on every button; only "units" gives UNITS, and any
                    // other value stays ACTION.
                    string type = xButton.Attribute("type").Value;
                    if (type == "units")
                    {
                        dialogButtonType = DialogButton.DialogButtonType.UNITS;
                    }

                    // NOTE: sStateId can be null
                    StringData tooltip = DataUtility.ReadStringDataFromGrandparentElement(xButton, "tooltip", false);
                    // When ImagePath is null the high-contrast check is skipped and null is stored
                    // as the button image.
                    string image = DataUtility.ReadImageFromParent(xButton).ImagePath;
                    
                    // Check for high contrast
                    if (image != null)
                    {
                        string newImage = GetHighContrastImage(image);
                        if (newImage != null)
                        {
                            image = newImage;
                        }
                    }
                    
                    ActionData actionData = DataUtility.ReadActionFromParent(xButton);

                    // state-id is optional, so a button without it gets a null StateId.
                    string sStateId = null;
                    XAttribute stateIdAttribute = xButton.Attribute("state-id");
                    if (stateIdAttribute != null)
                    {
                        sStateId = stateIdAttribute.Value;
                    }

                    // Create the list of Buttons here since we're actually adding one now
                    if (Buttons == null)
                    {
                        // The list is created on the first button only, so a dialog with no
                        // "button" children leaves Buttons null rather than empty, and callers
                        // must check for null.
                        Buttons = new List<DialogButton>();
                    }

                    Buttons.Add(new DialogButton(dialogButtonType, image, tooltip, actionData, sStateId));
                }

            }
            catch
            {
                // Every exception ends here; the object keeps whatever was assigned before the
                // failure, including any buttons already added.
                ObrefenDebug.Assert(false, "Error initializing DialogData");
            }
        }

        /// <summary>
        /// Returns a replacement path, or null to keep the original. It acts only while Windows
        /// high contrast is on and only for the two "More" icon paths. A window color other than
        /// pure white swaps "_000000" for "_FFFFFF", and exactly white swaps "_FFFFFF" for
        /// "_000000".
        /// </summary>
        private string GetHighContrastImage(string imageSource)
        {
            if (SystemParameters.HighContrast) 
            {
                Color txtWndColor = System.Windows.SystemColors.WindowColor;

            	// For example, a high-contrast theme with window color (0, 0, 0) fails the R test,
            	// so the "_000000" path returns the "_FFFFFF" path; any other path falls through
            	// to null.
            	if (txtWndColor.R != 255 || txtWndColor.G != 255 || txtWndColor.B != 255)
                {
            		if (imageSource == "/belvinor-uiservices;Component/Images/UI_Buttons_16_More_000000.png") 
                    {
            			return "/belvinor-uiservices;Component/Images/UI_Buttons_16_More_FFFFFF.png";
            		}
            	} 
                else if (imageSource == "/belvinor-uiservices;Component/Images/UI_Buttons_16_More_FFFFFF.png") 
                {
            		return "/belvinor-uiservices;Component/Images/UI_Buttons_16_More_000000.png";
            	}
            }
            return null;
        }

        public DialogStyle StyleType { get; set; }

        public string DialogId { get; set; }

        public StringData DialogTitle { get; set; }

        public string HelpId { get; set; }

        public StringData OkButtonStringOverride { get; set; }

        public StringData CancelButtonStringOverride { get; set; }
        
        public List<DialogButton> Buttons { get; set; }
        
        public StringData DialogSupplementalData { get; set; }

        public DialogPosition PositionType { get; set; }
        
        public WidthType Width { get; set; }
    }

    /// <summary>
    /// Plain holder for one parsed button; the constructor copies its five arguments into public
    /// fields without checks, so Image and StateId can be null.
    /// </summary>
    public class DialogButton
    {
        public enum DialogButtonType
        {
            ACTION,
            UNITS
        }
        
        public DialogButtonType Type;
        public string Image;
        public StringData Tooltip;
        public ActionData Action;
        public string StateId;
        
        public DialogButton(DialogButtonType type, string image, StringData tooltip, ActionData action, string stateId)
        {
            Type = type;
            Image = image;
            Tooltip = tooltip;
            Action = action;
            StateId = stateId;
        }
    }
}
