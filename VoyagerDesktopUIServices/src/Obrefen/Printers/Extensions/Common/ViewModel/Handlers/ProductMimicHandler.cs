/*
 * Publishes string features naming the product mimic images (base image, overlay, tray overlay and
 * output bin overlay) and keeps them current as printer options change. IntegrateSourceData stores
 * the feature manager provider, asks ProductMimicUtility for each image name from the current
 * option values, registers those names with the source data integrator and then fetches a string
 * feature manager for each. While the current values are first read, the handler subscribes to
 * CurrentValueChanged on the supported option features and on the tray and output bin managers.
 * Each change handler recomputes the affected name and writes it through the matching string
 * feature manager, so those managers must be assigned, at the end of IntegrateSourceData, before
 * any change arrives.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using ObbeNo;
using DataModelIdsClr = ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class ProductMimicHandler : IUIHandler, IDisposable
    {
        #region Variable Declaration
        /// <summary>
        /// Obtained from the UI services in the constructor; it turns option values into image
        /// names.
        /// </summary>
        private ProductMimicUtility _productMimicUtility;
        protected IUIServices _uiServices;
        private IStringFeatureManager _productMimicFeatureManager;
        private IStringFeatureManager _productMimicOverlayFeatureManager;
        private IStringFeatureManager _trayOverlayFeatureManager;
        private IOptionFeatureManager _trayFeatureManager;
        /// <summary>
        /// Assigned in IntegrateSourceData; every lookup of current values goes through it, so
        /// nothing here works before that call.
        /// </summary>
        private IFeatureManagerProvider _featureManagerProvider;
        private IStringFeatureManager _outputBinOverlayFeatureManager;
        private IOptionFeatureManager _outputBinFeatureManager;
        private FeatureIdentifierClr _productMimicFeature;
        private FeatureIdentifierClr _productMimicOverlayFeature;
        private FeatureIdentifierClr _trayOverlayFeature;
        private FeatureIdentifierClr _outputBinOverlayFeature;
        /// <summary>
        /// Stays null until the first GetCurrentProductMimicValues call, then holds, in superset
        /// order, the names of the superset features the provider reports as supported.
        /// </summary>
        private List<string> _supportedFeatures;
        #endregion

        #region Constructor & Destructor
        public ProductMimicHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
            // The constructor only gets the utility; all feature lookups wait until
            // IntegrateSourceData supplies the provider.
            _productMimicUtility = uiServices.GetProductMimicUtility();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handler for supported Product Mimic feature's value is changed
        /// </summary>
        private void InstallableOption_CurrentValueChanged(object sender, EventArgs e)
        {
            string imageName,overlayImgName;
            // Any supported option can affect both the base image and its overlay, so both names
            // are recomputed from a fresh snapshot of all supported values.
            _productMimicUtility.GetBaseMimicImageName(GetCurrentProductMimicValues(), out imageName, out overlayImgName, true);
            _productMimicFeatureManager.SetCurrentValue(imageName);
            _productMimicOverlayFeatureManager.SetCurrentValue(overlayImgName);
        }
        /// <summary>
        /// Handler for input tray value is changed
        /// </summary>
        private void InputTray_CurrentValueChanged(object sender, EventArgs e)
        {
            // The tray overlay depends on the current tray and on the mimic option values, so both
            // are read again here.
            string traoverlayImageName = _productMimicUtility.GetTrayOverlayImageName(GetCurrentTrayOverlayValue(), GetCurrentProductMimicValues());
            _trayOverlayFeatureManager.SetCurrentValue(traoverlayImageName);
        }
        /// <summary>
        /// Handler for output bin value is changed
        /// </summary>
        private void OutputBin_CurrentValueChanged(object sender, EventArgs e)
        {
            // Like the tray handler, this combines the current output bin value with the mimic
            // option values.
            string outputBinoverlayImageName = _productMimicUtility.GetOutputBinOverlayImageName(GetCurrentOutputBinOverlayValue(), GetCurrentProductMimicValues());
            _outputBinOverlayFeatureManager.SetCurrentValue(outputBinoverlayImageName);
        }
        /// <summary>
        /// Method to return feature name and current value for supported feature dependencies for product mimic
        /// </summary>
        private Dictionary<string, string> GetCurrentProductMimicValues()
        {
            // Initialization runs once, because the list is non-null afterwards; that also keeps
            // the change handler from being subscribed twice.
            if (_supportedFeatures == null)
            {
                InitializeSupportedFeatures();
            }
            Dictionary<string, string> _currentProductMimicValue = new Dictionary<string, string>();
            foreach (string featureName in _supportedFeatures)
            {
                FeatureIdentifierClr featureIdentifierClr = ConvertCpssStringToFeatureIdentifierClr(featureName);
                // kNaVal is the value passed to GetCurrentOptionValue before the option is read.
                DataModelIdsClr.ValueEnum valueEnum = DataModelIdsClr.ValueEnum.kNaVal;
                // The using block disposes the feature reference as soon as its value has been
                // read.
                using (OptionFeatureRefClr optionFeatureReference = (_featureManagerProvider.GetFeatureRef(featureIdentifierClr)) as OptionFeatureRefClr)
                {
                    valueEnum = optionFeatureReference.GetCurrentOptionValue(valueEnum);
                }
                // Keys are the feature name strings, so a name that appears twice in the superset
                // would make Add throw.
                _currentProductMimicValue.Add(featureName, ValueIdClr.GetCpssStringFromValueEnum(valueEnum));                
            }
            return _currentProductMimicValue;
        }

        /// <summary>
        /// Method to return the current input tray value
        /// </summary>
        private DataModelIdsClr.ValueEnum GetCurrentTrayOverlayValue()
        {
            // default of the enum is its zero member; IntegrateSourceData treats that result as
            // "no tray value" and then skips the tray overlay.
            DataModelIdsClr.ValueEnum currenttray = default(DataModelIdsClr.ValueEnum);
            // The manager is looked up and subscribed only once; if the provider returns null, the
            // lookup is repeated on the next call.
            if (_trayFeatureManager == null)
            {
                FeatureIdentifierClr trayOptIdCLR = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_MEDIA_COL/FEAT_INPUT_TRAY");
                _trayFeatureManager = _featureManagerProvider.GetOptionFeatureManager(trayOptIdCLR);
                if (_trayFeatureManager != null && (_trayFeatureManager.IsSupported()))
                {
                    _trayFeatureManager.CurrentValueChanged += InputTray_CurrentValueChanged;
                }
            }
            // An unsupported tray feature leaves the zero default in place.
            if ((_trayFeatureManager != null) && (_trayFeatureManager.IsSupported()))
            {
                currenttray = _trayFeatureManager.GetCurrentValue();
            }
            return currenttray;
        }
        /// <summary>
        /// Method to return the current output bin value
        /// </summary>
        private DataModelIdsClr.ValueEnum GetCurrentOutputBinOverlayValue()
        {
            DataModelIdsClr.ValueEnum currentOutBin = default(DataModelIdsClr.ValueEnum);
            // This follows the same lazy lookup and subscribe-once pattern as the tray getter.
            if (_outputBinFeatureManager == null)
            {
                FeatureIdentifierClr outBinIdCLR = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_OUTPUT_DESTINATION");
                _outputBinFeatureManager = _featureManagerProvider.GetOptionFeatureManager(outBinIdCLR);
                if (_outputBinFeatureManager != null && (_outputBinFeatureManager.IsSupported()))
                {
                    _outputBinFeatureManager.CurrentValueChanged += OutputBin_CurrentValueChanged;
                }
            }
            if ((_outputBinFeatureManager != null) && (_outputBinFeatureManager.IsSupported()))
            {
                currentOutBin = _outputBinFeatureManager.GetCurrentValue();
            }
            return currentOutBin;
        }
        /// <summary>
        /// Finds the supported features for productmimic 
        /// </summary>
        private void InitializeSupportedFeatures()
        {
            // Only names whose option feature exists and is supported end up here; an empty
            // superset gives an empty list.
            _supportedFeatures = new List<string>();
            List<string> superset = _productMimicUtility.GetMimicFeatureSuperset();
            foreach (string featureName in superset)
            {
                FeatureIdentifierClr featureIdentifierClr = ConvertCpssStringToFeatureIdentifierClr(featureName);
                if (featureIdentifierClr != null)
                {
                    IOptionFeatureManager optionFeatureManager = _featureManagerProvider.GetOptionFeatureManager(featureIdentifierClr);
                    if (optionFeatureManager != null)
                    {
                        if (optionFeatureManager.IsSupported())
                        {
                            // Each supported option gets the same handler, which recomputes the
                            // base and overlay names.
                            optionFeatureManager.CurrentValueChanged += InstallableOption_CurrentValueChanged;
                            _supportedFeatures.Add(featureName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the Cpss string and converts to feature identifier
        /// </summary>
        private FeatureIdentifierClr ConvertCpssStringToFeatureIdentifierClr(string featureName)
        {
            DataModelIdsClr.FeatureEnum _feature = FeatureIdClr.GetManagedFeatureEnumFromCpssString(featureName);
            // Every superset name is built as a child of kFeat_MediaCol, whatever the name is.
            return new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.kFeat_MediaCol, _feature);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Polulate Source data for ProductMimic
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // This must be set first, because the getters called below all use the provider.
            _featureManagerProvider = featureManagerProvider;

            _productMimicFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.kFeat_BasemimageFilename);
            // The overlay image name is published under the kFeat_FinisherModel identifier.
            _productMimicOverlayFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.kFeat_FinisherModel);
            // This snapshot is reused for the tray and output bin overlay names below.
            Dictionary<string, string> currentProductMimicValue = GetCurrentProductMimicValues();
            string imageName,overlayImgName;
            _productMimicUtility.GetBaseMimicImageName(GetCurrentProductMimicValues(), out imageName, out overlayImgName, true);
            sourceDataIntegrator.AddStringFeatureAsSupported(_productMimicFeature, imageName);
            sourceDataIntegrator.AddStringFeatureAsSupported(_productMimicOverlayFeature, overlayImgName);

            _trayOverlayFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.kFeat_TrayOverlayImage);
            DataModelIdsClr.ValueEnum currenttray = GetCurrentTrayOverlayValue();
            // When the tray value is the zero default, the tray overlay feature is not registered
            // at all.
            if (currenttray != default(DataModelIdsClr.ValueEnum))
            {
                string traoverlayImageName = _productMimicUtility.GetTrayOverlayImageName(currenttray, currentProductMimicValue);
                sourceDataIntegrator.AddStringFeatureAsSupported(_trayOverlayFeature, traoverlayImageName);
            }

            _outputBinOverlayFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.kFeat_MimicOutputBinOverlayImage);
            DataModelIdsClr.ValueEnum currentOutBin = GetCurrentOutputBinOverlayValue();
            // The output bin overlay is likewise registered only for a non-default current bin.
            if (currentOutBin != default(DataModelIdsClr.ValueEnum))
            {
                string outputBinoverlayImageName = _productMimicUtility.GetOutputBinOverlayImageName(currentOutBin, currentProductMimicValue);
                sourceDataIntegrator.AddStringFeatureAsSupported(_outputBinOverlayFeature, outputBinoverlayImageName);
            }

            // Managers are fetched after registration; the change handlers write new names through
            // them, including the tray and bin overlay managers even when those features were not
            // registered.
            _productMimicFeatureManager = featureManagerProvider.GetStringFeatureManager(_productMimicFeature);
            _productMimicOverlayFeatureManager = featureManagerProvider.GetStringFeatureManager(_productMimicOverlayFeature);
            _trayOverlayFeatureManager = featureManagerProvider.GetStringFeatureManager(_trayOverlayFeature);
            _outputBinOverlayFeatureManager = featureManagerProvider.GetStringFeatureManager(_outputBinOverlayFeature);
            // The method never reports failure.
            return true;
        }

        public void Dispose()
        {
            // The null checks allow Dispose to be called before IntegrateSourceData has created
            // these identifiers.
            if (_trayOverlayFeature != null)
            {
                _trayOverlayFeature.Dispose();
            }
            if (_productMimicFeature != null)
            {
                _productMimicFeature.Dispose();
            }
        }
        #endregion
    }
}
