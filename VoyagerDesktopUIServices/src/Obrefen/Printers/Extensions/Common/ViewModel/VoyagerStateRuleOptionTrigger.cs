/*
 * A trigger tests whether an option feature's value is one of a listed set of values. EQUAL_TO is
 * true on a match and NOT_EQUAL_TO is true when nothing matches. A flag chooses whether the raw
 * current value or the effective current value is read. Without a feature manager it returns the
 * configured fallback. Cloning for a special-page context re-indexes the feature identifier from
 * the context string and fetches an option manager, passing on the same values list.
 */
using CoreInterop;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;

    public class VoyagerStateRuleOptionTrigger : VoyagerStateRuleTrigger
    {
        /// <summary>
        /// Clones get this same list instance, so a change to it is seen by every copy.
        /// </summary>
        protected List<ValueEnum> _values;

        public VoyagerStateRuleOptionTrigger(IOptionFeatureManager featureManager, Operator op, List<ValueEnum> values, bool evaluateUnsupportedFeatureAsTrue, bool dontTranslateJobLevel) :
            base(featureManager, op, evaluateUnsupportedFeatureAsTrue, dontTranslateJobLevel)
        {
            _values = values;
        }

        public List<ValueEnum> Values
        {
            get
            {
                return _values;
            }
        }

        public override bool Evaluate()
        {
            if (_featureManager == null)
            {
                return _evaluateUnsupportedFeatureAsTrue;
            }

            ValueEnum val = ValueEnum.VOYAGER_VALUE_NONE; // feature isn't allowed to be NONE.  Hopefully nobody will ever want to know the value if it is NONE :-)
            // When the flag is set, the raw current value is compared; otherwise the effective
            // current value from the manager is used.
            if (_dontTranslateJobLevel)
            {
                val = (this._featureManager as IOptionFeatureManager).GetCurrentValue();
            }
            else
            {
                val = (this._featureManager as IOptionFeatureManager).GetEffectiveCurrentValue();
            }

            // With values [A, B] and current value B, EQUAL_TO returns true and NOT_EQUAL_TO
            // returns false. An empty list makes EQUAL_TO always false and NOT_EQUAL_TO always
            // true.
            switch (_operator)
            {
                case Operator.EQUAL_TO:
                    {
                        foreach (ValueEnum value in this._values)
                        {
                            if (value == val)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                case Operator.NOT_EQUAL_TO:
                    {
                        foreach (ValueEnum value in this._values)
                        {
                            if (value == val)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
            }

            // Only an operator outside the two cases reaches this point; after the assert the
            // trigger counts as true.
            ObrefenDebug.Assert(false, "Unreachable");
            return true;
        }

        public override VoyagerStateRuleTrigger GenerateTriggerForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context)
        {
            if (_featureManager == null)
            {
                // A null manager is carried into the clone, so the clone keeps returning the
                // fallback.
                return new VoyagerStateRuleOptionTrigger(null, _operator, _values, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
            }

            var featureIdentifier = new FeatureIdentifierClr(_featureManager.GetFeature());
            string[] parts = context.Split('-');
            uint index = 0;
            // The index comes from the last dash-separated part of the context, 0 if it does not
            // parse. The first part decides between the insert-sheet and special-pages groups.
            uint.TryParse(parts[parts.Count() - 1], out index);
            FeatureEnum groupFeatureId = parts[0] == "insert" ? FeatureEnum.VOYAGER_FEATURE_INSERT_SHEET : FeatureEnum.VOYAGER_FEATURE_SP;
            var success = specialPagesServicesClr.AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref featureIdentifier, groupFeatureId, index);
            ObrefenDebug.Assert(success, "Call to AssignSpecificIndexToSpecialPagesFeatureIdentifierClr() failed, for " + groupFeatureId + "[" + index + "]. Let Dana or Lee know.\n\nIt is OK to continue.", "success");

            return new VoyagerStateRuleOptionTrigger(featureManagerProvider.GetOptionFeatureManager(featureIdentifier), _operator, _values, _evaluateUnsupportedFeatureAsTrue, _dontTranslateJobLevel);
        }
    }
}
