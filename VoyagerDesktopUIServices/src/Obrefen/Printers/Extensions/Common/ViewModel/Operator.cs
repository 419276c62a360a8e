/*
 * Comparison operators; EQUAL_TO is an alias with the same value as EQUALS.
 */
namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public enum Operator
    {
        EQUALS,
        EQUAL_TO = EQUALS,
        NOT_EQUAL_TO,
        ABSENT,
        PRESENT,
        ABSENT_OR_EQUAL_TO,
        PRESENT_AND_NOT_EQUAL_TO
    }
}
