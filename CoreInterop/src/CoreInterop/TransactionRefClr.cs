/*
 * Holds a native transaction reference. Close passes the keep-changes flag to Module1.ayu, while
 * Dispose calls Module1.axt, deletes the native object and clears the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public partial class TransactionRefClr : IDisposable
	{
		private unsafe TransactionRef* m_pTransactionRef;

		private unsafe void ReleaseTransaction()
		{
			TransactionRef* transactionRefPointer = this.m_pTransactionRef;
			if (transactionRefPointer != null)
			{
				Module1.axt(transactionRefPointer);
				Module1.delete(transactionRefPointer, (ulong)24);
			}
			// Clearing the pointer makes a second Dispose skip the release, because of the null
			// check above.
			this.m_pTransactionRef = (TransactionRef*)0;
		}

		public unsafe void Close([MarshalAs(UnmanagedType.U1)] bool fKeepChanges = true)
		{
			Module1.ayu(this.m_pTransactionRef, fKeepChanges);
			GC.KeepAlive(this);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseTransaction();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
