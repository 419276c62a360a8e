/*
 * Parses an XML molecule description into a view-model tree: a summary-with-menu molecule holding
 * a menu, a summary and a flat list of options. The molecule constructor reads its own child
 * element and builds MenuData through ReadMenuItemsFromMenuElement, which sends each menu-item to
 * CreateMenuItem; CreateMenuItem picks a subclass factory by the item's type attribute, and
 * sub-menus recurse back into ReadMenuItemsFromMenuElement. The option definitions element is
 * passed down every level so that option ids on menu items can be resolved against it. Each
 * parsing stage catches its own exceptions and reports them through a debug assertion, then
 * returns a partly filled object instead of throwing. TabData is a plain holder that none of this
 * parsing fills.
 */
using CoreInterop;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    /// <summary>
    /// Built once from XML in the constructor; Options is filled from either the menu or the
    /// summary, depending on the summary's presentation type.
    /// </summary>
    public class SummaryWithMenuMoleculeData
    {
        public enum ValidationType
        {
            NONE,
            MUST_BE_SPECIFIED
        }

        /// <summary>
        /// VerticalSpacing and ValidationRule are set before parsing, so they keep these values if
        /// InitializeFromXml fails early; ValidationRule changes only when a validation element
        /// reads "specified".
        /// </summary>
        public SummaryWithMenuMoleculeData(XElement xMoleculeElement, XElement xOptionDefinitionsElement, 
                                           XElement xSummaryDefinitionsElement, string verticalSpacing)
        {
            VerticalSpacing = verticalSpacing;
            ValidationRule = ValidationType.NONE;

            InitializeFromXml(xMoleculeElement, xOptionDefinitionsElement, xSummaryDefinitionsElement);
        }

        public string VerticalSpacing { get; set; }

        public MenuData MenuData { get; set; }

        /// <summary>
        /// Read-only reference with no setter: only InitializeFromXml appends to it, but callers
        /// receive the live list and can change its contents.
        /// </summary>
        private List<OptionData> _options = new List<OptionData>();
        public List<OptionData> Options
        {
            get
            {
                return _options;
            }
        }

        public SummaryData SummaryData { get; set; }

        public string StateId { get; set; }

        public string ActionContext { get; set; }

        public bool IsJobContextOnly { get; set; }

        /// <summary>
        /// Stays 0 when there is no params element or no fixedWidth attribute.
        /// </summary>
        public int FixedWidth { get; set; }

	    public Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum? NeedsToExistFlag { get; set; }

        public ValidationType ValidationRule { get; set; }

        public FeatureIdentifierClr ConfigFeature { get; set; }

        /// <summary>
        /// Requires a summary-with-menu-molecule-data child, and within it a menu element with a
        /// presentation child; if any is missing, the NullReferenceException falls to the catch
        /// below and every later property keeps its default (null, false or 0). MenuData and
        /// SummaryData must both be built before the options step, because that step reads one of
        /// them.
        /// </summary>
        private void InitializeFromXml(XElement xMoleculeElement, XElement xOptionDefinitionsElement, XElement xSummaryDefinitionsElement)
        {
            try
            {
                XElement xSummaryWithMenuElement = xMoleculeElement.Element("summary-with-menu-molecule-data");

                XElement xParams = xSummaryWithMenuElement.Element("params");

                // Default value
                NeedsToExistFlag = Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum.NO;

                XAttribute xNeedsToExistFlag = null;
                if (xParams != null)
                {
                    xNeedsToExistFlag = xParams.Attribute("needs-to-exist");

                    if (xNeedsToExistFlag != null)
                    {
                        // Matching is exact and case-sensitive: "yes" gives YES and
                        // "not-if-restricted" gives NOT_IF_RESTRICTED; any other text, or no
                        // attribute, leaves the NO default.
                        switch (xNeedsToExistFlag.Value)
                        {
                            case "yes":
                                NeedsToExistFlag = Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum.YES;
                                break;
                            case "not-if-restricted":
                                NeedsToExistFlag = Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum.NOT_IF_RESTRICTED;
                                break;
                        }
                    }
                }

                this.MenuData = new MenuData();
                XElement xMenu = xSummaryWithMenuElement.Element("menu");

                // Comparison is exact, so only "single-feature" gives SINGLE_FEATURE; for example
                // "Single-Feature" or an empty element gives MULTI_FEATURE.
                string presentation = xMenu.Element("presentation").Value;
                if (presentation == "single-feature")
                {
                    this.MenuData.PresentationType = MenuData.MenuPresentationType.SINGLE_FEATURE;
                }
                else
                {
                    this.MenuData.PresentationType = MenuData.MenuPresentationType.MULTI_FEATURE;
                }

                // Each item comes from CreateMenuItem; EXPANDED_OPTIONS and OPTIONS_SUB_MENU
                // entries become OptionsMenuItemData, which the finishing-summary branch below
                // gathers options from.
                this.MenuData.MenuItems = MenuData.ReadMenuItemsFromMenuElement(xMenu, xOptionDefinitionsElement);
                
                // The summary is parsed after the menu and from the same parent element, with the
                // same option definitions for resolving option ids.
                SummaryData = SummaryData.InitializeFromParentElement(xSummaryWithMenuElement, xOptionDefinitionsElement, xSummaryDefinitionsElement);
                // Picks where Options come from. For a finishing summary, options are appended
                // from the top-level OptionsMenuItemData entries only, and items inside sub-menus
                // are not visited. Otherwise they come from summary items that carry options.
                // Items of any other type, and null entries, fail the is test and are skipped.
                if (SummaryData.PresentationType == SummaryData.SummaryPresentationType.FINISHING_SUMMARY)
                {
                    foreach (MenuItemData menuItemData in this.MenuData.MenuItems)
                    {
                        OptionsMenuItemData optionsMenuItemData = null;
                        if (menuItemData is OptionsMenuItemData)
                        {
                            optionsMenuItemData = menuItemData as OptionsMenuItemData;

                            // the Options from the Menu...
                            _options.AddRange(optionsMenuItemData.Options);
                        }
                    }
                }
                else
                {
                    foreach (SummaryItemData summaryItemData in SummaryData.SummaryItems)
                    {
                        SummaryItemWithOptionsData summaryItemWithOptionsData = null;
                        if (summaryItemData is SummaryItemWithOptionsData)
                        {
                            summaryItemWithOptionsData = summaryItemData as SummaryItemWithOptionsData;

                            // the Options from the Summary...
                            _options.AddRange(summaryItemWithOptionsData.Options);
                        }
                    }
                }

                // optional attribute
                XAttribute stateIdAttribute = xMoleculeElement.Attribute("state-id");
                // StateId stays null when the attribute is absent.
                if (stateIdAttribute != null)
                {
                    StateId = stateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = xMoleculeElement.Attribute("job-context-only");
                if (jobContextOnlyAttribute != null)
                {
                    // Only the exact text "true" sets the flag; "True" or "1" give false.
                    IsJobContextOnly = jobContextOnlyAttribute.Value == "true";
                }
                else
                {
                    IsJobContextOnly = false;
                }

                // ActionContext takes the element's text content; null when there is no
                // action-context element.
                XElement xActionContext = xSummaryWithMenuElement.Element("action-context");
                if (xActionContext != null)
                {
                    ActionContext = xActionContext.Value;
                }
                else
                {
                    ActionContext = null;
                }

                XElement xValidation = xSummaryWithMenuElement.Element("validation");
                // Only the exact text "specified" turns validation on; any other value leaves the
                // NONE set by the constructor.
                if ((xValidation != null) && (xValidation.Value == "specified"))
                {
                    ValidationRule = ValidationType.MUST_BE_SPECIFIED;
                }

                if (xParams != null)
                {
                    XAttribute fixedWidthAttribute = xParams.Attribute("fixedWidth");
                    // Int32.Parse throws on text such as "auto" or "" and goes to the catch, which
                    // leaves ConfigFeature unread.
                    FixedWidth = fixedWidthAttribute == null ? 0 : Int32.Parse(fixedWidthAttribute.Value);
                }
                else
                {
                    FixedWidth = 0;
                }

                // Read last, so any earlier failure in this method leaves it null.
                ConfigFeature = DataUtility.ReadOptionalFeatureFromParentElement("config-feature", xSummaryWithMenuElement);
            }
            catch
            {
                // Catches everything; properties assigned before the failure keep their values,
                // and the object is still returned to the caller of the constructor.
                ObrefenDebug.Assert(false, "Error initializing SummaryWithMenuMoleculeData");
            }
        }
    }

    /// <summary>
    /// Holds a menu's presentation style and its ordered items; the static readers here are shared
    /// by the molecule and by nested sub-menus.
    /// </summary>
    public class MenuData
    {
        public enum MenuPresentationType
        {
            SINGLE_FEATURE,
            MULTI_FEATURE
        }

        public MenuData()
        {

        }

        public MenuPresentationType PresentationType { get; set; }

        /// <summary>
        /// The setter replaces the whole list, and InitializeFromXml assigns the reader's result
        /// through it.
        /// </summary>
        private List<MenuItemData> _menuItems = new List<MenuItemData>();
        public List<MenuItemData> MenuItems
        {
            get
            {
                return _menuItems;
            }
            set
            {
                _menuItems = value;
            }
        }

        /// <summary>
        /// Reads only direct menu-item children, in document order. If an exception escapes, the
        /// items read so far are returned, never null. With a null xMenuElement, the first call
        /// throws inside the try, so the result is an empty list after the assertion.
        /// </summary>
        public static List<MenuItemData> ReadMenuItemsFromMenuElement(XElement xMenuElement, XElement xOptionDefinitionsElement)
        {
            List<MenuItemData> menuItems = new List<MenuItemData>();
            try
            {
                // Read all the Menu elements...
                IEnumerable<XElement> xMenuItems = xMenuElement.Elements("menu-item");

                foreach (XElement xMenuItem in xMenuItems)
                {
#pragma warning disable 168
                    MenuItemData menuItemData = CreateMenuItem(xMenuItem, xOptionDefinitionsElement);
#pragma warning restore 168
                    menuItems.Add(menuItemData);
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in ReadMenuItemsFromMenuElement: " + e.Message);
            }
            return menuItems;
        }

        /// <summary>
        /// A missing type attribute is asserted and then treated as SEPARATOR, and so is an unknown
        /// type string through ConvertTypeStringToMenuItemType; either way the result is a bare
        /// MenuItemData with no feature or label. state-id and job-context-only are applied
        /// afterwards, whatever the subclass.
        /// </summary>
        public static MenuItemData CreateMenuItem(XElement menuItemElement, XElement xOptionDefinitionsElement)
        {
            MenuItemData menuItemData = null;

            try
            {
                MenuItemData.MenuItemType menuItemType = MenuItemData.MenuItemType.SEPARATOR;
                XAttribute typeAttribute = menuItemElement.Attribute("type");

                ObrefenDebug.Assert(typeAttribute != null, "Missing type attribute in UIData, element: " + menuItemElement.ToString());
                if (typeAttribute != null)
                {
                    menuItemType = MenuItemData.ConvertTypeStringToMenuItemType(typeAttribute.Value);
                }

                // Every MenuItemType value has a case, and each factory returns a new object even
                // when its own parsing fails, so menuItemData is not null after this switch.
                // EXPANDED_OPTIONS and OPTIONS_SUB_MENU share a factory that keeps the type passed
                // in.
                switch (menuItemType)
                {
                    case MenuItemData.MenuItemType.ACTION:
                        {
                            menuItemData = ActionMenuItemData.CreateFromMenuItemElement(menuItemElement);
                            break;
                        }
                    case MenuItemData.MenuItemType.EXPANDED_OPTIONS:
                    case MenuItemData.MenuItemType.OPTIONS_SUB_MENU:
                        {
                            menuItemData = OptionsMenuItemData.CreateFromMenuItemElement(menuItemElement, menuItemType, xOptionDefinitionsElement);
                            break;
                        }
                    case MenuItemData.MenuItemType.SUB_MENU:
                        {
                            menuItemData = SubMenuItemData.CreateFromMenuItemElement(menuItemElement, xOptionDefinitionsElement);
                            break;
                        }
                    case MenuItemData.MenuItemType.LOADED_STOCK:
                    case MenuItemData.MenuItemType.SEPARATOR:
                        {
                            menuItemData = new MenuItemData(menuItemType);
                            break;
                        }
                    case MenuItemData.MenuItemType.TOGGLE:
                        {
                            menuItemData = ToggleMenuItemData.CreateFromMenuItemElement(menuItemElement);
                            break;
                        }
                }

                // Set on top of what the subclass factory filled in; StateId stays null when the
                // attribute is absent.
                XAttribute stateIdAttribute = menuItemElement.Attribute("state-id");
                if (stateIdAttribute != null)
                {
                    menuItemData.StateId = stateIdAttribute.Value;
                }

                XAttribute jobContextOnlyAttribute = menuItemElement.Attribute("job-context-only");
                if (jobContextOnlyAttribute != null)
                {
                    // Same rule as for the molecule: only the exact text "true" gives true.
                    menuItemData.IsJobContextOnly = jobContextOnlyAttribute.Value == "true";
                }
                else
                {
                    menuItemData.IsJobContextOnly = false;
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateMenuItem: " + e.Message);
            }

            return menuItemData;
        }

        /// <summary>
        /// Linear scan of the top-level items only; SubMenuItems are not searched. Null entries and
        /// items without a Feature (separators, loaded stock) are skipped, and the first item whose
        /// leaf feature enum matches is returned, or null if none matches.
        /// </summary>
        public MenuItemData GetMenuItemDataForFeature(FeatureEnum feature)
        {
            foreach (MenuItemData menuItemData in MenuItems)
            {
                if (menuItemData != null)
                {
                    if (menuItemData.Feature != null && menuItemData.Feature.GetLeafFeatureEnumClr() == feature)
                    {
                        return menuItemData;
                    }
                }
            }

            return null;
        }
    }
    
    /// <summary>
    /// Base for all menu items; LOADED_STOCK and SEPARATOR items are created as this class
    /// directly, with only Type, StateId and IsJobContextOnly filled.
    /// </summary>
    public class MenuItemData
    {
        public enum MenuItemType
        {
            SUB_MENU,
            EXPANDED_OPTIONS,
            OPTIONS_SUB_MENU,
            TOGGLE,
            ACTION,
            LOADED_STOCK,
            SEPARATOR
        }

        /// <summary>
        /// Nothing in this parsing sets IsAlwaysDisabled to true.
        /// </summary>
        public MenuItemData(MenuItemType type)
        {
            Type = type;
            IsAlwaysDisabled = false;
        }

        /// <summary>
        /// Exact, case-sensitive mapping from UIData type strings. Anything unmatched, such as
        /// "Toggle", raises the assertion and then falls back to SEPARATOR.
        /// </summary>
        public static MenuItemType ConvertTypeStringToMenuItemType(string sType)
        {
            switch (sType)
            {
                case "sub-menu":
                    return MenuItemType.SUB_MENU;
                case "expanded-options":
                    return MenuItemType.EXPANDED_OPTIONS;
                case "options-sub-menu":
                    return MenuItemType.OPTIONS_SUB_MENU;
                case "toggle":
                    return MenuItemType.TOGGLE;
                case "action":
                    return MenuItemType.ACTION;
                case "loaded-stock":
                    return MenuItemType.LOADED_STOCK;
                case "separator":
                    return MenuItemType.SEPARATOR;
                default:
                    ObrefenDebug.Assert(false, "Unknown value in UIData.xml for MenuItemType: " + sType);
                    return MenuItemType.SEPARATOR;
            }
        }

        public MenuItemType Type { get; set; }
        public FeatureIdentifierClr Feature { get; set; }
        public StringData Label { get; set; }
        public string StateId { get; set; }

        public bool IsAlwaysDisabled { get; set; }
        public bool IsJobContextOnly { get; set; }
    }

    /// <summary>
    /// A nested menu; its items are parsed by the same reader as the top-level menu, so sub-menus
    /// can nest to any depth.
    /// </summary>
    public class SubMenuItemData : MenuItemData
    {
        public SubMenuItemData() : base(MenuItemType.SUB_MENU)
        {
        }

        public List<MenuItemData> SubMenuItems { get; set; }

        public ImageData Image { get; set; }

        /// <summary>
        /// Expects a sub-menu child element. If it is missing, the assertion fires and the reader,
        /// given null, catches its own exception and returns an empty list, so SubMenuItems is
        /// empty rather than null.
        /// </summary>
        internal static MenuItemData CreateFromMenuItemElement(XElement menuItemElement, XElement xOptionDefinitionsElement)
        {
            SubMenuItemData menuItemData = new SubMenuItemData();

            try
            {
                menuItemData.Feature = DataUtility.ReadFeatureFromParentElement(menuItemElement);
                menuItemData.Label = DataUtility.ReadLabelFromParentElement(menuItemElement);
                menuItemData.Image = DataUtility.ReadImageFromParent(menuItemElement);

                XElement subMenuElement = menuItemElement.Element("sub-menu");

                ObrefenDebug.Assert(subMenuElement != null);
                menuItemData.SubMenuItems = MenuData.ReadMenuItemsFromMenuElement(subMenuElement, xOptionDefinitionsElement);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateMenuItem: " + e.Message);
            }

            return menuItemData;
        }
    }

    /// <summary>
    /// An item whose choices are options resolved by id from the option definitions; used for both
    /// the EXPANDED_OPTIONS and the OPTIONS_SUB_MENU types.
    /// </summary>
    public class OptionsMenuItemData : MenuItemData
    {
        public OptionsMenuItemData(MenuItemType type) : base(type)
        {
        }

        public List<OptionData> Options { get; set; }
        public ImageData Image { get; set; }

        public bool AllowDynamicValues { get; set; }
        public ImageData DynamicValueImage { get; set; }

        public bool AddCustomValueItem { get; set; }
        public ImageData CustomValueImage { get; set; }

        public ValueEnum? ValueToCheckSelectionAgainst { get; set; }
        public ActionData Action { get; set; }

	    public bool CustomValueRequired { get; set; }

        /// <summary>
        /// Fills feature, label, image and action first, then merges the options of every listed
        /// option id; a failure partway keeps whatever was already assigned.
        /// </summary>
        internal static MenuItemData CreateFromMenuItemElement(XElement menuItemElement, MenuItemType type, XElement xOptionDefinitionsElement)
        {           
            OptionsMenuItemData menuItemData = new OptionsMenuItemData(type);

            try
            {
                menuItemData.Feature = DataUtility.ReadFeatureFromParentElement(menuItemElement);
                menuItemData.Label = DataUtility.ReadLabelFromParentElement(menuItemElement);
                menuItemData.Image = DataUtility.ReadImageFromParent(menuItemElement);
                // The action is read with the "options" name from the item's grandparent, not from
                // the item itself.
                menuItemData.Action = DataUtility.ReadActionDataFromGrandparentElement(menuItemElement, "options");

                menuItemData.ValueToCheckSelectionAgainst = DataUtility.ReadOptionalValueEnumFromParent(menuItemElement, "unselected-value");
                // CustomValueRequired defaults to false when the custom-required value is absent.
                menuItemData.CustomValueRequired = DataUtility.ReadBooleanFromParentElement(menuItemElement, "custom-required", false);
               
                // The two flags are reset before the loop so that each option id can only turn
                // them on through the OR steps below.
                menuItemData.AllowDynamicValues = false;
                menuItemData.AddCustomValueItem = false;
                menuItemData.Options = new List<OptionData>();

                // Options from each id are appended in id order, so the combined list follows the
                // order of ids under the item.
                List<string> optionIds = DataUtility.ReadOptionIdsFromParentElement(menuItemElement);

                foreach (string optionId in optionIds)
                {
#pragma warning disable 168   // variable declared but not used
                    bool allowDynamicValues;
                    ImageData dynamicValueImage = null;
                    bool addCustomValueItem;
                    ImageData customValueImage = null;
                    ActionData action = null;

                    menuItemData.Options.AddRange(DataUtility.ReadOptionsFromParentElement(optionId, xOptionDefinitionsElement, 
                                                              out allowDynamicValues, out dynamicValueImage,
                                                              out addCustomValueItem, out customValueImage, out action));
#pragma warning restore 168

                    // OR across ids, with the first non-null image kept. Example: id A reports no
                    // dynamic values and no image, and id B reports dynamic values with image X;
                    // the result is AllowDynamicValues true and DynamicValueImage X.
                    menuItemData.AllowDynamicValues = menuItemData.AllowDynamicValues || allowDynamicValues;
                    if (menuItemData.DynamicValueImage == null)
                    {
                        menuItemData.DynamicValueImage = dynamicValueImage;
                    }

                    // CustomValueRequired forces the custom item on. Because this runs inside the
                    // loop, an item with no option ids keeps AddCustomValueItem false; as with the
                    // dynamic image, the first non-null custom image is kept.
                    menuItemData.AddCustomValueItem = menuItemData.AddCustomValueItem || addCustomValueItem || menuItemData.CustomValueRequired;
                    if (menuItemData.CustomValueImage == null)
                    {
                        menuItemData.CustomValueImage = customValueImage;
                    }
                }
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromMenuItemElement: " + e.Message);
            }
            return menuItemData;
        }
    }

    /// <summary>
    /// An on/off item holding the option used for each of the two states.
    /// </summary>
    public class ToggleMenuItemData : MenuItemData
    {
        public ToggleMenuItemData() : base(MenuItemType.TOGGLE)
        {
        }

        public OptionData TrueOptionData { get; set; }
        public OptionData FalseOptionData { get; set; }

        internal static MenuItemData CreateFromMenuItemElement(XElement menuItemElement)
        {
            ToggleMenuItemData menuItemData = new ToggleMenuItemData();
            try
            {
                menuItemData.Feature = DataUtility.ReadFeatureFromParentElement(menuItemElement);
                menuItemData.Label = DataUtility.ReadLabelFromParentElement(menuItemElement);

                // Follows true-false-options, then true-option, then option; a missing link throws
                // NullReferenceException, which is caught, and in that case FalseOptionData is
                // never read and stays null.
                menuItemData.TrueOptionData = DataUtility.ReadOptionFromParentElement(menuItemElement.Element("true-false-options").Element("true-option").Element("option"), null);

                menuItemData.FalseOptionData = DataUtility.ReadOptionFromParentElement(menuItemElement.Element("true-false-options").Element("false-option").Element("option"), null);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromMenuItemElement: " + e.Message);
            }
            return menuItemData;
        }
    }

    public class ActionMenuItemData : MenuItemData
    {
        public ActionMenuItemData() : base(MenuItemType.ACTION)
        {
        }

        public ActionData Action { get; set; }
        public ImageData Image { get; set; }

        public ValueEnum? SelectedValue { get; set; }

        /// <summary>
        /// The action is required, which the assertion checks after reading; a missing
        /// selected-value gives a null SelectedValue.
        /// </summary>
        internal static MenuItemData CreateFromMenuItemElement(XElement menuItemElement)
        {
            ActionMenuItemData menuItemData = new ActionMenuItemData();
            try
            {
                menuItemData.Feature = DataUtility.ReadFeatureFromParentElement(menuItemElement);
                menuItemData.Label = DataUtility.ReadLabelFromParentElement(menuItemElement);
                menuItemData.Action = DataUtility.ReadActionFromParent(menuItemElement);
                menuItemData.Image = DataUtility.ReadImageFromParent(menuItemElement);
                menuItemData.SelectedValue = DataUtility.ReadOptionalValueEnumFromParent(menuItemElement, "selected-value");

                ObrefenDebug.Assert(menuItemData.Action != null);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateFromMenuItemElement: " + e.Message);
            }
            return menuItemData;
        }
    }

    /// <summary>
    /// Plain data holder for a tab; nothing in the parsing here creates or fills it.
    /// </summary>
    public class TabData
    {
        public StringData Label {get; set;}
        public string ContainerId { get; set; }
        public SpecialPageContext Context { get; set; }
        public ImageData Image { get; set; }

        /// <summary>
        /// Style type for tab. 
        /// </summary>
        public TabStyleType StyleType { get; set; }

        public ActionData Action { get; set; }
    }
}
