namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The document data channel handed to an iDocumentStreamUser while a Print-Job or Send-Document request is open.
    /// </summary>
    public interface iDocumentStream
    {
        void write(System.IO.Stream inputStream);

        void write(byte[] b, int offset, int len);

        void flush();

        void close();
    }
}
