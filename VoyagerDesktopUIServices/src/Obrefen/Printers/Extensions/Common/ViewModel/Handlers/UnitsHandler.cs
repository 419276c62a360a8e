/*
 * Supplies the units range string for StringRequest.UNITS_RANGE_IN_PARENS. The constructor
 * registers the handler with the string request manager, and IntegrateSourceData finds the system
 * measurement unit feature and subscribes to its changes. Each change then pushes a freshly loaded
 * string to listeners through NotifyListeners, and UpdateDisplayString serves the same string on
 * demand. Both paths need IntegrateSourceData to have set _unitsFeatureManager first.
 */
using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class UnitsHandler : IUIHandler, IStringRequestHandler
    {
        private IUIServices _uiServices;
        private StringRequestManager _stringRequestManager;
        IOptionFeatureManager _unitsFeatureManager;

        public UnitsHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
            _stringRequestManager = _uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.UNITS_RANGE_IN_PARENS, this);
        }

        private void Units_CurrentValueChanged(object sender, EventArgs e)
        {
            _stringRequestManager.NotifyListeners(StringRequest.UNITS_RANGE_IN_PARENS, GetUnitsRangeStringInParens());
        }

        private string GetUnitsRangeStringInParens()
        {
            // VAL_INCH selects the inches resource. Any other value, including an unspecified one,
            // selects the millimetre resource.
            if (_unitsFeatureManager.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.VAL_INCH)
                return _stringRequestManager.LoadString("IDS_INCHES_RANGE_IN_PARENS");
            else
                return _stringRequestManager.LoadString("IDS_MM_RANGE_IN_PARENS");
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _unitsFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FEAT_SYSTEM_MEASUREMENT_UNIT));
            // Returns false and subscribes nothing when the feature is missing or unsupported.
            if (_unitsFeatureManager != null && _unitsFeatureManager.IsSupported())
            {
                _unitsFeatureManager.CurrentValueChanged += Units_CurrentValueChanged;
                return true;
            }
            return false;
        }

        public void Dispose()
        { }

        #region IStringRequestHandler
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // Other requests trip the debug assert and are still rejected below, leaving the
            // display string untouched.
            ObrefenDebug.Assert(stringData.Request == StringRequest.UNITS_RANGE_IN_PARENS);
            if (stringData.Request != StringRequest.UNITS_RANGE_IN_PARENS)
                return false;
            string unitsRangeInParentheses = GetUnitsRangeStringInParens();
            // An empty loaded string counts as not handled, so the existing display string is
            // kept.
            if (unitsRangeInParentheses.Length > 0)
            {
                stringData.SetDisplayString(unitsRangeInParentheses);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests tied to a feature and value are never handled here.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
        {
            return false;
        }
        #endregion
    }
}
