/*
 * Binds a dimension feature, a length with units, to the UI without caching it. Each read asks the
 * manager for a fresh DimensionClr, converts it to the requested units and decimal places, and
 * disposes it. SetCurrentValue writes only values that differ from the manager's. While the
 * manager's change notification is being re-raised as "CurrentValue", a flag makes SetCurrentValue
 * ignore writes from listeners. Activate announces the value and subscribes to value and
 * supported-values changes; the latter are announced as "DimensionRange", which views read through
 * GetRange.
 */
using CoreInterop;
using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    public class DimensionFeatureDataBinding : DataBindingBase
    {
        /// <summary>
        /// True only while the CurrentValueChanged handler raises "CurrentValue". A synchronous
        /// listener that writes back the value it was just told about is then ignored instead of
        /// reaching the manager again.
        /// </summary>
        private bool IsProcessingExternalChangeNotification = false;
        private IDimensionFeatureManager _featureManager;

        public DimensionFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
            : base(oFeatureIdentifierClr, uiServices)
        {
            if (oContext != null)
            {
                _featureManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
            }
            else
            {
                _featureManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(oFeatureIdentifierClr);
            }
        }

        /// <summary>
        /// Builds a DimensionClr from the value and units and compares it with the manager's
        /// current value using Equals. It writes only on a difference, and the log line shows the
        /// value being replaced. Both dimensions are released by the using blocks.
        /// </summary>
        public void SetCurrentValue(double value, DimensionClr.UnitsEnumClr units)
        {
            //Avoid reentrance issue between Voyager and V5
            if (IsProcessingExternalChangeNotification)
            {
                return;
            }
            using (DimensionClr opValue = new DimensionClr(value, units))
            {
                using (DimensionClr opValueCur = _featureManager.GetCurrentValue())
                {                    

                    if (!opValue.Equals(opValueCur))
                    {
                        using (new ObrefenExecutionContext(ExecutionContextEnum.PF1_TRACE_VERBOSE | ExecutionContextEnum.PF1_TRACE_INFO,
                            "Assigning '{0}' to '{1}'", opValueCur.DisplayString, (_featureManager != null ? _featureManager.GetFeature().DisplayString : "")))
                        {
                            _featureManager.SetCurrentValue(opValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DimensionClr is disposable, so it is released right after the conversion. Every call
        /// therefore reads the manager afresh.
        /// </summary>
        public double GetCurrentValue(DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            double val = 0;
            using (DimensionClr dim = _featureManager.GetCurrentValue())
            {
                val = dim.GetDoubleValue(units, decimalPlaces);
            }            
            return val;
        }

        public double GetDefaultValue(DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            double val = 0;
            using (DimensionClr dim = _featureManager.GetDefaultValue())
            {
                val = dim.GetDoubleValue(units, decimalPlaces);
            }
            return val;
        }

        /// <summary>
        /// This overload leaves the number of decimal places to GetStringValue's own default.
        /// </summary>
        public string GetCurrentValueAsString(DimensionClr.UnitsEnumClr units)
        {
            using (DimensionClr dim = _featureManager.GetCurrentValue())
            {
                return dim.GetStringValue(units);
            }
        }

        public string GetCurrentValueAsString(DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            using (DimensionClr dim = _featureManager.GetCurrentValue())
            {
                return dim.GetStringValue(units, decimalPlaces);
            }
        }

        /// <summary>
        /// Each capability bound is converted twice, differing only in the third argument. The
        /// lower result takes the larger of the two lower conversions and the upper result takes
        /// the smaller of the two upper ones. For example, lower conversions of 2.0 and 2.1 with
        /// upper conversions of 9.9 and 10.0 give (2.1, 9.9).
        /// </summary>
        public System.Tuple<double, double> GetRange(DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            System.Tuple<DimensionClr, DimensionClr> range = _featureManager.GetCapabilities();
            //max
            System.Tuple<double,double> maxRange = new System.Tuple<double, double>( range.Item1.GetDoubleValue(units, decimalPlaces, 0.99999),
                                                                                    range.Item2.GetDoubleValue(units, decimalPlaces, 0.99999));
            //min
            System.Tuple<double, double> minRange = new System.Tuple<double, double>(range.Item1.GetDoubleValue(units, decimalPlaces, 0.00000000),
                                                                                     range.Item2.GetDoubleValue(units, decimalPlaces, 0.00000000));

            System.Tuple<double, double> resultRange = new System.Tuple<double, double>((minRange.Item1 > maxRange.Item1 ? minRange.Item1 : maxRange.Item1), (minRange.Item2 < maxRange.Item2 ? minRange.Item2 : maxRange.Item2));


            // When both bounds from the zero-argument conversion are equal, that pair is used as
            // is. Merging could otherwise invert the range: lower conversions of 5.1 and 5.0 with
            // upper conversions of 5.1 and 5.0 would give (5.1, 5.0).
            if (minRange.Item1 == minRange.Item2)
            {
                resultRange = minRange;
            }

            // The capability tuple's dimensions are disposed here, after both conversions have
            // read them.
            range.Item1.Dispose();
            range.Item2.Dispose();

            return resultRange;
        }

        public bool IsSpecified()
        {
            return _featureManager.IsSpecified();
        }

        /// <summary>
        /// Both values are converted to whole micrometers, so a current value that rounds to the
        /// maximum at that precision counts as the maximum.
        /// </summary>
        public bool IsCurrentValueMaxValue()
        {
            double curVal = GetCurrentValue(DimensionClr.UnitsEnumClr.MICROMETERS, 0);
            double maxVal = _featureManager.GetCapabilities().Item2.GetDoubleValue(DimensionClr.UnitsEnumClr.MICROMETERS, 0);

            return curVal == maxVal;
        }

        public bool IsCurrentValueMinValue()
        {

            double curVal = GetCurrentValue(DimensionClr.UnitsEnumClr.MICROMETERS, 0);
            double minVal = _featureManager.GetCapabilities().Item1.GetDoubleValue(DimensionClr.UnitsEnumClr.MICROMETERS, 0);

            return curVal == minVal;
        }

        /// <summary>
        /// Logs the new specified state with the feature's display string, then forwards it to the
        /// manager.
        /// </summary>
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
            // An empty message passes through unchanged. A non-empty one becomes the localized
            // info-button text for this feature.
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


        /// <summary>
        /// Nothing is cached, so Activate only announces "CurrentValue", and bound views re-query
        /// GetCurrentValue.
        /// </summary>
        public override void Activate()
        {
            OnPropertyChanged("CurrentValue");
            RegisterForChangeEvents();
        }

        public override void Deactivate()
        {
            UnregisterForChangeEvents();
        }

        private void RegisterForChangeEvents()
        {
            _featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
            _featureManager.SupportedValuesChanged += _featureManager_SupportedValuesChanged;
        }

        /// <summary>
        /// A change in supported values is announced as "DimensionRange", so views re-query
        /// GetRange.
        /// </summary>
        private void _featureManager_SupportedValuesChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DimensionRange");
        }

        private void UnregisterForChangeEvents()
        {
            _featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
            _featureManager.SupportedValuesChanged -= _featureManager_SupportedValuesChanged;
        }

        private void _featureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // The flag brackets the notification, so SetCurrentValue calls made synchronously by
            // listeners return without writing.
            IsProcessingExternalChangeNotification = true;
            OnPropertyChanged("CurrentValue");
            IsProcessingExternalChangeNotification = false;
        }

        /// <summary>
        /// Reports false when no manager was found for the feature.
        /// </summary>
        public override bool IsSupported()
        {
            if (_featureManager == null)
                return false;

            return _featureManager.IsSupported();
        }
    }
}
