/*
 * Wraps one native PageRange, a pair of unsigned page numbers (from and to), and forwards reads,
 * updates, overlap tests and comparisons to the static xrCoreInteropClrCLRPageRange functions.
 * Equality and ordering come from the native op_Equality and op_LessThan; CompareTo combines two
 * less-than calls into a three-way result. Hash codes come from the string that GetRangeAsString
 * returns. ToString reads both ends from native code and formats them as "from - to". Dispose runs
 * Destructor, which destroys and frees the native object and then nulls the pointer.
 */
using System;
using System.Collections.Generic;

namespace CoreInterop
{
    /// <summary>
    /// Range of pages.  
    /// </summary>
    public partial class PageRangeClr : IComparable<PageRangeClr>, IEqualityComparer<PageRangeClr>, System.IDisposable
    {
        /// <summary>
        /// Native range owned by this wrapper; Destructor sets it to null.
        /// </summary>
        unsafe private PageRange *m_poPageRange = null;
        /// <summary>
        /// Runs the native destructor before releasing memory, and clears the field so a second
        /// call skips both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            PageRange* poTemp = m_poPageRange;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRPageRange.Destructor(poTemp);
                // The second argument is the byte count given to the native release call.
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 8ul);
            }
            m_poPageRange = null;
        }
        //
        // Methods
        //

        public string DisplayString
        {
            get { return this.ToString(); }
        }

        unsafe public UInt32 GetFrom()
        {
            uint uiPageNumber = xrCoreInteropClrCLRPageRange.GetFrom(m_poPageRange);
            GC.KeepAlive(this);
            return uiPageNumber;
        }
        unsafe public UInt32 GetTo()
        {
            uint uiPageNumber = xrCoreInteropClrCLRPageRange.GetTo(m_poPageRange);
            GC.KeepAlive(this);
            return uiPageNumber;
        }
        /// <summary>
        /// Fills both ref arguments from two separate native reads, from first and then to.
        /// </summary>
        unsafe public void GetRange(ref UInt32 rulFrom, ref UInt32 rulTo)
        {
            rulFrom = xrCoreInteropClrCLRPageRange.GetFrom(m_poPageRange);
            rulTo = xrCoreInteropClrCLRPageRange.GetTo(m_poPageRange);
            GC.KeepAlive(this);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool Overlaps(PageRangeClr rhoOtherRange)
        {
            // A null rhoOtherRange throws NullReferenceException when its field is read.
            bool bResult = xrCoreInteropClrCLRPageRange.Overlaps(m_poPageRange, rhoOtherRange.m_poPageRange);
            GC.KeepAlive(this);

            return bResult;
        }

        /// <summary>
        /// Both ends are passed as given; this method does not check their order.
        /// </summary>
        unsafe public void SetRange(UInt32 ulFrom, UInt32 ulTo)
        {
            xrCoreInteropClrCLRPageRange.SetRange(m_poPageRange, ulFrom, ulTo);
            GC.KeepAlive(this);
        }
        unsafe public void SetFrom(UInt32 ulNewFromValue)
        {
            xrCoreInteropClrCLRPageRange.SetFrom(m_poPageRange, ulNewFromValue);
            GC.KeepAlive(this);
        }
        unsafe public void SetTo(UInt32 ulNewToValue)
        {
            xrCoreInteropClrCLRPageRange.SetTo(m_poPageRange, ulNewToValue);
            GC.KeepAlive(this);
        }


        //
        //  Operators
        //
        unsafe public System.Boolean op_Equality(PageRangeClr kroRightHandSide)
        {
            // The right-hand side must be non-null because its pointer is read directly.
            bool r = xrCoreInteropClrCLRPageRange.op_Equality(m_poPageRange, kroRightHandSide.m_poPageRange);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_LessThan(PageRangeClr kroRightHandSide)
        {
            // The native less-than on ranges; CompareTo builds its result from it.
            bool r = xrCoreInteropClrCLRPageRange.op_LessThan(m_poPageRange, kroRightHandSide.m_poPageRange);
            GC.KeepAlive(this);
            return r;
        }


        #region IComparable<PageRangeClr> Members

        /// <summary>
        /// Null sorts below any instance. Otherwise, if neither range is less than the other, as
        /// with 3-7 against 3-7, the result is 0.
        /// </summary>
        unsafe public virtual int CompareTo(PageRangeClr other)
        {
            if (other == null)
                return 1;

            if (xrCoreInteropClrCLRPageRange.op_LessThan(m_poPageRange, other.m_poPageRange))
            {
                GC.KeepAlive(this);
                return -1;
            }

            if (xrCoreInteropClrCLRPageRange.op_LessThan(other.m_poPageRange, m_poPageRange))
            {
                GC.KeepAlive(this);
                return 1;
            }

            return 0;
        }

        #endregion

        #region IEqualityComparer<PageRangeClr> Members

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
            // Only an object of exactly this runtime type is compared in native code; anything
            // else gives false.
            if ((o != null) && (this.GetType() == o.GetType()))
            {
                bool r = xrCoreInteropClrCLRPageRange.op_Equality(this.m_poPageRange, ((PageRangeClr)o).m_poPageRange);
                GC.KeepAlive(this);
                return r;
            }

            GC.KeepAlive(this);

            return false;
        }

        /// <summary>
        /// Both arguments must be non-null.
        /// </summary>
        unsafe public virtual System.Boolean Equals(PageRangeClr left, PageRangeClr right)
        {
            bool r = xrCoreInteropClrCLRPageRange.op_Equality(left.m_poPageRange, right.m_poPageRange);
            GC.KeepAlive(this);
            return r;
        }

        /// <summary>
        /// Hashes the string returned by GetRangeAsString.
        /// </summary>
        public override int GetHashCode()
        {
            int lHashCode = GetRangeAsString().GetHashCode();
            GC.KeepAlive(this);
            return lHashCode;
        }

        public virtual int GetHashCode(PageRangeClr target)
        {
            // Hashes target's string rather than this instance's; target must not be null.
            int lHashCode = target.GetRangeAsString().GetHashCode();
            GC.KeepAlive(this);
            return lHashCode;
        }

        /// <summary>
        /// Reads to before from but prints from first; a range from 3 to 7 becomes "3 - 7".
        /// </summary>
        public override unsafe String ToString()
        {
            String szTemp;
            uint Temp1 = xrCoreInteropClrCLRPageRange.GetTo(m_poPageRange);
            uint Temp2 = xrCoreInteropClrCLRPageRange.GetFrom(m_poPageRange);
            szTemp = String.Format("{0} - {1}", Temp2, Temp1);
            GC.KeepAlive(this);
            return szTemp;
        }

        public void Dump(DumpArgs dumpargs)
        {
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only bDisposing true frees the native range.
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
			// Frees native state, then suppresses finalization.
			this.Dispose(true);
			System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }

        #endregion     

    }
}
