/*
 * Names three property bag kinds, backed by int values zero through two.
 */
namespace Microsoft.Samples.Printing.PrinterExtension {
    public enum PropertyBagTypeEnum : int {
        UserPropertyBag = 0,
        DriverPropertyBag = 1,
        QueuePropertyBag = 2
    }
}
