/*
 * Finishing handler that offers Z-fold as its only folding value and ties finishing data updates
 * to three dialogs. After base source-data integration succeeds, it registers itself as a listener
 * for the folding, multi-finishing and booklet-creation dialogs with the dialog manager. While the
 * multi-finishing dialog is open, it unregisters from core feature value changes and registers
 * again when the dialog closes. Closing any of the three dialogs pushes the UI feature into the
 * data model.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class VDFinishingHandler : FinishingHandlerBase, IVDDialogListener
    {
        IVDUIServices _vdUIServices;

        public VDFinishingHandler(IUIServices uiServices)
            : base(uiServices)
        {
            // The "as" cast yields null when uiServices doesn't implement IVDUIServices; listener
            // registration in IntegrateSourceData would then throw.
            _vdUIServices = uiServices as IVDUIServices;
        }

        // This base classes's GetUiFoldingValue is not right for all printers, or sometime the mapping needs to be done on language object, not here.
        protected override ValueEnum GetUiFoldingValue(ValueEnum eFoldValue)
        {
            // Every incoming fold value maps to Z-fold, whatever it is.
            return ValueEnum.kFoldingZ; ;
        }

        // Adds a list of basic folding types to the list of all supported folding values
        protected override void AddSupportedBasicFoldingValues(List<ValueEnum> values)
        {
            values.Add(ValueEnum.kFoldingZ);
        }

        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            if (!base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider))
            {
                return false;
            }

            // Listeners are added only after base integration succeeds; when it returns false,
            // this handler gets no dialog callbacks.
            _vdUIServices.GetDialogManager().AddDialogListener("folding-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("multi-finishing-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("booklet-creation-dialog", this);

            return true;
        }

        public bool DialogIsOpening(string dialogId)
        {
            switch (dialogId)
            {
                case "multi-finishing-dialog":
                    // Core value-change registration is undone here and restored in
                    // DialogIsClosing for the same dialog, so the two calls stay paired.
                    UnregisterCoreFeaturesForCurrentValueChanges();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Never blocks the OK action.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            return true;
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
            switch (dialogId)
            {
                case "folding-dialog":
                case "booklet-creation-dialog":
                    // Runs whether the dialog closed with OK or not, since isOk is not checked.
                    UpdateUiFeatureInDataModel();
                    break;

                case "multi-finishing-dialog":
                    UpdateUiFeatureInDataModel();
                    RegisterCoreFeaturesForCurrentValueChanges();
                    break;
            }
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            // Throws on any call.
            throw new System.NotImplementedException("Not expecting VDFinishingHandler to handle CalculateDialogToDisplay");
        }
    }
}
