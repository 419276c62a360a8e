using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Xml;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// This class reads an xml file for state rules and creates da 2 rules based on the xml data.
    /// 
    /// Requirements
    ///  Use a state rule makes it really easy to change how da2 show the state of various UI entities, such as disable or hide a sheet
    ///  Implement a state rule to make it easy for PCP and other developers can interact with da2 efficiently.
    ///  Creating a xml state rule makes maintaining and understanding its flow much clearer by avoiding code conflicts if several people build rules.
    ///  This allows clear separation of model, view, and controls.
    ///  This reader pattern makes it straight forward to implement different types of state controls
    ///  It is much easier to have a reader pattern to create and access state rules by allowing a default implementation if the rule doesn't exist for the ui services layer.
    ///  Also this class reads a file and dynamically creates states for runtime, so states can made with changing the ui xaml.cs files.
    ///  
    /// Considerations
    ///  State rules implemented in xml don't have compile time type checking
    ///  State rules implemented in xml don't have feature name completion/existence checking
    ///  State rules implemented in xml don't get refactored by VS or Resharper if there is a later change
    /// 
    /// </summary>
    public class VoyagerXmlStateRuleReader : IDisposable
    {
        private XDocument _stateRuleDocument;
        private IStateManager _stateManager;
        private IFeatureManagerProvider _featureManagerProvider;
        private string _stateRuleFilename;

        public VoyagerXmlStateRuleReader(string filename)
        {
            _stateRuleFilename = filename;
        }

        /// <summary>
        /// read the data file and create the state rules and store in state manager
        /// </summary>
        public void InitializeStateRules(IStateManager stateManager, IFeatureManagerProvider featureManagerProvider)
        {
            _stateManager = stateManager;
            _featureManagerProvider = featureManagerProvider;
            ReadDataFile();
        }

        /// <summary>
        /// helpers for the parsing process
        /// each rule has one or more states it changes, as currently implemented, 
        /// and a rule has one or more restricted features and a rule is applied if any of those features are triggered.
        /// state is inverse of restricted feature semantically, but the SM takes an inverse so it is normalized for ui controls
        /// this method parses each rule from the xml and calls the state manager to add it
        /// it then parses each trigger for the rule for later evaluation by the state manager
        /// per state, all triggers in the rule are added so any of the restricted features or inverse of non-restricted features triggers the rule.
        /// </summary>
        private void CreateStateRules()
        {
            foreach (var ruleElement in _stateRuleDocument.Root.Elements("rule"))
            {
                string stateId = ruleElement.Attribute("state-id").Value;

                // first see if this is a restricted state rule
                var restrictedFeaturesElements = ruleElement.Elements("restricted-feature");
                // The presence of any restricted-feature element selects a restricted rule.
                // Otherwise the element is handed to the current value rule factory.
                if (restrictedFeaturesElements.Count() > 0)
                {
                    // Need to support multiple contexts per rule element
                    var contexts = ReadContextsForRule(ruleElement);
                    // One rule is built per context, and a context that is not empty is added as a
                    // suffix to the state id.
                    foreach (var context in contexts)
                    {
                        List<IFeatureManager> triggerFeatures = new List<IFeatureManager>();
                        List<FeatureIdentifierClr> triggerFeaturesAsFeatures = new List<FeatureIdentifierClr>();

                        StateEnum action = StateEnum.UNRESTRICTED;
                        foreach (var contextElement in restrictedFeaturesElements)
                        {
                            string featureString = contextElement.Value;
                            var baseFeature = FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureString);
                            // check the this feature is supported on the job entity context and skip this job if not
                            var featureId = BuildFeatureInContext(baseFeature, context);
                            var featureSyntax = _featureManagerProvider.GetFeatureSyntax(featureId);

                            IFeatureManager restrictedFeature = null;
                            // Boolean features get no manager here, so a boolean restricted
                            // feature is always left out.
                            if (featureSyntax == FeatureSyntax.OPTION)
                            {
                                restrictedFeature = _featureManagerProvider.GetOptionFeatureManager(featureId);
                            }
                            else if (featureSyntax == FeatureSyntax.INTEGER)
                            {
                                restrictedFeature = _featureManagerProvider.GetIntegerFeatureManager(featureId);
                            }
                            else if (featureSyntax == FeatureSyntax.DIMENSION)
                            {
                                restrictedFeature = _featureManagerProvider.GetDimensionFeatureManager(featureId);
                            }
                            else if (featureSyntax == FeatureSyntax.STRING)
                            {
                                restrictedFeature = _featureManagerProvider.GetStringFeatureManager(featureId);
                            }

                            // Unsupported features are dropped. If every one is dropped, the rule
                            // is not added.
                            if (restrictedFeature != null && restrictedFeature.IsSupported())
                            {
                                triggerFeatures.Add(restrictedFeature);
                                triggerFeaturesAsFeatures.Add(featureId);
                            }

                            //When more than one "restricted-feature" specifies an action, the last action specified is used.
                            var actionAttr = contextElement.Attribute("action");
                            // An action is still read from elements whose feature was skipped.
                            // With no action attribute at all, the action stays UNRESTRICTED.
                            if (actionAttr != null)
                            {
                                switch (actionAttr.Value)
                                {
                                    case "disable":
                                        action = StateEnum.DISABLED;
                                        break;
                                    case "hide":
                                        action = StateEnum.HIDDEN;
                                        break;
                                    case "require":
                                        action = StateEnum.REQUIRED;
                                        break;
                                    case "do-not-disable":
                                        action = StateEnum.ENABLED;
                                        break;
                                    case "invalidate":
                                        action = StateEnum.INVALID;
                                        break;
                                    case "sync":
                                        action = StateEnum.SYNCED;
                                        break;
                                    default:
                                        ObrefenDebug.Assert(false, "Unhandled state action: " + actionAttr.Value);
                                        break;
                                }
                            }
                        }

                        if (triggerFeatures.Count > 0)
                        {
                            // An empty context keeps the bare state id. Otherwise it becomes
                            // "<id>-<context>".
                            var stateRuleStateId = context == "" ? stateId : stateId + "-" + context;
                            VoyagerStateRule rule = new VoyagerStateRule(triggerFeatures, stateRuleStateId, action);

                            // Routing depends on substrings of the id, so a state id that happens
                            // to contain "insert-sheet" goes to the insert rules even without that
                            // context. The insert check runs first.
                            if (rule.StateId.Contains("insert-sheet"))
                            {
                                _stateManager.AddInsertStateRule(rule);
                            }
                            else if (rule.StateId.Contains("page-overrides"))
                            {
                                _stateManager.AddExceptionStateRule(rule);
                            }
                            else
                            {
                                // Only rules outside the insert and override routes are registered
                                // with their trigger features.
                                _stateManager.AddStateRule(rule, triggerFeaturesAsFeatures);
                            }
                        }
                    }

                }
                else
                {
                    // create the current value state rule
                    List<VoyagerCurrentValueStateRule> rules = VoyagerCurrentValueStateRule.Create(ruleElement, _featureManagerProvider);

                    // Null entries from the factory are skipped.
                    foreach (var rule in rules)
                    {
                        // create the state rule
                        if (rule != null)
                        {
                            if (rule.AlwaysExecute)
                            {
                                // Insert and override rules take those routes even when
                                // always-execute is set, so the always-execute list only holds the
                                // other rules.
                                if (rule.StateId.Contains("insert-sheet"))
                                {
                                    _stateManager.AddInsertStateRule(rule);
                                }
                                else if (rule.StateId.Contains("page-overrides"))
                                {
                                    _stateManager.AddExceptionStateRule(rule);
                                }
                                else
                                {
                                    _stateManager.AddStateRuleToAlwaysExecute(rule);
                                }
                            }
                            else
                            {
                                if (rule.StateId.Contains("insert-sheet"))
                                {
                                    _stateManager.AddInsertStateRule(rule);
                                }
                                else if (rule.StateId.Contains("page-overrides"))
                                {
                                    _stateManager.AddExceptionStateRule(rule);
                                }
                                else
                                {
                                    List<FeatureIdentifierClr> features = rule.GetFeatureIdentifiers();
                                    _stateManager.AddStateRule(rule, features);
                                }
                            }

                        }
                    }
                }
            }
        }

        // read the state rule definitions from data file
        private void ReadDataFile()
        {
            Uri uri = new Uri(_stateRuleFilename, UriKind.RelativeOrAbsolute);
            StreamResourceInfo info = null;
            try
            {
                info = Application.GetResourceStream(uri);
                // A missing resource leaves the document null, and no rules are created or
                // initialized.
                if (null == info || null == info.Stream)
                {
                    return;
                }
            }
            catch (IOException)
            {
                // Bug 48389
                // there is no routine to query for resource existence, and IOException is thrown if nonexistent.
                // catch for now to prevent unhandled exception.
                return;
            }

            // Setting XmlResolver to null stops external entities and DTDs from being fetched
            // while loading.
            XmlReader xmlReader = new XmlTextReader(info.Stream) { XmlResolver = null };
            _stateRuleDocument = XDocument.Load(xmlReader);

            // Create all of our state rules from our xml file
            CreateStateRules();

            // now that the rules have been created we need to set the initial state
            _stateManager.InitializeState();
        }

        // If this rule can be used the context where the state is evaluating its rules, create a new instance of the rule for the context
        private FeatureIdentifierClr BuildFeatureInContext(FeatureIdentifierClr baseFeature, string context)
        {
            // these are contexts that require careful attention in the model layer if they require a calculated context
            //  example: special-pages in "Booklet with covers & inserts"
            if (context == "")
            {
                return new FeatureIdentifierClr(baseFeature);
            }
            else if (context == "cover-back")
            {
                return new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_BACK_COVER), baseFeature);
            }
            else if (context == "cover-front")
            {
                return new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_FRONT_COVER), baseFeature);
            }
            else if (context == "page-overrides")
            {
                return new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_SP), baseFeature);
            }
            else if (context == "insert-sheet")
            {
                return new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET), baseFeature);
            }

            ObrefenDebug.Assert(false, "Unexpected context in State Rule: " + context);
            return new FeatureIdentifierClr(baseFeature);
        }

        static private List<string> ReadContextsForRule(XElement ruleElement)
        {
            var contexts = new List<string>();

            //multiple context support
            var contextElements = ruleElement.Elements("context").ToList();

            // With no context elements the rule gets a single empty context.
            if (contextElements == null || contextElements.Count() < 1)
            {
                contexts.Add("");
            }
            else
            {

                foreach (var e in contextElements)
                {
                    // Checks use Contains, so "cover-back-pad" has to be tested before
                    // "cover-back" or it would be caught as "cover-back".
                    if (e.Value.Contains("cover-back-pad"))
                    {
                        ObrefenDebug.Assert(!contexts.Contains("cover-back-pad"));
                        // BuildFeatureInContext accepts "cover-back" and "cover-front", not
                        // "cover-back-pad".
                        contexts.Add("cover-back-pad");
                    }
                    else if (e.Value.Contains("cover-back"))
                    {
                        ObrefenDebug.Assert(!contexts.Contains("cover-back"));
                        contexts.Add("cover-back");
                    }
                    else if (e.Value.Contains("cover-front"))
                    {
                        ObrefenDebug.Assert(!contexts.Contains("cover-front"));
                        contexts.Add("cover-front");
                    }
                    else if (e.Value.Contains("insert-sheet"))
                    {
                        ObrefenDebug.Assert(!contexts.Contains("insert-sheet"));
                        contexts.Add("insert-sheet");
                    }
                    else if (e.Value.Contains("page-overrides"))
                    {
                        ObrefenDebug.Assert(!contexts.Contains("page-overrides"));
                        contexts.Add("page-overrides");
                    }
                    else
                    {
                        // An unrecognised context element adds an empty context. Several of them
                        // can add duplicate empty contexts, and the asserts do not check for
                        // these.
                        contexts.Add("");
                    }
                }
            }

            return contexts;
        }

        public void Dispose()
        {
        }
    }
}
