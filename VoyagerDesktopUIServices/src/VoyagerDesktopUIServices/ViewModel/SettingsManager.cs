/*
 * Routes typed reads and writes of settings to the provider that registered each setting id.
 * Providers register their ids through RegisterProvider into a single id-to-provider map. Every
 * Get and Set method looks up the provider for the id and forwards the call, with the value and
 * optional param unchanged. The manager creates a debug provider and a user provider, gives each
 * one itself through Initialize, and disposes both in Dispose.
 */
using System;
using System.Collections.Generic;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class SettingsManager : IDisposable
    {
        /// <summary>
        /// Each setting id maps to exactly one provider. Ids use the default string comparer, so a
        /// difference in case makes a different id.
        /// </summary>
        private Dictionary<string, ISettingsServiceProvider> _settingsRequestHandlers = new Dictionary<string, ISettingsServiceProvider>();
        private DebugSettingsProvider _debugSettingsProvider;
        private UserSettingsProvider _userSettingsProvider;

        public SettingsManager(IUIServices uiServices)
        {
            _debugSettingsProvider = new DebugSettingsProvider();
            _debugSettingsProvider.Initialize(this);

            _userSettingsProvider = new UserSettingsProvider(uiServices);
            _userSettingsProvider.Initialize(this);
        }

        public void RegisterProvider(ISettingsServiceProvider provider, List<string> settingIds)
        {
            foreach (string aSettingId in settingIds)
            {
				ISettingsServiceProvider existingProvider = null;
                // A duplicate id trips this assertion in debug builds, and Dictionary.Add then
                // throws ArgumentException in any build. Ids added earlier in the same loop stay
                // in the map.
                ObrefenDebug.Assert(!_settingsRequestHandlers.TryGetValue(aSettingId, out existingProvider));

                _settingsRequestHandlers.Add(aSettingId, provider);
            }
        }

        /// <summary>
        /// Returns null both when no provider owns the id and when the provider itself returns
        /// null, so a caller can't tell the two cases apart.
        /// </summary>
        public Nullable<bool> GetSettingBool(string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                return provider.GetSettingBool(settingId, param);
            }

            return null;
        }

        public string GetSettingString(string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                return provider.GetSettingString(settingId, param);
            }

            return null;
        }

        public Nullable<int> GetSettingInt(string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                return provider.GetSettingInt(settingId, param);
            }

            return null;
        }

        /// <summary>
        /// When no provider is registered for the id, the write is dropped after the lookup's
        /// assertion fires.
        /// </summary>
        public void SetSettingsBool(bool value, string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                provider.SetSettingsBool(value, settingId, param);
            }
        }

        public void SetSettingsString(string value, string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                provider.SetSettingsString(value, settingId, param);
            }
        }

        public void SetSettingsInt(int value, string settingId, object param = null)
        {
            ISettingsServiceProvider provider = GetProviderForSettingRequestId(settingId);
            if (provider != null)
            {
                provider.SetSettingsInt(value, settingId, param);
            }
        }

        /// <summary>
        /// An unknown id fires a debug assertion and yields null, and every caller checks for that
        /// null. A null settingId makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private ISettingsServiceProvider GetProviderForSettingRequestId(string settingId)
        {
            ISettingsServiceProvider provider;
            if (_settingsRequestHandlers.TryGetValue(settingId, out provider))
            {
                return provider;
            }

            ObrefenDebug.Assert(false, "No registered settings provider for settingId = " + settingId);

            return null;
        }

        #region IDisposable Members
        /// <summary>
        /// The map keeps its entries after disposal, so later calls still reach the disposed
        /// providers.
        /// </summary>
        public void Dispose()
        {
            if ( null != _debugSettingsProvider )
            {
                _debugSettingsProvider.Dispose();
            }

            if ( null != _userSettingsProvider )
            {
                _userSettingsProvider.Dispose();
            }
        }
        #endregion
    }
}
