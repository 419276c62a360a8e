namespace Obrefen.Printers.Extensions.Common.View
{
    public class SummaryLineItem
    {
    }
}
