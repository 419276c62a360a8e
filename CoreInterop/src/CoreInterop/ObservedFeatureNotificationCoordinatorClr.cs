/*
 * Forwards native notification bundles to managed listeners: when a bundle arrives, it clears the
 * pending flag and raises NotifyExternalObserversEvent, a parameterless signal. Disposal first
 * unregisters from the data model and drops the observer-manager pointer, then runs base disposal
 * in every case.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using CoreInterop.Engine;

namespace CoreInterop
{
    public partial class ObservedFeatureNotificationCoordinatorClr : InteropObserverBaseClr
    {
        public delegate void NotifyExternalObserversDelegate();

        private NotifyExternalObserversDelegate m_oNotifyExternalObserversObserver;

        private unsafe FeatureChangeObserverManager* m_roFeatureChangeObserverManager;

        /// <summary>
        /// Cleared each time a bundle is processed, before listeners are notified.
        /// </summary>
        private bool m_fObservedFeatureClrNotifierNotificationPending;

        /// <summary>
        /// Unregisters only when both a model and a manager pointer exist, but clears the pointer
        /// in every case, so a repeat call does not unregister again.
        /// </summary>
        private void ReleaseObserverManager()
        {
            unsafe
            {
                DataModel oModel = Model;
                if (oModel != null && m_roFeatureChangeObserverManager != null)
                {
                    oModel.UnregisterAll(InteropObserver.Of(propObserverToRegister));
                }
                m_roFeatureChangeObserverManager = null;
            }
        }

        override public unsafe void ProcessNotificationBundleClr(
                                    NotificationBundle* kroNotificationBundle,
                                    uint uiPriority)
        {
            // The bundle contents and priority are not read, so any bundle just triggers the
            // signal. Clearing the flag first means a listener that checks it sees no pending
            // notification.
            m_fObservedFeatureClrNotifierNotificationPending = false;

            raise_NotifyExternalObserversEvent();
        }

        public event NotifyExternalObserversDelegate NotifyExternalObserversEvent
        {
            add
            {
                m_oNotifyExternalObserversObserver =
                    (NotifyExternalObserversDelegate)Delegate.Combine(
                        m_oNotifyExternalObserversObserver, value);

                GC.KeepAlive(this);
            }
            remove
            {
                m_oNotifyExternalObserversObserver =
                    (NotifyExternalObserversDelegate)Delegate.Remove(
                        m_oNotifyExternalObserversObserver, value);

                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Skips the call when nobody has subscribed, in which case the field is null.
        /// </summary>
        private void raise_NotifyExternalObserversEvent()
        {
            if (m_oNotifyExternalObserversObserver != null &&
                m_oNotifyExternalObserversObserver.GetInvocationList().Length > 0)
            {
                m_oNotifyExternalObserversObserver();
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]
                                            bool bDisposing)
        {
            if (bDisposing)
            {
                // The finally block makes base.Dispose(true) run even if unregistering throws.
                try
                {
                    this.ReleaseObserverManager();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
