/*
 * Presents a tile whose button shows a summary of feature values and opens a context menu for
 * changing them. BuildPresentation stores the panel and calls BuildUI. BuildUI loads the template
 * and builds the menu from the molecule data. It then either returns early, when one expanded
 * option list leaves nothing to choose, or initializes the summary and adds the control to the
 * panel. BuildMenu walks the menu item data recursively and stores one OptionSubMenuHelper per
 * option feature in _optionSubMenuHelpers, which clicks, property-change callbacks and summary
 * lookups all read. Clicks, feature property changes, state changes and UpdateDisplay mostly end
 * in RebuildMenu, which clears the items and helpers and builds again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Acts as the tile, as the summary data source for its SummaryHelper and as a state listener.
    /// The constructor passes the tile itself to SummaryHelper.ConstructSummaryHelper, so the
    /// helper is built with this object as its source. The feature value accessors near the end
    /// look up a binding by leaf feature enum and cast it to the binding type they expect.
    /// </summary>
    internal class SummaryWithMenuTile : TileBase, ISummaryWithMenuTile, ISummaryDataSource, IStateChangeListener
    {
        /// <summary>
        /// Molecule description that drives the tile: menu items, summary data, options, fixed
        /// width, vertical spacing and the action context set on each action this tile sends.
        /// </summary>
        protected SummaryWithMenuMoleculeData _data;
        /// <summary>
        /// Bindings keyed by leaf feature enum. A feature missing here is treated as unsupported:
        /// its sub menu, option and toggle entries are skipped and the value accessors assert.
        /// </summary>
        protected Dictionary<ObbeNo.DataModelIdsClr.FeatureEnum, DataBindingBase> _dataBindings;
        /// <summary>
        /// Optional. When it is set and has a non-empty config restriction message, that message
        /// alone becomes the info button text and the per-feature bindings are not consulted.
        /// </summary>
        protected DataBindingBase _configBinding;

        /// <summary>
        /// Assigned from the template's named parts in BuildUI and null until then, so
        /// UpdateDisplay, RebuildMenu and the visibility handlers need BuildPresentation to have
        /// run first.
        /// </summary>
        protected Button _button;
        protected ContextMenu _contextMenu;
        protected UserControl _control;

        /// <summary>
        /// True after the summary button opened the menu, so the next button click closes it
        /// instead. The closed handler clears it when the pointer is away from the button, and a
        /// current-value change clears it as well.
        /// </summary>
        protected bool _bMenuOpen;
        /// <summary>
        /// Maintained by the MouseEnter and MouseLeave handlers and read only by
        /// ContextMenu_Closed.
        /// </summary>
        protected bool _bMouseOverButton;

        /// <summary>
        /// True while menuItem_Click runs. Feature_PropertyChanged reads it to skip its own
        /// rebuild, because the click handler rebuilds once when it finishes.
        /// </summary>
        protected bool _isProcessingMenuItemClick;

        /// <summary>
        /// Holds the helpers created during the latest menu build. RebuildMenu unregisters and
        /// clears them before each new build, so the map only ever describes the menu currently
        /// shown.
        /// </summary>
        protected Dictionary<ObbeNo.DataModelIdsClr.FeatureEnum, OptionSubMenuHelper> _optionSubMenuHelpers = new Dictionary<ObbeNo.DataModelIdsClr.FeatureEnum, OptionSubMenuHelper>();
        /// <summary>
        /// Consumed by BuildUI, not the constructor. Both exits of BuildUI set it to false after
        /// the first BuildMenu pass.
        /// </summary>
        protected bool _isFirstInitialization = true;

        /// <summary>
        /// Only stores the arguments and creates the summary helper; no WPF objects exist until
        /// BuildPresentation. When configBinding is left null, InitializeInfoButton falls back to
        /// the per-feature bindings.
        /// </summary>
        public SummaryWithMenuTile(SummaryWithMenuMoleculeData data, Dictionary<ObbeNo.DataModelIdsClr.FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices, DataBindingBase configBinding = null)
            : base(viewModelServices)
        {
            _data = data;
            _dataBindings = dataBindings;
            _configBinding = configBinding;
            // CreateSummaryHelper is virtual and is called from this constructor, so an override
            // runs before the derived class's constructor body and can only rely on state set up
            // to this point.
            CreateSummaryHelper();
        }

        #region ISummaryWithMenuTile and ISummaryDataSource Implementation

        /// <summary>
        /// Set by CreateSummaryHelper during construction, so it is non-null for the rest of the
        /// tile's life unless a derived class replaces it through the protected setter.
        /// </summary>
        public SummaryHelper TheSummaryHelper
        {
            get;
            protected set;
        }

        #endregion

        #region UI Creation and Presentation

        /// <summary>
        /// The order of steps matters. The menu is built and CompleteMenuInitialization runs before
        /// IsMenuNotNeeded, because that check counts items already in the context menu. On the
        /// early return the control is never added to the panel, the summary is not initialized and
        /// the hover and closed handlers are not attached.
        /// </summary>
        public virtual void BuildUI()
        {
            VDSummaryWithMenuTemplate template = new VDSummaryWithMenuTemplate();
            _control = template;

            // Every later handler works through these two references, so a template without these
            // named parts would leave the tile unusable.
            _button = template.SummaryButton;
            _contextMenu = template.SummaryContextMenu;

            // Let the UserControl know about this tile so that it can get what it needs for
            // data-binding.
            _control.DataContext = this;

            // Click toggles the menu. The right-button handlers below are attached to the preview
            // events so that they run before the button's own handling.
            _button.Click += new RoutedEventHandler(SummaryButton_Click);
            _button.PreviewMouseRightButtonDown += new MouseButtonEventHandler(SummaryButton_RightClick);
            _button.PreviewMouseRightButtonUp += new MouseButtonEventHandler(SummaryButton_RightClick);

            // The first build refreshes display strings. _isFirstInitialization is still true at
            // this point, so action and helper state ids get their listeners registered here.
            BuildMenu(_data.MenuData.MenuItems, _contextMenu.Items, /* updateDisplayStrings */ true);
            CompleteMenuInitialization();

            // Example: a single EXPANDED_OPTIONS entry whose helper supplies one option adds one
            // MenuItem, and separators do not count. The count is then 1, so the menu is judged
            // unneeded and the tile shows nothing unless NeedsToExistFlag is YES.
            if (IsMenuNotNeeded())
            {
                // Keep menu button if the application has requested that it be present.
                if ((_data.NeedsToExistFlag == null) ||
                    (_data.NeedsToExistFlag != MoleculeBase.NeedsToExistEnum.YES))
                {
                    _isFirstInitialization = false;
                    return;
                }
            }

            // From here on the tile is visible: the summary helper is initialized and chooses the
            // button template, and the info button and automation values are set.
            InitializeSummary();

            // Only a non-null spacing from the data overrides the value the tile already has.
            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }
            // From this point on, BuildMenu treats each build as a rebuild and stops registering
            // state listeners. The early return above clears this flag as well.
            _isFirstInitialization = false;

            // Set automation info here now.
            // First, set the ContextMenu's name property.
            if (TheSummaryHelper.SummaryHeaderLabel != null)
            {
                // Gives the context menu the same automation name as the button, when the helper
                // has a header label.
                _contextMenu.SetValue(AutomationProperties.NameProperty, TheSummaryHelper.SummaryHeaderLabel);
            }

            // Add button to presentation panel
            _panel.Children.Add(_control);

            // Hover tracking and the closed handler are attached only on this visible path,
            // because the early return never shows the button.
            _button.MouseEnter += new MouseEventHandler(Button_MouseEnter);
            _button.MouseLeave += new MouseEventHandler(Button_MouseLeave);
            // Without this handler, dismissing the menu by clicking elsewhere would leave
            // _bMenuOpen true, and the next button click would try to close a menu that is already
            // closed.
            _button.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);

            // If the summary is not to be presented, hide it and use the
            // menu column width for a tile without a summary
            if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.NO_SUMMARY)
            {
                TheSummaryHelper.SummaryVisibility = Visibility.Collapsed;
                _contextMenu.Width = VDConstants.NO_SUMMERY_MENU_COLUMN_WIDTH;
            }
        }

        /// <summary>
        /// Refreshes the menu text by rebuilding with display string updates. The summary lines are
        /// not recomputed here. BuildUI must have run, since RebuildMenu clears _contextMenu.
        /// </summary>
        public void UpdateDisplay()
        {
            // Refresh the children's monikers
            RebuildMenu(true);
        }

        /// <summary>
        /// Runs from the constructor, so an override sees only the fields assigned before this
        /// call: _data, _dataBindings and _configBinding.
        /// </summary>
        protected virtual void CreateSummaryHelper()
        {
            TheSummaryHelper = SummaryHelper.ConstructSummaryHelper(
                _data.SummaryData, _viewModelServices, this, _data.Options);
        }

        /// <summary>
        /// Virtual so derived tiles can keep or drop the menu on other grounds. BuildUI calls it
        /// only after the first build has filled _contextMenu, which the count below depends on.
        /// </summary>
        protected virtual bool IsMenuNotNeeded()
        {
            // The menu will not be needed if the menu consists of one EXPANDED_OPTIONS menu item
            // that has only one option in it.
            return ((_data.MenuData.MenuItems.Count == 1) &&
                    (_data.MenuData.MenuItems[0].Type == MenuItemData.MenuItemType.EXPANDED_OPTIONS) &&
                    (GetMenuItemCount(_contextMenu.Items) < 2));
        }

        /// <summary>
        /// Counts direct children only and skips separators; items nested inside sub menus are not
        /// counted. Example: option, separator, custom item gives 2.
        /// </summary>
        private int GetMenuItemCount(ItemCollection items)
        {
            int count = 0;
            foreach (var item in items)
            {
                if (item.GetType() != typeof(Separator))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The first flag is true only for SINGLE_FEATURE menus. Initialize must run before
        /// SummaryTemplateIndex is read, because the index is taken from the helper afterwards.
        /// </summary>
        private void InitializeSummary()
        {
            TheSummaryHelper.Initialize(
                _data.MenuData.PresentationType == MenuData.MenuPresentationType.SINGLE_FEATURE,
                /* bReverseValueHighlighting */ false);

            DataTemplate dataTemplate = GetDataTemplate(TheSummaryHelper.SummaryTemplateIndex);
            if (dataTemplate != null)
            {
                // A null template, from an unsupported index, leaves whatever ContentTemplate the
                // button already had.
                _button.ContentTemplate = dataTemplate;
            }

            // The info button is computed only here, and nothing later in this class recomputes
            // it. The automation value is refreshed again after each current-value change.
            InitializeInfoButton();

            SetAutomationNameProperty();
            UpdateAutomationValueProperty();
        }

        /// <summary>
        /// Builds one newline-joined message. If the config binding has a restriction message, that
        /// message is used alone. Otherwise each participating binding adds its CBR message and
        /// then its config message, in the dictionary's enumeration order. Example: a first binding
        /// with CBR message A and a second with config message B give "A\nB" with both flags true.
        /// If no message is found, the helper is not called and the info button keeps its current
        /// state.
        /// </summary>
        protected virtual void InitializeInfoButton()
        {
            bool bCBR = false;
            bool bConfig = false;
            string infoButtonMessage = "";

            // If have config binding, just check that.
            if ((_configBinding != null) && (_configBinding.GetConfigRestrictionMessage().Length > 0))
            {
                infoButtonMessage = _configBinding.GetConfigRestrictionMessage();
                bConfig = true;
            }
            else
            {
                foreach (KeyValuePair<ObbeNo.DataModelIdsClr.FeatureEnum, DataBindingBase> binding in _dataBindings)
                {
                    if (DoesFeatureParticipateInInfoButtonMessage(binding))
                    {
                        if (binding.Value.GetCbrMessage().Length > 0)
                        {
                            bCBR = true;
                            // A newline goes only between messages, so the result never starts
                            // with a separator.
                            if (infoButtonMessage.Length > 0)
                            {
                                infoButtonMessage += "\n";
                            }
                            infoButtonMessage += binding.Value.GetCbrMessage();
                        }
                        if (binding.Value.GetConfigRestrictionMessage().Length > 0)
                        {
                            bConfig = true;
                            if (infoButtonMessage.Length > 0)
                            {
                                infoButtonMessage += "\n";
                            }
                            infoButtonMessage += binding.Value.GetConfigRestrictionMessage();
                        }
                    }
                }
            }

            if (bCBR || bConfig)
            {
                TheSummaryHelper.UpdateInfoButton(bCBR, bConfig, infoButtonMessage);
            }
        }

        /// <summary>
        /// Hook for derived tiles to leave features out of the info message; the base includes
        /// every binding.
        /// </summary>
        protected virtual bool DoesFeatureParticipateInInfoButtonMessage(KeyValuePair<ObbeNo.DataModelIdsClr.FeatureEnum, DataBindingBase> binding)
        {
            return true;
        }

        /// <summary>
        /// Maps the summary helper's template index to a resource looked up in the control's
        /// resource scope, so _control must exist before this runs.
        /// </summary>
        protected virtual DataTemplate GetDataTemplate(int index)
        {
            DataTemplate dataTemplate = null;
            switch (index)
            {
                // Index 1 picks the header or no-header variant according to the summary
                // presentation type.
                case 1:
                    if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.NO_HEADER_SUMMARY)
                    {
                        dataTemplate = _control.FindResource("ButtonTemplate1FeatureNoHeaderSummary") as DataTemplate;
                    }
                    else
                    {
                        dataTemplate = _control.FindResource("ButtonTemplate1FeatureSummary") as DataTemplate;
                    }
                    break;

                case 2:
                    dataTemplate = _control.FindResource("ButtonTemplate2FeatureSummary") as DataTemplate;
                    break;

                case 3:
                    dataTemplate = _control.FindResource("ButtonTemplate3FeatureSummary") as DataTemplate;
                    break;

                // Indexes 4 through 15 all share the many-feature template.
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    dataTemplate = _control.FindResource("ButtonTemplateManyFeatureSummary") as DataTemplate;
                    break;

                // Any other index, including 0 and negative values, asserts and returns null, and
                // InitializeSummary then keeps the current template.
                default:
                    {
                        string strAssertMsg = "The number of lines in the summary is not supported. The Tile and Template will need to be expanded to support " + index.ToString() + " lines.";
                        ObrefenDebug.Assert(false, strAssertMsg);
                    }
                    break;
            }

            return dataTemplate;
        }

        /// <summary>
        /// Wraps the option's display data in a new StringData and resolves it with the SUMMARY
        /// context, so summary text is produced separately from the menu text, which uses
        /// UNSPECIFIED. GetDisplayStringFromDataSource uses it when a helper has a selected option.
        /// </summary>
        protected virtual string GetDisplayStringForSummary(OptionItem selectedOptionItem, CoreInterop.FeatureIdentifierClr feature)
        {
            // Since option strings might not be absolute paths - we need to update the string just in case.
            StringData option_string = new StringData(selectedOptionItem.Data.DisplayData);
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(
                option_string, feature, selectedOptionItem.Data.ValueEnum, DisplayContext.SUMMARY);

            return option_string.DisplayString;
        }

        /// <summary>
        /// Virtual so derived tiles can resolve helpers another way. It reads the map filled during
        /// the latest build, so the result can change after each RebuildMenu.
        /// </summary>
        protected virtual bool GetOptionSubMenuHelperForFeature(ObbeNo.DataModelIdsClr.FeatureEnum eFeature, out OptionSubMenuHelper helper)
        {
            return _optionSubMenuHelpers.TryGetValue(eFeature, out helper);
        }

        /// <summary>
        /// Returns null for a feature without a binding, because TryGetValue leaves the out value
        /// null when the key is absent.
        /// </summary>
        protected virtual DataBindingBase GetBindingForFeature(ObbeNo.DataModelIdsClr.FeatureEnum featureEnum)
        {
            DataBindingBase binding = null;
            _dataBindings.TryGetValue(featureEnum, out binding);
            return binding;
        }

        /// <summary>
        /// Returns PvStringEmpty when the feature has no binding. Otherwise the binding is cast to
        /// an option binding and its current value is returned.
        /// </summary>
        protected ObbeNo.DataModelIdsClr.ValueEnum GetCurrentValueForFeature(ObbeNo.DataModelIdsClr.FeatureEnum featureEnum)
        {
            DataBindingBase binding = GetBindingForFeature(featureEnum);

            if (binding != null)
            {
                OptionFeatureDataBinding optionBinding = binding as OptionFeatureDataBinding;
                return optionBinding.CurrentValue;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.PvStringEmpty;
        }

        /// <summary>
        /// Sets the button's automation name only when the helper has a header label; otherwise the
        /// button keeps its previous name.
        /// </summary>
        protected void SetAutomationNameProperty()
        {
            if (TheSummaryHelper.SummaryHeaderLabel != null)
            {
                VDSummaryWithMenuTemplate template = _control as VDSummaryWithMenuTemplate;
                template.SummaryButton.SetValue(AutomationProperties.NameProperty, TheSummaryHelper.SummaryHeaderLabel);
            }
        }

        /// <summary>
        /// The summary text for automation goes into HelpText. Feature_PropertyChanged calls this
        /// again after each current-value change so the text follows the summary.
        /// </summary>
        protected virtual void UpdateAutomationValueProperty()
        {
            string automationValueString = TheSummaryHelper.GetAutomationValueString();
            VDSummaryWithMenuTemplate template = _control as VDSummaryWithMenuTemplate;
            template.SummaryButton.SetValue(AutomationProperties.HelpTextProperty, automationValueString);
        }

        /// <summary>
        /// The path comes from the option's image source unless the image request is something
        /// other than NONE or OPTION_BASED; in that case the image request manager resolves a file
        /// for the option's value. The Uri is built as relative, so an absolute path makes the Uri
        /// constructor throw.
        /// </summary>
        private void GetMenuItemImage(MenuItem menuItem, OptionData optionData)
        {
            String imagePath = ImageData.GetImagePath(optionData.Image.Source);

            if ((optionData.Image.Request != ImageRequest.NONE) &&
                    (optionData.Image.Request != ImageRequest.OPTION_BASED))
            {
                imagePath = ImageData.GetImagePath(_viewModelServices.GetImageRequestManager().GetImageFilename(optionData.Image, optionData.ValueEnum));
            }

            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            BitmapImage bitmapImage = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            image.Source = bitmapImage;

            menuItem.Icon = image;
        }

        /// <summary>
        /// Same as the option overload, but resolves the file without a value enum. It serves sub
        /// menu, options sub menu, action, toggle and custom item images.
        /// </summary>
        private void GetMenuItemImage(MenuItem menuItem, ImageData imageData)
        {
            String imagePath = ImageData.GetImagePath(imageData.Source);

            if ((imageData.Request != ImageRequest.NONE) &&
                    (imageData.Request != ImageRequest.OPTION_BASED))
            {
                imagePath = ImageData.GetImagePath(_viewModelServices.GetImageRequestManager().GetImageFilename(imageData));
            }

            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            BitmapImage bitmapImage = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            image.Source = bitmapImage;

            menuItem.Icon = image;
        }

        /// <summary>
        /// Appends one control per entry to children, recursing for SUB_MENU entries and for
        /// options that carry their own sub menu data. An entry is skipped when its feature has no
        /// binding, its helper cannot be initialized, its state is HIDDEN, or, for a toggle, no
        /// supported option matches the true value. Because the helper map rejects duplicate keys,
        /// a rebuild must clear children and the map first, as RebuildMenu does.
        /// </summary>
        private void BuildMenu(List<MenuItemData> menuItems, ItemCollection children, bool updateDisplayStrings)
        {
            foreach (MenuItemData menuItemData in menuItems)
            {
                switch (menuItemData.Type)
                {
                    case MenuItemData.MenuItemType.SUB_MENU:
                        // Get the feature's data binding if available otherwise null
                        DataBindingBase featureBinding = null;
                        // PvAncestorId marks a grouping sub menu without a feature of its own,
                        // which is built with a null binding. Any other feature without a binding
                        // drops the whole sub menu, children included.
                        if (menuItemData.Feature.GetLeafFeatureEnumClr() != ObbeNo.DataModelIdsClr.FeatureEnum.PvAncestorId)
                        {
                            if (!_dataBindings.ContainsKey(menuItemData.Feature.GetLeafFeatureEnumClr()))
                            {
                                break;
                            }
                            _dataBindings.TryGetValue(menuItemData.Feature.GetLeafFeatureEnumClr(), out featureBinding);
                        }

                        MenuItem menuItem = new MenuItem();
                        _viewModelServices.GetStringRequestManager().UpdateDisplayString(menuItemData.Label);
                        menuItem.Header = menuItemData.Label.DisplayString;
                        SubMenuItemData subMenuItemData = menuItemData as SubMenuItemData;
                        // SUB_MENU entries are expected to be SubMenuItemData, because the cast
                        // result is used directly.
                        if (subMenuItemData.Image != null)
                        {
                            GetMenuItemImage(menuItem, subMenuItemData.Image);
                        }
                        menuItem.DataContext = new SubmenuItem(menuItem, featureBinding);
                        menuItem.IsChecked = false;
                        children.Add(menuItem);

                        // Children go into this item's own Items collection, so the WPF menu nests
                        // the same way the data does.
                        BuildMenu(subMenuItemData.SubMenuItems, menuItem.Items, updateDisplayStrings);
                        break;

                    // Creates a parent item whose children are the feature's options. Its check
                    // mark comes from IsSelectedOptionsSubMenu, and its CBR and config messages
                    // are passed to the SubmenuItem context.
                    case MenuItemData.MenuItemType.OPTIONS_SUB_MENU:
                        OptionFeatureDataBinding optionBinding1;
                        OptionSubMenuHelper helper1;
                        OptionsMenuItemData optionsMenuItemData1;
                        if (InitializeOptionMenuHelper(menuItemData, out optionBinding1, out optionsMenuItemData1, out helper1, updateDisplayStrings))
                        {
                            MenuItem subOptionMenuItem = new MenuItem();
                            _viewModelServices.GetStringRequestManager().UpdateDisplayString(menuItemData.Label);
                            subOptionMenuItem.Header = menuItemData.Label.DisplayString;
                            subOptionMenuItem.DataContext = new SubmenuItem(subOptionMenuItem, optionBinding1.GetCbrMessage(), optionBinding1.GetConfigRestrictionMessage());
                            subOptionMenuItem.IsChecked = IsSelectedOptionsSubMenu(optionsMenuItemData1, helper1);

                            // IsAlwaysDisabled takes precedence. Otherwise the parent is disabled
                            // only when the helper's state is DISABLED and the current selection
                            // is not a custom value.
                            if (optionsMenuItemData1.IsAlwaysDisabled)
                            {
                                subOptionMenuItem.IsEnabled = false;
                            }
                            else
                            {
                                subOptionMenuItem.IsEnabled = !IsSubMenuItemDisabled(helper1);
                            }

                            if (optionsMenuItemData1.Image != null)
                            {
                                GetMenuItemImage(subOptionMenuItem, optionsMenuItemData1.Image);
                            }

                            children.Add(subOptionMenuItem);

                            // A disabled parent is added with no children, but its helper stays in
                            // the map and still receives property changes.
                            if (subOptionMenuItem.IsEnabled == true)
                            {
                                buildFinalMenuItemList(subOptionMenuItem.Items, helper1, optionBinding1.GetFeatureIdentifierClr(), optionsMenuItemData1, updateDisplayStrings);
                            }
                        }
                        break;

                    // EXPANDED_OPTIONS places the options directly into the current collection
                    // instead of under a parent item. This is the case IsMenuNotNeeded looks for.
                    case MenuItemData.MenuItemType.EXPANDED_OPTIONS:
                        OptionFeatureDataBinding optionBinding2;
                        OptionSubMenuHelper helper2;
                        OptionsMenuItemData optionsMenuItemData2;
                        if (InitializeOptionMenuHelper(menuItemData, out optionBinding2, out optionsMenuItemData2, out helper2, updateDisplayStrings))
                        {
                            buildFinalMenuItemList(children, helper2, optionBinding2.GetFeatureIdentifierClr(), optionsMenuItemData2, updateDisplayStrings);
                        }
                        break;

                    // LOADED_STOCK is handed to AddLoadedStocks, which throws in this class, so
                    // only derived tiles can build menus that contain it.
                    case MenuItemData.MenuItemType.LOADED_STOCK:
                        AddLoadedStocks();
                        break;

                    case MenuItemData.MenuItemType.ACTION:
                        DataBindingBase actionBinding = GetBindingForFeature(menuItemData.Feature.GetLeafFeatureEnumClr());
                        ActionMenuItemData actionMenuItemData = menuItemData as ActionMenuItemData;

                        // The action is shown if its feature has a binding, if it has no feature
                        // of its own (PvAncestorId), or if it opens the stock library dialog.
                        if ((actionBinding != null) || (
                            menuItemData.Feature.GetLeafFeatureEnumClr() == ObbeNo.DataModelIdsClr.FeatureEnum.PvAncestorId) || (
                            actionMenuItemData.Action.Dialog == "stock-library-dialog"))
                        {
                            // A HIDDEN state drops the item entirely, while DISABLED keeps it
                            // visible but not clickable, as set further down.
                            if ((actionMenuItemData.StateId == null) ||
                                (_viewModelServices.GetStateManager().GetStateForId(actionMenuItemData.StateId) != StateEnum.HIDDEN))
                            {
                                // The stock library dialog entry appears only where the stock
                                // library utility reports support.
                                if ((actionMenuItemData.Action.Dialog != "stock-library-dialog") ||
                                    (_viewModelServices.GetStockLibraryUtility().IsStockLibrarySupported()))
                                {
                                    MenuItem actionItem = new MenuItem();
                                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(actionMenuItemData.Label);
                                    actionItem.Header = actionMenuItemData.Label.DisplayString;
                                    actionItem.Click += new RoutedEventHandler(actionItem_Click);

                                    OptionFeatureDataBinding optionBinding = null;
                                    if (actionBinding != null)
                                    {
                                        optionBinding = actionBinding as OptionFeatureDataBinding;
                                    }

                                    // The check mark is shown only when SelectedValue is set and
                                    // the bound option's current value equals it. Example:
                                    // SelectedValue X shows a check while the feature is at X and
                                    // none otherwise. actionItem_Click rebuilds after such actions
                                    // to keep this current.
                                    if ((actionMenuItemData.SelectedValue != null) &&
                                        (optionBinding != null) &&
                                        (optionBinding.CurrentValue == actionMenuItemData.SelectedValue))
                                    {
                                        actionItem.IsCheckable = true;
                                        actionItem.IsChecked = true;
                                    }
                                    else
                                    {
                                        actionItem.IsCheckable = false;
                                        actionItem.IsChecked = false;
                                    }

                                    // The checked state computed above is passed into the
                                    // ActionMenuItem context. It changes only when the menu is
                                    // rebuilt.
                                    actionItem.DataContext = new ActionMenuItem(actionMenuItemData, actionItem.IsChecked);

                                    if (actionMenuItemData.StateId != null)
                                    {
                                        // OnStateChanged rebuilds the whole menu, so a later
                                        // change of this state re-evaluates both the HIDDEN check
                                        // and IsEnabled for this item.
                                        if (_isFirstInitialization)
                                        {
                                            _viewModelServices.GetStateManager().AddListener(actionMenuItemData.StateId, this);
                                        }
                                        actionItem.IsEnabled = !(_viewModelServices.GetStateManager().GetStateForId(actionMenuItemData.StateId) == StateEnum.DISABLED);
                                    }
                                    else
                                    {
                                        actionItem.IsEnabled = true;
                                    }

                                    if (actionMenuItemData.Image != null)
                                    {
                                        GetMenuItemImage(actionItem, actionMenuItemData.Image);
                                    }

                                    children.Add(actionItem);
                                }
                            }
                        }
                        break;

                    case MenuItemData.MenuItemType.SEPARATOR:
                        Separator separator = new Separator();
                        children.Add(separator);
                        break;

                    // Shows one checkable item for the toggle's true option. The helper created
                    // for TOGGLE data is a ToggleMenuHelper, which supplies the supported options
                    // and their selection.
                    case MenuItemData.MenuItemType.TOGGLE:
                        {
                            OptionFeatureDataBinding optionBinding;
                            OptionSubMenuHelper selectedOptionHelper;
                            OptionsMenuItemData optionsMenuItemData;
                            if (InitializeOptionMenuHelper(menuItemData, out optionBinding, out optionsMenuItemData, out selectedOptionHelper, updateDisplayStrings))
                            {
                                ToggleMenuItemData toggleMenuItemData = menuItemData as ToggleMenuItemData;

                                // The true option's display string is refreshed on every build,
                                // whatever updateDisplayStrings says.
                                _viewModelServices.GetStringRequestManager().UpdateDisplayString(
                                    toggleMenuItemData.TrueOptionData.DisplayData,
                                    menuItemData.Feature,
                                    toggleMenuItemData.TrueOptionData.ValueEnum,
                                    DisplayContext.UNSPECIFIED);

                                OptionItem toggleOption = null;
                                // Entries that are not OptionItem are skipped, and the first
                                // option whose value equals the true value is used.
                                foreach (object option in selectedOptionHelper.SupportedOptions)
                                {
                                    OptionItem item = option as OptionItem;
                                    if ((item != null) &&
                                        (item.Data.ValueEnum == toggleMenuItemData.TrueOptionData.ValueEnum))
                                    {
                                        toggleOption = item;
                                        break;
                                    }
                                }

                                if (toggleOption != null)
                                {
                                    MenuItem menuItem_toggle = new MenuItem();
                                    menuItem_toggle.Header = toggleOption.Data.DisplayData.DisplayString;
                                    menuItem_toggle.DataContext = new ToggleOptionItem(toggleOption);
                                    menuItem_toggle.Click += new RoutedEventHandler(menuItem_Click);
                                    menuItem_toggle.IsCheckable = true;
                                    menuItem_toggle.IsChecked = toggleOption.IsSelected;
                                    // Enabled only when the option is enabled and has no
                                    // info-button tooltip, so a restricted option stays visible
                                    // but cannot be clicked.
                                    menuItem_toggle.IsEnabled = (toggleOption.IsEnabled) &&
                                            ((toggleOption.InfoButtonTooltip == null) || (toggleOption.InfoButtonTooltip.Length == 0));

                                    if (toggleMenuItemData.TrueOptionData.Image != null)
                                    {
                                        GetMenuItemImage(menuItem_toggle, toggleMenuItemData.TrueOptionData.Image);
                                    }

                                    children.Add(menuItem_toggle);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Example: a helper state of DISABLED with a selected option that has an action gives
        /// false, so the parent stays enabled and the custom value can still be changed.
        /// </summary>
        protected virtual bool IsSubMenuItemDisabled(OptionSubMenuHelper helper)
        {
            // "Custom" selections are allowed to occur even when the menu item is disabled
            // and therefore we've got to account for that by returning false in these cases.
            bool isCustomValue = false;

            OptionItem currentlySelectedOption = helper.GetCurrentlySelectedOption();
            if (currentlySelectedOption != null)
            {
                isCustomValue = (currentlySelectedOption.Data.Action != null);
            }

            return ((helper.GetState() == StateEnum.DISABLED) && (isCustomValue == false));
        }

        /// <summary>
        /// Returns true only when a reference value is set, an option is selected and the selected
        /// value differs from the reference. Example: with reference X, selecting X gives false and
        /// selecting Y gives true.
        /// </summary>
        protected virtual bool IsSelectedOptionsSubMenu(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            // If the optionsMenuItemData does not have a value defined to check the selection against then
            // we will never check the selection - otherwise check the selection against the optionsMenuItemData value.
            if (optionsMenuItemData.ValueToCheckSelectionAgainst != null)
            {
                if (helper.GetCurrentlySelectedOption() != null)
                {
                    return (helper.GetCurrentlySelectedOption().Data.ValueEnum != optionsMenuItemData.ValueToCheckSelectionAgainst.Value);
                }
            }

            return false;
        }

        /// <summary>
        /// Defaults to not refreshing display strings; every caller in this class passes true. The
        /// summary lines and the info button are not rebuilt here, only the menu and its helpers.
        /// </summary>
        protected void RebuildMenu(bool updateDisplayStrings = false)
        {
            // Update the translated names for the children
            // Remove all the menu entries, then add them again
            _contextMenu.Items.Clear();
            // This must come before BuildMenu. InitializeOptionMenuHelper adds helpers with
            // Dictionary.Add, which throws on an existing key, and unregistering stops the
            // replaced helpers from calling Feature_PropertyChanged.
            RemoveAllOptionSubMenuHelpers();
            BuildMenu(_data.MenuData.MenuItems, _contextMenu.Items, updateDisplayStrings);
            CompleteMenuInitialization();
        }

        /// <summary>
        /// Turns the helper's SupportedOptions into menu items. OptionItem entries become checkable
        /// items, or a recursive build when they carry SubMenuData, and any other entry becomes a
        /// separator. Afterwards an optional Custom item is appended, and during the first build
        /// the helper's state id is registered for state changes.
        /// </summary>
        private void buildFinalMenuItemList(ItemCollection Items,
                                            OptionSubMenuHelper helper,
                                            CoreInterop.FeatureIdentifierClr feature,
                                            OptionsMenuItemData optionsMenuItemData,
                                            bool updateDisplayStrings)
        {
            ObservableCollection<object> options = helper.SupportedOptions;
            foreach (object item in options)
            {
                OptionItem option = item as OptionItem;
                if (option != null)
                {
                    if (option.Data.SubMenuData != null)
                    {
                        List<MenuItemData> menuItemData = new List<MenuItemData>();

                        // Sync IsEnabled
                        option.Data.SubMenuData.IsAlwaysDisabled = !option.IsEnabled;

                        // Wrapping the sub menu data in a one-item list lets BuildMenu treat it
                        // like any other menu entry, with the IsAlwaysDisabled value just set.
                        menuItemData.Add(option.Data.SubMenuData);
                        BuildMenu(menuItemData, Items, updateDisplayStrings);
                    }
                    else
                    {
                        // This is to prevent submenu items from showing up if they are for summary purposes only
                        if (option.Data.IsForSummaryPurposesOnly == false)
                        {
                            MenuItem menuItem = new MenuItem();

                            // Display strings are refreshed only on request; otherwise the
                            // option's existing display string is shown.
                            if (updateDisplayStrings)
                            {
                                UpdateDisplayStringForFinalMenuItemList(option, feature);
                            }

                            menuItem.Header = option.Data.DisplayData.DisplayString;
                            // The OptionItem itself becomes the DataContext, which is where
                            // menuItem_Click looks for the selection when the header is not an
                            // OptionItem.
                            menuItem.DataContext = item;
                            menuItem.Click += new RoutedEventHandler(menuItem_Click);
                            menuItem.IsCheckable = true;
                            menuItem.IsEnabled = option.IsEnabled;
                            menuItem.IsChecked = option.IsSelected;

                            // A positive FixedWidth forces the width of every option item; zero or
                            // less leaves WPF sizing alone.
                            if (_data.FixedWidth > 0)
                            {
                                menuItem.Width = _data.FixedWidth;
                            }

                            if (option.Data.Image != null)
                            {
                                GetMenuItemImage(menuItem, option.Data);
                            }

                            Items.Add(menuItem);
                        }
                    }
                }
                else
                {
                    // Non-OptionItem entries in SupportedOptions appear in the menu as separators.
                    Items.Add(new Separator());
                }
            }

            // Add separator only if we have an option to place under the custom menu item
            if (IsCustomMenuItemNecessary(optionsMenuItemData, helper))
            {
                Items.Add(new Separator());

                // The custom entry is built here rather than taken from the data. It has an empty
                // value, the IDS_CUSTOM label with no string request, and a GET_CUSTOM_VALUE
                // action carrying the feature. Clicking it therefore goes through
                // customMenuItem_Click and the action center instead of ProcessMenuItemSelection.
                OptionData customOptionData = new OptionData();
                customOptionData.FeatureName = helper.FeatureName;
                customOptionData.ValueEnum = ObbeNo.DataModelIdsClr.ValueEnum.PvStringEmpty;
                customOptionData.DisplayData = new StringData();
                customOptionData.DisplayData.BaseString = TextResources.TextResources.IDS_CUSTOM;
                customOptionData.DisplayData.Request = StringRequest.NONE;
                ActionData action = new ActionData();
                action.Request = ActionRequest.GET_CUSTOM_VALUE;
                action.Param = feature;
                customOptionData.Action = action;
                customOptionData.Image = optionsMenuItemData.CustomValueImage;

                OptionItem customOptionItem = new OptionItem(customOptionData, false, true, "", "");

                MenuItem menuItem = new MenuItem();
                menuItem.Header = TextResources.TextResources.IDS_CUSTOM;
                menuItem.DataContext = customOptionItem;
                menuItem.Click += new RoutedEventHandler(customMenuItem_Click);
                menuItem.IsCheckable = true;
                menuItem.IsEnabled = true;
                menuItem.IsChecked = false;

                if (optionsMenuItemData.CustomValueImage != null)
                {
                    GetMenuItemImage(menuItem, optionsMenuItemData.CustomValueImage);
                }

                Items.Add(menuItem);
            }

            // Registered only during the first build. The helper's state feeds
            // IsSubMenuItemDisabled, so a change of that state has to trigger OnStateChanged and a
            // rebuild.
            if ((helper.StateId != null) && _isFirstInitialization)
            {
                _viewModelServices.GetStateManager().AddListener(helper.StateId, this);
            }
        }

        /// <summary>
        /// Requires both the data's AddCustomValueItem flag and the helper reporting that the
        /// feature accepts user-definable values; if either is false, no separator or Custom item
        /// is added.
        /// </summary>
        protected virtual bool IsCustomMenuItemNecessary(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            return (optionsMenuItemData.AddCustomValueItem && helper.DoesFeatureSupportUserDefinableValues());
        }

        /// <summary>
        /// Uses the UNSPECIFIED context, while the summary path in GetDisplayStringForSummary uses
        /// SUMMARY.
        /// </summary>
        protected virtual void UpdateDisplayStringForFinalMenuItemList(OptionItem item, CoreInterop.FeatureIdentifierClr feature)
        {
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(
                item.Data.DisplayData,
                feature,
                item.Data.ValueEnum,
                DisplayContext.UNSPECIFIED);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Finds the helper whose FeatureName matches the custom option's feature. It runs that
        /// helper's group action first, if there is one, and then sends the custom GET_CUSTOM_VALUE
        /// action, all inside one open transaction. It neither sets _isProcessingMenuItemClick nor
        /// rebuilds, so a resulting current-value change rebuilds through Feature_PropertyChanged.
        /// </summary>
        protected void customMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string source = (sender as MenuItem).Header.ToString();
            // The clicked item comes from e.OriginalSource, and its header is checked before its
            // DataContext for the OptionItem.
            MenuItem menuItem = e.OriginalSource as MenuItem;
            OptionItem selection = menuItem.Header as OptionItem;
            if (selection == null)
            {
                selection = menuItem.DataContext as OptionItem;
            }
            ObrefenDebug.Assert(selection != null, "", "selection != null");

            using (CoreInterop.TransactionRefClr transaction_ref = _viewModelServices.GetOpenTransactionRefClr())
            {
                // Helpers are keyed by leaf feature enum but matched here by FeatureName, and only
                // the first match is used.
                foreach (KeyValuePair<ObbeNo.DataModelIdsClr.FeatureEnum, OptionSubMenuHelper> entry in _optionSubMenuHelpers)
                {
                    if (entry.Value.FeatureName == selection.Data.FeatureName)
                    {
                        if (entry.Value.OptionGroupAction != null)
                        {
                            entry.Value.OptionGroupAction.Context = _data.ActionContext;
                            HandleOptionAction(entry.Value.OptionGroupAction);
                        }

                        // The tile's action context is set just before TakeAction, so the action
                        // center sees which tile sent the action.
                        selection.Data.Action.Context = _data.ActionContext;
                        _viewModelServices.GetActionCenter().TakeAction(selection.Data.Action);

                        break;
                    }
                }

                // Close the TransactionRef we opened for this entire callback method early.
                // Not all action handlers open a transaction so not closing this one earlier
                // can result in a duplicate transaction response getting passed into the
                // TransactionClient and then subsequently a core dump by that client.
                transaction_ref.Close();
            }
        }

        /// <summary>
        /// Determines OptionFeatureDataBinding, OptionsMenuItemData and OptionSubMenuHelper to
        /// represent 'menuItemData'.
        /// </summary>
        /// <param name="menuItemData">Menu item to compute option menu helper for</param>
        /// <param name="optionBinding">OptionFeatureDataBinding for menuItemData, or null on failure</param>
        /// <param name="optionsMenuItemData">optionMenuItemData corresponding to 'menuItemData'</param>
        /// <param name="helper">A OptionMenuHelper or ToggleMenuHelper that was populated for 'menuItemData'</param>
        /// <param name="updateDisplayStrings">True to update display strings, false if the update
        /// should be skipped.  Note: menu item display string updates occur after this method returns</param>
        /// <returns>True to indicate success, false to indicate failure</returns>
        protected virtual bool InitializeOptionMenuHelper(MenuItemData menuItemData, out OptionFeatureDataBinding optionBinding, out OptionsMenuItemData optionsMenuItemData, out OptionSubMenuHelper helper, bool updateDisplayStrings)
        {
            DataBindingBase databinding;
            ObbeNo.DataModelIdsClr.FeatureEnum eFeature = menuItemData.Feature.GetLeafFeatureEnumClr();

            // A feature without a binding returns false, and BuildMenu then leaves the entry out
            // without any message.
            if (!_dataBindings.TryGetValue(eFeature, out databinding))
            {
                optionBinding = null;
                optionsMenuItemData = null;
                helper = null;
                return false;
            }
            helper = null;
            // This is an as-cast, so a binding of another type gives null here and is passed on to
            // the helper constructor unchanged.
            optionBinding = databinding as OptionFeatureDataBinding;

            optionsMenuItemData = menuItemData as OptionsMenuItemData;
            if (optionsMenuItemData != null)
            {
                helper = CreateSubMenuHelper(optionBinding, optionsMenuItemData);
            }
            else
            {
                // Toggle data gets a ToggleMenuHelper. A helper that is not valid is neither
                // stored nor registered.
                ToggleMenuItemData toggleMenuItemData = menuItemData as ToggleMenuItemData;
                if (toggleMenuItemData != null)
                {
                    ToggleMenuHelper tmpHelper = new ToggleMenuHelper(optionBinding, toggleMenuItemData, _viewModelServices);
                    if (tmpHelper.IsValid)
                    {
                        helper = tmpHelper;
                    }
                    else
                    {
                        // We don't have a capability matching our toggle values, so don't add it to the menu
                        return false;
                    }
                }
                else
                {
                    // Menu data of any other type asserts and is left out of the menu.
                    ObrefenDebug.Assert(false, "");
                    return false;
                }
            }

            // Keyed by leaf feature, so two menu entries for the same leaf feature in one build
            // make Add throw. Registering the handler afterwards routes the helper's property
            // changes to Feature_PropertyChanged.
            _optionSubMenuHelpers.Add(menuItemData.Feature.GetLeafFeatureEnumClr(), helper);
            helper.RegisterPropertyChangedEventHandler(Feature_PropertyChanged);

            return true;
        }

        /// <summary>
        /// Factory method to create an OptionSubMenuHelper.
        /// </summary>
        /// <param name="optionBinding">Option feature for which the menu helper is being created</param>
        /// <param name="optionsMenuItemData">Item data for option feature</param>
        protected virtual OptionSubMenuHelper CreateSubMenuHelper(OptionFeatureDataBinding optionBinding, OptionsMenuItemData optionsMenuItemData)
        {
            // Derived tiles override this to supply a specialized helper; the base version passes
            // along the tile's action context.
            return new OptionSubMenuHelper(optionBinding, optionsMenuItemData, _viewModelServices, _data.ActionContext);
        }

        /// <summary>
        /// Sends the clicked item's action with the tile's context. Items without an ActionMenuItem
        /// context or without an action do nothing.
        /// </summary>
        protected void actionItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.OriginalSource as MenuItem;
            ActionMenuItem action = menuItem.DataContext as ActionMenuItem;
            if ((action != null) && (action.Data.Action != null))
            {
                action.Data.Action.Context = _data.ActionContext;
                _viewModelServices.GetActionCenter().TakeAction(action.Data.Action);

                // If the action for this item results in changing a value associated with
                // a menu item, e.g. if one of the items was used to turn on/off a toggle
                // then the menu will need to be rebuilt to get the expected look for the tile.
                if (action.Data.SelectedValue != null)
                {
                    RebuildMenu(true);
                }
            }
        }

        /// <summary>
        /// Handles option and toggle clicks. It sets _isProcessingMenuItemClick so that property
        /// callbacks raised during the selection skip their own rebuilds. It then passes the
        /// selection to the helper with a matching FeatureName inside one transaction, rebuilds
        /// once and clears the flag. The execution context records the clicked header and the
        /// selected value's display string for the duration.
        /// </summary>
        protected virtual void menuItem_Click(object sender, RoutedEventArgs e)
        {
            _isProcessingMenuItemClick = true;
            string source = (sender as MenuItem).Header.ToString();
            MenuItem menuItem = e.OriginalSource as MenuItem;
            OptionItem selection = menuItem.Header as OptionItem;
            if (selection == null)
            {
                selection = menuItem.DataContext as OptionItem;
            }
            using (new ObrefenExecutionContext(
                ExecutionContextEnum.PresetSelectedInTile,
                 "{0} ({1})",
                 source ?? "",
                 CoreInterop.ValueIdClr.GetDisplayStringFromValueEnum(selection.Data.ValueEnum)))
            {
                bool isClickProcessed = false;
                if (selection != null)
                {
                    using (CoreInterop.TransactionRefClr transaction_ref = _viewModelServices.GetOpenTransactionRefClr())
                    {
                        foreach (KeyValuePair<ObbeNo.DataModelIdsClr.FeatureEnum, OptionSubMenuHelper> entry in _optionSubMenuHelpers)
                        {
                            if (entry.Value.FeatureName == selection.Data.FeatureName)
                            {
                                // The helper's group action, if there is one, is sent before the
                                // selection itself is processed.
                                if (entry.Value.OptionGroupAction != null)
                                {
                                    entry.Value.OptionGroupAction.Context = _data.ActionContext;
                                    HandleOptionAction(entry.Value.OptionGroupAction);
                                }

                                entry.Value.ProcessMenuItemSelection(selection);
                                isClickProcessed = true;
                                break;
                            }
                        }

                        // Closed explicitly before leaving the using block, just as
                        // customMenuItem_Click does.
                        transaction_ref.Close();
                    }

                    // We really need this Assert to 'fire' in the test fixture so that data binding
                    // issues can be tracked down.
                    ObrefenDebug.Assert(isClickProcessed, "Unhandled menu item with FeatureName " + selection.Data.FeatureName);
                }
                // A single rebuild for the whole click, with display strings refreshed. The flag
                // is cleared only after it.
                RebuildMenu(true);
                _isProcessingMenuItemClick = false;
            }
        }

        /// <summary>
        /// Dispatches on the sender's type and the property name. For option bindings that have a
        /// helper: CurrentValue updates the summary line, image and automation text and marks the
        /// menu closed; ValueStates rebuilds; Capabilities lets the helper reprocess and then
        /// rebuilds. Option bindings without a helper refresh their summary line on CurrentValue.
        /// Each option binding change is then passed to OnFeaturePropertyChanged, and integer
        /// bindings only refresh their summary line.
        /// </summary>
        protected virtual void Feature_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OptionFeatureDataBinding binding = sender as OptionFeatureDataBinding;
            if (binding != null)
            {
                ObbeNo.DataModelIdsClr.FeatureEnum featureEnum = binding.FeatureEnum;

                OptionSubMenuHelper helper;
                if (GetOptionSubMenuHelperForFeature(featureEnum, out helper))
                {
                    // The current value for this feature has changed so we need to update the
                    // summary display for the feature and close the menu
                    if (e.PropertyName == "CurrentValue")
                    {
                        SummaryLineItem summaryLine = TheSummaryHelper.GetSummaryLineByFeatureEnum(featureEnum);
                        if (summaryLine != null)
                        {
                            // DFA finishing lines show a fixed label chosen from the new value
                            // instead of the helper's string. The booklet maker value selects one
                            // resource, and any other value selects the finisher profile resource.
                            if (summaryLine.Data.Type == SummaryItemData.SummaryItemType.DFA_FINISHING)
                            {
                                // Handle change AND define the device model display string and tray overlays
                                helper.ProcessCurrentValueChange();

                                if (helper.GetCurrentlySelectedOption().Data.ValueEnum == ObbeNo.DataModelIdsClr.ValueEnum.PvEfBookletMaker)
                                {
                                    summaryLine.DisplayString = TextResources.TextResources.IDS_SIGNATURE_BOOKLET_MAKER;
                                }
                                else
                                {
                                    summaryLine.DisplayString = TextResources.TextResources.IDS_DFA_FINISHER_PROFILE;
                                }
                            }
                            else
                            {
                                summaryLine.DisplayString = helper.ProcessCurrentValueChange();
                                // A null string from the helper lets the summary helper compute
                                // the line itself.
                                if (summaryLine.DisplayString == null)
                                {
                                    TheSummaryHelper.UpdateSummaryLineForFeature(featureEnum);
                                }
                            }
                            TheSummaryHelper.LineItemDisplayStringChanged(summaryLine);
                        }
                        else
                        {
                            // Let the helper do the processing it needs to do anyway
                            helper.ProcessCurrentValueChange();
                        }

                        // An inactive binding forces a rebuild even in the middle of a menu click.
                        if (!binding.IsActive)
                        {
                            RebuildMenu(true);
                        }

                        // Outside a click the rebuild happens here. Inside one, menuItem_Click
                        // rebuilds when it finishes.
                        if (!_isProcessingMenuItemClick)
                        {
                            RebuildMenu(true);
                        }

                        TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();

                        // Update AutomationValue now.
                        UpdateAutomationValueProperty();

                        // Resets the toggle state so that the next click on the summary button
                        // opens the menu.
                        _bMenuOpen = false;
                    }
                    // A capabilities of a feature that we register for updates has changed so
                    // update the menu to reflect the new set of options.
                    else if (e.PropertyName == "ValueStates")
                    {
                        RebuildMenu(true);
                    }
                    else if (e.PropertyName == "Capabilities")
                    {
                        // The helper must take in the new capabilities before the rebuild reads
                        // its option list.
                        helper.ProcessCapabilitiesChange();
                        RebuildMenu(true);
                    }
                }
                // Sometimes there are monikers that are generated with information based on stuff
                // that may not be available at the time the moniker generator is called. In these
                // cases whenever the value for the feature has changed we need to update the summary.
                else if (e.PropertyName == "CurrentValue")
                {
                    TheSummaryHelper.UpdateSummaryLineForFeature(featureEnum);
                    if (!_isProcessingMenuItemClick)
                    {
                        RebuildMenu(true);
                    }
                }
                OnFeaturePropertyChanged(featureEnum, e.PropertyName);
            }
            else if (e.PropertyName == "CurrentValue")
            {
                // Integer bindings can reach this handler through
                // RegisterFeatureAsBeingSummarized. They have no helper, so only their summary
                // line is refreshed and the menu is not rebuilt.
                IntegerFeatureDataBinding intBinding = sender as IntegerFeatureDataBinding;
                if (intBinding != null)
                {
                    TheSummaryHelper.UpdateSummaryLineForFeature(intBinding.FeatureEnum);
                }
            }
        }

        /// <summary>
        /// Unregisters each helper first, so the replaced helpers stop calling
        /// Feature_PropertyChanged, then empties the map for the next build.
        /// </summary>
        private void RemoveAllOptionSubMenuHelpers()
        {
            foreach (var item in _optionSubMenuHelpers)
            {
                item.Value.UnregisterPropertyChangedEventHandler();
            }

            _optionSubMenuHelpers.Clear();
        }

        /// <summary>
        /// Opens and at once disposes an execution context that names the property and the feature.
        /// Derived tiles can override it for feature-specific handling after the base processing.
        /// </summary>
        protected virtual void OnFeaturePropertyChanged(ObbeNo.DataModelIdsClr.FeatureEnum eFeature, String property)
        {
            using (new ObrefenExecutionContext(
                ExecutionContextEnum.FeaturePropertyChangedInTile,
                 "{0} for {1}",
                 property ?? "",
                 CoreInterop.FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
            }
        }

        private void Button_MouseLeave(object sender, RoutedEventArgs e)
        {
            _bMouseOverButton = false;
        }

        private void Button_MouseEnter(object sender, RoutedEventArgs e)
        {
            _bMouseOverButton = true;
        }

        /// <summary>
        /// When the menu closes with the pointer over the button, the button's Click follows and
        /// still finds _bMenuOpen true, so it closes instead of reopening.
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (_bMouseOverButton == false)
            {
                _bMenuOpen = false;
            }
        }

        /// <summary>
        /// Toggles the context menu under the button. Before it opens, each checkable top-level
        /// item has its Template cleared and then restored, which makes WPF reapply the control
        /// template; items in sub menus are not touched.
        /// </summary>
        private void SummaryButton_Click(object sender, RoutedEventArgs e)
        {
            if (_bMenuOpen == false)
            {
                foreach (var menuitemo in (_button.ContextMenu.Items))
                {
                    MenuItem menuitem = menuitemo as MenuItem;
                    if ((menuitem != null) && (menuitem.IsCheckable == true))
                    {
                        ControlTemplate oldTemplate = menuitem.Template;
                        menuitem.Template = null;
                        menuitem.Template = oldTemplate;
                    }
                }
                // Placement is set on every open so that the menu drops below the button.
                _button.ContextMenu.PlacementTarget = _button;
                _button.ContextMenu.Placement = PlacementMode.Bottom;
                _button.ContextMenu.IsOpen = true;
                _bMenuOpen = true;
            }
            else
            {
                _button.ContextMenu.IsOpen = false;
                _bMenuOpen = false;
            }
        }

        /// <summary>
        /// Marking both preview right-button events handled stops a right click from clicking the
        /// button or opening its ContextMenu.
        /// </summary>
        private void SummaryButton_RightClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Sets the tile's action context on the action and sends it to the action center. The
        /// click handlers also set Context before calling this.
        /// </summary>
        protected void HandleOptionAction(ActionData action)
        {
            action.Context = _data.ActionContext;
            _viewModelServices.GetActionCenter().TakeAction(action);
        }

        #endregion

        #region Overridden Methods - Menu Build Methods

        /// <summary>
        /// Building a menu that contains LOADED_STOCK with a plain instance of this class throws,
        /// so derived tiles must override this.
        /// </summary>
        protected virtual void AddLoadedStocks()
        {
            throw new NotImplementedException("AddLoadedStocks() needs to be handled by a derived class!");
        }

        #endregion
        #region Overridden Methods - Menu Build Methods

        /// <summary>
        /// Runs after every build, including rebuilds and the first build, which happens before
        /// IsMenuNotNeeded is evaluated.
        /// </summary>
        protected virtual void CompleteMenuInitialization()
        {
            // Place holder for extra steps that occur after building menu items for a tile.
        }
        #endregion

        #region TileBase Implementation

        /// <summary>
        /// The panel must be stored before BuildUI, which adds the control to it.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;

            BuildUI();
        }

        /// <summary>
        /// Collapsing rather than hiding frees the control's layout space. It needs BuildUI to have
        /// created _control.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden == true)
            {
                _control.Visibility = Visibility.Collapsed;
            }
            else
            {
                _control.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            // No-op
        }

        #endregion

        #region IStateChangeListener Implementation

        /// <summary>
        /// Any registered state change rebuilds the whole menu, whatever the id or state, which
        /// re-evaluates HIDDEN actions, disabled items and helper states.
        /// </summary>
        public void OnStateChanged(String stateId, StateEnum eState)
        {
            RebuildMenu(true);
        }

        #endregion

        #region MoleculePresenter Implementation

        public bool IsFeatureSupported(CoreInterop.FeatureIdentifierClr feature)
        {
            return IsFeatureSupported(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// A feature counts as supported when any binding exists for it, whatever its type.
        /// </summary>
        public bool IsFeatureSupported(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return (GetBindingForFeature(eFeature) != null);
        }

        public bool IsFeatureSpecified(CoreInterop.FeatureIdentifierClr feature)
        {
            return IsFeatureSpecified(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// For option bindings, specified means the current value is not PvStringEmpty, and integer
        /// bindings answer for themselves. Other binding types assert and report true, and so does
        /// a missing binding once its assert has passed.
        /// </summary>
        public bool IsFeatureSpecified(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(eFeature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + eFeature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");

            if (dataBinding is OptionFeatureDataBinding)
            {
                return ((dataBinding as OptionFeatureDataBinding).CurrentValue != ObbeNo.DataModelIdsClr.ValueEnum.PvStringEmpty);
            }
            else if (dataBinding is IntegerFeatureDataBinding)
            {
                return (dataBinding as IntegerFeatureDataBinding).IsSpecified();
            }
            else
            {
                ObrefenDebug.Assert(false, "Unimplemented data type in SummaryWithMenuTile.IsFeatureSpecified()");
            }

            return true;
        }

        public bool DoesFeatureHaveDefaultValue(CoreInterop.FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetOptionValue(CoreInterop.FeatureIdentifierClr feature)
        {
            return GetOptionValue(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// Asserts when the binding is missing or is not an option binding. Callers are expected to
        /// check IsFeatureSupported first.
        /// </summary>
        public ObbeNo.DataModelIdsClr.ValueEnum GetOptionValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(eFeature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + eFeature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            OptionFeatureDataBinding optionBinding = dataBinding as OptionFeatureDataBinding;
            ObrefenDebug.Assert(optionBinding != null,
                              "Attempting to get an OptionFeatureDataBinding for non-option-based feature " + eFeature.ToString());

            return optionBinding.CurrentValue;
        }

        /// <summary>
        /// Same checks as GetOptionValue, but returns the binding's effective current value instead
        /// of CurrentValue.
        /// </summary>
        public ObbeNo.DataModelIdsClr.ValueEnum GetEffectiveOptionValue(ObbeNo.DataModelIdsClr.FeatureEnum feature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(feature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + feature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            OptionFeatureDataBinding optionBinding = dataBinding as OptionFeatureDataBinding;
            ObrefenDebug.Assert(optionBinding != null,
                              "Attempting to get an OptionFeatureDataBinding for non-option-based feature " + feature.ToString());

            return optionBinding.GetEffectiveCurrentValue();
        }

        public int GetIntegerValue(CoreInterop.FeatureIdentifierClr feature)
        {
            return GetIntegerValue(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// Integer counterpart of GetOptionValue: it asserts on a missing or non-integer binding
        /// and then reads CurrentValue.
        /// </summary>
        public int GetIntegerValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(eFeature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + eFeature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            IntegerFeatureDataBinding integerBinding = dataBinding as IntegerFeatureDataBinding;
            ObrefenDebug.Assert(integerBinding != null,
                              "Attempting to get an IntegerFeatureDataBinding for non-integer-based feature " + eFeature.ToString());

            return integerBinding.CurrentValue;
        }

        /// <summary>
        /// Boolean counterpart, with the same assert-then-read pattern against a
        /// BooleanFeatureDataBinding.
        /// </summary>
        public bool GetBooleanValue(ObbeNo.DataModelIdsClr.FeatureEnum feature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(feature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + feature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            BooleanFeatureDataBinding booleanBinding = dataBinding as BooleanFeatureDataBinding;
            ObrefenDebug.Assert(booleanBinding != null,
                              "Attempting to get an BooleanFeatureDataBinding for non-boolean-based feature " + feature.ToString());

            return booleanBinding.CurrentValue;
        }

        public string GetStringValue(CoreInterop.FeatureIdentifierClr feature)
        {
            return GetStringValue(feature.GetLeafFeatureEnumClr());
        }

        /// <summary>
        /// String counterpart, with the same assert-then-read pattern against a
        /// StringFeatureDataBinding.
        /// </summary>
        public string GetStringValue(ObbeNo.DataModelIdsClr.FeatureEnum feature)
        {
            DataBindingBase dataBinding = GetBindingForFeature(feature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + feature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            StringFeatureDataBinding stringBinding = dataBinding as StringFeatureDataBinding;
            ObrefenDebug.Assert(stringBinding != null,
                              "Attempting to get an StringFeatureDataBinding for non-string-based feature " + feature.ToString());

            return stringBinding.CurrentValue;
        }

        public CoreInterop.UtcTimeClr GetDateTimeValue(ObbeNo.DataModelIdsClr.FeatureEnum feature)
        {
            throw new NotImplementedException();
        }

        public CoreInterop.UtcTimeClr GetDateTimeValue(CoreInterop.FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }

        public double GetDimensionValue(ObbeNo.DataModelIdsClr.FeatureEnum feature, CoreInterop.DimensionClr.UnitsEnumClr units)
        {
            throw new NotImplementedException();
        }

        public IList<string> GetListOfStringsValue(CoreInterop.FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }

        public uint GetNumberOfListOfValuesItems(CoreInterop.FeatureIdentifierClr feature)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The dimension binding formats its current value in the requested units with the given
        /// number of decimal places.
        /// </summary>
        public string GetDimensionValueAsString(ObbeNo.DataModelIdsClr.FeatureEnum feature, CoreInterop.DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            DataBindingBase dataBinding = GetBindingForFeature(feature);

            ObrefenDebug.Assert(dataBinding != null,
                              "Attempting to get value from unsupported feature " + feature.ToString() +
                              ".\nProper usage is to check if the feature is supported before attempting to get its value.\nSee Dana if you have questions.");
            DimensionFeatureDataBinding dimensionBinding = dataBinding as DimensionFeatureDataBinding;
            ObrefenDebug.Assert(dimensionBinding != null,
                              "Attempting to get an DimensionFeatureDataBinding for non-dimension-based feature " + feature.ToString());

            return dimensionBinding.GetCurrentValueAsString(units, decimalPlaces);
        }

        #endregion

        #region ISummaryDataSource

        /// <summary>
        /// Subscribes directly only for features that have no helper from the menu build, so
        /// features that already have one do not get a second subscription. These direct
        /// subscriptions are not removed by RebuildMenu. The method returns true in every case.
        /// </summary>
        public virtual bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            // Only add it if we didn't already add it in the buildMenu
            if (!_optionSubMenuHelpers.ContainsKey(eFeature))
            {
                DataBindingBase dataBinding = GetBindingForFeature(eFeature);
                if (dataBinding != null)
                {
                    dataBinding.PropertyChanged += new PropertyChangedEventHandler(Feature_PropertyChanged);
                }
            }
            return true;
        }

        /// <summary>
        /// When a helper exists, a selected option gives its SUMMARY-context string. With no
        /// selection, DEVICE_MODEL lines and OVERLAY lines for PvDevType take the helper's
        /// current-value string, and any other type gets an empty string.
        /// </summary>
        public virtual string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, CoreInterop.FeatureIdentifierClr feature)
        {
            // Get the display string from OptionHelper
            OptionSubMenuHelper helper;

            if (GetOptionSubMenuHelperForFeature(feature.GetLeafFeatureEnumClr(), out helper))
            {
                OptionItem selectedOptionItem = helper.GetCurrentlySelectedOption();
                if (selectedOptionItem != null)
                {
                    return GetDisplayStringForSummary(selectedOptionItem, feature);
                }
                else if (type == SummaryItemData.SummaryItemType.DEVICE_MODEL)
                {
                    return helper.GetDisplayStringForCurrentValue();
                }
                else if ((type == SummaryItemData.SummaryItemType.OVERLAY) &&
                         (feature.GetLeafFeatureEnumClr() == ObbeNo.DataModelIdsClr.FeatureEnum.PvDevType))
                {
                    return helper.GetDisplayStringForCurrentValue();
                }
                return "";
            }
            else
            {
                // helper will be null if it is not found in the feature binding,
                // this is the normal case for Booklet Coverpage optional environment
                return null;
            }
        }
        #endregion
    }
}
