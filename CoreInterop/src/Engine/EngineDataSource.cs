using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// What a data source does for the data model it is added to. When the model is instantiated,
    /// each source integrates its data (declares the features it knows and feeds their values);
    /// when the model is ready for use it is told so; on ApplyChanges it writes back what it owns.
    /// The native *DataSource structs hold one of these.
    /// </summary>
    internal class EngineDataSource : IObserverSink
    {
        protected DataModel Model { get; private set; }

        public void AttachTo(DataModel oModel)
        {
            Model = oModel;
        }

        public virtual void IntegrateSourceData()
        {
        }

        public virtual void DataModelReadyForUse()
        {
        }

        public virtual bool PrepareToApplyChanges(ref ApplyChangesResultEnum reResult)
        {
            reResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
            return true;
        }

        public virtual bool DoApplyChanges(ref ApplyChangesResultEnum reResult)
        {
            reResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
            return true;
        }

        public virtual void ProcessNotificationBundle(NotificationBundleData oBundle, uint uiPriority)
        {
        }

        public virtual void ProcessEventNotification(EventEnum eEvent, uint uiPriority)
        {
        }

        public virtual void PerformPreDestructTasks()
        {
            if (Model != null)
            {
                Model.UnregisterAll(this);
                Model.DataSources.Remove(this);
            }
        }
    }
}
