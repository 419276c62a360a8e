namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A text or name value with its charset.
    /// </summary>
    public interface iWithoutLangValue : iValueElement
    {
        string Value { get; set; }
    }
}
