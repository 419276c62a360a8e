/*
 * Wraps a DataModelManagerClr and a DataModelInstanceClr behind six service interfaces, and the
 * object is its own data model, source data integrator, transaction service and feature service.
 * Most members forward to m_DataModelManagerClr without checking it for null, so the protected
 * fields must be filled before they are used. The Add…AsSupported methods register a feature with
 * the manager and then write its values into current, default or supplemental default settings.
 * Lifecycle steps and utility getters are abstract and left to a derived class. Dispose releases
 * the feature manager provider, the data model instance, each data source and finally the
 * execution context, nulling each field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using CoreInterop;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Model
{
    #region DataModelManagerDesktopBase
    /// <summary>
    /// GetDataModel, GetSourceDataIntegrator, GetTransactionServices and
    /// GetDataModelFeatureServices all return this, so a caller holding any of those interfaces
    /// works on the same fields and the same manager.
    /// </summary>
    public abstract class DataModelManagerDesktopBase : IDataModelManager, IDisposable, IDataModel, ISourceDataIntegrator, ITransactionServices, IDataModelFeatureServices
    {
        #region Protected Fields
        /// <summary>
        /// This class never assigns it, but Dispose disposes it last, after every data source.
        /// </summary>
        protected ObrefenExecutionContext                 _DataModelExecutionContext;
        /// <summary>
        /// Built lazily by GetFeatureManagerProvider from m_DataModelManagerClr. Dispose disposes
        /// it and sets it to null.
        /// </summary>
        protected VDFeatureManagerProvider              _featureManagerProvider;
        protected DriverPropertyBagDataSourceClr        m_DriverPropertyBagDataSourceClr; // Driver properties (VDM driver, VUI driver, 2-byte/One-Byte protocols)
        protected QueuePropertyBagDataSourceClr         m_QueuePropertyBagDataSourceClr;  // Queue properties (Device IP, Port number local destination field)
        protected ApplicationContextDataSourceClr       m_ApplicationContextDataSourceClr;// Application Context (whether current UI is show UI, running under VDM, job alteration UI, VCM, etc)
        protected EnvironmentDataSourceClr              m_EnvironmentDataSourceClr;       // Information about the environment: locale, number of bytes per character (UTF-8 = 1 bytePerChar, UTF-16 = 2 bytes per char) to be used for the output
        protected UserPropertiesDataSourceClr           m_UserPropertiesDataSourceClr;    // Some tweaks for old VUI settings (e.g. to behave like version 3.10 for features that change in behavior in VUI 3.11)
        protected OverriddenDefaultsDataSourceClr       m_OverriddenDefaultsDataSourceClr;// Temporary defaults that override any other default source (including, CWIN user defaults or VDM device defaults, but not hard codes defaults). This data source will revert to hard code defaults when the defaults are reset.
        protected AnnotationDataSourceClr               m_AnnotationDataSourceClr;        // Temporary settings for program/job/printer annotations. This data source will be cleared when the defaults are reset.
        /// <summary>
        /// Like the other data source fields, Dispose disposes it and sets it to null.
        /// </summary>
        protected SavedSettingsDataSourceClr            m_SavedSettingsDataSourceClr;
        /// <summary>
        /// The only data source this class creates itself, in AddApplicationConstraintDataSource.
        /// It stays null if the resource cannot be read.
        /// </summary>
        protected ApplicationConstraintDataSourceClr    m_ApplicationConstraintDataSourceClr;
        /// <summary>
        /// Used directly by the device status and queue methods below. Only
        /// IsSmartESolutionsThreadActive checks it for null first.
        /// </summary>
        protected DeviceStatusDataSourceClr             m_DeviceStatusDataSourceClr;
        protected CbrThreadedBidiDataSourceClr          m_CbrThreadedBidiDataSourceClr;
        protected DeviceCapabilityDataSourceClr         m_DeviceCapabilityDataSourceClr;    // Provides SNMP codes constructed by the server based on features supported
        protected JobStatusDataSourceClr                m_JobStatusDataSourceClr;           // Job status (records job history status information)

        /// <summary>
        /// Dispose disposes this and nulls m_DataModelManagerClr at the same time, so the manager
        /// is not used after the instance has gone.
        /// </summary>
        protected DataModelInstanceClr              m_DataModelInstanceClr;
        /// <summary>
        /// The target of almost every forwarding method here. It is also returned directly as the
        /// annotation, special pages and saved settings services, so it implements those interfaces
        /// itself.
        /// </summary>
        protected DataModelManagerClr               m_DataModelManagerClr;

        /// <summary>
        /// Optional: GetXmlForUpdatedPrintTicket falls back to an empty string when it is null.
        /// </summary>
        protected PrintTicketDataSourceClr          m_PrintTicketDataSourceClr;
        protected XmlConfigDataSourceClr            m_XmlConfigDataSourceClr;

        /// <summary>
        /// Backing fields for the abstract Get…Utility methods. Nothing in this class assigns or
        /// disposes them.
        /// </summary>
        protected ProductMimicUtility               m_ProductMimicUtility;
        protected ProductDataUtility                m_ProductDataUtility;
        protected ImageTransformUtility             m_ImageTransformUtility;
        protected JobNotesUtility                   m_JobNotesUtility;
        protected ImageUtility                      m_ImageUtility;
        protected StringOverrideUtility             m_StringOverrideUtility;
        #endregion

        public abstract ProductMimicUtility     GetProductMimicUtility();
        public abstract ProductDataUtility      GetProductDataUtility();
        public abstract ImageTransformUtility   GetImageTransformUtility();
        public abstract JobNotesUtility         GetJobNotesUtility();

        /// <summary>
        /// Overload that lets the caller supply the feature manager provider instead of using the
        /// one from GetFeatureManagerProvider.
        /// </summary>
        public abstract JobNotesUtility GetJobNotesUtility(IFeatureManagerProvider provider);

        public abstract ImageUtility            GetImageUtility();
        public abstract StringOverrideUtility GetStringOverrideUtility();
        /// <summary>
        /// None of these lifecycle steps is called from this class, so their order is up to the
        /// caller and the derived class.
        /// </summary>
        public abstract void    Initialize();
        public abstract void    ReadyToUseDataModel();
        public abstract bool    OnOk();
        public abstract void    OnCancel();

        /// <summary>
        /// These forwarders return the wrapped manager, or one of its interfaces, without a null
        /// check. After Dispose they return null or throw.
        /// </summary>
        public DataModelManagerClr GetManagedDataModelManager() { return this.m_DataModelManagerClr; }
        public IAnnotationServicesClr GetAnnotationServicesClr() { return this.m_DataModelManagerClr; }
        public ISpecialPagesServicesClr GetSpecialPagesServicesClr() { return this.m_DataModelManagerClr; }
        /// <summary>
        /// Unlike its neighbours, this asks the manager for a separate stock library object instead
        /// of returning the manager as the interface.
        /// </summary>
        public IStockLibraryServicesClr GetStockLibraryServicesClr() { return this.m_DataModelManagerClr.GetStockLibraryServices(); }
        public ISavedSettingsServicesClr GetSavedSettingsServicesClr() { return this.m_DataModelManagerClr; }
        /// <summary>
        /// The two DimensionClr arguments are passed straight through to the manager, and the bool
        /// result is whatever the manager returns.
        /// </summary>
        public bool GetDimensionsCorrespondingToMediaSizeOptionValue(ValueIdClr valueMediaSize, DimensionClr xDimension, DimensionClr yDimension) { return this.m_DataModelManagerClr.GetDimensionsCorrespondingToMediaSizeOptionValue(valueMediaSize, xDimension, yDimension); }
        public ValueIdClr GetJobLevelEffectiveOutputSizeOption() { return this.m_DataModelManagerClr.GetJobLevelEffectiveOutputSizeOption(); }

        /// <summary>
        /// Returns an empty string rather than null when no print ticket data source exists, so
        /// callers can use the result without a null check.
        /// </summary>
        public string GetXmlForUpdatedPrintTicket()
        {
            if ( this.m_PrintTicketDataSourceClr != null )
            {
                return m_PrintTicketDataSourceClr.GetXmlForUpdatedPrintTicket();
            }

            return "";
        }

        #region Protected Methods
        /// <summary>
        /// Loads the constraint text from an application resource, wraps it in a data source and
        /// adds that source to the data model instance. Any exception, from a missing resource to a
        /// failed add, is caught and ignored, and the data model then runs without the constraint
        /// source.
        /// </summary>
        protected void AddApplicationConstraintDataSource()
        {
            try
            {
                // The stream is fetched inside the try, so a failure to load WPF or the resource
                // ends in the catch below.
                StreamReader oStreamReader = new StreamReader(GetApplicationConstraintsStream());

                string sApplicationConstraints = oStreamReader.ReadToEnd();

                // The whole XCF text is handed to the data source as a single string.
                this.m_ApplicationConstraintDataSourceClr = new ApplicationConstraintDataSourceClr(sApplicationConstraints);

                // Add ApplicationConstraint data source
                this.m_DataModelInstanceClr.AddDataSourceClr(this.m_ApplicationConstraintDataSourceClr);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Apart from AddApplicationConstraintDataSource, so that where WPF can't be loaded (the
        /// tests under Mono) its catch takes the failure as it takes a missing resource.
        /// </summary>
        private static Stream GetApplicationConstraintsStream()
        {
            // The relative URI is resolved against the running WPF Application's resources, so
            // this only works where such an application is available.
            StreamResourceInfo oStreamResourceInfo = Application.GetResourceStream(new Uri("ApplicationConstraints\\ApplicationConstraints.xcf", UriKind.RelativeOrAbsolute));
            return oStreamResourceInfo.Stream;
        }
        #endregion

        #region IDataModelManager
        #region IDataModel
        /// <summary>
        /// Returns this object itself, not a separate data model.
        /// </summary>
        public IDataModel GetDataModel()
        {
            return this;
        }
        #endregion

        #region IFeatureManagerProvider

        /// <summary>
        /// Creates the provider on first use from the current manager, and later calls return the
        /// same object. This is not synchronized, so calls from several threads at once could
        /// create more than one provider.
        /// </summary>
        public IFeatureManagerProvider GetFeatureManagerProvider()
        {
            if (_featureManagerProvider == null)
            {
                _featureManagerProvider = new VDFeatureManagerProvider(m_DataModelManagerClr);
            }

            return _featureManagerProvider;
        }

        #endregion

        #region IDataSourceIntegrator
        public ISourceDataIntegrator GetSourceDataIntegrator()
        {
            return this;
        }
        #endregion

        #region ITransactionServices
        public ITransactionServices GetTransactionServices()
        {
            return this;
        }
        #endregion

        #region IDataModelFeatureServices
        public IDataModelFeatureServices GetDataModelFeatureServices()
        {
            return this;
        }
        #endregion

        /// <summary>
        /// Registers on the manager for a whole event rather than for one feature. The default
        /// priority is the lowest.
        /// </summary>
        public EventObserverClr RegisterForEvent(EventObserverClr.EventObserverClrDelegate eventDelegate, ObserverEnumsClr.EventEnum eEvent, ObserverPriorityEnum ePriority = ObserverPriorityEnum.E_OBSERVER_PRIORITY_LOWEST)
        {
            return this.m_DataModelManagerClr.RegisterObserver(eventDelegate, eEvent, ePriority);
        }

        /// <summary>
        /// All four overloads watch the E_FI_SETTINGS_ACTIVE settings for the given feature. They
        /// differ only in whether a change kind and a priority are passed on to the manager.
        /// </summary>
        public FeatureChangeObserverClr RegisterCurrentValueChangeObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, FeatureIdentifierClr featureIdentifierClr)
        {
            return this.m_DataModelManagerClr.RegisterObserver(featureObserver, SettingsEnum.E_FI_SETTINGS_ACTIVE, featureIdentifierClr);
        }

        public FeatureChangeObserverClr RegisterCurrentValueChangeObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, FeatureIdentifierClr featureIdentifierClr, ObserverPriorityEnum ePriority)
        {
            return this.m_DataModelManagerClr.RegisterObserver(featureObserver, SettingsEnum.E_FI_SETTINGS_ACTIVE, featureIdentifierClr, ePriority);
        }

        public FeatureChangeObserverClr RegisterCurrentValueChangeObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, FeatureIdentifierClr featureIdentifierClr, FeatureChangeEnum eFeatureChange)
        {
            return this.m_DataModelManagerClr.RegisterObserver(featureObserver, SettingsEnum.E_FI_SETTINGS_ACTIVE, featureIdentifierClr, eFeatureChange);
        }

        public FeatureChangeObserverClr RegisterCurrentValueChangeObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate featureObserver, FeatureIdentifierClr featureIdentifierClr, FeatureChangeEnum eFeatureChange, ObserverPriorityEnum ePriority)
        {
            return this.m_DataModelManagerClr.RegisterObserver(featureObserver, SettingsEnum.E_FI_SETTINGS_ACTIVE, featureIdentifierClr, eFeatureChange, ePriority);
        }

        /// <summary>
        /// A null suffix picks the manager's overload without a suffix. An empty string is still
        /// passed on as a suffix.
        /// </summary>
        public void CreateCurrentSettingsDebugLogFile(string suffix = null)
        {
            if (suffix == null)
            {
                this.m_DataModelManagerClr.CreateCurrentSettingsDebugLogFile();
            }
            else
            {
                this.m_DataModelManagerClr.CreateCurrentSettingsDebugLogFile(suffix);
            }
        }

        /// <summary>
        /// The base version only raises a debug assertion and changes nothing, so an application
        /// that supports resetting to user defaults must override it.
        /// </summary>
        public virtual void ResetToUserDefaults(bool notifyUserOnFailure)
        {
            ObrefenDebug.Assert(false, "ResetToUserDefaults() not implemented for this application!");
        }
        #endregion

        #region ISourceDataIntegrator
        /// <summary>
        /// With initialValueIsCurrentValue true, eDefaultValue goes into the default settings, and
        /// also into factory defaults when overridden defaults are active, and then eCurrentValue
        /// goes into current settings. With false, only the supplemental defaults receive
        /// eDefaultValue and eCurrentValue is ignored. For example, with false, true and overridden
        /// defaults active, the flow is: add the feature, write the default to the defaults, switch
        /// to factory defaults, write it again, restore, then write the current value.
        /// </summary>
        public void AddOptionFeatureAsSupported(FeatureIdentifierClr feature, List<ValueEnum> values, ValueEnum eDefaultValue, ValueEnum eCurrentValue, bool isRequired, bool initialValueIsCurrentValue)
        {
            // The execution context lives for the whole body and is disposed at the closing brace,
            // even if a step throws.
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddOptionFeatureAsSupported(feature, values, isRequired);

                if (initialValueIsCurrentValue)
                {
                    // Only a debug check: execution goes on to write the values whatever the
                    // result.
                    ObrefenDebug.Assert(!feature.IsDescendantOfListOfValues(),
                                        "Setting an initial value that is a descendant of a 1setOf/ListOfValues setting in Current Settings is typically an error. " +
                                        "We don't expect a 1setOf value descendant to be created by default. " +
                                        "Doing so may cause issues, such as creating a Page Exception entry by default. " +
                                        "This has been seen in the past as a result of inappropriately passing 'true' for the the initialValueIsCurrentValue parameter in the interop layer methods, AddOptionFeatureAsSupported() or AddFeatureAsSupported(): " + feature.DisplayString);

                    // The feature must resolve to an OptionFeatureRefClr. Otherwise the as-cast
                    // yields null and the next call throws. The using block disposes the ref after
                    // each write.
                    using (OptionFeatureRefClr optionFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromDefaultSettings(feature) as OptionFeatureRefClr)
                    {
                        optionFeatureRefClr.SetCurrentOptionValue(eDefaultValue);
                    }

                    // if fx defaults are overridden, need to set fx defaults as before. but WITHOUT actually overriding the overridden in USER defaults.
                    if (this.m_DataModelManagerClr.TemporarilyMakeFactoryDefaultsActiveIfOverriddenDefaultsActive())
                    {
                        using (OptionFeatureRefClr optionFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromDefaultSettings(feature) as OptionFeatureRefClr)
                        {
                            optionFeatureRefClr.SetCurrentOptionValue(eDefaultValue);
                        }

                        // Must follow the factory default write. Without it, factory defaults
                        // would stay active in place of the overridden defaults.
                        this.m_DataModelManagerClr.RestoreOverriddenDefaultsAsActiveDefaults();
                    }

                    // The current value is written last, to the managed (current) ref, after both
                    // default writes.
                    using (OptionFeatureRefClr optionFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as OptionFeatureRefClr)
                    {
                        optionFeatureRefClr.SetCurrentOptionValue(eCurrentValue);
                    }
                }
                else
                {
                    // In this branch the current settings are not touched, so a feature added this
                    // way takes its current value from elsewhere.
                    using (OptionFeatureRefClr optionFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(feature) as OptionFeatureRefClr)
                    {
                        optionFeatureRefClr.SetCurrentOptionValue(eDefaultValue);
                    }
                }
            }
        }

        /// <summary>
        /// Always throws: this desktop manager offers no way to add or replace options on an
        /// existing feature.
        /// </summary>
        public void AddOptionsAsSupported(FeatureIdentifierClr feature, List<ValueEnum> values, bool replaceOptions = false)
        {
            throw new NotImplementedException("Not implemented for the desktop!");
        }

        /// <summary>
        /// When fIsSpecified is false, currentValue is ignored and only the specified flag is
        /// cleared. When it is true, the string is stored as a UTF-8 buffer before the flag is set.
        /// </summary>
        public void AddBytesFeatureAsSupported(FeatureIdentifierClr feature, string currentValue, bool fIsSpecified)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (BytesFeatureRefClr managedBytesFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as BytesFeatureRefClr)
                {
                    if (fIsSpecified)
                    {
                        managedBytesFeatureRefClr.SetCurrentBytesValueWithStringToUtf8Buffer(currentValue);
                        managedBytesFeatureRefClr.SetIsSpecified(true);
                    }
                    else
                    {
                        managedBytesFeatureRefClr.SetIsSpecified(false);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but the supported range and the allowed characters are set
        /// whether or not the value is specified.
        /// </summary>
        public void AddBytesFeatureAsSupported(FeatureIdentifierClr feature, string currentValue, bool fIsSpecified, Tuple<int,int> range, string sCharactersSupported)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (BytesFeatureRefClr managedBytesFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as BytesFeatureRefClr)
                {
                    if (fIsSpecified)
                    {
                        managedBytesFeatureRefClr.SetCurrentBytesValueWithStringToUtf8Buffer(currentValue);
                        managedBytesFeatureRefClr.SetIsSpecified(true);
                    }
                    else
                    {
                        managedBytesFeatureRefClr.SetIsSpecified(false);
                    }
                    managedBytesFeatureRefClr.SetSupportedValueRangeForBytes(range);
                    managedBytesFeatureRefClr.SetSupportedCharactersForBytes(sCharactersSupported);
                }
            }
        }
        /// <summary>
        /// The string value is written unconditionally, with no specified flag involved.
        /// </summary>
        public void AddStringFeatureAsSupported(FeatureIdentifierClr feature, string currentValue)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (StringFeatureRefClr managedStringFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as StringFeatureRefClr)
                {
                    managedStringFeatureRefClr.SetCurrentStringValue(currentValue);
                }
            }
        }

        /// <summary>
        /// The list is written only when fIsSpecified is true and currentValues is not null. This
        /// overload never calls SetIsSpecified, so passing false leaves the feature's specified
        /// state unchanged.
        /// </summary>
        public void AddListOfStringsFeatureAsSupported(FeatureIdentifierClr feature, List<string> currentValues, bool fIsSpecified)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (ListOfStringsFeatureRefClr managedListOfStringsFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as ListOfStringsFeatureRefClr)
                {
                    if (fIsSpecified && (currentValues != null))
                    {
                        managedListOfStringsFeatureRefClr.SetCurrentListOfStringsValue(currentValues);
                    }
                }
            }
        }

        /// <summary>
        /// Writes currentValue as the current value with no specified flag and no range.
        /// </summary>
        public void AddIntegerFeatureAsSupported(FeatureIdentifierClr feature, int currentValue)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (IntegerFeatureRefClr managedIntegerFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as IntegerFeatureRefClr)
                {
                    managedIntegerFeatureRefClr.SetCurrentIntegerValue(currentValue);
                }
            }
        }

        /// <summary>
        /// The flag is set before the value. When fIsSpecified is false, currentValue is not
        /// written and any earlier value stays in place.
        /// </summary>
        public void AddIntegerFeatureAsSupported(FeatureIdentifierClr feature, int currentValue, bool fIsSpecified)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (IntegerFeatureRefClr managedIntegerFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as IntegerFeatureRefClr)
                {
                    managedIntegerFeatureRefClr.SetIsSpecified(fIsSpecified);
                    if (fIsSpecified)
                    {
                        managedIntegerFeatureRefClr.SetCurrentIntegerValue(currentValue);
                    }
                }
            }
        }

        /// <summary>
        /// The value is written before the supported range is set, and both are written on every
        /// call.
        /// </summary>
        public void AddIntegerFeatureAsSupported(FeatureIdentifierClr feature, int currentValue, Tuple<int,int> range)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (IntegerFeatureRefClr managedIntegerFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as IntegerFeatureRefClr)
                {
                    managedIntegerFeatureRefClr.SetCurrentIntegerValue(currentValue);
                    managedIntegerFeatureRefClr.SetSupportedValueRangeForInteger(range);
                }
            }
        }

        /// <summary>
        /// The Boolean counterpart of AddIntegerFeatureAsSupported(feature, currentValue):
        /// registers the feature and writes the value to current settings only.
        /// </summary>
        public void AddBooleanFeatureAsSupported(FeatureIdentifierClr feature, bool currentValue)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);

                using (BooleanFeatureRefClr managedBooleanFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as BooleanFeatureRefClr)
                {
                    managedBooleanFeatureRefClr.SetCurrentBooleanValue(currentValue);
                }
            }
        }

        /// <summary>
        /// Follows the same default-then-current sequence as AddOptionFeatureAsSupported, with
        /// Boolean refs. isRequired goes to AddFeatureAsSupported, because there is no option list
        /// to pass.
        /// </summary>
        public void AddBooleanFeatureAsSupported(FeatureIdentifierClr feature, bool defaultValue, bool currentValue, bool isRequired, bool initialValueIsCurrentValue)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature, isRequired);

                if (initialValueIsCurrentValue)
                {
                    ObrefenDebug.Assert(  !feature.IsDescendantOfListOfValues(),
                                        "Setting an initial value that is a descendant of a 1setOf/ListOfValues setting in Current Settings is typically an error. " +
                                        "We don't expect a 1setOf value descendant to be created by default. " +
                                        "Doing so may cause issues, such as creating a Page Exception entry by default. " +
                                        "This has been seen in the past as a result of inappropriately passing 'true' for the the initialValueIsCurrentValue parameter in the interop layer methods, AddOptionFeatureAsSupported() or AddFeatureAsSupported(): " + feature.DisplayString);

                    // The feature must resolve to a BooleanFeatureRefClr. Otherwise the as-cast
                    // yields null and this call throws.
                    using (BooleanFeatureRefClr BooleanFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromDefaultSettings(feature) as BooleanFeatureRefClr)
                    {
                        BooleanFeatureRefClr.SetCurrentBooleanValue(defaultValue);
                    }

                    // if fx defaults are overridden, need to set fx defaults as before. but WITHOUT actually overriding the overridden in USER defaults.
                    if (this.m_DataModelManagerClr.TemporarilyMakeFactoryDefaultsActiveIfOverriddenDefaultsActive())
                    {
                        // Reached only while factory defaults are temporarily active, so this
                        // write goes to factory defaults.
                        using (BooleanFeatureRefClr BooleanFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromDefaultSettings(feature) as BooleanFeatureRefClr)
                        {
                            BooleanFeatureRefClr.SetCurrentBooleanValue(defaultValue);
                        }
                        // Restores the overridden defaults before the current value is written.
                        this.m_DataModelManagerClr.RestoreOverriddenDefaultsAsActiveDefaults();
                    }

                    using (BooleanFeatureRefClr BooleanFeatureRefClr = this.m_DataModelManagerClr.GetManagedFeatureRef(feature) as BooleanFeatureRefClr)
                    {
                        BooleanFeatureRefClr.SetCurrentBooleanValue(currentValue);
                    }
                }
                else
                {
                    // As in the option version, only the supplemental default is written and
                    // currentValue is not used.
                    using (BooleanFeatureRefClr BooleanFeatureRefClr = this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(feature) as BooleanFeatureRefClr)
                    {
                        BooleanFeatureRefClr.SetCurrentBooleanValue(defaultValue);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the feature with the manager without setting any value, flag or default.
        /// </summary>
        public void AddFeatureAsSupported(FeatureIdentifierClr feature)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_POP_OUT_OF_FUNCTION))
            {
                this.m_DataModelManagerClr.AddFeatureAsSupported(feature);
            }
        }
        #endregion

        #region ITransactionServices
        /// <summary>
        /// Transaction calls are forwarded as they are. This class keeps no transaction or mass set
        /// state, so pairing BeginMassSet with EndMassSet is the caller's job.
        /// </summary>
        public void BeginFeatureClone(FeatureIdentifierClr hoCloneFeatureIdentifierClr, FeatureIdentifierClr hoMasterFeatureIdentifierClr)
        {
            this.m_DataModelManagerClr.BeginFeatureClone(hoCloneFeatureIdentifierClr, hoMasterFeatureIdentifierClr);
        }

        public void RecordTransactions()
        {
            this.m_DataModelManagerClr.RecordTransactions();
        }

        /// <summary>
        /// May return whatever the manager returns when no transaction is open. This class adds no
        /// check.
        /// </summary>
        public TransactionRefClr GetOpenTransactionRef()
        {
            return this.m_DataModelManagerClr.GetOpenTransactionRefClr();
        }

        public TransactionRefClr GetOpenGroupTransactionRef()
        {
            return this.m_DataModelManagerClr.GetOpenGroupTransactionRefClr();
        }

        public void BeginMassSet()
        {
            this.m_DataModelManagerClr.BeginMassSet();
        }

        public void EndMassSet()
        {
            this.m_DataModelManagerClr.EndMassSet();
        }
        #endregion

        #region IDataModelFeatureServices
        /// <summary>
        /// The returned refs are disposable, as the using blocks above show, so callers should
        /// dispose them after use.
        /// </summary>
        public FeatureRefClr GetManagedFeatureRef(FeatureIdentifierClr featureIdentifierClr)
        {
            return this.m_DataModelManagerClr.GetManagedFeatureRef(featureIdentifierClr);
        }

        public FeatureRefClr GetAppropriateFeatureRefClrFromDefaultSettings(FeatureIdentifierClr oOriginalFeatureIdentifierClr)
        {
            return this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromDefaultSettings(oOriginalFeatureIdentifierClr);
        }

        public FeatureRefClr GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr oOriginalFeatureIdentifierClr)
        {
            return this.m_DataModelManagerClr.GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(oOriginalFeatureIdentifierClr);
        }

        public ObservedFeatureClr GetObservedFeatureClr(FeatureIdentifierClr featureIdentifierClr)
        {
            return this.m_DataModelManagerClr.GetObservedFeatureClr(featureIdentifierClr);
        }

        public bool IsSpecified(FeatureIdentifierClr featureIdentifierClr)
        {
            return this.m_DataModelManagerClr.IsSpecified(featureIdentifierClr);
        }

        public void SetIsSpecified(FeatureIdentifierClr featureIdentifierClr, bool fIsSpecified)
        {
            this.m_DataModelManagerClr.SetIsSpecified(featureIdentifierClr, fIsSpecified);
        }

        /// <summary>
        /// The extra flag is passed straight to the manager's three-argument SetIsSpecified.
        /// </summary>
        public void SetIsSpecified(FeatureIdentifierClr featureIdentifierClr, bool fIsSpecified, bool fDontCheckOkToBeUnspecified)
        {
            this.m_DataModelManagerClr.SetIsSpecified(featureIdentifierClr, fIsSpecified, fDontCheckOkToBeUnspecified);
        }

        /// <summary>
        /// Resetting one feature to its default is handled entirely by the manager.
        /// </summary>
        public void SetToDefaultValue(FeatureIdentifierClr featureIdentifierClr)
        {
            this.m_DataModelManagerClr.SetToDefaultValue(featureIdentifierClr);
        }
        #endregion

        #region Application Specific Services
        #region Device Status
        /// <summary>
        /// The device status methods use m_DeviceStatusDataSourceClr directly, so that source must
        /// exist before they are called.
        /// </summary>
        public bool GetLDAPServerSettings()
        {
            return this.m_DeviceStatusDataSourceClr.GetLDAPServerSettings();
        }
        public bool LaunchSmartESolutionsWebLink()
        {
            return this.m_DeviceStatusDataSourceClr.LaunchSmartESolutionsWebLink();
        }
        /// <summary>
        /// The only device status method that tolerates a missing source: it reports false instead
        /// of throwing.
        /// </summary>
        public bool IsSmartESolutionsThreadActive()
        {
            return (m_DeviceStatusDataSourceClr != null) ? this.m_DeviceStatusDataSourceClr.IsSmartESolutionsThreadActive() : false;
        }
        public void CancelSmartESolutionsThreadIfActive()
        {
            this.m_DeviceStatusDataSourceClr.CancelSmartESolutionsThreadIfActive();
        }
        #endregion

        #region Queue Status

        /// <summary>
        /// Answered by the device status source, not by the queue property bag, and the queue name
        /// is passed through unchanged.
        /// </summary>
        public bool DoesQueueUseLocalPort(string sQueueName)
        {
            return this.m_DeviceStatusDataSourceClr.DoesQueueUseLocalPort( sQueueName );
        }

        #endregion

        #region BELMERENDriver

        /// <summary>
        /// A null payload is silently ignored. An empty string is still passed to the manager.
        /// </summary>
        public void ImportBELMERENDeviceStatus(string sBELMERENPayload)
        {
            if (sBELMERENPayload == null)
            {
                return;
            }

            this.m_DataModelManagerClr.ImportBELMERENDeviceStatus(sBELMERENPayload);
        }

        /// <summary>
        /// Same null guard as the device status import. The job status payload goes to the manager,
        /// not to m_JobStatusDataSourceClr.
        /// </summary>
        public void ImportBELMERENJobStatus(string sBELMERENPayload)
        {
            if(sBELMERENPayload == null)
            {
                return;
            }

            this.m_DataModelManagerClr.ImportBELMERENJobStatus(sBELMERENPayload);
        }

        #endregion BELMERENDriver

        #region Print Ticket
        /// <summary>
        /// Throws unless a derived class overrides it.
        /// </summary>
        public virtual String GetPrintTicketDisplayStringForValueEnum(ValueEnum eValue, String media)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Job Status

        /// <summary>
        /// Deletion goes through the job status data source, which must exist. The returned bool
        /// comes from that source.
        /// </summary>
        public bool DeleteJob(string JobId)
        {
            return this.m_JobStatusDataSourceClr.DeleteJob(JobId);
        }

        #endregion

        #endregion

        #region IDisposable interface
        /// <summary>
        /// Each field is checked for null, disposed and then set to null, so a second call does
        /// nothing. The provider goes first, before the data model instance whose manager it was
        /// built from. The method is virtual, so derived classes can release their own resources as
        /// well.
        /// </summary>
        public virtual void Dispose()
        {
            // Feature Manager Provider
            if (_featureManagerProvider != null)
            {
                _featureManagerProvider.Dispose();
                _featureManagerProvider = null;
            }

            // Data model
            if (this.m_DataModelInstanceClr != null)
            {
                this.m_DataModelInstanceClr.Dispose();
                this.m_DataModelInstanceClr = null;
                // The manager is only nulled here, not disposed. Members that forward to it will
                // fail after this point.
                this.m_DataModelManagerClr = null;
            }

            if (this.m_XmlConfigDataSourceClr != null)
            {
                this.m_XmlConfigDataSourceClr.Dispose();
                this.m_XmlConfigDataSourceClr = null;
            }

            if (this.m_ApplicationConstraintDataSourceClr != null)
            {
                this.m_ApplicationConstraintDataSourceClr.Dispose();
                this.m_ApplicationConstraintDataSourceClr = null;
            }

            if (this.m_UserPropertiesDataSourceClr != null)
            {
                this.m_UserPropertiesDataSourceClr.Dispose();
                this.m_UserPropertiesDataSourceClr = null;
            }

            if (this.m_OverriddenDefaultsDataSourceClr != null)
            {
                this.m_OverriddenDefaultsDataSourceClr.Dispose();
                this.m_OverriddenDefaultsDataSourceClr = null;
            }

            if (this.m_AnnotationDataSourceClr != null)
            {
                this.m_AnnotationDataSourceClr.Dispose();
                this.m_AnnotationDataSourceClr = null;
            }

            if (this.m_SavedSettingsDataSourceClr != null)
            {
                this.m_SavedSettingsDataSourceClr.Dispose();
                this.m_SavedSettingsDataSourceClr = null;
            }

            if (this.m_EnvironmentDataSourceClr != null)
            {
                this.m_EnvironmentDataSourceClr.Dispose();
                this.m_EnvironmentDataSourceClr = null;
            }

            if (this.m_ApplicationContextDataSourceClr != null)
            {
                this.m_ApplicationContextDataSourceClr.Dispose();
                this.m_ApplicationContextDataSourceClr = null;
            }

            if (this.m_QueuePropertyBagDataSourceClr != null)
            {
                this.m_QueuePropertyBagDataSourceClr.Dispose();
                this.m_QueuePropertyBagDataSourceClr = null;
            }

            if (this.m_DriverPropertyBagDataSourceClr != null)
            {
                this.m_DriverPropertyBagDataSourceClr.Dispose();
                this.m_DriverPropertyBagDataSourceClr = null;
            }

            if (this.m_DeviceStatusDataSourceClr != null)
            {
                this.m_DeviceStatusDataSourceClr.Dispose();
                this.m_DeviceStatusDataSourceClr = null;
            }

            if (this.m_CbrThreadedBidiDataSourceClr != null)
            {
                this.m_CbrThreadedBidiDataSourceClr.Dispose();
                this.m_CbrThreadedBidiDataSourceClr = null;
            }

            if (this.m_PrintTicketDataSourceClr != null)
            {
                this.m_PrintTicketDataSourceClr.Dispose();
                this.m_PrintTicketDataSourceClr = null;
            }

            if (this.m_JobStatusDataSourceClr != null)
            {
                this.m_JobStatusDataSourceClr.Dispose();
                this.m_JobStatusDataSourceClr = null;
            }

            if (this.m_DeviceCapabilityDataSourceClr != null)
            {
                this.m_DeviceCapabilityDataSourceClr.Dispose();
                this.m_DeviceCapabilityDataSourceClr = null;
            }

            // The execution context is released after every data source has been disposed.
            if (this._DataModelExecutionContext != null)
            {
                this._DataModelExecutionContext.Dispose();
                this._DataModelExecutionContext = null;
            }
        }
        #endregion
    }
    #endregion
}
