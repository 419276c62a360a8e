using System;
using System.Collections.Generic;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Read-only provider for the debug settings it registers; every setter throws
    /// NotSupportedException.
    /// </summary>
    public class DebugSettingsProvider : ISettingsServiceProvider,IDisposable
    {
        DebugPreferences _preferencesUtility = new DebugPreferences();

        /*
         * Cache all of the debug settings we retrieve, so that we only have to ask our settings utility for them the first time we need them.
         */
        Dictionary<string, object> _debugSettings = new Dictionary<string, object>();

        public DebugSettingsProvider()
        {}

        //
        // ISettingsServiceProvider
        //

        public void Initialize(SettingsManager settingsManager)
        {
            List<String> supportedSettings = new List<String>();

            // Add all of our supported debug settings here.
            supportedSettings.Add("show-container-id");
            supportedSettings.Add("show-cpss-strings");
            
            // Only the ids listed here are routed to this provider by the settings manager.
            settingsManager.RegisterProvider(this, supportedSettings);
        }

        public bool? GetSettingBool(String settingId, object param = null)
        {
            object val;

            // A cached null is a hit too, so a setting the utility had no value for is never asked
            // for again.
            if (_debugSettings.TryGetValue(settingId, out val))
            {
                // Values are cached untyped under the id alone, so asking for the same id as
                // another type yields null rather than a converted value.
                return val as bool?;
            }
            else
            {
                bool? settingVal = _preferencesUtility.GetSettingBool(settingId, param);
                // Add throws if the key already exists; the empty catch makes a second caching of
                // the same id harmless and keeps the first value.
                try { _debugSettings.Add(settingId, settingVal); }
                catch { } // Don't worry if we lose the race to cache this setting
                return settingVal;
            }
        }

        public String GetSettingString(String settingId, object param = null)
        {
            object val;

            if (_debugSettings.TryGetValue(settingId, out val))
            {
                return val as String;
            }
            else
            {
                String settingVal = _preferencesUtility.GetSettingString(settingId, param);
                try { _debugSettings.Add(settingId, settingVal); }
                catch { } // Don't worry if we lose the race to cache this setting
                return settingVal;
            }
        }

        public int? GetSettingInt(String settingId, object param = null)
        {
            object val;

            if (_debugSettings.TryGetValue(settingId, out val))
            {
                return val as int?;
            }
            else
            {
                int? settingVal = _preferencesUtility.GetSettingInt(settingId, param);
                try { _debugSettings.Add(settingId, settingVal); }
                catch { } // Don't worry if we lose the race to cache this setting
                return settingVal;
            }
        }

        public void SetSettingsBool(bool value, String settingId, object param)
        {
            throw new System.NotSupportedException();
        }

        public void SetSettingsString(String value, String settingId, object param)
        {
            throw new System.NotSupportedException();
        }

        public void SetSettingsInt(int value, String settingId, object param)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Disposes the preferences utility; the cache is left as is.
        /// </summary>
        public void Dispose()
        {
            _preferencesUtility.Dispose();
        }
    }
}
