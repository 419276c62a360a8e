/*
 * Holds what every trigger shares: a feature manager, a comparison operator and two flags.
 * Subclasses read these in Evaluate and copy them into the clones they make for special-page
 * contexts.
 */
namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using static ObbeNo.DataModelIdsClr;

    public abstract class VoyagerStateRuleTrigger
    {
        protected IFeatureManager _featureManager;
        protected Operator _operator;
        /// <summary>
        /// Evaluate returns this value when no feature manager was given.
        /// </summary>
        protected bool _evaluateUnsupportedFeatureAsTrue;
        protected bool _dontTranslateJobLevel;

        /// <summary>
        /// Abstract method to run the trigger evaluation.
        /// </summary>
        public abstract bool Evaluate();

        /// <summary>
        /// Each subclass builds a new trigger of its own kind for the context and leaves this one
        /// unchanged.
        /// </summary>
        public abstract VoyagerStateRuleTrigger GenerateTriggerForSpecialPageContext(ISpecialPagesServicesClr specialPagesServicesClr, IFeatureManagerProvider featureManagerProvider, string context);

        public VoyagerStateRuleTrigger(IFeatureManager featureManager, Operator op, bool evaluateUnsupportedFeatureAsTrue, bool dontTranslateJobLevel)
        {
            // A null manager is accepted. Feature is then left unset, and the subclasses treat the
            // trigger as unsupported.
            if (featureManager != null)
            {
                this._featureManager = featureManager;
                this.Feature = this._featureManager.GetFeature();
            }

            this._operator = op;
            this._evaluateUnsupportedFeatureAsTrue = evaluateUnsupportedFeatureAsTrue;
            this._dontTranslateJobLevel = dontTranslateJobLevel;
        }

        /// <summary>
        /// Read-only property to get the feature this trigger uses.
        /// </summary>
        public FeatureIdentifierClr Feature { get; private set; }
    }
}
