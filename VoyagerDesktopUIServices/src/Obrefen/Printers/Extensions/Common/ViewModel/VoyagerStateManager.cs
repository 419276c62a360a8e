/*
 * Rules come in through the Add methods and are indexed twice: by state id, for evaluation, and by
 * feature key, to know which ids a feature change touches. The first rule seen for a feature
 * subscribes one handler to that feature's manager, so later value or restriction changes flow
 * through OnFeatureChanged and UpdateState into SetState. SetState stores the state in _states and
 * calls the id's listeners only when it differs. GetStateForId reads the stored state, creates
 * page rules from templates on demand, and otherwise returns UNRESTRICTED. Rules must be added
 * before InitializeState, and Dispose detaches the feature handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CoreInterop;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    /// <summary>
    /// Works out the state (enabled, disabled, hidden, ...) of every state id from the state
    /// rules that VoyagerXmlStateRuleReader reads, and tells the listeners of a state id when its
    /// state changes. A rule is evaluated again whenever one of its features changes value or
    /// restriction; always-execute rules on every change. Insert and exception rules are
    /// templates: the rule for one insert or exception page ("&lt;id&gt;-insert-sheet-&lt;index&gt;",
    /// "&lt;id&gt;-page-overrides-&lt;index&gt;") is made from them when its state is first asked for.
    /// States set with SetStateForId stand until a rule for that id changes them.
    /// </summary>
    public class VoyagerStateManager : IStateManager, IDisposable
    {
        /// <summary>
        /// When several rules give a state to one id, the first of these wins.
        /// </summary>
        private static readonly StateEnum[] _statePriority = new StateEnum[]
        {
            StateEnum.HIDDEN, StateEnum.DISABLED, StateEnum.REQUIRED, StateEnum.INVALID, StateEnum.SYNCED, StateEnum.ENABLED
        };

        private readonly IDataModelManager _dataModelManager;
        private readonly IFeatureManagerProvider _featureManagerProvider;

        /// <summary>
        /// Keyed by rule.StateId; a list exists only once a rule is added, which UpdateState relies
        /// on when it indexes this dictionary directly.
        /// </summary>
        private readonly Dictionary<string, List<IStateRule>> _rulesByStateId = new Dictionary<string, List<IStateRule>>();
        /// <summary>
        /// Keyed by FeatureIdentifierClr.ToString(); one rule appears under every feature it was
        /// added with.
        /// </summary>
        private readonly Dictionary<string, List<IStateRule>> _rulesByFeature = new Dictionary<string, List<IStateRule>>();
        private readonly List<IStateRule> _alwaysExecuteRules = new List<IStateRule>();
        private readonly List<IStateRule> _insertRules = new List<IStateRule>();
        private readonly List<IStateRule> _exceptionRules = new List<IStateRule>();
        /// <summary>
        /// Holds the manager and the exact delegate under the same key, so Dispose can remove the
        /// handler it added.
        /// </summary>
        private readonly Dictionary<string, IFeatureManager> _observedFeatures = new Dictionary<string, IFeatureManager>();
        private readonly Dictionary<string, EventHandler> _featureHandlers = new Dictionary<string, EventHandler>();

        /// <summary>
        /// A missing entry means the id has never been evaluated or set.
        /// </summary>
        private readonly Dictionary<string, StateEnum> _states = new Dictionary<string, StateEnum>();
        private readonly Dictionary<string, List<IStateChangeListener>> _listeners = new Dictionary<string, List<IStateChangeListener>>();

        public VoyagerStateManager(IDataModelManager dataModelManager, IFeatureManagerProvider featureManagerProvider)
        {
            _dataModelManager = dataModelManager;
            _featureManagerProvider = featureManagerProvider;
        }

        /// <summary>
        /// Evaluates every rule and tells the listeners of the states that changed.
        /// </summary>
        public void InitializeState()
        {
            // The keys are copied because page rules can be added to _rulesByStateId through
            // GetStateForId while the loop runs.
            foreach (string stateId in _rulesByStateId.Keys.ToList())
            {
                UpdateState(stateId);
            }
        }

        /// <summary>
        /// A rule with an empty feature list is evaluated only by InitializeState or a page lookup,
        /// and by always-execute changes; its own features never trigger it.
        /// </summary>
        public void AddStateRule(IStateRule stateRule, List<FeatureIdentifierClr> oFeatureIdentifierClrs)
        {
            AddRuleForStateId(stateRule);
            foreach (FeatureIdentifierClr feature in oFeatureIdentifierClrs)
            {
                string key = feature.ToString();
                List<IStateRule> rules;
                if (!_rulesByFeature.TryGetValue(key, out rules))
                {
                    rules = new List<IStateRule>();
                    _rulesByFeature.Add(key, rules);
                    // Only a feature key seen for the first time is subscribed, so each feature
                    // has one handler whatever the number of rules using it.
                    ObserveFeature(key, feature);
                }
                rules.Add(stateRule);
            }
        }

        /// <summary>
        /// These rules are evaluated on every observed feature change, so they run only once at
        /// least one feature rule is subscribed.
        /// </summary>
        public void AddStateRuleToAlwaysExecute(IStateRule rule)
        {
            AddRuleForStateId(rule);
            _alwaysExecuteRules.Add(rule);
        }

        /// <summary>
        /// Template rules are not registered by state id, so InitializeState and feature changes
        /// never evaluate them directly.
        /// </summary>
        public void AddInsertStateRule(IStateRule rule)
        {
            _insertRules.Add(rule);
        }

        public void AddExceptionStateRule(IStateRule rule)
        {
            _exceptionRules.Add(rule);
        }

        /// <summary>
        /// A listener is added once per state id, however often it asks.
        /// </summary>
        public void AddListener(string stateId, IStateChangeListener listener)
        {
            List<IStateChangeListener> listeners;
            if (!_listeners.TryGetValue(stateId, out listeners))
            {
                listeners = new List<IStateChangeListener>();
                _listeners.Add(stateId, listeners);
            }
            // Contains uses the listener's equality, so a listener counted equal to one already
            // present is not added.
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void RemoveListener(string stateId, IStateChangeListener listener)
        {
            List<IStateChangeListener> listeners;
            if (_listeners.TryGetValue(stateId, out listeners))
            {
                // The list stays in the dictionary even when it becomes empty.
                listeners.Remove(listener);
            }
        }

        /// <summary>
        /// State ids that no rule and no SetStateForId has named are UNRESTRICTED.
        /// </summary>
        public StateEnum GetStateForId(string stateId)
        {
            if (stateId == null)
            {
                return StateEnum.UNRESTRICTED;
            }
            StateEnum eState;
            if (_states.TryGetValue(stateId, out eState))
            {
                return eState;
            }
            // Pages are created only for ids with no rules; an id that has rules but was never
            // evaluated (before InitializeState) returns UNRESTRICTED here without evaluation.
            if (!_rulesByStateId.ContainsKey(stateId) && AddSpecialPageRule(stateId))
            {
                // Evaluating stores the state, so later calls take the _states path, and the id's
                // listeners are told of it.
                return UpdateState(stateId);
            }
            return StateEnum.UNRESTRICTED;
        }

        public void SetStateForId(string stateId, StateEnum eState)
        {
            // This state is replaced the next time a rule of the id is evaluated.
            SetState(stateId, eState);
        }

        /// <summary>
        /// Makes the rule of one insert or exception page from the template rule whose id the
        /// state id starts with. Returns false when there is none.
        /// </summary>
        private bool AddSpecialPageRule(string stateId)
        {
            // For "a-insert-sheet-3" the last dash precedes "3", giving index 3, template id
            // "a-insert-sheet" and context "insert-3".
            int lastDash = stateId.LastIndexOf('-');
            uint index;
            // No dash, a leading dash, or a trailing part that is empty, negative or not a number
            // makes the id ordinary.
            if (lastDash <= 0 || !uint.TryParse(stateId.Substring(lastDash + 1), out index))
            {
                return false;
            }
            string templateId = stateId.Substring(0, lastDash);
            string context;
            List<IStateRule> templates;
            if (templateId.EndsWith("insert-sheet"))
            {
                context = "insert-" + index;
                templates = _insertRules;
            }
            else if (templateId.EndsWith("page-overrides"))
            {
                context = "sp-" + index;
                templates = _exceptionRules;
            }
            else
            {
                return false;
            }

            ISpecialPagesServicesClr specialPagesServicesClr = _dataModelManager.GetSpecialPagesServicesClr();
            bool added = false;
            // Several templates may share the id; each one that yields a rule is registered.
            foreach (IStateRule template in templates.Where(rule => rule.StateId == templateId))
            {
                VoyagerStateRule restrictedRule = template as VoyagerStateRule;
                VoyagerCurrentValueStateRule currentValueRule = template as VoyagerCurrentValueStateRule;
                if (restrictedRule != null)
                {
                    VoyagerStateRule rule = restrictedRule.GenerateStateRuleForSpecialPageContext(specialPagesServicesClr, _featureManagerProvider, context);
                    if (rule != null)
                    {
                        // Registering also subscribes the generated rule's features, so its page
                        // state follows later changes.
                        AddStateRule(rule, rule.GetFeatureIdentifiers());
                        added = true;
                    }
                }
                else if (currentValueRule != null)
                {
                    VoyagerCurrentValueStateRule rule = currentValueRule.GenerateStateRuleForSpecialPageContext(specialPagesServicesClr, _featureManagerProvider, context);
                    if (rule != null)
                    {
                        AddStateRule(rule, rule.GetFeatureIdentifiers());
                        added = true;
                    }
                }
            }
            // When nothing was made, the caller returns UNRESTRICTED and the same lookup is tried
            // again on the next call.
            return added;
        }

        private void AddRuleForStateId(IStateRule rule)
        {
            List<IStateRule> rules;
            if (!_rulesByStateId.TryGetValue(rule.StateId, out rules))
            {
                rules = new List<IStateRule>();
                _rulesByStateId.Add(rule.StateId, rules);
            }
            rules.Add(rule);
        }

        /// <summary>
        /// Listens to the value and restriction changes of a rule's feature, through the feature
        /// manager that matches its syntax.
        /// </summary>
        private void ObserveFeature(string key, FeatureIdentifierClr feature)
        {
            IFeatureManager manager = null;
            // A syntax outside these cases leaves manager null and the feature unobserved, though
            // its rules stay indexed.
            switch (_featureManagerProvider.GetFeatureSyntax(feature))
            {
                case FeatureSyntax.OPTION:
                    manager = _featureManagerProvider.GetOptionFeatureManager(feature);
                    break;
                case FeatureSyntax.INTEGER:
                    manager = _featureManagerProvider.GetIntegerFeatureManager(feature);
                    break;
                case FeatureSyntax.BOOLEAN:
                    manager = _featureManagerProvider.GetBooleanFeatureManager(feature);
                    break;
                case FeatureSyntax.STRING:
                    manager = _featureManagerProvider.GetStringFeatureManager(feature);
                    break;
                case FeatureSyntax.DIMENSION:
                    manager = _featureManagerProvider.GetDimensionFeatureManager(feature);
                    break;
            }
            if (manager == null)
            {
                return;
            }
            // One delegate serves both events, so the single stored handler is enough to
            // unsubscribe both.
            EventHandler handler = (sender, e) => OnFeatureChanged(key);
            manager.CurrentValueChanged += handler;
            manager.RestrictedStateChanged += handler;
            _observedFeatures[key] = manager;
            _featureHandlers[key] = handler;
        }

        private void OnFeatureChanged(string featureKey)
        {
            // The set makes each state id evaluate once per change, even when several of its rules
            // use the feature or are also always-execute rules.
            HashSet<string> stateIds = new HashSet<string>();
            List<IStateRule> rules;
            if (_rulesByFeature.TryGetValue(featureKey, out rules))
            {
                foreach (IStateRule rule in rules)
                {
                    stateIds.Add(rule.StateId);
                }
            }
            foreach (IStateRule rule in _alwaysExecuteRules)
            {
                stateIds.Add(rule.StateId);
            }
            foreach (string stateId in stateIds)
            {
                UpdateState(stateId);
            }
        }

        /// <summary>
        /// Evaluates the rules of a state id and stores the winning state.
        /// </summary>
        private StateEnum UpdateState(string stateId)
        {
            // Every rule is evaluated, without stopping early. With results ENABLED and DISABLED,
            // the loop picks DISABLED because it comes first in _statePriority; results none of
            // which are listed there give UNRESTRICTED.
            List<StateEnum> results = _rulesByStateId[stateId].Select(rule => rule.Evaluate()).ToList();
            StateEnum eState = StateEnum.UNRESTRICTED;
            foreach (StateEnum candidate in _statePriority)
            {
                if (results.Contains(candidate))
                {
                    eState = candidate;
                    break;
                }
            }
            SetState(stateId, eState);
            return eState;
        }

        /// <summary>
        /// Stores the state and tells the listeners when it differs from the stored one.
        /// </summary>
        private void SetState(string stateId, StateEnum eState)
        {
            StateEnum eOldState;
            bool known = _states.TryGetValue(stateId, out eOldState);
            // The state is stored before notifying, so a listener that calls GetStateForId sees
            // the new value.
            _states[stateId] = eState;
            // The first store for an id always notifies, even when the state is UNRESTRICTED.
            if (known && eOldState == eState)
            {
                return;
            }
            List<IStateChangeListener> listeners;
            if (_listeners.TryGetValue(stateId, out listeners))
            {
                // The copy lets a listener add or remove listeners from inside its callback.
                foreach (IStateChangeListener listener in listeners.ToList())
                {
                    listener.OnStateChanged(stateId, eState);
                }
            }
        }

        public void Dispose()
        {
            // Rules and stored states are kept; after this no feature change reaches the manager
            // and no listener is called.
            foreach (KeyValuePair<string, IFeatureManager> observed in _observedFeatures)
            {
                EventHandler handler = _featureHandlers[observed.Key];
                observed.Value.CurrentValueChanged -= handler;
                observed.Value.RestrictedStateChanged -= handler;
            }
            _observedFeatures.Clear();
            _featureHandlers.Clear();
            _listeners.Clear();
        }
    }
}
