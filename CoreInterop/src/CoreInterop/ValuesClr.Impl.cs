using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop
{
    /// <summary>
    /// Constructors and the members the first files leave to the native side, for the value
    /// wrappers DimensionClr, NumberClr, UtcTimeClr, PageRangeClr, FeatureIdClr and ValueIdClr.
    /// </summary>
    public partial class DimensionClr
    {
        public unsafe DimensionClr()
        {
            m_poDimension = xrCoreInteropClrCLRDimension.Construct(0.0, Dimension.UnitsEnum.ThousandthsOfMillimeters);
        }

        public unsafe DimensionClr(double fpValue, UnitsEnumClr eUnits)
        {
            m_poDimension = xrCoreInteropClrCLRDimension.Construct(fpValue, (Dimension.UnitsEnum)eUnits);
        }

        public unsafe DimensionClr(DimensionClr hoSource)
        {
            m_poDimension = xrCoreInteropClrCLRDimension.Construct(hoSource.m_poDimension->m_fpValue, hoSource.m_poDimension->m_eUnits);
        }

        internal unsafe DimensionClr(Dimension oValue)
        {
            m_poDimension = xrCoreInteropClrCLRDimension.Construct(oValue.m_fpValue, oValue.m_eUnits);
        }

        internal unsafe Dimension Value
        {
            get
            {
                Dimension oValue = *m_poDimension;
                GC.KeepAlive(this);
                return oValue;
            }
        }

        /// <summary>
        /// The length in eUnits as a NumberClr.
        /// </summary>
        public unsafe NumberClr GetValue(UnitsEnumClr eUnits)
        {
            NumberClr hoNumber = new NumberClr(xrCoreInteropClrCLRDimension.GetDoubleValue(m_poDimension, (Dimension.UnitsEnum)eUnits));
            GC.KeepAlive(this);
            return hoNumber;
        }

        public NumberClr GetValue()
        {
            return GetValue(GetUnits());
        }

        /// <summary>
        /// The length in eUnits rounded to uNumDecimalPlaces, as text in the current culture.
        /// </summary>
        public string GetStringValue(UnitsEnumClr eUnits, uint uNumDecimalPlaces)
        {
            return GetDoubleValue(eUnits, uNumDecimalPlaces).ToString("F" + uNumDecimalPlaces, CultureInfo.CurrentCulture);
        }

        public string GetStringValue(UnitsEnumClr eUnits)
        {
            return GetDoubleValue(eUnits).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Every dimension gives the same hash code: equality allows a tolerance
        /// (Dimension.CompareTo), so two equal lengths can lie on either side of any rounding step.
        /// </summary>
        public override unsafe int GetHashCode()
        {
            return 0;
        }

        public virtual int GetHashCode(DimensionClr target)
        {
            return target.GetHashCode();
        }

        public override string ToString()
        {
            return GetStringValue(GetUnits(), 3) + " " + GetUnits();
        }
    }

    public partial class NumberClr
    {
        internal unsafe NumberClr(double fpValue)
        {
            m_poNumber = xrCoreInteropClrCLRNumber.Construct(fpValue);
        }

        public override string ToString()
        {
            return GetDoubleValue().ToString(CultureInfo.CurrentCulture);
        }
    }

    public partial class UtcTimeClr
    {
        public unsafe UtcTimeClr()
        {
            m_poUtcTime = xrCoreInteropClrCLRUtcTime.Construct(DateTime.UtcNow.Ticks);
        }

        public unsafe UtcTimeClr(UtcTimeClr hoSource)
        {
            m_poUtcTime = xrCoreInteropClrCLRUtcTime.Construct(hoSource.UtcTicks);
        }

        internal unsafe UtcTimeClr(long lUtcTicks)
        {
            m_poUtcTime = xrCoreInteropClrCLRUtcTime.Construct(lUtcTicks);
        }

        internal unsafe long UtcTicks
        {
            get
            {
                long lTicks = m_poUtcTime->UtcTicks;
                GC.KeepAlive(this);
                return lTicks;
            }
        }

        private DateTime LocalTime => new DateTime(UtcTicks, DateTimeKind.Utc).ToLocalTime();

        /// <summary>
        /// The time in the current time zone, formatted with C strftime specifiers (%x the date,
        /// %X the time, %H %M %S %d %m %Y %y %I %p %b %B %a %A %c %%).
        /// </summary>
        public string FormatTimeInCurrentTimeZone(string sFormat)
        {
            DateTime oTime = LocalTime;
            DateTimeFormatInfo oFormat = CultureInfo.CurrentCulture.DateTimeFormat;
            StringBuilder oText = new StringBuilder();
            for (int i = 0; i < sFormat.Length; i++)
            {
                if (sFormat[i] != '%' || i + 1 == sFormat.Length)
                {
                    oText.Append(sFormat[i]);
                    continue;
                }
                char cSpecifier = sFormat[++i];
                switch (cSpecifier)
                {
                    case 'x': oText.Append(oTime.ToString(oFormat.ShortDatePattern, oFormat)); break;
                    case 'X': oText.Append(oTime.ToString(oFormat.LongTimePattern, oFormat)); break;
                    case 'c': oText.Append(oTime.ToString(oFormat.ShortDatePattern + " " + oFormat.LongTimePattern, oFormat)); break;
                    case 'H': oText.Append(oTime.ToString("HH", oFormat)); break;
                    case 'I': oText.Append(oTime.ToString("hh", oFormat)); break;
                    case 'M': oText.Append(oTime.ToString("mm", oFormat)); break;
                    case 'S': oText.Append(oTime.ToString("ss", oFormat)); break;
                    case 'p': oText.Append(oTime.ToString("tt", oFormat)); break;
                    case 'd': oText.Append(oTime.ToString("dd", oFormat)); break;
                    case 'm': oText.Append(oTime.ToString("MM", oFormat)); break;
                    case 'Y': oText.Append(oTime.ToString("yyyy", oFormat)); break;
                    case 'y': oText.Append(oTime.ToString("yy", oFormat)); break;
                    case 'b': oText.Append(oTime.ToString("MMM", oFormat)); break;
                    case 'B': oText.Append(oTime.ToString("MMMM", oFormat)); break;
                    case 'a': oText.Append(oTime.ToString("ddd", oFormat)); break;
                    case 'A': oText.Append(oTime.ToString("dddd", oFormat)); break;
                    case '%': oText.Append('%'); break;
                    default: oText.Append('%').Append(cSpecifier); break;
                }
            }
            return oText.ToString();
        }

        public void GetHoursAndMinutesInCurrentTimeZone(ref int riHours, ref int riMinutes)
        {
            DateTime oTime = LocalTime;
            riHours = oTime.Hour;
            riMinutes = oTime.Minute;
        }

        /// <summary>
        /// Keeps the UTC date and sets the UTC time of day to iHours:iMinutes:00.
        /// </summary>
        public unsafe void SetUtcHoursAndMinutes(int iHours, int iMinutes)
        {
            DateTime oTime = new DateTime(UtcTicks, DateTimeKind.Utc);
            m_poUtcTime->UtcTicks = oTime.Date.AddHours(iHours).AddMinutes(iMinutes).Ticks;
            GC.KeepAlive(this);
        }

        public override string ToString()
        {
            return FormatTimeInCurrentTimeZone("%x %X");
        }
    }

    public partial class PageRangeClr
    {
        public unsafe PageRangeClr(uint ulFrom, uint ulTo)
        {
            m_poPageRange = xrCoreInteropClrCLRPageRange.Construct(ulFrom, ulTo);
        }

        public unsafe string GetRangeAsString()
        {
            uint ulFrom = xrCoreInteropClrCLRPageRange.GetFrom(m_poPageRange);
            uint ulTo = xrCoreInteropClrCLRPageRange.GetTo(m_poPageRange);
            GC.KeepAlive(this);
            return ulFrom == ulTo ? ulFrom.ToString(CultureInfo.InvariantCulture) : ulFrom + "-" + ulTo;
        }
    }

    public partial class FeatureIdClr
    {
        public unsafe FeatureIdClr(DataModelIds.tagFeatureEnum eFeature)
        {
            m_poFeatureId = (FeatureId*)NativeHandle.Allocate((ulong)sizeof(FeatureId));
            m_poFeatureId->m_eFeature = (int)eFeature;
        }

        /// <summary>
        /// The feature's id text: its FeatureEnum name, or its number for a value without a name.
        /// </summary>
        public static string GetCpssStringFromFeatureEnum(FeatureEnum eFeature)
        {
            return CoreInterop.Engine.EnumNames<FeatureEnum>.Of(eFeature);
        }

        /// <summary>
        /// The feature whose id text is sFeature; FEAT_ANY for text that names no feature.
        /// </summary>
        public static FeatureEnum GetManagedFeatureEnumFromCpssString(string sFeature)
        {
            FeatureEnum eFeature;
            if (!string.IsNullOrEmpty(sFeature) && !char.IsDigit(sFeature[0]) && sFeature[0] != '-' && Enum.TryParse(sFeature, out eFeature))
            {
                return eFeature;
            }
            return FeatureEnum.FEAT_ANY;
        }

        public virtual int CompareTo(FeatureIdClr other)
        {
            if (other == null)
            {
                return 1;
            }
            return ((int)GetFeatureEnum()).CompareTo((int)other.GetFeatureEnum());
        }

        public override bool Equals(object o)
        {
            return o != null && GetType() == o.GetType() && GetFeatureEnum() == ((FeatureIdClr)o).GetFeatureEnum();
        }

        public virtual bool Equals(FeatureIdClr left, FeatureIdClr right)
        {
            return left.GetFeatureEnum() == right.GetFeatureEnum();
        }

        public override string ToString()
        {
            return GetAsCpssWideString();
        }
    }

    public partial class ValueIdClr
    {
        public unsafe ValueIdClr(ValueEnum eValue)
        {
            m_poValueId = ValueId.Create(eValue);
        }

        public static string GetCpssStringFromValueEnum(ValueEnum eValue)
        {
            return ValueId.GetCpssString(eValue);
        }

        /// <summary>
        /// The text shown for a value: the text a user-defined value was made with, else its id
        /// text.
        /// </summary>
        public static string GetDisplayStringFromValueEnum(ValueEnum eValue)
        {
            return ValueId.GetDisplayString(eValue);
        }

        /// <summary>
        /// The value whose id text is sValue; NIL_VALUE for text that names no value.
        /// </summary>
        public static ValueEnum GetManagedValueEnumFromCpssString(string sValue)
        {
            return ValueId.FromCpssString(sValue, null, false);
        }

        /// <summary>
        /// The same for a value of eFeature: value ids are unique across features.
        /// </summary>
        public static ValueEnum GetManagedValueEnumFromCpssString(FeatureEnum eFeature, string sValue)
        {
            return ValueId.FromCpssString(sValue, null, false);
        }

        public virtual int CompareTo(ValueIdClr other)
        {
            if (other == null)
            {
                return 1;
            }
            return ((int)GetValueEnum()).CompareTo((int)other.GetValueEnum());
        }

        public override bool Equals(object o)
        {
            return o != null && GetType() == o.GetType() && GetValueEnum() == ((ValueIdClr)o).GetValueEnum();
        }

        public virtual bool Equals(ValueIdClr left, ValueIdClr right)
        {
            return left.GetValueEnum() == right.GetValueEnum();
        }

        public override string ToString()
        {
            return GetAsCpssWideString();
        }
    }

    public partial class ConverterClr
    {
        public static unsafe string ToString(CpssWideString* krcsToConvert)
        {
            return new string(krcsToConvert->m_pchData);
        }

        public static unsafe string ToString(CPString* krsToConvert)
        {
            return krsToConvert->Value;
        }

        public static unsafe byte[] ToByteArray(ByteBuffer* kroBytes)
        {
            return kroBytes->ToArray();
        }

        /// <summary>
        /// Native items that managed wrappers own are not shared, so there is nothing to mark
        /// before the wrapper frees one.
        /// </summary>
        public static unsafe void MarkSafeToDelete_MarkableManagedItem(ValueId* poValueId)
        {
        }
    }
}
