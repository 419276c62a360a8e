/*
 * Wraps native objects allocated through NativeModule in managed classes that own them, forward
 * calls to them and free them when Dispose(true) runs CleanupNativeObject. ValueIdClr exposes one
 * native ValueId as a string, an enum value and a hash. Most of the ...DataSourceClr classes own a
 * native data source together with the printer property bags and interop wrappers it was built on,
 * and several hand the data source out as a base DataSource pointer. FeatureRefClr forwards to a
 * native FeatureRef. Native objects are torn down in the reverse of their construction order, with
 * PerformPreDestructTasks first, and most native calls end with GC.KeepAlive(this).
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

using DataModelIds;

namespace CoreInterop
{
    /// <summary>
    /// </summary>
    public partial class ValueIdClr : IComparable<ValueIdClr>,
                              System.Collections.Generic.IEqualityComparer<ValueIdClr>,
                              System.IDisposable
    {
        /// <summary>
        /// </summary>
        private unsafe ValueId* m_poValueId;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // The field is copied to a local first, so the null test and both calls use the same
            // value; the field is then cleared whether or not anything was freed.
            ValueId* poValueId = m_poValueId;
            if (poValueId != null)
            {
                // The item is marked safe to delete while its memory is still valid, and only then
                // does NativeModule.Delete free it. Swapping the two calls would mark freed
                // memory.
                ConverterClr.MarkSafeToDelete_MarkableManagedItem(poValueId);
                NativeModule.Delete(poValueId);
            }
            // Clearing the field makes a second cleanup a no-op, and any later native call made
            // through this wrapper receives a null ValueId pointer.
            m_poValueId = null;
        }

        /// <summary>
        /// </summary>
        public string DisplayString
        {
            get
            {
                // Delegates to ToString, so the property and the method always give the same text.
                return ToString();
            }
        }

        /// <summary>
        /// </summary>
        public unsafe string GetAsCpssWideString()
        {
            // The native call returns a CpssWideString by value into a local, and the converter
            // below is given that local's address, so the local must stay in this frame until the
            // conversion is done.
            CpssWideString hWideString = ValueId.AsCpssWideString(m_poValueId);
            // ConverterClr.ToString builds the managed string from the native wide string at that
            // address.
            string sToReturn = ConverterClr.ToString((CpssWideString*) &hWideString);
            // Placed after the conversion so this wrapper stays reachable through both native
            // calls; without it, the object could be collected as soon as m_poValueId had been
            // read.
            GC.KeepAlive(this);
            return sToReturn;
        }

        /// <summary>
        /// </summary>
        public unsafe DataModelIds.tagValueEnum GetValueEnum()
        {
            // Reads the native enum value for this id; GetManagedValueEnum makes the same call.
            DataModelIds.tagValueEnum eToReturn = ValueId.AsValueEnum(m_poValueId);
            GC.KeepAlive(this);
            return eToReturn;
        }


        /// <summary>
        /// </summary>
        public unsafe ObbeNo.DataModelIdsClr.ValueEnum GetManagedValueEnum()
        {
            // Same native read as GetValueEnum; only the return type differs.
            DataModelIds.tagValueEnum eToReturn = ValueId.AsValueEnum(m_poValueId);
            GC.KeepAlive(this);
            // An enum cast copies the number without any range check, so a native value with no
            // matching ValueEnum member comes back as an unnamed number rather than failing.
            return (ObbeNo.DataModelIdsClr.ValueEnum) eToReturn;
        }


        /// <summary>
        /// </summary>
        public override unsafe int GetHashCode()
        {
            // The hash is computed on the native side from the ValueId, so two separate wrapper
            // objects over equal native ids give the same hash.
            uint uHashCode = ValueId.GetHashCode_ValueId_CommonIds(m_poValueId);
            GC.KeepAlive(this);
            // The unsigned hash is reinterpreted as int. Outside a checked context, values above
            // int.MaxValue wrap to negatives; for example, 4294967295 becomes -1 and 2147483648
            // becomes int.MinValue.
            return (int) uHashCode;
        }

        /// <summary>
        /// </summary>
        public virtual unsafe int GetHashCode(ValueIdClr target)
        {
            // This IEqualityComparer overload hashes target, not this object, and a null target
            // throws NullReferenceException when its field is read. For any given target it
            // returns the same number as target.GetHashCode().
            uint uHashCode = ValueId.GetHashCode_ValueId_CommonIds(target.m_poValueId);
            GC.KeepAlive(this);
            // Same uint-to-int reinterpretation as the parameterless overload.
            return (int) uHashCode;
        }


        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // Native memory is released only when fDisposing is true; a call with false releases
            // nothing.
            if (fDisposing)
            {
                // Frees the native ValueId and clears the pointer.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            // Does the actual release through the virtual overload, so an override in a derived
            // class still takes part.
            Dispose(true);
            // Tells the runtime not to run any finalizer for this object, because its native
            // memory has already been released.
            GC.SuppressFinalize(this);
            // Keeps the object reachable until the release above has finished.
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public class AnnotationDataSourceClr : IDataSourceClr,
                                           System.IDisposable
    {
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropDriverPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropUserPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenUserPropertyBag* m_poUserPropertyBag;
        /// <summary>
        /// </summary>
        private unsafe AnnotationDataSource* m_poAnnotationDataSource;


        /// <summary>
        /// </summary>
        public unsafe AnnotationDataSourceClr(Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag hUserPropertyBag,
                                              Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag hDriverPropertyBag)
        {
            // The interop wrapper is created before the native bag because Construct needs the
            // access pointer that the wrapper provides.
            m_hInteropDriverPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);

            // Raw memory is allocated first and the object is built in it by Construct. Keeping
            // the two steps apart means a failed Construct can be undone by freeing only the
            // memory.
            ObrefenDriverPropertyBag* poNewDriverPropertyBag = (ObrefenDriverPropertyBag*) NativeModule.New((ulong) sizeof(ObrefenDriverPropertyBag));
            // The flag becomes true only after the assignment completes, so the finally block can
            // tell a Construct that threw apart from a normal exit.
            bool fDriverPropertyBagConstructed = false;
            try
            {
                // If allocation returned null, no Construct runs and the field is set to null; the
                // flag is still set afterwards, so nothing is deleted.
                m_poDriverPropertyBag = (poNewDriverPropertyBag != null)
                                        ? ObrefenDriverPropertyBag.Construct(poNewDriverPropertyBag, m_hInteropDriverPropertyBagAccessClr.GetIPrinterPropertyBagAccess())
                                        : null;
                fDriverPropertyBagConstructed = true;
            }
            finally
            {
                // The flag is false here only when Construct threw. The raw block is freed and the
                // exception then carries on out of the constructor.
                if (!fDriverPropertyBagConstructed)
                {
                    NativeModule.Delete(poNewDriverPropertyBag);
                }
            }

            // The user-side wrapper and bag come after the driver bag because the user bag's
            // Construct receives m_poDriverPropertyBag as its IDriverCapabilities pointer.
            m_hInteropUserPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hUserPropertyBag);

            // Same allocate-then-construct pattern as for the driver bag.
            ObrefenUserPropertyBag* poNewUserPropertyBag = (ObrefenUserPropertyBag*) NativeModule.New((ulong) sizeof(ObrefenUserPropertyBag));
            bool fUserPropertyBagConstructed = false;
            try
            {
                // m_poDriverPropertyBag may be null here if its allocation failed, and it is
                // passed on as it is.
                m_poUserPropertyBag = (poNewUserPropertyBag != null)
                                      ? ObrefenUserPropertyBag.Construct(poNewUserPropertyBag, m_hInteropUserPropertyBagAccessClr.GetIPrinterPropertyBagAccess(), (IDriverCapabilities*) m_poDriverPropertyBag)
                                      : null;
                fUserPropertyBagConstructed = true;
            }
            finally
            {
                // Same rollback as for the driver bag: only the raw memory of a failed Construct
                // is freed.
                if (!fUserPropertyBagConstructed)
                {
                    NativeModule.Delete(poNewUserPropertyBag);
                }
            }

            // The data source is built last because its Construct takes both bags.
            AnnotationDataSource* poNewAnnotationDataSource = (AnnotationDataSource*) NativeModule.New((ulong) sizeof(AnnotationDataSource));
            bool fAnnotationDataSourceConstructed = false;
            try
            {
                // The user bag is passed as IObrefenUserPropertiesAccess and the driver bag as is;
                // either pointer may be null if its allocation failed.
                m_poAnnotationDataSource = (poNewAnnotationDataSource != null)
                                           ? AnnotationDataSource.Construct(poNewAnnotationDataSource, (IObrefenUserPropertiesAccess*) m_poUserPropertyBag, m_poDriverPropertyBag)
                                           : null;
                fAnnotationDataSourceConstructed = true;
            }
            finally
            {
                // Same rollback again, this time for the data source's raw block.
                if (!fAnnotationDataSourceConstructed)
                {
                    NativeModule.Delete(poNewAnnotationDataSource);
                }
            }
        }

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // Teardown runs in the reverse of construction. The data source, which was given both
            // bags, goes first; then the user bag, which was given the driver bag; then the driver
            // bag; and last the managed wrappers whose access pointers the bags were built with.
            AnnotationDataSource* poAnnotationDataSource = m_poAnnotationDataSource;
            if (poAnnotationDataSource != null)
            {
                // PerformPreDestructTasks runs on the live object before Delete frees it; calling
                // it afterwards would touch freed memory.
                poAnnotationDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poAnnotationDataSource);
            }
            // Clearing each field makes a repeated cleanup skip it, and makes
            // GetNativeDataSourceObject return null afterwards.
            m_poAnnotationDataSource = null;

            ObrefenUserPropertyBag* poUserPropertyBag = m_poUserPropertyBag;
            if (poUserPropertyBag != null)
            {
                // Pre-destruct and delete for the user bag, done after the data source that used
                // it is gone.
                poUserPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poUserPropertyBag);
            }
            m_poUserPropertyBag = null;

            ObrefenDriverPropertyBag* poDriverPropertyBag = m_poDriverPropertyBag;
            if (poDriverPropertyBag != null)
            {
                // The driver bag goes after the user bag, which was constructed with it as its
                // driver capabilities.
                poDriverPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poDriverPropertyBag);
            }
            m_poDriverPropertyBag = null;

            InteropPrinterPropertyBagAccessClr hInteropUserPropertyBagAccessClr = m_hInteropUserPropertyBagAccessClr;
            if (hInteropUserPropertyBagAccessClr != null)
            {
                // The interop wrappers are disposed only after the bags that were built with their
                // access pointers have been deleted.
                hInteropUserPropertyBagAccessClr.Dispose();
            }
            m_hInteropUserPropertyBagAccessClr = null;

            InteropPrinterPropertyBagAccessClr hInteropDriverPropertyBagAccessClr = m_hInteropDriverPropertyBagAccessClr;
            if (hInteropDriverPropertyBagAccessClr != null)
            {
                hInteropDriverPropertyBagAccessClr.Dispose();
            }
            // With every field null, a second Dispose runs through each test and does nothing.
            m_hInteropDriverPropertyBagAccessClr = null;
        }

        /// <summary>
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            // The pointer cast to the base DataSource type reinterprets the address. After Dispose
            // this returns null.
            return (DataSource*) m_poAnnotationDataSource;
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // Releases only when fDisposing is true, as in ValueIdClr.
            if (fDisposing)
            {
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            // Runs the full teardown described in CleanupNativeObject.
            Dispose(true);
            // Skips finalization once the native memory has been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class SavedSettingsDataSourceClr : IDataSourceClr,
                                              System.IDisposable
    {
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropDriverPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropUserPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenUserPropertyBag* m_poUserPropertyBag;
        /// <summary>
        /// </summary>
        private unsafe SavedSettingsDataSource* m_poSavedSettingsDataSource;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // Same teardown order as AnnotationDataSourceClr: the data source, the user bag, the
            // driver bag, and then the user and driver interop wrappers.
            SavedSettingsDataSource* poSavedSettingsDataSource = m_poSavedSettingsDataSource;
            if (poSavedSettingsDataSource != null)
            {
                // Pre-destruct runs before the memory is freed, for the same reason as in the
                // other wrappers.
                poSavedSettingsDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poSavedSettingsDataSource);
            }
            m_poSavedSettingsDataSource = null;

            ObrefenUserPropertyBag* poUserPropertyBag = m_poUserPropertyBag;
            if (poUserPropertyBag != null)
            {
                // The user bag is removed before the driver bag it was given.
                poUserPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poUserPropertyBag);
            }
            m_poUserPropertyBag = null;

            ObrefenDriverPropertyBag* poDriverPropertyBag = m_poDriverPropertyBag;
            if (poDriverPropertyBag != null)
            {
                // The driver bag is removed last among the native objects.
                poDriverPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poDriverPropertyBag);
            }
            m_poDriverPropertyBag = null;

            InteropPrinterPropertyBagAccessClr hInteropUserPropertyBagAccessClr = m_hInteropUserPropertyBagAccessClr;
            if (hInteropUserPropertyBagAccessClr != null)
            {
                // The wrappers are disposed after all native objects that used their access
                // pointers are gone.
                hInteropUserPropertyBagAccessClr.Dispose();
            }
            m_hInteropUserPropertyBagAccessClr = null;

            InteropPrinterPropertyBagAccessClr hInteropDriverPropertyBagAccessClr = m_hInteropDriverPropertyBagAccessClr;
            if (hInteropDriverPropertyBagAccessClr != null)
            {
                hInteropDriverPropertyBagAccessClr.Dispose();
            }
            m_hInteropDriverPropertyBagAccessClr = null;
        }

        /// <summary>
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            // Returns null once Dispose has cleared the field.
            return (DataSource*) m_poSavedSettingsDataSource;
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases the data source, both bags and both wrappers.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class ApplicationConstraintDataSourceClr : IDataSourceClr,
                                                      System.IDisposable
    {
        /// <summary>
        /// </summary>
        private unsafe ApplicationConstraintDataSource* m_poApplicationConstraintDataSource;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // This class owns only one native object, so its cleanup is a single pre-destruct,
            // delete and null.
            ApplicationConstraintDataSource* poApplicationConstraintDataSource = m_poApplicationConstraintDataSource;
            if (poApplicationConstraintDataSource != null)
            {
                poApplicationConstraintDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poApplicationConstraintDataSource);
            }
            m_poApplicationConstraintDataSource = null;
        }

        /// <summary>
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            // Exposes the constraint data source as a base DataSource pointer; after Dispose it is
            // null.
            return (DataSource*) m_poApplicationConstraintDataSource;
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases the single native data source.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class DeviceStatusDataSourceClr : IDataSourceClr,
                                             System.IDisposable
    {
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropPrinterPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;
        /// <summary>
        /// </summary>
        private unsafe DeviceStatusDataSource* m_poDeviceStatusDataSource;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // The data source goes first, then the driver bag, then the single interop wrapper.
            // With no user bag, the order otherwise matches the two-bag classes.
            DeviceStatusDataSource* poDeviceStatusDataSource = m_poDeviceStatusDataSource;
            if (poDeviceStatusDataSource != null)
            {
                poDeviceStatusDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poDeviceStatusDataSource);
            }
            m_poDeviceStatusDataSource = null;

            ObrefenDriverPropertyBag* poDriverPropertyBag = m_poDriverPropertyBag;
            if (poDriverPropertyBag != null)
            {
                // Pre-destruct and delete for the driver bag after the data source is gone.
                poDriverPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poDriverPropertyBag);
            }
            m_poDriverPropertyBag = null;

            InteropPrinterPropertyBagAccessClr hInteropPrinterPropertyBagAccessClr = m_hInteropPrinterPropertyBagAccessClr;
            if (hInteropPrinterPropertyBagAccessClr != null)
            {
                // Disposed after the driver bag that was built with its access pointer.
                hInteropPrinterPropertyBagAccessClr.Dispose();
            }
            m_hInteropPrinterPropertyBagAccessClr = null;
        }

        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LaunchSmartESolutionsWebLink()
        {
            // Dereferences m_poDeviceStatusDataSource without a null test, so it must be called
            // before Dispose, which sets that field to null.
            bool fToReturn = m_poDeviceStatusDataSource->LaunchSmartESolutionsWebLink();
            GC.KeepAlive(this);
            return fToReturn;
        }

        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetLDAPServerSettings()
        {
            // Same precondition as above: the native data source must still exist.
            bool fToReturn = m_poDeviceStatusDataSource->GetLDAPServerSettings();
            GC.KeepAlive(this);
            return fToReturn;
        }

        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSmartESolutionsThreadActive()
        {
            // Reports the native thread state and, like the calls above, needs the object not yet
            // disposed.
            bool fToReturn = m_poDeviceStatusDataSource->IsSmartESolutionsThreadActive();
            GC.KeepAlive(this);
            return fToReturn;
        }

        /// <summary>
        /// </summary>
        public unsafe void CancelSmartESolutionsThreadIfActive()
        {
            // Returns nothing, but KeepAlive still follows so this wrapper stays reachable until
            // the native cancel returns.
            m_poDeviceStatusDataSource->CancelSmartESolutionsThreadIfActive();
            GC.KeepAlive(this);
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases the data source, the driver bag and the wrapper.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class EnvironmentDataSourceClr : IDataSourceClr,
                                                    System.IDisposable
    {
        /// <summary>
        /// </summary>
        private unsafe EnvironmentDataSource* m_poEnvironmentDataSource;

        /// <summary>
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            // Returns the native environment data source as the base DataSource pointer.
            return (DataSource*) m_poEnvironmentDataSource;
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases through CleanupNativeObject, as the other wrappers do.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            // Skips finalization after release.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class JobStatusDataSourceClr : IDataSourceClr,
                                          System.IDisposable
    {
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropPrinterPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;
        /// <summary>
        /// </summary>
        private unsafe JobStatusDataSource* m_poJobStatusDataSource;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // Same three-step teardown as DeviceStatusDataSourceClr: data source, driver bag, then
            // wrapper.
            JobStatusDataSource* poJobStatusDataSource = m_poJobStatusDataSource;
            if (poJobStatusDataSource != null)
            {
                poJobStatusDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poJobStatusDataSource);
            }
            m_poJobStatusDataSource = null;

            ObrefenDriverPropertyBag* poDriverPropertyBag = m_poDriverPropertyBag;
            if (poDriverPropertyBag != null)
            {
                // The driver bag is removed after the job-status source that was built on it.
                poDriverPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poDriverPropertyBag);
            }
            m_poDriverPropertyBag = null;

            InteropPrinterPropertyBagAccessClr hInteropPrinterPropertyBagAccessClr = m_hInteropPrinterPropertyBagAccessClr;
            if (hInteropPrinterPropertyBagAccessClr != null)
            {
                // The wrapper is disposed last.
                hInteropPrinterPropertyBagAccessClr.Dispose();
            }
            m_hInteropPrinterPropertyBagAccessClr = null;
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases all three owned objects.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// </summary>
    public partial class UserPropertiesDataSourceClr : IDataSourceClr,
                                               System.IDisposable
    {
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropDriverPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;
        /// <summary>
        /// </summary>
        private InteropPrinterPropertyBagAccessClr m_hInteropUserPropertyBagAccessClr;
        /// <summary>
        /// </summary>
        private unsafe ObrefenUserPropertyBag* m_poUserPropertyBag;
        /// <summary>
        /// </summary>
        private unsafe UserPropertiesDataSource* m_poUserPropertiesDataSource;

        /// <summary>
        /// </summary>
        private unsafe void CleanupNativeObject()
        {
            // Same five-step teardown as the other two-bag classes.
            UserPropertiesDataSource* poUserPropertiesDataSource = m_poUserPropertiesDataSource;
            if (poUserPropertiesDataSource != null)
            {
                poUserPropertiesDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poUserPropertiesDataSource);
            }
            m_poUserPropertiesDataSource = null;

            ObrefenUserPropertyBag* poUserPropertyBag = m_poUserPropertyBag;
            if (poUserPropertyBag != null)
            {
                // The user bag goes before the driver bag.
                poUserPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poUserPropertyBag);
            }
            m_poUserPropertyBag = null;

            ObrefenDriverPropertyBag* poDriverPropertyBag = m_poDriverPropertyBag;
            if (poDriverPropertyBag != null)
            {
                poDriverPropertyBag->PerformPreDestructTasks();
                NativeModule.Delete(poDriverPropertyBag);
            }
            m_poDriverPropertyBag = null;

            InteropPrinterPropertyBagAccessClr hInteropUserPropertyBagAccessClr = m_hInteropUserPropertyBagAccessClr;
            if (hInteropUserPropertyBagAccessClr != null)
            {
                // The wrappers follow the bags.
                hInteropUserPropertyBagAccessClr.Dispose();
            }
            m_hInteropUserPropertyBagAccessClr = null;

            InteropPrinterPropertyBagAccessClr hInteropDriverPropertyBagAccessClr = m_hInteropDriverPropertyBagAccessClr;
            if (hInteropDriverPropertyBagAccessClr != null)
            {
                hInteropDriverPropertyBagAccessClr.Dispose();
            }
            m_hInteropDriverPropertyBagAccessClr = null;
        }

        /// <summary>
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            // Returns null once Dispose has cleared the field.
            return (DataSource*) m_poUserPropertiesDataSource;
        }

        /// <summary>
        /// </summary>
        public unsafe void SetInitialApplicationUiMode()
        {
            // Read into a local and called directly; like the device-status calls, this needs the
            // object not yet disposed, because the field is null afterwards.
            UserPropertiesDataSource* poUserPropertiesDataSource = m_poUserPropertiesDataSource;
            poUserPropertiesDataSource->SetInitialApplicationUiMode();
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases the data source, both bags and both wrappers.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// FeatureRefClr
    /// </summary>
    public abstract partial class FeatureRefClr : System.IDisposable
    {
        /// <summary>
        /// </summary>
        public enum FeatureRefTypeClr : int
        {
            /// <summary>
            /// </summary>
            FEATURE_REF_LIST_OF_FEATURES = 1,
            /// <summary>
            /// </summary>
            FEATURE_REF_LIST_OF_VALUES = 2,
            /// <summary>
            /// </summary>
            FEATURE_REF_OPTION_FEATURE = 3,
            /// <summary>
            /// </summary>
            FEATURE_REF_INTEGER_FEATURE = 4,
            /// <summary>
            /// </summary>
            FEATURE_REF_DIMENSION_FEATURE = 5,
            /// <summary>
            /// </summary>
            FEATURE_REF_STRING_FEATURE = 6,
            /// <summary>
            /// </summary>
            FEATURE_REF_RESOLUTION_FEATURE = 7,
            /// <summary>
            /// </summary>
            FEATURE_REF_RANGE_FEATURE = 8,
            /// <summary>
            /// </summary>
            FEATURE_REF_RANGE_OF_DIMENSION_FEATURE = 9,
            /// <summary>
            /// </summary>
            FEATURE_REF_BOOLEAN_FEATURE = 10,
            /// <summary>
            /// </summary>
            FEATURE_REF_BYTES_FEATURE = 11,
            /// <summary>
            /// </summary>
            FEATURE_REF_DATETIME_FEATURE = 12,
            // Names that callers use for the kinds above; each takes that kind's number.
            OPTION = FEATURE_REF_OPTION_FEATURE,
            /// <summary>
            /// INTEGER equals FEATURE_REF_INTEGER_FEATURE, which is 4. An alias is a second name
            /// for the same number, not a new kind.
            /// </summary>
            INTEGER = FEATURE_REF_INTEGER_FEATURE,
            BOOLEAN = FEATURE_REF_BOOLEAN_FEATURE,
            STRING = FEATURE_REF_STRING_FEATURE,
            /// <summary>
            /// STRING and String both equal 6, so a switch cannot use both as case labels (a
            /// duplicate case value), and Enum.ToString on 6 may give any of the three names that
            /// share it.
            /// </summary>
            String = FEATURE_REF_STRING_FEATURE,
            DIMENSION = FEATURE_REF_DIMENSION_FEATURE,
            BYTES = FEATURE_REF_BYTES_FEATURE,
            /// <summary>
            /// BYTES and Bytes both equal 11, just as the two string names share 6.
            /// </summary>
            Bytes = FEATURE_REF_BYTES_FEATURE,
            DATETIME = FEATURE_REF_DATETIME_FEATURE,
            LIST_OF_FEATURES = FEATURE_REF_LIST_OF_FEATURES,
            LIST_OF_VALUES = FEATURE_REF_LIST_OF_VALUES,
            RESOLUTION = FEATURE_REF_RESOLUTION_FEATURE,
            RANGE = FEATURE_REF_RANGE_FEATURE,
            /// <summary>
            /// RANGE_OF_DIMENSION is 9, the same as FEATURE_REF_RANGE_OF_DIMENSION_FEATURE.
            /// </summary>
            RANGE_OF_DIMENSION = FEATURE_REF_RANGE_OF_DIMENSION_FEATURE
        }


        /// <summary>
        /// </summary>
        public enum UnsupportedFeatureAssertEnumClr : int
        {
            /// <summary>
            /// </summary>
            E_UNSUPPORTED_OK = 1,
            /// <summary>
            /// </summary>
            E_UNSUPPORTED_AND_UNSPECIFIED_OK = 2,
            /// <summary>
            /// </summary>
            E_DIAGNOSTIC = 3,
            /// <summary>
            /// </summary>
            E_ASSERT_IF_UNSUPPORTED = 4,
            // Names that callers use for the members above; each takes that member's number.
            AssertOnNotSupported = E_ASSERT_IF_UNSUPPORTED,
            /// <summary>
            /// Three names map to E_UNSUPPORTED_OK (1) and one maps to E_ASSERT_IF_UNSUPPORTED (4);
            /// the values 2 and 3 have no alias.
            /// </summary>
            A_UNSUPPORTED_FEATURE_ASSERT_OFF = E_UNSUPPORTED_OK,
            Unsupported_DontAssert = E_UNSUPPORTED_OK,
            UFM_CONTINUE = E_UNSUPPORTED_OK
        }


        #region Member Variables
        /// <summary>
        /// </summary>
        private unsafe FeatureRef* m_poFeatureRef;

        /// <summary>
        /// </summary>
        private unsafe DataModelManager* m_roDataModelManager;

        /// <summary>
        /// </summary>
        private bool m_fIsFitToNewSizeOptionOrParentMediaCol;
        #endregion

        #region Methods implementing the IO mapping Read/Write accessor methods
        /// <summary>
        /// </summary>
        public unsafe SettingIdentifier* GetFeatureIdWithContextRef()
        {
            // The native pointer is returned without a managed wrapper. KeepAlive covers only this
            // call, not the caller's later use of the pointer.
            SettingIdentifier* poSettingIdentifier = m_poFeatureRef->GetFeatureIdWithContextRef();
            GC.KeepAlive(this);
            return poSettingIdentifier;
        }


        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSpecified()
        {
            // The FeatureRef methods all follow one pattern: forward to m_poFeatureRef, call
            // KeepAlive, then return the native result.
            bool fToReturn = m_poFeatureRef->IsSpecified();
            GC.KeepAlive(this);
            return fToReturn;
        }

        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsParentEffectivelySpecifiedInDefaults()
        {
            // Answers from the native FeatureRef about the default settings.
            bool fToReturn = m_poFeatureRef->IsParentEffectivelySpecifiedInDefaults();
            GC.KeepAlive(this);
            return fToReturn;
        }

        /// <summary>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsParentEffectivelySpecifiedInFactoryDefaults()
        {
            // Same query as above, made against the factory defaults.
            bool fToReturn = m_poFeatureRef->IsParentEffectivelySpecifiedInFactoryDefaults();
            GC.KeepAlive(this);
            return fToReturn;
        }


        /// <summary>
        /// </summary>
        public unsafe void SetToDefaultValue()
        {
            // Changes the native setting in place and returns nothing.
            m_poFeatureRef->SetToDefaultValue();
            GC.KeepAlive(this);
        }
        #endregion


        /// <summary>
        /// </summary>
        protected unsafe DataModelFeatureServices* GetDataModelFeatureServices()
        {
            // Casting DataModelManager* to DataModelFeatureServices* reinterprets the same
            // address; C# pointer casts perform no adjustment or checking.
            return (DataModelFeatureServices*) m_roDataModelManager;
        }

        /// <summary>
        /// </summary>
        protected unsafe DataModelManager* GetDataModelManager()
        {
            // Returns the stored manager pointer unchanged.
            return m_roDataModelManager;
        }


        /// <summary>
        /// </summary>
        protected unsafe void CloseTransactionIfItExists(std.NativeHandle2* rapTransactionRef)
        {
            // The handle is read as a pointer to a Transaction pointer, so its first pointer-sized
            // field is taken as the transaction. A null there means there is nothing to close.
            Transaction* poTransaction = *((Transaction**) rapTransactionRef);
            if (poTransaction != null)
            {
                // Abort(true) is called on the open transaction; the handle itself is left
                // unchanged here.
                poTransaction->Abort(true);
            }
            GC.KeepAlive(this);
        }

        #region Dispose programming pattern
        /// <summary>
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                // Releases the native objects through CleanupNativeObject when fDisposing is true.
                CleanupNativeObject();
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose() // Do not mark as virtual.  Class users must know that it always calls the Dispose(true) overload.
        {
            Dispose(true);
            // Skips finalization after the native memory has been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
