/*
 * Resolves the display text and support state of one option feature from its data binding and the
 * summary's option list.
 */
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace Obrefen.Printers.Extensions.Common.View
{
    public class OptionSummaryHelper
    {
        protected OptionFeatureDataBinding _dataBinding;
        protected SummaryItemWithOptionsData _data;
        protected IViewModelServices _viewModelServices;

        public OptionSummaryHelper(OptionFeatureDataBinding dataBinding, SummaryItemWithOptionsData data, IViewModelServices viewModelServices)
        {
            _dataBinding = dataBinding;
            _data = data;
            _viewModelServices = viewModelServices;
            Initialize();
        }

        public bool IsFeatureSpecified()
        {
            // True whenever the bound current value is anything but FEATURE_NOT_SUPPORTED.
            return _dataBinding.CurrentValue != ValueEnum.FEATURE_NOT_SUPPORTED;
        }
        
        // This method returns the display string for the current value of the summary.
        public string GetCurrentValueDisplayString()
        {
            // The first option whose value matches the bound value wins: the string manager
            // updates its DisplayData in place, and that text is returned. If no option matches,
            // as with an empty Options list, the binding supplies the text for the value.
            foreach (OptionData optionData in _data.Options)
            {
                if (optionData.ValueEnum == _dataBinding.CurrentValue)
                {
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(optionData.DisplayData, _data.Feature, optionData.ValueEnum, DisplayContext.UNSPECIFIED);
                    return optionData.DisplayData.DisplayString;
                }
            }
            return _dataBinding.GetDisplayString(_dataBinding.CurrentValue);
        }

        private void Initialize()
        {
        }
    }
}
