/*
 * Wraps a native data model instance. Callers register managed data sources, then call
 * InstantiateDataModel to pass each source's native object to the instance and wrap the result in
 * a DataModelManagerClr, then call ReadyToUseDataModel. Dispose frees the manager and then the
 * native instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CoreInterop
{
    public partial class DataModelInstanceClr : IDisposable
    {
        /// <summary>
        /// Sources are read only when InstantiateDataModel runs, so sources added after that call
        /// are not passed to the native instance.
        /// </summary>
        private readonly List<IDataSourceClr> m_DataSourceList;

        private unsafe DataModelInstance* m_pDataModelInstance;

        private DataModelManagerClr m_hoDataModelManagerClr;

        /// <summary>
        /// Disposes the manager before freeing the native instance. Both fields are cleared, so a
        /// second call skips each step.
        /// </summary>
        private void ReleaseResources()
        {
            unsafe
            {
                DataModelManagerClr dataModelManagerClr = m_hoDataModelManagerClr;
                if (dataModelManagerClr != null)
                {
                    dataModelManagerClr.Dispose();
                }
                m_hoDataModelManagerClr = null;
                DataModelInstance* pDataModelInstance = m_pDataModelInstance;
                if (pDataModelInstance != null)
                {
                    Module1.bcm(pDataModelInstance);
                    Module1.delete(pDataModelInstance, 40uL);
                }
                m_pDataModelInstance = null;
            }
        }

        public void AddDataSourceClr(IDataSourceClr hoIDataSourceClr)
        {
            // Null sources are dropped here, so the loop in InstantiateDataModel never meets one.
            if (hoIDataSourceClr != null)
            {
                m_DataSourceList.Add(hoIDataSourceClr);
            }
            GC.KeepAlive(this);
        }

        public unsafe DataModelManagerClr InstantiateDataModel()
        {
            // Every registered source is handed to the native instance before Module1.bck runs on
            // it.
            foreach (IDataSourceClr dataSource in m_DataSourceList)
            {
                DataModelInstance* pDataModelInstance = m_pDataModelInstance;
                DataSource* nativeDataSourceObject = dataSource.GetNativeDataSourceObject();
                Module1.bcl(pDataModelInstance, nativeDataSourceObject);
            }
            Module1.bck(m_pDataModelInstance);
            // The returned manager is also kept in a field, so disposing this object disposes the
            // manager too.
            DataModelManagerClr result = (m_hoDataModelManagerClr = new DataModelManagerClr(Module1.bcj(m_pDataModelInstance)));
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void ReadyToUseDataModel()
        {
            Module1.bci(m_pDataModelInstance);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Resources are freed only when disposing is true; with false, nothing is released.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
