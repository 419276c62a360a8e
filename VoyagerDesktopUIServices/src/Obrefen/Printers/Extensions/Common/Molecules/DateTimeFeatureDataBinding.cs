/*
 * Holds a cached copy of a date-time feature's current value for the UI and keeps it in step with
 * the feature manager. The constructor resolves the manager and reads the first value. Activate
 * refreshes the cache, announces "CurrentValue" and subscribes to the manager's change event;
 * Deactivate unsubscribes. Writes through the CurrentValue property or SetCurrentValue reach the
 * manager only when the value differs. Restriction messages come back localized when they are
 * non-empty.
 */
using CoreInterop;
using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    public class DateTimeFeatureDataBinding : DataBindingBase
    {
        /// <summary>
        /// Cached value, refreshed by the constructor, by Activate and by the manager's
        /// CurrentValueChanged handler.
        /// </summary>
        private UtcTimeClr _currentValue;
        private IDateTimeFeatureManager _featureManager;

        public DateTimeFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
            : base(oFeatureIdentifierClr, uiServices)
        {
            if (oContext != null)
            {
                // With a context, the feature identifier is combined with it, so the manager
                // returned is the one for that context rather than the plain feature.
                _featureManager = _uiServices.GetFeatureManagerProvider().GetDateTimeFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
            }
            else
            {
                _featureManager = _uiServices.GetFeatureManagerProvider().GetDateTimeFeatureManager(oFeatureIdentifierClr);
            }

            if (_featureManager == null)
            {
                // Without a manager the cache stays at its default, and IsSupported and IsRequired
                // report false.
                return;
            }

            _currentValue = _featureManager.GetCurrentValue();    
        }

        public UtcTimeClr CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                // Only a value that != reports as different is written and announced, so assigning
                // the same value again writes nothing and raises nothing.
                if (_currentValue != value)
                {
                    _currentValue = value;
                    _featureManager.SetCurrentValue(_currentValue);

                    OnPropertyChanged("CurrentValue");
                }
            }
        }

        /// <summary>
        /// Unlike the property setter, this raises no PropertyChanged. It updates the cache and
        /// then writes inside a trace context that logs the new value and the feature's display
        /// string.
        /// </summary>
        public void SetCurrentValue(UtcTimeClr iNewValue)
        {
            if (_currentValue != iNewValue)
            {
                _currentValue = iNewValue;

                using (new ObrefenExecutionContext(ExecutionContextEnum.PF1_TRACE_VERBOSE | ExecutionContextEnum.PF1_TRACE_INFO,
                    "Assigning '{0}' to '{1}'", iNewValue.DisplayString, (_featureManager != null ? _featureManager.GetFeature().DisplayString : "")))
                {
                    _featureManager.SetCurrentValue(iNewValue);
                }
            }
        }
        /// <summary>
        /// Change events are only subscribed between Activate and Deactivate, so the value is
        /// re-read here to pick up changes made while inactive.
        /// </summary>
        public override void Activate()
        {
            _currentValue = _featureManager.GetCurrentValue();
            OnPropertyChanged("CurrentValue");
            RegisterForChangeEvents();
        }

        /// <summary>
        /// Each Activate adds one handler, so every Activate needs a matching Deactivate to leave
        /// no subscription behind.
        /// </summary>
        public override void Deactivate()
        {
            UnregisterForChangeEvents();
        }

        public bool IsSpecified()
        {
            return _featureManager.IsSpecified();
        }
        public void SetIsSpecified(bool isSpecified)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.PF1_TRACE_VERBOSE,
                   "Assigning '{0}' to '{1}'", isSpecified ? "<specified>" : "<unspecified>", (_featureManager != null ? _featureManager.GetFeature().DisplayString : "")))
            {
                _featureManager.SetIsSpecified(isSpecified);
            }
        }

        public override string GetCbrMessage()
        {

            string strMsg = _featureManager.GetCbrMessage();

            // An empty message is returned unchanged. A non-empty one is wrapped into the
            // localized info-button text for this feature.
            if (strMsg.Length > 0)
            {
                return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(this._oFeatureIdentifier, strMsg);
            }
            return strMsg;
        }

        public override string GetConfigRestrictionMessage()
        {
            string msg = _featureManager.GetConfigRestrictionMessage();

            if (msg.Length > 0)
            {
                return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(this._oFeatureIdentifier, msg);
            }
            return msg;
        }

        public override bool IsRequired()
        {
            if(_featureManager == null)
                return false;
            return _featureManager.IsRequired();
        }

        private void RegisterForChangeEvents()
        {
            _featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
        }

        private void UnregisterForChangeEvents()
        {
            _featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
        }

        /// <summary>
        /// Refreshes the cache from the manager and announces it, without writing anything back.
        /// </summary>
        private void _featureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            _currentValue = _featureManager.GetCurrentValue();
            OnPropertyChanged("CurrentValue");
        }

        public override bool IsSupported()
        {
            if (_featureManager == null)
                return false;

            return _featureManager.IsSupported();
        }
    }
}
