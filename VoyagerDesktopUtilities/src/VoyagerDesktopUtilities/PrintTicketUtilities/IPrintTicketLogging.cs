/*
 * Declares the logging calls that the print ticket utilities send strings to: one for errors,
 * three flow levels and five numbered levels.
 */
namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public interface IPrintTicketLogging
    {
        void LogErr(string sToLog);
        void LogFlow1(string sToLog);
        void LogFlow2(string sToLog);
        void LogFlow3(string sToLog);
        void Log1(string sToLog);
        void Log2(string sToLog);
        void Log3(string sToLog);
        void Log4(string sToLog);
        void Log5(string sToLog);
    }
}
