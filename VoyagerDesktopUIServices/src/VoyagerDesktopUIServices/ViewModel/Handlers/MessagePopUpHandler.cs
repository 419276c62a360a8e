/*
 * A minimal event-manager handler for the desktop message pop-up. It always asks for the pop-up to
 * be displayed and reports "desktop-message-main-window" as its main window id. It returns false
 * or does nothing for the user-data, print-ticket and OK callbacks. The UI services and user
 * property bag given to the constructor are stored, but none of these members read them.
 */
using System;
using Obrefen.Printers.Extensions.Common.Utility;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using System.Collections.Generic;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class MessagePopUpHandler : IEventManagerHandler, IUIHandler, IDisposable
    {
        IVDUIServices _uiServices;
        IPrinterPropertyBag _userProperties;

        #region ClassConstructor
        public MessagePopUpHandler(IVDUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
            // The id can be replaced through the public setter. GetMainWindowId returns whatever
            // value the property holds at the time of the call.
            MoleculeContainerNameForMainWindow = "desktop-message-main-window";
        }

        #endregion

        #region Class Properties

        /// <summary>
        /// string name for Molecule Container for MessageC.
        /// </summary>
        public String MoleculeContainerNameForMainWindow { get; set; }

        #endregion
        #region IEventManagerHandler Members

        public Boolean NeedToDisplayPopup()
        {
            // Returning true unconditionally means every event handled here requests the pop-up.
            return true;
        }

        public string GetMainWindowId()
        {
            return MoleculeContainerNameForMainWindow;

        }

        /// <summary>
        /// Dummy handler. not being used.
        /// </summary>        
        public Boolean GetUserEnteredData(List<Tuple<String,String>> dataMappings)
        {
            // False reports that no user data was gathered. The dataMappings list is left
            // untouched.
            return false;
        }

        /// <summary>
        /// Dummy handler. not being used.
        /// </summary>        
        public Boolean NeedToReturnPrintTicket()
        {
            return false;
        }

        /// <summary>
        /// Dummy handler. not being used.
        /// </summary>        
        public void OnOk()
        {           
        }
        #endregion

        #region ISourceDataIntegrator Members

        public Boolean IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,
            IFeatureManagerProvider featureManagerProvider)
        {
            // Returning true without registering anything means this handler adds no supported
            // features.
            return true;
        }

        #endregion 
        #region IDisposable Members

        /// <summary>
        /// Empty because the handler holds no disposable objects of its own.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion
    }
}
