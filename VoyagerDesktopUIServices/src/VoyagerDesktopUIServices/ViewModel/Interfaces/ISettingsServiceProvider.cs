/*
 * Typed get and set of settings by id after Initialize receives a SettingsManager; the bool and
 * int getters return nullable values, and param defaults to null.
 */
using System;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface ISettingsServiceProvider
    {
        void Initialize(SettingsManager settingsManager);
        Boolean? GetSettingBool(string settingId, Object param = null);
        string GetSettingString(string settingId, Object param = null);
        int? GetSettingInt(string settingId, Object param = null);
        void SetSettingsBool(Boolean value, string settingId, Object param = null);
        void SetSettingsString(string value, string settingId, Object param = null);
        void SetSettingsInt(int value, string settingId, Object param = null);
    }
}
