/*
 * Jumps to the summary tab when settings differ from their defaults, but only until some tab has
 * been chosen. BuildUI switches right away if any non-default feature sets exist, then switches
 * again on each CurrentValuesChanged event. A one-shot _isDefaultState flag is cleared by the
 * first switch or by a tab selection made outside initialization.
 */
using System;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View.Tiles
{
    internal class StatusSummaryTabTile : TabContainerTile
    {
        /// <summary>
        /// Stays true until the first switch or a user tab selection; after that, no automatic
        /// switch happens.
        /// </summary>
        private bool _isDefaultState = true;

        public StatusSummaryTabTile(TabMoleculeData data, IViewModelServices viewModelServices) :
            base(data, viewModelServices)
        {
        }

        public override void BuildUI()
        {
            base.BuildUI();
            if (this._viewModelServices.GetChangedSettingsUtility().GetNonDefaultFeatureSets().Count > 0)
            {
                SwitchToSummaryTab();
            }

            this._viewModelServices.GetChangedSettingsUtility().CurrentValuesChanged += OnSummaryFeaturesChanged;
        }

        private void OnSummaryFeaturesChanged(object sender, EventArgs e)
        {
            SwitchToSummaryTab();
        }

        private void SwitchToSummaryTab()
        {
            if (_isDefaultState)
            {
                // Switch to summary tab.
                int summaryTabIndex = 0;
                int index = 0;
                // Finds the position of the tab whose ContainerId matches SummaryTabId. If none
                // matches, index 0 is used.
                foreach (TabData tabData in _data.TabData)
                {
                    if (tabData.ContainerId == _data.SummaryTabId)
                    {
                        summaryTabIndex = index;
                        break;
                    }
                    index++;
                }
                // The selection is queued on the tab control's dispatcher rather than set during
                // this call.
                _tabControl.Dispatcher.BeginInvoke(new Action(() => {
                    _tabControl.SelectedIndex = summaryTabIndex;
                }));
            }
            // Cleared even when no switch took place, so later change events are ignored.
            _isDefaultState = false;
        }

        protected override void OnTabSelectionChanged()
        {
            // Selection changes made during initialization do not count as a user choice.
            if (!_isInitializing)
            {
                _isDefaultState = false;
            }
        }
    }
}
