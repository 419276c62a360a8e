using System.Collections.Generic;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;

using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Hosts a static image tile with no feature binding; only state and read-only flags change it.
    /// </summary>
    class ImageMolecule : MoleculeBase
    {
        private ImageMoleculeData _data;
        private IImageTile _tile;

        public ImageMolecule(ImageMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
        }


        /// <summary>
        /// The listener is added only when the tile is first created, so repeated GetTiles calls do
        /// not register it again.
        /// </summary>
        public override void BuildUI()
        {
            if (_tile == null)
            {
                IVDPresentationProvider vdPP = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = vdPP.CreateImageTile(_data, _uiServices);


                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        /// <summary>
        /// Activate runs only after BuildUI, since _tile is used here without a null check.
        /// </summary>
        public override void Activate()
        {
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
                return;
            }

            if (IsReadOnly())
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
        }

        public override void Deactivate()
        {
        }



        /// <summary>
        /// CONDITIONAL because there is no feature to check, so the molecule cannot decide this for
        /// itself.
        /// </summary>
        public override NeedsToExistEnum NeedsToExist() { return NeedsToExistEnum.CONDITIONAL; }

        //This is invoked by the state manager.
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            //![IMPORTANT] DO NOT CHECK THE EVENT ID.
            //for code cleanness the better would be to use an integer.
            //in BPS they decided for CLASS / Instance id to be a string. We can cast to integer
            //but we do not know for sure that the string will be always numeric.. 

            //Fire the property changed event.
            base.OnStateChanged(stateId, eState);

            // DISABLED greys the tile out but keeps it on screen.
            if (eState == StateEnum.DISABLED)
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
                return;
                //If a molecule is disabled MANUALLY, a GREY box near the label should be displayed.
            }
            else if (eState == StateEnum.HIDDEN)
            {
                //Default PF1 helper for setting IsEnabled / IsHidden flags 
                //REASON: The flags are independant in the way that the tile can be enabled and hidden,
                //        disabled and visible or disbled and hidden.
                _tile.IsEnabled = true;
                _tile.IsHidden = true;
                return;
            }
            else
            {
                // Read-only beats the normal state, disabling the tile while leaving it visible.
                if (IsReadOnly())
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                    return;
                }
                else
                {
                    //Default PF1 helper for setting IsEnabled / IsHidden flags 
                    //REASON: The flags are independant in the way that the tile can be enabled and hidden,
                    //        disabled and visible or disbled and hidden.
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                }
            }
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();


            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);

            return tiles;
        }

    }
}
