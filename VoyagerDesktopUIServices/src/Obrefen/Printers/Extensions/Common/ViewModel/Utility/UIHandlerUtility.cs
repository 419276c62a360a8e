/*
 * Builds feature identifiers, optionally nested under a parent context identifier, and fetches the
 * matching option, dimension or integer feature manager from the UI services' provider.
 * AddOptionFeatureAsSupported first registers a UI-defined option feature with the source data
 * integrator and then looks up its manager under the same identifier. Every lookup follows one
 * rule: a null context uses the feature on its own, and a non-null context builds a two-part
 * identifier of context and feature. GetContextFromSenderObject goes the other way and recovers
 * that context from a feature manager passed in as sender.
 */
using CoreInterop;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    // Helper utility class for adding features to job ticket database that are added
    // only if specific conditions are met in the UI.  Also, collect references
    // to options, dimensions, and integers that might be UI-only for temporary
    // or side impact reasons.
    public class UIHandlerUtility
    {
        /// <summary>
        /// Both references are kept for the object's lifetime, and each method below depends on one
        /// or both of them.
        /// </summary>
        public UIHandlerUtility(Obrefen.Printers.Extensions.Common.Interfaces.IUIServices uiServices, Obrefen.Printers.Extensions.Common.Model.Interfaces.ISourceDataIntegrator sourceDataIntegrator)
        {
            _uiServices = uiServices;
            _sourceDataIntegrator = sourceDataIntegrator;
        }

        /// <summary>
        /// The values, default, current value and both flags are passed unchanged to the
        /// integrator. The provider lookup runs only after registration and uses the identical
        /// identifier, so the returned manager is the provider's manager for the feature just
        /// added.
        /// </summary>
        public IOptionFeatureManager AddOptionFeatureAsSupported(FeatureEnum eFeature, FeatureIdentifierClr context, List<ValueEnum> values, ValueEnum defaultValue, ValueEnum currentValue, bool isRequired, bool initialValueIsCurrentValue)
        {

            FeatureIdentifierClr feature;

            if (context == null)
            {
                feature = new FeatureIdentifierClr(eFeature);
            }
            else
            {
                feature = new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature));
            }

            _sourceDataIntegrator.AddOptionFeatureAsSupported(feature, values, defaultValue, currentValue, isRequired, initialValueIsCurrentValue);

            return _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(feature);
        }

        /// <summary>
        /// With a null context the feature is looked up at top level; otherwise it is looked up as
        /// the child of context.
        /// </summary>
        public IOptionFeatureManager GetOptionFeatureInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified option feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = new FeatureIdentifierClr(eFeature);
            }
            else
            {
                feature = new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature));
            }

            return _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(feature);
        }

        /// <summary>
        /// Unlike the FeatureEnum overload, a null context passes the caller's identifier object
        /// through unchanged instead of building a new one.
        /// </summary>
        public IOptionFeatureManager GetOptionFeatureInContext(FeatureIdentifierClr optionFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified option feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = optionFeature;
            }
            else
            {
                feature = new FeatureIdentifierClr(context, optionFeature);
            }

            return _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(feature);
        }

        /// <summary>
        /// Same null-context rule as the option lookups, but the dimension manager is requested
        /// from the provider.
        /// </summary>
        public IDimensionFeatureManager GetDimensionFeatureInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified dimension feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = new FeatureIdentifierClr(eFeature);
            }
            else
            {
                feature = new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature));
            }

            return _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(feature);
        }

        /// <summary>
        /// With a null context the caller's dimension identifier is used as is.
        /// </summary>
        public IDimensionFeatureManager GetDimensionFeatureInContext(FeatureIdentifierClr dimensionFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified dimension feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = dimensionFeature;
            }
            else
            {
                feature = new FeatureIdentifierClr(context, dimensionFeature);
            }

            return _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(feature);
        }

        /// <summary>
        /// Same null-context rule as the option lookups, but the integer manager is requested from
        /// the provider.
        /// </summary>
        public IIntegerFeatureManager GetIntegerFeatureInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified integer feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = new FeatureIdentifierClr(eFeature);
            }
            else
            {
                feature = new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature));
            }

            return _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(feature);
        }

        /// <summary>
        /// With a null context the caller's integer identifier is used as is.
        /// </summary>
        public IIntegerFeatureManager GetIntegerFeatureInContext(FeatureIdentifierClr integerFeature, FeatureIdentifierClr context)
        {
            // Retrieve the specified integer feature in its context

            FeatureIdentifierClr feature;
            if (context == null)
            {
                feature = integerFeature;
            }
            else
            {
                feature = new FeatureIdentifierClr(context, integerFeature);
            }

            return _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(feature);
        }

        /// <summary>
        /// The sender must be an IFeatureManager. The setting parent of its feature is the context
        /// form that the InContext methods expect, so passing it with another FeatureEnum reaches a
        /// feature under the same parent.
        /// </summary>
        public FeatureIdentifierClr GetContextFromSenderObject(object sender)
        {
            // Retrieve the feature manager encapsulated in the sender
            IFeatureManager featureManager = sender as IFeatureManager;

            FeatureIdentifierClr senderFeature = featureManager.GetFeature();

            // Retrieve the setting parent, also know as "context".
            return senderFeature.GetSettingParent();
        }


        private IUIServices _uiServices;
        private ISourceDataIntegrator _sourceDataIntegrator;

    }
}
