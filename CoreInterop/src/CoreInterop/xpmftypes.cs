/*
 * Connects managed callers to native objects for a queue property bag and an XML config data
 * source. InteropQueuePropertyBagAccessClr owns a native access object and offers Set*Clr methods.
 * Each one copies a native string or bool into a managed value and forwards it to the property
 * bag's ObrefenQueuePropertiesReaderWriter. XmlConfigDataSourceClr creates that wrapper first,
 * hands its interface pointer to a natively constructed data source, and on Dispose destroys the
 * data source before the wrapper. The remaining types are fixed-size native layouts and disposable
 * helpers that release native or HGlobal memory, and marshal_context disposes the disposable
 * entries in its list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using std;
using ApplicationContext;
using DataModelIds;
using Microsoft.Samples.Printing.PrinterExtension;

namespace CoreInterop
{ 
	public partial class InteropQueuePropertyBagAccessClr : IDisposable
	{

		/// <summary>
		/// Each delegate type mirrors one callback signature taking a raw CXString, CPString or ei
		/// pointer, so instances can only be created and invoked in unsafe code, and the pointee
		/// must stay valid for the whole call.
		/// </summary>
		unsafe public delegate void     GetAutoConfigRegDataClrDelegate( CXString* rcsAutoConfigRegData ); 
		unsafe public delegate void     GetDeviceSerialNumberClrDelegate( CXString* rcsUpdatedDeviceSerialNumber ); 
		unsafe public delegate void     GetFullyQualifiedDomainNameClrDelegate( CXString* rcsUpdatedFullyQualifiedDomainName ); 
		/// <summary>
		/// U1 makes the bool cross the boundary as a single byte instead of the default four-byte
		/// Win32 BOOL, so the native side must use a one-byte bool as well.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public delegate bool     GetInstallableOptionsClrDelegate( ei* rvoInstallableOptions ); 
		unsafe public delegate void     GetJobAccountingRequiredFromUiValueClrDelegate( CXString* rcsUpdatedJobAccountingRequiredFromUiValue ); 
		unsafe public delegate void     GetJobAccountingRequiredFromBelmerenValueClrDelegate( CXString* rcsUpdatedJobAccountingRequiredFromBelmerenValue ); 
		unsafe public delegate void     GetPrintServerResidentTtfFontsClrDelegate( CXString* rcsPrintServerResidentTtfFonts ); 
		unsafe public delegate void     GetPrinterNameClrDelegate( CXString* rcsPrinterName ); 
		unsafe public delegate void     GetRawIpOrHostNameClrDelegate( CXString* rcsUpdatedIpOrHostName ); 
		unsafe public delegate void     GetObrefenDeviceSettingsClrDelegate( CPString* rsDeviceSettings ); 
		unsafe public delegate void     GetObrefenQueuePrePostConfigurationClrDelegate( CPString* rsQueuePrePostConfiguration ); 
		unsafe public delegate void     SetDeviceSerialNumberClrDelegate( CXString* krcsUpdatedDeviceSerialNumber ); 
		unsafe public delegate void     SetFullyQualifiedDomainNameClrDelegate( CXString* krcsUpdatedFullyQualifiedDomainName ); 
		unsafe public delegate void     SetInstallableOptionsClrDelegate( ei* krvoInstallableOptions ); 
		unsafe public delegate void     SetJobAccountingRequiredFromUiValueClrDelegate( CXString* krcsUpdatedJobAccountingRequiredFromUiValue ); 
		unsafe public delegate void     SetPrintServerResidentTtfFontsClrDelegate( CXString* krcsUpdatedPrintServerResidentTtfFonts ); 
		unsafe public delegate void     SetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate( CXString* krcsUpdatedIpOrHostName ); 
		unsafe public delegate void     SetRawIpOrHostNameManuallyOverriddenClrDelegate( [MarshalAs(UnmanagedType.U1)] bool fUpdatedIpOrHostNameManuallyOverridden ); 
		unsafe public delegate void     SetSnmpReadCommunityNameClrDelegate( CXString* krcsUpdatedSnmpReadCommunityName ); 
		unsafe public delegate void     SetSnmpReadCommunityNameManuallyOverriddenClrDelegate( [MarshalAs(UnmanagedType.U1)] bool fUpdatedSnmpReadCommunityNameManuallyOverridden ); 
		unsafe public delegate void     SetSnmpWriteCommunityNameClrDelegate( CXString* krcsUpdatedSnmpWriteCommunityName ); 
		unsafe public delegate void     SetObrefenDeviceSettingsClrDelegate( CPString* krsUpdatedXmlDeviceSettings ); 
		unsafe public delegate void     SetobAccountingRequiredFromBelmerenValueClrDelegate( CXString* krcsUpdatedJobAccountingRequiredFromBelmerenValue ); 

		/// <summary>
		/// Callback delegate fields, one per signature above; each starts as null here.
		/// </summary>
		private GetPrinterNameClrDelegate                                                m_oGetPrinterNameClrDelegate = null;


		private GetInstallableOptionsClrDelegate                                         m_oGetInstallableOptionsClrDelegate = null;
		private SetInstallableOptionsClrDelegate                                         m_oSetInstallableOptionsClrDelegate = null;



		private GetObrefenDeviceSettingsClrDelegate                                        m_oGetObrefenDeviceSettingsClrDelegate = null;
		private SetObrefenDeviceSettingsClrDelegate                                        m_oSetObrefenDeviceSettingsClrDelegate = null;
		private GetObrefenQueuePrePostConfigurationClrDelegate                             m_oGetObrefenQueuePrePostConfigurationClrDelegate = null;
		private GetRawIpOrHostNameClrDelegate                                            m_oGetRawIpOrHostNameClrDelegate = null;
		private GetFullyQualifiedDomainNameClrDelegate                                   m_oGetFullyQualifiedDomainNameClrDelegate = null;
		private GetDeviceSerialNumberClrDelegate                                         m_oGetDeviceSerialNumberClrDelegate = null;
		private GetAutoConfigRegDataClrDelegate                                          m_oGetAutoConfigRegDataClrDelegate = null;
		private GetJobAccountingRequiredFromUiValueClrDelegate                           m_oGetJobAccountingRequiredFromUiValueClrDelegate = null;
		private GetJobAccountingRequiredFromBelmerenValueClrDelegate                         m_oGetJobAccountingRequiredFromBelmerenValueClrDelegate = null;


		private SetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate               m_oSetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate = null;
		private SetFullyQualifiedDomainNameClrDelegate                                   m_oSetFullyQualifiedDomainNameClrDelegate = null;
		private SetDeviceSerialNumberClrDelegate                                         m_oSetDeviceSerialNumberClrDelegate = null;
		private SetRawIpOrHostNameManuallyOverriddenClrDelegate                          m_oSetRawIpOrHostNameManuallyOverriddenClrDelegate = null;
		private SetSnmpReadCommunityNameClrDelegate                                      m_oSetSnmpReadCommunityNameClrDelegate = null;
		private SetSnmpReadCommunityNameManuallyOverriddenClrDelegate                    m_oSetSnmpReadCommunityNameManuallyOverriddenClrDelegate = null;
		private SetJobAccountingRequiredFromUiValueClrDelegate                           m_oSetJobAccountingRequiredFromUiValueClrDelegate = null;
		private SetobAccountingRequiredFromBelmerenValueClrDelegate                          m_oSetobAccountingRequiredFromBelmerenValueClrDelegate = null;
		private SetSnmpWriteCommunityNameClrDelegate                                     m_oSetSnmpWriteCommunityNameClrDelegate = null;

		private GetPrintServerResidentTtfFontsClrDelegate                                m_oGetPrintServerResidentTtfFontsClrDelegate = null;
		private SetPrintServerResidentTtfFontsClrDelegate                                m_oSetPrintServerResidentTtfFontsClrDelegate = null;



		/// <summary>
		/// Native access object owned by this wrapper; DisposeNoargsPrivate destroys and frees it,
		/// then resets the field to null.
		/// </summary>
		unsafe private InteropQueuePropertyBagAccess*                                    m_poInteropQueuePropertyBagAccess = null;
		private string                                                                   m_sQueueName = null;

		/// <summary>
		/// Target of every Set*Clr method below, which dereference it without a null check, so it
		/// must be set before any callback arrives.
		/// </summary>
		private QueuePropertyBag                                                         m_hoQueuePropertyBag = null;




		/// <summary>
		/// Copies the null-terminated native characters into an immutable managed string before
		/// forwarding, so the property bag never keeps a pointer into the native buffer. The caller
		/// must pass a valid CXString whose embedded character pointer is null-terminated.
		/// </summary>
		unsafe public void                                                               SetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClr( CXString* krcsUpdatedIpOrHostName )
		{
			String sUpdatedIpOrHostName = new String(krcsUpdatedIpOrHostName->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData(sUpdatedIpOrHostName);
		
		
		
			// Keeps this wrapper reachable until the forwarded call has returned, so the GC cannot
			// treat it as dead while native code is still inside one of its methods.
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetFullyQualifiedDomainNameClr( CXString* krcsUpdatedFullyQualifiedDomainName )
		{
			String sUpdatedFullyQualifiedDomainName = new String(krcsUpdatedFullyQualifiedDomainName->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			// Unlike the host-name setter, this passes true as a second argument to the
			// reader-writer; the serial-number setter below follows the same pattern.
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetFullyQualifiedDomainName(sUpdatedFullyQualifiedDomainName, true);
		
		
		
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetDeviceSerialNumberClr( CXString* krcsUpdatedDeviceSerialNumber )
		{
			String sUpdatedDeviceSerialNumber = new String(krcsUpdatedDeviceSerialNumber->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetDeviceSerialNumber(sUpdatedDeviceSerialNumber, true);
		
		
		
			GC.KeepAlive(this);
		
		}

		/// <summary>
		/// The bool arrives as one byte because of the U1 marshaling and is forwarded unchanged; no
		/// string conversion is needed.
		/// </summary>
		public void                                                                      SetRawIpOrHostNameManuallyOverriddenClr( [MarshalAs(UnmanagedType.U1)] bool fUpdatedIpOrHostNameManuallyOverridden )
		{
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetRawIpOrHostNameManuallyOverridden(fUpdatedIpOrHostNameManuallyOverridden);
		
		
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetSnmpReadCommunityNameClr( CXString* krcsUpdatedSnmpReadCommunityName )
		{
			String sUpdatedSnmpReadCommunityName = new String(krcsUpdatedSnmpReadCommunityName->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetSnmpReadCommunityName(sUpdatedSnmpReadCommunityName);
		
		
		
			GC.KeepAlive(this);
		
		}

		public void                                                                      SetSnmpReadCommunityNameManuallyOverriddenClr( [MarshalAs(UnmanagedType.U1)] bool fUpdatedSnmpReadCommunityNameManuallyOverridden )
		{
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetSnmpReadCommunityNameManuallyOverridden(fUpdatedSnmpReadCommunityNameManuallyOverridden);
		
		
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetJobAccountingRequiredFromUiValueClr( CXString* krcsUpdatedJobAccountingRequiredFromUiValue )
		{
			String sUpdatedJobAccountingRequiredFromUiValue = new String(krcsUpdatedJobAccountingRequiredFromUiValue->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetJobAccountingRequiredFromUiValue(sUpdatedJobAccountingRequiredFromUiValue);
		
		
		
			GC.KeepAlive(this);
		
		}

		/// <summary>
		/// Forwards to the reader-writer method spelled the same way; renaming only one side breaks
		/// the match.
		/// </summary>
		unsafe public void                                                               SetobAccountingRequiredFromBelmerenValueClr( CXString* krcsUpdatedJobAccountingRequiredFromBelmerenValue )
		{
			String sUpdatedJobAccountingRequiredFromBelmerenValue = new String(krcsUpdatedJobAccountingRequiredFromBelmerenValue->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetobAccountingRequiredFromBelmerenValue(sUpdatedJobAccountingRequiredFromBelmerenValue);
		
		
		
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetSnmpWriteCommunityNameClr( CXString* krcsUpdatedSnmpWriteCommunityName )
		{
			String sUpdatedSnmpWriteCommunityName = new String(krcsUpdatedSnmpWriteCommunityName->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetSnmpWriteCommunityName(sUpdatedSnmpWriteCommunityName);
		
		
		
			GC.KeepAlive(this);
		
		}

		unsafe public void                                                               SetPrintServerResidentTtfFontsClr( CXString* krcsUpdatedPrintServerResidentTtfFonts )
		{
			String sUpdatedPrintServerResidentTtfFonts = new String(krcsUpdatedPrintServerResidentTtfFonts->EmbeddedPointerToNullTerminatedArrayOfCharacters);
			m_hoQueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetPrintServerResidentTtfFonts(sUpdatedPrintServerResidentTtfFonts);
		
		
		
			GC.KeepAlive(this);
		
		}


		/// <summary>
		/// Destroy runs before Delete so the object is torn down while its memory is still
		/// allocated, and Delete receives a fixed 192 byte count along with the pointer. Clearing
		/// the field afterwards makes a second call skip the native calls and makes
		/// GetIQueuePropertyBagAccess return null.
		/// </summary>
		unsafe private void                                                              DisposeNoargsPrivate()
		{
		
			InteropQueuePropertyBagAccess* poInteropQueuePropertyBagAccess = m_poInteropQueuePropertyBagAccess;
			if ( poInteropQueuePropertyBagAccess != null )
			{
				NativeMethods.DestroyInteropQueuePropertyBagAccess(poInteropQueuePropertyBagAccess);
				NativeMethods.Delete((void*)poInteropQueuePropertyBagAccess, 192ul);
			}
			
			m_poInteropQueuePropertyBagAccess = null;
			
		}

		/// <summary>
		/// A C# pointer cast reinterprets the address without adjustment, so the native layout must
		/// place the IQueuePropertyBagAccess part at offset zero. After Dispose this returns null.
		/// </summary>
		unsafe public IQueuePropertyBagAccess*                                           GetIQueuePropertyBagAccess()
		{
			return ( IQueuePropertyBagAccess* ) m_poInteropQueuePropertyBagAccess;
		}


		/// <summary>
		/// With disposing false nothing is released, so the native object is freed only through an
		/// explicit Dispose call.
		/// </summary>
		protected virtual void                                                           Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if ( disposing )
				DisposeNoargsPrivate();
		
		
		}

		/// <summary>
		/// SuppressFinalize follows the full cleanup in Dispose(true), so the runtime skips
		/// finalization for an object that has already released its native memory.
		/// </summary>
		public void                                                                      Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public class XmlConfigDataSourceClr : IDataSourceClr, IDisposable
	{
		/// <summary>
		/// Created before the native data source and disposed after it, because the native object
		/// is built with this wrapper's interface pointer.
		/// </summary>
		private InteropQueuePropertyBagAccessClr               m_hInteropQueuePropertyBagAccessClr;
		unsafe private XmlConfigDataSource*                    m_poXmlConfigDataSource = null;


		/// <summary>
		/// Trace: New(208) returns memory, ConstructXmlConfigDataSource builds the object in it and
		/// the method returns early with the field set. If construction throws, the catch frees the
		/// raw block and rethrows. If New returns null, control falls through to the final
		/// assignment and the field stays null.
		/// </summary>
		unsafe public XmlConfigDataSourceClr( DataModelModeEnumClr eDataModelModeEnum, ExplorerContextClr eContext, String sQueueName, QueuePropertyBag hQueuePropertyBag )
		{
			m_hInteropQueuePropertyBagAccessClr = new InteropQueuePropertyBagAccessClr(sQueueName, hQueuePropertyBag);
			{
			// The 208 byte count used here is also passed to Delete in the catch block and in
			// DisposeNoargsPrivate; all three values must stay equal.
			XmlConfigDataSource* pXmlConfigDataSource = (XmlConfigDataSource*)NativeMethods.New(208ul);
				try
				{
					if (pXmlConfigDataSource != null)
					{
					// Passes the wrapper's interface pointer to the native object, so the wrapper
					// must outlive this data source; DisposeNoargsPrivate keeps that order.
					m_poXmlConfigDataSource = NativeMethods.ConstructXmlConfigDataSource(pXmlConfigDataSource, (DataModelIds.DataModelModeEnum)eDataModelModeEnum, (ApplicationContext.ExplorerContext)eContext, m_hInteropQueuePropertyBagAccessClr.GetIQueuePropertyBagAccess());
						return;
					}
				}
				catch
				{
				// Only the raw block is freed here, because construction did not complete. A bare
				// throw rethrows the original exception with its stack trace.
				NativeMethods.Delete((void*)pXmlConfigDataSource, 208ul);
					throw;
				}
			// Reached only when New returned null, leaving GetNativeDataSourceObject returning
			// null and Dispose skipping the native calls.
			m_poXmlConfigDataSource                            = null;
			}
		}

		/// <summary>
		/// The data source is destroyed before the access wrapper because it was built around the
		/// wrapper's pointer. Both fields are nulled, so a repeated Dispose does nothing.
		/// </summary>
		unsafe private void                                        DisposeNoargsPrivate()
		{

			XmlConfigDataSource* pXmlConfigDataSource = m_poXmlConfigDataSource;
			if (pXmlConfigDataSource != null)
			{
				NativeMethods.DestroyXmlConfigDataSource(pXmlConfigDataSource);
				NativeMethods.Delete((void*)pXmlConfigDataSource, 208ul);
			}
			m_poXmlConfigDataSource = null;




			if (m_hInteropQueuePropertyBagAccessClr != null)
				((IDisposable)m_hInteropQueuePropertyBagAccessClr).Dispose();
		
			m_hInteropQueuePropertyBagAccessClr       = null;
		}

		/// <summary>
		/// Same offset-zero pointer reinterpretation as GetIQueuePropertyBagAccess; the result is
		/// null if construction found no memory or the object has been disposed.
		/// </summary>
		unsafe public virtual DataSource*                         GetNativeDataSourceObject()
		{
			return ( DataSource* ) m_poXmlConfigDataSource;
		}


		/// <summary>
		/// As in the wrapper class, disposing false releases nothing; native memory is freed only
		/// by an explicit Dispose.
		/// </summary>
		protected virtual void                                 Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if ( disposing )
				DisposeNoargsPrivate();
		
		
		}

		public void                                            Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}

namespace std
{
	/// <summary>
	/// Size pins the struct at 24 bytes although only the 8-byte field at offset 0 is declared, so
	/// managed code must treat the rest as opaque and copy or destroy it only through
	/// NativeMethods.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct NativeSequence
	{ 
		private long pScope; // 0
		
		[SpecialName]
		public static unsafe void CopyFrom( NativeSequence* destination, NativeSequence* source )
		{
			// A null destination makes the copy a no-op; source is passed through without a check.
			if (destination != null)
				NativeMethods.CopyNativeSequence(destination, source);
			
		}
		
		[SpecialName]
		public static unsafe void DestroyNative( NativeSequence* sequence )
		{
			NativeMethods.DestroyNativeSequence(sequence);
		}
	}
}

namespace msclr.interop
{
	/// <summary>
	/// Base class shared by the marshaling helpers below.
	/// </summary>
	internal class context_node_base
	{
		public context_node_base()
        {
		}
        

        /// <summary>
        /// Static, so one value is shared by every derived instance; it starts as true.
        /// </summary>
        public static bool       _Needs_Context = true;

	}

	/// <summary>
	/// Owns a native byte pointer that is released through NativeMethods.Delete on dispose.
	/// </summary>
	internal class NativeMemoryHandle : context_node_base, IDisposable
	{
		unsafe private sbyte*    _ptr;

		unsafe private void      DisposeNoargsPrivate()
		{
			NativeMethods.Delete((void*)_ptr);
			GC.KeepAlive(this);
		}

		unsafe private void      DisposeNoargsPrivateError()
		{
			NativeMethods.Delete((void*)this._ptr);
			GC.KeepAlive(this);
		}


		/// <summary>
		/// Both branches free _ptr the same way, so the memory is released whether or not disposing
		/// is true.
		/// </summary>
		[HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void   Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if ( disposing )
				DisposeNoargsPrivate();
			else
				DisposeNoargsPrivateError();
		
		
		}

		public void              Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	internal class UnmanagedStringMarshaler : context_node_base, IDisposable
	{
		private System.IntPtr _ip;

		/// <summary>
		/// StringToHGlobalUni copies the string as null-terminated UTF-16 into HGlobal memory, and
		/// the pointer written through _to_object stays valid only until this marshaler is
		/// disposed. A null _from_object yields IntPtr.Zero, so the caller receives a null pointer.
		/// </summary>
		unsafe public UnmanagedStringMarshaler( char** _to_object, string _from_object )
		{
			{
				IntPtr _marshal = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
				this._ip = _marshal;
				*_to_object = (char*)( (void*)this._ip );
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The Zero check covers the null-string case, in which there is no HGlobal block to free.
		/// </summary>
		private void             DisposeNoargsPrivate()
		{
			if (_ip != System.IntPtr.Zero)
				Marshal.FreeHGlobal(_ip);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same release as DisposeNoargsPrivate; Dispose(false) takes this path.
		/// </summary>
		private void             DisposeNoargsPrivateError()
		{
			if (_ip != System.IntPtr.Zero)
				Marshal.FreeHGlobal(_ip);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void   Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if ( disposing )
				DisposeNoargsPrivate();
			else
				DisposeNoargsPrivateError();
		
		
		}

		public void              Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Readonly reference, so the list instance never changes, but other code in this assembly
		/// can add entries whose disposal this context then performs.
		/// </summary>
		internal readonly LinkedList<object>                _clean_up_list;

		public marshal_context()
		{
			_clean_up_list = new LinkedList<object>();
		}

		/// <summary>
		/// Disposes entries from first to last, and entries that are not IDisposable are skipped;
		/// an empty list does nothing. Entries are not removed, so a second Dispose disposes them
		/// again.
		/// </summary>
		private void             DisposeNoargsPrivate()
		{
			IDisposable enumerator;
			LinkedList<object>.Enumerator enumerator2 = this._clean_up_list.GetEnumerator();
			if (enumerator2.MoveNext())
			{
				do
				{
					enumerator = enumerator2.Current as IDisposable;
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
				while (enumerator2.MoveNext());
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only the disposing path walks the list; Dispose(false) leaves the entries alone.
		/// </summary>
		protected virtual void   Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if ( disposing )
				DisposeNoargsPrivate();
		
		
		}

		public void              Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}


/// <summary>
/// Size fixes the struct at 40 bytes with only the 8-byte field at offset 0 declared, so the
/// remaining bytes are opaque to managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct AttributeBytesRawList
{ 
	private long _pList; // 0
	
	[SpecialName]
	public static unsafe void DisposeList( AttributeBytesRawList* list )
	{
		// Forwards directly to native destruction without a null check, so list must point to a
		// live native instance.
		NativeMethods.DestroyAttributeBytesRawList(list);
	}
}
