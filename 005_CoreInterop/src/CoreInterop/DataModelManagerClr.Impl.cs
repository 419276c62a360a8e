using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CoreInterop.Engine;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop
{
	/// <summary>
	/// The half of DataModelManagerClr that works on the data model: feature refs and observed
	/// features, declarations, transactions, events, defaults and the services interfaces.
	/// </summary>
	public partial class DataModelManagerClr
	{
		private DataModel Model
		{
			get
			{
				unsafe
				{
					return DataModelManager.ModelOf(m_roDataModelManager);
				}
			}
		}

		private unsafe void DisposeManagedFunction()
		{
			if (m_hoStockLibraryServices != null)
			{
				m_hoStockLibraryServices.Dispose();
				m_hoStockLibraryServices = null;
			}
			if (m_oAllSpecialPagesInteropObserverClr != null)
			{
				Model.UnregisterAll(InteropObserver.Of(m_oAllSpecialPagesInteropObserverClr.propObserverToRegister));
				m_oAllSpecialPagesInteropObserverClr.Dispose();
				m_oAllSpecialPagesInteropObserverClr = null;
			}
			if (m_hoObservedFeatureNotificationCoordinatorClr != null)
			{
				m_hoObservedFeatureNotificationCoordinatorClr.Dispose();
				m_hoObservedFeatureNotificationCoordinatorClr = null;
			}
		}

		#region Feature refs and observed features

		public virtual unsafe FeatureRefClr GetManagedFeatureRef(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			FeatureRefClr hoFeatureRef = FeatureRefClr.Create(m_roDataModelManager, hoFeatureIdentifierClr.Path, FeatureRefSettings.Current);
			GC.KeepAlive(this);
			return hoFeatureRef;
		}

		/// <summary>
		/// A ref whose current value is the feature's value in the active defaults.
		/// </summary>
		public virtual unsafe FeatureRefClr GetFeatureRefClrFromDefaultSettings(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			FeatureRefClr hoFeatureRef = FeatureRefClr.Create(m_roDataModelManager, hoFeatureIdentifierClr.Path, FeatureRefSettings.ActiveDefaults);
			GC.KeepAlive(this);
			return hoFeatureRef;
		}

		public virtual unsafe FeatureRefClr GetFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			FeatureRefClr hoFeatureRef = FeatureRefClr.Create(m_roDataModelManager, hoFeatureIdentifierClr.Path, FeatureRefSettings.SupplementalDefaults);
			GC.KeepAlive(this);
			return hoFeatureRef;
		}

		/// <summary>
		/// The defaults of a feature are kept for the feature itself, so the identifier is used as
		/// it is.
		/// </summary>
		public virtual FeatureIdentifierClr GetAppropriateFeatureForDefaults(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return new FeatureIdentifierClr(hoFeatureIdentifierClr);
		}

		/// <summary>
		/// An observed feature of the class that matches the feature's kind, or null when the
		/// feature is not supported (the feature managers take that as unsupported). Its caches
		/// follow the data model through the notification coordinator this manager keeps.
		/// </summary>
		public virtual ObservedFeatureClr GetObservedFeatureClr(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			if (!Model.IsSupported(hoFeatureIdentifierClr.Path))
			{
				return null;
			}
			unsafe
			{
				if (m_hoObservedFeatureNotificationCoordinatorClr == null)
				{
					m_hoObservedFeatureNotificationCoordinatorClr = new ObservedFeatureNotificationCoordinatorClr(m_roDataModelManager);
				}
			}
			FeatureRefClr hoFeatureRef = GetManagedFeatureRef(hoFeatureIdentifierClr);
			ObservedFeatureNotificationCoordinatorClr hoCoordinator = m_hoObservedFeatureNotificationCoordinatorClr;
			if (hoFeatureRef is OptionFeatureRefClr) return new OptionObservedFeatureClr(this, hoCoordinator, (OptionFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is IntegerFeatureRefClr) return new IntegerObservedFeatureClr(this, hoCoordinator, (IntegerFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is BooleanFeatureRefClr) return new BooleanObservedFeatureClr(this, hoCoordinator, (BooleanFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is StringFeatureRefClr) return new StringObservedFeatureClr(this, hoCoordinator, (StringFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is BytesFeatureRefClr) return new BytesObservedFeatureClr(this, hoCoordinator, (BytesFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is DateTimeFeatureRefClr) return new DateTimeObservedFeatureClr(this, hoCoordinator, (DateTimeFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is DimensionFeatureRefClr) return new DimensionObservedFeatureClr(this, hoCoordinator, (DimensionFeatureRefClr)hoFeatureRef);
			if (hoFeatureRef is ListOfStringsFeatureRefClr) return new ListOfStringsObservedFeatureClr(this, hoCoordinator, (ListOfStringsFeatureRefClr)hoFeatureRef);
			hoFeatureRef.Dispose();
			return null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSupported(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return Model.IsSupported(hoFeatureIdentifierClr.Path);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			object oValue;
			return Model.TryGetValue(SettingsLayer.Current, hoFeatureIdentifierClr.Path, out oValue);
		}

		public virtual void SetIsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr, [MarshalAs(UnmanagedType.U1)] bool fIsSpecified)
		{
			SetIsSpecified(hoFeatureIdentifierClr, fIsSpecified, false);
		}

		/// <summary>
		/// A required feature is not unspecified unless fDontCheckOkToBeUnspecified.
		/// </summary>
		public virtual void SetIsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr, [MarshalAs(UnmanagedType.U1)] bool fIsSpecified, [MarshalAs(UnmanagedType.U1)] bool fDontCheckOkToBeUnspecified)
		{
			using (FeatureRefClr hoFeatureRef = GetManagedFeatureRef(hoFeatureIdentifierClr))
			{
				if (fIsSpecified || fDontCheckOkToBeUnspecified || !hoFeatureRef.IsRequired())
				{
					hoFeatureRef.SetIsSpecified(fIsSpecified);
				}
			}
		}

		public virtual void SetToDefaultValue(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			using (FeatureRefClr hoFeatureRef = GetManagedFeatureRef(hoFeatureIdentifierClr))
			{
				hoFeatureRef.SetToDefaultValue();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetCurrentDimensionValueInMicrons(FeatureIdentifierClr hoFeatureIdentifierClr, ref int riValueInMicrons)
		{
			object oValue;
			if (Model.IsSupported(hoFeatureIdentifierClr.Path) && Model.TryGetValue(SettingsLayer.Current, hoFeatureIdentifierClr.Path, out oValue) && oValue is Dimension)
			{
				riValueInMicrons = (int)Math.Round(((Dimension)oValue).Microns);
				return true;
			}
			return false;
		}

		#endregion

		#region Declarations

		public virtual void AddFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, [MarshalAs(UnmanagedType.U1)] bool fIsRequired)
		{
			Model.AddFeatureAsSupported(hoFeatureIdentifierClr.Path, fIsRequired, null);
		}

		public virtual void AddOptionFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, List<ValueEnum> hoListOfSupportedValues, [MarshalAs(UnmanagedType.U1)] bool fIsRequired)
		{
			Model.AddFeatureAsSupported(hoFeatureIdentifierClr.Path, fIsRequired, hoListOfSupportedValues ?? new List<ValueEnum>());
		}

		public virtual void BeginFeatureClone(FeatureIdentifierClr hoCloneFeatureIdentifierClr, FeatureIdentifierClr hoMasterFeatureIdentifierClr)
		{
			Model.BeginFeatureClone(hoCloneFeatureIdentifierClr.Path, hoMasterFeatureIdentifierClr.Path);
		}

		#endregion

		#region Transactions, events and defaults

		public virtual unsafe TransactionRefClr GetOpenTransactionRefClr()
		{
			return new TransactionRefClr(TransactionRef.Open(Model, false));
		}

		public virtual unsafe TransactionRefClr GetOpenGroupTransactionRefClr()
		{
			return new TransactionRefClr(TransactionRef.Open(Model, true));
		}

		public void BeginMassSet()
		{
			Model.BeginMassSet();
		}

		public void EndMassSet()
		{
			Model.EndMassSet();
		}

		/// <summary>
		/// From now on the changes the user makes are the ones transactions record.
		/// </summary>
		public virtual void RecordTransactions()
		{
			Model.RecordingTransactions = true;
		}

		public virtual void ProcessEvent(EventEnum eEventToProcess)
		{
			Model.ProcessEvent(eEventToProcess);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool TemporarilyMakeFactoryDefaultsActiveIfOverriddenDefaultsActive()
		{
			if (Model.OverriddenDefaultsActive && !Model.FactoryDefaultsTemporarilyActive)
			{
				Model.FactoryDefaultsTemporarilyActive = true;
				return true;
			}
			return false;
		}

		public virtual void RestoreOverriddenDefaultsAsActiveDefaults()
		{
			Model.FactoryDefaultsTemporarilyActive = false;
		}

		/// <summary>
		/// Every data source prepares, then every data source writes back what it owns. The first
		/// source that fails stops the apply and its result is reported.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ApplyChanges(ref ApplyChangesResultEnum reApplyChangesResult)
		{
			reApplyChangesResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
			foreach (EngineDataSource oSource in Model.DataSources.ToArray())
			{
				if (!oSource.PrepareToApplyChanges(ref reApplyChangesResult))
				{
					return false;
				}
			}
			foreach (EngineDataSource oSource in Model.DataSources.ToArray())
			{
				if (!oSource.DoApplyChanges(ref reApplyChangesResult))
				{
					return false;
				}
			}
			reApplyChangesResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
			return true;
		}

		#endregion

		#region Media sizes

		/// <summary>
		/// The width and height of a media size value (see MediaSizes); false when the value names
		/// no size.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetDimensionsCorrespondingToMediaSizeOptionValue(ValueIdClr valueMediaSize, DimensionClr xDimension, DimensionClr yDimension)
		{
			Dimension oWidth;
			Dimension oHeight;
			if (!MediaSizes.TryGetSize(valueMediaSize.GetManagedValueEnum(), out oWidth, out oHeight))
			{
				return false;
			}
			xDimension.SetDoubleValue(oWidth.m_fpValue, (DimensionClr.UnitsEnumClr)oWidth.m_eUnits);
			yDimension.SetDoubleValue(oHeight.m_fpValue, (DimensionClr.UnitsEnumClr)oHeight.m_eUnits);
			return true;
		}

		/// <summary>
		/// The output size the job prints on: the current value of the first supported and
		/// specified output size feature (see MediaSizes.JobLevelOutputSizeFeatures).
		/// </summary>
		public virtual ValueIdClr GetJobLevelEffectiveOutputSizeOption()
		{
			foreach (FeatureEnum eFeature in MediaSizes.JobLevelOutputSizeFeatures)
			{
				SettingPath oPath = SettingPath.Of(eFeature);
				object oValue;
				if (Model.IsSupported(oPath) && Model.TryGetValue(SettingsLayer.Current, oPath, out oValue) && oValue is ValueEnum)
				{
					return new ValueIdClr((ValueEnum)oValue);
				}
			}
			return new ValueIdClr(ValueEnum.NIL_VALUE);
		}

		#endregion

		#region Debug log files

		private string DebugLogDirectory
		{
			get
			{
				string sDirectory = Path.Combine(string.IsNullOrEmpty(Model.DataRootDirectory) ? Path.GetTempPath() : Model.DataRootDirectory, "DataModelLogs");
				Directory.CreateDirectory(sDirectory);
				return sDirectory;
			}
		}

		public virtual void CreateDataModelDebugLogFile(string sLogFileNameSuffixAndExtension, byte[] arrbLogFileData)
		{
			File.WriteAllBytes(Path.Combine(DebugLogDirectory, "DataModel_" + sLogFileNameSuffixAndExtension), arrbLogFileData ?? new byte[0]);
		}

		public virtual void CreateDataModelDebugLogFile(string sLogFileNameSuffixAndExtension, string sLogFileData)
		{
			File.WriteAllText(Path.Combine(DebugLogDirectory, "DataModel_" + sLogFileNameSuffixAndExtension), sLogFileData ?? "", Encoding.UTF8);
		}

		public virtual void CreateCurrentSettingsDebugLogFile()
		{
			CreateCurrentSettingsDebugLogFile("");
		}

		public virtual void CreateCurrentSettingsDebugLogFile(string sLogFileLabel)
		{
			CreateDataModelDebugLogFile("CurrentSettings" + sLogFileLabel + ".txt", Model.DumpLayer(SettingsLayer.Current));
		}

		public virtual void CreateCapabilitiesAndDefaultsDebugLogFile()
		{
			CreateCapabilitiesAndDefaultsDebugLogFile("");
		}

		public virtual void CreateCapabilitiesAndDefaultsDebugLogFile(string sLogFileLabel)
		{
			CreateDataModelDebugLogFile("CapabilitiesAndDefaults" + sLogFileLabel + ".txt", Model.DumpCapabilitiesAndDefaults());
		}

		#endregion

		#region Data source services

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetLDAPServerSettings()
		{
			throw new NotImplementedException(); // TODO engine (issue 7: device status source)
		}

		public virtual List<string> GetPrintTicketIdentifiersForValueId(ValueIdClr value)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: print ticket source)
		}

		public virtual void ImportXpif(string sXpifFullFilename)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: XPIF import)
		}

		public virtual void ExportXpif(string sXpifFullFilename)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: XPIF export)
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ImportXsdfDocument(string sXsdfDocumentXml)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: XSDF import)
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(string sXsdfDocumentXml)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: XSDF import)
		}

		public void ImportBELMERENDeviceStatus(string sBELMERENPayload)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: device status)
		}

		public void ImportBELMERENJobStatus(string sBELMERENPayload)
		{
			throw new NotImplementedException(); // TODO engine (issue 7: job status)
		}

		#endregion

		#region ISavedSettingsServicesClr

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool CancelSavedSettingAdd() { throw new NotImplementedException(); } // TODO engine (issue 7: presets)

		public virtual void CommitSavedSettingsChanges() { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool DeleteSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings) { throw new NotImplementedException(); } // TODO engine

		public virtual List<FeatureIdentifierClr> GetFeaturesForLoadedPreset() { throw new NotImplementedException(); } // TODO engine

		public virtual unsafe FeatureRefClr GetFeatureRefClrFromLoadedPresetSettings(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return FeatureRefClr.Create(m_roDataModelManager, hoFeatureIdentifierClr.Path, FeatureRefSettings.LoadedPreset);
		}

		public virtual string GetSavedSettingsInDataModelAsXmlStringForDebug() { throw new NotImplementedException(); } // TODO engine

		public virtual string GetSavedSettingsInStoreAsXmlStringForDebug() { throw new NotImplementedException(); } // TODO engine

		public virtual ValueEnum GetOptionValueFromSavedSettingsItemInStore(FeatureIdentifierClr fwcSavedSetting, FeatureIdentifierClr fwcFeatureToGet) { throw new NotImplementedException(); } // TODO engine

		public virtual FeatureIdentifierClr InitializeSavedSettingForAdd() { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsDefaultSavedSettingsStore() { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSavedSettingsInSupportedFormat(FeatureIdentifierClr fwcSavedSettings) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadSavedSettingsFromStore(FeatureIdentifierClr fwcSavedSettings) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadSavedSettingsForEdit(FeatureIdentifierClr fwcSavedSettings) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ResetToUserDefaultValues() { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings, List<FeatureIdentifierClr> hoListOfParticipatingFeatures) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool UpdateSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings) { throw new NotImplementedException(); } // TODO engine

		public virtual void AddPredefinedOneTouchItems() { throw new NotImplementedException(); } // TODO engine

		#endregion

		#region IAnnotationServicesClr

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool DeleteAnnotationInStore(string sAnnotationName) { throw new NotImplementedException(); } // TODO engine (issue 7: annotations)

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsAnnotationInStore(string sAnnotationName) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsDefaultAnnotationStore() { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadAnnotationFromStore(string sAnnotationName) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RenameAnnotationInStore(string sOriginalAnnotationName, string sNewAnnotationName) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ReplaceStringValuesInAnnotationDefinitions(List<Tuple<string, string>> oListStringReplacements) { throw new NotImplementedException(); } // TODO engine

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveAnnotationInStore(string sAnnotationName) { throw new NotImplementedException(); } // TODO engine

		#endregion

		#region ISpecialPagesServicesClr

		/// <summary>
		/// The handler is raised once for any change to a special-pages feature, after the changes
		/// of a delivery, at the priority of the first registration.
		/// </summary>
		public virtual unsafe void RegisterForAnySpecialPagesFeatureChanges(ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate hoHandlerToNotify, ObserverPriorityEnum eObserverPriority)
		{
			if (ObserverPriorityEnum.OBSERVER_PRIORITY_SYSTEM_START <= eObserverPriority)
			{
				if (!m_fSpecialPagesNotificationsRegisteredWithDataModel)
				{
					m_eSpecialPagesObserverPriority = eObserverPriority;
					m_oAllSpecialPagesInteropObserverClr = new InteropObserverClr(null, AnySpecialPagesProcessNotificationBundleClr, DoNothingProcessEventWithFeatureNotificationClr, DoNothingProcessEventNotificationClr);
					IObserver* piObserver = m_oAllSpecialPagesInteropObserverClr.propObserverToRegister;
					foreach (FeatureEnum eFeature in SpecialPages.Features)
					{
						Model.RegisterObserver(InteropObserver.Of(piObserver), SettingsEnum.SETTINGS_CURRENT, SettingPath.Of(eFeature), FeatureChangeEnum.FEAT_CHANGE_ANY, (uint)eObserverPriority);
					}
					m_fSpecialPagesNotificationsRegisteredWithDataModel = true;
				}
				this.AnySpecialPagesChangedEvent += hoHandlerToNotify;
			}
		}

		public virtual SpecialPagesSummaryItemListClr CreateSpecialPagesSummaryItemList() { throw new NotImplementedException(); } // TODO engine (issue 7: special pages)

		public virtual ISpecialPagesServicesClr.GetPagesResultEnum GetListOfPagesForInserts(string sPages, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<uint> rhoListOfPages) { throw new NotImplementedException(); } // TODO engine

		public virtual ISpecialPagesServicesClr.GetPagesResultEnum GetListOfPageRangesForExceptions(string sPages, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<PageRangeClr> rhoListOfPageRanges) { throw new NotImplementedException(); } // TODO engine

		public virtual FeatureIdentifierClr InitializeAnInsertCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual FeatureIdentifierClr InitializeAnExceptionCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual void AddInserts(List<uint> hoListOfPages, FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void AddExceptions(List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void EditAndCreateInserts(SelectedSpecialPageItemsClr hoSelectedItems, List<uint> hoListOfPages, FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void EditAndCreateExceptions(SelectedSpecialPageItemsClr hoSelectedItems, List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void RemoveInsertCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void RemoveExceptionCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection) { throw new NotImplementedException(); } // TODO engine

		public virtual void DeleteItems(ref SelectedSpecialPageItemsClr rhoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual void PromoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual void DemoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual bool AreSelectedInsertsPromotable(SelectedSpecialPageItemsClr hoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		public virtual bool AreSelectedInsertsDemotable(SelectedSpecialPageItemsClr hoSelectedItems) { throw new NotImplementedException(); } // TODO engine

		#endregion
	}
}
