/*
 * Wraps native feature refs of the data model in managed classes, one class per kind of feature
 * value. Create asks the model for the kind of the feature at a path, makes a native FeatureRef on
 * the chosen settings and hands it, cast to the matching native type, to the matching subclass.
 * Typed getters go through Read, which checks support, calls one of the static Current, Default,
 * FactoryDefault or JobLevel getters on the native pointer and reports whether a value was found.
 * Typed setters go through Write. Ranges, supported characters and supported values come from the
 * feature's declaration and are changed through the model's ChangeDecl or SetSupportedValues.
 */
namespace CoreInterop
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;
	using CoreInterop.Engine;
	using ObbeNo;
	using static ObbeNo.DataModelIdsClr;
	using static ObbeNo.ObserverEnumsClr;

	/// <summary>
	/// The half of FeatureRefClr that talks to the data model: construction, the feature's
	/// capabilities and state, and the typed refs made for each kind of feature. A ref reads and
	/// writes one settings layer (current settings, the active defaults, the supplemental defaults
	/// or a loaded preset); the default and factory-default getters read the defaults whatever the
	/// ref's layer.
	/// </summary>
	public abstract partial class FeatureRefClr
	{
		/// <summary>
		/// Only the subclass constructors below call this; each also keeps its own typed copy of
		/// the same native pointer.
		/// </summary>
		protected unsafe FeatureRefClr(DataModelManager* roDataModelManager, FeatureRef* poFeatureRef)
		{
			// The manager pointer is shared: CleanupNativeObject never frees it.
			m_roDataModelManager = roDataModelManager;
			// This object owns the native ref and is the one that destroys it.
			m_poFeatureRef = poFeatureRef;
			// The flag starts false for every ref.
			m_fIsFitToNewSizeOptionOrParentMediaCol = false;
		}

		/// <summary>
		/// A ref of the class that matches the feature's kind, on the given settings.
		/// </summary>
		internal static unsafe FeatureRefClr Create(DataModelManager* roDataModelManager, SettingPath oPath, FeatureRefSettings eSettings)
		{
			// The kind is read from the same model the native ref is built on, so the cast below
			// matches what FeatureRef.Create produced.
			DataModel oModel = DataModelManager.ModelOf(roDataModelManager);
			// The native ref exists before the kind is known; every branch of the switch takes
			// ownership of it.
			FeatureRef* poFeatureRef = FeatureRef.Create(oModel, oPath, eSettings);
			// The branch decides both the managed class and the native pointer type it is cast to.
			switch (oModel.KindOf(oPath))
			{
				case FeatureKind.Integer: return new IntegerFeatureRefClr(roDataModelManager, (IntegerFeatureRef*)poFeatureRef);
				case FeatureKind.Boolean: return new BooleanFeatureRefClr(roDataModelManager, (BooleanFeatureRef*)poFeatureRef);
				case FeatureKind.String: return new StringFeatureRefClr(roDataModelManager, (StringFeatureRef*)poFeatureRef);
				case FeatureKind.Bytes: return new BytesFeatureRefClr(roDataModelManager, (BytesFeatureRef*)poFeatureRef);
				case FeatureKind.DateTime: return new DateTimeFeatureRefClr(roDataModelManager, (DateTimeFeatureRef*)poFeatureRef);
				case FeatureKind.Dimension: return new DimensionFeatureRefClr(roDataModelManager, (DimensionFeatureRef*)poFeatureRef);
				// Strings and options in a list get their own classes with typed getters and
				// setters.
				case FeatureKind.ListOfStrings: return new ListOfStringsFeatureRefClr(roDataModelManager, (ListOfValuesRef*)poFeatureRef);
				case FeatureKind.ListOfOptions: return new ListOfOptionsFeatureRefClr(roDataModelManager, (ListOfValuesRef*)poFeatureRef);
				// Both list kinds share the generic ListOfValuesRefClr.
				case FeatureKind.ListOfValues:
				case FeatureKind.ListOfFeatures: return new ListOfValuesRefClr(roDataModelManager, (ListOfValuesRef*)poFeatureRef);
				// Any kind not named above, including plain options, becomes an
				// OptionFeatureRefClr.
				default: return new OptionFeatureRefClr(roDataModelManager, (OptionFeatureRef*)poFeatureRef);
			}
		}

		/// <summary>
		/// Answers the same question as GetFeatureRefType without creating a native ref, so it can
		/// be asked before Create.
		/// </summary>
		public static unsafe FeatureRefTypeClr GetFeatureRefTypeForFeature(DataModelManager* roDataModelManager, FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return FeatureCatalog.RefTypeOf(DataModelManager.ModelOf(roDataModelManager).KindOf(hoFeatureIdentifierClr.Path));
		}

		/// <summary>
		/// Reads the pointer once, destroys it if present and clears the field, so a second call
		/// finds null and does nothing.
		/// </summary>
		private unsafe void CleanupNativeObject()
		{
			FeatureRef* poFeatureRef = m_poFeatureRef;
			if (poFeatureRef != null)
			{
				FeatureRef.Destroy(poFeatureRef);
			}
			m_poFeatureRef = null;
		}

		/// <summary>
		/// Raw pointer for interop callers; it is null after CleanupNativeObject.
		/// </summary>
		internal unsafe FeatureRef* NativeFeatureRef => m_poFeatureRef;

		/// <summary>
		/// The manager is not owned by this object, so callers must not free it through this
		/// property.
		/// </summary>
		internal unsafe DataModelManager* NativeDataModelManager => m_roDataModelManager;

		/// <summary>
		/// Dereferences the native ref, so it must only be used before CleanupNativeObject has run.
		/// </summary>
		private unsafe FeatureRef.Impl Ref => m_poFeatureRef->Ref;

		/// <summary>
		/// May be null; every reader below checks for null before using it.
		/// </summary>
		private FeatureDecl Decl => Ref.Decl;

		/// <summary>
		/// Maps the kind of the ref's own path through FeatureCatalog, as the static overload does
		/// for any identifier.
		/// </summary>
		public FeatureRefTypeClr GetFeatureRefType()
		{
			FeatureRefTypeClr eType = FeatureCatalog.RefTypeOf(Ref.Model.KindOf(Ref.Path));
			// Keeps this wrapper reachable until the native call has returned, so collection
			// cannot release the native ref while it is in use.
			GC.KeepAlive(this);
			return eType;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSupported()
		{
			// Checks the full path, contexts included.
			bool fSupported = Ref.Model.IsSupported(Ref.Path);
			GC.KeepAlive(this);
			return fSupported;
		}

		/// <summary>
		/// A feature in a page context is also supported at job level when the bare feature is.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSupportedAtJobLevel()
		{
			// LeafOnly drops the contexts: for a path (context, feature) support of (feature)
			// alone is checked.
			bool fSupported = Ref.Model.IsSupported(Ref.Path.LeafOnly);
			GC.KeepAlive(this);
			return fSupported;
		}

		/// <summary>
		/// Each capability flag reads false when the feature has no declaration.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsRequired() => Decl != null && Decl.Required;

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSupportingUserDefinedValues() => Decl != null && Decl.UserDefinable;

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsFeatureRestricted() => Decl != null && Decl.FeatureRestricted;

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsUnspecifiedRestricted() => Decl != null && Decl.UnspecifiedRestricted;

		/// <summary>
		/// An undeclared feature gives an empty message rather than null.
		/// </summary>
		public string GetInfoBtnMsg_OnlyForUseByObservedFeatureClr() => Decl != null ? Decl.InfoBtnMsg : "";

		public string GetCbrBtnMsg_OnlyForUseByObservedFeatureClr() => Decl != null ? Decl.CbrBtnMsg : "";

		/// <summary>
		/// True only when the model's active default layer is the factory one, whatever layer this
		/// ref reads.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AreFactoryDefaultsActive() => Ref.Model.ActiveDefaultLayer == SettingsLayer.FactoryDefault;

		/// <summary>
		/// Unspecifying removes the value from the ref's settings; specifying a feature that has
		/// no value gives it its default, or the kind's empty value when it has no default.
		/// </summary>
		public unsafe void SetIsSpecified([MarshalAs(UnmanagedType.U1)] bool fIsSpecified)
		{
			// Passing null to SetValue is how a value is removed; Write(null) has the same effect.
			if (!fIsSpecified)
			{
				m_poFeatureRef->SetValue(null);
			}
			else if (!m_poFeatureRef->IsSpecified())
			{
				// Example: an Integer feature without a default is specified as 0; one with a
				// default of 5 is specified as 5.
				m_poFeatureRef->SetValue(m_poFeatureRef->GetDefaultValue() ?? EmptyValueOf(Ref.Model.KindOf(Ref.Path)));
			}
			// The native ref is used above, so the wrapper must stay alive until here.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The boxed types must match what the typed getters unbox, for example int for Integer and
		/// long ticks for DateTime.
		/// </summary>
		private static object EmptyValueOf(FeatureKind eKind)
		{
			switch (eKind)
			{
				case FeatureKind.Integer: return 0;
				case FeatureKind.Boolean: return false;
				case FeatureKind.String: return "";
				case FeatureKind.Bytes: return new byte[0];
				// DateTime has no zero value here: specifying it with no default gives the present
				// UTC time in ticks.
				case FeatureKind.DateTime: return DateTime.UtcNow.Ticks;
				// A zero length in thousandths of millimetres.
				case FeatureKind.Dimension: return new Dimension(0.0, Dimension.UnitsEnum.ThousandthsOfMillimeters);
				case FeatureKind.ListOfStrings: return new List<string>();
				case FeatureKind.ListOfOptions: return new List<ValueEnum>();
				// Every other kind, including options and the generic list kinds, gets NIL_VALUE.
				default: return ValueEnum.NIL_VALUE;
			}
		}

		/// <summary>
		/// Reads through one of the FeatureRef getters. An unsupported feature reads as
		/// unspecified and, under E_ASSERT_IF_UNSUPPORTED, fails an assertion.
		/// </summary>
		internal unsafe object Read(Func<IntPtr, object> read, ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			// Stays null for an unsupported feature, which is then reported as unspecified.
			object oValue = null;
			// Support is checked once here, so the getter delegates need no check of their own.
			if (Ref.Model.IsSupported(Ref.Path))
			{
				// The native pointer is passed as an IntPtr so the static getters below can serve
				// as the delegate.
				oValue = read((IntPtr)m_poFeatureRef);
			}
			else if (eAssertionPolicy == UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED)
			{
				// Any other policy returns null without an assertion.
				LowLevelUtilitiesForCSharp.AssertImpl(false, "Feature not supported: " + Ref.Path, "Read", "FeatureRefClr.Impl.cs", 0);
			}
			// A supported feature with no value in the layer also reads as unspecified, since the
			// getter returns null.
			rfIsSpecified = oValue != null;
			GC.KeepAlive(this);
			return oValue;
		}

		/// <summary>
		/// Reads the value in the ref's own settings layer.
		/// </summary>
		internal static object Current(IntPtr p) { unsafe { return ((FeatureRef*)p)->GetValue(); } }

		/// <summary>
		/// Reads the active defaults, whichever layer the ref is on.
		/// </summary>
		internal static object Default(IntPtr p) { unsafe { return ((FeatureRef*)p)->GetDefaultValue(); } }

		/// <summary>
		/// Reads the factory defaults.
		/// </summary>
		internal static object FactoryDefault(IntPtr p) { unsafe { return ((FeatureRef*)p)->GetFactoryDefaultValue(); } }

		/// <summary>
		/// Reads the job-level value through the native ref.
		/// </summary>
		internal static object JobLevel(IntPtr p) { unsafe { return ((FeatureRef*)p)->GetJobLevelValue(); } }

		/// <summary>
		/// Writes a value into the ref's settings inside a transaction of its own, which is aborted
		/// when the data model refuses the value, so a refused value leaves nothing behind. It is a
		/// plain one: a group transaction would deliver what an enclosing transaction holds back.
		/// </summary>
		internal unsafe void Write(object oValue)
		{
			// The transaction is opened before SetValue so that the write can be committed or
			// dropped as one step.
			Transaction* poTransaction = Transaction.Open(Ref.Model, false);
			try
			{
				// SetValue returns false when the data model refuses the value, for example an
				// integer outside its range.
				if (m_poFeatureRef->SetValue(oValue))
				{
					// Commits only on acceptance.
					poTransaction->Close(true);
				}
				else
				{
					// The address of the local handle is handed over, so the callee deals with the
					// open transaction itself rather than committing it.
					CloseTransactionIfItExists((std.NativeHandle2*)&poTransaction);
				}
			}
			finally
			{
				// Runs on every path, including an exception from SetValue, so the handle is
				// always freed.
				NativeHandle.Free(poTransaction);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// No transaction is opened here and no result is checked, unlike Write.
		/// </summary>
		internal unsafe void WriteDefault(object oValue)
		{
			m_poFeatureRef->SetDefaultValue(oValue);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// One int pair shared by options, integers, strings and bytes; each typed getter picks its
		/// own fallback for null.
		/// </summary>
		internal Tuple<int, int> Range
		{
			get { return Decl != null ? Decl.Range : null; }
			// The pair is copied before it is stored, and null clears the range; observers are
			// told FEAT_CHANGE_VALUE_CHANGED.
			set { Ref.Model.ChangeDecl(Ref.Path, ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.Range, (d, v) => d.Range = v, value == null ? null : Tuple.Create(value.Item1, value.Item2)); }
		}

		/// <summary>
		/// The characters a value may hold; null when the feature's sources declared none (the
		/// views then use their own defaults).
		/// </summary>
		public string GetSupportedCharacters() => Decl != null && Decl.SupportedCharacters.Length > 0 ? Decl.SupportedCharacters : null;

		/// <summary>
		/// Null is stored as an empty string, which GetSupportedCharacters then reads back as null.
		/// </summary>
		internal void SetSupportedCharacters(string sCharacters)
		{
			Ref.Model.ChangeDecl(Ref.Path, ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.SupportedCharacters, (d, v) => d.SupportedCharacters = v, sCharacters ?? "");
		}

		/// <summary>
		/// Subclasses use Model and Path to look up and change the declaration.
		/// </summary>
		internal DataModel Model => Ref.Model;

		internal SettingPath Path => Ref.Path;
	}

	public partial class OptionFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy of the same native ref.
		/// </summary>
		internal unsafe OptionFeatureRefClr(DataModelManager* roDataModelManager, OptionFeatureRef* roOptionFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roOptionFeatureRef)
		{
			m_roOptionFeatureRef = roOptionFeatureRef;
		}

		/// <summary>
		/// Maps unspecified to NIL_VALUE, the same value that SetCurrentOptionValue treats as
		/// unspecifying.
		/// </summary>
		private static ValueEnum AsOption(object oValue) => oValue == null ? ValueEnum.NIL_VALUE : (ValueEnum)oValue;

		/// <summary>
		/// Unspecified and unsupported both return eDefaultIfUnspecified, for example a NIL_VALUE
		/// read gives the caller's fallback.
		/// </summary>
		public ValueEnum GetCurrentOptionValue(ValueEnum eDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			ValueEnum eValue = GetCurrentOptionValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? eValue : eDefaultIfUnspecified;
		}

		/// <summary>
		/// The reads differ only in the getter handed to Read; each returns NIL_VALUE when
		/// unspecified.
		/// </summary>
		public ValueEnum GetCurrentOptionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsOption(Read(Current, ref rfIsSpecified, eAssertionPolicy));

		public ValueEnum GetDefaultOptionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsOption(Read(Default, ref rfIsSpecified, eAssertionPolicy));

		public ValueEnum GetFactoryDefaultOptionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsOption(Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy));

		public ValueEnum GetJobLevelCurrentOptionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsOption(Read(JobLevel, ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// NIL_VALUE unspecifies the feature; a value the feature does not support is refused.
		/// </summary>
		public void SetCurrentOptionValue(ValueEnum eValue) => Write(eValue == ValueEnum.NIL_VALUE ? (object)null : eValue);

		/// <summary>
		/// Goes through WriteDefault, so NIL_VALUE clears the default without a transaction.
		/// </summary>
		public void SetDefaultOptionValue(ValueEnum eValue) => WriteDefault(eValue == ValueEnum.NIL_VALUE ? (object)null : eValue);

		/// <summary>
		/// Returns a new list, so a caller's changes never reach the declaration.
		/// </summary>
		public List<ValueEnum> GetSupportedOptionValues()
		{
			FeatureDecl oDecl = Model.FindDecl(Path);
			// An undeclared feature or one without supported values gives an empty list.
			return oDecl != null && oDecl.SupportedValues != null ? new List<ValueEnum>(oDecl.SupportedValues) : new List<ValueEnum>();
		}

		/// <summary>
		/// Builds a fresh copy of the list and searches it on each call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsValueSupported(ValueEnum eValue) => GetSupportedOptionValues().Contains(eValue);

		/// <summary>
		/// Replaces the supported values, or with fMerge adds to them.
		/// </summary>
		public void AddSupportedOptionValues(List<ValueEnum> hoListOfValues, [MarshalAs(UnmanagedType.U1)] bool fMerge)
		{
			// Applies to this ref's full path only.
			Model.SetSupportedValues(Path, hoListOfValues, fMerge);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// With no range declared an option reads (0, 0).
		/// </summary>
		public Tuple<int, int> GetSupportedValueRangeForOption() => Range ?? new Tuple<int, int>(0, 0);

		public void SetSupportedValueRangeForOption(Tuple<int, int> hoRange) => Range = hoRange;

		/// <summary>
		/// An undeclared feature gives an empty list.
		/// </summary>
		public List<OptionWithStateCS> GetOptionStateInformation()
		{
			FeatureDecl oDecl = Model.FindDecl(Path);
			return oDecl != null ? oDecl.GetOptionStates() : new List<OptionWithStateCS>();
		}

		/// <summary>
		/// The value for the text sValue: a declared value whose id text it is, else a user-defined
		/// value made for it (shown as sDisplayStringOverride when given).
		/// </summary>
		public ValueEnum GetOrCreateValueEnumFromString(string sValue, string sDisplayStringOverride)
		{
			// Every call goes to ValueId.FromCpssString; AddUserDefinedOptionInAllContexts passes
			// null for the display override.
			return ValueId.FromCpssString(sValue, sDisplayStringOverride, true);
		}

		/// <summary>
		/// Makes a user-defined value for sValue and adds it to the supported values of the feature
		/// in every context it is declared in.
		/// </summary>
		public ValueEnum AddUserDefinedOptionInAllContexts(string sValue)
		{
			// The value is made first so that both paths below receive the same enum.
			ValueEnum eValue = GetOrCreateValueEnumFromString(sValue, null);
			List<ValueEnum> values = new List<ValueEnum> { eValue };
			// Merging keeps the values already supported.
			Model.SetSupportedValues(Path, values, true);
			// Also adds the value to the bare feature without its contexts, so those two paths
			// gain it.
			Model.SetSupportedValues(Path.LeafOnly, values, true);
			GC.KeepAlive(this);
			return eValue;
		}
	}

	public partial class BooleanFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe BooleanFeatureRefClr(DataModelManager* roDataModelManager, BooleanFeatureRef* roBooleanFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roBooleanFeatureRef)
		{
			m_roBooleanFeatureRef = roBooleanFeatureRef;
		}

		/// <summary>
		/// A null read unboxes to a null bool? and falls back to false; rfIsSpecified tells false
		/// apart from unspecified.
		/// </summary>
		public bool GetCurrentBooleanValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => (bool?)Read(Current, ref rfIsSpecified, eAssertionPolicy) ?? false;

		/// <summary>
		/// Overloads without a policy assert on an unsupported feature.
		/// </summary>
		public bool GetCurrentBooleanValue(ref bool rfIsSpecified) => GetCurrentBooleanValue(ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);

		/// <summary>
		/// Unspecified or unsupported returns fDefaultIfUnspecified.
		/// </summary>
		public bool GetCurrentBooleanValue(bool fDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			bool fValue = GetCurrentBooleanValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? fValue : fDefaultIfUnspecified;
		}

		public bool GetCurrentBooleanValue(bool fDefaultIfUnspecified) => GetCurrentBooleanValue(fDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);

		/// <summary>
		/// The current value without the specified flag: false when unspecified.
		/// </summary>
		public bool GetCurrentBooleanValueOnly()
		{
			// The flag is read and dropped.
			bool fIsSpecified = false;
			// This policy keeps an unsupported feature from asserting; it simply reads false.
			return GetCurrentBooleanValue(ref fIsSpecified, UnsupportedFeatureAssertEnumClr.E_UNSUPPORTED_AND_UNSPECIFIED_OK);
		}

		/// <summary>
		/// Same as GetCurrentBooleanValue with a fallback; the policy is passed through unchanged.
		/// </summary>
		public bool GetCurrentBooleanValueOnly(bool fDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => GetCurrentBooleanValue(fDefaultIfUnspecified, eAssertionPolicy);

		/// <summary>
		/// Default and factory-default reads always assert when unsupported and give false when
		/// unspecified.
		/// </summary>
		public bool GetDefaultBooleanValue(ref bool rfIsSpecified) => (bool?)Read(Default, ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED) ?? false;

		public bool GetFactoryDefaultBooleanValue(ref bool rfIsSpecified) => (bool?)Read(FactoryDefault, ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED) ?? false;

		/// <summary>
		/// The bool is boxed and written through a transaction; a refused value leaves the setting
		/// as it was.
		/// </summary>
		public void SetCurrentBooleanValue([MarshalAs(UnmanagedType.U1)] bool fValue) => Write(fValue);
	}

	public partial class IntegerFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe IntegerFeatureRefClr(DataModelManager* roDataModelManager, IntegerFeatureRef* roIntegerFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roIntegerFeatureRef)
		{
			m_roIntegerFeatureRef = roIntegerFeatureRef;
		}

		/// <summary>
		/// The stored value must be a boxed int for this unbox; unspecified reads 0.
		/// </summary>
		public int GetCurrentIntegerValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => (int?)Read(Current, ref rfIsSpecified, eAssertionPolicy) ?? 0;

		/// <summary>
		/// Asserts when the feature is unsupported.
		/// </summary>
		public int GetCurrentIntegerValue(ref bool rfIsSpecified) => GetCurrentIntegerValue(ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);

		/// <summary>
		/// Example: an unspecified feature read with fallback 7 returns 7.
		/// </summary>
		public int GetCurrentIntegerValue(int iDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			int iValue = GetCurrentIntegerValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? iValue : iDefaultIfUnspecified;
		}

		/// <summary>
		/// Asserts when the feature is unsupported.
		/// </summary>
		public int GetCurrentIntegerValue(int iDefaultIfUnspecified) => GetCurrentIntegerValue(iDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);

		/// <summary>
		/// Both reads assert when unsupported and give 0 when unspecified.
		/// </summary>
		public int GetDefaultIntegerValue(ref bool rfIsSpecified) => (int?)Read(Default, ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED) ?? 0;

		public int GetFactoryDefaultIntegerValue(ref bool rfIsSpecified) => (int?)Read(FactoryDefault, ref rfIsSpecified, UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED) ?? 0;

		/// <summary>
		/// A value outside the supported range is refused.
		/// </summary>
		public void SetCurrentIntegerValue(int iValue) => Write(iValue);

		/// <summary>
		/// With no range declared an integer reads the whole int range.
		/// </summary>
		public Tuple<int, int> GetSupportedValueRangeForInteger() => Range ?? new Tuple<int, int>(int.MinValue, int.MaxValue);

		/// <summary>
		/// Null removes the declared range, which then reads as the whole int range again.
		/// </summary>
		public void SetSupportedValueRangeForInteger(Tuple<int, int> hoRange) => Range = hoRange;
	}

	public partial class StringFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe StringFeatureRefClr(DataModelManager* roDataModelManager, StringFeatureRef* roStringFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roStringFeatureRef)
		{
			m_roStringFeatureRef = roStringFeatureRef;
		}

		/// <summary>
		/// Unspecified or unsupported returns sDefaultIfUnspecified, which may be null.
		/// </summary>
		public string GetCurrentStringValue(string sDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			string sValue = GetCurrentStringValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? sValue : sDefaultIfUnspecified;
		}

		/// <summary>
		/// Unspecified reads as an empty string, so only rfIsSpecified tells it apart from a stored
		/// empty string.
		/// </summary>
		public string GetCurrentStringValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => (string)Read(Current, ref rfIsSpecified, eAssertionPolicy) ?? "";

		public string GetDefaultStringValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => (string)Read(Default, ref rfIsSpecified, eAssertionPolicy) ?? "";

		public string GetFactoryDefaultStringValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => (string)Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy) ?? "";

		/// <summary>
		/// A string whose length is outside the supported range is refused.
		/// </summary>
		public void SetCurrentStringValue(string sValue) => Write(sValue ?? "");

		/// <summary>
		/// Unlike the other kinds there is no fallback: null when no range is declared.
		/// </summary>
		public Tuple<int, int> GetSupportedValueRangeForString() => Range;

		/// <summary>
		/// Null clears the declared length range.
		/// </summary>
		public void SetSupportedValueRangeForString(Tuple<int, int> hoRange) => Range = hoRange;
	}

	public partial class BytesFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe BytesFeatureRefClr(DataModelManager* roDataModelManager, BytesFeatureRef* roBytesFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roBytesFeatureRef)
		{
			m_roBytesFeatureRef = roBytesFeatureRef;
		}

		/// <summary>
		/// Returns a clone, so callers cannot change the stored array; unspecified gives an empty
		/// array.
		/// </summary>
		private static byte[] Copy(object oValue) => oValue == null ? new byte[0] : (byte[])((byte[])oValue).Clone();

		/// <summary>
		/// Decodes with Encoding.UTF8, which replaces invalid byte sequences rather than throwing.
		/// </summary>
		private static string Utf8(byte[] abValue) => Encoding.UTF8.GetString(abValue);

		/// <summary>
		/// Each read returns its own copy; rfIsSpecified tells an empty value apart from none.
		/// </summary>
		public byte[] GetCurrentBytesValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(Current, ref rfIsSpecified, eAssertionPolicy));

		public byte[] GetDefaultBytesValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(Default, ref rfIsSpecified, eAssertionPolicy));

		public byte[] GetFactoryDefaultBytesValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// The bytes are copied and then decoded, so an unspecified value reads as an empty string.
		/// </summary>
		public string GetCurrentBytesValueAsStringFromUtf8Buffer(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Utf8(GetCurrentBytesValue(ref rfIsSpecified, eAssertionPolicy));

		public string GetDefaultBytesValueAsStringFromUtf8Buffer(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Utf8(GetDefaultBytesValue(ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// A value whose length is outside the supported range is refused.
		/// </summary>
		public void SetCurrentBytesValue(byte[] abValue) => Write(abValue == null ? new byte[0] : (byte[])abValue.Clone());

		/// <summary>
		/// The range is checked on bytes, not characters: "é" encodes to 2 bytes, so a maximum of 1
		/// refuses it.
		/// </summary>
		public void SetCurrentBytesValueWithStringToUtf8Buffer(string sValue) => SetCurrentBytesValue(Encoding.UTF8.GetBytes(sValue ?? ""));

		/// <summary>
		/// With no range declared any length from 0 up is allowed.
		/// </summary>
		public Tuple<int, int> GetSupportedValueRangeForBytes() => Range ?? new Tuple<int, int>(0, int.MaxValue);

		/// <summary>
		/// Null clears the declared length range.
		/// </summary>
		public void SetSupportedValueRangeForBytes(Tuple<int, int> hoRange) => Range = hoRange;

		/// <summary>
		/// Stores into the same declaration field that GetSupportedCharacters reads.
		/// </summary>
		public void SetSupportedCharactersForBytes(string sCharacters) => SetSupportedCharacters(sCharacters);
	}

	public partial class DateTimeFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe DateTimeFeatureRefClr(DataModelManager* roDataModelManager, DateTimeFeatureRef* roDateTimeFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roDateTimeFeatureRef)
		{
			m_roDateTimeFeatureRef = roDateTimeFeatureRef;
		}

		/// <summary>
		/// The stored value must be boxed long ticks; unspecified reads as 0 ticks.
		/// </summary>
		private static UtcTimeClr AsTime(object oValue) => new UtcTimeClr(oValue == null ? 0L : (long)oValue);

		/// <summary>
		/// Unspecified or unsupported returns oDefaultIfUnspecified.
		/// </summary>
		public UtcTimeClr GetCurrentDateTimeValue(UtcTimeClr oDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			UtcTimeClr oValue = GetCurrentDateTimeValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? oValue : oDefaultIfUnspecified;
		}

		/// <summary>
		/// The time is rebuilt from the ticks on every read.
		/// </summary>
		public UtcTimeClr GetCurrentDateTimeValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsTime(Read(Current, ref rfIsSpecified, eAssertionPolicy));

		public UtcTimeClr GetDefaultDateTimeValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsTime(Read(Default, ref rfIsSpecified, eAssertionPolicy));

		public UtcTimeClr GetFactoryDefaultDateTimeValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsTime(Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// Writes long ticks, the same type AsTime unboxes.
		/// </summary>
		public void SetCurrentDateTimeValue(UtcTimeClr oValue) => Write(oValue.UtcTicks);
	}

	public partial class DimensionFeatureRefClr
	{
		/// <summary>
		/// Keeps the typed pointer beside the base class copy.
		/// </summary>
		internal unsafe DimensionFeatureRefClr(DataModelManager* roDataModelManager, DimensionFeatureRef* roDimensionFeatureRef)
			: base(roDataModelManager, (FeatureRef*)roDimensionFeatureRef)
		{
			m_roDimensionFeatureRef = roDimensionFeatureRef;
		}

		/// <summary>
		/// Unspecified reads as a DimensionClr built with no arguments.
		/// </summary>
		private static DimensionClr AsDimension(object oValue) => oValue == null ? new DimensionClr() : new DimensionClr((Dimension)oValue);

		/// <summary>
		/// Unspecified or unsupported returns oDefaultIfUnspecified.
		/// </summary>
		public DimensionClr GetCurrentDimensionValue(DimensionClr oDefaultIfUnspecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			bool fIsSpecified = false;
			DimensionClr oValue = GetCurrentDimensionValue(ref fIsSpecified, eAssertionPolicy);
			return fIsSpecified ? oValue : oDefaultIfUnspecified;
		}

		/// <summary>
		/// The stored value must be a Dimension for the cast in AsDimension.
		/// </summary>
		public DimensionClr GetCurrentDimensionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsDimension(Read(Current, ref rfIsSpecified, eAssertionPolicy));

		public DimensionClr GetDefaultDimensionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsDimension(Read(Default, ref rfIsSpecified, eAssertionPolicy));

		public DimensionClr GetFactoryDefaultDimensionValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => AsDimension(Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// A value outside the supported range is refused.
		/// </summary>
		public void SetCurrentDimensionValue(DimensionClr oValue) => Write(oValue.Value);

		/// <summary>
		/// Dimension ranges live in their own declaration field, apart from the int Range.
		/// </summary>
		public Tuple<DimensionClr, DimensionClr> GetSupportedValueRangeForDimension()
		{
			FeatureDecl oDecl = Model.FindDecl(Path);
			Tuple<Dimension, Dimension> oRange = oDecl != null ? oDecl.DimensionRange : null;
			// With no range declared both ends are DimensionClr values built with no arguments.
			return oRange == null ? new Tuple<DimensionClr, DimensionClr>(new DimensionClr(), new DimensionClr()) : new Tuple<DimensionClr, DimensionClr>(new DimensionClr(oRange.Item1), new DimensionClr(oRange.Item2));
		}

		/// <summary>
		/// hoRange must not be null, since both of its items are read.
		/// </summary>
		public void SetSupportedValueRangeForDimension(Tuple<DimensionClr, DimensionClr> hoRange)
		{
			// Observers are told FEAT_CHANGE_VALUE_CHANGED as for the int ranges.
			Model.ChangeDecl(Path, ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.DimensionRange, (d, v) => d.DimensionRange = v, Tuple.Create(hoRange.Item1.Value, hoRange.Item2.Value));
			GC.KeepAlive(this);
		}
	}

	public partial class ListOfValuesRefClr
	{
		/// <summary>
		/// Serves the generic ListOfValues and ListOfFeatures kinds.
		/// </summary>
		internal unsafe ListOfValuesRefClr(DataModelManager* roDataModelManager, ListOfValuesRef* roListOfValuesRef)
			: base(roDataModelManager, (FeatureRef*)roListOfValuesRef)
		{
			// Keeps the typed pointer beside the base class copy.
			m_roListOfValuesRef = roListOfValuesRef;
		}
	}

	public partial class ListOfStringsFeatureRefClr
	{
		/// <summary>
		/// Takes the list pointer as is, since Create casts every list kind to ListOfValuesRef.
		/// </summary>
		internal unsafe ListOfStringsFeatureRefClr(DataModelManager* roDataModelManager, ListOfValuesRef* roListOfValuesRef)
			: base(roDataModelManager, roListOfValuesRef)
		{
			// Keeps the typed pointer beside the base class copy.
			m_roListOfValuesRef = roListOfValuesRef;
		}

		/// <summary>
		/// A new list holding the same strings; unspecified gives an empty list.
		/// </summary>
		private static List<string> Copy(object oValue) => oValue == null ? new List<string>() : new List<string>((List<string>)oValue);

		/// <summary>
		/// Each read returns its own list.
		/// </summary>
		public List<string> GetCurrentListOfStringsValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(Current, ref rfIsSpecified, eAssertionPolicy));

		public List<string> GetDefaultListOfStringsValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(Default, ref rfIsSpecified, eAssertionPolicy));

		public List<string> GetFactoryDefaultListOfStringsValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy) => Copy(Read(FactoryDefault, ref rfIsSpecified, eAssertionPolicy));

		/// <summary>
		/// Unlike strings and bytes, a null list is written as null, which unspecifies the feature;
		/// a non-null list is copied first.
		/// </summary>
		public void SetCurrentListOfStringsValue(List<string> hoValue) => Write(hoValue == null ? null : new List<string>(hoValue));
	}

	public partial class ListOfOptionsFeatureRefClr
	{
		/// <summary>
		/// Takes the list pointer as is, since Create casts every list kind to ListOfValuesRef.
		/// </summary>
		internal unsafe ListOfOptionsFeatureRefClr(DataModelManager* roDataModelManager, ListOfValuesRef* roListOfValuesRef)
			: base(roDataModelManager, roListOfValuesRef)
		{
			// Keeps the typed pointer beside the base class copy.
			m_roListOfValuesRef = roListOfValuesRef;
		}

		public List<ValueEnum> GetCurrentListOfOptionsValue(ref bool rfIsSpecified, UnsupportedFeatureAssertEnumClr eAssertionPolicy)
		{
			object oValue = Read(Current, ref rfIsSpecified, eAssertionPolicy);
			// Copies the stored list so the caller cannot change the setting through it.
			return oValue == null ? new List<ValueEnum>() : new List<ValueEnum>((List<ValueEnum>)oValue);
		}

		/// <summary>
		/// A null list unspecifies the feature; otherwise a copy is written.
		/// </summary>
		public void SetCurrentListOfOptionsValue(List<ValueEnum> hoValue) => Write(hoValue == null ? null : new List<ValueEnum>(hoValue));
	}
}
