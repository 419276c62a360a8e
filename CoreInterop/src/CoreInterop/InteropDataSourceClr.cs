/*
 * Adapts a native interop data source to overridable managed callbacks. Each delegate type mirrors
 * the virtual method of the matching name, and the class keeps one field per delegate type. Most
 * default implementations do nothing. The two apply-changes methods instead report that nothing
 * needs applying and return true, so a subclass overrides only the steps it cares about. Dispose
 * frees the single native InteropDataSource and clears the pointer, so releasing it again is
 * harmless.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace CoreInterop
{
   public partial class InteropDataSourceClr : IDataSourceClr, IDisposable
   {
#region Delegate Typedefs
      /// <summary>
      /// Each delegate type has exactly the parameters and return type of the same-named virtual
      /// method below, so an instance can be bound to that method.
      /// </summary>
      public unsafe delegate void ProvideAdditionalDataSourceObjectsClrDelegate( DataModelIds.BuiltInDataSourceSetEnum	eBuiltInDataModelSet, NativeHandleArray* roAdditionalDataSourcesToPopulate );
      public unsafe delegate void RegisterAsDataModelServiceProviderClrDelegate(IDataModelServiceProvider* roDataModelServiceProviderInterface);
      public unsafe delegate void RegisterForIntegrateSourceDataChangesClrDelegate( DataModelObserverInterfaces* roDataModelObserverInterfaces );
      public unsafe delegate void SaveSourceDataIntegratorInterfacesReferenceForUpgradeHandlingClrDelegate( SourceDataIntegratorInterfaces* rSourceDataIntegratorInterfaces );
      public unsafe delegate void IntegrateSourceDataClrDelegate( SourceDataIntegratorInterfaces* rSourceDataIntegratorInterfaces);
      public unsafe delegate void UnregisterForIntegrateSourceDataChangesClrDelegate( DataModelObserverInterfaces* roDataModelObserverInterfaces );
      public unsafe delegate void RegisterForCurrentSettingsChangesClrDelegate( DataModelObserverInterfaces* roDataModelObserverInterfaces );
      public unsafe delegate void SaveFeatureServicesReferenceForUpgradeHandlingClrDelegate( FeatureServices* roFeatureServices );
      public unsafe delegate void UpdateCurrentSettingsClrDelegate( FeatureServices* roFeatureServices );
      public unsafe delegate void UnregisterForCurrentSettingsChangesClrDelegate( DataModelObserverInterfaces* roDataModelObserverInterfaces );
      public unsafe delegate void DataModelReadyForUseClrDelegate(FeatureServices* roFeatureServices);
      /// <summary>
      /// MarshalAs U1 marshals the bool result as a single byte instead of the default four-byte
      /// Win32 BOOL.
      /// </summary>
      [return: MarshalAs( UnmanagedType.U1 )]
      public unsafe delegate bool PrepareToApplyChangesClrDelegate( FeatureServices* roFeatureServices, DataModelIds.DataModelModeEnum eDataModelMode, DataModelIds.ApplyChangesResultEnum * reApplyChangesResult );
      [return: MarshalAs( UnmanagedType.U1 )]
      public unsafe delegate bool DoApplyChangesClrDelegate( FeatureServices* roFeatureServices, DataModelIds.DataModelModeEnum eDataModelMode, DataModelIds.ApplyChangesResultEnum * reApplyChangesResult );
      public unsafe delegate void ProcessNotificationBundleClrDelegate( NotificationBundle* kroNotificationBundle, uint uiPriority ); 
      public unsafe delegate void ProcessEventWithFeatureNotificationClrDelegate( EventWithFeatureNotification* kroEventWithFeatureNotification, uint uiPriority );
      public unsafe delegate void ProcessEventNotificationClrDelegate( EventNotification* kroEventNotification, uint uiPriority );
#endregion Delegate Typedefs

      /// <summary>
      /// The default leaves the array as passed, so no additional data sources are provided unless
      /// a subclass overrides this.
      /// </summary>
      public virtual unsafe void ProvideAdditionalDataSourceObjectsClr( DataModelIds.BuiltInDataSourceSetEnum	eBuiltInDataModelSet, NativeHandleArray* roAdditionalDataSourcesToPopulate )
      {
      }

      public virtual unsafe void RegisterAsDataModelServiceProviderClr(IDataModelServiceProvider* roDataModelServiceProviderInterface)
      {
      }

      public virtual unsafe void RegisterForIntegrateSourceDataChangesClr( DataModelObserverInterfaces* roDataModelObserverInterfaces )
      {
      }

      public virtual unsafe void SaveSourceDataIntegratorInterfacesReferenceForUpgradeHandlingClr( SourceDataIntegratorInterfaces* rSourceDataIntegratorInterfaces )
      {
      }

      public virtual unsafe void IntegrateSourceDataClr( SourceDataIntegratorInterfaces* rSourceDataIntegratorInterfaces)
      {
      }

      public virtual unsafe void UnregisterForIntegrateSourceDataChangesClr( DataModelObserverInterfaces* roDataModelObserverInterfaces )
      {
      }

      public virtual unsafe void RegisterForCurrentSettingsChangesClr( DataModelObserverInterfaces* roDataModelObserverInterfaces )
      {
      }

      public virtual unsafe void SaveFeatureServicesReferenceForUpgradeHandlingClr( FeatureServices* roFeatureServices )
      {
      }

      public virtual unsafe void UpdateCurrentSettingsClr( FeatureServices* roFeatureServices )
      {
      }

      public virtual unsafe void UnregisterForCurrentSettingsChangesClr( DataModelObserverInterfaces* roDataModelObserverInterfaces )
      {
      }

      public virtual unsafe void DataModelReadyForUseClr(FeatureServices* roFeatureServices)
      {
      }

      /// <summary>
      /// The result pointer is written unconditionally, so the caller must pass writable memory; a
      /// null pointer would fault here.
      /// </summary>
      [return: MarshalAs( UnmanagedType.U1 )]
      public virtual unsafe bool PrepareToApplyChangesClr( FeatureServices* roFeatureServices, DataModelIds.DataModelModeEnum eDataModelMode, DataModelIds.ApplyChangesResultEnum * reApplyChangesResult )
      {
         *reApplyChangesResult			= DataModelIds.ApplyChangesResultEnum.DataModel_ApplyChangesResult_SuccessApplyNotRequiredDataIsDefaultSettings;
         // The result value together with true reports success with nothing to apply, because the
         // data are default settings.
         return true;
      }

      /// <summary>
      /// This default is the same as PrepareToApplyChangesClr: it writes the same result and
      /// returns true, so neither step changes anything unless overridden.
      /// </summary>
      [return: MarshalAs( UnmanagedType.U1 )]
      public virtual unsafe bool DoApplyChangesClr( FeatureServices* roFeatureServices, DataModelIds.DataModelModeEnum eDataModelMode, DataModelIds.ApplyChangesResultEnum * reApplyChangesResult )
      {
         *reApplyChangesResult			= DataModelIds.ApplyChangesResultEnum.DataModel_ApplyChangesResult_SuccessApplyNotRequiredDataIsDefaultSettings;
         return true;
      }

      /// <summary>
      /// The three notification handlers ignore both the payload and its priority by default.
      /// </summary>
      public virtual unsafe void ProcessNotificationBundleClr( NotificationBundle* kroNotificationBundle, uint uiPriority )
      {
      }

      public virtual unsafe void ProcessEventWithFeatureNotificationClr( EventWithFeatureNotification* kroEventWithFeatureNotification, uint uiPriority )
      {
      }

      public virtual unsafe void ProcessEventNotificationClr( EventNotification* kroEventNotification, uint uiPriority )
      {
      }

      /// <summary>
      /// DestroyInteropDataSource runs before delete frees the memory. Nulling the field afterwards
      /// makes a second release a no-op.
      /// </summary>
      private unsafe void ReleaseNativeResources()
      {
         if ( null != m_poInteropDataSource )
         {
            NativeModule.DestroyInteropDataSource(m_poInteropDataSource);
            NativeModule.delete((void*)m_poInteropDataSource, 184ul);
         }

         m_poInteropDataSource = null;
      }

      /// <summary>
      /// Nothing is released when disposing is false, so only an explicit Dispose call frees the
      /// native object.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
      { 
         if ( disposing ) 
         { 
            ReleaseNativeResources();
         } 
      } 

      /// <summary>
      /// SuppressFinalize skips finalization once resources are freed. KeepAlive keeps this
      /// instance reachable until the release above has finished.
      /// </summary>
      public void Dispose() 
      { 
         Dispose( true ); 

         GC.SuppressFinalize( this ); 

         GC.KeepAlive(this); 
      } 

      /// <summary>
      /// There is one field for each delegate type declared in the region above, with the names
      /// matching.
      /// </summary>
      private ProvideAdditionalDataSourceObjectsClrDelegate			m_oProvideAdditionalDataSourceObjectsClrDelegate;
      private RegisterAsDataModelServiceProviderClrDelegate			m_oRegisterAsDataModelServiceProviderClrDelegate;
      private RegisterForIntegrateSourceDataChangesClrDelegate		m_oRegisterForIntegrateSourceDataChangesClrDelegate;
      private SaveSourceDataIntegratorInterfacesReferenceForUpgradeHandlingClrDelegate		m_oSaveSourceDataIntegratorInterfacesReferenceForUpgradeHandlingClrDelegate;
      private IntegrateSourceDataClrDelegate											m_oIntegrateSourceDataClrDelegate;
      private UnregisterForIntegrateSourceDataChangesClrDelegate		m_oUnregisterForIntegrateSourceDataChangesClrDelegate;
      private RegisterForCurrentSettingsChangesClrDelegate				m_oRegisterForCurrentSettingsChangesClrDelegate;
      private SaveFeatureServicesReferenceForUpgradeHandlingClrDelegate	m_oSaveFeatureServicesReferenceForUpgradeHandlingClrDelegate;
      private UpdateCurrentSettingsClrDelegate							m_oUpdateCurrentSettingsClrDelegate;
      private UnregisterForCurrentSettingsChangesClrDelegate			m_oUnregisterForCurrentSettingsChangesClrDelegate;
      private DataModelReadyForUseClrDelegate							m_oDataModelReadyForUseClrDelegate;
      private PrepareToApplyChangesClrDelegate							m_oPrepareToApplyChangesClrDelegate;
      private DoApplyChangesClrDelegate									m_oDoApplyChangesClrDelegate;
      private ProcessNotificationBundleClrDelegate						m_oProcessNotificationBundleClrDelegate;				
      private ProcessEventWithFeatureNotificationClrDelegate			m_oProcessEventWithFeatureNotificationClrDelegate;
      private ProcessEventNotificationClrDelegate						m_oProcessEventNotificationClrDelegate;
      /// <summary>
      /// This pointer is nulled by ReleaseNativeResources, which makes a repeated release safe.
      /// </summary>
      private unsafe InteropDataSource															* m_poInteropDataSource;
   }
}
