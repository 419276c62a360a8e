using System.Collections.Generic;
using System.ComponentModel;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the summary tiles: holds the summary molecule's data and its bindings, and redraws
    /// the summary whenever a summarized value changes or the molecule asks for it.
    /// </summary>
    public abstract class SummaryTileBase : TileBase, ISummaryTile
    {
        protected SummaryMoleculeData _data;
        protected Dictionary<FeatureIdentifierClr, DataBindingBase> _dataBindings;
        protected Dictionary<FeatureIdentifierClr, OptionSummaryHelper> _optionSummaryHelpers = new Dictionary<FeatureIdentifierClr, OptionSummaryHelper>();

        public SummaryTileBase(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
            _dataBindings = dataBindings;

            foreach (KeyValuePair<FeatureIdentifierClr, DataBindingBase> binding in _dataBindings)
            {
                binding.Value.PropertyChanged += DataBinding_PropertyChanged;
            }
        }

        /// <summary>
        /// Rebuilds the summary from the current values.
        /// </summary>
        protected abstract void UpdateSummary();

        public void ReEvaluate()
        {
            // Nothing is drawn before the tile is given its panel.
            if (_panel != null)
            {
                UpdateSummary();
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                ReEvaluate();
            }
        }
    }
}
