using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Creates a text edit control that displays string data on the mfd. 
    /// </summary>
    internal class SaveNameTextEditTile : TextEditTile
    {
        public SaveNameTextEditTile(TextEditMoleculeData data, StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
          : base(data, dataBinding, null, viewModelServices)
        {
        }

        /// <summary>
        /// Resets to the default name text but marks it unspecified, so the default is shown
        /// without counting as a user choice.
        /// </summary>
        protected override void SetDefaultValue()
        {
            _dataBinding.CurrentValue = DefaultValue.DisplayData.DisplayString;
            _dataBinding.SetIsSpecified(false);
        }

        /// <summary>
        /// Value to intialize the Edit control.
        /// </summary>
        protected override void InitializeEditContent()
        {
            EditContent = _dataBinding.CurrentValue;
        }
    }
}
