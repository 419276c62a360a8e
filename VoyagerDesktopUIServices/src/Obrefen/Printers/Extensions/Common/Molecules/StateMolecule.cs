using System.Collections.Generic;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Has no tile; it only follows a state id so commands can re-check whether they may run.
    /// </summary>
    class StateMolecule : MoleculeBase
    {
        private string _stateId;
        public StateMolecule(string stateId,IUIServices uiServices)
            : base(uiServices)
        {
            _stateId = stateId;
        }

        public override NeedsToExistEnum NeedsToExist() { return NeedsToExistEnum.CONDITIONAL; }

        public override void BuildUI()
        {
            // Called from every GetTiles, so the listener is added each time tiles are requested.
            _uiServices.GetStateManager().AddListener(_stateId, this);
        }

        public override void Activate()
        {
            OnStateChanged(_stateId, _uiServices.GetStateManager().GetStateForId(_stateId));
        }

        public override void Deactivate()
        {
        }

        //This is invoked by the state manager.
        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            //![IMPORTANT] DO NOT CHECK THE EVENT ID.
            //for code cleanness the better would be to use an integer.
            //in BPS they decided for CLASS / Instance id to be a string. We can cast to integer
            //but we do not know for sure that the string will be always numeric.. 

            //Fire the property changed event.
            base.OnStateChanged(stateId, eState);

            // Makes WPF re-query CanExecute on commands, so buttons that depend on this state
            // update.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// This method validates the state of the tile that is hosted in the molecule. If method returns true, this indicates
        /// that the molecule is valid.
        /// </summary>
        /// <returns>Indicates if molecule is in error state</returns>
        public override bool IsValid()
        {
            // Only the INVALID state counts as invalid; every other state passes.
            return (_uiServices.GetStateManager().GetStateForId(_stateId) != StateEnum.INVALID);
        }

        public override List<ITile> GetTiles()
        {
            BuildUI();


            List<ITile> tiles = new List<ITile>();

            // Always empty, as this molecule has nothing to display.
            return tiles;
        }

        protected override void OnDispose()
        {
        }
    }
}
