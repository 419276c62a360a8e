/*
 * Declares a state manager keyed by string state ids. State rules are registered against feature
 * lists, to always run, as insert rules or as exception rules; listeners are added and removed per
 * id, and states are read or set as StateEnum.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IStateManager
    {
        void InitializeState();
        void AddStateRule(IStateRule stateRule, List<CoreInterop.FeatureIdentifierClr> oFeatureIdentifierClrs);

        void AddStateRuleToAlwaysExecute(IStateRule rule);

        void AddInsertStateRule(IStateRule rule);

        void AddExceptionStateRule(IStateRule rule);

        void AddListener(string stateId, IStateChangeListener listener);

        void RemoveListener(string stateId, IStateChangeListener listener);

        StateEnum GetStateForId(string stateId);

        void SetStateForId(string stateId, StateEnum eState);
    }
}
