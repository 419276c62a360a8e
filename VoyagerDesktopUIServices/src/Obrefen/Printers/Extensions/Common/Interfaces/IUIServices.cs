using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The services of one settings session that molecules and handlers use; molecules hand
    /// them on to the tiles they create as IViewModelServices. UIServices implements it through
    /// IVDUIServices.
    /// </summary>
    public interface IUIServices : IViewModelServices
    {
        /// <summary>
        /// Set once the main window has been shown.
        /// </summary>
        bool UiInitialized { get; set; }

        IFeatureManagerProvider GetFeatureManagerProvider();

        ITransactionServices GetTransactionServices();

        CoreInterop.TransactionRefClr GetOpenGroupTransactionRefClr();

        IUIBuilder GetUIBuilder();

        IPresentationProvider GetPresentationProvider();

        ContextTracker GetContextTracker();

        StringOverrideUtility GetStringOverrideUtility();

        FeatureSetDictionary GetFeatureSetDictionary();

        FeatureSetSupportManager GetFeatureSetSupportManager();

        ALHandler GetALHandler();

        IPrinterPropertyBag GetDriverProperties();

        MoleculeContainer GetMoleculeContainer(string sContainerId);

        void AddMoleculeContainer(string sContainerId, MoleculeContainer container);

        void DeleteMoleculeContainer(string sContainerId);

        /// <summary>
        /// Builds the container for the id through the UI builder.
        /// </summary>
        MoleculeContainer BuildContainer(string sContainerId);
    }
}
