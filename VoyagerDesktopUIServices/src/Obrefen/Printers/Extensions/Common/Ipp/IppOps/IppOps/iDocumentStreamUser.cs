namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Caller-side callback that writes the document data of a streamed Print-Job or Send-Document request.
    /// </summary>
    public interface iDocumentStreamUser
    {
        /// <summary>
        /// Chunk size for the chunked request; 0 takes the stack's default.
        /// </summary>
        int ChunkSize { get; }

        /// <summary>
        /// Called once the request header is sent; writes the document data into the stream.
        /// </summary>
        void sendDocumentStream(iDocumentStream documentStream);
    }
}
