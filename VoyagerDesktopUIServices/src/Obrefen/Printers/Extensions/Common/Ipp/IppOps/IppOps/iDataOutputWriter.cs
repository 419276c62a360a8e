namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A line writer for dumping operation responses and certificate details to a file or stream.
    /// </summary>
    public interface iDataOutputWriter
    {
        void println();

        void println(string s);

        void printContent(iAttributeGroup attributeGroup, int content, string info);

        void printAttributeNameList(iAttributeGroup attributeGroup);

        void close();
    }
}
