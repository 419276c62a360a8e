/*
 * Wraps one native Number and forwards reads, writes, rounding and comparisons to the static
 * xrCoreInteropClrCLRNumber functions. Overloads that take no round-down rule pass 0.499999 to the
 * native call. Ordering comes from the native less-than; equality comes from the native
 * op_Equality. Hash codes come from the managed hash of the value's double, read through the
 * native no-argument GetDoubleValue. After most native calls the method calls GC.KeepAlive(this)
 * so the pointer's owner stays reachable; Dispose frees the native object and nulls the pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CoreInterop
{
    /// <summary>
    ///Coordinate numbers. 
    /// </summary>
    public partial class NumberClr : IComparable<NumberClr>, IEqualityComparer<NumberClr>, System.IDisposable
    {
        /// <summary>
        /// Native number owned by this wrapper; Destructor sets it back to null.
        /// </summary>
        unsafe private Number *m_poNumber = null;
        /// <summary>
        /// A static helper that rounds a plain double in native code; no instance pointer is
        /// involved, so no KeepAlive is needed.
        /// </summary>
        public unsafe static Double Round(Double fpValue, UInt32 iNumDecimalPlaces, Double fpRoundDownRule)
        {
            return xrCoreInteropClrCLRNumber.Round(fpValue, iNumDecimalPlaces, fpRoundDownRule);
        }

        public unsafe static Double Round(Double fpValue, UInt32 iNumDecimalPlaces)
        {
            // Uses the default round-down rule of 0.499999.
            return xrCoreInteropClrCLRNumber.Round(fpValue, iNumDecimalPlaces, 0.499999);
        }

        /// <summary>
        /// Destroys the native number before releasing its memory, then nulls the field so repeat
        /// calls are harmless.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            Number* poTemp = m_poNumber;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRNumber.Destructor(poTemp);
                // The second argument is the byte count passed along with the pointer to the
                // native release call.
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 8ul);
            }
            m_poNumber = null;
        }
        //
        // Methods
        //

        public string DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// The native call turns the value into an int, applying fpRoundDownRule.
        /// </summary>
        unsafe public Int32 GetIntValue(Double fpRoundDownRule)
        {
            int r = xrCoreInteropClrCLRNumber.GetIntValue(m_poNumber, fpRoundDownRule);
            GC.KeepAlive(this);
            return r;
        }
        /// <summary>
        /// Uses the default round-down rule of 0.499999.
        /// </summary>
        unsafe public Int32 GetIntValue()
        {
            int r = xrCoreInteropClrCLRNumber.GetIntValue(m_poNumber, 0.499999);
            GC.KeepAlive(this);
            return r;
        }
        /// <summary>
        /// Like GetIntValue, this returns a 32-bit int, but it goes through the native
        /// GetLongValue.
        /// </summary>
        unsafe public Int32 GetLongValue(Double fpRoundDownRule)
        {
            int r = xrCoreInteropClrCLRNumber.GetLongValue(m_poNumber, fpRoundDownRule);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public Int32 GetLongValue()
        {
            int r = xrCoreInteropClrCLRNumber.GetLongValue(m_poNumber, 0.499999);
            GC.KeepAlive(this);
            return r;
        }
        /// <summary>
        /// Rounds to uiNumDecimalPlaces using the given rule; the rounding happens in native code.
        /// </summary>
        unsafe public Double GetDoubleValue(UInt32 uiNumDecimalPlaces, Double fpRoundDownRule)
        {
            double r = xrCoreInteropClrCLRNumber.GetDoubleValue(m_poNumber, uiNumDecimalPlaces, fpRoundDownRule);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public Double GetDoubleValue(UInt32 uiNumDecimalPlaces)
        {
            double r = xrCoreInteropClrCLRNumber.GetDoubleValue(m_poNumber, uiNumDecimalPlaces, 0.499999);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public Double GetDoubleValue()
        {
            // Calls the native overload that takes no rounding arguments; GetHashCode reads the
            // value through the same call.
            double r = xrCoreInteropClrCLRNumber.GetDoubleValue(m_poNumber);
            GC.KeepAlive(this);
            return r;
        }
        /// <summary>
        /// Copies from a raw native Number pointer given by the caller.
        /// </summary>
        unsafe public void SetNumber(Number *kroNumber)
        {
            xrCoreInteropClrCLRNumber.SetNumber(m_poNumber, kroNumber);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Overload resolution picks this version for double arguments: SetValue(5.0) comes here,
        /// while SetValue(5) goes to the Int32 overload below.
        /// </summary>
        unsafe public void SetValue(Double fpValue)
        {
            xrCoreInteropClrCLRNumber.SetValue(m_poNumber, fpValue);
            GC.KeepAlive(this);
        }

        unsafe public void SetValue(Int32 lValue)
        {
            xrCoreInteropClrCLRNumber.SetValue(m_poNumber, lValue);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Stores an integer through a separate native setter from SetValue(Int32).
        /// </summary>
        unsafe public void SetIntValue(Int32 iValue)
        {
            xrCoreInteropClrCLRNumber.SetIntValue(m_poNumber, iValue);
            GC.KeepAlive(this);
        }
        unsafe public void ReverseSign()
        {
            // Negates the stored value in place.
            xrCoreInteropClrCLRNumber.ReverseSign(m_poNumber);
            GC.KeepAlive(this);
        }

        //
        //  Operators
        //
        unsafe public System.Boolean op_Equality(NumberClr kroRightHandSide)
        {
            // A null kroRightHandSide throws NullReferenceException when its field is read.
            bool r = xrCoreInteropClrCLRNumber.op_Equality(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public System.Boolean op_LessThan(NumberClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRNumber.op_LessThan(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public System.Boolean op_Inequality(NumberClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRNumber.op_Inequality(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public System.Boolean op_GreaterThan(NumberClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRNumber.op_GreaterThan(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public System.Boolean op_LessThanOrEqual(NumberClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRNumber.op_LessThanOrEqual(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public System.Boolean op_GreaterThanOrEqual(NumberClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRNumber.op_GreaterThanOrEqual(m_poNumber, kroRightHandSide.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }



        #region IComparable<NumberClr> Members

        /// <summary>
        /// Null sorts below any instance, so this returns 1. Otherwise less-than is tried in both
        /// orders; for 3 against 3 both are false, so the result is 0.
        /// </summary>
        unsafe public virtual int CompareTo(NumberClr other)
        {
            if (other == null)
                return 1;

            if (xrCoreInteropClrCLRNumber.op_LessThan(m_poNumber, other.m_poNumber))
            {
                GC.KeepAlive(this);

                return -1;
            } 
            
            if (xrCoreInteropClrCLRNumber.op_LessThan(other.m_poNumber, m_poNumber))
            {
                GC.KeepAlive(this);

                return 1;
            } 
            
            return 0;
        }           

        #endregion

        #region IEqualityComparer<NumberClr> Members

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
            // An object of any other type, including a derived type, gives false without calling
            // native code.
            if ((o != null) && (this.GetType() == o.GetType()))
            {
                bool r = xrCoreInteropClrCLRNumber.op_Equality(this.m_poNumber, ((NumberClr)o).m_poNumber);
                GC.KeepAlive(this);
                return r;
            }

            GC.KeepAlive(this);

            return false;
        }

        /// <summary>
        /// Both arguments are dereferenced, so they must not be null.
        /// </summary>
        unsafe public virtual System.Boolean Equals(NumberClr left, NumberClr right)
        {
            bool r = xrCoreInteropClrCLRNumber.op_Equality(left.m_poNumber, right.m_poNumber);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public override int GetHashCode()
        {
            // Hashes the double that op_Equality compares exactly, so equal numbers share a hash
            // code.
            double value = xrCoreInteropClrCLRNumber.GetDoubleValue(m_poNumber);
            int r = value.GetHashCode();
            GC.KeepAlive(this);
            return r;            
        }
        /// <summary>
        /// Hashes target's value rather than this instance's; target must not be null.
        /// </summary>
        unsafe public virtual int GetHashCode(NumberClr target)
        {
            double value = xrCoreInteropClrCLRNumber.GetDoubleValue(target.m_poNumber);
            int r = value.GetHashCode();
            GC.KeepAlive(this);
            return r;  
        }
		#endregion

        #region IDisposable Members

        /// <summary>
        /// Native memory is released only when bDisposing is true.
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
