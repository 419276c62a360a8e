using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Adds dialog listening for the booklet creation dialog on top of the shared booklet and N-up
    /// handling in the base class.
    /// </summary>
    public class VDBookletNupHandler : BookletNupHandlerBase, IVDDialogListener, IStateChangeListener
    {
        private IVDUIServices _vdUiServices;

        public VDBookletNupHandler(IUIServices uiServices, IDataModelManager dataModelManager) : base(uiServices, dataModelManager)
        {
            _vdUiServices = uiServices as IVDUIServices;
        }

        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // Nothing is registered when the base rejects the data, so a failed integration leaves
            // no listeners behind.
            if (!base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider))
            {
                return false;
            }
            if (IsBookletLayoutSupport())
            {
                // Duplex state affects booklet layout, so state changes are only tracked when
                // booklet layout is supported.
                _vdUiServices.GetStateManager().AddListener("ui-duplex", this);
            }
            // The dialog listener is registered whether or not booklet layout is supported.
            _vdUiServices.GetDialogManager().AddDialogListener("booklet-creation-dialog", this);
            return true;
        }

        public void OnStateChanged(string stateId, StateEnum eState)
        {
            UpdateUiState();
        }
        #region IVDDialogListener
        /// <summary>
        ///  This is called just prior to the dialog opening
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns> false if dialog should not open</returns>
        public bool DialogIsOpening(string dialogId)
        {
            return true;
        }
        /// <summary>
        /// This is called just prior to the dialog opening.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <param name="data"></param>
        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        /// <summary>
        /// This is called when the user clicks okay
        /// </summary>
        /// <param name="dialogId">The Id of the dialog to open.</param>
        /// <returns>true if it is okay to close the dialog</returns>
        public bool UserClickedOk(string dialogId)
        {
            // Pushes the dialog's UI choices into the core features before the dialog is allowed
            // to close.
            SyncUiFeatureToCoreFeatures();
            return true;
        }

        /// <summary>
        /// This is called when the user clicks on cancel
        /// </summary>
        /// <param name="dialogId">The ID of the dialog that is closing.</param>
        /// <returns></returns>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// This is called just after the dialog closed
        /// </summary>
        /// <param name="dialogId">The ID of the dialog that is closing.</param>
        /// <returns></returns>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        #endregion IVDDialogListener
    }
}
