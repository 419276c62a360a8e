/*
 * Specialises a summary-with-menu tile for paper features by adjusting registration, binding
 * lookup, submenus and display strings. Media weight gets an extra change handler, its own submenu
 * helper and its display text straight from the selected option. Media-by-name and inserter-tray
 * items are accepted or rejected depending on whether the binding supports the mid-feed tray
 * value. The media source binding is hidden when the cover tray is selected or when no
 * exception-pages destination binding exists. The media-by-name flag is forwarded to a summary
 * helper held in a protected field.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Creates a summary control with menu items.
    /// </summary>
    internal abstract class PaperBaseTile : SummaryWithMenuTile
    {
        public PaperBaseTile(ViewModel.Data.SummaryWithMenuMoleculeData data, Dictionary<ObbeNo.DataModelIdsClr.FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
          :base (data, dataBindings, viewModelServices, null)
        {
        }

        private bool _isMediaByNameOnly;
        /// <summary>
        /// Must be assigned by a derived class before IsMediaByNameOnly is set, since the setter
        /// forwards to it.
        /// </summary>
        protected PaperBaseSummaryHelper _paperSummaryHelper;

        protected bool IsMediaByNameOnly
        {
          get { return _isMediaByNameOnly; }
          set
          {
            // There is no change check, so every set stores the flag and forwards it to the
            // helper.
            _isMediaByNameOnly = value;
            _paperSummaryHelper.SetIsMediaByNameOnly( value );
          }
        }

        /// <summary>
        ///  Overrode to register media weight feature for special property changed handling and to filter media by name and inserter tray features
        /// </summary>
        public override bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {            
            // Goes through this class's GetBindingForFeature override, so a media source binding
            // can come back null.
            DataBindingBase binding = GetBindingForFeature(eFeature);
            if (type == SummaryItemData.SummaryItemType.MEDIA_WEIGHT)
            {
                // Media weight bindings get an extra PropertyChanged handler and are then
                // registered normally.
                binding.PropertyChanged += Feature_PropertyChanged;
            }
            else if (type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME) 
            {
                OptionFeatureDataBinding b = binding as OptionFeatureDataBinding;
                // For the same binding the two checks are opposite: supporting the mid-feed tray
                // value rejects the media-by-name item and is required for the inserter-tray item;
                // returning false skips base registration.
                if (b != null && b.IsValueSupported(ValueEnum.XCLValueMidFeedTray))
                {
                    return false;
                }

            }
            else if (type == SummaryItemData.SummaryItemType.INSERTER_TRAY) 
            {
                OptionFeatureDataBinding b = binding as OptionFeatureDataBinding;
                if (b == null || !b.IsValueSupported(ValueEnum.XCLValueMidFeedTray))
                {
                    return false;
                }
            }                

            return base.RegisterFeatureAsBeingSummarized(type, eFeature);

        }

        protected override OptionSubMenuHelper CreateSubMenuHelper(OptionFeatureDataBinding optionBinding, ViewModel.Data.OptionsMenuItemData optionsMenuItemData)
        {            
            if (optionBinding.FeatureEnum == FeatureEnum.XCLFeatureMediaWeight)
            {
                // Media weight gets its own submenu helper, built with the tile's action context.
                return new MediaWeightSubMenuHelper(optionBinding, optionsMenuItemData, _viewModelServices, _data.ActionContext);
            }
            else
            {
                return base.CreateSubMenuHelper(optionBinding, optionsMenuItemData);
            }
        } 

        protected override void UpdateDisplayStringForFinalMenuItemList(OptionItem item, FeatureIdentifierClr feature)
        {
            // Media weight display strings are left unchanged; every other feature uses the base
            // update.
            if (feature.GetLeafFeatureEnumClr() != FeatureEnum.XCLFeatureMediaWeight)
            {
                base.UpdateDisplayStringForFinalMenuItemList(item, feature);
            }
        }

        protected override DataBindingBase GetBindingForFeature(FeatureEnum featureEnum)
        {
            // Media source counts as unavailable (null) when its current value is the cover tray
            // or when no exception-pages destination binding exists; otherwise its option binding
            // is returned.
            if (featureEnum == FeatureEnum.XCLFeatureMediaSource)
            {
                DataBindingBase b = base.GetBindingForFeature(featureEnum);
                if (b == null)
                {
                    return null;
                }

                OptionFeatureDataBinding obinding = b as OptionFeatureDataBinding;
                if (obinding.CurrentValue == ValueEnum.XCLValueCoverTray)
                {
                    return null;
                }

                DataBindingBase temp = base.GetBindingForFeature(FeatureEnum.XCLFeatureExceptionPagesDestination);
                if (temp == null)
                {
                    return null;
                }

                return obinding;
            }

            return base.GetBindingForFeature(featureEnum);
        }


        /// <summary>
        ///  Override to handle XCLFeatureMediaWeight. 
        /// </summary>
        protected override string GetDisplayStringForSummary(OptionItem selectedOptionItem, FeatureIdentifierClr feature)
        {
            if (feature.GetLeafFeatureEnumClr() == FeatureEnum.XCLFeatureMediaWeight)
            {
                // Media weight shows the selected option's own display string.
                return selectedOptionItem.Data.DisplayData.DisplayString;
            }
            else
            {
                return base.GetDisplayStringForSummary(selectedOptionItem, feature);
            }
        }        

        /// <summary>
        /// Returns the display string for the summary item from its data source. 
        /// </summary>
        /// <param name="feature">feature that holds the value</param>
        public override string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            if (type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME)
            {
                // For media by name, the text always comes from the media name binding, whatever
                // feature is passed; a missing binding falls through to the base.
                OptionFeatureDataBinding binding = GetBindingForFeature(FeatureEnum.XCLFeatureMediaName) as OptionFeatureDataBinding;
                if (binding != null)
                {
                    return binding.GetDisplayString(binding.CurrentValue);
                }
            }
            else if (feature.GetLeafFeatureEnumClr() == FeatureEnum.XCLFeatureMediaType  
                || feature.GetLeafFeatureEnumClr() == FeatureEnum.XCLFeatureMediaColor 
                || feature.GetLeafFeatureEnumClr() == FeatureEnum.XCLFeatureMediaPreprintType) {
                    // Type, color and preprint type show the display string of their binding's
                    // current value, falling back to the base when the binding is missing.
                    OptionFeatureDataBinding binding = GetBindingForFeature(feature.GetLeafFeatureEnumClr()) as OptionFeatureDataBinding;
                    if (binding != null) {
                        return binding.GetDisplayString(binding.CurrentValue);
                    }
                }
            return base.GetDisplayStringFromDataSource(type, feature);
        }
    }
}
