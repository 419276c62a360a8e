/*
 * Builds a featureless molecule description from a molecule XML element and its
 * featureless-molecule-data child. The constructor stores the vertical spacing string as given,
 * then calls InitializeFromXml. That method maps the presentation text to a PresentationType and
 * reads an image, the molecule's state-id attribute, one SummaryItemData per line element, and the
 * optional order id, width, height and supplemental container id. Optional parts that are missing
 * leave their properties null. Two nested try blocks handle failure: an error while reading the
 * child resets Presentation to SIMPLE_STATUS and stops reading, while a null molecule element only
 * raises a debug assertion.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class FeaturelessMoleculeData
    {
        /// <summary>
        /// VerticalSpacing is assigned before parsing and is never touched by InitializeFromXml, so
        /// it survives any XML failure. xOptionDefinitionsElement is only passed on to
        /// SummaryData.CreateSummaryItem for each line.
        /// </summary>
        public FeaturelessMoleculeData(XElement xMoleculeElement, XElement xOptionDefinitionsElement, string verticalSpacing)
        {
            this.VerticalSpacing = verticalSpacing;
            this.InitializeFromXml(xMoleculeElement, xOptionDefinitionsElement);
        }

        /// <summary>
        /// Every exception after the first child lookup is caught by the inner handler. The outer
        /// handler therefore only sees a failure from that first Element call, which throws when
        /// xMoleculeElement is null; then no property but VerticalSpacing is set and Presentation
        /// holds the enum default, SIMPLE_STATUS.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement, XElement xOptionDefinitionsElement)
        {
            try
            {
                // A missing child does not throw here, because Element returns null. It is the
                // next line that throws, and that lands in the inner catch.
                XElement xFeaturelessDataElement = xMoleculeElement.Element("featureless-molecule-data");
                try
                {
                    // A missing presentation element makes Element return null, so reading Value
                    // throws and the inner catch sets SIMPLE_STATUS without reading anything else.
                    string presentation = xFeaturelessDataElement.Element("presentation").Value;
                    // Tokens are matched exactly and case-sensitively; each XML token uses the
                    // same words as its enum member except where noted.
                    switch (presentation)
                    {
                        case "simple-status":
                            {
                                Presentation = PresentationType.SIMPLE_STATUS;
                                break;
                            }
                        case "simple-status-with-messages":
                            {
                                Presentation = PresentationType.SIMPLE_STATUS_WITH_MESSAGES;
                                break;
                            }
                        case "simple-status-no-header":
                            {
                                Presentation = PresentationType.SIMPLE_STATUS_NO_HEADER;
                                break;
                            }
                        case "extended-status":
                            {
                                Presentation = PresentationType.EXTENDED_STATUS;
                                break;
                            }
                        case "extended-status-no-header":
                            {
                                Presentation = PresentationType.EXTENDED_STATUS_NO_HEADER;
                                break;
                            }
                        case "extended-device-status":
                            {
                                Presentation = PresentationType.EXTENDED_DEVICE_STATUS;
                                break;
                            }
                        case "job-queue":
                            {
                                Presentation = PresentationType.JOB_QUEUE;
                                break;
                            }
                        case "stock-library-definition":
                            {
                                Presentation = PresentationType.STOCK_LIBRARY_DEFINITION;
                                break;
                            }
                        case "loaded-stocks":
                            {
                                Presentation = PresentationType.LOADED_STOCKS;
                                break;
                            }
                        case "special-pages-list":
                            {
                                Presentation = PresentationType.SPECIAL_PAGES_LIST;
                                break;
                            }
                        case "changed-settings-list":
                            {
                                Presentation = PresentationType.CHANGED_SETTINGS_LIST;
                                break;
                            }
                        case "saved-settings-edit-list":
                            {
                                Presentation = PresentationType.SAVED_SETTINGS_EDIT_LIST;
                                break;
                            }
                        case "presets-selection-list":
                            {
                                Presentation = PresentationType.PRESETS_SELECTION_LIST;
                                break;
                            }

                        case "feature-set-inclusion-list":
                            {
                                Presentation = PresentationType.FEATURE_SET_INCLUSION_LIST;
                                break;
                            }
                        case "saved-settings-manage-list":
                            {
                                Presentation = PresentationType.SAVED_SETTINGS_MANAGE_LIST;
                                break;
                            }
                        case "one-touch-list":
                            {
                                Presentation = PresentationType.ONE_TOUCH_LIST;
                                break;
                            }
                        case "personal-phonebook-container":
                            {
                                Presentation = PresentationType.PERSONAL_PHONEBOOK_CONTAINER;
                                break;
                            }
                        case "fax-phonebook-buttons":
                            {
                                Presentation = PresentationType.FAX_PHONEBOOK_BUTTONS;
                                break;
                            }
                        case "separator":
                            {
                                Presentation = PresentationType.SEPARATOR;
                                break;
                            }
                        case "spacer":
                            {
                                Presentation = PresentationType.SPACER;
                                break;
                            }
                        case "special-pages-action-list":
                            {
                                Presentation = PresentationType.SPECIAL_PAGES_ACTION_LIST;
                                break;
                            }
                        case "status-mode-selector":
                            {
                                Presentation = PresentationType.STATUS_MODE_SELECTOR;
                                break;
                            }
                        case "hamburger-menu-action-list":
                            {
                                Presentation = PresentationType.HAMBURGER_MENU_ACTION_LIST;
                                break;
                            }
                        case "pdf-thumbnail-list":
                            {
                                Presentation = PresentationType.PDF_THUMBNAIL_LIST;
                                break;
                            }
                        case "conditional-supplemental-container":
                            {
                                Presentation = PresentationType.CONDITIONAL_SUPPLEMENTAL_CONTAINER;
                                break;
                            }
                        // The XML token here lacks the -control suffix that the enum member
                        // SAVED_SETTINGS_INCLUSION_CONTROL carries.
                        case "saved-settings-inclusion":
                            {
                                Presentation = PresentationType.SAVED_SETTINGS_INCLUSION_CONTROL;
                                break;
                            }
                        case "featureless-header":
                            {
                                Presentation = PresentationType.FEATURELESS_HEADER;
                                break;
                            }
                        case "scan-filename-options-control":
                            {
                                Presentation = PresentationType.SCAN_FILENAME_OPTIONS_CONTROL;
                            break;
                            }
                        case "custom-size":
                            {
                                Presentation = PresentationType.CUSTOM_SIZE;
                                break;
                            }
                        // An unknown token, such as "Spacer" with a capital letter, leaves
                        // Presentation untouched. On a new instance that is SIMPLE_STATUS, the
                        // enum's first member, and parsing carries on with the image and the rest.
                        default:
                            break;
                    }

                    // The image is read from the featureless data child, not from the molecule
                    // element. Any exception it raises ends parsing in the inner catch, leaving
                    // SummaryItems and everything after it null.
                    Image = DataUtility.ReadImageFromParent(xFeaturelessDataElement);

                    // state-id is read from the molecule element itself, not from the child, and
                    // is optional; when it is absent, StateId stays null.
                    XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                    if (stateIdAttribute != null)
                    {
                        this.StateId = stateIdAttribute.Value;
                    }

                    // The list is created even when no line elements exist, so after a successful
                    // parse SummaryItems is empty rather than null. If CreateSummaryItem throws
                    // partway, the list keeps the items added so far.
                    this.SummaryItems = new List<SummaryItemData>();
                    // Descendants searches the whole molecule element at any depth, including
                    // outside the featureless data child. It yields matches in document order,
                    // which becomes the order of SummaryItems.
                    var lineElements = xMoleculeElement.Descendants("line");
                    foreach (XElement lineElement in lineElements)
                    {
                        SummaryItemData oSummaryItem = SummaryData.CreateSummaryItem(lineElement, xOptionDefinitionsElement);
                        this.SummaryItems.Add(oSummaryItem);
                    }

                    // read the feature set order id
                    XElement xFsOrderIdElement = xFeaturelessDataElement.Element("feature-set-order-id");
                    // Optional: without the element FeatureSetOrderId stays null, and an empty
                    // element gives an empty string.
                    if (xFsOrderIdElement != null)
                    {
                        this.FeatureSetOrderId = xFsOrderIdElement.Value;
                    }

                    // read the width/height
                    XElement xParams = xFeaturelessDataElement.Element("params");
                    // Width and Height stay null when params or the attribute is absent, which is
                    // distinct from an explicit 0.
                    if (xParams != null)
                    {
                        XAttribute widthAttr = xParams.Attribute("width");
                        if (widthAttr != null)
                        {
                            // Int32.Parse turns "120" into 120 and tolerates surrounding spaces,
                            // but "12.5" or "auto" throws. The inner catch then resets
                            // Presentation to SIMPLE_STATUS even if a valid token was already
                            // mapped, and Height and the container id are left unread.
                            this.Width = Int32.Parse(widthAttr.Value);
                        }
                        XAttribute heightAttr = xParams.Attribute("height");
                        if (heightAttr != null)
                        {
                            this.Height = Int32.Parse(heightAttr.Value);
                        }
                    }

                    // read the supplemental container id
                    XElement xSupplementalContainerIdElement = xFeaturelessDataElement.Element("supplemental-container-id");
                    // Optional; it stays null when absent. Because it is read last, any earlier
                    // failure also leaves it null.
                    if (xSupplementalContainerIdElement != null)
                    {
                        this.SupplementalControlsContainerId = xSupplementalContainerIdElement.Value;
                    }
                }
                catch
                {
                    //Use the default status messages
                    Presentation = PresentationType.SIMPLE_STATUS;
                }
            }
            catch
            {
                // Only reached when xMoleculeElement is null, since the inner catch takes
                // everything after the first lookup. The object is still constructed, holding only
                // defaults and VerticalSpacing.
                ObrefenDebug.Assert(false, "Error initializing FeaturelessMoleculeData");
            }
        }

        /// <summary>
        /// SIMPLE_STATUS both for an unknown token and after any read error inside the child.
        /// </summary>
        public PresentationType Presentation { get; set; }
        public ImageData Image { get; set; }
        public string VerticalSpacing { get; set; }
        public string StateId { get; set; }
        /// <summary>
        /// Null when parsing failed before the list was created; otherwise it holds one item per
        /// line element in document order.
        /// </summary>
        public List<SummaryItemData> SummaryItems { get; set; }
        public string FeatureSetOrderId { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public string SupplementalControlsContainerId { get; set; }

        /// <summary>
        /// Members are numbered implicitly in declaration order, which differs from the switch
        /// order. SIMPLE_STATUS being first makes it the value of an unset Presentation, so
        /// inserting a member ahead of it changes that fallback.
        /// </summary>
        public enum PresentationType
        {
            SIMPLE_STATUS,
            SIMPLE_STATUS_WITH_MESSAGES,
            SIMPLE_STATUS_NO_HEADER,
            EXTENDED_STATUS,
            EXTENDED_DEVICE_STATUS,
            EXTENDED_STATUS_NO_HEADER,
            STATUS_MODE_SELECTOR,
            JOB_QUEUE,
            STOCK_LIBRARY_DEFINITION,
            SPECIAL_PAGES_LIST,
            CHANGED_SETTINGS_LIST,
            FEATURE_SET_INCLUSION_LIST,
            SAVED_SETTINGS_MANAGE_LIST,
            SAVED_SETTINGS_EDIT_LIST,
            PRESETS_SELECTION_LIST,
            ONE_TOUCH_LIST,
            PERSONAL_PHONEBOOK_CONTAINER,
            FAX_PHONEBOOK_BUTTONS,
            LOADED_STOCKS,
            SEPARATOR,
            SPACER,
            SPECIAL_PAGES_ACTION_LIST,
            HAMBURGER_MENU_ACTION_LIST,
            PDF_THUMBNAIL_LIST,
            CONDITIONAL_SUPPLEMENTAL_CONTAINER,
            SAVED_SETTINGS_INCLUSION_CONTROL,
            FEATURELESS_HEADER,
            SCAN_FILENAME_OPTIONS_CONTROL,
            CUSTOM_SIZE
        }
    }
}
