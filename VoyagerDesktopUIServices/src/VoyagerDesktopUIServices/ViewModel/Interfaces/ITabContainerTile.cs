/*
 * A tile holding tabs. Tabs are added or enabled with isEnabled defaulting to true, and the
 * selection is read and set by index. TabSelectionChanged and ValidateTab events are raised to
 * listeners.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface ITabContainerTile : ITile
    {
        bool IsEnabled { get; set; }

        int GetSelectedTabIndex();

        void AddTab(ITabItem tabItem, bool isEnabled = true);

        void EnableTab(ITabItem tabItem, bool isEnabled = true);

        void SetSelectedTabIndex(int iIndex, bool isInitializing);

        event EventHandler TabSelectionChanged;

        event EventHandler ValidateTab;
    }
}
