/*
 * Declares getters that hand the view side the session's request managers, state manager, dialog
 * and action handling, utilities, handlers and open transaction reference, plus a pair of
 * accessors for boolean settings keyed by id.
 */
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The services that tiles and summaries (the view side) reach. UIServices implements it
    /// through IVDUIServices.
    /// </summary>
    public interface IViewModelServices
    {
        StringRequestManager GetStringRequestManager();

        ImageRequestManager GetImageRequestManager();

        IStateManager GetStateManager();

        ActionCenter GetActionCenter();

        DialogManager GetDialogManager();

        BidiUtility GetBidiUtility();

        ImageUtility GetImageUtility();

        ImageTransformUtility GetImageTransformUtility();

        ProductDataUtility GetProductDataUtility();

        ProductMimicUtility GetProductMimicUtility();

        StockLibraryUtility GetStockLibraryUtility();

        AnnotationHandler GetAnnotationService();

        IFaxServices GetFaxServices();

        IApplicationServices GetApplicationServices();

        JobNotesUtility GetJobNotesUtility();

        /// <summary>
        /// IUIServices declares this same signature too, so one implementing method serves both
        /// interfaces.
        /// </summary>
        ALHandler GetALHandler();

        ICustomValueService GetCustomValueService();

        ISpecialPagesServices GetSpecialPagesServices();

        SavedSettingsHandlerBase GetSavedSettingsHandler();

        ChangedSettingsUtility GetChangedSettingsUtility();

        RestrictionSummaryUtility GetRestrictionSummaryUtility();

        FeatureSetToSummaryMapper GetFeatureSetToSummaryMapper();

        CbrHandler GetCbrHandler();

        CoreInterop.TransactionRefClr GetOpenTransactionRefClr();

        /// <summary>
        /// Takes an optional extra argument that defaults to null; the nullable result can carry no
        /// value as well as true or false.
        /// </summary>
        bool? GetSettingBool(string settingId, object param = null);

        /// <summary>
        /// The value comes first here, before the setting id, unlike in GetSettingBool; note the
        /// name reads SetSettingsBool.
        /// </summary>
        void SetSettingsBool(bool value, string settingId, object param = null);
    }
}
