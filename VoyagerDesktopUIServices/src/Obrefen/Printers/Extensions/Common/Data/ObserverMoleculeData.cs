/*
 * Builds an observer molecule description from a molecule XML element and its
 * observer-molecule-data child. InitializeFromXml first maps the presentation text to a
 * PresentationType, then turns each observed-feature element into an ObservedFeatureData. It reads
 * the state-id and job-context-only attributes of the molecule element. Finally it sets fixed
 * defaults for the display flags and lets attributes of an optional params element override them.
 * Only the presentation step has its own catch, which falls back to PAGE_LAYOUT_IMAGE. Any later
 * failure jumps to the outer catch, raises a debug assertion and leaves the remaining properties
 * at whatever was assigned so far.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Resources;
using System.Windows;
using CoreInterop;

using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class ObserverMoleculeData
    {

        /// <summary>
        /// VerticalSpacing is kept as the raw string and set before parsing, so it survives any XML
        /// failure.
        /// </summary>
        public ObserverMoleculeData(XElement xMoleculeElement, string verticalSpacing)
        {
            this.VerticalSpacing = verticalSpacing;
            this.InitializeFromXml(xMoleculeElement);
        }

        /// <summary>
        /// The inner try covers only the presentation lookup and switch. Features, attributes and
        /// params share the outer try, so the first exception among them stops all later reads.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                // An absent child makes Element return null without throwing. The presentation
                // read then fails into the inner catch and the Descendants call fails into the
                // outer catch, so the child is needed for everything except the fallback
                // presentation.
                XElement xObserverDataElement = xMoleculeElement.Element("observer-molecule-data");
                try
                {
                    // A missing presentation element makes Value throw on null; the inner catch
                    // sets PAGE_LAYOUT_IMAGE and parsing still continues with the features.
                    string presentation = xObserverDataElement.Element("presentation").Value;
                    // Matching is exact and case-sensitive. Several tokens differ in wording from
                    // their enum members, so search by the token string rather than the member
                    // name.
                    switch (presentation)
                    {
                        case "page-layout-image":
                            {
                                Presentation = PresentationType.PAGE_LAYOUT_IMAGE;
                                break;
                            }
                        case "covers-image":
                            {
                                Presentation = PresentationType.COVERS_IMAGE;
                                break;
                            }
                        case "special-pages-image":
                            {
                                Presentation = PresentationType.SPECIAL_PAGES_IMAGE;
                                break;
                            }
                        case "color-image":
                            {
                                Presentation = PresentationType.COLOR_IMAGE;
                                break;
                            }
                        case "image-shift-header-image":
                            {
                                Presentation = PresentationType.COLOR_IMAGE;
                                break;
                            }
                        case "color-mono-image-preview":
                            {
                                Presentation = PresentationType.COLOR_MONO_IMAGE_PREVIEW;
                                break;
                            }
                        case "product-mimic-image":
                            {
                                Presentation = PresentationType.PRODUCT_MIMIC_IMAGE;
                                break;
                            }
                        case "color-by-words":
                            {
                                Presentation = PresentationType.COLOR_BY_WORDS;
                                break;
                            }
                        case "earth-smart":
                            {
                                Presentation = PresentationType.EARTH_SMART;
                                break;
                            }
                        case "annotation-summery":
                            {
                                Presentation = PresentationType.ANNOTATION_SUMMERY;
                                break;
                            }
                        case "annotation-store-summery":
                            {
                                Presentation = PresentationType.ANNOTATION_STORE_SUMMERY;
                                break;
                            }
                        case "annotation-store-summery-for-save":
                            {
                                Presentation = PresentationType.ANNOTATION_STORE_SUMMERY_FOR_SAVE;
                                break;
                            }
                        case "annotation-drawing":
                            {
                                Presentation = PresentationType.ANNOTATION_DRAWING;
                                break;
                            }
                        case "annotation-control-buttons":
                            {
                                Presentation = PresentationType.ANNOTATION_CONTROL_BUTTONS;
                                break;
                            }
                        case "color-picker-buttons":
                            {
                                Presentation = PresentationType.COLOR_PICKER_BUTTONS;
                                break;
                            }
                        case "multi-finishing-image":
                            {
                                Presentation = PresentationType.MULTI_FINISHING_IMAGE;
                                break;
                            }
                        case "z-fold-halfsheet-finishing-image":
                            {
                                Presentation = PresentationType.Z_FOLD_HALFSHEET_FINISHING_IMAGE;
                                break;
                            }
                        case "fax-recipients-summary":
                            {
                                Presentation = PresentationType.FAX_RECIPIENTS_SUMMARY;
                                break;
                            }
                        case "saved-settings-image-selection":
                            {
                                Presentation = PresentationType.SAVED_SETTINGS_IMAGE_SELECTION;
                                break;
                            }
                        case "ldap-phonebook-container":
                            {
                                Presentation = PresentationType.LDAP_PHONEBOOK_CONTAINER;
                                break;
                            }
                        case "duplex-panel-header-image":
                            {
                                Presentation = PresentationType.DUPLEX_HEADER_IMAGE;
                                break;
                            }
                        case "bi-fold-panel-header-image":
                            {
                                Presentation = PresentationType.BI_FOLD_HEADER_IMAGE;
                                break;
                            }
                        case "advanced-z-fold-half-sheet-panel-header-image":
                            {
                                Presentation = PresentationType.ADVANCED_Z_FOLD_HALF_SHEET_HEADER_IMAGE;
                                break;
                            }
                        case "advanced-multi-finishing-image":
                            {
                                Presentation = PresentationType.ADVANCED_MULTI_FINISHING_IMAGE;
                                break;
                            }
                        case "pad-header-image":
                            {
                                Presentation = PresentationType.PAD_HEADER_IMAGE;
                                break;
                            }
                        case "secure-print-header-image":
                            {
                                Presentation = PresentationType.SECURE_PRINT_HEADER_IMAGE;
                                break;
                            }
                        case "one-touch-header-image":
                            {
                                Presentation = PresentationType.ONE_TOUCH_HEADER_IMAGE;
                                break;
                            }
                        case "booklet-creation-panel-header-image":
                            {
                                Presentation = PresentationType.BOOKLET_CREATION_HEADER_IMAGE;
                                break;
                            }
                        case "covers-header-image":
                            {
                                Presentation = PresentationType.COVERS_HEADER_IMAGE;
                                break;
                            }
                        case "auto-adjustments-header-image":
                            {
                                Presentation = PresentationType.AUTO_ADJUSTMENTS_HEADER_IMAGE;
                                break;
                            }
                        case "remove-blank-pages-header-image":
                            {
                                Presentation = PresentationType.REMOVE_BLANK_PAGES_HEADER_IMAGE;
                                break;
                            }
                        case "lightness-contrast-header-image":
                            {
                                Presentation = PresentationType.LIGHTNESS_CONSTRAST_HEADER_IMAGE;
                                break;
                            }
                        case "pages-per-sheet-panel-header-image":
                            {
                                Presentation = PresentationType.PAGES_PER_SHEET_HEADER_IMAGE;
                                break;
                            }
                        case "pb-panel-header-image":
                            {
                                Presentation = PresentationType.PERFECT_BINDER_HEADER_IMAGE;
                                break;
                            }
                        case "job-id-panel-header-image":
                            {
                                Presentation = PresentationType.JOB_ID_HEADER_IMAGE;
                                break;
                            }
                        case "draft-mode-panel-header-image":
                            {
                                Presentation = PresentationType.DRAFT_MODE_HEADER_IMAGE;
                                break;
                            }
                        case "earth-smart-panel-header-image":
                            {
                                Presentation = PresentationType.EARTH_SMART_HEADER_IMAGE;
                                break;
                            }
                        case "loaded-stocks":
                            {
                                Presentation = PresentationType.LOADED_STOCKS;
                                break;
                            }
                        case "image-shift-panel-header-image":
                            {
                                Presentation = PresentationType.IMAGE_SHIFT_HEADER_IMAGE;
                                break;
                            }
                        case "custom-summary-header-image":
                            {
                                Presentation = PresentationType.CUSTOM_SUMMARY_HEADER_IMAGE;
                                break;
                            }
                        case "trapping-panel-header-image":
                            {
                                Presentation = PresentationType.TRAPPING_PANNEL_HEADER_IMAGE;
                                break;
                            }
                        case "collation-page-header-image":
                            {
                                Presentation = PresentationType.COLLATION_HEADER_IMAGE;
                                break;
                            }
                        case "paper-header-image":
                            {
                                Presentation = PresentationType.PAPER_HEADER_IMAGE;
                                break;
                            }
                        case "scan-preview-destination-header-image":
                            {
                                Presentation = PresentationType.SCAN_PREVIEW_DESTINATION_HEADER_IMAGE;
                                break;
                            }
                        // The token ends in list-summary, while the member ends in SUMMARY_LIST.
                        case "device-configuration-list-summary":
                            {
                                Presentation = PresentationType.DEVICE_CONFIGURATION_SUMMARY_LIST;
                                break;
                            }
                        case "feature-based-separator":
                            {
                                Presentation = PresentationType.FEATURE_BASED_SEPARATOR;
                                break;
                            }
                        // An unknown token leaves Presentation unassigned, which on a new instance
                        // is PAGE_LAYOUT_IMAGE, the enum's first member. So "Color-Image" gives
                        // the same value as a missing presentation element, but no exception is
                        // raised.
                        default:
                            break;
                    }
                }
                catch
                {
                    //Use the default introductory image
                    Presentation = PresentationType.PAGE_LAYOUT_IMAGE;
                }

                // Features are gathered in a local list and assigned only after the loop. A
                // failure on any element therefore leaves Features null instead of holding a
                // partial list.
                List<ObservedFeatureData> features = new List<ObservedFeatureData>();
                // Descendants finds observed-feature elements at any depth under the child, in
                // document order; no matches gives an empty Features list.
                var featureElements = xObserverDataElement.Descendants("observed-feature");
                foreach (var featureElement in featureElements)
                {
                    ObservedFeatureData oFeatureData = new ObservedFeatureData();
                    // The element's text, not an attribute, is handed to
                    // FeatureIdentifierClr.ConstructFromXmlFeatureElement; an exception from it
                    // ends parsing in the outer catch.
                    oFeatureData.Feature = FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureElement.Value);
                    // The id attribute is mandatory. When it is absent, Attribute returns null and
                    // reading Value throws, abandoning this and every later read.
                    oFeatureData.Id = featureElement.Attribute("id").Value;
                    // The required attribute is mandatory too, and only the exact text "true"
                    // gives true; "True" or "1" gives false.
                    oFeatureData.IsRequired = (featureElement.Attribute("required").Value == "true");
                    features.Add(oFeatureData);
                }
                this.Features = features;

                //Read state-id
                XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                // Optional; StateId stays null when the attribute is absent.
                if (stateIdAttribute != null)
                    this.StateId = stateIdAttribute.Value;

                //Read job-context-only
                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                // An absent attribute and any text other than exactly "true" both give false.
                if (jobContextOnlyAttribute != null)
                    this.IsJobContextOnly = (jobContextOnlyAttribute.Value == "true");
                else
                    this.IsJobContextOnly = false;

                //Set defaults
                HideBranding = false;
                // These defaults are assigned before params is read, so an absent attribute keeps
                // them; moving them after the params block would overwrite every parsed value. The
                // add-recipient, save-as-group, save, edit and delete fax flags start true, and
                // the rest start false.
                ShowFaxAddRecipientButtons = true;
                ShowFaxAddRecipientFromPhonebookButton = false;
                ShowFaxRecipientSearchField = false;
                ShowFaxSaveAsGroupButton = true;
                ShowFaxRecipientSaveButton = true;
                ShowFaxRecipientEditButton = true;
                ShowFaxRecipientDeleteButton = true;
                MultiSelectionListBox = false;
                RequireRecipients = false;
                ShowPreviousNextButton = false;
                ShowPreviewButton = false;
                ShowWhiteBackgroundImage = false;
                ShowQueueNameInsteadOfCustomName = false;

                //Read params
                XElement xParamElement = xObserverDataElement.Element("params");
                // params is optional. Without it every flag keeps the defaults above, and
                // AdjustForDarkMode keeps the bool default false, since its true default is set
                // only inside this block.
                if (xParamElement != null)
                {
                    XAttribute hideBrandingAttribute = xParamElement.Attribute("hide-branding");
                    // A present attribute always replaces the default: exact "true" gives true,
                    // and any other text, including "True" or "", gives false.
                    if (hideBrandingAttribute != null)
                        HideBranding = (hideBrandingAttribute.Value == "true");

                    // Attribute names are matched case-sensitively and mix styles: hyphenated
                    // here, camelCase for the fax flags, and a leading capital from
                    // ShowPreviousNextButton on. An attribute written "showPreviousNextButton"
                    // would not match.
                    XAttribute showQueueNameInsteadOfCustomNameAttribute = xParamElement.Attribute("show-queue-name-instead-of-custom-name");
                    if (showQueueNameInsteadOfCustomNameAttribute != null)
                        ShowQueueNameInsteadOfCustomName = (showQueueNameInsteadOfCustomNameAttribute.Value == "true");

                    //Fax phonebook parameters
                    XAttribute showFaxAddRecipientButtons = xParamElement.Attribute("showFaxAddRecipientButtons");
                    // This flag defaults to true, so only a present attribute with text other than
                    // "true" can turn it off; for example, showFaxAddRecipientButtons="no" gives
                    // false.
                    if (showFaxAddRecipientButtons != null)
                        ShowFaxAddRecipientButtons = (showFaxAddRecipientButtons.Value == "true");

                    XAttribute showFaxAddRecipientFromPhonebookButton = xParamElement.Attribute("showFaxAddRecipientFromPhonebookButton");
                    if (showFaxAddRecipientFromPhonebookButton != null)
                        ShowFaxAddRecipientFromPhonebookButton = (showFaxAddRecipientFromPhonebookButton.Value == "true");

                    // Search functionality for FAX phonebook
                    XAttribute showFaxRecipientSearchField = xParamElement.Attribute("showFaxRecipientSearchField");
                    if (showFaxRecipientSearchField != null)
                        ShowFaxRecipientSearchField = (showFaxRecipientSearchField.Value == "true");

                    XAttribute showFaxSaveAsGroupButton = xParamElement.Attribute("showFaxSaveAsGroupButton");
                    if (showFaxSaveAsGroupButton != null)
                        ShowFaxSaveAsGroupButton = (showFaxSaveAsGroupButton.Value == "true");

                    XAttribute showFaxRecipientSaveButton = xParamElement.Attribute("showFaxRecipientSaveButton");
                    if (showFaxRecipientSaveButton != null)
                        ShowFaxRecipientSaveButton = (showFaxRecipientSaveButton.Value == "true");

                    XAttribute showFaxRecipientEditButton = xParamElement.Attribute("showFaxRecipientEditButton");
                    if (showFaxRecipientEditButton != null)
                        ShowFaxRecipientEditButton = (showFaxRecipientEditButton.Value == "true");

                    XAttribute showFaxRecipientDeleteButton = xParamElement.Attribute("showFaxRecipientDeleteButton");
                    if (showFaxRecipientDeleteButton != null)
                        ShowFaxRecipientDeleteButton = (showFaxRecipientDeleteButton.Value == "true");

                    XAttribute multiSelectionListBox = xParamElement.Attribute("multiSelectionListBox");
                    if (multiSelectionListBox != null)
                        MultiSelectionListBox = (multiSelectionListBox.Value == "true");

                    XAttribute requireRecipients = xParamElement.Attribute("requireRecipients");
                    if (requireRecipients != null)
                        RequireRecipients = (requireRecipients.Value == "true");

                    // From here the attribute names start with a capital letter and match the
                    // property names exactly.
                    XAttribute showPreviousNextButton = xParamElement.Attribute("ShowPreviousNextButton");
                    if (showPreviousNextButton != null)
                        ShowPreviousNextButton = (showPreviousNextButton.Value == "true");

                    XAttribute showPreviewButton = xParamElement.Attribute("ShowPreviewButton");
                    if (showPreviewButton != null)
                        ShowPreviewButton = (showPreviewButton.Value == "true");

                    XAttribute showWhiteBackgroundImage = xParamElement.Attribute("ShowWhiteBackgroundImage");
                    if (showWhiteBackgroundImage != null)
                        ShowWhiteBackgroundImage = (showWhiteBackgroundImage.Value == "true");

                    // Defaults to true only when params exists. This assignment must stay before
                    // the attribute read so that a present attribute can override it.
                    AdjustForDarkMode = true;
                    XAttribute attrAdjustForDarkMode = xParamElement.Attribute("adjust-for-dark-mode");
                    if (attrAdjustForDarkMode != null)
                        AdjustForDarkMode = bool.Parse(attrAdjustForDarkMode.Value);
                }
            }
            catch
            {
                // Reached for any failure after the presentation step; the object stays usable,
                // but properties not yet assigned keep their type defaults. For example, a failure
                // inside the feature loop leaves Features null and every flag false, including
                // those whose default would be true.
                ObrefenDebug.Assert(false, "Error initializing ObserverMoleculeData");
            }
        }

        /// <summary>
        /// Null if parsing failed before or during the feature loop; otherwise one entry per
        /// observed-feature element.
        /// </summary>
        public List<ObservedFeatureData> Features { get; set; }
        public ObserverMoleculeData.PresentationType Presentation { get; set; }
        public string VerticalSpacing { get; set; }
        public string StateId { get; set; }
        /// <summary>
        /// False unless the molecule element carries job-context-only="true"; it is also false if
        /// parsing failed before that read.
        /// </summary>
        public bool IsJobContextOnly { get; set; }

        //Params
        public bool HideBranding { get; set; }
        public bool ShowQueueNameInsteadOfCustomName { get; set; }
        public bool ShowFaxAddRecipientButtons { get; set; }
        public bool ShowFaxAddRecipientFromPhonebookButton { get; set; }
        public bool ShowFaxRecipientSearchField { get; set; }
        public bool ShowFaxSaveAsGroupButton { get; set; }
        public bool ShowFaxRecipientSaveButton { get; set; }
        public bool ShowFaxRecipientEditButton { get; set; }
        public bool ShowFaxRecipientDeleteButton { get; set; }
        public bool MultiSelectionListBox { get; set; }
        public bool RequireRecipients { get; set; }
        public bool ShowPreviousNextButton { get; set; }
        public bool ShowPreviewButton { get; set; }
        public bool ShowWhiteBackgroundImage { get; set; }
        /// <summary>
        /// True by default only when a params element exists.
        /// </summary>
        public bool AdjustForDarkMode { get; set; }

        /// <summary>
        /// Implicit values follow declaration order, not switch order. PAGE_LAYOUT_IMAGE being
        /// first makes it the value of an unassigned Presentation, so inserting a member before it
        /// changes the unknown-token fallback. LOADED_STOCKS here belongs to a separate type from
        /// the featureless molecule's member of the same name.
        /// </summary>
        public enum PresentationType
        {
            PAGE_LAYOUT_IMAGE,
            COLOR_IMAGE,
            COLOR_MONO_IMAGE_PREVIEW,
            PRODUCT_MIMIC_IMAGE,
            COLOR_BY_WORDS,
            EARTH_SMART,
            ANNOTATION_SUMMERY,
            ANNOTATION_STORE_SUMMERY,
            ANNOTATION_STORE_SUMMERY_FOR_SAVE,
            ANNOTATION_DRAWING,
            ANNOTATION_CONTROL_BUTTONS,
            MULTI_FINISHING_IMAGE,
            Z_FOLD_HALFSHEET_FINISHING_IMAGE,
            COVERS_IMAGE,
            SPECIAL_PAGES_IMAGE,
            COLOR_PICKER_BUTTONS,
            FAX_RECIPIENTS_SUMMARY,
            SAVED_SETTINGS_IMAGE_SELECTION,
            LDAP_PHONEBOOK_CONTAINER,
            DUPLEX_HEADER_IMAGE,
            BI_FOLD_HEADER_IMAGE,
            ADVANCED_Z_FOLD_HALF_SHEET_HEADER_IMAGE,
            ADVANCED_MULTI_FINISHING_IMAGE,
            BOOKLET_CREATION_HEADER_IMAGE,
            COVERS_HEADER_IMAGE,
            AUTO_ADJUSTMENTS_HEADER_IMAGE,
            REMOVE_BLANK_PAGES_HEADER_IMAGE,
            LIGHTNESS_CONSTRAST_HEADER_IMAGE,
            PAGES_PER_SHEET_HEADER_IMAGE,
            PERFECT_BINDER_HEADER_IMAGE,
            JOB_ID_HEADER_IMAGE,
            DRAFT_MODE_HEADER_IMAGE,
            EARTH_SMART_HEADER_IMAGE,
            LOADED_STOCKS,
            IMAGE_SHIFT_HEADER_IMAGE,
            CUSTOM_SUMMARY_HEADER_IMAGE,
            TRAPPING_PANNEL_HEADER_IMAGE,
            COLLATION_HEADER_IMAGE,
            PAPER_HEADER_IMAGE,
            SCAN_PREVIEW_DESTINATION_HEADER_IMAGE,
            PAD_HEADER_IMAGE,
            SECURE_PRINT_HEADER_IMAGE,
            ONE_TOUCH_HEADER_IMAGE,
            DEVICE_CONFIGURATION_SUMMARY_LIST,
            FEATURE_BASED_SEPARATOR,
        }
    }
}
