using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Option tile whose default is applied without marking the feature as specified.
    /// </summary>
    class SaveLocationOptionTextEditTile : OptionTextEditTile
    {
        public SaveLocationOptionTextEditTile(TextEditMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices) : base(data, dataBinding, viewModelServices) { }

        /// <summary>
        /// Sets default values. 
        /// </summary>
        protected override void SetDefaultValue()
        {
            _dataBinding.SetCurrentValue(_defaultValueEnum);

            // For the Documentation Save Location, we don't want default value. 
            // When we don't do this 2 issues will happen :
            // 1) Page back will tell the workflow to page to the beginning because of user changes. 
            // 2) If we entered the Save Location screen again, we will see it filled with the same value.
            _dataBinding.SetIsSpecified(false);
        }
    }
}
