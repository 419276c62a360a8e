/*
 * Keeps the user's presets. SavedSettingsStore loads them into Presets from the XML in the user's
 * property bag, or from the shipped default XML when the bag holds none. Mirror copies each
 * preset's attributes into the data model as one list item. Callers edit Presets and call Mirror
 * to refresh the list. Commit, also run on apply, writes Presets back through ToXml, but writes
 * nothing while IsDefaultStore is true. ToXml and Parse pass each value through ValueElement and
 * ParseValue, which tag it with a kind so the listed kinds come back with their type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// One saved setting (preset): its attributes (name, image, source, mode, shared, one-touch,
    /// participating feature sets) and the settings it holds, each a feature path and a value.
    /// </summary>
    internal sealed class SavedSetting
    {
        /// <summary>
        /// Keyed by feature, so a preset holds at most one value for each attribute.
        /// </summary>
        public readonly Dictionary<FeatureEnum, object> Attributes = new Dictionary<FeatureEnum, object>();
        /// <summary>
        /// A list rather than a dictionary: Parse keeps settings in document order and does not
        /// merge duplicate paths.
        /// </summary>
        public readonly List<KeyValuePair<SettingPath, object>> Settings = new List<KeyValuePair<SettingPath, object>>();

        /// <summary>
        /// A preset without a name attribute gives an empty name.
        /// </summary>
        public string Name => Attributes.TryGetValue(FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME, out object oName) ? (string)oName : "";
    }

    /// <summary>
    /// The saved settings data source: the store of presets, kept in the user's property bag as
    /// XML (the default store the program ships until the user saves one), and mirrored into the
    /// data model as the list FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, one item a preset with
    /// its attributes as features of the item.
    /// </summary>
    internal sealed class SavedSettingsStore : EngineDataSource
    {
        /// <summary>
        /// The user property bag key that IntegrateSourceData reads the store XML from and Commit
        /// writes it to.
        /// </summary>
        public const string PropertyName = "SavedSettingsStore";

        /// <summary>
        /// The attributes a list item carries: IntegrateSourceData declares each under Items, and
        /// ReadAttributes reads only these.
        /// </summary>
        public static readonly FeatureEnum[] AttributeFeatures =
        {
            FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME, FeatureEnum.FEAT_SAVED_SETTINGS_IMAGE, FeatureEnum.FEAT_SAVED_SETTINGS_SOURCE,
            FeatureEnum.FEAT_SAVED_SETTINGS_MODE, FeatureEnum.FEAT_SAVED_SETTINGS_SHARED, FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET,
            FeatureEnum.FEATURE_ID_SAVED_SETTING_PARTICIPATING_FEATURE_SETS
        };

        public static readonly SettingPath Items = SettingPath.Of(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX);

        private readonly InteropPrinterPropertyBagAccess.Impl m_oUserPropertyBag;
        private readonly string m_sDefaultStoreXml;
        public readonly List<SavedSetting> Presets = new List<SavedSetting>();
        /// <summary>
        /// True when the bag held no store, so Presets came from the shipped XML; Commit writes
        /// nothing while it stays true.
        /// </summary>
        public bool IsDefaultStore;
        /// <summary>
        /// Index of a list item being added in the model but not yet in Presets, or -1; Mirror
        /// carries its attributes across and moves it to just after the stored presets.
        /// </summary>
        public int PendingAdd = -1;

        /// <summary>
        /// Registers in FeatureCatalog the kinds of the list and of the two string attributes,
        /// once, before the type is first used.
        /// </summary>
        static SavedSettingsStore()
        {
            FeatureCatalog.Define(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, FeatureKind.ListOfFeatures);
            FeatureCatalog.Define(FeatureEnum.FEAT_SAVED_SETTINGS_IMAGE, FeatureKind.String);
            FeatureCatalog.Define(FeatureEnum.FEAT_SAVED_SETTINGS_SOURCE, FeatureKind.String);
        }

        public SavedSettingsStore(InteropPrinterPropertyBagAccess.Impl oUserPropertyBag, string sDefaultStoreXml)
        {
            m_oUserPropertyBag = oUserPropertyBag;
            // A null default store is kept as empty text, which Parse turns into no presets.
            m_sDefaultStoreXml = sDefaultStoreXml ?? "";
        }

        public override void IntegrateSourceData()
        {
            string sStoreXml = m_oUserPropertyBag != null ? m_oUserPropertyBag.ReadString(PropertyName) : null;
            // With no user bag, or an empty property, the shipped defaults are used.
            IsDefaultStore = string.IsNullOrEmpty(sStoreXml);
            // Clearing first makes a repeated integration replace the presets rather than append
            // to them.
            Presets.Clear();
            Presets.AddRange(Parse(IsDefaultStore ? m_sDefaultStoreXml : sStoreXml));
            Model.AddFeatureAsSupported(Items, false, null);
            foreach (FeatureEnum eFeature in AttributeFeatures)
            {
                // Each attribute is declared one level below the list, as a feature of its items.
                Model.AddFeatureAsSupported(Items.Append(eFeature), false, null);
            }
            Mirror();
        }

        public override bool DoApplyChanges(ref ObbeNo.FeatureServicesEnumsClr.ApplyChangesResultEnum reResult)
        {
            Commit();
            return base.DoApplyChanges(ref reResult);
        }

        /// <summary>
        /// Writes the store to the user's property bag.
        /// </summary>
        public void Commit()
        {
            if (m_oUserPropertyBag != null && !IsDefaultStore)
            {
                // The whole store is rewritten on each commit.
                m_oUserPropertyBag.WriteString(PropertyName, ToXml(Presets).ToString());
            }
        }

        /// <summary>
        /// Parses the shipped XML anew on each call, so the presets returned share no objects with
        /// Presets.
        /// </summary>
        public List<SavedSetting> DefaultPresets() => Parse(m_sDefaultStoreXml);

        public static SettingPath ItemPath(int iIndex) => Items.WithLeafIndex(iIndex);

        /// <summary>
        /// The index of the preset an identifier names (FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX
        /// with an item index), or -1.
        /// </summary>
        public static int IndexOf(SettingPath oPath)
        {
            // Only the first step of the path is checked, so a path to an attribute of item 2 also
            // gives 2.
            return oPath.Count >= 1 && oPath[0].Feature == FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX ? oPath[0].Index : -1;
        }

        /// <summary>
        /// Rewrites the list of presets in the data model from the store; a preset being added
        /// keeps its item after the stored ones.
        /// </summary>
        public void Mirror()
        {
            // The pending item's attributes must be read before the delete below clears every list
            // item.
            Dictionary<FeatureEnum, object> pending = PendingAdd >= 0 ? ReadAttributes(ItemPath(PendingAdd)) : null;
            Model.DeleteAllListItems(SettingsLayer.Current, Items);
            for (int i = 0; i < Presets.Count; i++)
            {
                WriteAttributes(ItemPath(i), Presets[i].Attributes);
            }
            if (pending != null)
            {
                // Example: with PendingAdd 5 and three stored presets, the pending item goes to
                // index 3 and PendingAdd becomes 3.
                PendingAdd = Presets.Count;
                WriteAttributes(ItemPath(PendingAdd), pending);
            }
        }

        private void WriteAttributes(SettingPath oItem, Dictionary<FeatureEnum, object> attributes)
        {
            // Only the attributes the preset holds are written; any it lacks stay unset on the
            // fresh item.
            foreach (KeyValuePair<FeatureEnum, object> oAttribute in attributes)
            {
                Model.SetValue(SettingsLayer.Current, oItem.Append(oAttribute.Key), oAttribute.Value);
            }
        }

        public Dictionary<FeatureEnum, object> ReadAttributes(SettingPath oItem)
        {
            Dictionary<FeatureEnum, object> attributes = new Dictionary<FeatureEnum, object>();
            foreach (FeatureEnum eFeature in AttributeFeatures)
            {
                object oValue;
                // Attributes with no value in the model are left out rather than stored as null.
                if (Model.TryGetValue(SettingsLayer.Current, oItem.Append(eFeature), out oValue))
                {
                    attributes[eFeature] = oValue;
                }
            }
            return attributes;
        }

        #region XML

        /// <summary>
        /// The store's XML: &lt;SavedSettingsStore&gt; with one &lt;SavedSetting&gt; a preset, its
        /// attributes and settings as &lt;Attribute feature=.. kind=.. value=..&gt; and
        /// &lt;Setting feature="PATH" kind=.. value=..&gt;.
        /// </summary>
        public static XElement ToXml(IEnumerable<SavedSetting> presets)
        {
            // Parse does not read the version attribute.
            XElement oStore = new XElement("SavedSettingsStore", new XAttribute("version", "1"));
            foreach (SavedSetting oPreset in presets)
            {
                XElement oItem = new XElement("SavedSetting");
                foreach (KeyValuePair<FeatureEnum, object> oAttribute in oPreset.Attributes)
                {
                    // Attributes are named by the feature's enum name, which Parse reads back with
                    // Enum.TryParse; settings are named by their path's text.
                    oItem.Add(ValueElement("Attribute", EnumNames<FeatureEnum>.Of(oAttribute.Key), oAttribute.Value));
                }
                foreach (KeyValuePair<SettingPath, object> oSetting in oPreset.Settings)
                {
                    oItem.Add(ValueElement("Setting", oSetting.Key.ToString(), oSetting.Value));
                }
                oStore.Add(oItem);
            }
            return oStore;
        }

        public static List<SavedSetting> Parse(string sXml)
        {
            List<SavedSetting> presets = new List<SavedSetting>();
            // Empty or whitespace XML gives no presets; any other text must be well-formed XML, or
            // XDocument.Parse throws.
            if (string.IsNullOrWhiteSpace(sXml))
            {
                return presets;
            }
            // Only the root's SavedSetting children are read; other elements are ignored.
            foreach (XElement oItem in XDocument.Parse(sXml).Root.Elements("SavedSetting"))
            {
                SavedSetting oPreset = new SavedSetting();
                foreach (XElement oAttribute in oItem.Elements("Attribute"))
                {
                    FeatureEnum eFeature;
                    object oValue = ParseValue(oAttribute);
                    // An attribute whose feature name does not parse, or whose kind ParseValue
                    // does not know, is dropped.
                    if (Enum.TryParse((string)oAttribute.Attribute("feature"), out eFeature) && oValue != null)
                    {
                        oPreset.Attributes[eFeature] = oValue;
                    }
                }
                foreach (XElement oSetting in oItem.Elements("Setting"))
                {
                    FeatureIdentifierClr hoFeature = FeatureIdentifierClr.ConstructFromXmlFeatureElement((string)oSetting.Attribute("feature"));
                    object oValue = ParseValue(oSetting);
                    // Likewise, a setting is dropped when its feature text yields no identifier or
                    // its value has no known kind.
                    if (hoFeature != null && oValue != null)
                    {
                        oPreset.Settings.Add(new KeyValuePair<SettingPath, object>(hoFeature.Path, oValue));
                    }
                }
                presets.Add(oPreset);
            }
            return presets;
        }

        /// <summary>
        /// A value as an element: its kind and its text (enum names, invariant numbers, UTC ticks,
        /// Base64 bytes, list items in &lt;Item&gt; children).
        /// </summary>
        public static XElement ValueElement(string sName, string sFeature, object oValue)
        {
            XElement oElement = new XElement(sName, new XAttribute("feature", sFeature));
            if (oValue is ValueEnum)
            {
                oElement.Add(new XAttribute("kind", "Option"), new XAttribute("value", ValueId.GetCpssString((ValueEnum)oValue)));
            }
            else if (oValue is List<ValueEnum>)
            {
                oElement.Add(new XAttribute("kind", "ListOfOptions"), ((List<ValueEnum>)oValue).Select(v => new XElement("Item", ValueId.GetCpssString(v))));
            }
            else if (oValue is List<string>)
            {
                oElement.Add(new XAttribute("kind", "ListOfStrings"), ((List<string>)oValue).Select(v => new XElement("Item", v)));
            }
            else if (oValue is byte[])
            {
                oElement.Add(new XAttribute("kind", "Bytes"), new XAttribute("value", Convert.ToBase64String((byte[])oValue)));
            }
            else if (oValue is Dimension)
            {
                Dimension oDimension = (Dimension)oValue;
                // The "R" format writes a double that parses back to the same value; the units are
                // written by enum name and read back through Enum.Parse.
                oElement.Add(new XAttribute("kind", "Dimension"), new XAttribute("value", oDimension.m_fpValue.ToString("R", CultureInfo.InvariantCulture)), new XAttribute("units", oDimension.m_eUnits));
            }
            else if (oValue is long)
            {
                // Any long is taken as a date in ticks and tagged DateTime.
                oElement.Add(new XAttribute("kind", "DateTime"), new XAttribute("value", ((long)oValue).ToString(CultureInfo.InvariantCulture)));
            }
            else
            {
                // Any other type is written as String text: a double 1.5 becomes "1.5" and reads
                // back as a string, and null becomes an empty String.
                oElement.Add(new XAttribute("kind", oValue is int ? "Integer" : oValue is bool ? "Boolean" : "String"), new XAttribute("value", Convert.ToString(oValue, CultureInfo.InvariantCulture)));
            }
            return oElement;
        }

        public static object ParseValue(XElement oElement)
        {
            // List kinds carry no value attribute; their items come from Item children.
            string sValue = (string)oElement.Attribute("value");
            switch ((string)oElement.Attribute("kind"))
            {
                case "Option":
                    // Options are read by keyword, with no display name.
                    return ValueId.FromCpssString(sValue, null, true);
                case "ListOfOptions": return oElement.Elements("Item").Select(i => ValueId.FromCpssString(i.Value, null, true)).ToList();
                case "ListOfStrings": return oElement.Elements("Item").Select(i => i.Value).ToList();
                // A Bytes element without a value gives an empty array.
                case "Bytes": return Convert.FromBase64String(sValue ?? "");
                case "Dimension": return new Dimension(double.Parse(sValue, CultureInfo.InvariantCulture), (Dimension.UnitsEnum)Enum.Parse(typeof(Dimension.UnitsEnum), (string)oElement.Attribute("units")));
                case "DateTime": return long.Parse(sValue, CultureInfo.InvariantCulture);
                // Malformed number or Boolean text throws here, and the exception leaves Parse, so
                // the whole store fails to load.
                case "Integer": return int.Parse(sValue, CultureInfo.InvariantCulture);
                case "Boolean": return bool.Parse(sValue);
                case "String": return sValue ?? "";
                // An unknown or missing kind gives null, which Parse uses to drop the element.
                default: return null;
            }
        }

        #endregion
    }
}
