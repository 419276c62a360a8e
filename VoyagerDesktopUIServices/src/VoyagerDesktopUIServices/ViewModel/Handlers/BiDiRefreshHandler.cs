/*
 * Keeps the integer BIDI_ENUMERATION feature and the option feature INTERFACE_BID_SETTING in step
 * in both directions. Display maps to SECURITY_USER_BID_SETTING_DISPLAY, Formatting maps to
 * SECURITY_USER_BID_SETTING_FORMAT, and any other value maps to
 * SECURITY_USER_BID_SETTING_FORMAT_FOR_RUSSIAN. The constructor subscribes to the integer feature.
 * IntegrateSourceData then registers the option feature, seeded from the current integer value,
 * and subscribes to it. It also registers PASSCODE_INK_REPLACEMENT with the values ON and OFF,
 * with ON as the default.
 */
using System;
using System.Collections.Generic;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class BiDiRefreshHandler : IUIHandler, IDisposable
    {
        private IVDUIServices _uiServices;
        /// <summary>
        /// Null or unsupported means no subscription is made and no BiDi option is registered.
        /// </summary>
        private IIntegerFeatureManager _bidiFeatureManager;
        /// <summary>
        /// Stays null until IntegrateSourceData runs, so integer changes before then are not passed
        /// on.
        /// </summary>
        private IOptionFeatureManager _uiPrivateBidiFeatureManager; 

        public BiDiRefreshHandler(IVDUIServices uiServices)
        {
            this._uiServices = uiServices;

            this._bidiFeatureManager = this._uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.BIDI_ENUMERATION));
            if (this._bidiFeatureManager != null && this._bidiFeatureManager.IsSupported())
            {
                this._bidiFeatureManager.CurrentValueChanged += new EventHandler(BiDi_Refresh_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Copies an integer change into the option feature, using the same three-way mapping as
        /// IntegrateSourceData.
        /// </summary>
        private void BiDi_Refresh_CurrentValueChanged(Object sender, EventArgs e)
        {
            if (_uiPrivateBidiFeatureManager != null && _uiPrivateBidiFeatureManager.IsSupported())
            {
                if (_bidiFeatureManager.GetCurrentValue() == (int)FeatureSettings.BidiValueType.Display)
                {
                    _uiPrivateBidiFeatureManager.SetCurrentValue(ValueEnum.SECURITY_USER_BID_SETTING_DISPLAY);
                }
                else if (_bidiFeatureManager.GetCurrentValue() == (int)FeatureSettings.BidiValueType.Formatting)
                {
                    _uiPrivateBidiFeatureManager.SetCurrentValue(ValueEnum.SECURITY_USER_BID_SETTING_FORMAT);
                }
                else
                {
                    _uiPrivateBidiFeatureManager.SetCurrentValue(ValueEnum.SECURITY_USER_BID_SETTING_FORMAT_FOR_RUSSIAN); ;
                }
            }
        }

        /// <summary>
        /// Copies an option change back into the integer feature. Any option other than DISPLAY or
        /// FORMAT becomes RussianFormatting.
        /// </summary>
        private void UiPrivate_Bidi_CurrentValueChanged(Object sender, EventArgs e)
        {
            if (_uiPrivateBidiFeatureManager.GetCurrentValue() == ValueEnum.SECURITY_USER_BID_SETTING_DISPLAY)
            {
                _bidiFeatureManager.SetCurrentValue((int)FeatureSettings.BidiValueType.Display);
            }
            else if (_uiPrivateBidiFeatureManager.GetCurrentValue() == ValueEnum.SECURITY_USER_BID_SETTING_FORMAT)
            {
                _bidiFeatureManager.SetCurrentValue((int)FeatureSettings.BidiValueType.Formatting);
            }
            else
            {
                _bidiFeatureManager.SetCurrentValue((int)FeatureSettings.BidiValueType.RussianFormatting);
            }
        }

        /// <summary>
        /// The option feature has to be registered with the integrator before its manager is
        /// fetched below. The returned manager is then subscribed.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            List<ValueEnum> bidiOptions = new List<ValueEnum>();
            if (this._bidiFeatureManager != null && this._bidiFeatureManager.IsSupported())
            {
                ValueEnum currentBidivalue;
                if (this._bidiFeatureManager.GetCurrentValue() == (int)FeatureSettings.BidiValueType.Display)
                {
                    currentBidivalue = ValueEnum.SECURITY_USER_BID_SETTING_DISPLAY;
                }
                else if (this._bidiFeatureManager.GetCurrentValue() == (int)FeatureSettings.BidiValueType.Formatting)
                {
                    currentBidivalue = ValueEnum.SECURITY_USER_BID_SETTING_FORMAT;
                }
                else
                {
                    currentBidivalue = ValueEnum.SECURITY_USER_BID_SETTING_FORMAT_FOR_RUSSIAN;
                }

                bidiOptions.Add(ValueEnum.SECURITY_USER_BID_SETTING_DISPLAY);
                bidiOptions.Add(ValueEnum.SECURITY_USER_BID_SETTING_FORMAT);
                bidiOptions.Add(ValueEnum.SECURITY_USER_BID_SETTING_FORMAT_FOR_RUSSIAN); 

                sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.INTERFACE_BID_SETTING), 
                                                                 bidiOptions, 
                                                                 currentBidivalue, false);
            }

            // This is fetched even when BiDi was not registered above. The IsSupported check then
            // decides whether to subscribe.
            this._uiPrivateBidiFeatureManager = this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.INTERFACE_BID_SETTING));
            if(this._uiPrivateBidiFeatureManager != null && this._uiPrivateBidiFeatureManager.IsSupported())
            {
                this._uiPrivateBidiFeatureManager.CurrentValueChanged += new EventHandler(UiPrivate_Bidi_CurrentValueChanged);
            }

            // The same list object is reused for the ink-replacement options.
            bidiOptions.Clear();
            bidiOptions.Add(ValueEnum.PASSCODE_INK_REPLACEMENT_ON);
            bidiOptions.Add(ValueEnum.PASSCODE_INK_REPLACEMENT_OFF);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.PASSCODE_INK_REPLACEMENT), 
                                                             bidiOptions, ValueEnum.PASSCODE_INK_REPLACEMENT_ON, false);

            return true;
        }

        public void Dispose()
        {
        }
    }

}
