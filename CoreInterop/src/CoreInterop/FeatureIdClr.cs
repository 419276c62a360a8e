/*
 * Wraps one native FeatureId pointer for managed callers. Text, enum and hash queries are
 * forwarded to Module1 with that pointer. Dispose releases the pointer once and leaves the field
 * null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CoreInterop;

public partial class FeatureIdClr : IComparable<FeatureIdClr>, IEqualityComparer<FeatureIdClr>, IDisposable
{
	private unsafe FeatureId* m_poFeatureId;

	public string DisplayString => ToString();

	/// <summary>
	/// Runs apb and then ape on the pointer, then nulls the field, so a second Dispose skips the
	/// release.
	/// </summary>
	private unsafe void ReleaseFeatureId()
	{
		FeatureId* ptr = m_poFeatureId;
		if (ptr != null)
		{
			Module1.apb(ptr);
			Module1.ape(ptr);
		}
		m_poFeatureId = null;
	}

	public unsafe string GetAsCpssWideString()
	{
		string result = ConverterClr.ToString(Module1.apa(m_poFeatureId));
		// KeepAlive keeps this instance reachable until the native call that used its pointer has
		// returned.
		GC.KeepAlive(this);
		return result;
	}

	public unsafe DataModelIds.tagFeatureEnum GetFeatureEnum()
	{
		DataModelIds.tagFeatureEnum result = Module1.aoz(m_poFeatureId);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe ObbeNo.DataModelIdsClr.FeatureEnum GetManagedFeatureEnum()
	{
		DataModelIds.tagFeatureEnum result = Module1.aoz(m_poFeatureId);
		GC.KeepAlive(this);
		return (ObbeNo.DataModelIdsClr.FeatureEnum)result;
	}

	public override unsafe int GetHashCode()
	{
		uint result = Module1.apg(m_poFeatureId);
		GC.KeepAlive(this);
		return (int)result;
	}

	public virtual unsafe int GetHashCode(FeatureIdClr target)
	{
		// Hashes target's pointer, not this instance's. The unsigned hash is reinterpreted, so
		// values above int.MaxValue come back negative.
		uint result = Module1.apg(target.m_poFeatureId);
		GC.KeepAlive(this);
		return (int)result;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseFeatureId();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
