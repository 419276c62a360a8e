using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The printer's stock library in the data model: the list DATAPLAN_STOCK_LIBRARY, one item a
    /// stock with its sheet (DESPOOLED_MEDIA_SHEET: name, size, type, colour, weight, coating and
    /// so on). The library comes in with the printer's data (its configuration and status
    /// documents); the model's copy is the cache the UI reads. Using a stock copies its sheet into
    /// a context, where the live media of that context is read.
    /// </summary>
    internal static class StockLibrary
    {
        public const int Loaded = 0;
        public const int InLimbo = 1;

        public static readonly SettingPath Library = SettingPath.Of(FeatureEnum.DATAPLAN_STOCK_LIBRARY);

        public static bool IsSupported(DataModel oModel) => oModel != null && oModel.IsSupported(Library);

        public static bool IsLoaded(DataModel oModel) => oModel != null && oModel.CountListItems(SettingsLayer.Current, Library) > 0;

        /// <summary>
        /// Tells the library's observers to read it again (the UI rebuilds its stock list).
        /// </summary>
        public static void Reload(DataModel oModel)
        {
            if (oModel != null)
            {
                oModel.Notify(SettingsEnum.SETTINGS_CURRENT, Library, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
            }
        }

        /// <summary>
        /// Copies a stock's settings into a context (the empty context is the top of the job),
        /// replacing the sheet settings the context had, in one transaction.
        /// </summary>
        public static void UseStock(DataModel oModel, uint uiStockIndex, SettingPath oContext)
        {
            if (oModel == null || uiStockIndex >= oModel.CountListItems(SettingsLayer.Current, Library))
            {
                return;
            }
            SettingPath oStock = Library.WithLeafIndex((int)uiStockIndex);
            List<KeyValuePair<SettingPath, object>> settings = new List<KeyValuePair<SettingPath, object>>();
            foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, oStock))
            {
                object oValue;
                if (oPath.Count > oStock.Count && oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue))
                {
                    settings.Add(new KeyValuePair<SettingPath, object>(oPath.Skip(oStock.Count), oValue));
                }
            }
            TransactionLog oTransaction = oModel.OpenTransaction(false);
            try
            {
                foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, oContext.Append(FeatureEnum.DESPOOLED_MEDIA_SHEET)))
                {
                    oModel.SetValue(SettingsLayer.Current, oPath, null);
                }
                foreach (KeyValuePair<SettingPath, object> oSetting in settings)
                {
                    oModel.SetValue(SettingsLayer.Current, oContext.Append(oSetting.Key), oSetting.Value);
                }
            }
            finally
            {
                oModel.CloseTransaction(oTransaction, true);
            }
        }

    }
}
