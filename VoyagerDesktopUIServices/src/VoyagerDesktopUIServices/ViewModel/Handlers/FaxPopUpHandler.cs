using System;
using System.Collections.Generic;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using CoreInterop;
using static ObbeNo.ObserverEnumsClr;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Tracks one fax recipient collection from IntegrateSourceData until Dispose and reports
    /// through GetUserEnteredData whether it changed in that time.
    /// </summary>
    public class FaxPopUpHandler : IEventManagerHandler, IUIHandler, IDisposable
    {

        #region ========== Private Members ==========

        IDataModelManager _dataModelManager;
        IVDUIServices _uiServices;
        IPrinterPropertyBag _userProperties;
        FeatureChangeObserverClr _faxRecipientsCollectionObserver = null;
        bool _faxRecipientsColHasChanged;
        #endregion

        #region ========== Constructor ==========

        //Please be noted that below constructor parameter is fixed 
        public FaxPopUpHandler(IDataModelManager dataModelManager, IVDUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            //assigned as fixed value as part of constructor parameter above
            _dataModelManager = dataModelManager;
            _uiServices = uiServices;
            _userProperties = userProperties;
            // GetMainWindowId returns this name unless a caller sets the property to something
            // else.
            MoleculeContainerNameForMainWindow = "desktop-fax-main-window";
        }


        #endregion

        #region ========== Public Members ==========

        //Implementation of need for popup from Feature Extension Interface
        public string MoleculeContainerNameForMainWindow { get; set; }
        
        //Implementation of need for popup from Feature Extension interface
        public bool NeedToDisplayPopup()
        {
            //check to determine if the popUp is supposed to be loaded or not
           return true;
        }        

        //Implementation of need for popup from Feature Extension interface
        public string GetMainWindowId()
        {
            return MoleculeContainerNameForMainWindow;
        }

        
        public void OnOk()
        {

        }

        /// <summary>
        /// The mappings list is neither read nor filled; the result depends only on the recipient
        /// change flag.
        /// </summary>
        public bool GetUserEnteredData(List<Tuple<string, string>> dataMappings)
        {
            //return true if any recipient change happens
            return _faxRecipientsColHasChanged;
        }

        //IUIHandler interface implementations
        public bool NeedToReturnPrintTicket()
        {
            // Always true, so print settings are requested from this handler every time.
            return true;
        }
        #endregion

        /// <summary>
        /// Any notification sets the flag, whatever its contents or priority; nothing here ever
        /// clears it, so once it is true it stays true for the life of the handler.
        /// </summary>
        void OnFaxRecipientsCollectionChange(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {
            _faxRecipientsColHasChanged = true;
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            //Registers observer for the recipients collection (the job's recipient list the fax
            //handler and the recipients summary use) to track changes in the recipients
            _faxRecipientsCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(OnFaxRecipientsCollectionChange, new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST), ObserverPriorityEnum.OBSERVERPRIORITY_HIGH);

            //No changes needed for the print ticket
            return true;
        }
        /// <summary>
        /// The observer exists only after IntegrateSourceData has run, so the null check covers a
        /// handler disposed before that.
        /// </summary>
        public void Dispose()
        {
            if (_faxRecipientsCollectionObserver != null)
            {
                _faxRecipientsCollectionObserver.Dispose();
            }
        }       
    }
}

