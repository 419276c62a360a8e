using System.Collections.Generic;
using System.ComponentModel;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Base of all molecules. A molecule is built from its molecule data, binds the features it
    /// shows, supplies its tiles to the container and follows the state of its state id.
    /// Whoever creates a molecule disposes it; OnDispose releases what the molecule holds.
    /// </summary>
    public abstract class MoleculeBase : IMolecule, IStateChangeListener, INotifyPropertyChanged
    {
        /// <summary>
        /// Whether a molecule has content to show. CONDITIONAL, BIDI and JOB_STATUS molecules are
        /// kept and decide later (from state, bidi data or job status); NO molecules are dropped.
        /// </summary>
        public enum NeedsToExistEnum
        {
            YES,
            NO,
            CONDITIONAL,
            BIDI,
            JOB_STATUS,
            NOT_IF_RESTRICTED
        }

        protected IUIServices _uiServices;
        protected bool _IsActivated;

        /// <summary>
        /// Last state the state manager reported for this molecule.
        /// </summary>
        protected StateEnum _currentState = StateEnum.UNRESTRICTED;

        private bool _disposed;

        protected MoleculeBase(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void BuildUI()
        {
        }

        public virtual List<ITile> GetTiles()
        {
            return new List<ITile>();
        }

        public virtual NeedsToExistEnum NeedsToExist()
        {
            return NeedsToExistEnum.YES;
        }

        public virtual bool IsValid()
        {
            return true;
        }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// Remembers the state; molecules call this first, then update their tiles.
        /// </summary>
        public virtual void OnStateChanged(string stateId, StateEnum eState)
        {
            _currentState = eState;
        }

        /// <summary>
        /// Overridden to release bindings, tiles and child containers.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                OnDispose();
            }
        }

        /// <summary>
        /// True when the settings are shown read only (for example a second instance of the
        /// queue settings); molecules then show their tiles disabled.
        /// </summary>
        protected bool IsReadOnly()
        {
            VoyagerDesktopUIServices.ViewModel.UIServices uiServices = _uiServices as VoyagerDesktopUIServices.ViewModel.UIServices;
            return uiServices != null && uiServices.ReadOnlyMode;
        }

        /// <summary>
        /// Gives the state id the suffix of the special-page context the molecule is built in,
        /// the way the state rules name their context rules: "-cover-front", "-cover-back",
        /// "-insert-sheet-&lt;index&gt;" and "-page-overrides-&lt;index&gt;". Other contexts keep the id.
        /// </summary>
        protected string AdjustStateIdWithContext(FeatureEnum eContextFeature, string stateId, uint index)
        {
            if (stateId == null)
            {
                return null;
            }
            if (eContextFeature == FeatureEnum.VOYAGER_FEATURE_FRONT_COVER || eContextFeature == FeatureEnum.FR_COVERS_FULL_FRONT)
            {
                return stateId + "-cover-front";
            }
            if (eContextFeature == FeatureEnum.VOYAGER_FEATURE_BACK_COVER || eContextFeature == FeatureEnum.FR_COVERS_FULL_BACK)
            {
                return stateId + "-cover-back";
            }
            if (eContextFeature == FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET || eContextFeature == FeatureEnum.FR_INSERT_SHEET)
            {
                return stateId + "-insert-sheet-" + index;
            }
            if (eContextFeature == FeatureEnum.VOYAGER_FEATURE_SP || eContextFeature == FeatureEnum.FR_PAGE_OVERRIDES)
            {
                return stateId + "-page-overrides-" + index;
            }
            return stateId;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
