/*
 * Builds a native OverriddenDefaultsDataSource on top of a print ticket data source, with a
 * default print ticket chosen from the explorer context. The app defaults context uses the user's
 * default ticket for the queue. Any other non-default context uses the printer's default ticket.
 * The default enum value gets no ticket. When a ticket exists, it is wrapped so the native side
 * receives an IPrintTicketAccess. The resulting pointer is handed to native consumers as a base
 * DataSource. Only Dispose(true) releases anything, through Destruct.
 */
namespace CoreInterop
{
	using System;
	using System.Runtime.InteropServices;
	using VoyagerDesktopUtilities.PrintTicketUtilities;

	public partial class OverriddenDefaultsDataSourceClr : IDataSourceClr, IDisposable
	{
		private unsafe OverriddenDefaultsDataSource* m_poOverriddenDefaultsDataSource;
		private InteropPrintTicketAccessClr m_hInteropPrintTicketAccessClr;
		private SystemPrintingPrintTicket m_hDefaultPrintTicket;

		public unsafe OverriddenDefaultsDataSourceClr(PrintTicketDataSourceClr hoPrintTicketDataSource, ExplorerContextClr eContext, string sQueueName)
		{
			this.m_hInteropPrintTicketAccessClr = null;   // This must at least be initialized.
			this.m_poOverriddenDefaultsDataSource = null; // This must at least be initialized.
			this.m_hDefaultPrintTicket = null;
			// Example: for APP_DEFAULTS_CONTEXT the user default ticket is loaded. For any other
			// context except the default value, the printer default ticket is loaded instead.
			if (ExplorerContextClr.APP_DEFAULTS_CONTEXT == eContext)
			{
				this.m_hDefaultPrintTicket = SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsUser(sQueueName, false);
			}
			else if (default(ExplorerContextClr) != eContext)
			{
				this.m_hDefaultPrintTicket = SystemPrintingPrintTicket.GetPrinterDefaultSystemPrintingPrintTicketForQueueAsUser(sQueueName, false); // This must use Device Default print ticket
			}

			// This stays null when no ticket was loaded, for example for the default context, and
			// is then passed to the native data source as null.
			IPrintTicketAccess* piPrintTicketAccess = null;
			if (null != this.m_hDefaultPrintTicket)
			{
				// Storing the wrapper in a field keeps the object behind piPrintTicketAccess
				// reachable for as long as this data source lives.
				this.m_hInteropPrintTicketAccessClr = new InteropPrintTicketAccessClr(this.m_hDefaultPrintTicket);
				piPrintTicketAccess = this.m_hInteropPrintTicketAccessClr.GetIPrintTicketAccess();
			}

			// The managed context is cast to the native ExplorerContext by numeric value.
			this.m_poOverriddenDefaultsDataSource = OverriddenDefaultsDataSource.Create(hoPrintTicketDataSource.GetNativeDataSource(), (ApplicationContext.ExplorerContext)eContext, piPrintTicketAccess);
			GC.KeepAlive(this);
		}
		
		//-------------------------------------------------------------------------------
		//
		// Function Name: GetNativeDataSourceObject
		//-------------------------------------------------------------------------------
		public virtual unsafe DataSource *GetNativeDataSourceObject()
		{
			// Returns the same native object as its base DataSource type, for native code that
			// takes any data source.
			return (DataSource*)m_poOverriddenDefaultsDataSource;
		}

		//--------------------------------------------------------------------------------
		// Function Name: Dispose
		//--------------------------------------------------------------------------------
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finalization path (disposing false) releases nothing here.
			if (disposing)
			{
				this.Destruct();
			}
		}

		//--------------------------------------------------------------------------------
		// Function Name: Dispose
		//--------------------------------------------------------------------------------
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
