/*
 * A trigger tests whether an integer feature's current value lies in an inclusive range. EQUAL_TO
 * reports membership and NOT_EQUAL_TO reports non-membership. A missing feature manager makes it
 * return the configured fallback. Cloning for a special-page context re-indexes the feature
 * identifier from the context's trailing number and looks up an integer manager for it, keeping
 * the range, operator and flags.
 */
using CoreInterop;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;
    using static ObbeNo.DataModelIdsClr;

    public class VoyagerStateRuleIntegerTrigger : VoyagerStateRuleTrigger
    {
        /// <summary>
        /// Item1 is the lower bound and Item2 the upper, both inclusive. The same tuple instance is
        /// passed to clones.
        /// </summary>
        protected Tuple<int, int> _range;

        public VoyagerStateRuleIntegerTrigger(IIntegerFeatureManager featureManager, Operator op, Tuple<int, int> range, bool evaluateUnsupportedFeatureAsTrue, bool dontTranslateJobLevel) :
            base(featureManager, op, evaluateUnsupportedFeatureAsTrue, dontTranslateJobLevel)
        {
            _range = range;
        }

        public Tuple<Int32, Int32> Range
        {
            get
            {
                return _range;
            }
        }

        public override bool Evaluate()
        {
            if (_featureManager == null)
            {
                return _evaluateUnsupportedFeatureAsTrue;
            }

            int val = (this._featureManager as IIntegerFeatureManager).GetCurrentValue();

            switch (_operator)
            {
                case Operator.EQUAL_TO:
                    {
                        // With range (2, 5), a value of 5 is inside, so EQUAL_TO gives true; a
                        // value of 6 is outside and gives false. If Item1 exceeds Item2, no value
                        // is inside.
                        if (val >= _range.Item1 && val <= _range.Item2)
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
                        if (val >= _range.Item1 && val <= _range.Item2)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
            }

            // Only an operator other than the two handled gets here; true is returned after the
            // assert.
            ObrefenDebug.Assert(false, "Unreachable");
            return true;
        }

        public override VoyagerStateRuleTrigger GenerateTriggerForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context)
        {
            if (_featureManager == null)
            {
                // There is no identifier to re-index, so the clone keeps a null manager and goes
                // on returning the fallback.
                return new VoyagerStateRuleIntegerTrigger(null, _operator, _range, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
            }

            var featureIdentifier = new FeatureIdentifierClr(_featureManager.GetFeature());
            string[] parts = context.Split('-');
            uint index = 0;
            uint.TryParse(parts[parts.Count() - 1], out index);
            // "insert-2" selects the insert-sheet group with index 2. "sp-x" selects the
            // special-pages group with index 0, because TryParse fails on "x".
            FeatureEnum groupFeatureId = parts[0] == "insert" ? FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET : FeatureEnum.VOYAGER_FEATURE_SP;
            var success = specialPagesServicesClr.AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref featureIdentifier, groupFeatureId, index);
            ObrefenDebug.Assert(success, "Call to AssignSpecificIndexToSpecialPagesFeatureIdentifierClr() failed, for " + groupFeatureId + "[" + index + "]. Let Dana or Lee know.\n\nIt is OK to continue.", "success");

            return new VoyagerStateRuleIntegerTrigger(featureManagerProvider.GetIntegerFeatureManager(featureIdentifier), _operator, _range, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
        }
    }
}
