/*
 * Wraps one native UtcTime and supports copying a value in, along with equality, ordering and
 * hashing, all computed by the static xrCoreInteropClrCLRUtcTime functions. CompareTo turns two
 * native less-than calls into -1, 1 or 0, and Equals and GetHashCode both defer to native code.
 * After most native calls the method calls GC.KeepAlive(this) to keep the pointer's owner
 * reachable. Dispose destroys and frees the native object, then nulls the pointer.
 */
using System;
using System.Collections.Generic;

namespace CoreInterop
{
    public partial class UtcTimeClr : IComparable<UtcTimeClr>, IEqualityComparer<UtcTimeClr>, System.IDisposable
    {
        /// <summary>
        /// Native time value owned by this wrapper; Destructor sets it to null.
        /// </summary>
        unsafe private UtcTime *m_poUtcTime = null;

        /// <summary>
        /// Destroys the native time before releasing its memory, then clears the field so a repeat
        /// call does nothing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            UtcTime* poTemp = m_poUtcTime;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRUtcTime.Destructor(poTemp);
                // The second argument is the byte count given to the native release call.
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 44ul);
            }
            m_poUtcTime = null;
        }

        //
        // Methods
        //
        public string DisplayString
        {
            // Returns this instance's ToString result.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Copies from a caller-supplied raw native UtcTime pointer into this wrapper's object.
        /// </summary>
        unsafe public void SetUtcTime(UtcTime *kroUtcTime)
        {
            xrCoreInteropClrCLRUtcTime.SetUtcTime(m_poUtcTime, kroUtcTime);
            GC.KeepAlive(this);
        }


        //
        //  Operators
        //
        unsafe public System.Boolean op_Equality(UtcTimeClr kroRightHandSide)
        {
            // A null right-hand side throws NullReferenceException when its field is read.
            bool r = xrCoreInteropClrCLRUtcTime.op_Equality(m_poUtcTime, kroRightHandSide.m_poUtcTime);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_LessThan(UtcTimeClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRUtcTime.op_LessThan(m_poUtcTime, kroRightHandSide.m_poUtcTime);
            GC.KeepAlive(this);
            return r;
        }

        #region IComparable<UtcTimeClr> Members

        /// <summary>
        /// Null sorts below any instance; when neither time is less than the other, the result is
        /// 0.
        /// </summary>
        unsafe public virtual int CompareTo(UtcTimeClr other)
        {
            if (other == null)
                return 1;

            if (xrCoreInteropClrCLRUtcTime.op_LessThan(m_poUtcTime, other.m_poUtcTime))
            {
                GC.KeepAlive(this);
                return -1;
            }

            if (xrCoreInteropClrCLRUtcTime.op_LessThan(other.m_poUtcTime, m_poUtcTime))
            {
                GC.KeepAlive(this);
                return 1;
            }

            return 0;
        }

        #endregion

        #region IEqualityComparer<UtcTimeClr> Members

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="o">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
        public override unsafe System.Boolean Equals(System.Object o)
        {
            // Any type other than exactly UtcTimeClr gives false without calling native code.
            if ((o != null) && (this.GetType() == o.GetType()))
            {
                bool r = xrCoreInteropClrCLRUtcTime.op_Equality(this.m_poUtcTime, ((UtcTimeClr)o).m_poUtcTime);
                GC.KeepAlive(this);
                return r;
            }

            GC.KeepAlive(this);

            return false;
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null.
        /// </summary>
        unsafe public virtual System.Boolean Equals(UtcTimeClr left, UtcTimeClr right)
        {
            bool r = xrCoreInteropClrCLRUtcTime.op_Equality(left.m_poUtcTime, right.m_poUtcTime);
            GC.KeepAlive(this);
            return r;
        }

        /// <summary>
        /// The hash is computed in native code from this instance's time.
        /// </summary>
        unsafe public override int GetHashCode()
        {
            int r = xrCoreInteropClrCLRUtcTime.GetHashCode(m_poUtcTime);
            GC.KeepAlive(this);
            return r;
        }
        /// <summary>
        /// Hashes target's time; target must be non-null.
        /// </summary>
        unsafe public virtual int GetHashCode(UtcTimeClr target)
        {
            int r = xrCoreInteropClrCLRUtcTime.GetHashCode(target.m_poUtcTime);
            GC.KeepAlive(this);
            return r;
        }

		#endregion

        #region IDisposable Members

        /// <summary>
        /// The native object is freed only when bDisposing is true.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bDisposing)
        {
            if (bDisposing)
            {
                Destructor();
            }
        }


        public void Dispose()
        {
			// Disposes first, then suppresses finalization.
			this.Dispose(true);
			System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
       
        #endregion
 
    }
}
