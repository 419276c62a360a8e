/*
 * Desktop presentation factory extending IPresentationProvider with creators for desktop tiles,
 * tab items, dialogs and access to the main window. Most Create methods take the molecule data
 * describing the tile, any data bindings it shows or edits, and the view model services, and
 * return the tile behind an interface. The summary tiles take bindings keyed by FeatureEnum rather
 * than the FeatureIdentifierClr key of the base CreateSummaryTile. GetMainWindow and
 * SetMainWindowContents expose the main window and replace what it shows with a built container
 * presentation.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IVDPresentationProvider : IPresentationProvider
    {
        /// <summary>
        /// Desktop version of CreateSummaryTile
        /// </summary>
        ISummaryWithMenuTile CreateSummaryWithMenuTile(Data.SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings,
                                                       IViewModelServices viewModelServices, 
                                                       DataBindingBase configBinding);

        /// <summary>
        /// Desktop version of CreateSummaryButtonTile
        /// </summary>
        ISummaryButtonTile CreateSummaryButtonTile(SummaryButtonMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings,
                                                   IViewModelServices viewModelServices);

        /// <summary>
        /// Desktop version of CreateSliderTile
        /// </summary>
        ISliderTile CreateSliderTile(SliderMoleculeData _data, IntegerFeatureDataBinding _dataBinding, 
                                     IViewModelServices viewModelServices);
        
        /// <summary>
        /// Desktop version of CreatePasscodeTile
        /// </summary>
        IPasscodeTile CreatePasscodeTile(PasscodeMoleculeData data, StringFeatureDataBinding passwordDataBinding, 
                                         IViewModelServices viewModelServices);

        /// <summary>
        /// Desktop version of CreateTabContainerTile
        /// </summary>
        ITabContainerTile CreateTabContainerTile(Data.TabMoleculeData data, IViewModelServices viewModelServices);

        /// <summary>
        /// Takes only a string binding and the services, with no molecule data.
        /// </summary>
        IProductMimicTile CreateProductMimicTile(StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices);


        /// <summary>
        /// Desktop version of CreateTextEditTile
        /// </summary>
        ITextEditTile CreateTextEditTile(TextEditMoleculeData data, StringFeatureDataBinding editBoxDataBinding, 
                                         StringFeatureDataBinding fontFamilyDataBinding, IViewModelServices viewModelServices);
        /// <summary>
        /// Text edit tile bound to an option feature instead of a string feature, and without a
        /// font family binding.
        /// </summary>
        ITextEditTile CreateOptionTextEditTile(TextEditMoleculeData data, OptionFeatureDataBinding editBoxDataBinding,
                                               IViewModelServices viewModelServices);
        /// <summary>
        /// Text edit tile bound to an integer feature, also without a font family binding.
        /// </summary>
        ITextEditTile CreateNumericTextEditTile(TextEditMoleculeData data, IntegerFeatureDataBinding editBoxDataBinding,
                                               IViewModelServices viewModelServices);

        /// <summary>
        /// Desktop version of CreateImageTile
        /// </summary>
        IImageTile CreateImageTile(ImageMoleculeData data, IViewModelServices viewModelServices);
        
        /// <summary>
        /// Desktop version of CreateButtonTile
        /// </summary>
        IButtonTile CreateButtonTile(ButtonMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices);
        
        /// <summary>
        /// Desktop version of CreateDimensionTile
        /// </summary>
        IDimensionTile CreateDimensionTile(DimensionMoleculeData data, DimensionFeatureDataBinding valueBinding,
                                           OptionFeatureDataBinding unitsBinding, IViewModelServices viewModelServices);
        
        /// <summary>
        /// Desktop version of CreateMaskedTextEntryTile
        /// </summary>
        IMaskedTextEntryTile CreateMaskedTextEntryTile(MaskedTextEntryMoleculeData data,
                                                       StringFeatureDataBinding contentFeatureDataBinding,
                                                       OptionFeatureDataBinding maskFeatureDataBinding,
                                                       IViewModelServices viewModelServices);

        /// <summary>
        /// Builds one tab from TabData; the result is the type ITabContainerTile.AddTab accepts.
        /// </summary>
        ITabItem CreateTabItem(Data.TabData data, IViewModelServices viewModelServices);

        /// <summary>
        /// Same parameters as CreateMultiFeatureObserverTile in the base interface, with bindings
        /// keyed by string, returning the same tile type.
        /// </summary>
        IMultiFeatureObserverTile CreateColorByWordsTile( ObserverMoleculeData data,
                                                          Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices );

        IMainWindow GetMainWindow();

        /// <summary>
        /// Unlike the tile creators, takes no view model services, only the dialog data.
        /// </summary>
        IDialogPresenter CreateDialog(Data.DialogData data);

        /// <summary>
        /// Replaces the main window's contents with a container presentation, such as one from
        /// CreateContainerPresentation.
        /// </summary>
        void SetMainWindowContents( IContainerPresentation newContents );
    }
}
