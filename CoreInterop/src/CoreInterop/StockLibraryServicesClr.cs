/*
 * Gives managed code stock library services backed by a DataModelManager pointer supplied by the
 * caller. The object only borrows that pointer: it never creates or destroys it, and Destruct is
 * empty, so disposal releases nothing native. The manager's lifetime is controlled elsewhere and
 * must outlast this object.
 */
namespace CoreInterop
{
	using System;
	using System.Runtime.InteropServices;

	public partial class StockLibraryServicesClr : IStockLibraryServicesClr, IDisposable
	{
		// C++ Data structure pointer to holding "this" methods.
		private unsafe DataModelManager* m_roDataModelManager;
		
		//--------------------------------------------------------------------------------
		// Function Name: StockLibraryServicesClr::StockLibraryServicesClr
		//--------------------------------------------------------------------------------
		public unsafe StockLibraryServicesClr(DataModelManager* roDataModelManager)
		{
			// The pointer is stored as given, with no copy and no null check.
			m_roDataModelManager = roDataModelManager;
		}

		//--------------------------------------------------------------------------------
		// Function Name: ~StockLibraryServicesClr
		//--------------------------------------------------------------------------------
		private void Destruct()
		{
		}

		//--------------------------------------------------------------------------------
		// Function Name: Dispose
		//--------------------------------------------------------------------------------
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destruct();
			} // if
		}

		//--------------------------------------------------------------------------------
		// Function Name: Dispose
		//--------------------------------------------------------------------------------
		public void Dispose()
		{
			Dispose(true);
			// Nothing needs finalizing after an explicit dispose, so finalization is suppressed.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
