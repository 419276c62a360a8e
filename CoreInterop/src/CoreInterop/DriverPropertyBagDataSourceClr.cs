/*
 * Owns a native driver property bag, a native data source and a disposable managed access wrapper,
 * and hands the native data source to callers as a base DataSource pointer. Disposal tears the
 * three down in a fixed order: data source, then property bag, then wrapper. Each field is nulled
 * once it is released, so a second Dispose finds nothing left to free.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace CoreInterop
{
   public partial class DriverPropertyBagDataSourceClr : IDataSourceClr, IDisposable
   {
      private InteropPrinterPropertyBagAccessClr											m_hInteropPrinterPropertyBagAccessClr;
      private unsafe ObrefenDriverPropertyBag													* m_poDriverPropertyBag;
      private unsafe DriverPropertyBagDataSource											* m_poDriverPropertyBagDataSource;

      /// <summary>
      /// Each native object is first passed to its Destroy call and then freed with delete.
      /// Clearing the pointer afterwards keeps a repeated call from freeing the same memory twice.
      /// </summary>
      private unsafe void ReleaseNativeResources()
      {
	      if ( null != m_poDriverPropertyBagDataSource )
	      {
		      NativeModule.DestroyDriverPropertyBagDataSource(m_poDriverPropertyBagDataSource);
		      NativeModule.delete((void*)m_poDriverPropertyBagDataSource, 96ul);
	      }

	      m_poDriverPropertyBagDataSource										= null;

	      if ( null != m_poDriverPropertyBag )
	      {
		      NativeModule.DestroyObrefenDriverPropertyBag(m_poDriverPropertyBag);
		      NativeModule.delete((void*)m_poDriverPropertyBag, 208ul);
	      }

	      m_poDriverPropertyBag													= null;

	      if ( null != m_hInteropPrinterPropertyBagAccessClr )
	      {
		      ((IDisposable)m_hInteropPrinterPropertyBagAccessClr).Dispose();
	      }

	      m_hInteropPrinterPropertyBagAccessClr									= null;
      }

      /// <summary>
      /// Returns null once disposed. The native object is freed on Dispose, so a caller must not
      /// keep this pointer past that point.
      /// </summary>
      public virtual unsafe DataSource *GetNativeDataSourceObject()
      {
         return (DataSource*) m_poDriverPropertyBagDataSource;
      }

      /// <summary>
      /// Only the explicit path with disposing set to true releases resources. A call with false
      /// frees nothing.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
      { 
         if ( disposing ) 
         { 
            ReleaseNativeResources();
         } 
      } 

      public void Dispose() 
      { 
         Dispose( true ); 

         GC.SuppressFinalize( this ); 

         GC.KeepAlive(this); 
      } 
   }
}
