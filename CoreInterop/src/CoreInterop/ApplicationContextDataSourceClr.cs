/*
 * Wraps a native application context data source for managed callers. It exposes the native
 * pointer as a generic DataSource*, keeps a few values copied on the managed side with accessors,
 * and on Dispose destroys and frees the native object. The pointer is then set to null, so a
 * second Dispose does nothing.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using CoreInterop;

namespace CoreInterop
{	
	public partial class ApplicationContextDataSourceClr : IDataSourceClr, IDisposable
	{
		// data members
		private unsafe ApplicationContextDataSource* m_poApplicationContextDataSource = null;

		// copy of data to provide access but not sought in core			
		private string m_sCreatorNamePdl =  "";

		private bool m_fIsPrinterPreferencesInvocation = false;
		private bool m_fWindowsModal = false;
    
    private ExplorerContextClr m_eContext;

		/// <summary>
		/// Only the fDisposing path does any work; Dispose(false) leaves the native object
		/// untouched.
		/// </summary>
		protected virtual unsafe void Dispose( [MarshalAs( UnmanagedType.U1 )] bool fDisposing )
		{ unsafe{ if( fDisposing )
				{ if( m_poApplicationContextDataSource != null )
					{ 
						NativeModule.DestructApplicationContextDataSource( m_poApplicationContextDataSource );
						NativeModule.Delete( m_poApplicationContextDataSource, 120UL );
					}

					m_poApplicationContextDataSource = null;
				}
			} }

		// overridden to provide class specific implementation
		public virtual unsafe DataSource* GetNativeDataSourceObject(){ return (DataSource*)m_poApplicationContextDataSource; }

		public ExplorerContextClr GetConstructionContext()
		{ return m_eContext; }

		/// <summary>
		/// When the object was built for a printer preferences invocation, the creator name is
		/// withheld and an empty string is returned; otherwise the stored copy is returned
		/// unchanged.
		/// </summary>
		public string GetCreatorNamePdlValueForCbrQuery()
		{ if( m_fIsPrinterPreferencesInvocation ) return ""; // we don't want this information in the CBR query

		  return m_sCreatorNamePdl;
    }

		[return: MarshalAs( UnmanagedType.U1 )]
		public bool GetIsPrinterPreferencesInvocation()
        { return m_fIsPrinterPreferencesInvocation; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
	}
}
