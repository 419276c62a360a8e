/*
 * Ties the notification-sound feature to three job notification features: when one of them is set
 * to notify, the sound is switched on, and when all of them are set to not notify, it is switched
 * off. IntegrateSourceData looks up the four feature managers through the UI services and
 * subscribes one shared change handler to each supported notification feature. The sound feature
 * itself is only written, never watched, so changing it directly triggers nothing here.
 */
using System;

using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Data;

using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class JobNotificationHandler : IUIHandler, IDisposable
    {
        #region local variables
        /// <summary>
        /// UI Services object used for accessing helper UI services 
        /// </summary>
        protected IUIServices _uiServices;

        #region features
        /// <summary>
        /// Feature Manager for Notify When Completed With Setup Changes
        /// </summary>
        IOptionFeatureManager _notifyCompletedButAlteredJobsFeatureManager;

        /// <summary>
        /// Feature Manager for Notify When Completed 
        /// </summary>
        IOptionFeatureManager _notifyCompletedJobsFeatureManager;

        /// <summary>
        /// Feature Manager for Notify When Failed or Cancelled
        /// </summary>
        IOptionFeatureManager _notifyFailedOrCancelledJobsFeatureManager;

        /// <summary>
        /// Feature Manager for Notification Alert Tone
        /// </summary>
        IOptionFeatureManager _notifyAlertToneFeatureManager;

        #endregion features

        #endregion local variables

        /// <summary>
        /// Only stores the services; feature managers are looked up in IntegrateSourceData.
        /// </summary>
        public JobNotificationHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        #region IUIHandler
        /// <summary>
        /// Managers come from _uiServices.GetFeatureManagerProvider(), not from the
        /// featureManagerProvider argument. Always returns true, even when none of the features
        /// exist.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _notifyCompletedButAlteredJobsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager
              (new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_COMPLETION_NOTIFICATION));

            _notifyCompletedJobsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager
             (new FeatureIdentifierClr(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED));

            _notifyFailedOrCancelledJobsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager
            (new FeatureIdentifierClr(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED_WITH_ERROR));

            _notifyAlertToneFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager
         (new FeatureIdentifierClr(FeatureEnum.FEAT_NOTIFICATION_SOUND));

            // Missing or unsupported notification features get no handler, so their values never
            // move the sound setting.
            if ((_notifyCompletedButAlteredJobsFeatureManager != null) &&
          (_notifyCompletedButAlteredJobsFeatureManager.IsSupported()))
            {
                _notifyCompletedButAlteredJobsFeatureManager.CurrentValueChanged += Feature_CurrentValueChanged;
            }

            if ((_notifyCompletedJobsFeatureManager != null) &&
             (_notifyCompletedJobsFeatureManager.IsSupported()))
            {
                _notifyCompletedJobsFeatureManager.CurrentValueChanged += Feature_CurrentValueChanged;
            }

            if ((_notifyFailedOrCancelledJobsFeatureManager != null) &&
            (_notifyFailedOrCancelledJobsFeatureManager.IsSupported()))
            {
              _notifyFailedOrCancelledJobsFeatureManager.CurrentValueChanged += Feature_CurrentValueChanged;
            }

            return true;
        }

        /// <summary>
        /// Handles changes to any of the three notification features; sender is the manager whose
        /// value changed.
        /// </summary>
        void Feature_CurrentValueChanged(object sender, EventArgs e)
        {
            // The sender's value is compared against all three notify values, so whichever feature
            // was switched on, the sound becomes NOTIFY_SOUND if that feature is supported.
            IOptionFeatureManager source = sender as IOptionFeatureManager;
            //If any one of the job notification feature is set to user selected other than "none",
            //  set the value of notification sound to default, if the feature is supported.
            if ((source.GetCurrentValue() == ValueEnum.NOTIFY_COMPLETION_CHANGE) ||
                (source.GetCurrentValue() == ValueEnum.NOTIFY_COMPLETED) ||
                (source.GetCurrentValue() == ValueEnum.NOTIFY_ERROR))
            {
                if ((_notifyAlertToneFeatureManager != null) &&
                    (_notifyAlertToneFeatureManager.IsSupported()))
                {
                    _notifyAlertToneFeatureManager.SetCurrentValue(ValueEnum.NOTIFY_SOUND);
                }
            }
            //Otherwise, set the value of notification sound to none, if the feature is supported.
            else if (((_notifyCompletedButAlteredJobsFeatureManager == null) || (_notifyCompletedButAlteredJobsFeatureManager.GetCurrentValue() == ValueEnum.NOT_NOTIFY_COMPLETION_CHANGE)) &&
                     ((_notifyCompletedJobsFeatureManager == null) || (_notifyCompletedJobsFeatureManager.GetCurrentValue() == ValueEnum.NOT_NOTIFY_COMPLETED)) &&
                     ((_notifyFailedOrCancelledJobsFeatureManager == null) || (_notifyFailedOrCancelledJobsFeatureManager.GetCurrentValue() == ValueEnum.NOT_NOTIFY_ERROR)) &&
                     (_notifyAlertToneFeatureManager != null) && (_notifyAlertToneFeatureManager.IsSupported()))
                {
                    // Example: completed is NOTIFY_COMPLETED and errors changes to
                    // NOT_NOTIFY_ERROR. The sender's value is not a notify value, but the
                    // completed check fails, so the sound keeps its current value. A null
                    // notification manager counts as not notifying.
                    _notifyAlertToneFeatureManager.SetCurrentValue(ValueEnum.NOTIFY_WITHOUT_SOUND);
                }
        }
        #endregion IUIHandler

        /// <summary>
        /// Release resource
        /// </summary>
        public void Dispose()
        {
           
        }
        
    }

}
