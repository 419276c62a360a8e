using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// The menu of the main window's Presets button: the user's presets of the current mode
    /// (choosing one applies it to the job), then saving the current settings as a preset and
    /// managing the presets. It is built again each time the button is clicked, so it always shows
    /// the store as it is.
    /// </summary>
    public class PresetsMenuUtility
    {
        private IViewModelServices _viewModelServices;

        public PresetsMenuUtility(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;
        }

        public void BuildPresetsMenu(ContextMenu menu, Button button)
        {
            menu.Items.Clear();

            SavedSettingsHandlerBase savedSettingsHandler = _viewModelServices.GetSavedSettingsHandler();
            if (savedSettingsHandler != null)
            {
                foreach (SavedSettingsItem item in savedSettingsHandler.GetSavedSettingsItems(null))
                {
                    SavedSettingsItem preset = item;
                    MenuItem presetItem = new MenuItem { Header = preset.Name };
                    presetItem.Click += (sender, e) => savedSettingsHandler.OneTouchItemSelected(preset);
                    menu.Items.Add(presetItem);
                }
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new Separator());
                }

                MenuItem saveAsItem = new MenuItem { Header = TextResources.TextResources.IDS_SAVE_AS };
                saveAsItem.Click += (sender, e) => savedSettingsHandler.ProcessSaveAsRequest(ValueEnum.VALUE_ENUM_MODE_PRINT);
                menu.Items.Add(saveAsItem);

                MenuItem manageItem = new MenuItem { Header = TextResources.TextResources.IDS_MANAGE_WITH_ELLIPSIS };
                manageItem.Click += (sender, e) =>
                {
                    ActionData data = new ActionData();
                    data.Request = ActionRequest.OPEN_DIALOG;
                    data.Dialog = DialogManager.MANAGE_SAVED_SETTINGS_DIALOG_ID;
                    _viewModelServices.GetActionCenter().TakeAction(data);
                };
                menu.Items.Add(manageItem);
            }

            // The menu opens below the button that was clicked.
            menu.PlacementTarget = button;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }
    }
}
