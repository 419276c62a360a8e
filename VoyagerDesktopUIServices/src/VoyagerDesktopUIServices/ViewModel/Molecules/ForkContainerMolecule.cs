using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    /// <summary>
    /// Fork Container molecule is a way to do conditional inclusion of other molecule containers
    /// featureFork compares against a certain feature and creates child containers based on the list of enum values 
    /// stated in the metadata. this only works for featureFork ="true"
    /// actionFork compares against certain action and creates child containers based on the action params stated in the 
    /// metadata. this only works for actionFork="true"
    /// </summary>
    /// <example>
    /// <Molecule type="ForkContainerMolecule">
        /// <Data>
        ///     <Option feature="FEAT_BINDER_SUPPORTED_VALUES" featureFork="true"/>
        ///     <Action request="CUSTOM_REQUEST_FOR_FORK" actionFork="true"/>
        /// </Data>
        /// <Fork enumValue="STAPLE_LEFT">
        ///     <Container id="CONTAINER-WITH-BINT" />
        /// </Fork>
        /// <Fork enumValue="STAPLE_TOP">
        ///     <Container id="CONTAINER-WITH-BINT" />
        /// </Fork>
        /// <Fork enumValue="BOOK">
        ///     <Container id="CONTAINER-WITHOUT-BINT" />
        /// </Fork>
     /// </Molecule>
    /// </example>
    internal class ForkContainerMolecule : MoleculeBase, IActionTaker
    {
        #region Protected Methods

        /// <summary>
        /// Overriden from base class to expose all the child containers in a single list of tiles so that 
        /// Parent UI Cluster does not have to iterate through sub-containers
        /// </summary>
        /// <returns>List of tiles</returns>
        public override List<ITile> GetTiles()
        {
            // Tiles are built on the first call only, since BuildUI pairs each key with a fresh tile from
            // the presentation provider.
            if (!_isInitialized)
            {
                BuildUI();
            }
            List<ITile> listOfTiles = new List<ITile>();
            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                listOfTiles.Add(childContainerTileAndMoleculeContainer.Value.Item1);
            }
            return listOfTiles;
        }

        #endregion Protected Methods

        #region Public Methods

        #region From IActionTaker

        /// <summary>
        /// Interface method through which action is taken
        /// </summary>
        /// <param name="actionData">Action Data</param>
        /// <returns></returns>
        public bool TakeAction(ActionData actionData)
        {
            // The param is stored first so that a later Activate can show the same child container
            // again.
            UpdateVisibleChildContainer(_lastActionParam = actionData.Param.ToString());
            return true;
        }

        #endregion

        #endregion

        #region Private members

        /// <summary>
        /// Dictionary that contains child tiles and containers.
        /// Dictionary Key is the actual value when comparing with feature or action. 
        /// eg: if the comparison is with a feature on sections, key is the section direction
        /// </summary>
        private Dictionary<string,Tuple<IChildContainerTile, MoleculeContainer>> _childTilesAndContainers = new Dictionary<string, Tuple<IChildContainerTile, MoleculeContainer>>();

        /// <summary>
        /// Data coming from metadata
        /// </summary>
        private ForkContainerMoleculeData _data;

        /// <summary>
        /// Binding continaing the fork value the molecule is switching on
        /// </summary>
        private OptionFeatureDataBinding _forkDataBinding;

        /// <summary>
        /// String representing the last action param provided
        /// </summary>
        private string _lastActionParam;

        /// <summary>
        /// Check if the BuildUI is already called
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Public Constructor

        /// <summary>
        /// Constructor that creates tiles and containers, and a data binding when the feature exists
        /// </summary>
        /// <param name="data"></param>
        /// <param name="uiServices"></param>
        public ForkContainerMolecule(ForkContainerMoleculeData data, IUIServices uiServices) : base(uiServices)
        {
            _data = data;

            // A feature fork listens for value changes on the binding; an action fork registers
            // for the request instead and starts from the param in the metadata.
            if (_data.Type == ForkContainerMoleculeData.ForkType.FEATURE)
            {
                _forkDataBinding = new OptionFeatureDataBinding(_data.Feature, null, uiServices);
                _forkDataBinding.PropertyChanged += OnFeatureValueChanged;
            }
            else
            {
                _uiServices.GetActionCenter().RegisterActionTaker(_data.Action.Request, this);
                _lastActionParam = _data.Action.Param.ToString();
            }
            // Child containers are created here with a null tile; BuildUI fills in the tile for
            // each key later.
            ConstructChildContainers();
        }

        #endregion

        /// <summary>
        /// Overriden from base molecule so that IsValid can be introduced. When isValid returns false, View
        /// won't be able to move to the next view
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // Only a feature fork checks a child here, and only the child matching the current
            // value.
            if (_forkDataBinding != null)  // for action fork, the validity of the molecule lies within childcontainers
            {
                string forkValue = _forkDataBinding.CurrentValue.ToString();
                // Before BuildUI the children have no presentation yet, so the molecule counts as
                // valid.
                if (!_isInitialized) return true;
                Tuple<IChildContainerTile, MoleculeContainer> childTilesAndContainer = null;
                bool success = _childTilesAndContainers.TryGetValue(forkValue, out childTilesAndContainer);
                // A value with no child container, for example an unsupported enum value, counts
                // as valid.
                if (success)
                {
                    return childTilesAndContainer.Item2.IsValid();        
                }
            }
            return true;
        }

        #region Virtual method overrides


        /// <summary>
        /// This function will build the sub-containters based on the data coming from metadata.
        /// featureFork = true, creates tiles and subcontainers based on the comparison against a feature
        /// actionFork = true, creates tiles and subcontainers based on the comparison against a action param
        /// </summary>
        public override void BuildUI()
        {
            // Runs the same fork filter as ConstructChildContainers so every key found here
            // already exists in the dictionary.
            IVDPresentationProvider presentationProvider = (_uiServices.GetPresentationProvider() as IVDPresentationProvider);
            foreach (ForkData forkDataItem in _data.ForkDataItems)
            {
                if (IsForkNeeded(forkDataItem))
                {
                    IChildContainerTile tile = presentationProvider.CreateChildContainer(forkDataItem.ContainerId, _uiServices);
                    string childContainerKey = GetKey(forkDataItem);

                    // Create the tile and molecule container with the correct order
                    Tuple<IChildContainerTile, MoleculeContainer> childTileAndContainer;
                    // The container built in the constructor is kept and only its tile is
                    // replaced, so a repeated call swaps in a new tile while reusing the
                    // container.
                    _childTilesAndContainers.TryGetValue(childContainerKey, out childTileAndContainer);
                    // Removing and re-adding the key replaces the tuple, since a tuple's items
                    // cannot be changed after creation.
                    _childTilesAndContainers.Remove(childContainerKey);
                    Tuple<IChildContainerTile, MoleculeContainer> childTileAndContainerOrdered = new Tuple<IChildContainerTile, MoleculeContainer>(tile, childTileAndContainer.Item2);
                    _childTilesAndContainers.Add(childContainerKey, childTileAndContainerOrdered);
                }
            }

            if (_data.StateId != null)
            {
                _uiServices.GetStateManager().AddListener(_data.StateId, this); // Listen for state changes
            }

            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                // Passing false leaves the containers without children until one becomes the
                // visible one.
                childContainerTileAndMoleculeContainer.Value.Item2.InitializeContainerPresentation(false); // only the active container will have children added to it. 
            }
            // From here on UpdateVisibleChildContainer and IsValid act on the children instead of
            // returning early.
            _isInitialized = true;
        }

        /// <summary>
        /// when a leaf becomes active, we need to select the 1st subcontainer and show that to 
        /// the user
        /// </summary>
        public override void Activate()
        {
            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                childContainerTileAndMoleculeContainer.Value.Item2.Activate(false);  // only the active container will have children activated. You can make this false to get children of all containers always active.
            }
            // The visible child is chosen from the live feature value or from the last action
            // param, as stated by the fork type.
            if (_data.Type == ForkContainerMoleculeData.ForkType.FEATURE)
            {
                // For a feature fork the binding is always set in the constructor, so the null
                // check below is always true here.
                UpdateVisibleChildContainer(_forkDataBinding.CurrentValue.ToString());
                if (_forkDataBinding != null)
                {
                    _forkDataBinding.Activate();
                }
            }
            else
            {
                UpdateVisibleChildContainer(_lastActionParam);
            }
        }

        /// <summary>
        /// when the leaf becomes inactive, we need to de-activate the children
        /// </summary>
        public override void Deactivate()
        {
            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                childContainerTileAndMoleculeContainer.Value.Item2.Deactivate();
            }
            if (_forkDataBinding != null)
            {
                _forkDataBinding.Deactivate();
            }
        }

        /// <summary>
        /// In the case a state id is defined in the data, this function will be used to perform any necessary actions
        /// </summary>
        /// <param name="stateId">the state id passed during the state change notification</param>
        /// <param name="eState">the new state for the state id</param>
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            throw new NotImplementedException("See Dana if you need to change the state of a ForkContainerMolecule");
        }

        /// <summary>
        /// When featureFork = true, This container will not exist when the feature that the container is 
        /// forking against is not supported. When featureFork = false, This always exists
        /// </summary>
        /// <returns></returns>
        public override NeedsToExistEnum NeedsToExist()
        {
            // Only a feature fork can disappear: when the feature is unsupported or no child
            // container holds any molecule.
            if (_data.Feature != null)
            {
                if (_uiServices.GetFeatureManagerProvider().IsSupported(_data.Feature) == true)
                {
                    bool isAtleastOneChildContainerAvaliable = false;
                    foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
                    {
                        if (childContainerTileAndMoleculeContainer.Value.Item2.AllMolecules.Count > 0)
                        {
                            isAtleastOneChildContainerAvaliable = true;
                        }
                    }
                    if (isAtleastOneChildContainerAvaliable == true)
                    {
                        return NeedsToExistEnum.YES;
                    }
                    else
                    {
                        return NeedsToExistEnum.NO;
                    }
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            else
            {
                return NeedsToExistEnum.YES;
            }
        }

        #endregion

        /// <summary>
        /// This function creates subcontainers based on the 1)forks in the data and 2)if the comparison needs a fork.
        /// Should be called in the constructor
        /// </summary>
        private void ConstructChildContainers()
        {
            foreach (ForkData forkDataItem in _data.ForkDataItems)
            {
                if (IsForkNeeded(forkDataItem))
                {
                    MoleculeContainer childMoleculeContainer = _uiServices.BuildContainer(forkDataItem.ContainerId);
                    _childTilesAndContainers.Add(GetKey(forkDataItem), new Tuple<IChildContainerTile, MoleculeContainer>(null, childMoleculeContainer));
                }
            }
        }

        /// <summary>
        /// Function that returns true if a subcontainer needs to be created/processed based on the type of the fork
        /// </summary>
        /// <param name="forkData">the forkdata object from metadata</param>
        /// <returns>true if a subcontainer needs to be created/processed</returns>
        private bool IsForkNeeded(ForkData forkData)
        {
            if (_data.Type == ForkContainerMoleculeData.ForkType.ACTION)
            {
                return true;
            }
            // For a feature fork, only enum values the binding supports get a child container.
            return _forkDataBinding.IsValueSupported(forkData.ValueEnum);
        }

        /// <summary>
        /// Key is based on the type of the fork
        /// </summary>
        /// <param name="fork"></param>
        /// <returns></returns>
        private string GetKey(ForkData fork)
        {
            // Action forks key by the action param string and feature forks by the enum value as
            // text, matching the strings passed to UpdateVisibleChildContainer.
            if (_data.Type == ForkContainerMoleculeData.ForkType.ACTION)
            {
                return fork.ActionParam;
            }
            else
            {
                return fork.ValueEnum.ToString();
            }
        }

        /// <summary>
        /// This event will be fired when there is a change in the feature value the molecule forks against to.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFeatureValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the binding do not change which child is shown.
            if (e.PropertyName == "CurrentValue") // Only update the UI if this binding says we need to
            {
                string newChildContainerCurrentValue = _forkDataBinding.CurrentValue.ToString();
                UpdateVisibleChildContainer(newChildContainerCurrentValue);
            }
        }

        /// <summary>
        /// This function will hide the other child containers and make the container of the current command visible
        /// </summary>
        /// <param name="key">Key of the tile and container to be set visible</param>
        private void UpdateVisibleChildContainer(string key)
        {
            // Calls before BuildUI are ignored; Activate shows the right child later.
            if (!_isInitialized)
            {
                return;
            }

            // An unknown key leaves the current visibility unchanged rather than hiding every
            // child.
            if (!_childTilesAndContainers.ContainsKey(key))
            {
                return;
            }

            // Exactly one child is shown and all others are hidden.
            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                // Display the selected Molecule Container
                if (childContainerTileAndMoleculeContainer.Key == key)
                {
                    childContainerTileAndMoleculeContainer.Value.Item2.TileContainer.IsHidden = false;
                }
                else
                {
                    childContainerTileAndMoleculeContainer.Value.Item2.TileContainer.IsHidden = true;      // hides other child containers
                }
            }
        }

        protected override void OnDispose()
        {
            IVDPresentationProvider presentationProvider = (_uiServices.GetPresentationProvider() as IVDPresentationProvider);

            // Each child is removed from the presentation provider and from the UI services by its
            // container id.
            foreach (var childContainerTileAndMoleculeContainer in _childTilesAndContainers)
            {
                String id = childContainerTileAndMoleculeContainer.Value.Item2.GetContainerId();
                presentationProvider.RemoveChildContainer(id);
                _uiServices.DeleteMoleculeContainer(id);
            }

            if (_forkDataBinding != null)
            {
                _forkDataBinding.Dispose();
            }
        }
    }
}
