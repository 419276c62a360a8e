/*
 * Wraps a native SpecialPageItem pointer so managed code can read its processing status and
 * feature identifier through Module1 calls. The pointer comes from the internal constructor and is
 * returned unchanged by GetSpecialPageItem. Dispose only runs the empty ReleaseResources, which
 * leaves the pointer untouched.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public partial class SpecialPageItemClr : IDisposable
	{
		private unsafe SpecialPageItem* m_krSpecialPageItem;

		internal unsafe SpecialPageItemClr(SpecialPageItem* kroSpecialPageItem)
		{
			this.m_krSpecialPageItem = kroSpecialPageItem;
		}

		private void ReleaseResources()
		{
		}

		public void Dump(DumpArgs dumpargs)
		{
		}

		public unsafe SpecialPageItemClr.ProcessingStatusClr GetProcessingStatus()
		{
			// The native result is cast straight to the enum, with no range check.
			SpecialPageItemClr.ProcessingStatusClr processingStatus = (SpecialPageItemClr.ProcessingStatusClr)Module1.bjd(this.m_krSpecialPageItem);
			GC.KeepAlive(this);
			return processingStatus;
		}

		public unsafe FeatureIdentifierClr GetFeatureIdentifierClr()
		{
			FeatureIdentifierClr featureIdentifierClr = new FeatureIdentifierClr(Module1.bjg(this.m_krSpecialPageItem));
			GC.KeepAlive(this);
			return featureIdentifierClr;
		}

		internal unsafe SpecialPageItem* GetSpecialPageItem()
		{
			return this.m_krSpecialPageItem;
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
		/// Members start at 1, so default(ProcessingStatusClr), which is 0, matches none of them.
		/// </summary>
		public enum ProcessingStatusClr
		{
			STATUS_UNCHANGED = 1,
			STATUS_NEW = 2,
			STATUS_MODIFIED = 3,
			STATUS_TO_BE_DELETED = 4
		}
	}
}
