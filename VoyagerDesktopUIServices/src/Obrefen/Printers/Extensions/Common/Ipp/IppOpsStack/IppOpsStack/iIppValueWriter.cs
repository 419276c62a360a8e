namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// Encodes one attribute value; getValue returns the encoded bytes and empties the writer for the next value.
    /// </summary>
    public interface iIppValueWriter
    {
        byte[] getValue();
    }
}
