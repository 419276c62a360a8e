/*
 * Publishes three string features naming product mimic images (a base image, an overlay image and
 * a tray overlay image), whose names ProductMimicUtility derives from the current values of
 * installable-option features and the input tray. IntegrateSourceData has to run first: it stores
 * the feature manager provider, registers the string features with their starting image names, and
 * looks up the string feature managers that later updates write to. The first reads of the option
 * and tray values also subscribe to those features' change events. From then on, each change
 * recomputes the image names and pushes them through the string feature managers.
 */
using System;
using System.Collections.Generic;
using System.Windows;


using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Handler that keeps the mimic image string features in step with the option and tray features
    /// they are derived from.
    /// </summary>
    public class ProductMimicHandler : IUIHandler, IDisposable
    {
        #region Fields

        private ProductMimicUtility _productMimicUtility;

        protected IUIServices _uiServices;
        private IStringFeatureManager _productMimicFeatureManager;
        private IStringFeatureManager _productMimicOverlayFeatureManager;
        private IStringFeatureManager _trayOverlayFeatureManager;
        private IOptionFeatureManager _trayFeatureManager;
        private IFeatureManagerProvider _featureManagerProvider;
        private FeatureIdentifierClr _productMimicFeature;
        private FeatureIdentifierClr _productMimicOverlayFeature;
        private FeatureIdentifierClr _trayOverlayFeature;
        
        private List<string> _supportedFeatures;

        #endregion

        #region Constructors

        public ProductMimicHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
            // The double cast through object defers the check to run time; an InvalidCastException
            // is thrown here if uiServices does not also implement IVDUIServices.
            _productMimicUtility = ((IVDUIServices)(object)uiServices).GetProductMimicUtility();
        }

        #endregion

        #region Eventhandlers

        private void InstallableOption_CurrentValueChanged(object sender, EventArgs e)
        {
            string baseImageName;
            string overlayImageName;

            // Any single option change recomputes both the base and the overlay name from the
            // current values of every supported option, not just the one that changed.
            _productMimicUtility.GetBaseMimicImageName(GetCurrentProductMimicValues(), out baseImageName, out overlayImageName);
        
            _productMimicFeatureManager.SetCurrentValue(baseImageName);
            _productMimicOverlayFeatureManager.SetCurrentValue(overlayImageName);
        }

        private void InputTray_CurrentValueChanged(object sender, EventArgs e)
        {
            // The tray overlay name depends on the tray value and on the option values together,
            // so both are read again on every tray change.
            string TrayOverlayImageName = _productMimicUtility.GetTrayOverlayImageName(GetCurrentTrayOverlayValue(), GetCurrentProductMimicValues());
            _trayOverlayFeatureManager.SetCurrentValue(TrayOverlayImageName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a map from each supported option's feature name to its current value in string
        /// form. The first call builds the supported list and, in doing so, subscribes to the
        /// change event of each supported option.
        /// </summary>
        private Dictionary<string, string> GetCurrentProductMimicValues()
        {
            if (_supportedFeatures == null)
            {
                InitializeSupportedFeatures();
            }

            Dictionary<string, string> currentMimicValues = new Dictionary<string, string>();

            foreach (string overlayValueName in _supportedFeatures)
            {
                FeatureIdentifierClr featureIdentifierClr = ConvertCpssStringToFeatureIdentifierClr(overlayValueName);
                // UNSUPPORTED is the starting value handed to GetCurrentOptionValue.
                ValueEnum overlayValue = ObbeNo.DataModelIdsClr.ValueEnum.UNSUPPORTED;

                // The feature reference is disposed as soon as its value has been read.
                using (OptionFeatureRefClr featureRefClr = _featureManagerProvider.GetFeatureRefClr(featureIdentifierClr) as OptionFeatureRefClr)
                {
                    overlayValue = featureRefClr.GetCurrentOptionValue(overlayValue);
                }

                // Keys come from _supportedFeatures, so a name repeated in the superset would make
                // Add throw.
                currentMimicValues.Add(overlayValueName, ValueIdClr.GetCpssStringFromValueEnum(overlayValue));
            }

            return currentMimicValues;
        }

        /// <summary>
        /// Returns default(ValueEnum) when no supported tray feature exists, and
        /// IntegrateSourceData treats that value as "no tray overlay". If the provider returns a
        /// null manager, the lookup is tried again on the next call. An unsupported manager, by
        /// contrast, is cached and never subscribed.
        /// </summary>
        private ValueEnum GetCurrentTrayOverlayValue()
        {
            ValueEnum trayValue = default(ValueEnum);

            if (_trayFeatureManager == null)
            {
                var trayFeatureIdentifier = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_MEDIA_COL/FEAT_INPUT_TRAY");
                _trayFeatureManager = _featureManagerProvider.GetOptionFeatureManager(trayFeatureIdentifier);
                if (_trayFeatureManager != null && _trayFeatureManager.IsSupported())
                {
                    _trayFeatureManager.CurrentValueChanged += InputTray_CurrentValueChanged;
                }
            }

            if (_trayFeatureManager != null && _trayFeatureManager.IsSupported())
            {
                trayValue = _trayFeatureManager.GetCurrentValue();
            }

            return trayValue;
        }

        /// <summary>
        /// Narrows the utility's superset of mimic features to those the provider reports as
        /// supported, and subscribes to each of them as it is kept.
        /// </summary>
        private void InitializeSupportedFeatures()
        {
            _supportedFeatures = new List<string>();
            List<string> possibleFeatures = _productMimicUtility.GetMimicFeatureSuperset();

            foreach (string featureName in possibleFeatures)
            {
                FeatureIdentifierClr featureIdentifierClr = ConvertCpssStringToFeatureIdentifierClr(featureName);

                if (featureIdentifierClr != null)
                {
                    IOptionFeatureManager overlayFeatureManager = _featureManagerProvider.GetOptionFeatureManager(featureIdentifierClr);

                    if (overlayFeatureManager != null && overlayFeatureManager.IsSupported())
                    {
                        overlayFeatureManager.CurrentValueChanged += InstallableOption_CurrentValueChanged;
                        _supportedFeatures.Add(featureName);
                    }
                }
            }
        }

        private FeatureIdentifierClr ConvertCpssStringToFeatureIdentifierClr(string featureName)
        {
            ObbeNo.DataModelIdsClr.FeatureEnum calculatedFeatureEnum = FeatureIdClr.GetManagedFeatureEnumFromCpssString(featureName);
            // Every identifier pairs PRINT_AREA with the feature enum looked up from the name.
            FeatureIdentifierClr featureIdentifierClr = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINT_AREA, calculatedFeatureEnum);

            return featureIdentifierClr;
        }
        #endregion

        #region IUIHandler Members

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            _productMimicFeature = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.OUTPUT_BASE_MIMIC_IMAGE);
            _productMimicOverlayFeature = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.OUTPUT_MIMIC_OVERLAY_IMAGE);

            // This first call also triggers the lazy setup of the supported list and its event
            // subscriptions.
            Dictionary<string, string> currentMimicValues = GetCurrentProductMimicValues();

            string baseImageName;
            string overlayImageName;

            _productMimicUtility.GetBaseMimicImageName(GetCurrentProductMimicValues(), out baseImageName, out overlayImageName);
            sourceDataIntegrator.AddStringFeatureAsSupported(_productMimicFeature, baseImageName);
            sourceDataIntegrator.AddStringFeatureAsSupported(_productMimicOverlayFeature, overlayImageName);

            _trayOverlayFeature = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.OUTPUT_TRAY_MIMIC_OVERLAY);

            ValueEnum trayValue = GetCurrentTrayOverlayValue();
            // The tray overlay feature is registered only when a tray value exists. Its string
            // feature manager is still requested below in either case.
            if (trayValue != default(ValueEnum))
            {
                sourceDataIntegrator.AddStringFeatureAsSupported(_trayOverlayFeature, _productMimicUtility.GetTrayOverlayImageName(trayValue, currentMimicValues));
            }

            // These managers are fetched only after registration, and the event handlers rely on
            // them to publish new names.
            _productMimicFeatureManager = featureManagerProvider.GetStringFeatureManager(_productMimicFeature);
            _productMimicOverlayFeatureManager = featureManagerProvider.GetStringFeatureManager(_productMimicOverlayFeature);
            _trayOverlayFeatureManager = featureManagerProvider.GetStringFeatureManager(_trayOverlayFeature);

            // Always returns true.
            return true;
        }
        
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Releases the identifiers this handler created.
            if (_trayOverlayFeature != null) { _trayOverlayFeature.Dispose(); }
            
            if (_productMimicFeature != null) { _productMimicFeature.Dispose(); }
        }

        #endregion
    }
}
