/*
 * Bridges native print ticket code to a managed IAbstractPrintTicket held in m_hoPrintTicket. Each
 * Clr entry point copies its CXString arguments into managed strings, forwards the call to that
 * print ticket, and calls GC.KeepAlive(this) so the wrapper stays reachable until the forwarded
 * call has returned. Delegate types are declared for these entry points and for further get
 * operations, with one private field per delegate type beside the native InteropPrintTicketAccess
 * pointer. GetIPrintTicketAccess hands that pointer to native callers, and Dispose destroys and
 * frees it once. Two static overloads translate managed enum values into their native
 * counterparts.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using CoreInterop;

namespace CoreInterop
{
	public partial class InteropPrintTicketAccessClr : System.IDisposable
	{		
		//
		// Entry Points
		//
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public unsafe bool IsSupportedPrintTicketFeatureClr( CXString* krcsPrintTicketFeatureName )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );

					// The result is kept in a local so that KeepAlive runs after the print ticket
					// call and before the return.
					bool fRetVal;

					// m_hoPrintTicket must already be set; if it is null, this line throws
					// NullReferenceException. The feature name is passed exactly as copied, with
					// no trimming or change of case.
					fRetVal = m_hoPrintTicket.IsSupportedPrintTicketFeature( sPrintTicketFeatureName );

					// KeepAlive marks this wrapper as reachable up to this point, so the collector
					// cannot treat it as dead while the forwarded call is still running.
					GC.KeepAlive( this );

					return fRetVal;
				} }
		
		/// <summary>
		/// Follows the same pattern as IsSupportedPrintTicketFeatureClr: the name is copied from
		/// m_psBackingStore up to its terminating null, and the integer returned by the print
		/// ticket is passed back unchanged.
		/// </summary>
		public unsafe int GetCurrentValueIntegerFeatureClr( CXString* krcsPrintTicketFeatureName )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );

					int iRetVal;

					iRetVal = m_hoPrintTicket.GetCurrentValueIntegerFeature( sPrintTicketFeatureName );

					GC.KeepAlive( this );

					return iRetVal;
				} }

		public unsafe delegate void GetCapabilitiesMediaSizeFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, NativeBlockB* rvoMediaSizeCapabilities );

		/// <summary>
		/// Forwards iNewValue without any range check here; whatever limits apply are left to the
		/// print ticket.
		/// </summary>
		public unsafe void SetCurrentValueIntegerFeatureClr( CXString* krcsPrintTicketFeatureName, int iNewValue )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );

					m_hoPrintTicket.SetCurrentValueIntegerFeature( sPrintTicketFeatureName, iNewValue );

					GC.KeepAlive( this );
				} }

		public unsafe delegate void GetCapabilitiesOptionFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, NativeBlockC* rvoOptionCapabilities );

		/// <summary>
		/// Both the feature name and the new value are copied into managed strings before the call,
		/// so the print ticket receives only managed copies and never the native buffers.
		/// </summary>
		public unsafe void SetCurrentValueStringFeatureClr( CXString* krcsPrintTicketFeatureName, CXString* krcsNewValue )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );
					string sNewValue = new string( krcsNewValue->m_psBackingStore );

					m_hoPrintTicket.SetCurrentValueStringFeature( sPrintTicketFeatureName, sNewValue );

					GC.KeepAlive( this );
				} }

		/// <summary>
		/// Selects an option of a feature by name; the option name is copied the same way as the
		/// feature name and passed second.
		/// </summary>
		public unsafe void SetCurrentValueOptionFeatureClr( CXString* krcsPrintTicketFeatureName, CXString* krcsPrintTicketOptionName )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );
					string sPrintTicketOptionName = new string( krcsPrintTicketOptionName->m_psBackingStore );

					m_hoPrintTicket.SetCurrentValueOptionFeature( sPrintTicketFeatureName, sPrintTicketOptionName );

					GC.KeepAlive( this );
				} }

		/// <summary>
		/// Width comes before height here and both are integers in microns, whereas
		/// GetCurrentValueMediaSizeFeatureClrDelegate lists height before width, so keep the two
		/// orders apart when wiring callers.
		/// </summary>
		public unsafe void SetCurrentValueMediaSizeFeatureClr( CXString* krcsPrintTicketFeatureName, 
			CXString* krcsPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons )
		{ unsafe{ string sPrintTicketFeatureName = new string( krcsPrintTicketFeatureName->m_psBackingStore );
					string sPrintTicketOptionName = new string( krcsPrintTicketOptionName->m_psBackingStore );

					m_hoPrintTicket.SetCurrentValueMediaSizeFeature( sPrintTicketFeatureName, sPrintTicketOptionName, 
						iWidthInMicrons, iHeightInMicrons );

					GC.KeepAlive( this );
				} }

		/// <summary>
		/// The encoded settings string is copied and forwarded as is; no decoding or validation
		/// happens on this side.
		/// </summary>
		public unsafe void SetCurrentValueBase64EncodedCompleteDocSettingsClr( 
			CXString* krcsNewBase64EncodedCompleteDocSettings )
		{ unsafe{ string sNewBase64EncodedCompleteDocSettings = 
																			new string( krcsNewBase64EncodedCompleteDocSettings->m_psBackingStore );
					
					m_hoPrintTicket.SetCurrentValueBase64EncodedCompleteDocSettings( sNewBase64EncodedCompleteDocSettings );

					GC.KeepAlive( this );
				} }

		/// <summary>
		/// Takes no arguments, so there is nothing to copy; it only forwards the call and keeps the
		/// wrapper alive.
		/// </summary>
		public void CommitPrintTicketChangesClr()
		{ m_hoPrintTicket.CommitPrintTicketChanges();

			GC.KeepAlive( this );
		}

		/// <summary>
		/// A plain forward with no arguments, like CommitPrintTicketChangesClr.
		/// </summary>
		public void RemoveSecurePrintFeatureClr()
		{ m_hoPrintTicket.RemoveSecurePrintFeature();

			GC.KeepAlive( this );
		}
		
		/// <summary>
		/// MarshalAs(U1) on this return, and on the prettyPrintedXml parameters below, makes each
		/// bool cross the boundary as a single byte instead of the default four-byte form.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public unsafe delegate bool IsSupportedPrintTicketFeatureClrDelegate( CXString* krcsPrintTicketFeatureName );

		public unsafe delegate int GetCurrentValueIntegerFeatureClrDelegate( CXString* krcsPrintTicketFeatureName );

		public unsafe delegate void SetCurrentValueIntegerFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, int iNewValue );

		public unsafe delegate void SetCurrentValueStringFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, CXString* krcsNewValue );

		public unsafe delegate void SetCurrentValueOptionFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, 
			CXString* krcsPrintTicketOptionName );

		public unsafe delegate void SetCurrentValueMediaSizeFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, 
			CXString* krcsPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons );

		public unsafe delegate void SetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate( 
			CXString* krcsNewBase64EncodedCompleteDocSettings );

		public unsafe delegate void GetRangeCapabilityClrDelegate( CXString* krcsPrintTicketFeatureName, 
																												RangeCapabilityPair* rpairAllowableRange );		
		public unsafe delegate void GetCurrentValueOptionFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, 
																																	CXString* rcsValue );
		public unsafe delegate void GetCurrentValueMediaSizeFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, 
			CXString* rcsValue, Dimension* roHeight, Dimension* roWidth );
		
		public unsafe delegate void GetCurrentValueStringFeatureClrDelegate( CXString* krcsPrintTicketFeatureName, 
			CXString* rcsValue );

		/// <summary>
		/// This delegate and the Base64 settings getter take no feature name, only a pointer for
		/// the value.
		/// </summary>
		public unsafe delegate void GetCurrentValueJobSimpleSecurePrintPasswordClrDelegate( CXString* rcsValue );

		public unsafe delegate void GetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate( CXString* rcsValue );
		
		/// <summary>
		/// The public doc settings XML delegates take CPString pointers, not CXString, for their
		/// text.
		/// </summary>
		public unsafe delegate void GetJobObrefenPublicDocSettingsXmlClrDelegate( CPString* rsJobObrefenPublicDocSettingsXml );
		
		public unsafe delegate void SetJobObrefenPublicDocSettingsXmlClrDelegate( CPString* rsUpdatedJobObrefenPublicDocSettingsXml );

		public delegate void CommitPrintTicketChangesClrDelegate();

		public delegate void RemoveSecurePrintFeatureClrDelegate();
		
		public unsafe delegate void GetFeatureDisplayNameClrDelegate( CXString* krcsPrintTicketFeatureName, 
			CXString* rcsDisplayName );

		public unsafe delegate void GetPrintTicketImplementationNameForDebugClrDelegate( CPString* rsPrintTicketName );

		public unsafe delegate void GetPrintTicketAsXmlStringClrDelegate( CPString* rsPrintTicketXml, [MarshalAs( UnmanagedType.U1 )] bool prettyPrintedXml );

		public unsafe delegate void GetPrintCapabilitiesAsXmlStringClrDelegate( CPString* rsPrintCapabilitiesXml, 
			[MarshalAs( UnmanagedType.U1 )] bool prettyPrintedXml );

		#region "FIELD REFERENCES"
		  /// <summary>
		  /// There is one private field per delegate type declared above, 23 in all, and each field
		  /// is typed to the delegate of the same name.
		  /// </summary>
		  private IsSupportedPrintTicketFeatureClrDelegate m_oIsSupportedPrintTicketFeatureClrDelegate;
			private GetFeatureDisplayNameClrDelegate	m_oGetFeatureDisplayNameClrDelegate;

			private GetRangeCapabilityClrDelegate			m_oGetRangeCapabilityClrDelegate;
			private GetCapabilitiesOptionFeatureClrDelegate m_oGetCapabilitiesOptionFeatureClrDelegate;
			private GetCapabilitiesMediaSizeFeatureClrDelegate m_oGetCapabilitiesMediaSizeFeatureClrDelegate;
		  
		  private GetCurrentValueOptionFeatureClrDelegate	m_oGetCurrentValueOptionFeatureClrDelegate;
			private GetCurrentValueMediaSizeFeatureClrDelegate m_oGetCurrentValueMediaSizeFeatureClrDelegate;
		  private GetCurrentValueIntegerFeatureClrDelegate	m_oGetCurrentValueIntegerFeatureClrDelegate;
		  private GetCurrentValueStringFeatureClrDelegate m_oGetCurrentValueStringFeatureClrDelegate;
		private GetCurrentValueJobSimpleSecurePrintPasswordClrDelegate m_oGetCurrentValueJobSimpleSecurePrintPasswordClrDelegate;

		private GetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate m_oGetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate;
		  
		private GetJobObrefenPublicDocSettingsXmlClrDelegate m_oGetJobObrefenPublicDocSettingsXmlClrDelegate;

		private SetJobObrefenPublicDocSettingsXmlClrDelegate m_oSetJobObrefenPublicDocSettingsXmlClrDelegate;
		
		private SetCurrentValueIntegerFeatureClrDelegate m_oSetCurrentValueIntegerFeatureClrDelegate;
		  private SetCurrentValueStringFeatureClrDelegate m_oSetCurrentValueStringFeatureClrDelegate;
		  private SetCurrentValueOptionFeatureClrDelegate m_oSetCurrentValueOptionFeatureClrDelegate;
			private SetCurrentValueMediaSizeFeatureClrDelegate m_oSetCurrentValueMediaSizeFeatureClrDelegate;

			private SetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate m_oSetCurrentValueBase64EncodedCompleteDocSettingsClrDelegate;

			private CommitPrintTicketChangesClrDelegate m_oCommitPrintTicketChangesClrDelegate;
		  private RemoveSecurePrintFeatureClrDelegate m_oRemoveSecurePrintFeatureClrDelegate;
		
		private GetPrintTicketImplementationNameForDebugClrDelegate m_oGetPrintTicketImplementationNameForDebugClrDelegate;

		private GetPrintTicketAsXmlStringClrDelegate m_oGetPrintTicketAsXmlStringClrDelegate;

		private GetPrintCapabilitiesAsXmlStringClrDelegate m_oGetPrintCapabilitiesAsXmlStringClrDelegate;

		// data members
		private unsafe InteropPrintTicketAccess* m_poInteropPrintTicketAccess = null;

		// managed members
		private IAbstractPrintTicket	m_hoPrintTicket;
		#endregion

		/// <summary>
		/// Destruct runs before Delete, so the native object is torn down before its storage is
		/// released. Clearing the pointer afterwards makes a second Dispose skip both calls, and
		/// Dispose(false) does nothing.
		/// </summary>
		protected virtual unsafe void Dispose( [MarshalAs( UnmanagedType.U1 )] bool fDisposing )
		{ unsafe{ if( fDisposing )
				{ if( m_poInteropPrintTicketAccess != null )
					{   NativeModule.DestructInteropPrintTicketAccess( m_poInteropPrintTicketAccess );
							NativeModule.Delete( m_poInteropPrintTicketAccess, 192UL );
					}

					m_poInteropPrintTicketAccess = null;
				}
			} }

		public void Dispose()
		{ Dispose( true );
		  GC.SuppressFinalize( this );

			GC.KeepAlive( this );
    }

		// returns an c++ IPrintTicketAccess interface for pass down to c++
		public unsafe IPrintTicketAccess* GetIPrintTicketAccess()
        {
			// Reinterprets the wrapper's native pointer as IPrintTicketAccess*. It returns null
			// until the native object is set and again after Dispose has cleared it.
			return (IPrintTicketAccess*)m_poInteropPrintTicketAccess;
        }

        //
        // Public Static Methods
        //

        public static IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum GetNativeEnumNameSpaceFromManagedEnum( PrintSchemaConstrainedSetting eConstrainedEnum )
		{
			// Starts at E_PRINT_SCHEMA_NONE. The ifs are independent and at most one matches, so
			// any value outside the four listed keeps that default. For example, Admin gives
			// E_PRINT_SCHEMA_ADMIN, while a value that is none of the four yields
			// E_PRINT_SCHEMA_NONE.
			IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum eRetVal = IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum.E_PRINT_SCHEMA_NONE;
			if ( eConstrainedEnum == PrintSchemaConstrainedSetting.None )
				eRetVal = IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum.E_PRINT_SCHEMA_NONE;
			if ( eConstrainedEnum == PrintSchemaConstrainedSetting.PrintTicket )
				eRetVal = IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum.E_PRINT_SCHEMA_PRINT_TICKET;
			if ( eConstrainedEnum == PrintSchemaConstrainedSetting.Admin )
				eRetVal = IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum.E_PRINT_SCHEMA_ADMIN;
			if ( eConstrainedEnum == PrintSchemaConstrainedSetting.Device )
				eRetVal = IPrintTicketAccess.PrintSchemaConstrainedSettingNativeEnum.E_PRINT_SCHEMA_DEVICE;

			return eRetVal;
		}

		/// <summary>
		/// An overload of the method above, chosen by the enum type of the argument. Eight managed
		/// namespace values map one to one to their E_ counterparts, and anything else falls back
		/// to E_UNDEFINED, which is also what UNDEFINED maps to.
		/// </summary>
		public static IPrintTicketAccess.PrintTicketNamespace GetNativeEnumNameSpaceFromManagedEnum( PrintTicketNamespace eManagedEnum )
		{
			IPrintTicketAccess.PrintTicketNamespace eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_UNDEFINED;
			if ( eManagedEnum == PrintTicketNamespace.NONE )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_NONE;
			if ( eManagedEnum == PrintTicketNamespace.PSK )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_PSK;
			if ( eManagedEnum == PrintTicketNamespace.FX )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_FX;
			if ( eManagedEnum == PrintTicketNamespace.ICM )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_ICM;
			if ( eManagedEnum == PrintTicketNamespace.VOYAGER_EXTENSIONS )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_VOYAGER_EXTENSIONS;
			if ( eManagedEnum == PrintTicketNamespace.OBREFEN )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_OBREFEN;
			if ( eManagedEnum == PrintTicketNamespace.FUTURE )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_FUTURE;
			if ( eManagedEnum == PrintTicketNamespace.UNDEFINED )
				eRetVal = IPrintTicketAccess.PrintTicketNamespace.E_UNDEFINED;

			// A PSK argument, for instance, passes every check but one and returns E_PSK.
			return eRetVal;
		}
    }
}
