/*
 * Describes one change to a feature for observers as a value built from three parts: a settings
 * context, a change kind and a private copy of a feature identifier. One constructor takes native
 * data-model values, which are cast to the managed enums; another takes managed values. Each
 * constructor takes its own identifier copy, so the caller keeps ownership of what it passed.
 * Ordering compares settings first, then change kind, then identifier. The hash is fixed at
 * construction from the display string, and Dispose releases the owned identifier copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Proxies;
using System.Runtime.ExceptionServices;
using System.Collections;

using DataModelIds;

namespace CoreInterop
{ 
    // CLR VERSION of FeatureChangeNotification Class defined
    // FeatureChangeNotification is used to tell observers about
    // a change to a FeatureIdentifierClr, given an available
    // settings context:
    //
    public partial class FeatureChangeNotificationClr : IComparable<FeatureChangeNotificationClr>, IEqualityComparer<FeatureChangeNotificationClr>, IDisposable
    {
        /// <summary>
        /// Settings context, held as the managed enum; GetSettingsEnum casts it back to the
        /// data-model enum on demand.
        /// </summary>
        private ObbeNo.FeatureServicesEnumsClr.SettingsEnum m_eSettings;
        /// <summary>
        /// Identifier copy owned by this notification; Dispose releases it and sets the field to
        /// null.
        /// </summary>
        private CoreInterop.FeatureIdentifierClr m_hoFeatureIdentifierClr;
        private ObbeNo.ObserverEnumsClr.FeatureChangeEnum m_eFeatureChange;
        /// <summary>
        /// Computed once from ToString; because the identifier is a private copy and the getter
        /// hands out copies, the display string and this hash stay in step for the life of the
        /// object.
        /// </summary>
        private int m_iHashCode;

        /// <summary>
        /// Builds from native data: both data-model enums are cast to their managed counterparts,
        /// which relies on the paired enums sharing numeric values, and the identifier is
        /// constructed from the native setting pointer.
        /// </summary>
        public unsafe FeatureChangeNotificationClr(DataModelIds.SettingsEnum eSettings,
             SettingIdentifier* kroFeatureIdWithContext,
             DataModelIds.FeatureChangeEnum eFeatureChange)
        {
            // Base FeatureChangeNotificationClr on existing definitions:

            m_eSettings = (ObbeNo.FeatureServicesEnumsClr.SettingsEnum)eSettings;

            m_hoFeatureIdentifierClr = new FeatureIdentifierClr(kroFeatureIdWithContext);

            m_eFeatureChange = (ObbeNo.ObserverEnumsClr.FeatureChangeEnum)eFeatureChange;

            // All three fields must be set before this line, because ToString reads each of them
            // to build the hashed string.
            m_iHashCode = this.ToString().GetHashCode();
        }

        public FeatureChangeNotificationClr(ObbeNo.FeatureServicesEnumsClr.SettingsEnum eSettings,
             CoreInterop.FeatureIdentifierClr hoFeatureIdentifierClr,
             ObbeNo.ObserverEnumsClr.FeatureChangeEnum eFeatureChange)
        {
            // Base FeatureChangeNotificationClr on existing definitions:

            m_eSettings = eSettings;

            // Copies the caller's identifier, so disposing this notification never disposes the
            // caller's object.
            m_hoFeatureIdentifierClr = new FeatureIdentifierClr(hoFeatureIdentifierClr);

            m_eFeatureChange = eFeatureChange;

            m_iHashCode = this.ToString().GetHashCode();
        }

        public FeatureChangeNotificationClr(FeatureChangeNotificationClr kroSource)
        {
            m_eSettings = kroSource.m_eSettings;

            m_hoFeatureIdentifierClr = new FeatureIdentifierClr(kroSource.m_hoFeatureIdentifierClr);

            m_eFeatureChange = kroSource.m_eFeatureChange;
            // Reuses the cached hash instead of recomputing it; this holds because the copied
            // fields produce the same display string.
            m_iHashCode = kroSource.m_iHashCode;
        }

        private void ReleaseFeatureIdentifier()
        {
            // Reads the field into a local, disposes it, then clears the field, so a second call
            // finds null and does nothing.
            CoreInterop.FeatureIdentifierClr l_freeThisStickyPointer = this.m_hoFeatureIdentifierClr;
            if (l_freeThisStickyPointer != null)
            {
                l_freeThisStickyPointer.Dispose();
                this.m_hoFeatureIdentifierClr = null;
            }
        }

        public string DisplayString
        {
            get
            {
                return ToString();
            }
        }

        public ObbeNo.FeatureServicesEnumsClr.SettingsEnum GetManagedSettingsEnum()
        {
            return m_eSettings;
        }

        public DataModelIds.SettingsEnum GetSettingsEnum()
        {
            return (DataModelIds.SettingsEnum)m_eSettings;
        }

        public CoreInterop.FeatureIdentifierClr GetFeatureIdentifierClr()
        {

            // Returns a fresh copy that the caller owns and is responsible for disposing, while
            // the stored copy stays untouched.
            return new FeatureIdentifierClr(m_hoFeatureIdentifierClr);
        }

        public ObbeNo.ObserverEnumsClr.FeatureChangeEnum
        GetManagedFeatureChangeEnum()
        {
            return m_eFeatureChange;
        }

        public DataModelIds.FeatureChangeEnum GetFeatureChangeEnum()
        {
            return (DataModelIds.FeatureChangeEnum)m_eFeatureChange;
        }

        /// <summary>
        /// MarshalAs U1 hands the bool to native callers as a single byte; the same applies to the
        /// other bool-returning members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool op_Equality(CoreInterop.FeatureChangeNotificationClr kroRightHandSide)
        {
            return (m_eSettings == kroRightHandSide.m_eSettings &&
                 m_eFeatureChange == kroRightHandSide.m_eFeatureChange &&
                 m_hoFeatureIdentifierClr == kroRightHandSide.m_hoFeatureIdentifierClr);
        }

        /// <summary>
        /// Gives a strict ordering by settings, then change kind, then identifier; only when all
        /// three tie does it fall through to false. For example, two notifications that differ only
        /// in identifier are ordered by that identifier alone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool op_LessThan(CoreInterop.FeatureChangeNotificationClr kroRightHandSide)
        {
            if (m_eSettings < kroRightHandSide.m_eSettings)
            {
                return true;
            }
            if (kroRightHandSide.m_eSettings < m_eSettings)
            {
                return false;
            }

            if (m_eFeatureChange < kroRightHandSide.m_eFeatureChange)
            {
                return true;
            }
            if (kroRightHandSide.m_eFeatureChange < m_eFeatureChange)
            {
                return false;
            }

            if (m_hoFeatureIdentifierClr.op_LessThan(kroRightHandSide.m_hoFeatureIdentifierClr))
            {
                GC.KeepAlive(this);

                return true;
            }

            if (kroRightHandSide.m_hoFeatureIdentifierClr.op_LessThan(m_hoFeatureIdentifierClr))
            {
                GC.KeepAlive(this);

                return false;
            }

            return false;
        }

        /// <summary>
        /// Uses the same key order as op_LessThan but returns a three-way result, and null sorts
        /// before any instance. For example, equal settings with change kinds 1 and 2 return -1
        /// without consulting the identifiers.
        /// </summary>
        public virtual int CompareTo(FeatureChangeNotificationClr other)
        {
            if (other == null)
            {
                return 1;
            }

            if (m_eSettings < other.m_eSettings)
            {
                return -1;
            }
            if (other.m_eSettings < m_eSettings)
            {
                return 1;
            }

            if (m_eFeatureChange < other.m_eFeatureChange)
            {
                return -1;
            }
            if (other.m_eFeatureChange < m_eFeatureChange)
            {
                return 1;
            }

            if (m_hoFeatureIdentifierClr.op_LessThan(other.m_hoFeatureIdentifierClr))
            {
                GC.KeepAlive(this);

                return -1;
            }

            if (other.m_hoFeatureIdentifierClr.op_LessThan(m_hoFeatureIdentifierClr))
            {
                GC.KeepAlive(this);

                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Only an object of exactly this runtime type can compare equal; null, a different type or
        /// a subclass instance returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object o)
        {
            if (o != null)
            {
                Type t = o.GetType();

                if (this.GetType() == t)
                {
                    return (this == o);
                }
            }

            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// Comparer form for IEqualityComparer; it compares the two arguments with == and does not
        /// use this instance.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(FeatureChangeNotificationClr left, FeatureChangeNotificationClr right)
        {
            return (left == right);
        }

        public override int GetHashCode()
        {
            return m_iHashCode;
        }

        public virtual int GetHashCode(FeatureChangeNotificationClr target)
        {
            return m_iHashCode;
        }

        /// <summary>
        /// Builds "settings change identifier" from the converted enum names and the identifier's
        /// own text, separated by single spaces. The result also seeds the hash, so changing this
        /// format changes every hash.
        /// </summary>
        unsafe public override string ToString()
        {
            string strFeatureIdentifierInfo = this.m_hoFeatureIdentifierClr.ToString();

            string strFeatureChangeInfo = ConverterClr.ToString(
                ConvertFeatureChangeEnum((DataModelIds.FeatureChangeEnum)m_eFeatureChange));

            string strFeatureChangeNotificationInfo =
                ConverterClr.ToString(
                ConvertSettingsEnum((DataModelIds.SettingsEnum)m_eSettings)) + " " +
                strFeatureChangeInfo + " " +
                strFeatureIdentifierInfo;

            GC.KeepAlive(this);
            return strFeatureChangeNotificationInfo;
        }

        /// <summary>
        /// Only an explicit Dispose releases the identifier; with bDisposing false nothing is
        /// touched, since the identifier is itself a managed object.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseFeatureIdentifier();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is suppressed after explicit disposal, and KeepAlive keeps the object
            // reachable until disposal completes.
            GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
    }

} // namespace CoreInterop
