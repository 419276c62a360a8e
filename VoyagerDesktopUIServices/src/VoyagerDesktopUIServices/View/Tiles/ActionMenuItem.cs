/*
 * Holds an action menu item's data together with whether it is checked; both values are fixed by
 * the constructor and read-only afterwards.
 */
using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public class ActionMenuItem
    {
        public ActionMenuItem(ActionMenuItemData data, bool isChecked)
        {
            Data = data;
            IsChecked = isChecked;
        }

        public ActionMenuItemData Data { get; private set; }
        public bool IsChecked { get; private set; }
    }
}
