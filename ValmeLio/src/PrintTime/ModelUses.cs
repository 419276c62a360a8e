namespace Obrefen.Printers.PrintTime.Interop
{
    /// <summary>
    /// What a print-time data model is built for. The name of the mode is handed to the queue
    /// property bag source as its data model mode.
    /// </summary>
    public static class ModelUses
    {
        public enum DataModelModeEnum
        {
            InitializeEditableModel
        }
    }
}
