/*
 * Wraps an HTTP communication object as a document stream for writing request data. Write and
 * flush calls go to the request stream, and failures are rethrown as IppCommunicationException
 * with codes E210 to E212, keeping the original as inner exception. close calls closeInputStream
 * on the connection. Dispose closes the request stream without wrapping exceptions.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    #region Imports

    using System;
    using System.IO;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;

    #endregion

    internal class DocumentStream : iDocumentStream, IDisposable
    {
        private HttpCommunication httpCommnStream = null;

        public DocumentStream(HttpCommunication httpCommunicationStream)
        {
            this.httpCommnStream = httpCommunicationStream;
        }

        /// <summary>
        /// Wraps any exception. The byte-array overload below wraps only IOException, so other
        /// exception types from it propagate unchanged.
        /// </summary>
        public void write(Stream inputStream)
        {
            try
            {
                this.httpCommnStream.WriteRequestStream(inputStream);
            }
            catch (Exception e)
            {
                throw new IppCommunicationException("E210 - Exception caught writing to Document Stream ", e);
            }
        }

        public void write(byte[] b, int offset, int len)
        {
            try
            {
                this.httpCommnStream.WriteRequestStream(b, offset, len);
            }
            catch (IOException e)
            {
                throw new IppCommunicationException("E210 - Exception caught writing to Document Stream ", e);
            }
        }

        /// <summary>
        /// Calls closeInputStream rather than CloseRequestStream, and wraps only IOException.
        /// </summary>
        public void close()
        {
            try
            {
                this.httpCommnStream.closeInputStream();
            }
            catch (IOException e)
            {
                throw new IppCommunicationException("E211 - Exception caught closing Document Stream ", e);
            }
        }

        public void flush()
        {
            try
            {
                this.httpCommnStream.FlushRequestStream();
            }
            catch (IOException e)
            {
                throw new IppCommunicationException("E212 - Exception caught flushing Document Stream ", e);
            }
        }

        /// <summary>
        /// Any exception from closing the request stream passes out unwrapped.
        /// </summary>
        public void Dispose()
        {
            this.httpCommnStream.CloseRequestStream();
        }
    }
}
