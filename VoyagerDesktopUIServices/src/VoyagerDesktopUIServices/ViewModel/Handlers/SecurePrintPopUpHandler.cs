using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using static ObbeNo.DataModelIdsClr;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using System;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities.PrintTicketUtilities;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Dialog handler for secure printing: shows the prompt only when the printer supports password
    /// accounting mode, returns the job password encrypted, and supplies no header text.
    /// </summary>
    public class SecurePrintPopUpHandler : IEventManagerHandler, IUIHandler, IDisposable, IStringRequestHandler
    {
        public SecurePrintPopUpHandler(IVDUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
            _stringRequestManager = _uiServices.GetStringRequestManager();
            // Registers for DEFAULT_CODE_HEADER requests only; the three-argument
            // UpdateDisplayString below asserts this and rejects any other request.
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.DEFAULT_CODE_HEADER, this);
        }

        #region Properties

        private IVDUIServices _uiServices;
        private IPrinterPropertyBag _userProperties;
        private StringRequestManager _stringRequestManager = null;
        public string MoleculeContainerNameForMainWindow { get; set; }

        #endregion

        #region Popup Handler Methods

        public bool NeedToDisplayPopup()
        {
            if (!NeedToPromptForAccountingCodes())
            {
                //No code integration required
                return false;
            }
            return true;
        }

        public string GetMainWindowId()
        {
            return MoleculeContainerNameForMainWindow;
        }

        public bool NeedToPromptForAccountingCodes()
        {
                IFeatureManagerProvider fm = _uiServices.GetFeatureManagerProvider();
                FeatureIdentifierClr ftrIdcodeMode = new FeatureIdentifierClr(FeatureEnum.FTR_ACCT_CODE_MODE);

                // The cast yields null if the feature is not an option feature, and the following
                // check treats that as password mode not being supported.
                using (OptionFeatureRefClr acctCodeMode = fm.GetFeatureRef(ftrIdcodeMode) as OptionFeatureRefClr)
                {
                    if (acctCodeMode == null || !acctCodeMode.IsValueSupported(ValueEnum.VAL_ACCT_CODE_MODE_PASSWORD))
                    {
                        return false;
                    }
                // The main window id is set only as a side effect of a successful password-mode
                // check, so GetMainWindowId returns null until NeedToDisplayPopup or this method
                // has returned true.
                MoleculeContainerNameForMainWindow = "desktop-secure-print-main-window";
                    return true;
                }
        }
        // Dialog box handling methods
        public void OnOk()
        {
        }



        //There is no need for any integration here.
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            return true;
        }

        /// <summary>
        /// External integration point for data integration
        /// Each popup returns a list of Name/Value pairs with the following two mappings
        ///    1) the Name of the data, contains the equivalent key for the dictionary entry for this popup defined in StaplingIntegrationHelper
        ///    2) the Value of the data, contains a string that will be converted to datatype of the target feature. (see StaplingIntegrationHelper)
        /// </summary>
        /// <param name="dataMappings">Returns the popup specific set of data mappings.</param>
        /// <returns>success/failure of data retrieval
        /// NOTE: Return false if the popup did not contribute any data with the given datamappings</returns>
        public bool GetUserEnteredData(List<Tuple<string, string>> dataMappings)
        {
            // Returns true even when no password was added, because the feature can be missing or
            // unset.
            AddAndSetEncryptedDataForBytesFeature(FeatureEnum.FTR_JOB_PASSWORD, "job-password", dataMappings);
            return true;
        }


        /// <summary>
        /// Method to let the handler know if it must return the print ticket because
        /// it will invoke an external app or browser.
        /// </summary>
        /// <returns>true if it needs to return print ticket</returns>
        public bool NeedToReturnPrintTicket()
        {
            //There is no need for any integration here.
            return false;
        }

        private void AddAndSetEncryptedDataForBytesFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            using (BytesFeatureRefClr Ftr = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as BytesFeatureRefClr)
            {
                // Nothing is added unless the feature exists, is supported and has a value set, so
                // dataMappings can come back unchanged.
                if (Ftr != null && Ftr.IsSupported() && Ftr.IsSpecified())
                {
                    bool IsEmpty = true;
                    // The password is read from the UTF-8 byte buffer and encrypted before it
                    // enters the mappings, so plain text never reaches dataMappings. IsEmpty is
                    // filled by the call but not checked, so an empty specified value is still
                    // added.
                    var dataMapping = new Tuple<string, string>(cpssString, DataEncrypter.EncryptStringWithObrefenSimple1(Ftr.GetCurrentBytesValueAsStringFromUtf8Buffer(ref IsEmpty)));
                    dataMappings.Add(dataMapping);

                }

            }
        }
        #endregion Popup Handler Methods

        #region Ui String Handler Methods
        /// <summary>
        /// Accounting code header string to display on the prompt; currently always empty.
        /// </summary>
        private string GetAccountingCodesHeaderString()
        {
            return "";
        }

        /// <summary>
        /// Updates display string used for StringRequestManager InvokeStringRequested functionality.
        /// </summary>
        /// <returns>
        /// Returns true if string is updated; else false.
        /// </returns>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // The assert catches misrouted requests in debug builds, and the check below still
            // returns false for them in release builds.
            ObrefenDebug.Assert(stringData.Request == StringRequest.DEFAULT_CODE_HEADER, "", "stringData.Request == StringRequest.DEFAULT_CODE_HEADER");
            if (stringData.Request != StringRequest.DEFAULT_CODE_HEADER)
            {
                return false;
            }

            string AccountCodeheaderText = GetAccountingCodesHeaderString();

            // The header is always empty, so this path never sets a display string and the method
            // returns false, leaving the default header in place.
            if (AccountCodeheaderText.Length > 0)
            {
                stringData.SetDisplayString(AccountCodeheaderText);
                return true;
            }

            return false;
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager,
            StringData stringData,  FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // Only the two-argument overload is used for the header request this handler registers
            // for.
            throw new NotImplementedException();
        }
        #endregion
        public void Dispose()
        {
        }
    }
}
