/*
 * Turns one state-rule XML element into one or more rules that each hold a list of triggers, a
 * state id and an action state, and later evaluates them. Create first reads the page contexts of
 * the first "if" element. It then builds one typed trigger per feature of each "if" element
 * (integer range, boolean, or keyword option) and groups those triggers by context. It then reads
 * the state id and the restriction action. It emits either one rule per context with a suffixed
 * id, or three trigger-less base rules when no trigger needs real evaluation. Evaluate returns the
 * action state only when every trigger holds; GenerateStateRuleForSpecialPageContext and
 * GetFeatureIdentifiers both derive their results from the stored triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using System.Xml.Linq;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    /// <summary>
    /// this class will evaluate current value state rule from state rule file.
    /// </summary>
    public class VoyagerCurrentValueStateRule : IStateRule
    {
        #region private data members

        /// <summary>
        /// Every trigger must evaluate true for Evaluate to return the action state; an empty list
        /// therefore makes the rule apply unconditionally.
        /// </summary>
        private List<VoyagerStateRuleTrigger> _triggers;
        private string _stateId;
        /// <summary>
        /// Returned by Evaluate when all triggers pass; otherwise Evaluate returns UNRESTRICTED.
        /// </summary>
        private StateEnum _actionState;
        /// <summary>
        /// Filled lazily on the first GetFeatureIdentifiers call and never rebuilt afterwards.
        /// </summary>
        private List<FeatureIdentifierClr> _featureIdentifiers;
        
        #endregion

        #region constructor

        /// <summary>
        ///  constructor.
        /// </summary>
        /// <param name="triggers"></param>
        /// <param name="stateId"></param>
        /// <param name="actionState"></param>
        /// <param name="alwaysExecute"></param>
        public VoyagerCurrentValueStateRule(List<VoyagerStateRuleTrigger> triggers, string stateId, StateEnum actionState, bool alwaysExecute)
        {
            // The list is stored as passed, so the caller and this rule share the same list
            // instance.
            _triggers = triggers;
            _stateId = stateId;
            _actionState = actionState;
            // Create passes false for context-based rules and true for the three trigger-less base
            // rules; the property stays publicly settable afterwards.
            AlwaysExecute = alwaysExecute;
        }

        #endregion

        #region public properties

        /// <summary>
        /// returns the state id of this current value state rule.
        /// </summary>
        public string StateId { get { return _stateId; } }


        /// <summary>
        ///  state of the  current value state rule.
        /// </summary>
        public StateEnum ActionState { get { return _actionState; } }


        /// <summary>
        /// returns whether the current value state rule should be executed irrespective of the state of its triggers.
        /// </summary>
        public bool AlwaysExecute { get; set; }


        #endregion

        #region public static functions

        /// <summary>
        ///  parses the rule xml node to set trigger information, context and action state of the state rules.
        /// </summary>
        /// <param name="rule">current value state rule node which needs to be parsed.</param>
        /// <param name="featureManagerProvider">feature manager provider</param>
        /// <returns>list of voyager current value state rules.</returns>
        public static List<VoyagerCurrentValueStateRule> Create(XElement rule, IFeatureManagerProvider featureManagerProvider)
        {
            // Rules are only added once every "if" element parses; any failure below returns null
            // instead of a partial list.
            List<VoyagerCurrentValueStateRule> newStateRules = new List<VoyagerCurrentValueStateRule>();
            //dictionary of different triggers by context
            Dictionary<string, List<VoyagerStateRuleTrigger>> triggersByContext = new Dictionary<string, List<VoyagerStateRuleTrigger>>();

            // Runs outside the try block, so a StateRuleParseException from a missing "attribute"
            // element leaves Create as an exception rather than a null result. The returned list
            // is indexed in step with each trigger's feature list.
            List<string> contexts = ReadContexts(rule);
            try
            {
                // Stays true only if no "if" element produces a trigger with a found manager or
                // without the evaluate-as-true option; a rule with no "if" elements also keeps it
                // true.
                bool alwaysExecute = true;
                IEnumerable<XElement> trigElements = rule.Elements("if");
                // Any syntax other than rangeOfInteger, boolean or integer falls to the keyword
                // branch. That includes null, when the operation has no value element or its first
                // one lacks a syntax attribute.
                foreach (XElement triggerElement in trigElements)
                {
                    // parse operation 
                    Operator op = ReadOperation(triggerElement);

                    // parse valueSyntax element
                    string valueSyntax = ReadValueSyntax(triggerElement.Element("operation"));

                    // True only when condition-options has
                    // condition-evaluation-for-unsupported-attribute set to "evaluate-as-true";
                    // this flag also decides whether a missing manager still forces context-based
                    // rules.
                    bool translateBitToLeafPath = ReadConditionOptions(triggerElement);

                    // True only when absent-page-level-attribute-resolution is
                    // "do-not-resolve-to-job-level"; it is passed straight through to each
                    // trigger.
                    bool dontTranslateJobLevel = ReadConditionOptionsForDontTranslateJobLevel(triggerElement);

                    // For Value trigger xml element explicitly states the value syntax, so it is quite safe and easy to parse
                    if (valueSyntax == "rangeOfInteger")
                    {
                        // parse attribute and its contexts
                        List<FeatureIdentifierClr> features = ReadFeatureFromAttributeElement(triggerElement);

                        // parse operation
                        Tuple<int, int> range = ReadRange(triggerElement.Element("operation"), op);

                        // Walks features and contexts in parallel: feature i's trigger is filed
                        // under contexts[i], so both lists must have the same length.
                        int i = 0;
                        foreach (FeatureIdentifierClr feature in features)
                        {
                            // get the manager whose value we will be modifying through the state rule
                            IFeatureManager manager = featureManagerProvider.GetIntegerFeatureManager(feature);

                            // create state rule trigger
                            VoyagerStateRuleTrigger trigger = new VoyagerStateRuleIntegerTrigger(manager as IIntegerFeatureManager, op, range,
                                translateBitToLeafPath, dontTranslateJobLevel);

                            if (trigger != null)
                            {
                                // For example, with context elements naming cover-front and
                                // cover-back, feature 0's trigger lands under "cover-front" and
                                // feature 1's under "cover-back".
                                AddTriggerToTriggersByContext(contexts[i], trigger, triggersByContext);
                                // A trigger whose feature has no manager and whose condition is
                                // set to evaluate as true does not count; every other trigger
                                // switches Create to context-based rules.
                                if (manager != null || !translateBitToLeafPath)
                                {
                                    alwaysExecute = false;
                                }
                            }
                            // Advanced for every feature so contexts[i] stays aligned with
                            // features[i].
                            ++i;
                        }
                    }
                    else if (valueSyntax == "boolean")
                    {
                        // parse attribute and its contexts
                        List<FeatureIdentifierClr> features = ReadFeatureFromAttributeElement(triggerElement);

                        // parse operation
                        bool value = ReadBooleanValue(triggerElement.Element("operation"), op);

                        // Same pairing of features with contexts as the integer branch, but each
                        // trigger compares against a single parsed boolean.
                        int i = 0;
                        foreach (FeatureIdentifierClr feature in features)
                        {
                            // get the manager whose value we will be modifying through the state rule
                            IFeatureManager manager = featureManagerProvider.GetBooleanFeatureManager(feature);

                            // create state rule trigger
                            VoyagerStateRuleTrigger trigger = new VoyagerStateRuleBooleanTrigger(manager as IBooleanFeatureManager, op, value,
                                translateBitToLeafPath, dontTranslateJobLevel);

                            if (trigger != null)
                            {
                                // Boolean triggers share the context grouping with the other
                                // trigger kinds, so one context's rule can mix integer, boolean
                                // and keyword triggers.
                                AddTriggerToTriggersByContext(contexts[i], trigger, triggersByContext);
                                if (manager != null || !translateBitToLeafPath)
                                {
                                    alwaysExecute = false;
                                }
                            }
                            ++i;
                        }
                    }
                    else if (valueSyntax == "integer")
                    {
                        // this is an error, you should use "rangeOfInteger" to set the integer range for state rule
                        ObrefenDebug.Assert(false, "Invalid value syntax of 'integer'. You must use 'rangeOfInteger' syntax for state rules.");
                        // Rejects the whole rule at the first integer-syntax trigger and discards
                        // any triggers already grouped.
                        return null;
                    }
                    else
                    {
                        // keyword
                        // parse attribute and its contexts
                        List<FeatureIdentifierClr> features = ReadFeatureFromAttributeElement(triggerElement);

                        // parse operation
                        List<ValueEnum> values = ReadValues(features[0], triggerElement.Element("operation"), ref op);
                        // Values are resolved against features[0]'s leaf feature and reused for
                        // every context, since each identifier of one "if" element carries the
                        // same leaf. The op argument can be rewritten here before the triggers are
                        // built.
                        ObrefenDebug.Assert(values != null && values.Count > 0);

                        // Each feature of this "if" element gets its own option trigger sharing
                        // the same values list and the possibly rewritten operator.
                        int i = 0;
                        foreach (FeatureIdentifierClr feature in features)
                        {
                            // get the manager whose value we will be modifying through the state rule
                            IFeatureManager manager = featureManagerProvider.GetOptionFeatureManager(feature);

                            // create state rule trigger
                            VoyagerStateRuleTrigger trigger = new VoyagerStateRuleOptionTrigger(manager as IOptionFeatureManager, op, values,
                                translateBitToLeafPath, dontTranslateJobLevel);
                            if (trigger != null)
                            {
                                AddTriggerToTriggersByContext(contexts[i], trigger, triggersByContext);
                                if (manager != null || !translateBitToLeafPath)
                                {
                                    alwaysExecute = false;
                                }
                            }
                            ++i;
                        }
                    }
                }

                // parse remaining state rule elements
                string stateId = rule.Attribute("state-id").Value;

                // parse restriction element
                StateEnum actionState = StateEnum.DISABLED;
                // A missing restriction element or action attribute throws inside the try block,
                // so Create returns null.
                string action = rule.Element("restriction").Attribute("action").Value;
                // Maps the restriction action onto the state the rule reports when all its
                // triggers hold; an unknown action keeps DISABLED once the assert returns.
                switch (action)
                {
                    case "disable":
                        actionState = StateEnum.DISABLED;
                        break;
                    case "do-not-disable":
                        actionState = StateEnum.ENABLED;
                        break;
                    case "hide":
                        actionState = StateEnum.HIDDEN;
                        break;
                    case "require":
                        actionState = StateEnum.REQUIRED;
                        break;
                    case "invalidate":
                        actionState = StateEnum.INVALID;
                        break;
                    case "sync":
                        actionState = StateEnum.SYNCED;
                        break;
                    default:
                        ObrefenDebug.Assert(false, "Unknown action '" + action + "' encountered parsing state rule.");
                        break;
                }

                // Context-based rules are built whenever at least one trigger needs real
                // evaluation.
                if (!alwaysExecute)
                {
                    // the following code enables context based state rule

                    foreach (KeyValuePair<string, List<VoyagerStateRuleTrigger>> pair in triggersByContext)
                    {
                        // The grouped list becomes the rule's trigger list directly, so triggers
                        // of one context are evaluated together.
                        List<VoyagerStateRuleTrigger> triggers = pair.Value;

                        // For example, stateId "r1" with key "cover-front" gives "r1-cover-front",
                        // while the empty key keeps plain "r1".
                        string updatedStateId = pair.Key != "" ? stateId + "-" + pair.Key : stateId;
                        // alwaysExecute is always false on this path.
                        newStateRules.Add(new VoyagerCurrentValueStateRule(triggers, updatedStateId, actionState, alwaysExecute));
                    }
                }
                else
                {
                    // the following code generates the main state rule by not considering context

                    /* Version 2 of special pages services does not evaluate a generic state rule (i.e. one without any context rules)
                       if there are no triggers. Therefore we will create an empty set of triggers. */
                    newStateRules.Add(new VoyagerCurrentValueStateRule(new List<VoyagerStateRuleTrigger>(), stateId, actionState, alwaysExecute));

                    /* create state rule for special page context of "page-overrides" */
                    newStateRules.Add(new VoyagerCurrentValueStateRule(new List<VoyagerStateRuleTrigger>(), stateId + "-page-overrides", actionState, alwaysExecute));

                    /* create state rule for special page context of "insert-sheet" */
                    newStateRules.Add(new VoyagerCurrentValueStateRule(new List<VoyagerStateRuleTrigger>(), stateId + "-insert-sheet", actionState, alwaysExecute));
                }

                // Returns three rules on the alwaysExecute path; otherwise one rule per distinct
                // context key.
                return newStateRules;
            }
            catch (Exception)
            {
                // Parse exceptions from the helpers, parse errors from Int32.Parse and
                // Boolean.Parse, and null dereferences from missing elements all end up here as a
                // null result.
                return null;   // parse error
            }
        }

        #endregion


        #region public functions

        /// <summary>
        /// Create a new VoyagerCurrentValueStateRule whose triggers are generated for the given special page context.
        /// 
        /// NOTE: this function is only to be used when the special pages version is at least 2 
        /// </summary>
        /// <param name="specialPagesServicesClr">special pages services</param>
        /// <param name="featureManagerProvider"> provider for features</param>
        /// <param name="context"> special pages context</param>
        /// <returns> voyager current value state rule</returns>
        public VoyagerCurrentValueStateRule GenerateStateRuleForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context)
        {

            // Builds a fresh trigger list so this rule's own triggers stay untouched.
            List<VoyagerStateRuleTrigger> triggers = new List<VoyagerStateRuleTrigger>();

            // generate a trigger for the special page context from each trigger
            foreach (VoyagerStateRuleTrigger trigger in _triggers)
            {
                // Each trigger makes its own counterpart, so the new list matches _triggers one
                // for one and in order.
                triggers.Add(trigger.GenerateTriggerForSpecialPageContext(specialPagesServicesClr, featureManagerProvider, context));
            }

            // split up the context into its tokens
            string[] sections = context.Split('-');

            // extract final uint id from context string
            uint id = 0;
            // Only the text after the last dash is used. For example, "page-overrides-7" yields 7
            // and the id "<stateId>-7"; a non-numeric tail leaves id 0, giving "-0".
            uint.TryParse(sections[sections.Count() - 1], out id);

            // create new state rule with id of stateId + "-" + id
            return new VoyagerCurrentValueStateRule(triggers, _stateId + "-" + id.ToString(), _actionState, false);
        }

        #endregion


        #region private Functions

        /// <summary>
        /// Groups triggers by context string, creating the list the first time a context key
        /// appears.
        /// </summary>
        private static void AddTriggerToTriggersByContext(string context, VoyagerStateRuleTrigger trigger, Dictionary<string, List<VoyagerStateRuleTrigger>> triggersByContext)
        {
            if (!triggersByContext.ContainsKey(context))
            {
                triggersByContext.Add(context, new List<VoyagerStateRuleTrigger>());
            }
            // The key was added just above if it was missing, so the lookup always finds a list
            // here.
            triggersByContext.TryGetValue(context, out List<VoyagerStateRuleTrigger> triggers);
            triggers.Add(trigger);
        }


        /// <summary>
        /// reads the contexts of the triggers of the rule.
        /// </summary>
        /// <param name="rule"></param>
        private static List<string> ReadContexts(XElement rule)
        {
            // Stays null when the rule has no "if" elements; Create then never indexes it, because
            // its trigger loop does not run.
            List<string> contexts = null;
            IEnumerable<XElement> trigElements = rule.Elements("if");

            foreach (XElement triggerElement in trigElements)
            {
                List<string> contextsForTrigger = ReadContextsForTrigger(triggerElement);
                
                if(contexts == null)
                {
                    // The first "if" element's contexts are used for all of them; later elements
                    // are only asserted to have the same count, not the same names.
                    contexts = contextsForTrigger;
                }
                else
                {
                    ObrefenDebug.Assert(contexts.Count == contextsForTrigger.Count);
                }
            }

            return contexts;
        }


        /// <summary>
        /// Produces one context name per context element, in document order, so the list lines up
        /// with the identifiers from ReadFeatureFromAttributeElement.
        /// </summary>
        private static List<string> ReadContextsForTrigger(XElement triggerElement)
        {
            List<string> contexts = new List<string>();
            XElement attributeElement = triggerElement.Element("attribute");

            ObrefenDebug.Assert(attributeElement != null);
            if (attributeElement == null)
            {
                throw new StateRuleParseException("condition missing element: 'attribute'");
            }

            List<XElement> contextElements = attributeElement.Elements("context").ToList();

            // fewer than two context elements?
            if(contextElements == null || contextElements.Count() < 2)
            {
                // A single context element also maps to "", which puts its trigger in the base
                // rule, matching the one identifier built for it.
                contexts.Add("");
                return contexts;
            }

            foreach (XElement contextElement in contextElements)
            {
                // "cover-back-pad" is tested before "cover-back" because a value containing the
                // former also contains the latter and would otherwise be filed as cover-back.
                if (contextElement.Value.Contains("cover-back-pad"))
                {
                    ObrefenDebug.Assert(!contexts.Contains("cover-back-pad"));
                    contexts.Add("cover-back-pad");
                }
                else if (contextElement.Value.Contains("cover-back"))
                {
                    ObrefenDebug.Assert(!contexts.Contains("cover-back"));
                    contexts.Add("cover-back");
                }
                else if (contextElement.Value.Contains("cover-front"))
                {
                    ObrefenDebug.Assert(!contexts.Contains("cover-front"));
                    contexts.Add("cover-front");
                }
                else if (contextElement.Value.Contains("insert-sheet"))
                {
                    ObrefenDebug.Assert(!contexts.Contains("insert-sheet"));
                    contexts.Add("insert-sheet");
                }
                else if (contextElement.Value.Contains("page-overrides"))
                {
                    ObrefenDebug.Assert(!contexts.Contains("page-overrides"));
                    contexts.Add("page-overrides");
                }
                else
                {
                    // Unrecognised contexts all map to "" without a duplicate check, so their
                    // triggers share the base rule's plain state id.
                    contexts.Add("");
                }
            }

            return contexts;
        }


        /// <summary>
        ///  evaluates and sets the  state  of current value state rule.
        /// </summary>
        /// <returns></returns>
        public StateEnum Evaluate()
        {
            // Every trigger's Evaluate is called even after one fails, so a failed trigger does
            // not stop the remaining triggers from running.
            bool evaluation = true;
            foreach (VoyagerStateRuleTrigger trigger in _triggers)
            {
                if (!trigger.Evaluate())
                {
                    evaluation = false;
                }
            }

            // With no triggers this stays true, which is how the trigger-less rules from Create
            // always apply their action state.
            if (evaluation)
            {
                return _actionState;
            }
            else
            {
                return StateEnum.UNRESTRICTED;
            }
        }

        /// <summary>
        /// Get the list of features which can affect this state rule
        /// </summary>
        /// <returns> Returns the list of features which can affect this state rule </returns>
        public List<FeatureIdentifierClr> GetFeatureIdentifiers()
        {
            // Lists one entry per trigger in trigger order, with duplicates kept.
            if (_featureIdentifiers == null)
            {
                _featureIdentifiers = new List<FeatureIdentifierClr>();

                foreach (VoyagerStateRuleTrigger trigger in _triggers)
                {
                    _featureIdentifiers.Add(trigger.Feature);
                }
            }
            return _featureIdentifiers;
        }

        #endregion

        #region Private Static Functions

       
        /// <summary>
        /// Builds one identifier per context element from a slash path of one to three feature
        /// names that ends at the leaf. For example, "A/B" yields super-context A, context B and
        /// the leaf; with no context elements, it yields only the leaf.
        /// </summary>
        private static List<FeatureIdentifierClr> ReadFeatureFromAttributeElement(XElement triggerElement)
        {
            XElement attributeElement = triggerElement.Element("attribute");

            ObrefenDebug.Assert(attributeElement != null);
            if (attributeElement == null)
            {
                throw new StateRuleParseException("condition missing element: 'attribute'");
            }
            XAttribute attrib = attributeElement.Attribute("attribute-name");
            if (attrib == null)
            {
                throw new StateRuleParseException("Element missing attribute: 'attribute-name'");
            }

            List<FeatureIdentifierClr> features = new List<FeatureIdentifierClr>();

            // parse leaf feature
            FeatureEnum leafFeatureEnum = FeatureIdClr.GetManagedFeatureEnumFromCpssString(attrib.Value);
            // FeatureNull from the name lookup means the name is unknown, which aborts the whole
            // rule.
            if (leafFeatureEnum == FeatureEnum.FeatureNull)
            {
                throw new StateRuleParseException("Unknown feature: " + attrib.Value);
            }

            // parse context elements, if any
            List<XElement> contextElements = attributeElement.Elements("context").ToList();
            if (contextElements != null && contextElements.Count > 0)
            {
                for (int i = 0; i < contextElements.Count; ++i)
                {
                    // parse feature context
                    string[] contextFeatureTokens = contextElements[i].Value.Split('/');
                    // The segment count selects the identifier depth; the leftmost segment is the
                    // outermost context.
                    switch (contextFeatureTokens.Count())
                    {
                        case 1:
                            {
                                // FeatureContext
                                FeatureEnum context = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[0]);
                                if (context == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[0]);
                                }

                                FeatureIdentifierClr feature = new FeatureIdentifierClr(context, leafFeatureEnum);
                                features.Add(feature);
                                break;
                            }
                        case 2:
                            {
                                // FeatureSuperContext, FeatureContext
                                FeatureEnum superContext = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[0]);
                                if (superContext == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[0]);
                                }
                                FeatureEnum context = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[1]);
                                if (context == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[1]);
                                }

                                FeatureIdentifierClr feature = new FeatureIdentifierClr(superContext, context, leafFeatureEnum);
                                features.Add(feature);
                                break;
                            }
                        case 3:
                            {
                                // FeatureSuperSuperContext, FeatureSuperContext, FeatureContext
                                FeatureEnum superSuperContext = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[0]);
                                if (superSuperContext == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[0]);
                                }
                                FeatureEnum superContext = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[1]);
                                if (superContext == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[1]);

                                }
                                FeatureEnum context = FeatureIdClr.GetManagedFeatureEnumFromCpssString(contextFeatureTokens[2]);
                                if (context == FeatureEnum.FeatureNull)
                                {
                                    throw new StateRuleParseException("Unknown context: " + contextFeatureTokens[2]);
                                }

                                FeatureIdentifierClr feature = new FeatureIdentifierClr(superSuperContext, superContext, context, leafFeatureEnum);
                                features.Add(feature);
                                break;
                            }
                        default:
                            // Paths with four or more segments are rejected.
                            throw new StateRuleParseException("Unhandled number of contexts: " + contextFeatureTokens.Count().ToString());
                    }
                }
            }
            else
            {
                // Without context elements the single identifier has only the leaf, and
                // ReadContextsForTrigger supplies the matching "" context.
                FeatureIdentifierClr feature = new FeatureIdentifierClr(leafFeatureEnum);
                features.Add(feature);
            }

            return features;
        }


        /// <summary>
        /// Returns false when the options element or the attribute is missing, or when the
        /// attribute holds any other value.
        /// </summary>
        private static bool ReadConditionOptions(System.Xml.Linq.XElement triggerElement)
        {
            XElement conditionOptionElement = triggerElement.Element("condition-options");
            if (conditionOptionElement != null)
            {
                XAttribute conditionOptionsAttribute = conditionOptionElement.Attribute("condition-evaluation-for-unsupported-attribute");
                if (conditionOptionsAttribute != null)
                {
                    return conditionOptionsAttribute.Value == "evaluate-as-true";
                }
            }

            return false;
        }


        /// <summary>
        /// Returns false unless the attribute is present with exactly this value.
        /// </summary>
        private static bool ReadConditionOptionsForDontTranslateJobLevel(System.Xml.Linq.XElement triggerElement)
        {
            XElement conditionOptionElement = triggerElement.Element("condition-options");
            if (conditionOptionElement != null)
            {
                XAttribute absentPageLevelAttributeResolution = conditionOptionElement.Attribute("absent-page-level-attribute-resolution");
                if (absentPageLevelAttributeResolution != null)
                {
                    return absentPageLevelAttributeResolution.Value == "do-not-resolve-to-job-level";
                }
            }

            return false;
        }

        /// <summary>
        /// Maps the operation's test-value attribute to an Operator; a missing operation element or
        /// attribute, or an unknown value, throws and makes Create return null.
        /// </summary>
        private static Operator ReadOperation(XElement triggerElement)
        {
            XElement operationElement = triggerElement.Element("operation");

            ObrefenDebug.Assert(operationElement != null);
            if (operationElement == null)
            {
                throw new StateRuleParseException("condition missing element: 'operation'");
            }

            XAttribute opAttrib = operationElement.Attribute("test-value");
            if (opAttrib == null)
            {
                throw new StateRuleParseException("Element missing attribute: 'attribute-name'");
            }


            switch (opAttrib.Value)
            {
                case "equal-to":
                    return Operator.EQUALS;
                case "not-equal-to":
                    return Operator.NOT_EQUAL_TO;
                case "absent":
                    return Operator.ABSENT;
                case "present":
                    return Operator.PRESENT;
                case "absent-or-equal-to":
                    return Operator.ABSENT_OR_EQUAL_TO;
                case "present-and-not-equal-to":
                    return Operator.PRESENT_AND_NOT_EQUAL_TO;
                default:
                    throw new StateRuleParseException("Unhandled operation: " + opAttrib.Value);
            }
        }


        /// <summary>
        /// Only the first value element is examined; later value elements never change the syntax
        /// chosen here.
        /// </summary>
        private static string ReadValueSyntax(XElement operationElement)
        {
            IEnumerable<XElement> valueElements = operationElement.Elements("value");
            foreach (XElement valueElement in valueElements)
            {
                ObrefenDebug.Assert(valueElement.Attribute("syntax") != null);
                if (valueElement.Attribute("syntax") == null)
                {
                    return null;
                }

                string valueSyntax = valueElement.Attribute("syntax").Value;
                return valueSyntax;
            }

            return null;
        }


        /// <summary>
        ///  read range for integer feature.
        /// </summary>
        /// <param name="operationElement"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        private static Tuple<int, int> ReadRange(XElement operationElement, Operator op)
        {
            // Stays null when no rangeOfInteger value element exists, and the trigger is then
            // built with a null range. If several such elements exist, the last one wins.
            Tuple<int, int> range = null;

            ObrefenDebug.Assert(op == Operator.EQUALS || op == Operator.NOT_EQUAL_TO,
                "The only valid operators for a constraint with an integer feature trigger are EQUALS and NOT_EQUAL_TO");

            IEnumerable<XElement> valueElements = operationElement.Elements("value");
            foreach (XElement valueElement in valueElements)
            {
                ObrefenDebug.Assert(valueElement.Attribute("syntax") != null);

                if (valueElement.Attribute("syntax") != null)
                {
                    string valueSyntax = valueElement.Attribute("syntax").Value;
                    ObrefenDebug.Assert(valueSyntax == "rangeOfInteger");
                    if (valueSyntax == "rangeOfInteger")
                    {
                        XElement lowerBoundElement = valueElement.Element("lower-bound");
                        // For example, lower-bound "1" and upper-bound "10" give the range (1,
                        // 10); non-numeric or out-of-range text throws, as does a missing bound
                        // element.
                        int lowerBound = Int32.Parse(lowerBoundElement.Value);
                        XElement upperBoundElement = valueElement.Element("upper-bound");
                        int upperBound = Int32.Parse(upperBoundElement.Value);

                        range = new Tuple<int, int>(lowerBound, upperBound);
                    }
                }
            }

            return range;
        }

        
        private static bool ReadBooleanValue(XElement operationElement, Operator op)
        {
            // Stays false when no boolean value element exists; if several exist, the last one
            // wins.
            bool val = false;

            ObrefenDebug.Assert(op == Operator.EQUALS || op == Operator.NOT_EQUAL_TO,
                "The only valid operators for a constraint with a boolean feature trigger are EQUALS and NOT_EQUAL_TO");

            IEnumerable<XElement> valueElements = operationElement.Elements("value");
            foreach (XElement valueElement in valueElements)
            {
                ObrefenDebug.Assert(valueElement.Attribute("syntax") != null);

                if (valueElement.Attribute("syntax") != null)
                {
                    string valueSyntax = valueElement.Attribute("syntax").Value;

                    ObrefenDebug.Assert(valueSyntax == "boolean");
                    if (valueSyntax == "boolean")
                    {
                        // Boolean.Parse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace; any other text throws.
                        val = Boolean.Parse(valueElement.Value);
                    }
                }
            }
            return val;
        }


        /// <summary>
        /// Converts the presence-style operators into EQUALS or NOT_EQUAL_TO against ValueMax.
        /// ABSENT and PRESENT return at once and ignore value elements. The "or equal" and "and not
        /// equal" forms go on to append the keyword values. For example, absent-or-equal-to with
        /// keywords a and b gives EQUALS with [ValueMax, a, b].
        /// </summary>
        private static List<ValueEnum> ReadValues(FeatureIdentifierClr feature, XElement operationElement,
            ref Operator op)
        {
            List<ValueEnum> values = new List<ValueEnum>();

            // The following special values of Operator don't actually have a corresponding representation in the State Trigger Attribute XML
            switch (op)
            {
                case Operator.ABSENT:
                    {
                        values.Add(ValueEnum.ValueMax); // This is the only method to specify the value absent in the state rule xml file
                        op = Operator.EQUALS;
                        return values;
                    }
                case Operator.ABSENT_OR_EQUAL_TO:
                    {
                        values.Add(ValueEnum.ValueMax); // This is the only method to specify the value absent in the state rule xml file
                        op = Operator.EQUALS;
                        break; // break out of switch but continue with function
                    }
                case Operator.PRESENT:
                    {
                        values.Add(ValueEnum.ValueMax); // This is the only method to specify the value absent in the state rule xml file
                        op = Operator.NOT_EQUAL_TO;
                        return values;
                    }
                case Operator.PRESENT_AND_NOT_EQUAL_TO:
                    {
                        values.Add(ValueEnum.ValueMax); // This is the only method to specify the value absent in the state rule xml file
                        op = Operator.NOT_EQUAL_TO;
                        break; // break out of switch but continue with function
                    }
            }

            // EQUALS and NOT_EQUAL_TO reach this point with an empty list and keep their operator.
            IEnumerable<XElement> valueElements = operationElement.Elements("value");
            foreach (XElement valueElement in valueElements)
            {
                ObrefenDebug.Assert(valueElement.Attribute("syntax") != null);

                if (valueElement.Attribute("syntax") != null)
                {
                    string valueSyntax = valueElement.Attribute("syntax").Value;
                    ObrefenDebug.Assert(valueSyntax == "keyword");
                    if (valueSyntax == "keyword")
                    {
                        string value = valueElement.Value;

                        // Keywords are looked up against the leaf feature of the identifier passed
                        // in; value elements with another syntax are skipped.
                        values.Add(ValueIdClr.GetManagedValueEnumFromCpssString(feature.GetLeafFeatureEnumClr(), value));
                    }
                }
            }

            return values;
        }


        #endregion
    }
}
