/*
 * Builds one element for each feature set that appears in the mapper's ordering and differs from
 * its default. Each element carries an optional summary helper and a flag telling whether the
 * saved settings handler already includes that set. The list is filled once, when the UI is built.
 * A click flips the element's flag and adds the set to, or removes it from, the list that
 * GetParticipatingFeatureSets returns. The tile writes nothing back to the handler in any other
 * way.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The changed feature sets of a saved setting being made, each shown with its summary; a
    /// click takes a set in or leaves it out, in the saved settings handler's list of
    /// participating feature sets.
    /// </summary>
    class FeatureSetInclusionListTile : TileBase, ITile
    {
        private FeaturelessMoleculeData _data;
        private VDSavedSettingInclusionListTemplate _control;
        /// <summary>
        /// The same collection is the list box's ItemsSource, so Clear and Add in UpdateElements
        /// show up without rebinding.
        /// </summary>
        private ObservableCollection<SavedSettingElement> _elements = new ObservableCollection<SavedSettingElement>();

        public FeatureSetInclusionListTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
        }

        public void BuildUI()
        {
            _control = new VDSavedSettingInclusionListTemplate();
            _control.DataContext = this;
            _control.JobSummaryListBox.ItemsSource = _elements;
            UpdateElements();
            _panel.Children.Add(_control);
        }

        /// <summary>
        /// One element per changed feature set, in the order of the molecule's feature set order.
        /// </summary>
        private void UpdateElements()
        {
            // Falls back to the "general-order" ordering when the molecule names none; the same id
            // is used for the summary lookups below.
            string orderId = _data.FeatureSetOrderId ?? "general-order";
            List<FeatureSetEnum> participating = _viewModelServices.GetSavedSettingsHandler().GetParticipatingFeatureSets();
            List<FeatureSetEnum> changedFeatureSets = _viewModelServices.GetChangedSettingsUtility().GetNonDefaultFeatureSets();

            _elements.Clear();
            // Order comes from the mapper and membership from the changed sets. Example: ordering
            // A, B, C with changed sets C and A gives elements A then C.
            foreach (FeatureSetEnum featureSet in _viewModelServices.GetFeatureSetToSummaryMapper().GetOrderedFeatureSets(orderId))
            {
                if (!changedFeatureSets.Contains(featureSet))
                {
                    continue;
                }

                // An element keeps a null helper when the mapper has no summary data for its set
                // or the factory returns none.
                SummaryHelper summaryHelper = null;
                FeatureSetSummaryData summaryData = _viewModelServices.GetFeatureSetToSummaryMapper().GetSummaryDataForFeatureSet(orderId, featureSet);
                if (summaryData != null)
                {
                    summaryHelper = SummaryHelper.ConstructSummaryHelper(summaryData.Summary, _viewModelServices, _viewModelServices.GetChangedSettingsUtility(), summaryData.Options);
                    if (summaryHelper != null)
                    {
                        // The first argument is true only when the summary has exactly one item.
                        summaryHelper.Initialize(summaryData.Summary.SummaryItems.Count() == 1, true);
                    }
                }

                // The participating flag is taken from the handler's list at the moment the
                // elements are built.
                _elements.Add(new SavedSettingElement(featureSet, summaryHelper, participating.Contains(featureSet)));
            }
        }

        /// <summary>
        /// Items that are not saved-setting elements are ignored.
        /// </summary>
        public void IncludeExcludeButtonClicked(object item)
        {
            SavedSettingElement element = item as SavedSettingElement;
            if (element == null)
            {
                return;
            }

            List<FeatureSetEnum> participating = _viewModelServices.GetSavedSettingsHandler().GetParticipatingFeatureSets();
            // The flag is flipped first; the list is then made to match it.
            element.IsParticipating = !element.IsParticipating;
            if (element.IsParticipating)
            {
                // Guards against adding a set twice; removing a set that is absent leaves the list
                // unchanged.
                if (!participating.Contains(element.FeatureSet))
                {
                    participating.Add(element.FeatureSet);
                }
            }
            else
            {
                participating.Remove(element.FeatureSet);
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
