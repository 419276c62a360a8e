namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A streamed request: the caller writes the document data, then closes the stream to get the printer's response.
    /// </summary>
    public interface iIppStream
    {
        void write(byte[] b, int offset, int len);

        iOperationResponse close();
    }
}
