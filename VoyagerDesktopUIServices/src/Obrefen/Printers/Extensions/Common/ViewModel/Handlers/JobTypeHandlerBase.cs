/*
 * Caches the printer feature managers that relate to job type and supplies display strings for
 * passcode ranges and personal print. The constructor registers the handler for three string
 * requests. IntegrateSourceData looks up the job-type option manager and subscribes to its value
 * changes. It then fills protected fields with save-name, secure-saved-job, mailbox, save-location
 * and disposition managers, depending on which job types the capabilities list. A change of job
 * type to VALUE_7893 resets the hold-until time to midnight UTC unless the user set a delay time.
 * The two UpdateDisplayString overloads build the text for the registered requests.
 */
using System;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class JobTypeHandlerBase : IUIHandler, IDisposable, IStringRequestHandler
    {
        public const string USE_DOCUMENT_NAME_FOR_JOB = "UseDocumentNameForJob";

        protected IUIServices _uiServices;
        protected IPrinterPropertyBag _userProperties;

        protected IStringFeatureManager _saveNameFeature;
        protected IIntegerFeatureManager _mailboxFeature;
        protected IOptionFeatureManager _saveLocationFeature;
        protected IIntegerFeatureManager _uiMailboxFeature;
        protected IOptionFeatureManager _saveDisposition;
        protected IBooleanFeatureManager _secureSavedJobFeature;
        protected IOptionFeatureManager _jobTypeFeatureManager;
        /// <summary>
        /// Holds the printer's mailbox number only when that feature is specified; otherwise it
        /// keeps its default of 0.
        /// </summary>
        protected int _mailboxFolder;
        /// <summary>
        /// When true, job-type changes leave the hold-until time as it is.
        /// </summary>
        protected bool _isDelayPrintTimeSetByUser;

        public JobTypeHandlerBase(IUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
            // Each request registered here is answered by one of the UpdateDisplayString
            // overloads. The first handles the two passcode ranges and the second handles
            // PERSONAL_PRINT. Each overload asserts on any other request.
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.SECURE_PRINT_PASSCODE_RANGE, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.SAVED_JOB_PASSCODE_RANGE, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.PERSONAL_PRINT, this);
        }

        /// <summary>
        /// Accepts without any validation.
        /// </summary>
        public Boolean OnOk()
        {
            return true;
        }

        #region Private

        /// <summary>
        /// Attached in IntegrateSourceData, so it runs on every current-value change of the
        /// job-type feature after integration.
        /// </summary>
        private void JobTypeFeatureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_jobTypeFeatureManager.GetCurrentValue() == ValueEnum.VALUE_7893 && !_isDelayPrintTimeSetByUser)
            {
                var dateTimeMgr = _uiServices.GetFeatureManagerProvider().GetDateTimeFeatureManager(
                    new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_HOLD_UNTIL_TIME));

                // Without a date-time manager for the hold-until feature, no default time is set.
                if (dateTimeMgr != null)
                {
                    //Default time will be 12:00:00 AM
                    var jobStartTime = new UtcTimeClr();
                    jobStartTime.SetUtcHoursAndMinutes(0, 0);
                    dateTimeMgr.SetCurrentValue(jobStartTime);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns true on every path. Its real effect is filling the cached manager fields and
        /// attaching the job-type change handler.
        /// </summary>
        public virtual Boolean IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,
            IFeatureManagerProvider featureManagerProvider)
        {
            _jobTypeFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_TYPE));

            // If job type is missing or unsupported, no manager is cached and the fields stay
            // null.
            if (_jobTypeFeatureManager != null && _jobTypeFeatureManager.IsSupported())
            {
                _jobTypeFeatureManager.CurrentValueChanged += JobTypeFeatureManager_CurrentValueChanged;
                IList<ValueEnum> jobTypes = _jobTypeFeatureManager.GetCapabilities();
                
                // Every matching entry reassigns its managers. Both branches fetch the same
                // save-name and secure-saved-job identifiers, so their results do not depend on
                // order. For capabilities [VALUE_7895, VALUE_7898], the mailbox managers come from
                // the first entry and save location and disposition from the second.
                for (int i = 0; i < jobTypes.Count; i++)
                {
                    if (jobTypes[i] == ValueEnum.VALUE_7895)
                    {
                        _saveNameFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(
                            new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, 0,
                                FeatureEnum.FEAT_SAVE_NAME));

                        _secureSavedJobFeature = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(
                                 new FeatureIdentifierClr(FeatureEnum.FEAT_SECURE_SAVED_JOB));

                        _mailboxFeature = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, 0,
                                FeatureEnum.FEAT_SAVE_LOCATION_MAILBOX_NUMBER));
                        // The UI mailbox feature is added only when the printer's mailbox-number
                        // feature exists and is supported.
                        if (_mailboxFeature != null && _mailboxFeature.IsSupported())
                        {
                            Tuple<Int32, Int32> capabilities = _mailboxFeature.GetCapabilities();
                            // Registers the UI mailbox number as supported, using the lower bound
                            // as the default and the whole tuple as the range. For capabilities
                            // (1, 100), the default is 1 and the range is 1 to 100.
                            sourceDataIntegrator.AddIntegerFeatureAsSupported(
                                new FeatureIdentifierClr(FeatureEnum.FEAT_UI_SAVE_LOCATION_MAILBOX_NUMBER),
                                capabilities.Item1,
                                capabilities);

                            //The default  mailbox is the one selected in the Service UI, hence we need to check if the mailbox is specified.
                            _uiMailboxFeature =
                                _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(
                                    new FeatureIdentifierClr(FeatureEnum.FEAT_UI_SAVE_LOCATION_MAILBOX_NUMBER));

                            // An unspecified printer mailbox leaves the UI copy unspecified too,
                            // so its lower-bound default is not treated as a selection.
                            if (!_mailboxFeature.IsSpecified())
                            {
                                _uiMailboxFeature.SetIsSpecified(false);
                            }
                            else
                            {
                                _mailboxFolder = _mailboxFeature.GetCurrentValue();
                            }
                        }
                    }
                    else if (jobTypes[i] == ValueEnum.VALUE_7900 || jobTypes[i] == ValueEnum.VALUE_7898)
                    {
                        _saveNameFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(
                            new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, 0,
                                FeatureEnum.FEAT_SAVE_NAME));

                        _secureSavedJobFeature = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(
                                 new FeatureIdentifierClr(FeatureEnum.FEAT_SECURE_SAVED_JOB));

                        _saveLocationFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                            new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, 0,
                                FeatureEnum.FEAT_SAVE_LOCATION));

                        _saveDisposition = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                            new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_DISPOSITION));
                    }
                }
            }
            else
            {
                return true;
            }

            return true;
        }

        #region Implements: IStringRequestHandler

        /// <summary>
        /// Answers the two passcode-range requests by reading the minimum and maximum lengths from
        /// the matching password feature's capabilities.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            IStringFeatureManager featureManager;
            if (stringData.Request == StringRequest.SECURE_PRINT_PASSCODE_RANGE)
            {
                // A secure print passcode reads the job password feature. A saved-job passcode
                // reads the save password under the save disposition's save info.
                featureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_PASSWORD));
            }
            else if (stringData.Request == StringRequest.SAVED_JOB_PASSCODE_RANGE)
            {
                featureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, FeatureEnum.FEAT_SAVE_PASSWORD));
            }
            else
            {
                ObrefenDebug.Assert(false, "Unhandled StringRequest: " + stringData.Request.ToString());
                // Returning false tells the caller this request was not handled.
                return false;
            }

            // When the password feature is absent, no display string is set, yet the method still
            // returns true.
            if (featureManager != null)
            {
                Tuple<Int32, Int32> passcodeRange = featureManager.GetCapabilities();
                // Equal bounds use the fixed-length resource with one argument, so (4, 4) formats
                // with 4. Otherwise the range resource gets both bounds, so (4, 8) formats with 4
                // and 8.
                if (passcodeRange.Item1 == passcodeRange.Item2)
                {
                    stringData.SetDisplayString(String.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_FIXED_RANGE_WITH_DIGITS"), passcodeRange.Item1));
                }
                else
                {
                    stringData.SetDisplayString(String.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_RANGE_WITH_DIGITS"), passcodeRange.Item1, passcodeRange.Item2));
                }
            }
            return true;
        }

        /// <summary>
        /// Update displayString
        /// </summary>
        /// <param name="stringRequestManager"></param>
        /// <param name="stringData"></param>
        /// <param name="feature"></param>
        /// <param name="value"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, Common.Data.DisplayContext context)
        {
            // Only PERSONAL_PRINT is handled here. The feature, value and context arguments matter
            // only for choosing the summary form.
            if (stringData.Request == StringRequest.PERSONAL_PRINT)
            {
                if (context == DisplayContext.SUMMARY)
                {
                    IStringFeatureManager manager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_CURRENT_USER_NAME));
                    if (manager != null && manager.IsSupported())
                    {
                        // In the summary view the text becomes the loaded base string, then ": ",
                        // then the current user name, provided the user-name feature is supported.
                        stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true) + ": " + manager.GetCurrentValue());
                        return true;
                    }
                }
                // Outside the summary context, or without a supported user-name feature, only the
                // base string is shown.
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }
            // Any other request asserts in debug builds and returns false, marking it unhandled.
            ObrefenDebug.Assert(false, "Unhandled StringRequest: " + stringData.Request.ToString());
            return false;
        }

        #endregion



        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
