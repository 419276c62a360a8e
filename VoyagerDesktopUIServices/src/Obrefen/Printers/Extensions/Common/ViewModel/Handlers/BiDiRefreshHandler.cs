/*
 * Keeps the printer's bidirectional communication mode and refresh interval in step with two
 * client-side option features shown in the UI. The constructor subscribes to the printer-side
 * features. IntegrateSourceData registers the client refresh option with its supported values and
 * a default derived from the printer values, then fetches both client managers and subscribes to
 * them. The handlers read those client managers, so IntegrateSourceData has to run before any
 * change event arrives. Intervals of 5, 10 and 50 map to fast, medium and normal, and the
 * automatic mode maps to system managed.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class BiDiRefreshHandler :IUIHandler, IDisposable
    {
        public BiDiRefreshHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;

            // Holds the printer-side interval as an integer; it is watched only when the feature
            // is supported.
            _refreshRateFM = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMMON_PS_REFRESH_INTERVAL));
            if (_refreshRateFM != null && _refreshRateFM.IsSupported())
            {
                _refreshRateFM.CurrentValueChanged += BiDi_Refresh_CurrentValueChanged;
            }

            _bidiCommunicationFM = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMMON_DV_ENABLE_BIDI));
            if (_bidiCommunicationFM != null && _bidiCommunicationFM.IsSupported())
            {
                _bidiCommunicationFM.CurrentValueChanged += BiDi_Communication_CurrentValueChanged;
            }
        }

        /// <summary>
        /// Copies the printer mode to the client: manual only becomes synchronous, and smart
        /// polling becomes asynchronous. Automatic sets the client refresh option to system managed
        /// instead and leaves the client bidi flag unchanged.
        /// </summary>
        private void BiDi_Communication_CurrentValueChanged(Object sender, EventArgs e)
        {
            switch (_bidiCommunicationFM.GetCurrentValue())
            {
                case ValueEnum.COMMON_BE_MANUALLY_ONLY:
                    {
                        _uiBidiCommunicationFM.SetCurrentValue(ValueEnum.CLIENT_BE_SYNCHRONOUS);
                    }
                    break;
                case ValueEnum.COMMON_BE_SMARTPOLLING:
                    {
                        _uiBidiCommunicationFM.SetCurrentValue(ValueEnum.CLIENT_BE_ASYNCHRONOUS);
                    }
                    break;
                case ValueEnum.COMMON_BE_AUTOMATIC:
                    {
                        _uiPrivateRefreshRateFM.SetCurrentValue(ValueEnum.CLIENT_BR_SYSTEM_MANAGED);
                    }
                    break;
            }
        }

        /// <summary>
        /// In automatic mode the refresh option is forced to system managed. Otherwise only intervals
        /// of exactly 5, 10 or 50 update it; any other interval leaves it unchanged.
        /// </summary>
        private void BiDi_Refresh_CurrentValueChanged(Object sender, EventArgs e)
        {
            if (_uiPrivateRefreshRateFM != null && _uiPrivateRefreshRateFM.IsSupported())
            {
                bool bAutomatic = _bidiCommunicationFM.GetCurrentValue() == ValueEnum.COMMON_BE_AUTOMATIC;
                if (bAutomatic)
                {
                    _uiPrivateRefreshRateFM.SetCurrentValue(ValueEnum.CLIENT_BR_SYSTEM_MANAGED);
                }
                else
                {
                    // For example, an interval of 30 matches no branch, so the client option keeps
                    // its previous value.
                    if (_refreshRateFM.GetCurrentValue() == 5)
                    {
                        _uiPrivateRefreshRateFM.SetCurrentValue(ValueEnum.CLIENT_BR_FAST);
                    }
                    else if (_refreshRateFM.GetCurrentValue() == 10)
                    {
                        _uiPrivateRefreshRateFM.SetCurrentValue(ValueEnum.CLIENT_BR_MEDIUM);
                    }
                    else if (_refreshRateFM.GetCurrentValue() == 50)
                    {
                        _uiPrivateRefreshRateFM.SetCurrentValue(ValueEnum.CLIENT_BR_NORMAL);
                    }
                }
            }
        }

        /// <summary>
        /// When refresh is not system managed, the client flag picks manual only or smart polling.
        /// When it is system managed, the printer mode is forced to automatic, and it is written
        /// only if it differs.
        /// </summary>
        private void Ui_BidiCommunication_CurrentValueChanged(Object sender, EventArgs e)
        {
            if (_uiPrivateRefreshRateFM.GetCurrentValue() != ValueEnum.CLIENT_BR_SYSTEM_MANAGED)
            {
                switch (_uiBidiCommunicationFM.GetCurrentValue())
                {
                    case ValueEnum.CLIENT_BE_SYNCHRONOUS:
                        {
                            _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_MANUALLY_ONLY);
                        }
                        break;
                    case ValueEnum.CLIENT_BE_ASYNCHRONOUS:
                        {
                            _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_SMARTPOLLING);
                        }
                        break;
                }
            }
            else
            {
                // Skipping an unchanged write avoids setting the printer mode to the value it
                // already has.
                if (_bidiCommunicationFM.GetCurrentValue() != ValueEnum.COMMON_BE_AUTOMATIC)
                {
                    _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_AUTOMATIC);
                }
            }
        }

        /// <summary>
        /// Applies the client bidi flag, and then the client refresh option. Fast, medium and
        /// normal write 5, 10 or 50 to the printer interval, and system managed switches the
        /// printer mode to automatic.
        /// </summary>
        private void UiPrivate_Bidi_CurrentValueChanged(Object sender, EventArgs e)
        {
            if (_uiPrivateRefreshRateFM.GetCurrentValue() != ValueEnum.CLIENT_BR_SYSTEM_MANAGED)
            {
                switch (_uiBidiCommunicationFM.GetCurrentValue())
                {
                    case ValueEnum.CLIENT_BE_SYNCHRONOUS:
                        {
                            _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_MANUALLY_ONLY);
                        }
                        break;
                    case ValueEnum.CLIENT_BE_ASYNCHRONOUS:
                        {
                            _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_SMARTPOLLING);
                        }
                        break;
                }
            }

            // Refresh Rate Private Client Bii Mapping to fixed 5, 10 & 50 seconds
            if (_uiPrivateRefreshRateFM.GetCurrentValue() == ValueEnum.CLIENT_BR_FAST)
            {
                _refreshRateFM.SetCurrentValue(5);
            }
            else if (_uiPrivateRefreshRateFM.GetCurrentValue() == ValueEnum.CLIENT_BR_MEDIUM)
            {
                _refreshRateFM.SetCurrentValue(10);
            }
            else if (_uiPrivateRefreshRateFM.GetCurrentValue() == ValueEnum.CLIENT_BR_NORMAL)
            {
                _refreshRateFM.SetCurrentValue(50);
            }

            else if (_uiPrivateRefreshRateFM.GetCurrentValue() == ValueEnum.CLIENT_BR_SYSTEM_MANAGED)
            {
                _bidiCommunicationFM.SetCurrentValue(ValueEnum.COMMON_BE_AUTOMATIC);                
            }
        }

        /// <summary>
        /// Publishes the client refresh option and subscribes to both client features; it returns
        /// true in every case.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // Configure Refresh Rate BiDi
            // Add Source Data Refresh Rate values

            List<ValueEnum> refreshList = new List<ValueEnum>();
            if (_refreshRateFM != null && _refreshRateFM.IsSupported())
            {
                // Stays invalid when the mode is not automatic and the interval is not 5, 10 or
                // 50, for example 30.
                ValueEnum privateDefaultRefreshRateValue = ValueEnum.EXT_VALUE_INVALID;
                if (_bidiCommunicationFM.GetCurrentValue() == ValueEnum.COMMON_BE_AUTOMATIC)
                {
                    privateDefaultRefreshRateValue = ValueEnum.CLIENT_BR_SYSTEM_MANAGED;
                }
                else
                {
                    if (_refreshRateFM.GetCurrentValue() == 5)
                    {
                        privateDefaultRefreshRateValue = ValueEnum.CLIENT_BR_FAST;
                    }
                    else if (_refreshRateFM.GetCurrentValue() == 10)
                    {
                        privateDefaultRefreshRateValue = ValueEnum.CLIENT_BR_MEDIUM;
                    }
                    else if (_refreshRateFM.GetCurrentValue() == 50)
                    {
                        privateDefaultRefreshRateValue = ValueEnum.CLIENT_BR_NORMAL;
                    }
                }
                refreshList.Add(ValueEnum.CLIENT_BR_FAST);
                refreshList.Add(ValueEnum.CLIENT_BR_MEDIUM);
                refreshList.Add(ValueEnum.CLIENT_BR_NORMAL);
                refreshList.Add(ValueEnum.CLIENT_BR_SYSTEM_MANAGED);

                // The supported list always holds all four refresh choices, whatever the current
                // default.
                sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.CLIENT_PS_DRIVER_REFRESH_INTERVAL), refreshList, privateDefaultRefreshRateValue, privateDefaultRefreshRateValue, false, true);
            }
            
            // Fetched after the option is added above; the handler is attached only if the manager
            // reports support.
            _uiPrivateRefreshRateFM = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.CLIENT_PS_DRIVER_REFRESH_INTERVAL));
            if (_uiPrivateRefreshRateFM != null && _uiPrivateRefreshRateFM.IsSupported())
            {
                _uiPrivateRefreshRateFM.CurrentValueChanged += UiPrivate_Bidi_CurrentValueChanged;
            }

            // Configure Bidi Communication
            _uiBidiCommunicationFM = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.CLIENT_BI_IS_BIDI));
            if (_uiBidiCommunicationFM != null && _uiBidiCommunicationFM.IsSupported())
            {
                _uiBidiCommunicationFM.CurrentValueChanged += Ui_BidiCommunication_CurrentValueChanged;
            }

            return true;
        }

        public void Dispose() { }

        private IUIServices _uiServices;
        /// <summary>
        /// The printer-side interval, which both directions of the refresh mapping read and write.
        /// </summary>
        private IIntegerFeatureManager _refreshRateFM;
        /// <summary>
        /// The client refresh choice; it is assigned only in IntegrateSourceData.
        /// </summary>
        private IOptionFeatureManager _uiPrivateRefreshRateFM;
        /// <summary>
        /// The client synchronous or asynchronous flag; it is assigned only in IntegrateSourceData.
        /// </summary>
        private IOptionFeatureManager _uiBidiCommunicationFM;
        /// <summary>
        /// The printer's bidi mode, which is read in every handler to detect the automatic mode.
        /// </summary>
        private IOptionFeatureManager _bidiCommunicationFM;
    }
}
