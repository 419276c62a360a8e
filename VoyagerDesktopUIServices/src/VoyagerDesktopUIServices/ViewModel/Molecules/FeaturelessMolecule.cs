/*
 * A molecule with a single tile and no feature data binding, so activation does nothing and
 * whether it exists depends on its presentation type. The tile is created lazily on the first
 * BuildUI or GetTiles call. Only then is the molecule registered as a listener for its state id,
 * whose changes hide or show the tile.
 */
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    internal class FeaturelessMolecule : MoleculeBase
    {
        private ITile _tile = null;
        private FeaturelessMoleculeData _data;

        public FeaturelessMolecule(FeaturelessMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
        }

        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = presentationProvider.CreateFeaturelessTile(_data, _uiServices);
                // Registering only after the tile exists means callbacks from the state manager
                // never find _tile null.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            // Job-queue and extended-status presentations report JOB_STATUS and BIDI, which a
            // composite parent ranks above CONDITIONAL. Any other presentation takes the base
            // answer.
            if (_data.Presentation == FeaturelessMoleculeData.PresentationType.JOB_QUEUE)
            {
                return NeedsToExistEnum.JOB_STATUS;
            }
            else if (_data.Presentation == FeaturelessMoleculeData.PresentationType.EXTENDED_STATUS)
            {
                return NeedsToExistEnum.BIDI;
            }

            return base.NeedsToExist();
        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);
            // Only HIDDEN hides the tile, every other state shows it, and the enabled flag is
            // never touched.
            if (eState == StateEnum.HIDDEN)
            {
                _tile.IsHidden = true;
            }
            else
            {
                _tile.IsHidden = false;
            }
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();
            return new List<ITile>() { _tile };
        }
    }
}
