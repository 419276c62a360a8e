using System.Collections.Generic;
using System.Collections.ObjectModel;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the tiles that list the job's special pages (covers, inserts, exceptions). The
    /// subclass says how one page is shown; the base keeps the list in step with the special
    /// pages services and handles the edit and delete buttons of a row.
    /// </summary>
    public abstract class SpecialPagesSummaryTileBase : SummaryTileBase
    {
        private ObservableCollection<SpecialPagesDisplayItem> _specialPageItems = new ObservableCollection<SpecialPagesDisplayItem>();

        public SpecialPagesSummaryTileBase(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        public ObservableCollection<SpecialPagesDisplayItem> SpecialPageItems
        {
            get { return _specialPageItems; }
        }

        public abstract void BuildUI();

        protected abstract SpecialPagesDisplayItem CreateSpecialPagesDisplayItem(SpecialPageItem item);

        protected abstract void UpdateButtonStates(bool okToNotifyUserOfError);

        /// <summary>
        /// Covers are edited in their own dialog, which the subclass opens.
        /// </summary>
        protected virtual void ProcessCoverClick(SpecialPageItem item)
        {
        }

        protected override void UpdateSummary()
        {
            ResetSpecialPageItems();
        }

        /// <summary>
        /// Refills the list, one row per special page, in the order the services give.
        /// </summary>
        protected void ResetSpecialPageItems()
        {
            _specialPageItems.Clear();

            foreach (SpecialPageItem item in _viewModelServices.GetSpecialPagesServices().GetSpecialPageListItems(null))
            {
                _specialPageItems.Add(CreateSpecialPagesDisplayItem(item));
            }
        }

        public void Edit_Button_Click(SpecialPagesDisplayItem item)
        {
            if (item == null)
            {
                return;
            }

            if (item.Item.SpecialPageType == SpecialPageItem.SPType.FRONT_COVER || item.Item.SpecialPageType == SpecialPageItem.SPType.BACK_COVER)
            {
                ProcessCoverClick(item.Item);
            }
            else
            {
                _viewModelServices.GetSpecialPagesServices().EditItem(item.Item);
            }
        }

        public void Delete_Button_Click(SpecialPagesDisplayItem item)
        {
            if (item != null)
            {
                _viewModelServices.GetSpecialPagesServices().DeleteItem(item.Item);
            }
        }

        protected string GenerateMediaString(SpecialPageItem item)
        {
            return GenerateMediaString(_data, _viewModelServices, _dataBindings, item);
        }

        protected string GetDisplayStringForFeatureValue(FeatureIdentifierClr feature, ValueEnum value)
        {
            return GetDisplayStringForFeatureValue(_data, _viewModelServices, _dataBindings, feature, value, true);
        }

        /// <summary>
        /// The paper of a special page as one line: its size, color and type, those that are set,
        /// separated by commas, for example "Letter, White, Plain".
        /// </summary>
        public static string GenerateMediaString(SummaryMoleculeData data, IViewModelServices viewModelServices, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, SpecialPageItem item)
        {
            List<string> parts = new List<string>();

            foreach (ValueEnum value in new ValueEnum[] { item.Size, item.Color, item.Type })
            {
                if (value != ValueEnum.INVALID && value != ValueEnum.VAL_UNSPECIFIED)
                {
                    string part = ValueIdClr.GetDisplayStringFromValueEnum(value);
                    if (!string.IsNullOrEmpty(part))
                    {
                        parts.Add(part);
                    }
                }
            }

            return string.Join(", ", parts);
        }

        /// <summary>
        /// The display string of one value of a feature: the string of the summary's option for
        /// that value when the summary lists the feature, else the feature's own string for it.
        /// </summary>
        public static string GetDisplayStringForFeatureValue(SummaryMoleculeData data, IViewModelServices viewModelServices, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, FeatureIdentifierClr feature, ValueEnum value, bool isSummary)
        {
            FeatureEnum leafFeature = feature.GetLeafFeatureEnumClr();

            foreach (SummaryItemData itemData in data.GetSummaryItemDataCollection())
            {
                SummaryItemWithOptionsData optionsData = itemData as SummaryItemWithOptionsData;
                if (optionsData == null || optionsData.Options == null || itemData.Feature == null || itemData.Feature.GetLeafFeatureEnumClr() != leafFeature)
                {
                    continue;
                }

                foreach (OptionData option in optionsData.Options)
                {
                    if (option.ValueEnum == value && option.DisplayData != null)
                    {
                        StringData displayData = new StringData(option.DisplayData);
                        viewModelServices.GetStringRequestManager().UpdateDisplayString(displayData, feature, value, isSummary ? DisplayContext.SUMMARY : DisplayContext.UNSPECIFIED);
                        return displayData.DisplayString;
                    }
                }
            }

            foreach (KeyValuePair<FeatureIdentifierClr, DataBindingBase> binding in dataBindings)
            {
                OptionFeatureDataBinding optionBinding = binding.Value as OptionFeatureDataBinding;
                if (optionBinding != null && binding.Key.GetLeafFeatureEnumClr() == leafFeature)
                {
                    return optionBinding.GetDisplayString(value);
                }
            }

            return ValueIdClr.GetDisplayStringFromValueEnum(value);
        }
    }
}
