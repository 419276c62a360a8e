using System;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Platform-neutral factory for containers and tiles. IVDPresentationProvider adds the desktop
    /// factories on top.
    /// </summary>
    public interface IPresentationProvider
    {
        /// <summary>
        /// CreateContainerPresentation creates either a Tab, Dialog, (and in ODS5, the Main Window)
        /// Container.  Each Presentation (the View) as contained exactly one View Model.  The View
        /// Model is responsible for creating the molecules which will support the View.  In many instances
        /// the data molecule data for the view can be retrieved by supplying the ids.  For molecules tha tare
        /// driven by a feature the DialogData files are not used.
        /// </summary>
        IContainerPresentation CreateContainerPresentation
            (MoleculeContainerData data, IViewModelServices viewModelServices);

        /// <summary>
        /// Returns the builder that lays out tile providers into a container presentation.
        /// </summary>
        IContainerPresentationBuilder GetContainerPresentationBuilder();

        IOptionTile CreateOptionTile(OptionMoleculeData data, DataBindingBase dataBinding, 
                                     IViewModelServices viewModelServices);

        /// <summary>
        /// Get the special page suffix (“Run page”, “Run blank page”, etc...) as a string.
        /// </summary>
        String GetSpecialPageSuffix(SpecialPageContext context);

        /// <summary>
        /// Bindings are keyed by FeatureIdentifierClr here, while the desktop summary-with-menu
        /// factory keys them by FeatureEnum.
        /// </summary>
        ISummaryTile CreateSummaryTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings,
                                       IViewModelServices viewModelServices);

        /// <summary>
        /// The checkbox binds to an option feature, not a bool feature.
        /// </summary>
        ICheckBoxTile CreateCheckBoxTile(CheckBoxMoleculeData data, OptionFeatureDataBinding dataBinding, 
                                         IViewModelServices viewModelServices);

        ITextTile CreateTextTile(TextMoleculeData data, IViewModelServices viewModelServices);

        /// <summary>
        /// A spin tile needs an integer feature binding.
        /// </summary>
        ISpinTile CreateSpinTile(SpinMoleculeData data, IntegerFeatureDataBinding dataBinding, 
                                 IViewModelServices viewModelServices);

        IMultiFeatureObserverTile CreateMultiFeatureObserverTile(ObserverMoleculeData data,
                                                                 Dictionary<string, DataBindingBase> dataBindings,
                                                                 IViewModelServices viewModelServices);

        /// <summary>
        /// Returns a plain ITile because a featureless tile has no specific interface.
        /// </summary>
        ITile CreateFeaturelessTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices);

        ITimeTile CreateTimeTile(TimeMoleculeData data, DataBindingBase timeDataBinding, IViewModelServices viewModelServices);

        /// <summary>
        /// Return an instance of a class that implements IChildContainerPresentation, which a molecule can use to
        /// manage the child container and to retrieve its presentation.
        /// </summary>
        IChildContainerTile CreateChildContainer(String containerId, IViewModelServices viewModelServices);
        /// <summary>
        /// Counterpart of CreateChildContainer; takes the same container id.
        /// </summary>
        void RemoveChildContainer(String containerId);
    }
}
