namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// One value of an attribute; the syntax tells which kind of value it holds.
    /// </summary>
    public interface iValueElement
    {
        IppSyntax Syntax { get; }

        string getStringValue();

        iValueElement copy();
    }
}
