/*
 * A trigger compares a boolean feature's current value with a fixed value. EQUAL_TO reports a
 * match and NOT_EQUAL_TO reports a mismatch. With no feature manager it returns the configured
 * fallback instead. It can be cloned for a special-page context: the feature identifier is
 * re-indexed by the context's trailing number, and a boolean manager is fetched for the new
 * identifier.
 */
using CoreInterop;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using static ObbeNo.DataModelIdsClr;

    public class VoyagerStateRuleBooleanTrigger : VoyagerStateRuleTrigger
    {
        protected bool _value;

        public VoyagerStateRuleBooleanTrigger(IBooleanFeatureManager featureManager, Operator op, bool value, bool evaluateUnsupportedFeatureAsTrue, bool dontTranslateJobLevel) :
            base(featureManager, op, evaluateUnsupportedFeatureAsTrue, dontTranslateJobLevel)
        {
            _value = value;
        }

        public bool Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// With a stored value of true, a current value of true gives true for EQUAL_TO and false
        /// for NOT_EQUAL_TO.
        /// </summary>
        public override bool Evaluate()
        {
            if (_featureManager == null)
            {
                return _evaluateUnsupportedFeatureAsTrue;
            }

            bool val = (this._featureManager as IBooleanFeatureManager).GetCurrentValue();

            switch (_operator)
            {
                case Operator.EQUAL_TO:
                    {
                        if (val == _value)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                case Operator.NOT_EQUAL_TO:
                    {
                        if (val == _value)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
            }

            // Only an operator other than the two handled reaches this point, and the trigger then
            // counts as true.
            ObrefenDebug.Assert(false, "Unreachable");
            return true;
        }

        public override VoyagerStateRuleTrigger GenerateTriggerForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context)
        {
            // With no manager there is no identifier to re-index, so the clone keeps a null
            // manager and the same fallback result.
            if (_featureManager == null)
            {
                return new VoyagerStateRuleBooleanTrigger(null, _operator, _value, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
            }

            var featureIdentifier = new FeatureIdentifierClr(_featureManager.GetFeature());
            // The context is parsed as in the state rule. The last dash-separated part is the
            // index, 0 if it is not a uint. A first part of "insert" picks the insert-sheet group
            // and anything else picks the special-pages group.
            string[] parts = context.Split('-');
            uint index = 0;
            uint.TryParse(parts[parts.Count() - 1], out index);
            FeatureEnum groupFeatureId = parts[0] == "insert" ? FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET : FeatureEnum.VOYAGER_FEATURE_SP;
            var success = specialPagesServicesClr.AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref featureIdentifier, groupFeatureId, index);

            ObrefenDebug.Assert(success, "Call to AssignSpecificIndexToSpecialPagesFeatureIdentifierClr() failed, for " + groupFeatureId + "[" + index + "]. Let Dana or Lee know.\n\nIt is OK to continue.", "success");

            // The operator, value and both flags carry over unchanged; only the manager is
            // replaced.
            return new VoyagerStateRuleBooleanTrigger(featureManagerProvider.GetBooleanFeatureManager(featureIdentifier), _operator, _value, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
        }
    }

}
