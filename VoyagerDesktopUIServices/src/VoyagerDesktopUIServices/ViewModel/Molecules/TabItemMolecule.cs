using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

using System;
using System.Collections.Generic;

using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    #region TabItemMolecule
    /// <summary>
    /// Tab of the dialog. Its children come from a molecule container built in the constructor and
    /// owned here.
    /// </summary>
    internal class TabItemMolecule : CompositeMolecule
    {
        #region Private Members

        // Construction

        TabData _data; // Original data fed into constructor

        // State
        ITabItem _tabItem; // UI component

    
        private MoleculeContainer _moleculeContainer;

        /// <summary>
        /// Guards against activating twice, so the help context and the tab action run once per
        /// activation.
        /// </summary>
        bool _isActive = false;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data (what to show)</param>
        /// <param name="uiServices">Services for implementation</param>
        public TabItemMolecule(TabData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            // The container is built before anything else uses it; Activate, Deactivate and
            // OnDispose all call into it.
            ConstructChildMolecules();
            IsTabEnabled = true;
        }
        #endregion

        // Set for each tab upstream
        public Boolean IsTabEnabled { get; set; }


        #region Overriden Methods

        /// <summary>
        /// Create the Tabs UI - This creates the SummaryTile.
        /// </summary>
        public override void BuildUI()
        {
            // If not done already........
            if (_tabItem == null)
            {
                // Create tab using tile - is added to the TabControl parent here
                IVDPresentationProvider ui = _uiServices.GetPresentationProvider() as IVDPresentationProvider;

                _tabItem = ui.CreateTabItem(_data, _uiServices);
            }
        }

        /// <summary>
        /// Activates this object.
        /// </summary>
        public override void Activate()
        {
            // Only activate once
            if (_isActive)
                return;

            // Set help context id in context tracker
            IVDUIServices vdUIServices = _uiServices as IVDUIServices;
            string helpId = vdUIServices.GetHelpIdForContainer(_data.ContainerId);
            // The help context is set only when the container has a non-empty help id.
            if (helpId != null && helpId != "")
            {
                vdUIServices.GetContextTracker().SetHelpContext(_data.ContainerId);
            }

            // Pre-activate the children ahead of time.

            _moleculeContainer.Activate(false);
            // if we specified an action, trigger it now
            if (_data.Action != null)
            {
                // The tab action runs after the children are activated, so it sees them active.
                _uiServices.GetActionCenter().TakeAction(_data.Action);
            }

            // Indicate we have been activated
            _isActive = true;
        }

        /// <summary>
        /// Deactivates this object.
        /// </summary>
        public override void Deactivate()
        {
            // Pre-deactivate the children ahead of time
            _moleculeContainer.Deactivate();

            // Set activated flag
            _isActive = false;
        }

        #endregion
        /// <summary>
        /// get the current state molecule, i.e. tab item
        /// </summary>
        /// <returns></returns>
        public ITabItem GetTabItem()
        {
            return _tabItem;
        }
        #region Private Helper Methods
        /// <summary>
        /// This method instantiates the child molecules.
        /// </summary>
        private void ConstructChildMolecules()
        {
            _moleculeContainer = _uiServices.BuildContainer(_data.ContainerId);

        }
        /// <summary>
        /// Function to get the child moleule
        /// </summary>
        /// <returns>List of child molecules.</returns>
        protected override List<IMolecule> GetChildMolecules()
        {
            // Children are looked up by the possibly suffixed id, which can differ from the
            // container built in the constructor from the plain ContainerId.
            return _uiServices.GetMoleculeContainer(GetContainerId()).AllMolecules;
        }


        /// <summary>
        /// Function to get the appropriate containerId. As of now this function is used for UI Mode Handling only.
        ///     If there is no handling required it will return the original id. Otherwise a new id will be returned
        /// </summary>
        /// <returns></returns>
        protected string GetContainerId()
        {
            // Example: ContainerId "X" with suffix "Y" gives "XY"; an empty suffix leaves the
            // original id.
            return _data.ContainerId + ((_uiServices.GetPresentationProvider() as IVDPresentationProvider).GetSpecialPageSuffix(_data.Context));

        }

        /// <summary>
        /// Function to return the List of ITile.
        /// </summary>
        /// <returns>List of ITile.</returns>
        public override List<ITile> GetTiles()
        {
            BuildUI();

            // TabItemMolecule tile is the content - so is not required if it's a tab
            List<ITile> theList = new List<ITile>();

            // Always empty; BuildUI is still called so the tab item exists.
            return theList;
        }
        #endregion

        #region Overridden MoleculeBase members

        /// <summary>
        /// Function to dispose Molucule objects
        /// </summary>
        protected override void OnDispose()
        {
            // Null only if construction failed before the container was built.
            if (_moleculeContainer != null)
            {
                _moleculeContainer.Dispose();
            }
        }

        #endregion
    }
    #endregion
}
