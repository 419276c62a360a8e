namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    using System;

    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

    /// <summary>
    /// Holds a date-time as separate fields; the values are stored exactly as given, without any
    /// range checks.
    /// </summary>
    public class DateTimeValue : iDateTimeValue
    {

        // variables
        private IppSyntax ippSyntax;
        private int year;
        private int month;
        private int date;
        private int hour;
        private int minute;
        private int second;
        private int decaSecond;
        private string sign;
        private int hourOffset;
        private int minuteOffset;

        // constructor
        public DateTimeValue(int year, int month, int date, int hour,
                             int minute, int second, int decaSecond,
                             String sign, int hourOffset, int minuteOffset)
        {
            // The syntax is always DATE_TIME; the remaining fields are kept as passed.
            ippSyntax = IppSyntax.DATE_TIME;
            this.year = year;
            this.month = month;
            this.date = date;
            this.hour = hour;
            this.minute = minute;
            this.second = second;
            this.decaSecond = decaSecond;
            // sign is expected to hold the offset direction, and it is stored even when null.
            this.sign = sign;
            this.hourOffset = hourOffset;
            this.minuteOffset = minuteOffset;
        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get the Year portion of the DateTime
        public int Year
        {
            get
            {
                return year;
            }
        }

        // get the Month portion of the DateTime
        public int Month
        {
            get
            {
                return month;
            }
        }

        // get the Date portion of the DateTime
        public int Date
        {
            get
            {
                return date;
            }
        }

        // get the Hour portion of the DateTime
        public int Hour
        {
            get
            {
                return hour;
            }
        }

        // get the Minute portion of the DateTime
        public int Minute
        {
            get
            {
                return minute;
            }

        }

        // get the Second portion of the DateTime
        public int Second
        {
            get
            {
                return second;
            }

        }

        // get the 100ths of a Second portion of the DateTime
        public int DecaSecond
        {
            get
            {
                return decaSecond;
            }

        }

        // get the Sign portion of the DateTime
        // The Plus or Minus sign
        public string Sign
        {
            get
            {
                return sign;
            }
        }


        // get the portion of the hour offset (based on GMT) of the DateTime
        public int HourOffset
        {
            get
            {
                return hourOffset;
            }
        }

        // get the portion of the minute offset (based on GMT) of the DateTime
        public int MinuteOffset
        {
            get
            {
                return minuteOffset;
            }
        }

        // get string value
        // @returns value as string
        public string getStringValue()
        {

            // Fields are written without zero padding and end with a trailing space, e.g. 2020, 3,
            // 7, 9, 5, 0, 0, "+", 1, 0 gives "2020-3-7,9:5:0.0,+1:0 ".
            return (year.ToString() + "-" + month.ToString() + "-" + date.ToString() + "," + hour.ToString()
                             + ":" + minute.ToString() + ":" + second.ToString() + "."
                             + decaSecond.ToString() + "," + sign + hourOffset.ToString() + ":"
                             + minuteOffset.ToString() + " ");

        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            // Every field is a value type or an immutable string, so passing them through makes an
            // independent copy.
            return new DateTimeValue(year, month, date, hour, minute,
                                     second, decaSecond, sign, hourOffset, minuteOffset);

        }






    }
}
