/*
 * Builds the job-summary list of feature-set summaries, either for settings that differ from their
 * defaults or for a saved setting being edited. BuildPresentation stores the panel and calls
 * BuildUI. BuildUI creates a template bound to this tile, sets header visibility and width from
 * the molecule data, adds the template to the panel and fills the list once. For the
 * changed-settings presentation it also subscribes to CurrentValuesChanged, so each settings
 * change rebuilds the list. Each rebuild makes a fresh collection: in classic mode restriction
 * summaries come first, then one summary helper per changed feature set in the mapper's order. The
 * new collection then replaces the old one through the property setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Constructs the list of changed and edited feature setssettings for Job Summary
    /// </summary>
    class ChangedSettingsListTile : TileBase, ITile
    {
        private VDJobSummaryTemplate _presentation = null;
        private FeaturelessMoleculeData _data = null;
        /// <summary>
        /// Holds a mix of restriction summary items and SummaryHelper objects, hence the element
        /// type Object. A rebuild replaces the whole collection instead of editing it.
        /// </summary>
        private ObservableCollection<Object> _ChangedFeatureSetSummaries = new ObservableCollection<Object>();

        // construction
        public ChangedSettingsListTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _data = data;
        }

        /// <summary>
        /// Holder for changed feature set summaries
        /// </summary>
        public ObservableCollection<Object> ChangedFeatureSetSummaries
        {
            get
            {
                return _ChangedFeatureSetSummaries;
            }
            protected set
            {
                _ChangedFeatureSetSummaries = value;
                // The notification is needed because the template binds to this property, and each
                // rebuild swaps in a new collection instance rather than changing the existing
                // one.
                OnPropertyChanged("ChangedFeatureSetSummaries");
            }
        }

        /// <summary>
        /// Gets or Sets HeaderVisibility
        /// </summary>
        public Visibility HeaderVisibility { get; set; }
        /// <summary>
        /// Gets or Sets Control Width
        /// </summary>
        public int ControlWidth { get; set; }

        /// <summary>
        /// Gets the SaveAsPresetVisibility
        /// </summary>
        public Visibility SaveAsPresetVisibility
        {
            get
            {
                // Visible only when the saved-settings handler reports no config restriction
                // message state. The value is worked out again on every read, and this class
                // raises no change notification for it.
                if (!_viewModelServices.GetSavedSettingsHandler().GetConfigRestrictionMessageState())
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public void BuildUI()
        {
            // The template's DataContext is this tile, so its bindings read HeaderVisibility,
            // ControlWidth and ChangedFeatureSetSummaries from here.
            _presentation = new VDJobSummaryTemplate(_viewModelServices);
            _presentation.DataContext = this;

            // Only the saved-settings edit list hides the header; every other presentation shows
            // it.
            if (_data.Presentation == FeaturelessMoleculeData.PresentationType.SAVED_SETTINGS_EDIT_LIST)
            {
                HeaderVisibility = Visibility.Collapsed;
            }
            else
            {
                HeaderVisibility = Visibility.Visible;
            }

            // Width is optional and falls back to 240, so Width 300 gives ControlWidth 300 and no
            // Width gives 240. These setters raise no change notification, so the values set here
            // are the ones the view gets.
            if (_data.Width != null)
            {
                ControlWidth = (int)_data.Width;
            }
            else
            {
                ControlWidth = 240;
            }

            _panel.Children.Add(_presentation);
            // The list is filled once before any subscription, so the edit-list presentation,
            // which never subscribes, shows this first result only.
            UpdateChangedSettingsList();
            // listen for changes
            if (_data.Presentation == FeaturelessMoleculeData.PresentationType.CHANGED_SETTINGS_LIST)
            {
                // Only the changed-settings presentation listens for value changes; each event
                // leads to a full rebuild through UpdateChangedSettingsList.
                _viewModelServices.GetChangedSettingsUtility().CurrentValuesChanged += OnCurrentSettingsChanged;
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;
            this.BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
        }

        protected override void ProcessIsEnabledChanged()
        {
        }

        private void OnCurrentSettingsChanged(object sender, EventArgs e)
        {
            UpdateChangedSettingsList();
        }

        private void UpdateChangedSettingsList()
        {
            ObservableCollection<Object> newSummaries = new ObservableCollection<Object>();
            UIMode uiMode = _viewModelServices.GetApplicationServices().GetUIMode();

            // Add restricition configuration messages
            if (uiMode == UIMode.ClassicMode && _data.Presentation == FeaturelessMoleculeData.PresentationType.CHANGED_SETTINGS_LIST)
            {
                // Restriction messages are added before any feature-set summary, so they appear at
                // the top of the list.
                List<RestrictionSummaryDataItem> restrictionSummaries = _viewModelServices.GetRestrictionSummaryUtility().GetRestrictionSummaries();
                foreach (RestrictionSummaryDataItem restrictionSummary in restrictionSummaries)
                {
                    newSummaries.Add(restrictionSummary);
                }
            }

            // Add changed settings summaries

            // get ordered summaries
            string orderId = _data.FeatureSetOrderId;
            // A missing order id falls back to "general-order". The same id is then used both to
            // order the feature sets and to look up their summary data.
            if (orderId == null)
            {
                orderId = "general-order";
            }
            // This ordered list sets the display order; the changed set below only decides which
            // entries are kept.
            List<FeatureSetEnum> summaryFeatureSets = _viewModelServices.GetFeatureSetToSummaryMapper().GetOrderedFeatureSets(orderId);

            // get changed settings, for edited saved setting get non-default featureset
            List<FeatureSetEnum> changedFeatureSets = null;
            ISummaryDataSource dataSource = null;
            // The presentation type picks both which feature sets count as changed and which
            // source supplies the summary values. The edited saved setting is given the ordered
            // list to choose from.
            if (_data.Presentation == FeaturelessMoleculeData.PresentationType.CHANGED_SETTINGS_LIST)
            {
                changedFeatureSets = _viewModelServices.GetChangedSettingsUtility().GetNonDefaultFeatureSets();
                dataSource = _viewModelServices.GetChangedSettingsUtility();
            }
            else if (_data.Presentation == FeaturelessMoleculeData.PresentationType.SAVED_SETTINGS_EDIT_LIST)
            {
                changedFeatureSets = _viewModelServices.GetSavedSettingsHandler().GetFeatureSetsForEditedSavedSetting(summaryFeatureSets);
                dataSource = _viewModelServices.GetSavedSettingsHandler().GetEditedSavedSettingsSummaryDataSource();
            }

            // Precondition: the presentation must be one of the two types handled above, since
            // changedFeatureSets is used unconditionally below.
            ObrefenDebug.Assert(changedFeatureSets != null);

            // for each summary feature set, if the feature set has changed, find the right summary and add it to the list
            foreach (FeatureSetEnum featureSet in summaryFeatureSets)
            {
                // feature set has non-default/unit/simple value
                if (changedFeatureSets.Contains(featureSet))
                {
                    // find the summary data
                    FeatureSetSummaryData summaryData = _viewModelServices.GetFeatureSetToSummaryMapper().GetSummaryDataForFeatureSet(orderId, featureSet);
                    // Feature sets with no summary data, or for which no helper can be built, are
                    // left out without notice.
                    if (summaryData != null)
                    {
                        SummaryHelper summaryHelper = SummaryHelper.ConstructSummaryHelper(summaryData.Summary, _viewModelServices, dataSource, summaryData.Options);

                        if (summaryHelper != null)
                        {
                            // The first flag is true only when the summary has exactly one item.
                            // For example, a one-item summary passes true and a three-item summary
                            // passes false. The second flag is always true here.
                            summaryHelper.Initialize(summaryData.Summary.SummaryItems.Count() == 1, true);
                            newSummaries.Add(summaryHelper);
                        }
                    }
                }
            }

            // Assigning through the property raises the change notification, so the bound view
            // picks up the rebuilt list.
            this.ChangedFeatureSetSummaries = newSummaries;
        }
    }
}
