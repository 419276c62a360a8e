using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Presets as 001's UIManager creates SavedSettingsHandler over the user's preset store.
    /// </summary>
    public class SavedSettingsTests
    {
        private static readonly FeatureIdentifierClr Orientation = new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION);

        // A preset stored as the save-as dialog's OK stores it (that OK can ask about a duplicate
        // name with a WPF message box, so it is not run here).
        private static void StorePreset(HandlerSession s, string name, ValueEnum orientation)
        {
            s.SetOption(FeatureEnum.FEAT_MS_ORIENTATION, orientation);
            FeatureIdentifierClr preset = s.Model.InitializeSavedSettingForAdd();
            using (StringFeatureRefClr presetName = (StringFeatureRefClr)s.Model.GetManagedFeatureRef(new FeatureIdentifierClr(preset, FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME)))
            {
                presetName.SetCurrentStringValue(name);
            }
            Assert.True(s.Model.SaveSavedSettingsInStore(preset, new List<FeatureIdentifierClr> { Orientation }));
            s.Model.CommitSavedSettingsChanges();
        }

        [Fact]
        public void Presets_AreListedAppliedAndDeletedThroughTheHandler()
        {
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.FEAT_MS_ORIENTATION, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Start())
            {
                SavedSettingsHandler handler = s.Add(new SavedSettingsHandler(s.UIServices, s.DataModel, s.UserProperties));
                s.UIServices.SetSavedSettingsHandler(handler);
                s.Integrate();
                StorePreset(s, "Wide", ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                StorePreset(s, "Tall", ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                int changes = 0;
                handler.SavedSettingsChanged += (sender, e) => changes++;

                List<SavedSettingsItem> presets = handler.GetSavedSettingsItems(null);
                Assert.Equal(new[] { "Wide", "Tall" }, presets.ConvertAll(p => p.Name));

                handler.OneTouchItemSelected(presets[0]);
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, s.GetOption(FeatureEnum.FEAT_MS_ORIENTATION));

                handler.DeleteItem(presets[0]);
                Assert.Equal(1, changes);
                Assert.Equal(new[] { "Tall" }, handler.GetSavedSettingsItems(null).ConvertAll(p => p.Name));
            }
        }
    }
}
