/*
 * Wraps one native Dimension, a number paired with a unit, and forwards every getter, setter and
 * comparison to the static xrCoreInteropClrCLRDimension functions, passing the held pointer. Unit
 * values are cast between UnitsEnumClr and Dimension.UnitsEnum by their integer value in both
 * directions. After most native calls the method calls GC.KeepAlive(this), so the wrapper stays
 * reachable until the call has used its pointer. CompareTo builds a three-way result from two
 * native less-than calls. Dispose() frees the native object through Destructor, which then nulls
 * the pointer so a second Dispose does nothing.
 */
using System;
using System.Collections.Generic;

namespace CoreInterop
{
    /// <summary>
    ///  Coordinate dimensions, Number and Units. 
    /// </summary>
    public partial class DimensionClr : IComparable<DimensionClr>, IEqualityComparer<DimensionClr>, System.IDisposable
	{  

        /// <summary>
        /// Native object owned by this wrapper and passed as the first argument to every native
        /// call; Destructor resets it to null.
        /// </summary>
        unsafe private Dimension* m_poDimension = null;

        /// <summary>
        /// Each member reaches native code through a plain enum cast, so its integer value is what
        /// the native side receives; for example Millimeters arrives as 5.
        /// </summary>
        public enum UnitsEnumClr
        {
            Inches = 0,
            TenthsOfInches = 1,
            HundredthsOfInches = 2,
            ThousandthsOfInches = 3,
            TenThousandthsOfInches = 4,

            Millimeters = 5,
            TenthsOfMillimeters = 6,
            HundredthsOfMillimeters = 7,
            ThousandthsOfMillimeters = 8,

            Points = 9,
            TenthsOfPoints = 10,
            HundredthsOfPoints = 11,

            DeviceIndependentUnits = 12,
            TenthsOfDeviceIndependentUnits = 13,

            // Names that callers use for the units above; each takes that unit's number.
            INCHES = Inches,
            UNITS_INCHES = Inches,
            DIMENSION_UNITS_INCHES = Inches,
            MEASUREMENT_UNITS_INCHES = Inches,
            MILLIMETRES = Millimeters,
            milli = Millimeters,
            MICROMETERS = ThousandthsOfMillimeters,
            UNITS_MICRONS = ThousandthsOfMillimeters,

            // Units that callers use and nothing above declares.
            Meters = 14,
            /// <summary>
            /// Like Meters above, these get new numbers that follow the last declared unit.
            /// </summary>
            MEASUREMENT_UNITS_MICRO_INCH = 15,
            UNITS = 16,
        }

