/*
 * Shows the saved settings as a list tile where the user can delete, edit and reorder them.
 * BuildPresentation stores the panel and calls BuildUI, which binds a template to the tile, fills
 * the list and subscribes to the saved settings handler's change event. Delete, edit and move
 * calls go straight to the handler and never touch the list here. The list is rebuilt from the
 * handler on each SavedSettingsChanged, with each row wrapping one handler item plus flags saying
 * whether it may move up or down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    internal class SavedSettingsManageListTile : TileBase, ITile
    {
        /// <summary>
        /// The whole collection is replaced on each rebuild rather than edited in place, so
        /// bindings learn of the new list through the property change notification.
        /// </summary>
        private ObservableCollection<SavedSettingsManageListItem> _savedSettingsManageItems = new ObservableCollection<SavedSettingsManageListItem>();
        // ctor
        /// <summary>
        /// SavedSettingsManageListTile ctor
        /// </summary>
        public SavedSettingsManageListTile(IViewModelServices viewModelServices) : base(viewModelServices) { }

        public ObservableCollection<SavedSettingsManageListItem> SavedSettingsItems
        {
            get
            {
                return _savedSettingsManageItems;
            }

            private set
            {
                _savedSettingsManageItems = value;
                // This notification is what makes the template show the freshly built collection.
                OnPropertyChanged("SavedSettingsItems");
            }
        }

        // method
        /// <summary>
        /// <para>Build the presentation</para>
        /// </summary>
        /// <param name="panel">bind to view panel</param>
        public override void BuildPresentation(Panel panel)
        {
            // BuildUI adds its template to this panel, so the panel must be stored first.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged() { }

        protected override void ProcessIsEnabledChanged() { }

        /// <summary>
        /// <para>Build the saved settings list UI and add it to panel</para>
        /// </summary>
        public void BuildUI()
        {
            var deviceTileTemplate = new VDSavedSettingsManageListTemplate();
            deviceTileTemplate.DataContext = this;
            ResetSavedSettingsManageListItems();
            // Each call to BuildUI adds another handler subscription and another template to the
            // panel.
            _viewModelServices.GetSavedSettingsHandler().SavedSettingsChanged += OnSavedSettingsChanged;

            _panel.Children.Add(deviceTileTemplate);
        }

        public void DeleteItem(object selectedObject)
        {
            // A selection of any other type leaves item null, and reading item.Item then throws
            // NullReferenceException.
            SavedSettingsManageListItem item = selectedObject as SavedSettingsManageListItem;
            _viewModelServices.GetSavedSettingsHandler().DeleteItem(item.Item);
        }

        public void EditItem(object selectedObject)
        {
            SavedSettingsManageListItem item = selectedObject as SavedSettingsManageListItem;
            _viewModelServices.GetSavedSettingsHandler().EditItem(item.Item);
        }

        public void MoveItem(object selectedObject, bool isUp)
        {
            SavedSettingsManageListItem item = selectedObject as SavedSettingsManageListItem;

            // Only the move request is sent here; the displayed order changes when the list is
            // rebuilt, as on SavedSettingsChanged.
            if (isUp)
            {
                _viewModelServices.GetSavedSettingsHandler().MoveUp(item.Item);
            }
            else
            {
                _viewModelServices.GetSavedSettingsHandler().MoveDown(item.Item);
            }
        }

        private void OnSavedSettingsChanged(object sender, EventArgs e)
        {
            ResetSavedSettingsManageListItems();
        }

        private void ResetSavedSettingsManageListItems()
        {
            ObservableCollection<SavedSettingsManageListItem> items = new ObservableCollection<SavedSettingsManageListItem>();
            List<SavedSettingsItem> savedSetingsItems = _viewModelServices.GetSavedSettingsHandler().GetSavedSettingsItems(null);
            int count = 0;
            foreach (SavedSettingsItem item in savedSetingsItems)
            {
                var savedSettingsManageListItem = new SavedSettingsManageListItem();
                savedSettingsManageListItem.Item = item;
                // With three items, count runs 0, 1 and 2, so the first row can move down but not
                // up and the last row the reverse. A single item can move neither way, and an
                // empty list gives an empty collection.
                savedSettingsManageListItem.CanItemBeMovedDown = !(count == savedSetingsItems.Count - 1);
                savedSettingsManageListItem.CanItemBeMovedUp = !(count == 0);
                count++;
                items.Add(savedSettingsManageListItem);
            }

            SavedSettingsItems = items;
        }
    }

    internal class SavedSettingsManageListItem
    {
        public SavedSettingsItem Item
        {
            get;
            set;
        }

        public bool CanItemBeMovedUp
        {
            get;
            set;
        }

        public bool CanItemBeMovedDown
        {
            get;
            set;
        }

        public string ImageSource
        {
            get
            {
                // Joins a relative images folder with the name the utility returns for the desktop
                // context, which requires Item to be set.
                return @"..\..\images\" + SavedSettingsImageUtility.ConvertImage(Item.ImageSource, SavedSettingsImageUtility.AppContext.DESKTOP);
            }
        }

        public override string ToString()
        {
            // Shows the item's name wherever the row is rendered as text, which also requires Item
            // to be set.
            return Item.Name;
        }
    }
}
