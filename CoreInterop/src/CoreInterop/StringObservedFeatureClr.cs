using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace CoreInterop
{
   /// <summary>
   /// Text-valued feature. Current, default and factory-default values and the length range are
   /// cached and reloaded from the native data model only while the base class reports them dirty.
   /// Writes update the cache and then push to native.
   /// </summary>
   public class StringObservedFeatureClr : ObservedFeatureClr
   {
      private StringFeatureRefClr										m_hoStringFeatureRefClr;
      private string													m_currentValue;
      private string													m_defaultValue;
      private string													m_factoryDefaultValue;
      /// <summary>
      /// Left null by the constructor; the getter treats null as not loaded yet and fetches it.
      /// </summary>
      private System.Tuple<int, int>									m_supportedValuesCapabilities;
      private string													m_supportedCharacters;

      public StringObservedFeatureClr
      (
      IFeatureServicesClr							hoFeatureServices,
      ObservedFeatureNotificationCoordinatorClr	hoObservedFeatureNotificationCoordinatorClr,
      StringFeatureRefClr							hoStringFeatureRefClr
      )
      :
      base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, (FeatureRefClr)hoStringFeatureRefClr)
      {
         //
         // Note: the argument names match those of the constructor so that an error
         //       thrown here would be cleaner.
         //

         m_hoStringFeatureRefClr								= hoStringFeatureRefClr;

         // Strings start empty rather than null, so a getter never hands out null before the first
         // load.
         m_currentValue											= "";
         m_defaultValue											= "";
         m_factoryDefaultValue									= "";
         m_supportedCharacters									= "";
      }

      private void ReleaseManagedResources()
      {
      }

      public string CurrentValue
      {
         get
         {
            if (IsCurrentValueCacheDirty)
            {
               GetCurrentValueFromDataModelAndUpdateDirtyFlag();
            }

            return m_currentValue;
         }

         set
         {
            bool bIsSupported = IsSupported;       // This will cause a full load of our cached data.

            if (IsSupported)
            {
               // A dirty cache also forces the write, so a stale cached value that matches cannot
               // suppress the push. An unspecified value is pushed even when equal, so that it
               // becomes specified.
               if ((IsCurrentValueCacheDirty) || (m_currentValue != value) || (!m_fIsSpecified))
               {
                  //
                  // Note: We only do the set when the value has changed (or is uninitialized) so that
                  //       we don't nuke the 3rd party input change listener chain each time we set
                  //       feature.
                  //

                  m_currentValue				= value;
                  m_fIsSpecified				= true;
                  // The cache and m_fIsSpecified are already updated here; if the native set
                  // throws, they keep the new value anyway.
                  m_hoStringFeatureRefClr.SetCurrentStringValue(m_currentValue);
                  OnSetCurrentValueInDataModel();  // Note: this has a ProcessCorruptedState exception guard
               }
            }

            //
            // Note: If we don't support the feature, then we don't do anything when the user tries to set
            //       it. Another option would be to throw an exception since it is weird that the CurrentValue
            //       would get set on an unsupported value. But, in theory, the app should not be setting
            //       this, so not going to add and exception guard.
            //
         }
      }

      public string DefaultValue
      {
         get
         {
            // Default and factory default share one dirty flag and one loader, so reading either
            // refreshes both.
            if (IsDefaultValueCacheDirty)
            {
               GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
            }

            return m_defaultValue;
         }
      }

      public string FactoryDefaultValue
      {
         get
         {
            if (IsDefaultValueCacheDirty)
            {
               GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
            }

            return m_factoryDefaultValue;
         }
      }

      public System.Tuple<int, int> SupportedValuesCapabilities
      {
         get
         {
            // A null range forces a load even when the flag says the cache is clean.
            if ((IsSupportedValuesCacheDirty) || (null == m_supportedValuesCapabilities))
            {
               GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
            }

			//
			// Guard against m_supportedValuesCapabilities being null.
			//

			if ( null != m_supportedValuesCapabilities )
			{
				// A new tuple is returned, so callers never hold the cached instance.
				System.Tuple <int, int> iView = new System.Tuple<int, int>(m_supportedValuesCapabilities.Item1, m_supportedValuesCapabilities.Item2);
				// Keeps this wrapper reachable until the read is done, so it cannot be finalized
				// mid-call.
				GC.KeepAlive(this);
				return iView;
			}
			else
			{
				return null;
			}
         }

         set
         {
            // Tuple has no == overload, so this compares references. A tuple equal in value but a
            // different instance, such as one from the getter, still goes through to native.
            if ((!IsSupportedValuesCacheDirty) && (null != m_supportedValuesCapabilities) && (m_supportedValuesCapabilities == value))
            {
               return;
            }

            // A null value throws here, before the cache or the native model is touched.
            System.Tuple <int, int> iView	= new System.Tuple<int, int>(value.Item1, value.Item2);

            m_supportedValuesCapabilities	= iView;

            m_hoStringFeatureRefClr.SetSupportedValueRangeForString(iView);
            OnSetSupportedValuesInDataModel(); // This has a CorruptState guard
         }
      }

      public string SupportedCharacters
      {
         get
         {
            // Not cached: every read goes to native, and the field only keeps the last result.
            m_supportedCharacters = m_hoStringFeatureRefClr.GetSupportedCharacters();
            GC.KeepAlive(this);
            return m_supportedCharacters;
         }
      }
      protected override void GetCurrentValueFromDataModel()
      {
         // The native call also writes whether a current value is specified.
         m_currentValue = m_hoStringFeatureRefClr.GetCurrentStringValue(ref m_fIsSpecified);
         GC.KeepAlive(this);
      }

      protected override void GetDefaultValuesFromDataModel()
      {
         m_defaultValue = m_hoStringFeatureRefClr.GetDefaultStringValue(ref m_fIsSpecifiedDefaultValue);

         // With factory defaults active, the factory default equals the default, so the second
         // native read is skipped.
         if(m_hoStringFeatureRefClr.AreFactoryDefaultsActive())
         {
            m_factoryDefaultValue					= m_defaultValue;
            m_fIsSpecifiedFactoryDefaultValue		= m_fIsSpecifiedDefaultValue;
         }
         else
         {
            m_factoryDefaultValue = m_hoStringFeatureRefClr.GetFactoryDefaultStringValue(ref m_fIsSpecifiedFactoryDefaultValue);
         }

         GC.KeepAlive(this);
      }

      /// <summary>
      /// No staleness check is done for this feature.
      /// </summary>
      protected override void AssertCurrentValueCacheIsNotStale()
      {
      }

      protected override void AssertDefaultValueCacheIsNotStale()
      {
      }

      protected override void GetSupportedValuesFromDataModel()
      {
         m_supportedValuesCapabilities = m_hoStringFeatureRefClr.GetSupportedValueRangeForString();
         GC.KeepAlive(this);
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            // finally makes the base release run even if the managed release throws.
            try
            {
               ReleaseManagedResources();
            }
            finally
            {
               base.Dispose(true);
            }
         }
         else
         {
            // With disposing false, only the base class release runs.
            base.Dispose(false);
         }

      }
   }
}
