namespace Obrefen.Printers.ProductInformation
{
    /// <summary>
    /// Whether a queue's product is one of this driver's, and whether it has a CBR level (the
    /// CBRLevel of its product data); kept by name in the queue properties.
    /// </summary>
    public enum CbrLevelForProductEnum
    {
        NOT_VOYAGER,
        VOYAGER_WITHOUT_CBR,
        VOYAGER_WITH_CBR
    }
}
