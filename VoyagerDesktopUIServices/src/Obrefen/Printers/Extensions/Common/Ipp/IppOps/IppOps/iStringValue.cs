namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A value held as a string: keyword, uri, charset, natural language, mime type, octet string and the collection markers.
    /// </summary>
    public interface iStringValue : iValueElement
    {
        string Value { get; set; }
    }
}
