/*
 * Reports whether the job-notes feature set is available, so the UI can decide whether to offer
 * it. The constructor registers the handler with the feature-set support manager for FS_JOB_NOTES.
 * Each later query then checks, at call time, whether a banner-message string feature manager
 * exists and is supported. Integrating source data changes nothing and returns true.
 */
using System;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class JobNotesHandler: IUIHandler, IDisposable, IFeatureSetSupportDeterminer
    {
        IUIServices _uiServices;

        public JobNotesHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
            // Registration in the constructor lets the support manager query this instance as soon
            // as it exists.
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_JOB_NOTES, this);
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            return true;
        }

        #region Implement: IFeatureSetSupportDeterminer
        public bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            if (featureSet == FeatureSetEnum.FS_JOB_NOTES)
            {
                IStringFeatureManager jobNotesFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_BANNER_MESSAGE));
                // A null manager counts as unsupported, as does one that reports no support.
                return ((jobNotesFeatureManager != null) && (jobNotesFeatureManager.IsSupported()));
            }

            // Any feature set other than FS_JOB_NOTES is reported unsupported.
            return false;
        }
        #endregion


        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
