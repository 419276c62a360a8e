/*
 * Keeps the user's display order of saved-settings items as a list of names, stored newline-joined
 * under PresetsOrderString in the user property bag. The constructor reads the current
 * saved-settings source once and then loads the order. When the stored order cannot be read, it
 * takes the handler's initial order and commits it. Sorting compares positions in the working
 * list, and names not yet in it are appended at the end. MoveUp, MoveDown and EditItem change only
 * the working list. AddItem, DeleteItem and Commit persist it and take it as the new original, and
 * RollBack reloads from the bag.
 */
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class SavedSettingsOrderUtility
    {
        public SavedSettingsOrderUtility(IUIServices uiServices, IPrinterPropertyBag userProperties, SavedSettingsHandlerBase savedSettingsHandler)
        {
            _userProperties = userProperties;
            _savedSettingsHandler = savedSettingsHandler;

            Model.Interfaces.IStringFeatureManager savedSettingsSourceManager = (uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new CoreInterop.FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.SavedSettingsSource)));
            if (savedSettingsSourceManager != null)
            {
                // Captured once, so a source change after construction does not affect which items
                // count as available when moving.
                _sourceString = savedSettingsSourceManager.GetCurrentValue();
            }

            InitializeSortOrder();
        }

        /// <summary>
        /// A Comparison whose first argument is named second: it returns 1 when that item sits
        /// later in the order. Example: order [A,B,C], SortItems(C,A) gives 2 &gt; 0, so the result
        /// is 1 and C sorts after A. Looking up an index can append unknown names, so sorting can
        /// grow the working list without committing it.
        /// </summary>
        public int SortItems(SavedSettingsItem second, SavedSettingsItem first)
        {
            int secondIndex = GetOrderIndexOfItem(second);
            int firstIndex = GetOrderIndexOfItem(first);

            if (secondIndex > firstIndex)
            {
                return 1;
            }
            else if (firstIndex > secondIndex)
            {
                return -1;
            }

            //they should never be equal
            return 0;
        }

        public void AddItem(string itemName)
        {
            _currentOrder.Add(itemName);
            // Adding commits at once, unlike the move and edit operations.
            Commit();
        }

        public void MoveUp(SavedSettingsItem item, List<SavedSettingsItem> items, int distanceToMove = 1)
        {
            int distanceMoved = 0;
            int initialIndex = GetOrderIndexOfItem(item);

            ObrefenDebug.Assert(initialIndex > 0, "Index out of bounds", "initialIndex > 0");

            // Only neighbours that are in the items list and pass the mode/source check count
            // toward the distance. Example: order [A,B,C] with B in another mode, MoveUp(C) skips
            // B and reaches A at i=0, which gives [C,A,B]. If too few items qualify, nothing
            // moves.
            for (int i = initialIndex - 1; i >= 0; i--)
            {
                SavedSettingsItem compareItem = GetItemFromList(_currentOrder[i], items);

                if (compareItem != null && this.IsSavedSettingAvailableForCurrentDeviceAndMode(item, compareItem))
                {
                    distanceMoved++;
                    if (distanceMoved == distanceToMove)
                    {
                        _currentOrder.Remove(item.Name);
                        _currentOrder.Insert(i, item.Name);
                        return;
                    }
                }
            }
        }

        public void MoveDown(SavedSettingsItem item, List<SavedSettingsItem> items, int distanceToMove = 1)
        {
            int distanceMoved = 0;
            int initialIndex = GetOrderIndexOfItem(item);

            ObrefenDebug.Assert(initialIndex < _currentOrder.Count, "Index out of bounds", "initialIndex < _currentOrder.Count");

            // Removing the item first shifts later indexes down by one, so Insert(i) lands just
            // after the item that was at i. Example: [A,B,C], MoveDown(A) with B qualifying gives
            // i=1, then [B,C], then [B,A,C]. Nothing is committed.
            for (int i = initialIndex + 1; i < _currentOrder.Count; i++)
            {
                SavedSettingsItem compareItem = GetItemFromList(_currentOrder[i], items);

                if (compareItem != null && this.IsSavedSettingAvailableForCurrentDeviceAndMode(item, compareItem))
                {
                    distanceMoved++;
                    if (distanceMoved == distanceToMove)
                    {
                        _currentOrder.Remove(item.Name);
                        _currentOrder.Insert(i, item.Name);
                        return;
                    }
                }
            }
        }

        public void EditItem(SavedSettingsItem item, string newItemName)
        {
            for (int i = 0; i < _currentOrder.Count; i++)
            {
                if (_currentOrder[i] == item.Name)
                {
                    // Remove deletes the first occurrence, which is the one found at i, so the new
                    // name takes the same position. The change is not committed.
                    _currentOrder.Remove(item.Name);
                    _currentOrder.Insert(i, newItemName);
                    return;
                }
            }

            ObrefenDebug.Assert(false, "Unable to find " + item.Name + " in the _currentOrder list!", "false");
        }

        public void DeleteItem(SavedSettingsItem item)
        {
            this.DeleteItem(item.Name);
        }

        public void DeleteItem(string itemName)
        {
            // Removes only the first occurrence of the name, then persists.
            _currentOrder.Remove(itemName);
            Commit();
        }

        public void Commit()
        {
            string wholeString = "";
            for (int i = 0; i < _currentOrder.Count; i++)
            {
                if (wholeString.Length > 0)
                {
                    wholeString += '\n';
                }
                wholeString += _currentOrder[i];
            }

            // A failed write is ignored, yet the snapshot below is still taken, so the in-memory
            // original can differ from what the bag holds.
            try
            {
                _userProperties.SetString(PRESETS_ORDER_STRING, wholeString);
            }
            catch
            {
                //just in case the IPrinterPropertyBag isn't initialized and throws an exception
            }

            _originalOrder = new List<string>(_currentOrder);
        }

        public void RollBack()
        {
            // Clearing the snapshot is what lets InitializeSortOrder read the bag again.
            _originalOrder = null;
            InitializeSortOrder();
        }

        private void InitializeSortOrder()
        {
            // Only the first load, or a load after RollBack, reads the bag; otherwise the current
            // lists stay.
            if (_originalOrder == null)
            {
                try
                {
                    string wholeName = _userProperties.GetString(PRESETS_ORDER_STRING);
                    _originalOrder = new List<string>(wholeName.Split('\n'));
                    _currentOrder = new List<string>(_originalOrder);
                }
                catch
                {
                    //just in case the IPrinterPropertyBag isn't initialized and throws an exception
                }

                // The handler's initial order is used only while no working list exists yet, that
                // is, when the first read from the bag failed.
                if (_currentOrder == null)
                {
                    _currentOrder = _savedSettingsHandler.GetInitialSavedSettingsOrder();
                    Commit();
                }
            }
        }

        //Compares the item's name with the stored sort order in order to determine the index of the item
        private int GetOrderIndexOfItem(SavedSettingsItem item)
        {
            for (int i = 0; i < _currentOrder.Count; i++)
            {
                if (item.Name == _currentOrder[i])
                {
                    return i;
                }
            }

            //if the item name is not found from the last sort order, consider it a new item
            //and put it at the end of the list
            _currentOrder.Add(item.Name);
            // The appended name is not committed, so it is persisted only by a later Commit or by
            // an add or delete.
            return _currentOrder.Count - 1;
        }

        private bool IsSavedSettingAvailableForCurrentDeviceAndMode(SavedSettingsItem item, SavedSettingsItem itemToTest)
        {
            // Items in a different mode never count as neighbours when moving.
            if (item.Mode != itemToTest.Mode)
            {
                return false;
            }

            if (itemToTest.IsShared)
            {
                // Shared items count regardless of their source.
                return true;
            }

            // Otherwise the item must come from the source read at construction, which stays null
            // when no SavedSettingsSource manager was found.
            return itemToTest.Source == this.GetCurrentSavedSettingsSource();
        }

        private string GetCurrentSavedSettingsSource()
        {
            return _sourceString;
        }

        private SavedSettingsItem GetItemFromList(string name, List<SavedSettingsItem> items)
        {
            foreach (SavedSettingsItem item in items)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
            // Null tells the move loops to skip stored names that have no matching item in the
            // given list.
            return null;
        }

        private IPrinterPropertyBag _userProperties;
        private SavedSettingsHandlerBase _savedSettingsHandler;

        private List<string> _currentOrder;
        private List<string> _originalOrder;

        private string _sourceString;

        private const string PRESETS_ORDER_STRING = "PresetsOrderString";
    }
}
