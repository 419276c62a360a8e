/*
 * Declares the main access point to the data model: getters for the feature manager provider,
 * source data integrator, transaction and feature services, utility objects and interop service
 * objects, together with setup calls, event and feature-change observer registration, print ticket
 * XML output, OK and cancel handling, and various printer, job and status-import operations. No
 * feature values are read here; they are reached through the returned feature manager provider. It
 * extends IDisposable.
 */
using System;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IDataModelManager : IDisposable
    {
        IDataModel GetDataModel();
        IFeatureManagerProvider GetFeatureManagerProvider();
        ISourceDataIntegrator GetSourceDataIntegrator();
        StringOverrideUtility GetStringOverrideUtility();
        ProductDataUtility GetProductDataUtility();
        string GetPrintTicketDisplayStringForValueEnum(DataModelIdsClr.ValueEnum eValue, string media);
        CoreInterop.DataModelManagerClr GetManagedDataModelManager();
        CoreInterop.IAnnotationServicesClr GetAnnotationServicesClr();
        CoreInterop.IStockLibraryServicesClr GetStockLibraryServicesClr();
        CoreInterop.ISpecialPagesServicesClr GetSpecialPagesServicesClr();
        CoreInterop.ISavedSettingsServicesClr GetSavedSettingsServicesClr();

        /// <summary>
        /// Reports success as a bool; the media size value and both DimensionClr arguments are
        /// plain parameters with no out or ref modifier.
        /// </summary>
        bool GetDimensionsCorrespondingToMediaSizeOptionValue(CoreInterop.ValueIdClr valueMediaSize, CoreInterop.DimensionClr xDimension, CoreInterop.DimensionClr yDimension);
        CoreInterop.ValueIdClr GetJobLevelEffectiveOutputSizeOption();
        void Initialize();
        void ReadyToUseDataModel();
        string GetXmlForUpdatedPrintTicket();
        ProductMimicUtility GetProductMimicUtility();
        ImageTransformUtility GetImageTransformUtility();
        JobNotesUtility GetJobNotesUtility();
        /// <summary>
        /// Same accessor as the parameterless overload, but with an IFeatureManagerProvider
        /// supplied by the caller.
        /// </summary>
        JobNotesUtility GetJobNotesUtility(IFeatureManagerProvider provider);
        ImageUtility GetImageUtility();
        ITransactionServices GetTransactionServices();
        IDataModelFeatureServices GetDataModelFeatureServices();
        /// <summary>
        /// Registers a delegate for one EventEnum value and returns the EventObserverClr; priority
        /// defaults to OBSERVER_PRIORITY_NORMAL_HIGH when omitted.
        /// </summary>
        CoreInterop.EventObserverClr RegisterForEvent(CoreInterop.EventObserverClr.EventObserverClrDelegate eventDelegate, ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority = ObserverEnumsClr.ObserverPriorityEnum.OBSERVER_PRIORITY_NORMAL_HIGH);
        /// <summary>
        /// Four overloads register a current-value observer for one feature: bare, with a priority,
        /// with a FeatureChangeEnum, or with both.
        /// </summary>
        CoreInterop.FeatureChangeObserverClr RegisterCurrentValueChangeObserver(CoreInterop.FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, CoreInterop.FeatureIdentifierClr featureIdentifierClr);
        CoreInterop.FeatureChangeObserverClr RegisterCurrentValueChangeObserver(CoreInterop.FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, CoreInterop.FeatureIdentifierClr featureIdentifierClr, ObserverEnumsClr.ObserverPriorityEnum ePriority);
		CoreInterop.FeatureChangeObserverClr RegisterCurrentValueChangeObserver(CoreInterop.FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, CoreInterop.FeatureIdentifierClr featureIdentifierClr, ObserverEnumsClr.FeatureChangeEnum eFeatureChange);
        CoreInterop.FeatureChangeObserverClr RegisterCurrentValueChangeObserver(CoreInterop.FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, CoreInterop.FeatureIdentifierClr featureIdentifierClr, ObserverEnumsClr.FeatureChangeEnum eFeatureChange, ObserverEnumsClr.ObserverPriorityEnum ePriority);

        void ResetToUserDefaults(bool notifyUserOnFailure);
        bool OnOk();
        void OnCancel();
        bool GetLDAPServerSettings();
        bool LaunchSmartESolutionsWebLink();
        bool IsSmartESolutionsThreadActive();
        void CancelSmartESolutionsThreadIfActive();
        bool DoesQueueUseLocalPort(string sQueueName);
        /// <summary>
        /// The suffix argument may be omitted and then defaults to null.
        /// </summary>
        void CreateCurrentSettingsDebugLogFile(string suffix = null);
        bool DeleteJob(string JobId);

        void ImportBELMERENDeviceStatus(string sBELMERENPayload);
        void ImportBELMERENJobStatus(string sBELMERENPayload);
    }
}
