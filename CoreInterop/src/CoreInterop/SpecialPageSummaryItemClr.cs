/*
 * Wraps a native SpecialPageSummaryItem pointer that the public constructor stores and
 * GetSpecialPageSummaryItem returns unchanged. Dispose only runs the empty ReleaseResources, which
 * leaves the pointer untouched.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public partial class SpecialPageSummaryItemClr : IComparable<SpecialPageSummaryItemClr>, IDisposable, IEqualityComparer<SpecialPageSummaryItemClr>
	{
		private unsafe SpecialPageSummaryItem* m_krSpecialPageSummaryItem;

		public unsafe SpecialPageSummaryItemClr(SpecialPageSummaryItem* kroSpecialPageSummaryItem)
		{
			this.m_krSpecialPageSummaryItem = kroSpecialPageSummaryItem;
		}

		private void ReleaseResources()
		{
		}

		public void Dump(DumpArgs dumpargs)
		{
		}

		public unsafe SpecialPageSummaryItem* GetSpecialPageSummaryItem()
		{
			return this.m_krSpecialPageSummaryItem;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		public override string ToString()
		{
			return this.GetDumpDisplayString(true);
		}

		/// <summary>
		/// Numbering starts at 1, so the value 0 names no order.
		/// </summary>
		public enum OrderEnumClr
		{
			ORDER_COVER_FRONT = 1,
			ORDER_EXCEPTION = 2,
			ORDER_INSERT = 3,
			ORDER_COVER_BACK = 4
		}
	}
}
