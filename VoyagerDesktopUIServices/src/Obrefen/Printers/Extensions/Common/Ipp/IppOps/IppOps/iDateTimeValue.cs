namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A dateTime value split into its RFC 2579 fields.
    /// </summary>
    public interface iDateTimeValue : iValueElement
    {
        int Year { get; }

        int Month { get; }

        int Date { get; }

        int Hour { get; }

        int Minute { get; }

        int Second { get; }

        int DecaSecond { get; }

        string Sign { get; }

        int HourOffset { get; }

        int MinuteOffset { get; }
    }
}
