namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The printer's answer to an operation request: header fields and the attribute groups it returned.
    /// </summary>
    public interface iOperationResponse
    {
        int IppStatusCode { get; }

        string IppVersionNumber { get; }

        int RequestID { get; }

        iAttributeGroup OperationAttributeGroup { get; }

        iAttributeGroup PrinterAttributeGroup { get; }

        iAttributeGroup UnsupportedAttributeGroup { get; }

        iAttrGroupSet JobGroup { get; }
    }
}
