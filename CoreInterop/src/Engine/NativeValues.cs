/*
 * Declares the fixed-layout value blocks that native code exchanges with managed code: a length
 * with units, a number, a page range, a time, feature and value ids, strings and a byte buffer.
 * Beside them sit static entry-point classes that allocate each block with NativeHandle.Allocate
 * and then read, set, convert and compare it through raw pointers. Lengths convert through
 * micrometres, and both lengths and numbers round through NativeRounding. ValueId keeps a
 * process-wide, lock-guarded table that makes and names values at run time from text. The
 * DataModelIds and ApplicationContext enums serve as numeric types that are cast to and from the
 * managed id enums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;

/// <summary>
/// Rounding as the native number code does it: the digits past uiNumDecimalPlaces round up when
/// their fraction exceeds fpRoundDownRule (0.499999 rounds halves up), away from zero.
/// </summary>
internal static class NativeRounding
{
    /// <summary>
    /// Works on the magnitude, so negative values round away from zero just as positive ones do.
    /// Example with one place and rule 0.499999: 1.25 scales to 12.5, the fraction 0.5 exceeds the
    /// rule, and 13 gives 1.3; -1.25 gives -1.3, while 1.24 scales to about 12.4 and stays 1.2.
    /// Because the fraction is always below 1, a rule of 1 or more never rounds up and simply cuts
    /// the extra digits off.
    /// </summary>
    public static double Round(double fpValue, uint uiNumDecimalPlaces, double fpRoundDownRule)
    {
        double fpScale = Math.Pow(10, uiNumDecimalPlaces);
        double fpMagnitude = Math.Abs(fpValue) * fpScale;
        double fpWhole = Math.Floor(fpMagnitude);
        if (fpMagnitude - fpWhole > fpRoundDownRule)
        {
            fpWhole += 1;
        }
        return Math.Sign(fpValue) * fpWhole / fpScale;
    }
}

/// <summary>
/// A length with its units. Values compare by their length in micrometres.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct Dimension : IComparable<Dimension>
{
    /// <summary>
    /// OwnUnits has no micrometre factor, and MicronsPer throws for it. For that reason In and
    /// SetUnits test for it before converting, and Construct stores ThousandthsOfMillimeters in its
    /// place.
    /// </summary>
    public enum UnitsEnum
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
        Meters = 14,
        MicroInches = 15,
        /// <summary>
        /// The units the dimension already has: its value as it is.
        /// </summary>
        OwnUnits = 16
    }

    /// <summary>
    /// The number is kept in the units of m_eUnits and is not normalised, so 1 inch and 25.4 mm are
    /// stored differently but still compare equal.
    /// </summary>
    public double m_fpValue;
    public UnitsEnum m_eUnits;

    public Dimension(double fpValue, UnitsEnum eUnits)
    {
        m_fpValue = fpValue;
        m_eUnits = eUnits;
    }

    /// <summary>
    /// Micrometres in one unit.
    /// </summary>
    public static double MicronsPer(UnitsEnum eUnits)
    {
        // Each factor is an exact ratio to one micrometre: an inch is 25 400, a point is 1/72 inch
        // and a device-independent unit is 1/96 inch. OwnUnits and any undeclared number fall
        // through to the throw.
        switch (eUnits)
        {
            case UnitsEnum.Inches: return 25400.0;
            case UnitsEnum.TenthsOfInches: return 2540.0;
            case UnitsEnum.HundredthsOfInches: return 254.0;
            case UnitsEnum.ThousandthsOfInches: return 25.4;
            case UnitsEnum.TenThousandthsOfInches: return 2.54;
            case UnitsEnum.Millimeters: return 1000.0;
            case UnitsEnum.TenthsOfMillimeters: return 100.0;
            case UnitsEnum.HundredthsOfMillimeters: return 10.0;
            case UnitsEnum.ThousandthsOfMillimeters: return 1.0;
            case UnitsEnum.Points: return 25400.0 / 72.0;
            case UnitsEnum.TenthsOfPoints: return 2540.0 / 72.0;
            case UnitsEnum.HundredthsOfPoints: return 254.0 / 72.0;
            case UnitsEnum.DeviceIndependentUnits: return 25400.0 / 96.0;
            case UnitsEnum.TenthsOfDeviceIndependentUnits: return 2540.0 / 96.0;
            case UnitsEnum.Meters: return 1000000.0;
            case UnitsEnum.MicroInches: return 0.0254;
            default: throw new ArgumentOutOfRangeException(nameof(eUnits), eUnits, "Unknown dimension units");
        }
    }

    /// <summary>
    /// Example: 2 Points gives 2 × 25400 / 72, about 705.56 micrometres.
    /// </summary>
    public double Microns => m_fpValue * MicronsPer(m_eUnits);

    /// <summary>
    /// Converts through micrometres, so 1 inch asked in Millimeters is 25400 / 1000 = 25.4.
    /// OwnUnits returns the stored number without the factor lookup, which would throw for it.
    /// </summary>
    public double In(UnitsEnum eUnits) => eUnits == UnitsEnum.OwnUnits ? m_fpValue : Microns / MicronsPer(eUnits);

    /// <summary>
    /// Lengths within a millionth of a micrometre count as equal, so pairs such as 72 points and 1
    /// inch, whose products may differ in their last bits, compare equal.
    /// </summary>
    public int CompareTo(Dimension oOther)
    {
        double fpDifference = Microns - oOther.Microns;
        return Math.Abs(fpDifference) < 1e-6 ? 0 : Math.Sign(fpDifference);
    }
}

/// <summary>
/// The value wrappers' entry points for Dimension.
/// </summary>
internal static unsafe class xrCoreInteropClrCLRDimension
{
    /// <summary>
    /// The caller owns the block. OwnUnits means nothing for a new length, so it is stored as
    /// ThousandthsOfMillimeters, which keeps the number unscaled as micrometres.
    /// </summary>
    public static Dimension* Construct(double fpValue, Dimension.UnitsEnum eUnits)
    {
        Dimension* p = (Dimension*)NativeHandle.Allocate((ulong)sizeof(Dimension));
        *p = new Dimension(fpValue, eUnits == Dimension.UnitsEnum.OwnUnits ? Dimension.UnitsEnum.ThousandthsOfMillimeters : eUnits);
        return p;
    }

    /// <summary>
    /// Does nothing: a Dimension holds no pointers to release, and the block itself is not freed
    /// here.
    /// </summary>
    public static void Destructor(Dimension* p)
    {
    }

    /// <summary>
    /// Converts first and then rounds in the target units: 1 inch asked in Millimeters with 0
    /// places and rule 0.499999 is 25.4, which rounds to 25.
    /// </summary>
    public static double GetDoubleValue(Dimension* p, Dimension.UnitsEnum eUnits, uint uNumDecimalPlaces, double fpRoundDownRule) => NativeRounding.Round(p->In(eUnits), uNumDecimalPlaces, fpRoundDownRule);

    public static double GetDoubleValue(Dimension* p, Dimension.UnitsEnum eUnits) => p->In(eUnits);

    public static Dimension.UnitsEnum GetUnits(Dimension* p) => p->m_eUnits;

    /// <summary>
    /// Copies the number and units as they are, without converting.
    /// </summary>
    public static void SetDimension(Dimension* p, Dimension* kroDimension) => *p = *kroDimension;

    /// <summary>
    /// With OwnUnits the new number takes the current units. Otherwise the units are replaced, not
    /// converted, so 3 with Millimeters on a 1-inch length gives 3 mm.
    /// </summary>
    public static void SetDoubleValue(Dimension* p, double fpValue, Dimension.UnitsEnum eUnits) => *p = new Dimension(fpValue, eUnits == Dimension.UnitsEnum.OwnUnits ? p->m_eUnits : eUnits);

    public static void SetDoubleValue(Dimension* p, double fpValue) => p->m_fpValue = fpValue;

    /// <summary>
    /// Changes the units and converts the value, so the length stays the same.
    /// </summary>
    public static void SetUnits(Dimension* p, Dimension.UnitsEnum eUnits)
    {
        // OwnUnits leaves the length untouched. Otherwise 1 inch set to Millimeters becomes 25.4
        // Millimeters.
        if (eUnits != Dimension.UnitsEnum.OwnUnits)
        {
            *p = new Dimension(p->In(eUnits), eUnits);
        }
    }

    public static void ReverseSign(Dimension* p) => p->m_fpValue = -p->m_fpValue;

    /// <summary>
    /// All six comparisons go through CompareTo, so equality is tolerant and the units may differ:
    /// 1 inch equals 25.4 mm.
    /// </summary>
    public static bool op_Equality(Dimension* a, Dimension* b) => a->CompareTo(*b) == 0;

    public static bool op_Inequality(Dimension* a, Dimension* b) => a->CompareTo(*b) != 0;

    public static bool op_LessThan(Dimension* a, Dimension* b) => a->CompareTo(*b) < 0;

    public static bool op_GreaterThan(Dimension* a, Dimension* b) => a->CompareTo(*b) > 0;

    public static bool op_LessThanOrEqual(Dimension* a, Dimension* b) => a->CompareTo(*b) <= 0;

    public static bool op_GreaterThanOrEqual(Dimension* a, Dimension* b) => a->CompareTo(*b) >= 0;
}

/// <summary>
/// A number kept as a double.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct Number
{
    public double m_fpValue;
}

internal static unsafe class xrCoreInteropClrCLRNumber
{
    /// <summary>
    /// No rounding is applied when the number is stored.
    /// </summary>
    public static Number* Construct(double fpValue)
    {
        Number* p = (Number*)NativeHandle.Allocate((ulong)sizeof(Number));
        p->m_fpValue = fpValue;
        return p;
    }

    public static double Round(double fpValue, uint uiNumDecimalPlaces, double fpRoundDownRule) => NativeRounding.Round(fpValue, uiNumDecimalPlaces, fpRoundDownRule);

    public static void Destructor(Number* p)
    {
    }

    /// <summary>
    /// Rounds to a whole number with the rule and then casts to int. With rule 0.499999, 2.5 gives
    /// 3 and -2.5 gives -3.
    /// </summary>
    public static int GetIntValue(Number* p, double fpRoundDownRule) => (int)NativeRounding.Round(p->m_fpValue, 0, fpRoundDownRule);

    /// <summary>
    /// Computes exactly as GetIntValue does, with the same int result.
    /// </summary>
    public static int GetLongValue(Number* p, double fpRoundDownRule) => (int)NativeRounding.Round(p->m_fpValue, 0, fpRoundDownRule);

    public static double GetDoubleValue(Number* p, uint uiNumDecimalPlaces, double fpRoundDownRule) => NativeRounding.Round(p->m_fpValue, uiNumDecimalPlaces, fpRoundDownRule);

    /// <summary>
    /// Returns the stored double without rounding.
    /// </summary>
    public static double GetDoubleValue(Number* p) => p->m_fpValue;

    public static void SetNumber(Number* p, Number* kroNumber) => *p = *kroNumber;

    public static void SetValue(Number* p, double fpValue) => p->m_fpValue = fpValue;

    /// <summary>
    /// Both int setters store the integer as a double, which holds every int exactly.
    /// </summary>
    public static void SetValue(Number* p, int lValue) => p->m_fpValue = lValue;

    public static void SetIntValue(Number* p, int iValue) => p->m_fpValue = iValue;

    public static void ReverseSign(Number* p) => p->m_fpValue = -p->m_fpValue;

    /// <summary>
    /// Unlike the Dimension comparisons, these compare the doubles exactly, with no tolerance.
    /// </summary>
    public static bool op_Equality(Number* a, Number* b) => a->m_fpValue == b->m_fpValue;

    public static bool op_Inequality(Number* a, Number* b) => a->m_fpValue != b->m_fpValue;

    public static bool op_LessThan(Number* a, Number* b) => a->m_fpValue < b->m_fpValue;

    public static bool op_GreaterThan(Number* a, Number* b) => a->m_fpValue > b->m_fpValue;

    public static bool op_LessThanOrEqual(Number* a, Number* b) => a->m_fpValue <= b->m_fpValue;

    public static bool op_GreaterThanOrEqual(Number* a, Number* b) => a->m_fpValue >= b->m_fpValue;
}

/// <summary>
/// A range of pages, from and to inclusive.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct PageRange
{
    /// <summary>
    /// The bounds are inclusive and stored as given; nothing here keeps m_ulFrom at or below
    /// m_ulTo.
    /// </summary>
    public uint m_ulFrom;
    public uint m_ulTo;
}

internal static unsafe class xrCoreInteropClrCLRPageRange
{
    public static PageRange* Construct(uint ulFrom, uint ulTo)
    {
        PageRange* p = (PageRange*)NativeHandle.Allocate((ulong)sizeof(PageRange));
        p->m_ulFrom = ulFrom;
        p->m_ulTo = ulTo;
        return p;
    }

    public static void Destructor(PageRange* p)
    {
    }

    public static uint GetFrom(PageRange* p) => p->m_ulFrom;

    public static uint GetTo(PageRange* p) => p->m_ulTo;

    /// <summary>
    /// An inclusive test: [1,5] and [5,9] overlap because 1 &lt;= 9 and 5 &lt;= 5, while [1,4] and
    /// [5,9] do not.
    /// </summary>
    public static bool Overlaps(PageRange* a, PageRange* b) => a->m_ulFrom <= b->m_ulTo && b->m_ulFrom <= a->m_ulTo;

    public static void SetRange(PageRange* p, uint ulFrom, uint ulTo)
    {
        p->m_ulFrom = ulFrom;
        p->m_ulTo = ulTo;
    }

    public static void SetFrom(PageRange* p, uint ulFrom) => p->m_ulFrom = ulFrom;

    public static void SetTo(PageRange* p, uint ulTo) => p->m_ulTo = ulTo;

    public static bool op_Equality(PageRange* a, PageRange* b) => a->m_ulFrom == b->m_ulFrom && a->m_ulTo == b->m_ulTo;

    /// <summary>
    /// Orders by start and then by end: [2,9] is less than [3,4], and [2,4] is less than [2,9].
    /// </summary>
    public static bool op_LessThan(PageRange* a, PageRange* b) => a->m_ulFrom < b->m_ulFrom || (a->m_ulFrom == b->m_ulFrom && a->m_ulTo < b->m_ulTo);
}

internal static unsafe class xrCoreInteropClrCLRUtcTime
{
    /// <summary>
    /// UtcTicks writes only the first 8 bytes of the block.
    /// </summary>
    public static UtcTime* Construct(long lUtcTicks)
    {
        UtcTime* p = (UtcTime*)NativeHandle.Allocate((ulong)sizeof(UtcTime));
        p->UtcTicks = lUtcTicks;
        return p;
    }

    public static void Destructor(UtcTime* p)
    {
    }

    /// <summary>
    /// Copies the whole struct, not only the ticks.
    /// </summary>
    public static void SetUtcTime(UtcTime* p, UtcTime* kroUtcTime) => *p = *kroUtcTime;

    /// <summary>
    /// Equality, order and the hash all use only the ticks, so they agree for any two blocks.
    /// </summary>
    public static bool op_Equality(UtcTime* a, UtcTime* b) => a->UtcTicks == b->UtcTicks;

    public static bool op_LessThan(UtcTime* a, UtcTime* b) => a->UtcTicks < b->UtcTicks;

    public static int GetHashCode(UtcTime* p) => p->UtcTicks.GetHashCode();
}

/// <summary>
/// A feature id: one FeatureEnum value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct FeatureId
{
    public int m_eFeature;
}

/// <summary>
/// A value id: one ValueEnum value. Values past the declared ones are made at run time for
/// user-defined option values (a font, a stock name) and keep their text here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ValueId
{
    /// <summary>
    /// Holds the ValueEnum number; values made at run time are numbered from FirstDynamicValue up.
    /// </summary>
    public int m_eValue;

    /// <summary>
    /// A run-time value is FirstDynamicValue plus the count already made, so the first gets
    /// FirstDynamicValue and the second one more. Entries are never removed, so numbers are not
    /// reused.
    /// </summary>
    private const int FirstDynamicValue = 0x40000000;
    /// <summary>
    /// One table maps text to its run-time value, the other maps the value to its text and display
    /// text. Both change together under the s_Dynamic lock.
    /// </summary>
    private static readonly Dictionary<string, ValueEnum> s_DynamicByCpss = new Dictionary<string, ValueEnum>();
    private static readonly Dictionary<ValueEnum, Tuple<string, string>> s_Dynamic = new Dictionary<ValueEnum, Tuple<string, string>>();

    /// <summary>
    /// Interns the id's text, so the struct points into the interned copy rather than owning a
    /// buffer.
    /// </summary>
    public static unsafe CpssWideString AsCpssWideString(ValueId* p)
    {
        CpssWideString oString;
        oString.m_pchData = NativeStrings.Intern(GetCpssString((ValueEnum)p->m_eValue));
        return oString;
    }

    public static unsafe DataModelIds.tagValueEnum AsValueEnum(ValueId* p) => (DataModelIds.tagValueEnum)p->m_eValue;

    /// <summary>
    /// The hash is the id number itself; a negative number wraps to a large uint.
    /// </summary>
    public static unsafe uint GetHashCode_ValueId_CommonIds(ValueId* p) => (uint)p->m_eValue;

    public static unsafe ValueId* Create(ValueEnum eValue)
    {
        ValueId* p = (ValueId*)NativeHandle.Allocate((ulong)sizeof(ValueId));
        p->m_eValue = (int)eValue;
        return p;
    }

    /// <summary>
    /// The id's text: the enum name, or the text a run-time value was made from.
    /// </summary>
    public static string GetCpssString(ValueEnum eValue)
    {
        // Reads under the same lock that FromCpssString takes when adding, because the tables are
        // shared by all threads.
        lock (s_Dynamic)
        {
            Tuple<string, string> oDynamic;
            if (s_Dynamic.TryGetValue(eValue, out oDynamic))
            {
                return oDynamic.Item1;
            }
        }
        // A declared value, or any value not in the table, gives its name from EnumNames.
        return CoreInterop.Engine.EnumNames<ValueEnum>.Of(eValue);
    }

    /// <summary>
    /// Uses the same lookup as GetCpssString but returns the display text; a declared value has no
    /// separate display text and gives its name.
    /// </summary>
    public static string GetDisplayString(ValueEnum eValue)
    {
        lock (s_Dynamic)
        {
            Tuple<string, string> oDynamic;
            if (s_Dynamic.TryGetValue(eValue, out oDynamic))
            {
                return oDynamic.Item2;
            }
        }
        return CoreInterop.Engine.EnumNames<ValueEnum>.Of(eValue);
    }

    /// <summary>
    /// The value whose text is sValue; fCreate makes a run-time value for an unknown text, else
    /// an unknown text gives NIL_VALUE.
    /// </summary>
    public static ValueEnum FromCpssString(string sValue, string sDisplayString, bool fCreate)
    {
        ValueEnum eValue;
        // Enum.TryParse would also accept numeric text such as "5" or "-1" and return that number
        // even when it is undeclared. Text starting with a digit or '-' therefore goes to the
        // run-time table instead, while a declared member's name returns here.
        if (!string.IsNullOrEmpty(sValue) && !char.IsDigit(sValue[0]) && sValue[0] != '-' && Enum.TryParse(sValue, out eValue))
        {
            return eValue;
        }
        lock (s_Dynamic)
        {
            // A null text is keyed as the empty string. A text already seen returns its first
            // value whatever fCreate is, and the display text passed this time is not stored.
            if (!s_DynamicByCpss.TryGetValue(sValue ?? "", out eValue))
            {
                if (!fCreate)
                {
                    return ValueEnum.NIL_VALUE;
                }
                // Example: once two run-time values exist, the next new text gets
                // FirstDynamicValue + 2.
                eValue = (ValueEnum)(FirstDynamicValue + s_Dynamic.Count);
                s_DynamicByCpss.Add(sValue ?? "", eValue);
                // A null display text falls back to the value text.
                s_Dynamic.Add(eValue, Tuple.Create(sValue ?? "", sDisplayString ?? sValue ?? ""));
            }
            return eValue;
        }
    }
}

/// <summary>
/// A string handed out by value: a pointer to interned UTF-16 text.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct CpssWideString
{
    public char* m_pchData;
}

/// <summary>
/// A string buffer filled by a callee: a pointer to UTF-16 text the buffer owns.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct CPString
{
    public char* m_pchData;

    public string Value
    {
        // A null pointer reads as the empty string; otherwise the text runs up to its terminating
        // null.
        get { return m_pchData == null ? "" : new string(m_pchData); }
        set
        {
            // The old text is freed before the new copy is allocated, so the buffer holds a single
            // allocation.
            NativeStrings.Free(m_pchData);
            m_pchData = NativeStrings.Allocate(value);
        }
    }

    public static CPString* Create(string s)
    {
        CPString* p = (CPString*)NativeHandle.Allocate((ulong)sizeof(CPString));
        p->m_pchData = NativeStrings.Allocate(s);
        return p;
    }

    public static void Destroy(CPString* p)
    {
        // Accepts null; the text is freed before the block that points to it.
        if (p != null)
        {
            NativeStrings.Free(p->m_pchData);
            NativeHandle.Free(p);
        }
    }
}

/// <summary>
/// A byte buffer: length and a pointer to the bytes the buffer owns.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct ByteBuffer
{
    /// <summary>
    /// Holds the length in bytes; after SetBytes the pointer is null whenever the length is 0.
    /// </summary>
    public long m_lLength;
    public byte* m_pbData;

    public byte[] ToArray()
    {
        byte[] abBytes = new byte[m_lLength];
        // A zero length gives an empty array without reading the pointer.
        if (m_lLength > 0)
        {
            Marshal.Copy((IntPtr)m_pbData, abBytes, 0, (int)m_lLength);
        }
        return abBytes;
    }

    public void SetBytes(byte[] abBytes)
    {
        // Freed with FreeHGlobal to match the AllocHGlobal below.
        if (m_pbData != null)
        {
            Marshal.FreeHGlobal((IntPtr)m_pbData);
        }
        // A null or empty array leaves a length of 0 and a null pointer.
        m_lLength = abBytes == null ? 0 : abBytes.Length;
        m_pbData = m_lLength == 0 ? null : (byte*)Marshal.AllocHGlobal((int)m_lLength);
        if (m_lLength > 0)
        {
            Marshal.Copy(abBytes, 0, (IntPtr)m_pbData, (int)m_lLength);
        }
    }
}

namespace DataModelIds
{
    /// <summary>
    /// The native id enums. Their numbers are those of the managed enums they are cast to and
    /// from (ObbeNo's FeatureEnum, ValueEnum, SettingsEnum, FeatureChangeEnum,
    /// ApplyChangesResultEnum, CoreInterop's BuiltInDataSourceSetEnumClr and DataModelModeEnumClr),
    /// so only the members native code names are declared here.
    /// </summary>
    public enum tagFeatureEnum
    {
    }

    public enum tagValueEnum
    {
    }

    public enum SettingsEnum
    {
    }

    public enum FeatureChangeEnum
    {
    }

    public enum ApplyChangesResultEnum
    {
        /// <summary>
        /// Shares its number with FS_APPLY_SUCCESS, so casting the managed success result to this
        /// enum yields this member.
        /// </summary>
        DataModel_ApplyChangesResult_SuccessApplyNotRequiredDataIsDefaultSettings = (int)ObbeNo.FeatureServicesEnumsClr.ApplyChangesResultEnum.FS_APPLY_SUCCESS
    }

    public enum BuiltInDataSourceSetEnum
    {
    }

    public enum DataModelModeEnum
    {
    }
}

namespace ApplicationContext
{
    /// <summary>
    /// The native explorer context; numbers as CoreInterop.ExplorerContextClr.
    /// </summary>
    public enum ExplorerContext
    {
    }
}
