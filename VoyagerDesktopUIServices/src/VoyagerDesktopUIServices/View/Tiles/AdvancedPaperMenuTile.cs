/*
 * Shows the advanced paper tile, a paper tile whose submenu lookup ties the feed direction and
 * tray 1 size features together. Its summary helper is built as an advanced paper helper, and both
 * features share one submenu helper chosen by the current feed direction.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class AdvancedPaperMenuTile : PaperBaseTile
    {
        #region Constructors

        public AdvancedPaperMenuTile(SummaryWithMenuMoleculeData data,
                                        Dictionary<FeatureEnum, DataBindingBase> dataBindings,
                                        IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        #endregion

        #region Base Class Overrides
        protected override void CreateSummaryHelper()
        {
            // The result of the factory is cast to the advanced paper helper and kept both in
            // _paperSummaryHelper and in the base TheSummaryHelper.
            _paperSummaryHelper = (AdvancedPaperSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options, _data.ActionContext);
            TheSummaryHelper = _paperSummaryHelper;
        }

        /// <summary>
        /// Both features resolve to the same helper. If the feed direction is short edge, asking
        /// for either one gives the tray1_size helper. For any other direction, either one gives
        /// the InputTray_FeedDirection helper. Without a feed direction binding, each feature gets
        /// its own entry.
        /// </summary>
        protected override bool GetOptionSubMenuHelperForFeature(FeatureEnum eFeature, out OptionSubMenuHelper helper)
        {
            if (eFeature == FeatureEnum.InputTray_FeedDirection)
            {
                DataBindingBase feedDirectionValues = GetBindingForFeature(FeatureEnum.InputTray_FeedDirection);
                if (feedDirectionValues != null)
                {
                    OptionFeatureDataBinding realFeedDirectionValues = feedDirectionValues as OptionFeatureDataBinding;
                    if (realFeedDirectionValues.CurrentValue == ValueEnum.feed_direction_short_edge)
                    {
                        return _optionSubMenuHelpers.TryGetValue(FeatureEnum.tray1_size, out helper);
                    }
                }
            }
            else if (eFeature == FeatureEnum.tray1_size)
            {
                DataBindingBase feedDirectionValues = GetBindingForFeature(FeatureEnum.InputTray_FeedDirection);
                if (feedDirectionValues != null)
                {
                    OptionFeatureDataBinding realFeedDirectionValues = feedDirectionValues as OptionFeatureDataBinding;
                    if (realFeedDirectionValues.CurrentValue != ValueEnum.feed_direction_short_edge)
                    {
                        return _optionSubMenuHelpers.TryGetValue(FeatureEnum.InputTray_FeedDirection, out helper);
                    }
                }
            }
            // Every other feature, and the cases not redirected above, use the helper stored under
            // its own key. If none is registered, this returns false with a null helper.
            return _optionSubMenuHelpers.TryGetValue(eFeature, out helper);
        }
        #endregion
    }
}
