using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;

using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;

using CoreInterop;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// List of current special pages, with Covers, Inserts and Exceptions buttons whose enabled
    /// state follows both per-type count limits and the UI state of each feature.
    /// </summary>
    public class SpecialPagesListTile : SpecialPagesSummaryTileBase
    {
        private VDSpecialPagesListTemplate _listControl;
        private bool _coversButtonEnabled = true;
        private bool _insertsButtonEnabled = true;
        private bool _exceptionsButtonEnabled = true;


        public SpecialPagesListTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        /// <summary>
        /// Called to complete the creation of the tile, passing the parent view.
        /// </summary>
        /// <param name="panel"></param>
        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;

            this.BuildUI();
        }

        // Nothing to do here, since by default it is hidden.
        protected override void ProcessIsHiddenChanged()
        {
        }

        // Need to sync the Covers button with the "tile" isEnabled (which corresponds to the dependent feature state).
        protected override void ProcessIsEnabledChanged()
        {
            // Only the Covers button follows the tile's enabled state; Inserts and Exceptions are
            // driven by UpdateButtonStates.
            CoversButtonEnabled = IsEnabled;
        }

        public bool CoversButtonEnabled
        {
            get
            {
                return _coversButtonEnabled;
            }
            set
            {
                // Notifies only on a real change, so assigning the same value again does not
                // trigger binding refreshes.
                if (_coversButtonEnabled != value)
                {
                    _coversButtonEnabled = value;
                    OnPropertyChanged("CoversButtonEnabled");
                }
            }
        }

        public bool InsertsButtonEnabled
        {
            get
            {
                return _insertsButtonEnabled;
            }
            set
            {
                if (_insertsButtonEnabled != value)
                {
                    _insertsButtonEnabled = value;
                    OnPropertyChanged("InsertsButtonEnabled");
                }
            }
        }

        public bool ExceptionsButtonEnabled
        {
            get
            {
                return _exceptionsButtonEnabled;
            }
            set
            {
                if (_exceptionsButtonEnabled != value)
                {
                    _exceptionsButtonEnabled = value;
                    OnPropertyChanged("ExceptionsButtonEnabled");
                }
            }
        }


        /// <summary>
        /// This creates the UI for the tile.
        /// </summary>
        public override void BuildUI()
        {
            // Coordinate display and buttons
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;

            VDSpecialPagesButtonPanelTemplate buttonsPanel = new VDSpecialPagesButtonPanelTemplate();
            buttonsPanel.DataContext = this;
            buttonsPanel.CoversButton.Click += CoversButton_Click;
            buttonsPanel.InsertsButton.Click += InsertsButton_Click;
            buttonsPanel.ExceptionsButton.Click += ExceptionsButton_Click;
            stackPanel.Children.Add(buttonsPanel);

            // The items are filled before the list template gets this as its DataContext, so the
            // first binding pass already sees them.
            ResetSpecialPageItems();
            _listControl = new VDSpecialPagesListTemplate();
            _listControl.DataContext = this;
            stackPanel.Children.Add(_listControl);

            _panel.Children.Add(stackPanel);

            _viewModelServices.GetSpecialPagesServices().SpecialPagesChanged += OnSpecialPagesChanged;

            // false: the initial state is applied silently, so opening a dialog that is already at
            // the limit raises no message box.
            UpdateButtonStates(false);
        }

        public void MoveUp_Button_Click(SpecialPagesDisplayItem item)
        {
            if (null == item)
            {
                return;
            }

            _viewModelServices.GetSpecialPagesServices().MoveUp(item.Item);
        }

        public void MoveDown_Button_Click(SpecialPagesDisplayItem item)
        {
            if (null == item)
            {
                return;
            }

            _viewModelServices.GetSpecialPagesServices().MoveDown(item.Item);
        }

        private void StateFeaturePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                UpdateButtonStates(false);
            }
        }

        private void OnSpecialPagesChanged(object sender, System.EventArgs e)
        {
            ResetSpecialPageItems();
            // true: only a change in the special pages themselves may warn the user that a limit
            // was just reached.
            UpdateButtonStates(true);
        }

        /// <summary>
        /// This method is responsible for setting the overall "enabled" state of each special pages button.  This is based on state for that feature and
        /// the current contents of the special pages list (since the CPSS rules dictate that only one insert or exception is supported).
        /// </summary>
        /// <param name="okToNotifyUserOfError"></param>
        protected override void UpdateButtonStates(bool okToNotifyUserOfError)
        {
            // Set only when a button goes from enabled to disabled because of a count limit, so
            // the warning shows once per crossing, not on every refresh.
            bool dialogIsNeeded = false;

            if (_viewModelServices.GetSpecialPagesServices().DoesSpecialPageCountExceedMaximum(SpecialPageItem.SPType.INSERT))
            {
                // If the button is already disabled, no new warning is raised.
                if (_insertsButtonEnabled == true)
                {
                    InsertsButtonEnabled = false;
                    dialogIsNeeded = true;
                }
            }
            else
            {
                InsertsButtonEnabled = true;
            }

            if (_viewModelServices.GetSpecialPagesServices().DoesSpecialPageCountExceedMaximum(SpecialPageItem.SPType.EXCEPTION))
            {
                if (_exceptionsButtonEnabled == true)
                {
                    ExceptionsButtonEnabled = false;
                    dialogIsNeeded = true;
                }
            }
            else
            {
                ExceptionsButtonEnabled = true;
            }

            // We've already done the previous processing where there are limitations on how many special pages we can have.
            // however, the Featury state may indicate that inserts and exceptions cannot be added for other reasons.
            // (for stapling, for instance, we cannot have inserts or exceptions).
            // We'll examine the UI State for this feature and adjust as needed.

            if (_viewModelServices.GetStateManager().GetStateForId("ui-inserts") == StateEnum.DISABLED)
            {
                InsertsButtonEnabled = false;
            }

            if (_viewModelServices.GetStateManager().GetStateForId("ui-exceptions") == StateEnum.DISABLED)
            {
                ExceptionsButtonEnabled = false;
            }

            // If the covers state is Disabled, we should not let the user view the dialog, either.
            if (_viewModelServices.GetStateManager().GetStateForId("ui-cover-options") == StateEnum.DISABLED)
            {
                // Unlike the other two buttons, Covers ignores counts and depends only on the
                // cover-options state.
                CoversButtonEnabled = false;
            }
            else
            {
                CoversButtonEnabled = true;
            }

            // Both conditions must hold: a limit newly reached and a caller that allows a dialog.
            if (dialogIsNeeded == true && okToNotifyUserOfError == true)
            {
                MessageBox.Show(TextResources.TextResources.IDS_SPECIAL_PAGES_LIMIT_EXCEEDED, TextResources.TextResources.IDS_SPECIAL_PAGE_LIMIT, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        protected override SpecialPagesDisplayItem CreateSpecialPagesDisplayItem(SpecialPageItem item)
        {
            string title = "";
            string secondaryInfo = "";
            string tertiaryInfo = "";
            // Only inserts can be reordered; covers and exceptions always report false for both
            // moves.
            bool canItemMoveUp = false;
            bool canItemMoveDown = false;

            switch(item.SpecialPageType)
            {
                case SpecialPageItem.SPType.BACK_COVER:

                    title = TextResources.TextResources.IDS_BACK_COVER;
                    secondaryInfo = GenerateMediaString(item);
                    tertiaryInfo = GetDisplayStringForFeatureValue(new FeatureIdentifierClr(FeatureEnum.TWO_SIDED), item.CoverType);
                    break;

                case SpecialPageItem.SPType.FRONT_COVER:

                    title = TextResources.TextResources.IDS_FRONT_COVER;
                    secondaryInfo = GenerateMediaString(item);
                    tertiaryInfo = GetDisplayStringForFeatureValue(new FeatureIdentifierClr(FeatureEnum.TWO_SIDED), item.CoverType);
                    break;

                case SpecialPageItem.SPType.INSERT:

                    // Any value other than INSERT_BEFORE is shown as "after" the item's page
                    // range.
                    if (item.InsertType == ValueEnum.INSERT_BEFORE)
                    {
                        title = TextResources.TextResources.IDS_INSERT_BEFORE_PAGE_1;
                    }
                    else
                    {
                        title = string.Format(TextResources.TextResources.IDS_INSERT_AFTER_FORMAT, item.PageRange);
                    }
                    secondaryInfo = TextResources.TextResources.IDS_QUANTITY_COLON + " " + item.Quantity.ToString();

                    tertiaryInfo = GenerateMediaString(item);
                    canItemMoveUp = _viewModelServices.GetSpecialPagesServices().CanItemMoveUp(item);
                    canItemMoveDown = _viewModelServices.GetSpecialPagesServices().CanItemMoveDown(item);

                    break;

                case SpecialPageItem.SPType.EXCEPTION:

                    title = string.Format(TextResources.TextResources.IDS_EXCEPTION_PAGE_AT_FORMAT, item.PageRange);
                    secondaryInfo = GenerateMediaString(item);
                    tertiaryInfo = GetDisplayStringForFeatureValue(new FeatureIdentifierClr(FeatureEnum.SIDES), item.Sides);
                    break;

                case SpecialPageItem.SPType.NONE:
                default:

                    // An unknown type still yields a display item with empty texts, so the list
                    // keeps one row per item.
                    ObrefenDebug.Assert(false, "Unexpected SpecialPageItem.SPType: " + item.SpecialPageType.ToString());
                    break;

            }

            SpecialPagesDisplayItem dispItem = new SpecialPagesDisplayItem(item, title, secondaryInfo, tertiaryInfo, canItemMoveUp, canItemMoveDown, true);
            return dispItem;
        }

        protected override void ProcessCoverClick(SpecialPageItem item)
        {
            // item is currently ignored.  We just want to invoke the Covers dialog.

            CoversButton_Click(this, null);
        }

        /// <summary>
        /// Handles the Covers button click by invoking the covers dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CoversButton_Click(object sender, RoutedEventArgs e)
        {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.OPEN_DIALOG;
            // The dialog is requested by name through the action center; the tile does not open it
            // directly.
            actionData.Dialog = "covers-dialog";

            _viewModelServices.GetActionCenter().TakeAction(actionData);
        }

        /// <summary>
        /// Handles the Inserts button click by adding an insert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertsButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetSpecialPagesServices().AddInsert();
        }

        /// <summary>
        /// Handles the Exceptions button click by adding an exception.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExceptionsButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetSpecialPagesServices().AddException();
        }
    }
}