        /// <summary>
        /// Runs the native destructor before releasing the memory, because the object must still be
        /// valid while it is destroyed; releasing first would leave the destructor working on freed
        /// memory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            // Reads the field once, so the null check, the destructor and the release all act on
            // the same pointer.
            Dimension* poTemp = m_poDimension;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRDimension.Destructor(poTemp);
                // The second argument is the byte count handed to the native release call along
                // with the pointer.
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 16ul);
            }
            // Set whether or not a pointer was present, so calling Destructor again finds null and
            // skips both native calls.
            m_poDimension = null;
        }
        //
        // Methods
        //
        public string DisplayString
        {
            // Returns whatever ToString produces for this instance.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Reads the value converted to eUnits, with the decimal place count and round-down rule
        /// passed unchanged to the native call, which does the rounding.
        /// </summary>
        unsafe public Double GetDoubleValue(UnitsEnumClr eUnits, uint uNumDecimalPlaces, Double fpRoundDownRule)
        {
            double r = xrCoreInteropClrCLRDimension.GetDoubleValue(m_poDimension, (Dimension.UnitsEnum)eUnits, uNumDecimalPlaces, fpRoundDownRule);
            // Keeps this wrapper reachable until the native call has returned, so it cannot be
            // collected while its pointer is still in use.
            GC.KeepAlive(this);
            return r;
        }
        unsafe public Double GetDoubleValue(UnitsEnumClr eUnits, uint uNumDecimalPlaces)
        {
            // Same as the three-argument overload with the round-down rule fixed at 0.499999, the
            // default that NumberClr also uses.
            double r = xrCoreInteropClrCLRDimension.GetDoubleValue(m_poDimension, (Dimension.UnitsEnum)eUnits, uNumDecimalPlaces, 0.499999);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public Double GetDoubleValue(UnitsEnumClr eUnits)
        {
            // Calls the native overload that takes only the target units, with no decimal places
            // or round-down rule.
            double r = xrCoreInteropClrCLRDimension.GetDoubleValue(m_poDimension, (Dimension.UnitsEnum)eUnits);
            GC.KeepAlive(this);
            return r;
        }

        unsafe public UnitsEnumClr GetUnits()
        {
            Dimension.UnitsEnum eUnits = xrCoreInteropClrCLRDimension.GetUnits(m_poDimension);
            GC.KeepAlive(this);
            // A C# enum cast does not range-check, so a native value with no matching member still
            // comes back as that raw number.
            return (UnitsEnumClr)eUnits;
        }
        unsafe public void SetDimension(Dimension *kroDimension)
        {
            // Takes a raw native Dimension pointer, so callers must be in unsafe code; the native
            // function copies from it into this wrapper's object.
            xrCoreInteropClrCLRDimension.SetDimension(m_poDimension, kroDimension);
            GC.KeepAlive(this);
        }
        unsafe public void SetDoubleValue(Double fpValue, UnitsEnumClr eUnits)
        {
            // Sets the number and the units together in a single native call.
            xrCoreInteropClrCLRDimension.SetDoubleValue(m_poDimension, fpValue, (Dimension.UnitsEnum)eUnits);
            GC.KeepAlive(this);
        }
        unsafe public void SetDoubleValue(Double fpValue)
        {
            // Sets only the number; the native overload is given no units.
            xrCoreInteropClrCLRDimension.SetDoubleValue(m_poDimension, fpValue);
            GC.KeepAlive(this);
        }
        unsafe public void SetUnits(UnitsEnumClr eUnits)
        {
            xrCoreInteropClrCLRDimension.SetUnits(m_poDimension, (Dimension.UnitsEnum)eUnits);
            GC.KeepAlive(this);
        }
        unsafe public void ReverseSign()
        {
            // Negates the stored value in place through the native object.
            xrCoreInteropClrCLRDimension.ReverseSign(m_poDimension);
            GC.KeepAlive(this);
        }

        //
        //  Operators
        //
        unsafe public System.Boolean op_Equality(DimensionClr kroRightHandSide)
        {
            // Reads kroRightHandSide's pointer directly, so a null argument throws
            // NullReferenceException before the native call runs.
            bool r = xrCoreInteropClrCLRDimension.op_Equality(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_LessThan(DimensionClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRDimension.op_LessThan(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_Inequality(DimensionClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRDimension.op_Inequality(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_GreaterThan(DimensionClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRDimension.op_GreaterThan(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_LessThanOrEqual(DimensionClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRDimension.op_LessThanOrEqual(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }
        unsafe public System.Boolean op_GreaterThanOrEqual(DimensionClr kroRightHandSide)
        {
            bool r = xrCoreInteropClrCLRDimension.op_GreaterThanOrEqual(m_poDimension, kroRightHandSide.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }



        #region IComparable<DimensionClr> Members

        /// <summary>
        /// A null argument counts as smaller, so this returns 1. Otherwise it tries less-than in
        /// both orders: if this is 2 and other is 5, the first call is true and the result is -1;
        /// if neither call is true, the values are equal and the result is 0.
        /// </summary>
        unsafe public virtual int CompareTo(DimensionClr other)
        {
            if (other == null)
                return 1;

            if (xrCoreInteropClrCLRDimension.op_LessThan(m_poDimension, other.m_poDimension))
            {
                GC.KeepAlive(this);
                return -1;
            }

            if (xrCoreInteropClrCLRDimension.op_LessThan(other.m_poDimension, m_poDimension))
            {
                GC.KeepAlive(this);
                return 1;
            }

            return 0;
        }

        #endregion

        #region IEqualityComparer<DimensionClr> Members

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
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain DimensionClr; any other type, or null, gives false.
            if ((o != null) && (this.GetType() == o.GetType()))
            {
                bool r = xrCoreInteropClrCLRDimension.op_Equality(this.m_poDimension, ((DimensionClr)o).m_poDimension);
                GC.KeepAlive(this);
                return r;
            }

            GC.KeepAlive(this);

            return false;
        }

        /// <summary>
        /// GetHashCode (ValuesClr.Impl.cs) gives all dimensions one hash code, so it follows
        /// op_Equality.
        /// </summary>
        unsafe public virtual System.Boolean Equals(DimensionClr left, DimensionClr right)
        {
            // Both arguments are dereferenced, so neither may be null.
            bool r = xrCoreInteropClrCLRDimension.op_Equality(left.m_poDimension, right.m_poDimension);
            GC.KeepAlive(this);
            return r;
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the true path frees native memory; with bDisposing false this method does nothing.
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
			// Frees the native object first, then tells the GC that no finalizer needs to run for
			// this instance.
			this.Dispose(true);
			System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
       
        #endregion     
    }
}
