/*
 * Bridges native C++ objects and the CLR. Most Destroy helpers read an owned pointer from a
 * holder's first eight bytes, run a type-specific teardown and free a fixed-size block, skipping a
 * zero pointer. The Allocate helpers share one pattern: an overflow guard on the count, wm for
 * blocks of 4096 bytes or more, @new for smaller ones and null for zero. The rest drives module
 * load and process exit through the counter va and several flags. It also keeps a load-error
 * message in a GCHandle stored inside a native block and counts nested lock scopes around a shared
 * lock object.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;

internal partial class Module1
{
	internal static unsafe ulong GetMaxAllocationCount(std.u* self)
	{
		ulong result = 9223372036854775807uL;
		return result;
	}

	internal static unsafe void ReleaseBlockTraits(std.be._Bxty* self)
	{
	}

	internal static unsafe void ReleaseAllocator(std.bm* self)
	{
	}

	/// <summary>
	/// A zero pointer in the holder means nothing is owned, and the call then does nothing.
	/// Otherwise apk tears the iterator down before its 24-byte block is freed. The slot is not
	/// cleared, so each holder must be destroyed only once.
	/// </summary>
	internal static unsafe void DestroyValuesIterator(std.NativeHandle* self)
	{
		ListOfValuesIterator* ptr = (ListOfValuesIterator*)(*(long*)self);
		if (ptr != null)
		{
			apk(ptr);
			delete(ptr, 24uL);
		}
	}

	/// <summary>
	/// Each exception destroy helper here reinterprets its argument as CPException* and hands it to
	/// xl. The cast leaves the address unchanged, so xl receives exactly what the caller passed.
	/// </summary>
	internal static unsafe void DestroyUnknownKeyRequest(CPExceptionUnknownKeyRequest* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyOSApiError(CPExceptionOSApiError* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyTooManyArguments(CPExceptionTooManyArguments* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyInvalidArgument(CPExceptionInvalidArgument* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyDuplicateDictionaryIndexEntry(CPExceptionDuplicateDictionaryIndexEntry* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void ReleaseHandle(msclr.interop.details.el* self)
	{
		apj(*(long*)self);
	}

	internal static unsafe void DestroyByteBuffer(ByteBuffer* self)
	{
		xy((std.NativeBlockD*)self);
	}

	/// <summary>
	/// Returns self in both branches. The identity check matters because wq runs on self before yb
	/// reads _Right; if both were the same object, wq would act on the source before it is copied.
	/// </summary>
	internal static unsafe std.u* AssignFrom(std.u* self, std.u* _Right)
	{
		std.u* result;
		if (self == _Right)
		{
			result = self;
		}
		else
		{
			wq(self);
			yb(self, _Right);
			result = self;
		}
		return result;
	}

	/// <summary>
	/// Same shape as DestroyValuesIterator: a zero slot is skipped, otherwise yf runs and a
	/// 160-byte block is freed.
	/// </summary>
	internal static unsafe void DestroyExecutionContextEntry(std.eo* self)
	{
		ulong num = (ulong)(*(long*)self);
		if (num != 0L)
		{
			ExecutionContextEntry* ptr = (ExecutionContextEntry*)num;
			yf(ptr);
			delete(ptr, 160uL);
		}
	}

	internal static unsafe void delete(void* pointer, void* place, d.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Stores GetLastError in the first four bytes of self. RestoreLastError later writes that
	/// value back with SetLastError, so calls made in between cannot leave a changed last-error
	/// value behind. Returns self for chaining.
	/// </summary>
	internal static unsafe LastErrorPreserver* SaveLastError(LastErrorPreserver* self)
	{
		*(int*)self = (int)GetLastError();
		return self;
	}

	internal static unsafe std.u* Identity(std.u* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void RestoreLastError(LastErrorPreserver* self)
	{
		SetLastError((uint)(*(int*)self));
	}

	/// <summary>
	/// Records lastErrorToPreserve instead of calling GetLastError. RestoreLastError and
	/// GetLastErrorValue treat this value the same way.
	/// </summary>
	internal static unsafe LastErrorPreserver* SaveLastError(LastErrorPreserver* self, uint lastErrorToPreserve)
	{
		*(int*)self = (int)lastErrorToPreserve;
		return self;
	}

	/// <summary>
	/// Owned NotificationPostponerForMassSet: axu runs, then its 16-byte block is freed. A zero
	/// slot is skipped.
	/// </summary>
	internal static unsafe void DestroyNotificationPostponer(NativeSpanBlock* self)
	{
		NotificationPostponerForMassSet* ptr = (NotificationPostponerForMassSet*)(*(long*)self);
		if (ptr != null)
		{
			axu(ptr);
			delete(ptr, 16uL);
		}
	}

	internal static unsafe void DestroyTransactionRef(std.NativeHandle2* self)
	{
		TransactionRef* ptr = (TransactionRef*)(*(long*)self);
		if (ptr != null)
		{
			axt(ptr);
			delete(ptr, 24uL);
		}
	}

	/// <summary>
	/// Unlike the other holders, this one frees nothing itself. abo receives the whole holder, and
	/// only when its first eight bytes are nonzero.
	/// </summary>
	internal static unsafe void ReleaseIfAllocated(NativeSharedPtrHolder* self)
	{
		if (*(long*)self != 0L)
		{
			abo(self);
		}
	}

	internal static unsafe void DestroyRangeCapability(std.fk* self)
	{
		RangeCapability* ptr = (RangeCapability*)(*(long*)self);
		if (ptr != null)
		{
			azx(ptr);
			delete(ptr, 144uL);
		}
	}

	internal static unsafe void DestroyFeatureTable(std.ft* self)
	{
		acd(self);
	}

	internal static unsafe void DestroySettingsReferenceIterator(std.ch* self)
	{
		ListOfValuesSettingsReferenceIterator* ptr = (ListOfValuesSettingsReferenceIterator*)(*(long*)self);
		if (ptr != null)
		{
			baz(ptr);
			delete(ptr, 16uL);
		}
	}

	internal static unsafe void DestroyFunctionRecord(std.fu* self)
	{
		ace(self);
	}

	internal static unsafe ValueId* AllocateValueIdArray(std.fv* self, ulong _Count)
	{
		if (_Count > 768614336404564650uL)
		{
			wl();
		}
		ulong num = _Count * 24uL;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (ValueId*)result;
	}

	internal static unsafe void CopyConstructValueId(std.fv* allocator, ValueId* _Ptr, ValueId* self)
	{
		bzu(_Ptr, self);
	}

	internal static unsafe void delete(void* pointer, void* place, c.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void DestroyUtf8Exception(utf8.exception* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyInvalidCodePoint(utf8.CPExceptionInvalidCodePoint* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyInvalidUtf8(utf8.CPExceptionInvalidUtf8* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyNotEnoughRoom(utf8.CPExceptionNotEnoughRoom* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void DestroyOutOfRange(CPExceptionOutOfRange* self)
	{
		xl((CPException*)self);
	}

	internal static unsafe void ReleaseEncodingFacet(std.ef* self)
	{
	}

	internal static unsafe void ReleaseBxtyTraits(std.ee._Bxty* self)
	{
	}

	/// <summary>
	/// Returns the constant 9223372036854775806, one below GetMaxAllocationCount's value. self is
	/// not read.
	/// </summary>
	internal static unsafe ulong GetMaxStringCount(std.eh* self)
	{
		ulong result = 9223372036854775806uL;
		return result;
	}

	internal static unsafe char* AllocateCharBuffer(std.eg* self, ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
		{
			wl();
		}
		ulong num = _Count * 2;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (char*)result;
	}

	internal static unsafe void DestroyGcFacet(std.NativeBlockE* self)
	{
		afq(self);
	}

	internal static unsafe void DestroyGdFacet(std.gd* self)
	{
		afr(self);
	}

	internal static unsafe void DestroyFyFacet(std.fy* self)
	{
		afs(self);
	}

	/// <summary>
	/// This helper and the seven *FeatureRef destroy helpers below share one shape. A zero slot is
	/// skipped; otherwise the type's own teardown runs and an 88-byte block is freed.
	/// </summary>
	internal static unsafe void DestroyListOfValuesRef(NativeOffsetBlock* self)
	{
		ListOfValuesRef* ptr = (ListOfValuesRef*)(*(long*)self);
		if (ptr != null)
		{
			baq(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyDateTimeFeatureRef(NativeFlagBlock* self)
	{
		DateTimeFeatureRef* ptr = (DateTimeFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bcs(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyBooleanFeatureRef(NativeRefBlock* self)
	{
		BooleanFeatureRef* ptr = (BooleanFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bcr(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyDimensionFeatureRef(NativeCounterBlock* self)
	{
		DimensionFeatureRef* ptr = (DimensionFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bcq(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyBytesFeatureRef(NativeValueBlock* self)
	{
		BytesFeatureRef* ptr = (BytesFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bcp(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyStringFeatureRef(NativeHeaderBlock* self)
	{
		StringFeatureRef* ptr = (StringFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bat(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyIntegerFeatureRef(NativeTokenBlock* self)
	{
		IntegerFeatureRef* ptr = (IntegerFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bco(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyOptionFeatureRef(NativeMarkerBlock* self)
	{
		OptionFeatureRef* ptr = (OptionFeatureRef*)(*(long*)self);
		if (ptr != null)
		{
			bal(ptr);
			delete(ptr, 88uL);
		}
	}

	internal static unsafe void DestroyGeFacet(std.ge* self)
	{
		aft(self);
	}

	internal static unsafe void DestroyDzFacet(std.NativeSequence* self)
	{
		afu(self);
	}

	/// <summary>
	/// Owned SettingIdentifier: apz runs, then a 40-byte block is freed. This matches the 40-byte
	/// stride in AllocateSettingIdentifierArray.
	/// </summary>
	internal static unsafe void DestroySettingIdentifier(std.gh* self)
	{
		SettingIdentifier* ptr = (SettingIdentifier*)(*(long*)self);
		if (ptr != null)
		{
			apz(ptr);
			delete(ptr, 40uL);
		}
	}

	internal static unsafe void DestroyClFacet(std.cl* self)
	{
		afx(self);
	}

	internal static unsafe void DestroyGgFacet(std.gg* self)
	{
		afy(self);
	}

	internal static unsafe PrintTicketValueDictionaryEntry** AllocatePrintTicketValueDictionaryEntryArray(std.go* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			wl();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (PrintTicketValueDictionaryEntry**)result;
	}

	internal static unsafe void ReleaseUintRange(uint* _First, uint* _Last, std.gm* _Al)
	{
	}

	internal static unsafe void ReleasePrintTicketEntryRange(PrintTicketValueDictionaryEntry** _First, PrintTicketValueDictionaryEntry** _Last, std.go* _Al)
	{
	}

	internal static unsafe void ReleasePrintTicketEntryRange2(PrintTicketValueDictionaryEntry** _First, PrintTicketValueDictionaryEntry** _Last, std.gl* _Al)
	{
	}

	/// <summary>
	/// Passes the stored value, not self, to afu, and only when that value is nonzero.
	/// </summary>
	internal static unsafe void ReleaseEbBuffer(std.eb* self)
	{
		ulong num = (ulong)(*(long*)self);
		if (num != 0L)
		{
			afu(num);
		}
	}

	internal static unsafe void ReleaseGsBuffer(std.gs* self)
	{
		ulong num = (ulong)(*(long*)self);
		if (num != 0L)
		{
			afs(num);
		}
	}

	/// <summary>
	/// Elements are four bytes, and 4611686018427387903 × 4 = 18446744073709551612. 1024 elements
	/// reach the 4096-byte wm path.
	/// </summary>
	internal static unsafe DataModelIds.tagFeatureEnum* AllocateTagFeatureEnumArray(std.ea* self, ulong _Count)
	{
		if (_Count > 4611686018427387903uL)
		{
			wl();
		}
		ulong num = _Count * 4;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (DataModelIds.tagFeatureEnum*)result;
	}

	internal static unsafe SettingIdentifier* AllocateSettingIdentifierArray(std.gk* self, ulong _Count)
	{
		if (_Count > 461168601842738790uL)
		{
			wl();
		}
		ulong num = _Count * 40L;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (SettingIdentifier*)result;
	}

	internal static unsafe PrintTicketValueDictionaryEntry** AllocatePrintTicketEntryPointerArray(std.gl* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			wl();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (PrintTicketValueDictionaryEntry**)result;
	}

	internal static unsafe uint* AllocateUintArray(std.gm* self, ulong _Count)
	{
		if (_Count > 4611686018427387903uL)
		{
			wl();
		}
		ulong num = _Count * 4;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (uint*)result;
	}

	internal static unsafe PageRange* AllocatePageRangeArray(std.gn* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			wl();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (PageRange*)result;
	}

	/// <summary>
	/// CXString is declared with Size = 8, which gives the eight-byte stride and the same limit as
	/// the pointer arrays.
	/// </summary>
	internal static unsafe CXString* AllocateCXStringArray(std.cm* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			wl();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (CXString*)result;
	}

	internal static unsafe void CopyConstructSettingIdentifier(std.gk* allocator, SettingIdentifier* _Ptr, SettingIdentifier* self)
	{
		azc(_Ptr, self);
	}

	internal static unsafe void CopyConstructCXString(std.cm* allocator, CXString* _Ptr, CXString* self)
	{
		apt(_Ptr, self);
	}

	internal static unsafe void DestroyCjFacet(std.NativeBlockA* self)
	{
		aje(self);
	}

	internal static unsafe DebugContextReference* IdentityDebugContext(DebugContextReference* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads back the code saved by either SaveLastError overload without touching the thread's
	/// last-error state.
	/// </summary>
	internal static unsafe uint GetLastErrorValue(LastErrorPreserver* self)
	{
		return (uint)(*(int*)self);
	}

	/// <summary>
	/// Unlike the other pointer holders, teardown here is bav followed by bfg rather than a sized
	/// delete.
	/// </summary>
	internal static unsafe void DisposeListOfValuesItemId(NativeIndexBlock* self)
	{
		ListOfValuesItemId* ptr = (ListOfValuesItemId*)(*(long*)self);
		if (ptr != null)
		{
			bav(ptr);
			bfg(ptr);
		}
	}

	internal static unsafe std.hh* AllocateHnArray(std.hn* self, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
		{
			wl();
		}
		ulong num = _Count * 72L;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (std.hh*)result;
	}

	internal static unsafe std.hb* AllocateHoArray(std.ho* self, ulong _Count)
	{
		if (_Count > 461168601842738790uL)
		{
			wl();
		}
		ulong num = _Count * 40L;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (std.hb*)result;
	}

	/// <summary>
	/// Elements are sixteen bytes, and 1152921504606846975 × 16 = 18446744073709551600. 256
	/// elements reach the wm path.
	/// </summary>
	internal static unsafe std.hr* AllocateHrArray(std.hs* self, ulong _Count)
	{
		if (_Count > 1152921504606846975uL)
		{
			wl();
		}
		ulong num = _Count * 16;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (std.hr*)result;
	}

	internal static unsafe void DestroyHxFacet(std.hx* self)
	{
		amk(self);
	}

	internal static unsafe void ReleaseHzBuffer(std.hz* self)
	{
		ulong num = (ulong)(*(long*)self);
		if (num != 0L)
		{
			amk(num);
		}
	}

	internal static unsafe NativeSharedPtrCarrier* AllocateHwArray(std.hy* self, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			wl();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096L)
		{
			result = wm(num);
		}
		else if (num != 0L)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (NativeSharedPtrCarrier*)result;
	}

	/// <summary>
	/// Used when cleanup after a failed load fails in turn. innerException carries the load
	/// failure, and nestedException carries the cleanup failure, or null when the thrown object was
	/// not an Exception.
	/// </summary>
	internal unsafe static void ThrowNestedException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal unsafe static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal unsafe static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal unsafe static void RegisterUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Returns false when __scrt_native_dllmain_reason is 0 or 1 and true for every other value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool __scrt_is_safe_for_managed_code()
	{
		return (int)__scrt_native_dllmain_reason switch
		{
			0 => false,
			1 => false,
			_ => true,
		};
	}

	[SecuritySafeCritical]
	internal unsafe static int UnmanagedExitStub(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Returns true when anc() holds and uz is clear, or when ane() holds, vf is clear and native
	/// startup is still uninitialized. Example: with anc() false, ane() true, vf false and the
	/// state uninitialized, the result is true, and uz does not matter.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShouldRunNativeStartup()
	{
		int result;
		if ((!anc() || uz) && (!ane() || vf || __scrt_current_native_startup_state != __scrt_native_startup_state.__scrt_uninitialized))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsUxFlagSet()
	{
		return ux;
	}

	/// <summary>
	/// ExitCode 0 makes OnProcessExitHandler return at once.
	/// </summary>
	internal unsafe static void ResetVbState()
	{
		ExitCode = 0;
	}

	/// <summary>
	/// Zeroing StartupFlags lets the Interlocked.Exchange gate in OnProcessExitHandler pass one
	/// more time.
	/// </summary>
	internal unsafe static void ResetUsState()
	{
		StartupFlags = 0;
	}

	internal unsafe static void ResetVdFlag()
	{
		HasExited = false;
	}

	internal unsafe static void ResetVeProgress()
	{
		InitProgress = Progress.None;
	}

	internal unsafe static void ResetUuProgress()
	{
		LockProgress = Progress.None;
	}

	internal unsafe static void ResetVgProgress()
	{
		ShutdownProgress = Progress.None;
	}

	internal unsafe static void ResetUwProgress()
	{
		UnlockProgress = Progress.None;
	}

	[SecuritySafeCritical]
	internal unsafe static void ReportDefaultAppDomainFailure(LanguageSupport* self)
	{
		SetErrorMessage((NativePointerBlock*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		anh();
	}

	[SecurityCritical]
	internal unsafe static void OnAppExit()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// _exit_callback runs first and uz is cleared after it. _cexit runs and the startup state
	/// returns to uninitialized only if vc was set, and vf is cleared last. Clearing uz and vf can
	/// make ShouldRunNativeStartup true again.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int OnProcessExit(void* cookie)
	{
		_exit_callback();
		uz = false;
		if (vc)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
			vc = false;
		}
		vf = false;
		return 0;
	}

	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
	internal unsafe static void OnProcessExitHandler(object sender, EventArgs args)
	{
		// Returns at once when ExitCode is 0. Interlocked.Exchange then lets through only the
		// first caller that finds StartupFlags at 0. That caller decrements va and runs OnAppExit,
		// and any runs only when va reached 0. For example, va 1 becomes 0 and any runs, while va
		// 2 becomes 1 and it does not.
		if (ExitCode == 0)
		{
			return;
		}
		if (Interlocked.Exchange(ref StartupFlags, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref va) == 0;
			OnAppExit();
			if (flag)
			{
				any();
			}
		}
	}

	/// <summary>
	/// Undoes LoadNativeModule's va increment with the same decrement, OnAppExit and any sequence
	/// as OnProcessExitHandler. A failure here is rethrown with innerException attached, so the
	/// original load error is kept alongside the cleanup error.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
	[SecurityCritical]
	internal unsafe static void ExitAndRelease(LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref va) == 0;
			OnAppExit();
			if (flag)
			{
				any();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedException(innerException, null);
		}
	}

	/// <summary>
	/// Puts a GCHandle in self's first eight bytes so SetErrorMessage and GetErrorMessage have a
	/// place to keep text. FreeLanguageSupport releases it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* PinLanguageSupport(LanguageSupport* self)
	{
		AllocateHandle((NativePointerBlock*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void FreeLanguageSupport(LanguageSupport* self)
	{
		FreeHandle((NativePointerBlock*)self);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
	internal unsafe static void LoadNativeModule(LanguageSupport* self)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// Setting the default text first means a failure anywhere below reports at least this
			// message, unless other text is stored through SetErrorMessage before the throw.
			SetErrorMessage((NativePointerBlock*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// Inside a finally of a constrained region, the increment and flag = true cannot
				// be split by an asynchronous abort. flag therefore tells the catch blocks exactly
				// whether va must be decremented.
				Interlocked.Increment(ref va);
				flag = true;
			}
			anv(self);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				// ExitAndRelease can itself throw the nested-exception error, and then the
				// ThrowModuleLoadException below is not reached.
				ExitAndRelease(self, ex);
			}
			ThrowModuleLoadException(GetErrorMessage((NativePointerBlock*)self), ex);
		}
		catch
		{
			if (flag)
			{
				ExitAndRelease(self, null);
			}
			ThrowModuleLoadException(GetErrorMessage((NativePointerBlock*)self), null);
		}
	}

	[SecuritySafeCritical]
	internal unsafe static string GetErrorMessage(NativePointerBlock* self)
	{
		// self's first eight bytes hold the GCHandle made by AllocateHandle, and its Target is
		// returned (null if none was set). A non-string Target makes the cast throw
		// InvalidCastException.
		IntPtr hglobal = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)hglobal;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static NativePointerBlock* SetErrorMessage(NativePointerBlock* self, string message)
	{
		IntPtr hglobal = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)hglobal;
		// Overwrites the previous message and returns self so calls can be chained.
		gCHandle.Target = message;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandle(NativePointerBlock* self)
	{
		IntPtr hglobal = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)hglobal;
		// Frees the handle and zeroes the slot. A later Get, Set or Free on the same block
		// converts a zero IntPtr, which GCHandle rejects with InvalidOperationException.
		gCHandle.Free();
		*(long*)self = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static NativePointerBlock* AllocateHandle(NativePointerBlock* self)
	{
		// GCHandle.Alloc(null) creates a Normal handle with no target, and it lives until
		// FreeHandle frees it.
		IntPtr hglobal = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)hglobal.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetThreadValue()
	{
		// When ExitTable is set, its value is reinterpreted as a GCHandle and returned boxed;
		// otherwise the result is null.
		if (ExitTable != null)
		{
			IntPtr value = new IntPtr(ExitTable);
			return GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetThreadValue(object value)
	{
		ExitTable = 0L;
		aok(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasLockObject()
	{
		int result;
		if (aol() != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void IncrementLockCount()
	{
		// When no lock object exists, a fresh object goes to SetThreadValue and the count restarts
		// at 0 before the increment. Example: with no object the count ends at 1, and a second
		// call brings it to 2.
		if (!HasLockObject())
		{
			SetThreadValue(new object());
			ExitTableCount = 0;
		}
		ExitTableCount++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void DecrementLockCount()
	{
		// Balances IncrementLockCount: a count of 2 becomes 1 with no further action, while 1
		// becomes 0 and aom runs.
		ExitTableCount--;
		if (ExitTableCount == 0)
		{
			aom();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		// Monitor.Enter throws ArgumentNullException when aol() returns null, which is why
		// TryEnterLock and TryExitLock check HasLockObject first.
		Monitor.Enter(aol());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(aol());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (HasLockObject())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (HasLockObject())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryAcquireLockScope()
	{
		// The increment creates the lock object if needed, and the result reports whether one now
		// exists. Each call needs a matching ReleaseLockScope.
		IncrementLockCount();
		return HasLockObject();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockScope()
	{
		DecrementLockCount();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (TryAcquireLockScope() == flag)
		{
			// 256 bytes hold 32 eight-byte function pointers, matching the capacity 32 stored in
			// vs. vr and vv receive the same encoded address. Returns 1 only when the lock scope
			// was acquired.
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			vr = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			vv = vr;
			vs = 32uL;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		// Same setup as _initatexit_m, but 1 is returned even when no scope was acquired and the
		// list fields were left untouched.
		if (TryAcquireLockScope() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			delegate*<void>* value = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitbegin_app_domain = value;
			__onexitend_app_domain = value;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		// The argument's value is treated as a metadata method token. It is cast to int, keeping
		// the low 32 bits, and resolved in this module, and the method's native entry point is
		// returned.
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
