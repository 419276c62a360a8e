namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A text or name value that also carries its natural language.
    /// </summary>
    public interface iWithLangValue : iWithoutLangValue
    {
        string NaturalLanguage { get; set; }
    }
}
