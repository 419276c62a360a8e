using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Tests.PrintPreferences;
using VoyagerDesktopApp;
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
            StorePreset(s, name, new List<FeatureIdentifierClr> { Orientation });
        }

        private static void StorePreset(HandlerSession s, string name, List<FeatureIdentifierClr> features)
        {
            FeatureIdentifierClr preset = s.Model.InitializeSavedSettingForAdd();
            using (StringFeatureRefClr presetName = (StringFeatureRefClr)s.Model.GetManagedFeatureRef(new FeatureIdentifierClr(preset, FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME)))
            {
                presetName.SetCurrentStringValue(name);
            }
            Assert.True(s.Model.SaveSavedSettingsInStore(preset, features));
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

        [Fact]
        public void Presets_AStapleAndACoverSavedInAPresetComeBackWhenItIsAppliedAfterReopening()
        {
            HandlerSession s = new HandlerSession().Start();
            using (s)
            {
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.UIServices.SetSpecialPagesHandler(s.Add(new SpecialPagesHandler(s.UIServices, s.DataModel)));
                // The program's FeatureSetData.xml, which FeatureSetDictionary.Initialize reads through
                // WPF's Application (not here), read by the dictionary's own parser.
                FeatureSetDictionary featureSets = s.UIServices.GetFeatureSetDictionary();
                typeof(FeatureSetDictionary).GetField("_dataDocument", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(featureSets, XDocument.Load(UIDataTests.ProgramUIData(typeof(VDDataModelManager).Assembly, "featuresetdata.xml")));
                typeof(FeatureSetDictionary).GetMethod("ReadFeatureSetsFromXMLData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(featureSets, null);
                s.Integrate();
                s.SetOption(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_1);
                s.SetOption(FeatureEnum.COVERS_OPTION, ValueEnum.E_COVERS_FRONT_ONLY);

                // Saved as a new preset as the save-as dialog's OK stores it: the changed feature sets
                // the printer supports, with their features (the sets changed from the factory
                // defaults: the utility's tracking of changes follows the fax services, WPF).
                StorePreset(s, "Finished", s.UIServices.GetChangedSettingsUtility().GetNonFactoryDefaultFeatureSets().Intersect(featureSets.GetAllSupportedFeatureSets())
                    .SelectMany(set => featureSets.GetFeatureSetItem(set).SavedSettingsFeatureList).ToList());
            }

            // The preferences opened again, with the job's settings as they were, and the preset applied.
            using (HandlerSession reopened = new HandlerSession(userProperties: s.UserProperties).Start())
            {
                SavedSettingsHandler handler = reopened.Add(new SavedSettingsHandler(reopened.UIServices, reopened.DataModel, reopened.UserProperties));
                reopened.Integrate();
                Assert.Equal(ValueEnum.FS_UNSPECIFIED, reopened.GetOption(FeatureEnum.FEAT_STAPLE));

                handler.OneTouchItemSelected(handler.GetSavedSettingsItems(null).Single());
                Assert.Equal(ValueEnum.FS_STAPLE_1, reopened.GetOption(FeatureEnum.FEAT_STAPLE));
                Assert.Equal(ValueEnum.E_COVERS_FRONT_ONLY, reopened.GetOption(FeatureEnum.COVERS_OPTION));
            }
        }
    }
}
