/*
 * A state rule ties a list of trigger features to one action state. It yields that action state
 * only when every trigger feature reports itself restricted, and UNRESTRICTED as soon as one does
 * not. The rule can be cloned for a numbered special-page or insert-sheet context. Each trigger's
 * identifier is re-indexed through the special-pages service, and a manager of the same kind is
 * fetched from the provider. The trigger identifiers are exposed so a caller can register the rule
 * against them.
 */
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;

    public class VoyagerStateRule : IStateRule
    {
        private List<IFeatureManager> _triggerFeatures;
        private string _stateId;
        private StateEnum _actionState;

        public VoyagerStateRule(List<IFeatureManager> triggerFeatures, string stateId, StateEnum actionState)
        {
            this._triggerFeatures = triggerFeatures;
            this._stateId = stateId;
            this._actionState = actionState;
        }

        public string StateId
        {
            get
            {
                return _stateId;
            }
        }

        public StateEnum ActionState
        {
            get
            {
                return _actionState;
            }
        }

        /// <summary>
        /// The loop stops at the first unrestricted feature. An empty trigger list falls straight
        /// through and returns the action state.
        /// </summary>
        public StateEnum Evaluate()
        {
            foreach (var feature in _triggerFeatures)
            {
                if (!feature.IsRestricted())
                {
                    return StateEnum.UNRESTRICTED;
                }
            }

            return _actionState;
        }

        public VoyagerStateRule GenerateStateRuleForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context)
        {
            // The last dash-separated part is the index and the first part picks the group. For
            // "insert-3" the parts are ["insert","3"], giving index 3 and the insert-sheet group;
            // any other first part picks the special-pages group. A last part that is not a uint
            // leaves index at 0.
            string[] parts = context.Split('-');
            uint index = 0;
            uint.TryParse(parts[parts.Length - 1], out index);
            FeatureEnum groupFeatureId = parts[0] == "insert" ? FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET : FeatureEnum.VOYAGER_FEATURE_SP;
            List<IFeatureManager> newFeatures = new List<IFeatureManager>();
            foreach (var feature in _triggerFeatures)
            {
                var featureIdentifier = new FeatureIdentifierClr(feature.GetFeature());
                // The identifier is passed by ref so the call can rewrite it for the group and
                // index. Success is only handed to the assert below.
                var success = specialPagesServicesClr.AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref featureIdentifier, groupFeatureId, index);
                ObrefenDebug.Assert(success, "Call to AssignSpecificIndexToSpecialPagesFeatureIdentifierClr() failed, for " + groupFeatureId + "[" + index + "]. Let Dana or Lee know.\n\nIt is OK to continue.", "success");
                // The manager kind follows the interface the old manager implements, checked in
                // this order, so the clone keeps the same value type.
                IFeatureManager newFeature = null;
                if (feature is IOptionFeatureManager)
                {
                    newFeature = featureManagerProvider.GetOptionFeatureManager(featureIdentifier);
                }
                else if (feature is IBooleanFeatureManager)
                {
                    newFeature = featureManagerProvider.GetBooleanFeatureManager(featureIdentifier);
                }
                else if (feature is IStringFeatureManager)
                {
                    newFeature = featureManagerProvider.GetStringFeatureManager(featureIdentifier);
                }
                else if (feature is IIntegerFeatureManager)
                {
                    newFeature = featureManagerProvider.GetIntegerFeatureManager(featureIdentifier);
                }
                else if (feature is IDimensionFeatureManager)
                {
                    newFeature = featureManagerProvider.GetDimensionFeatureManager(featureIdentifier);
                }
                else
                {
                    ObrefenDebug.Assert(false, "Unhandled feature type: " + feature.GetType().ToString(), "false");
                }

                if (newFeature != null)
                {
                    newFeatures.Add(newFeature);
                }
                else
                {
                    // One unmapped feature voids the whole clone, and the caller gets null rather
                    // than a rule with fewer triggers.
                    return null;
                }
            }

            // The parsed index is appended to the id, so state id "x" with context "insert-3"
            // becomes "x-3".
            return new VoyagerStateRule(newFeatures, _stateId + "-" + index, _actionState);
        }

        public List<FeatureIdentifierClr> GetFeatureIdentifiers()
        {
            var features = new List<FeatureIdentifierClr>();
            foreach (var feature in _triggerFeatures)
            {
                features.Add(feature.GetFeature());
            }

            return features;
        }
    }
}
