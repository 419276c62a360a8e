/*
 * Manages a tab container built from TabMoleculeData. The constructor creates one TabItemMolecule
 * per TabData and filters them by what the device reports. BuildUI later creates the tile once,
 * adds the surviving tabs, picks the starting tab and hooks the tile's events, and the selection
 * handler keeps _currentTab in step with the tile. Tabs that need bidi status or job queue data
 * that is not yet available are parked in _bidiTabs or _jobStatusTabs with a subscription, then
 * enabled or added when the data arrives. OnDispose removes the subscriptions and disposes the
 * children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using System.Linq;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    public class TabMolecule : CompositeMolecule
    {
        private readonly TabMoleculeData _data;
        private ITabContainerTile _tile;
        /// <summary>
        /// Stays -1 until BuildUI picks a tab, and Activate and Deactivate do nothing while it is
        /// -1. Once set, it indexes _childMolecules, whose order matches the tabs on the tile.
        /// </summary>
        private int _currentTab = -1;
        /// <summary>
        /// Tabs waiting for bidi data; while this list is non-empty the DeviceStatusDataChanged
        /// handler is still subscribed, which OnDispose relies on.
        /// </summary>
        private List<TabItemMolecule> _bidiTabs = new List<TabItemMolecule>();
        /// <summary>
        /// Same role for tabs waiting for job queue data and the JobQueueDataChanged handler.
        /// </summary>
        private List<TabItemMolecule> _jobStatusTabs = new List<TabItemMolecule>();
        
        public TabMolecule(TabMoleculeData data, IUIServices uiServices) : base(uiServices)
        {
            _data = data;
            // Tabs are chosen and the bidi and job queue subscriptions made here, before any tile
            // exists, which is why both handlers check _tile for null.
            ConstructTabs();
        }
        
        /// <summary>
        /// The body runs only while no tile exists; GetTiles calls this on every request, so later
        /// calls return at once.
        /// </summary>
        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = presentationProvider.CreateTabContainerTile(_data, _uiServices);
                
                bool allowsEarthSmart = _uiServices.GetProductDataUtility().GetEarthSmartFromProductData();
                
                List<IMolecule> tabsToBeRemoved = new List<IMolecule>();
                // ConstructTabs and both data handlers add only TabItemMolecule objects, so the
                // cast is expected to succeed; each child is built before its container id is
                // read.
                foreach (IMolecule childMolecule in _childMolecules)
                {
                    TabItemMolecule tabItemMolecule = childMolecule as TabItemMolecule;
                    //Build the tab item
                    tabItemMolecule.BuildUI();
                    ITabItem tabItem = tabItemMolecule.GetTabItem();
                    string tabContainerId = tabItem.GetContainerId();
                    
                    // When product data disallows earth smart, the three earth-smart tabs are
                    // built but never added to the tile, and they are removed from the children
                    // below.
                    if (allowsEarthSmart == false)
                    {
                        if (tabContainerId.Equals("print-earth-smart-tab") || tabContainerId.Equals("document-earth-smart-tab") ||
                            tabContainerId.Equals("image-earth-smart-tab"))
                        {
                            //remove the tab from the tile if the device does not support earth smart.
                            tabsToBeRemoved.Add(childMolecule);
                            continue;
                        }
                    }
                    
                    // we need to hide Comm tab if device does not support bidi
                    
                    string bidiStyle = _uiServices.GetProductDataUtility().TryGetBiDiStyle();
                    
                    // Under "SupportsNoBidi" the communications tab is dropped the same way; every
                    // other tab, and every tab under any other style, is added to the tile in
                    // child order.
                    if (bidiStyle == "SupportsNoBidi")
                    {
                        if (tabContainerId != "communications-tab")
                        {
                            _tile.AddTab(tabItemMolecule.GetTabItem(), tabItemMolecule.IsTabEnabled);
                        }
                        else
                        {
                            //remove the tab from the tile if Bidi is not supported.
                            tabsToBeRemoved.Add(childMolecule);
                        }
                    }
                    else
                    {
                        //Add the tab
                        _tile.AddTab(tabItemMolecule.GetTabItem(), tabItemMolecule.IsTabEnabled);
                    }
                }
                
                // Now that we have a chance to purge bidi elements that do not exist, lets remove those elements
                if (tabsToBeRemoved != null)
                {
                    // Removal waits until after the loop so the collection being enumerated is not
                    // changed mid-iteration. Afterwards, each remaining child has been added to
                    // the tile in the same order, keeping indexes aligned.
                    foreach (IMolecule t in tabsToBeRemoved)
                    {
                        _childMolecules.Remove(t);
                    }
                }
                
                // The first tab is the default; at least one tab must survive the filtering, since
                // _childMolecules[_currentTab] is read below.
                _currentTab = 0;

                if (_data.TrackCurrentTabId)
                {
                    // Check if context tracker has specified which tab should be selected right now
                    string savedTabId = _uiServices.GetContextTracker().GetCurrentTabId();
                    
                    // Example: with children whose container ids are "a", "b" and "c" and a saved
                    // id of "c", the loop stops at index 2; a saved id that matches nothing leaves
                    // the default 0.
                    if (savedTabId != null)
                    {
                        int nTabIndex = 0;
                        foreach (IMolecule child in _childMolecules)
                        {
                            TabItemMolecule childTabItem = child as TabItemMolecule;

                            // Found match?
                            if (childTabItem.GetTabItem().GetContainerId() == savedTabId)
                            {
                                _currentTab = nTabIndex;
                                break;
                            }
                            
                            ++nTabIndex;
                        }
                    }
                }
                
                // The starting tab is activated directly, and the tile is given the selection
                // before TabSelectionChanged is subscribed, so a change event raised during that
                // call reaches no handler here.
                TabItemMolecule selectedTabItem = _childMolecules[_currentTab] as TabItemMolecule;
                selectedTabItem.Activate();

                _tile.SetSelectedTabIndex(_currentTab, true);
                _tile.TabSelectionChanged += TabSelectionChanged;
                _tile.ValidateTab += ValidateTab;

                // Registered only when the data names a state; OnDispose removes it under the same
                // conditions.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// Re-applies the tile's state when the molecule becomes active. With a state id, the
        /// current state from the state manager goes through OnStateChanged. Without one, a
        /// read-only molecule only disables the tile and leaves it visible.
        /// </summary>
        public override void Activate()
        {
            if (_currentTab != -1)
            {
                TabItemMolecule tabItem = _childMolecules[_currentTab] as TabItemMolecule;
                tabItem.Activate();

                PushExecutionContextForTab(_currentTab);

                if (_data.StateId != null)
                {
                    OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
                }
                else if (IsReadOnly())
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                }
            }
        }

        public override void Deactivate()
        {
            if (_currentTab != -1)
            {
                TabItemMolecule tabItem = _childMolecules[_currentTab] as TabItemMolecule;

                // Mirrors Activate in reverse: the context is popped before the tab is
                // deactivated.
                PopExecutionContextForTab();

                tabItem.Deactivate();
            }
        }

        /// <summary>
        /// Finds the tab by container id with a linear search. When nothing matches, nIndex ends
        /// equal to Count and the call does nothing; for example, three tabs and an unknown name
        /// give nIndex 3.
        /// </summary>
        public void SwitchTab(string sTabName)
        {
            int nIndex = 0;
            // Indexes into _childMolecules, which matches the order of the tabs on the tile.
            foreach (IMolecule child in _childMolecules)
            {
                TabItemMolecule childTabItem = child as TabItemMolecule;
                if (childTabItem.GetTabItem().GetContainerId() == sTabName)
                {
                    break;
                }
                else
                {
                    nIndex ++;
                }
            }
            if (nIndex < _childMolecules.Count)
            {
                _tile.SetSelectedTabIndex(nIndex, false);
            }
        }

        /// <summary>
        /// This automatically puts the tile in the hidden, disabled, or enabled
        /// state as determined by the given state.
        /// </summary>
        /// <param name="stateId"></param>
        /// <param name="eState"></param>
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

            // DISABLED shows the tile but disables it; HIDDEN hides it but leaves it enabled;
            // REQUIRED and every other state show it enabled.
            switch (eState)
            {
                case StateEnum.DISABLED:
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    break;
                case StateEnum.HIDDEN:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = true;
                    break;
                case StateEnum.REQUIRED:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    break;
                default:
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                    break;
            }

            // If we're hidden then we don't really need to do anything. If we're 
            // not going hidden then we need to see if we're readonly.
            if (!_tile.IsHidden)
            {
                // Example: REQUIRED on a read-only molecule ends visible but disabled, while
                // HIDDEN on a read-only molecule stays hidden and enabled.
                if (IsReadOnly())
                {
                    _tile.IsEnabled = false;
                }
            }
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            // The flag from the data, when present, replaces the base class's answer.
            if (_data.NeedsToExistFlag.HasValue)
            {
                return _data.NeedsToExistFlag.Value;
            }
            else
            {
                return base.NeedsToExist();
            }
        }

        private void ConstructTabs()
        {
            foreach (TabData tabData in _data.TabData)
            {
                TabItemMolecule child;
                // The accounting tab gets the AccountingTabItemMolecule subclass, which
                // ValidateTab checks for before acting.
                if (tabData.ContainerId == "accounting-tab")
                {
                    child = new AccountingTabItemMolecule(tabData, _uiServices);
                }
                else
                {
                    child = new TabItemMolecule(tabData, _uiServices);
                }

                // The child's own NeedsToExist decides which of the three branches below handles
                // it.
                NeedsToExistEnum exist = child.NeedsToExist();

                // A tab with no bidi or job-status dependency is always added.
                if ((exist != NeedsToExistEnum.BIDI) && (exist != NeedsToExistEnum.JOB_STATUS))  // no bidi
                {
                    _childMolecules.Add(child);
                }
                else if (exist == NeedsToExistEnum.BIDI)
                {
                    // Non EIP devices require external integration bit else tab will be removed
                    using (OptionFeatureRefClr feature =
                        _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.OperationMode))
                        as OptionFeatureRefClr)
                    {
                        // A BIDI tab is dropped outright, with no subscription, when the device
                        // does not support the operation mode feature; the using block disposes
                        // the feature reference afterwards.
                        if (feature.IsSupported())
                        {
                            ValueEnum currentOperationMode = feature.GetCurrentOptionValue(ValueEnum.CurrentValue);

                            // In external services operation mode the tab is added now; any other
                            // mode parks it until DeviceStatusDataChanged reports that mode.
                            if (currentOperationMode == ValueEnum.ExternalServicesOperationMode)
                            {
                                _childMolecules.Add(child);
                            }
                            else
                            {
                                // only subscribe to bidi data if child molecule needs to be removed
                                _uiServices.GetBidiUtility().DeviceStatusDataChanged += TabMolecule_DeviceStatusDataChanged;
                                _bidiTabs.Add(child);

                                // With DISABLE_IF_NOT_PRESENT a parked tab is also added now,
                                // disabled; with any other strategy it stays out of the children
                                // until the handler adds it.
                                if (_data.StatusStrategy == TabStatusStrategy.DISABLE_IF_NOT_PRESENT)
                                {
                                    child.IsTabEnabled = false;
                                    _childMolecules.Add(child);
                                }
                            }
                        }
                    }
                }
                else if (exist == NeedsToExistEnum.JOB_STATUS)
                {
                    // A JOB_STATUS tab is added now when job queue data is present, dropped
                    // without a subscription when the data is unsupported, and otherwise parked
                    // like a bidi tab.
                    BidiUtility.JobQueueStatus statusOfJobQueueData = _uiServices.GetBidiUtility().JobQueueDataStatus;

                    if( statusOfJobQueueData == BidiUtility.JobQueueStatus.HAS_JOB_QUEUE_DATA )
                    {
                        _childMolecules.Add(child);
                    }
                    else if( statusOfJobQueueData != BidiUtility.JobQueueStatus.JOB_QUEUE_DATA_UNSUPPORTED )
                    {
                        // only subscribe to bidi job queue data if child molecule needs to be removed
                        _uiServices.GetBidiUtility().JobQueueDataChanged += TabMolecule_JobStatusChanged;
                        _jobStatusTabs.Add(child);

                        if(_data.StatusStrategy == TabStatusStrategy.DISABLE_IF_NOT_PRESENT)
                        {
                            child.IsTabEnabled = false;
                            _childMolecules.Add(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Listens to job queue data change event from device
        /// Ensures that if has job queue - add the tab
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">task</param>
        private void TabMolecule_JobStatusChanged(object sender, EventArgs e)
        {
            // Ignores every change until job queue data is present, then unsubscribes so the
            // parked tabs are handled only once.
            if( _uiServices.GetBidiUtility().JobQueueDataStatus == BidiUtility.JobQueueStatus.HAS_JOB_QUEUE_DATA )
            {
                _uiServices.GetBidiUtility().JobQueueDataChanged -= TabMolecule_JobStatusChanged;

                if (_data.StatusStrategy == TabStatusStrategy.DISABLE_IF_NOT_PRESENT)
                {
                    // Before BuildUI the disabled tabs are already children, so setting the flag
                    // lets BuildUI add them enabled; after BuildUI they are already on the tile
                    // and only need enabling there.
                    if (_tile == null) // Voyager
                    {
                        foreach (TabItemMolecule tabItemMolecule in _jobStatusTabs)
                        {
                            tabItemMolecule.IsTabEnabled = true;
                        }
                    }
                    else  // cetus/hydra
                    {
                        foreach (TabItemMolecule tabItemMolecule in _jobStatusTabs)
                        {
                            _tile.EnableTab(tabItemMolecule.GetTabItem(), true);
                        }
                    }
                }
                else
                {
                    // Tabs parked under any other strategy were never children. Before BuildUI
                    // they are only added to the children and BuildUI builds them. After BuildUI,
                    // each is built and appended to both the tile and the children, keeping
                    // indexes aligned. The new tabs go at the end rather than in TabData order.
                    if (_tile == null)
                    {
                        foreach (TabItemMolecule tabItemMolecule in _jobStatusTabs)
                        {
                            tabItemMolecule.IsTabEnabled = true;
                            _childMolecules.Add(tabItemMolecule);
                        }
                    }
                    else
                    {
                        foreach (TabItemMolecule tabItemMolecule in _jobStatusTabs)
                        {
                            tabItemMolecule.BuildUI();
                            _tile.AddTab(tabItemMolecule.GetTabItem(), tabItemMolecule.IsTabEnabled);
                            _childMolecules.Add(tabItemMolecule);
                        }
                    }
                }
                
                // Emptying the list tells OnDispose there is no subscription left to remove.
                _jobStatusTabs.Clear();
            }
        }
        
        /// <summary>
        /// Listens to device status date (bidi) change event from device
        /// Ensures that if in external integration mode - add the tab
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">task</param>
        private void TabMolecule_DeviceStatusDataChanged(object sender, EventArgs e)
        {
            // Same flow as TabMolecule_JobStatusChanged, but the trigger is the operation mode
            // reading as external services, checked again on each event.
            using (OptionFeatureRefClr operationModeFeature =
                _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.OperationMode))
                as OptionFeatureRefClr)
            {
                ValueEnum currentOperationMode =
                    operationModeFeature.GetCurrentOptionValue(ValueEnum.CurrentValue);

                if (currentOperationMode == ValueEnum.ExternalServicesOperationMode)
                {
                    _uiServices.GetBidiUtility().DeviceStatusDataChanged -=
                        TabMolecule_DeviceStatusDataChanged;

                    if (_data.StatusStrategy == TabStatusStrategy.DISABLE_IF_NOT_PRESENT)
                    {
                        if (_tile == null) // Voyager
                        {
                            foreach (TabItemMolecule tabItemMolecule in _bidiTabs)
                            {
                                tabItemMolecule.IsTabEnabled = true;
                            }
                        }
                        else // cetus/hydra
                        {
                            foreach (TabItemMolecule tabItemMolecule in _bidiTabs)
                            {
                                _tile.EnableTab(tabItemMolecule.GetTabItem(), true);
                            }
                        }
                    }
                    else
                    {
                        // Unlike the job status handler, this branch does not set IsTabEnabled;
                        // parked tabs are disabled only under DISABLE_IF_NOT_PRESENT, which takes
                        // the other branch.
                        if (_tile == null)
                        {
                            foreach (TabItemMolecule tabItemMolecule in _bidiTabs)
                            {
                                _childMolecules.Add(tabItemMolecule);
                            }
                        }
                        else
                        {
                            foreach (TabItemMolecule tabItemMolecule in _bidiTabs)
                            {
                                tabItemMolecule.BuildUI();
                                _tile.AddTab(tabItemMolecule.GetTabItem(), tabItemMolecule.IsTabEnabled);
                                _childMolecules.Add(tabItemMolecule);
                            }
                        }
                    }
                    
                    _bidiTabs.Clear();
                }
            }
        }

        private void PushExecutionContextForTab(int tabToPush)
        {
        }

        private void PopExecutionContextForTab()
        {
        }
        
        /// <summary>
        /// Acts only when the tab at _currentTab is an AccountingTabItemMolecule whose IsValidTab
        /// returns false. It then marks the routed event handled, deselects the sender TabItem and
        /// moves focus to that item's parent. This expects the sender to be a WPF TabItem and e to
        /// be RoutedEventArgs.
        /// </summary>
        private void ValidateTab(object sender, EventArgs e)
        {
            AccountingTabItemMolecule currentTab = _childMolecules[_currentTab] as AccountingTabItemMolecule;

            if (currentTab != null && !currentTab.IsValidTab())
            {
                ((RoutedEventArgs)e).Handled = true;
                TabItem tab = (TabItem)sender;
                tab.IsSelected = false;
                UIElement parent = tab.Parent as UIElement;
                parent.Focus();
            }
        }

        private void TabSelectionChanged(object sender, EventArgs e)
        {
            // Reporting the index already held is ignored; otherwise the old tab is deactivated
            // before _currentTab moves and the new tab is activated.
            int nTab = _tile.GetSelectedTabIndex();
            if (nTab == _currentTab)
            {
                // Ignore selections changed to what we already are at 
                return;
            }

            if (_currentTab != -1)
            {
                TabItemMolecule tabItemM = _childMolecules[_currentTab] as TabItemMolecule;
                if (tabItemM != null)
                {
                    tabItemM.Deactivate();
                }
                
                PopExecutionContextForTab();
            }

            _currentTab = nTab;

            // If the tile reports -1, no tab is activated, and Activate and Deactivate stay no-ops
            // until another selection arrives.
            if (_currentTab != -1)
            {
                TabItemMolecule tabItem = _childMolecules[_currentTab] as TabItemMolecule;

                PopExecutionContextForTab();
                PushExecutionContextForTab(_currentTab);

                tabItem.Activate();

                // Saving the container id lets BuildUI, which reads it back through
                // GetCurrentTabId, start on this tab next time.
                if (_data.TrackCurrentTabId)
                {
                    _uiServices.GetContextTracker().SetCurrentTabId(tabItem.GetTabItem().GetContainerId());
                }
            }
        }

        public override List<ITile> GetTiles()
        {
            // Forces BuildUI, so the returned list always holds the single tile.
            BuildUI();

            List<ITile> listOfTiles = new List<ITile>();
            listOfTiles.Add(_tile);
            
            return listOfTiles;
        }

        protected override void OnDispose()
        {
            // The listeners ConstructTabs left waiting for data (its lists hold their tabs until
            // the data arrives) and those BuildUI added with the tile.
            if (_bidiTabs.Count > 0)
            {
                // A non-empty list means the handler has not yet found its data and unsubscribed
                // itself.
                _uiServices.GetBidiUtility().DeviceStatusDataChanged -= TabMolecule_DeviceStatusDataChanged;
            }
            if (_jobStatusTabs.Count > 0)
            {
                _uiServices.GetBidiUtility().JobQueueDataChanged -= TabMolecule_JobStatusChanged;
            }
            // Tile events and the state listener exist only if BuildUI created the tile, which
            // matches where they were added.
            if (_tile != null)
            {
                _tile.TabSelectionChanged -= TabSelectionChanged;
                _tile.ValidateTab -= ValidateTab;

                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().RemoveListener(_data.StateId, this);
                }
            }

            foreach (IMolecule child in _childMolecules)
            {
                child.Dispose();
            }
            
            PopExecutionContextForTab();
        }
    }
}
