/*
 * Shared string constants: the HKLM registry key path that holds the configuration repository
 * location, the element and attribute names used in configuration XML, the accepted Behavior
 * values, and the feature names and value that CreateQueueConfigurationXml checks to drop JobType.
 * These are static fields rather than const, so callers read them at run time.
 */
namespace EvvoNor {
    class Constants {
        #region Constants
        internal static string ksConfigurationRegistryKeyName = @"SOFTWARE\Obrefen\PrinterDriver\V5.0\Configuration";

        internal static string ksFeatureKeyword = "Feature";
        internal static string ksNameKeyword = "Name";
        internal static string ksQueueKeyword = "Queue";
        internal static string ksModelKeyword = "Model";
        internal static string ksModelNameKeyword = "ModelName";
        internal static string ksModelUidKeyword = "UID";
        internal static string ksSettingKeyword = "Setting";
        internal static string ksBehaviorKeyword = "Behavior";
        /// <summary>
        /// ConvertBehaviorString compares against these values exactly and case-sensitively.
        /// </summary>
        internal static string ksBehaviorValueDefault = "Default";
        internal static string ksBehaviorValueEnforcedDefault = "EnforcedDefault";
        internal static string ksBehaviorValueEnforcedSetting = "EnforcedSetting";
        internal static string ksWildcard = "*";
        internal static string ksDefaultBehavior = "Default";
        internal static char ksWildcardChar = '*';
        internal static string ksJobTypeFeatureKeyword = "JobType";
        internal static string ksSecurePrintOnlyFeatureKeyword = "SecurePrintOnly";
        internal static string ksModelOrderFeatureKeyword = "ModelOrder";
        internal static string ksEnabledKeyword = "Enabled";
        #endregion
    }
}
