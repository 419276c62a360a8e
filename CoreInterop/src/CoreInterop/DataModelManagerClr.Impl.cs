using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

		/// <summary>
		/// A list is specified while it holds items.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			object oValue;
			return Model.TryGetValue(SettingsLayer.Current, hoFeatureIdentifierClr.Path, out oValue)
				|| (FeatureCatalog.IsList(Model.KindOf(hoFeatureIdentifierClr.Path)) && Model.CountListItems(SettingsLayer.Current, hoFeatureIdentifierClr.Path) > 0);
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
			Model.JobFeatures.Add(hoFeatureIdentifierClr.Path.Template);
		}

		public virtual void AddOptionFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, List<ValueEnum> hoListOfSupportedValues, [MarshalAs(UnmanagedType.U1)] bool fIsRequired)
		{
			Model.AddFeatureAsSupported(hoFeatureIdentifierClr.Path, fIsRequired, hoListOfSupportedValues ?? new List<ValueEnum>());
			Model.JobFeatures.Add(hoFeatureIdentifierClr.Path.Template);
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

		/// <summary>
		/// Whether the model holds the printer's LDAP server (a server name, set or discovered,
		/// under the networking configuration).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetLDAPServerSettings()
		{
			return DeviceStatusSource.HasLdapServerSettings(Model);
		}

		/// <summary>
		/// The print schema names (feature, then "psk:" option) that stand for the value in a
		/// print ticket; empty when the ticket has no standard option for it.
		/// </summary>
		public virtual List<string> GetPrintTicketIdentifiersForValueId(ValueIdClr value)
		{
			return PrintTicketSource.GetPrintTicketIdentifiersForValue(value.GetManagedValueEnum());
		}

		/// <summary>
		/// Puts the settings of an XPIF job ticket file into the current settings (see
		/// DeviceDocuments); a file that can't be read or is not a job ticket changes nothing.
		/// </summary>
		public virtual void ImportXpif(string sXpifFullFilename)
		{
			string sXpifXml;
			try
			{
				sXpifXml = File.ReadAllText(sXpifFullFilename);
			}
			catch (Exception oException) when (oException is IOException || oException is UnauthorizedAccessException || oException is ArgumentException || oException is NotSupportedException)
			{
				LowLevelUtilitiesForCSharp.AssertImpl(false, "The job ticket can't be read: " + oException.Message, "ImportXpif", "DataModelManagerClr.Impl.cs", 0);
				return;
			}
			DeviceDocuments.ImportXpif(Model, sXpifXml);
		}

		/// <summary>
		/// Writes the job's current settings to an XPIF job ticket file.
		/// </summary>
		public virtual void ExportXpif(string sXpifFullFilename)
		{
			DeviceDocuments.ExportXpif(Model).Save(sXpifFullFilename);
		}

		/// <summary>
		/// Puts the printer's configuration (an XSDF document, as the printer query reports it)
		/// into the current settings. False when the text is not XML or a value was refused; the
		/// values taken stay.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ImportXsdfDocument(string sXsdfDocumentXml)
		{
			return DeviceDocuments.ImportXsdf(Model, sXsdfDocumentXml, false);
		}

		/// <summary>
		/// As ImportXsdfDocument; then the current settings that their features no longer allow
		/// are unspecified.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(string sXsdfDocumentXml)
		{
			return DeviceDocuments.ImportXsdf(Model, sXsdfDocumentXml, true);
		}

		/// <summary>
		/// Takes the printer's alerts from a GetPrinterElementsResponse payload and raises the
		/// device status event.
		/// </summary>
		public void ImportBELMERENDeviceStatus(string sBELMERENPayload)
		{
			BelmerenStatusImport.ImportDeviceStatus(Model, sBELMERENPayload);
		}

		/// <summary>
		/// Takes the printer's job list from a GetPrintJobsResponse payload and raises the job
		/// status event.
		/// </summary>
		public void ImportBELMERENJobStatus(string sBELMERENPayload)
		{
			BelmerenStatusImport.ImportJobStatus(Model, sBELMERENPayload);
		}

		#endregion

		#region ISavedSettingsServicesClr

		/// <summary>
		/// The saved settings data source of the model, or null when it has none.
		/// </summary>
		private SavedSettingsStore SavedSettings => Model.DataSources.OfType<SavedSettingsStore>().FirstOrDefault();

		private SavedSetting StoredPreset(FeatureIdentifierClr fwcSavedSettings)
		{
			SavedSettingsStore oStore = SavedSettings;
			int iIndex = SavedSettingsStore.IndexOf(fwcSavedSettings.Path);
			return oStore != null && iIndex >= 0 && iIndex < oStore.Presets.Count ? oStore.Presets[iIndex] : null;
		}

		/// <summary>
		/// Starts a new preset: an item after the stored ones, whose attributes (name, image...)
		/// the UI sets as features of the item, in the print or fax mode now current.
		/// </summary>
		public virtual FeatureIdentifierClr InitializeSavedSettingForAdd()
		{
			SavedSettingsStore oStore = SavedSettings;
			CancelSavedSettingAdd();
			oStore.PendingAdd = oStore.Presets.Count;
			SettingPath oItem = SavedSettingsStore.ItemPath(oStore.PendingAdd);
			object oMode;
			Model.SetValue(SettingsLayer.Current, oItem.Append(FeatureEnum.FEAT_SAVED_SETTINGS_MODE),
				Model.TryGetValue(SettingsLayer.Current, SettingPath.Of(FeatureEnum.FEATURE_ID_CURRENT_MODE), out oMode) ? oMode : ValueEnum.VALUE_ENUM_MODE_PRINT);
			Model.SetValue(SettingsLayer.Current, oItem.Append(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET), ValueEnum.VALUE_ENUM_RSS_FALSE);
			Model.SetValue(SettingsLayer.Current, oItem.Append(FeatureEnum.FEAT_SAVED_SETTINGS_SHARED), ValueEnum.VALUE_ENUM_RSS_FALSE);
			return new FeatureIdentifierClr(oItem);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool CancelSavedSettingAdd()
		{
			SavedSettingsStore oStore = SavedSettings;
			if (oStore == null || oStore.PendingAdd < 0)
			{
				return false;
			}
			foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.Current, SavedSettingsStore.ItemPath(oStore.PendingAdd)))
			{
				Model.SetValue(SettingsLayer.Current, oPath, null);
			}
			oStore.PendingAdd = -1;
			return true;
		}

		/// <summary>
		/// Stores the preset being added (or replaces a stored one): its attributes from the
		/// item's features, its settings the current values of the participating features and of
		/// the features under them.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings, List<FeatureIdentifierClr> hoListOfParticipatingFeatures)
		{
			SavedSettingsStore oStore = SavedSettings;
			int iIndex = SavedSettingsStore.IndexOf(fwcSavedSettings.Path);
			if (oStore == null || iIndex < 0 || iIndex > oStore.Presets.Count)
			{
				return false;
			}
			SavedSetting oPreset = new SavedSetting();
			foreach (KeyValuePair<FeatureEnum, object> oAttribute in oStore.ReadAttributes(SavedSettingsStore.ItemPath(iIndex)))
			{
				oPreset.Attributes[oAttribute.Key] = oAttribute.Value;
			}
			foreach (FeatureIdentifierClr hoFeature in hoListOfParticipatingFeatures ?? new List<FeatureIdentifierClr>())
			{
				foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.Current, hoFeature.Path))
				{
					object oValue;
					if (!oPreset.Settings.Any(s => s.Key == oPath) && Model.TryGetValue(SettingsLayer.Current, oPath, out oValue))
					{
						oPreset.Settings.Add(new KeyValuePair<SettingPath, object>(oPath, oValue));
					}
				}
			}
			if (iIndex == oStore.Presets.Count)
			{
				oStore.Presets.Add(oPreset);
			}
			else
			{
				oStore.Presets[iIndex] = oPreset;
			}
			oStore.PendingAdd = -1;
			oStore.IsDefaultStore = false;
			oStore.Mirror();
			return true;
		}

		public virtual unsafe FeatureRefClr GetFeatureRefClrFromLoadedPresetSettings(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return FeatureRefClr.Create(m_roDataModelManager, hoFeatureIdentifierClr.Path, FeatureRefSettings.LoadedPreset);
		}

		/// <summary>
		/// Loads a stored preset for editing: its settings into the loaded-preset settings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadSavedSettingsForEdit(FeatureIdentifierClr fwcSavedSettings)
		{
			SavedSetting oPreset = StoredPreset(fwcSavedSettings);
			if (oPreset == null)
			{
				return false;
			}
			foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.LoadedPreset, SettingPath.Empty))
			{
				Model.SetValue(SettingsLayer.LoadedPreset, oPath, null);
			}
			foreach (KeyValuePair<SettingPath, object> oSetting in oPreset.Settings)
			{
				Model.SetValue(SettingsLayer.LoadedPreset, oSetting.Key, oSetting.Value);
			}
			return true;
		}

		/// <summary>
		/// Stores an edited preset: attributes from the item's features, settings from the
		/// loaded-preset settings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool UpdateSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings)
		{
			SavedSetting oPreset = StoredPreset(fwcSavedSettings);
			if (oPreset == null)
			{
				return false;
			}
			SavedSettingsStore oStore = SavedSettings;
			foreach (KeyValuePair<FeatureEnum, object> oAttribute in oStore.ReadAttributes(fwcSavedSettings.Path))
			{
				oPreset.Attributes[oAttribute.Key] = oAttribute.Value;
			}
			oPreset.Settings.Clear();
			foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.LoadedPreset, SettingPath.Empty))
			{
				object oValue;
				Model.TryGetValue(SettingsLayer.LoadedPreset, oPath, out oValue);
				oPreset.Settings.Add(new KeyValuePair<SettingPath, object>(oPath, oValue));
			}
			oStore.IsDefaultStore = false;
			oStore.Mirror();
			return true;
		}

		/// <summary>
		/// Applies a stored preset: its settings become current values (a value the feature no
		/// longer supports is left out, and so is one of a feature the queue's configuration enforces).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadSavedSettingsFromStore(FeatureIdentifierClr fwcSavedSettings)
		{
			SavedSetting oPreset = StoredPreset(fwcSavedSettings);
			if (oPreset == null)
			{
				return false;
			}
			foreach (KeyValuePair<SettingPath, object> oSetting in oPreset.Settings.Where(s => Model.FindDecl(s.Key)?.InfoBtnMsg != XmlConfigDataSource.Impl.EnforcedByAdmin))
			{
				Model.SetValue(SettingsLayer.Current, oSetting.Key, oSetting.Value);
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool DeleteSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings)
		{
			SavedSetting oPreset = StoredPreset(fwcSavedSettings);
			if (oPreset == null)
			{
				return false;
			}
			SavedSettingsStore oStore = SavedSettings;
			oStore.Presets.Remove(oPreset);
			oStore.IsDefaultStore = false;
			oStore.Mirror();
			return true;
		}

		/// <summary>
		/// Writes the store to the user's property bag.
		/// </summary>
		public virtual void CommitSavedSettingsChanges()
		{
			SavedSettingsStore oStore = SavedSettings;
			if (oStore != null)
			{
				oStore.IsDefaultStore = false;
				oStore.Commit();
			}
		}

		public virtual List<FeatureIdentifierClr> GetFeaturesForLoadedPreset()
		{
			return Model.PathsUnder(SettingsLayer.LoadedPreset, SettingPath.Empty).Select(p => new FeatureIdentifierClr(p)).ToList();
		}

		/// <summary>
		/// An option of a stored preset: one of its attributes (mode, shared, one-touch) or one of
		/// its settings; NIL_VALUE when it holds none.
		/// </summary>
		public virtual ValueEnum GetOptionValueFromSavedSettingsItemInStore(FeatureIdentifierClr fwcSavedSetting, FeatureIdentifierClr fwcFeatureToGet)
		{
			SavedSetting oPreset = StoredPreset(fwcSavedSetting);
			object oValue = null;
			if (oPreset != null && !oPreset.Attributes.TryGetValue(fwcFeatureToGet.Path.Leaf, out oValue))
			{
				oValue = oPreset.Settings.Where(s => s.Key == fwcFeatureToGet.Path).Select(s => s.Value).FirstOrDefault();
			}
			return oValue is ValueEnum ? (ValueEnum)oValue : ValueEnum.NIL_VALUE;
		}

		public virtual string GetSavedSettingsInDataModelAsXmlStringForDebug()
		{
			return Model.DumpLayer(SettingsLayer.LoadedPreset) + Environment.NewLine + string.Join(Environment.NewLine,
				Model.PathsUnder(SettingsLayer.Current, SavedSettingsStore.Items).Select(p => { object v; Model.TryGetValue(SettingsLayer.Current, p, out v); return p + " = " + v; }));
		}

		public virtual string GetSavedSettingsInStoreAsXmlStringForDebug()
		{
			SavedSettingsStore oStore = SavedSettings;
			return oStore == null ? "" : SavedSettingsStore.ToXml(oStore.Presets).ToString();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsDefaultSavedSettingsStore()
		{
			SavedSettingsStore oStore = SavedSettings;
			return oStore == null || oStore.IsDefaultStore;
		}

		/// <summary>
		/// Every stored preset is kept in the store's one format.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSavedSettingsInSupportedFormat(FeatureIdentifierClr fwcSavedSettings)
		{
			return StoredPreset(fwcSavedSettings) != null;
		}

		/// <summary>
		/// Every feature goes back to its default; one without a default becomes unspecified.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ResetToUserDefaultValues()
		{
			foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.Current, SettingPath.Empty))
			{
				if (SavedSettingsStore.IndexOf(oPath) < 0)
				{
					object oDefault;
					Model.SetValue(SettingsLayer.Current, oPath, Model.TryGetEffectiveDefault(oPath, out oDefault) ? oDefault : null);
				}
			}
			return true;
		}

		/// <summary>
		/// The default store's one-touch presets join the store unless one of that name is there.
		/// </summary>
		public virtual void AddPredefinedOneTouchItems()
		{
			SavedSettingsStore oStore = SavedSettings;
			if (oStore == null)
			{
				return;
			}
			foreach (SavedSetting oPreset in oStore.DefaultPresets())
			{
				object oOneTouch;
				if (oPreset.Attributes.TryGetValue(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET, out oOneTouch) && (ValueEnum)oOneTouch == ValueEnum.VALUE_ENUM_RSS_TRUE
					&& !oStore.Presets.Any(p => p.Name == oPreset.Name))
				{
					oStore.Presets.Add(oPreset);
				}
			}
			oStore.Mirror();
		}

		#endregion

		#region IAnnotationServicesClr

		/// <summary>
		/// The annotation store of the model (see AnnotationStore), or null when no annotation data
		/// source was added.
		/// </summary>
		private AnnotationStore Annotations => Model.DataSources.OfType<AnnotationStore>().FirstOrDefault();

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool DeleteAnnotationInStore(string sAnnotationName) => Annotations != null && Annotations.Delete(sAnnotationName);

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsAnnotationInStore(string sAnnotationName) => Annotations != null && Annotations.IndexOf(sAnnotationName) >= 0;

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsDefaultAnnotationStore() => Annotations != null && Annotations.IsDefaultStore;

		/// <summary>
		/// Makes the stored annotation the current one, in one transaction.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadAnnotationFromStore(string sAnnotationName)
		{
			if (Annotations == null)
			{
				return false;
			}
			TransactionLog oTransaction = Model.OpenTransaction(false);
			try
			{
				return Annotations.Load(sAnnotationName);
			}
			finally
			{
				Model.CloseTransaction(oTransaction, true);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RenameAnnotationInStore(string sOriginalAnnotationName, string sNewAnnotationName) => Annotations != null && Annotations.Rename(sOriginalAnnotationName, sNewAnnotationName);

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ReplaceStringValuesInAnnotationDefinitions(List<Tuple<string, string>> oListStringReplacements) => Annotations != null && Annotations.ReplaceStringValues(oListStringReplacements);

		/// <summary>
		/// Stores the current annotation under the name, replacing one of that name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveAnnotationInStore(string sAnnotationName)
		{
			if (Annotations == null || string.IsNullOrEmpty(sAnnotationName))
			{
				return false;
			}
			Annotations.Save(sAnnotationName);
			return true;
		}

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

		/// <summary>
		/// The summary lines of the job's covers, exceptions and inserts (see SpecialPages).
		/// </summary>
		public virtual unsafe SpecialPagesSummaryItemListClr CreateSpecialPagesSummaryItemList()
		{
			SpecialPagesSummaryItemList.Impl oList = new SpecialPagesSummaryItemList.Impl();
			foreach (SpecialPageEntry oEntry in SpecialPages.Summary(Model))
			{
				oList.Items.Add((IntPtr)SpecialPageSummaryItem.Create((int)oEntry.Order, oEntry.StartingPage, oEntry.Quantity, oEntry.Pages, oEntry.Collection, (int)SpecialPageItemClr.ProcessingStatusClr.STATUS_UNCHANGED));
			}
			return new SpecialPagesSummaryItemListClr(NativeHandle.Create<SpecialPagesSummaryItemList>(oList));
		}

		/// <summary>
		/// The pages a page list names, for inserts (each page once, in order). An open range
		/// ("5-") names no pages an insert can go after and is out of range.
		/// </summary>
		public virtual ISpecialPagesServicesClr.GetPagesResultEnum GetListOfPagesForInserts(string sPages, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<uint> rhoListOfPages)
		{
			List<uint> pages;
			ISpecialPagesServicesClr.GetPagesResultEnum eResult = SpecialPages.PagesForInserts(sPages, out pages);
			rhoListOfPages = pages;
			return eResult;
		}

		/// <summary>
		/// The page ranges a page list names, for exceptions; the last may run to the end of the
		/// job ("5-"); ranges that share a page overlap.
		/// </summary>
		public virtual ISpecialPagesServicesClr.GetPagesResultEnum GetListOfPageRangesForExceptions(string sPages, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<PageRangeClr> rhoListOfPageRanges)
		{
			List<Tuple<uint, uint>> ranges;
			ISpecialPagesServicesClr.GetPagesResultEnum eResult = SpecialPages.RangesForExceptions(sPages, out ranges);
			rhoListOfPageRanges = ranges.Select(r => new PageRangeClr(r.Item1, r.Item2)).ToList();
			return eResult;
		}

		/// <summary>
		/// The collection an insert dialog edits: the first selected insert, or (nothing selected)
		/// a new insert at the end of the list.
		/// </summary>
		public virtual FeatureIdentifierClr InitializeAnInsertCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems)
		{
			return new FeatureIdentifierClr(FirstSelectedOf(hoSelectedItems, SpecialPages.Inserts) ?? SpecialPages.NewItem(Model, SpecialPages.Inserts));
		}

		public virtual FeatureIdentifierClr InitializeAnExceptionCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems)
		{
			return new FeatureIdentifierClr(FirstSelectedOf(hoSelectedItems, SpecialPages.Exceptions) ?? SpecialPages.NewItem(Model, SpecialPages.Exceptions));
		}

		/// <summary>
		/// The collections of the selected lines, in selection order.
		/// </summary>
		private static unsafe List<SettingPath> SelectedCollections(SelectedSpecialPageItemsClr hoSelectedItems)
		{
			List<SettingPath> collections = new List<SettingPath>();
			SelectedSpecialPageItems* pSelected = hoSelectedItems != null ? hoSelectedItems.GetSelectedSpecialPageItems() : null;
			if (pSelected != null)
			{
				foreach (IntPtr pItem in SelectedSpecialPageItems.Of(pSelected).Items)
				{
					SpecialPageSummaryItem.Impl oItem = SpecialPageSummaryItem.Of((SpecialPageSummaryItem*)pItem);
					if (oItem != null && oItem.Item != null)
					{
						collections.Add(oItem.Item->Item.Collection);
					}
				}
			}
			return collections;
		}

		private static SettingPath FirstSelectedOf(SelectedSpecialPageItemsClr hoSelectedItems, SettingPath oList)
		{
			return SelectedCollections(hoSelectedItems).FirstOrDefault(c => SpecialPages.ListOf(c) == oList);
		}

		/// <summary>
		/// The insert collection goes after the first page; a copy of it after each other page.
		/// No pages removes it.
		/// </summary>
		public virtual void AddInserts(List<uint> hoListOfPages, FeatureIdentifierClr hoCollection)
		{
			SpecialPages.Place(Model, hoCollection.Path, hoListOfPages, SpecialPages.InsertAfterPage, uiPage => (object)(int)uiPage);
		}

		/// <summary>
		/// The exception collection takes the first range; a copy of it each other range. No
		/// ranges removes it.
		/// </summary>
		public virtual void AddExceptions(List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection)
		{
			SpecialPages.Place(Model, hoCollection.Path, hoListOfPageRanges, SpecialPages.ExceptionPages, oRange => (object)SpecialPages.RangeText(oRange.GetFrom(), oRange.GetTo()));
		}

		/// <summary>
		/// The edited insert takes the pages (as AddInserts); the other selected inserts are
		/// replaced by it.
		/// </summary>
		public virtual void EditAndCreateInserts(SelectedSpecialPageItemsClr hoSelectedItems, List<uint> hoListOfPages, FeatureIdentifierClr hoCollection)
		{
			SpecialPages.RemoveItems(Model, SelectedCollections(hoSelectedItems).Where(c => SpecialPages.ListOf(c) == SpecialPages.Inserts && c != hoCollection.Path));
			AddInserts(hoListOfPages, new FeatureIdentifierClr(ShiftedBy(hoCollection.Path, SelectedCollections(hoSelectedItems))));
		}

		public virtual void EditAndCreateExceptions(SelectedSpecialPageItemsClr hoSelectedItems, List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection)
		{
			SpecialPages.RemoveItems(Model, SelectedCollections(hoSelectedItems).Where(c => SpecialPages.ListOf(c) == SpecialPages.Exceptions && c != hoCollection.Path));
			AddExceptions(hoListOfPageRanges, new FeatureIdentifierClr(ShiftedBy(hoCollection.Path, SelectedCollections(hoSelectedItems))));
		}

		/// <summary>
		/// Where an item of a list is after the other selected items of its list before it were
		/// removed.
		/// </summary>
		private static SettingPath ShiftedBy(SettingPath oItem, List<SettingPath> removed)
		{
			int iBefore = removed.Count(c => SpecialPages.ListOf(c) == SpecialPages.ListOf(oItem) && c != oItem && c[0].Index < oItem[0].Index);
			return oItem.WithIndexAt(0, oItem[0].Index - iBefore);
		}

		/// <summary>
		/// A dialog was cancelled: an insert being added (it has no page yet) is removed; an edited
		/// one is left to the dialog's transaction.
		/// </summary>
		public virtual void RemoveInsertCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection)
		{
			uint uiPage;
			if (hoCollection != null && SpecialPages.ListOf(hoCollection.Path) == SpecialPages.Inserts && !SpecialPages.TryGetInsertPage(Model, hoCollection.Path, out uiPage))
			{
				SpecialPages.RemoveItem(Model, hoCollection.Path);
			}
		}

		public virtual void RemoveExceptionCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection)
		{
			uint uiFrom;
			uint uiTo;
			if (hoCollection != null && SpecialPages.ListOf(hoCollection.Path) == SpecialPages.Exceptions && !SpecialPages.TryGetExceptionRange(Model, hoCollection.Path, out uiFrom, out uiTo))
			{
				SpecialPages.RemoveItem(Model, hoCollection.Path);
			}
		}

		/// <summary>
		/// Removes the selected inserts, exceptions and covers; the selection is then empty.
		/// </summary>
		public virtual void DeleteItems(ref SelectedSpecialPageItemsClr rhoSelectedItems)
		{
			SpecialPages.RemoveItems(Model, SelectedCollections(rhoSelectedItems));
			rhoSelectedItems?.Empty();
		}

		/// <summary>
		/// Moves the selected insert before the insert that goes in before it at the same page.
		/// </summary>
		public virtual void PromoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems)
		{
			MoveInserts(rhoSelectedItems, -1);
		}

		public virtual void DemoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems)
		{
			MoveInserts(rhoSelectedItems, 1);
		}

		private void MoveInserts(SelectedSpecialPageItemsClr hoSelectedItems, int iDirection)
		{
			foreach (SettingPath oInsert in SelectedCollections(hoSelectedItems))
			{
				SettingPath oNeighbour = SpecialPages.Neighbour(Model, oInsert, iDirection);
				if (oNeighbour != null)
				{
					SpecialPages.Swap(Model, oInsert, oNeighbour);
				}
			}
			hoSelectedItems?.Empty();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool AreSelectedInsertsPromotable(SelectedSpecialPageItemsClr hoSelectedItems)
		{
			List<SettingPath> selected = SelectedCollections(hoSelectedItems);
			return selected.Count > 0 && selected.All(c => SpecialPages.Neighbour(Model, c, -1) != null);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool AreSelectedInsertsDemotable(SelectedSpecialPageItemsClr hoSelectedItems)
		{
			List<SettingPath> selected = SelectedCollections(hoSelectedItems);
			return selected.Count > 0 && selected.All(c => SpecialPages.Neighbour(Model, c, 1) != null);
		}

		#endregion
	}
}
