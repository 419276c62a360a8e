namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The side of an operation response that the stack fills in while it reads the printer's answer.
    /// </summary>
    public interface iOperationResponseBuild
    {

    }
}
