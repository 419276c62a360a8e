using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;


namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// On/off menu built from two options. Each selection flips between them, whichever row was
    /// picked.
    /// </summary>
    internal class ToggleMenuHelper : OptionSubMenuHelper
    {
        private ToggleMenuItemData _toggleMenuItemData;

        private OptionItem _falseOptionItem;

        private OptionItem _trueOptionItem;
        /// <summary>
        /// True means the current value is the on option, so the next selection chooses off.
        /// </summary>
        private bool _isToggleOn = true;

        public ToggleMenuHelper(OptionFeatureDataBinding dataBinding, ToggleMenuItemData toggleMenuItemData, IViewModelServices viewModelServices) : 
            base(dataBinding, (List<OptionData>)null, false, toggleMenuItemData.Label, null, viewModelServices, toggleMenuItemData.StateId)
        {
            _toggleMenuItemData = toggleMenuItemData;
            // Runs after the base constructor, which built no options because it was given null UI
            // data.
            InitializeToggleOptions();
        }

        public bool IsValid { get; set; }
	
        /// <summary>
        /// OptionItem behaviors here:
        /// If the selection being made is any options, the on/off token is used as the selection.
        /// If the requested value is the toggle off value, but the selection is really for the toggle on value, then the data binding is told to 
        /// change to the "toggle on" token from the data binding, instead of the "toggle off" requested value.
        /// This enables other areas of code that care about the current toggle state to treat the toggle off value as true.
        /// </summary>
        /// <param name="selection">An OptionItem used to change the value of the OptionFeatureDataBinding instance. Not used.</param>
        public override void ProcessMenuItemSelection(OptionItem selection)
        {
            // The selection passed in is ignored when the toggle is on and replaced by the off
            // row. When off, it is replaced by the on row.
            if (_isToggleOn)
            {
                selection = _falseOptionItem;
            }
            else
            {
                selection = _trueOptionItem;
            }

            _isToggleOn = !_isToggleOn;

            base.ProcessMenuItemSelection(selection);
		}

        /// <summary>
        /// Validates the values of the underlying data model to ensure they match what the MenuItemData expects
        /// </summary>
        private void InitializeToggleOptions()
        {
            if (_dataBinding != null)
            {
                // If either value is unsupported the menu is invalid, no rows are added and
                // _falseOptionItem stays null.
                if (!ValueIsSupported(_toggleMenuItemData.TrueOptionData) ||
                    !ValueIsSupported(_toggleMenuItemData.FalseOptionData))
                {
                    IsValid = false;
                }
                else
                {
                    ValueEnum dataModelValue = _dataBinding.CurrentValue;

                    _trueOptionItem = AddOptionAsSupported(_toggleMenuItemData.TrueOptionData, dataModelValue);
                    // The off row is kept so selection and state checks can compare against it.
                    _falseOptionItem = AddOptionAsSupported(_toggleMenuItemData.FalseOptionData, dataModelValue);

                    // Any current value other than the on value counts as off.
                    _isToggleOn = (dataModelValue == _toggleMenuItemData.TrueOptionData.ValueEnum);

                    IsValid = true;
                }
            }
        }

        #region Set Current Value
        /// <summary>
        /// Update the selected item in the list and return the display value
        /// 
        /// Allow the current state of the selection to override the underlying sript value. If the underlying script value
        /// is the toggle off value, but the selection is for the toggle on value, use the toggle on value instead.
        /// This will effectively change the script value to the toggle on value.
        /// When the script value changes state, the view helper also needs to be notified so it can change the toggle's 
        /// display to match the new state.
        /// </summary>
        /// <returns>Returns the selected option's display string. If there is nothing to select, then the empty string is returned</returns>
        protected override string SetCurrentValue(DisplayContext context = DisplayContext.UNSPECIFIED)
        {
            // When the current value has no row, the toggle state is left unchanged and an empty
            // string is returned.
            OptionItem item = GetCurrentValueAsItemInCollection();
            if (item != null)
            {
                // Any value except the off value counts as on, so this can differ from how
                // InitializeToggleOptions set the state.
                _isToggleOn = !(item.Data.ValueEnum == _falseOptionItem.Data.ValueEnum);
                return base.SetCurrentValue(context);
            }
            return "";
        }
        #endregion
	}
}
