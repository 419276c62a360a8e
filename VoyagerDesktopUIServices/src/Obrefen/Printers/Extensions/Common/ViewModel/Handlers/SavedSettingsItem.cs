using CoreInterop;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// One saved setting (preset) of the saved-settings store, as the saved-settings lists show
    /// it: its name, the mode (print or fax) it was saved for, the device source it came from
    /// unless it is shared, its picture and its place in the store.
    /// </summary>
    public class SavedSettingsItem
    {
        public string Name { get; set; }

        public ValueEnum Mode { get; set; }

        public bool IsShared { get; set; }

        public string Source { get; set; }

        public bool IsOneTouch { get; set; }

        public string ImageSource { get; set; }

        /// <summary>
        /// The store entry (the saved-setting item feature with its index).
        /// </summary>
        public FeatureIdentifierClr Feature { get; set; }
    }
}
