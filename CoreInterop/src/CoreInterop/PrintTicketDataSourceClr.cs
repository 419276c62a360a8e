/*
 * Wraps a native print ticket data source and owns an InteropPrintTicketAccessClr. Dispose first
 * destroys and frees the native object, then disposes the owned wrapper, and clears both
 * references so a repeated Dispose does nothing.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using CoreInterop;

namespace CoreInterop
{
	public partial class PrintTicketDataSourceClr : IDataSourceClr, System.IDisposable
	{
		/// <summary>
		/// Owned by this class: disposing the data source disposes this too, and the
		/// null-conditional call skips it when it was never set.
		/// </summary>
		InteropPrintTicketAccessClr m_hInteropPrintTicketAccessClr = null;

		// data members
		private unsafe PrintTicketDataSource* m_poPrintTicketDataSource = null;

		protected virtual unsafe void Dispose( [MarshalAs( UnmanagedType.U1 )] bool fDisposing)
		{ unsafe{ if( fDisposing )
				{ if( m_poPrintTicketDataSource != null )
					{ NativeModule.DestructPrintTicketDataSource( m_poPrintTicketDataSource );
						NativeModule.Delete( m_poPrintTicketDataSource, 480UL );
					}

					m_poPrintTicketDataSource = null;

					m_hInteropPrintTicketAccessClr?.Dispose();
					m_hInteropPrintTicketAccessClr = null;
				}
			} }

		// overridden to provide class specific implementation
		public virtual unsafe DataSource* GetNativeDataSourceObject(){ return (DataSource*)m_poPrintTicketDataSource; }

		// gets the native object for backing references we want to pass to c++
		public unsafe PrintTicketDataSource* GetNativeDataSource() { return m_poPrintTicketDataSource; }

		public void Dispose()
		{ Dispose( true );
		  GC.SuppressFinalize( this );
		
			GC.KeepAlive( this );
		}
    }
}
