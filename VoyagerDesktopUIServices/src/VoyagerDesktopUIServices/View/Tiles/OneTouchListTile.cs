using System;
using System.Collections.Generic;
using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The tile for the One Touch button list. Creates the presentation using View.Templates.VDOneTouchContainerTemplate.
    ///
    /// Acquires all one touch settings the user has saved, and creates a button for each one, arranged 2 per row.
    /// An ActionData is then sent to the AppService using ActionRequest.ONE_TOUCH, with the currently selected
    /// one touch item specified as the parameter (see ViewModel.Handlers.SavedSettingsItem).
    /// </summary>
    public class OneTouchListTile : TileBase, ITile
    {
        /// <summary>
        /// The grid has exactly two content panels (0 and 1), so raising this value would ask for
        /// panels that may not exist.
        /// </summary>
        public static int ONE_TOUCH_BUTTON_COLUMNS = 2;
        private VDOneTouchContainerTemplate _presentation;
        private FeaturelessMoleculeData _data;


        public OneTouchListTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
        }


        public void BuildUI()
        {
            _presentation = new VDOneTouchContainerTemplate();
            _panel.Children.Add(_presentation);
            AddOneTouchButtons();
            // Subscribed on every BuildUI call. Building twice would rebuild the buttons twice per
            // change.
            _viewModelServices.GetSavedSettingsHandler().SavedSettingsChanged += OnSavedSettingsChanged;
        }

        /// <summary>
        /// Builds ActionData with OneTouchItem in parameter and sends to ViewModel using ActionCenter
        /// </summary>
        /// <param name="buttonTemplate">The button that was clicked</param>
        public void OnButtonClicked(VDOneTouchButtonTemplate buttonTemplate)
        {
            // The button's DataContext must be a OneTouchListItem. Anything else makes buttonItem
            // null and the next line throws.
            OneTouchListItem buttonItem = buttonTemplate.DataContext as OneTouchListItem;
            SavedSettingsItem oneTouchItem = buttonItem.Item;
            // The selection is stored on the handler before the action runs, because the action
            // itself carries no parameter.
            _viewModelServices.GetSavedSettingsHandler().OneTouchItemSelected(oneTouchItem);

            // Prepare ActionData object with oneTouchItem as parameter
            ActionData action = new ActionData();
            action.Request = ActionRequest.ONE_TOUCH;
            action.Param = null; // Not needed currently.

            _viewModelServices.GetActionCenter().TakeAction(action);
        }

        private void OnSavedSettingsChanged(object sender, EventArgs e)
        {
            AddOneTouchButtons();
        }

        /// <summary>
        /// Retrieve user saved settings and create a button for each one, arranged 2 per row
        /// </summary>
        private void AddOneTouchButtons()
        {
            // Get all saved settings
            List<SavedSettingsItem> settings = _viewModelServices.GetSavedSettingsHandler().GetSavedSettingsItems(ValueEnum.onetouch);

            // We need to clear off the panels before rendering new buttons, otherwise
            // we'll get duplicate buttons
            _presentation.GetContentPanel(0).Children.Clear();
            _presentation.GetContentPanel(1).Children.Clear();

            bool focusSet = false;
            int validCount = 0;
            // Create button for each setting item
            for (int i = 0; i < settings.Count; i++)
            {
                if (settings[i].IsOneTouch)
                {
                    OneTouchListItem itemToBeDisplayed = new OneTouchListItem(settings[i]);
                    VDOneTouchButtonTemplate stt = new VDOneTouchButtonTemplate(this);
                    stt.DataContext = itemToBeDisplayed ;

                    if (false == focusSet)
                    {
                        // Focus is attempted on each button until one accepts it. Focus usually
                        // fails before the control is in a visible tree.
                        focusSet = stt.Focus();
                    }

                    // Add button to first or second row Panel. Determined by which index is even or odd
                    _presentation.GetContentPanel(validCount % ONE_TOUCH_BUTTON_COLUMNS).Children.Add(stt);
                    validCount++;
                }
            }
        }


        // Implementation of ITile
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        //Override handlers
        protected override void ProcessIsHiddenChanged()
        {
        }

        protected override void ProcessIsEnabledChanged()
        {
        }

    }
    class OneTouchListItem
    {
        public OneTouchListItem(SavedSettingsItem item)
        {
            Item = item;
        }

        public SavedSettingsItem Item
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates path to one touch image. Portrait and Landscape images have different formats so
        /// we call into utility DLL to get the correct file name.
        /// </summary>
        public string ImageSource
        {
            get
            {
                string imageSource = SavedSettingsImageUtility.ConvertImage(Item.ImageSource, SavedSettingsImageUtility.AppContext.DESKTOP);
                // Relative path built from the converted file name, for example "a.png" becomes
                // ..\..\images\a.png.
                return @"..\..\images\" + imageSource;
            }
        }

        // String representation for the One Touch Button
        public override string ToString()
        {
            return Item.Name;
        }
    }
}
