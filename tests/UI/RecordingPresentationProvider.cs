using System;
using System.Collections.Generic;
using System.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Tests.UI
{
    /// <summary>
    /// Stands where VDPresentationProvider makes the WPF containers and tiles: a container
    /// presentation that remembers its data, the one the main window was given to show, the
    /// bindings each summary and text-edit molecule hands over (its tile only holds its enabled and
    /// hidden state), the tab items with whether their tab is enabled, the buttons made (a button
    /// molecule's with its data, the special pages tile's covers, inserts and exceptions buttons,
    /// and the annotation list's), whose clicks do what the tiles' clicks do, and the tiles of
    /// tabs, observers, texts, times and featureless molecules (these kept with their presentation); it takes the tiles
    /// from the molecules as WPF's does if told to. The bindings that passcode, spin and dimension
    /// tiles are given are what the user types into.
    /// </summary>
    internal sealed class RecordingPresentationProvider : IVDPresentationProvider, IContainerPresentationBuilder
    {
        /// <summary>
        /// One type serves every tile interface below, so any Create* method returning one of them
        /// can hand back a Tile. Validity checks always answer true, the selected tab index is
        /// always 0, and activation and re-evaluation do nothing.
        /// </summary>
        internal sealed class Tile : ITabContainerTile, IMultiFeatureObserverTile, ITabItem, ISummaryTile, ITextEditTile, ITextTile, ITimeTile, IProductMimicTile, IChildContainerTile
        {
            /// <summary>
            /// Set only for tab items and child containers; GetLabelDisplayString and
            /// GetContainerId both return it, which is null for every other Tile.
            /// </summary>
            public string ContainerId;
            /// <summary>
            /// Set only for tiles made by CreateFeaturelessTile; left at the enum's default
            /// elsewhere.
            /// </summary>
            public FeaturelessMoleculeData.PresentationType Presentation;
            public bool IsHidden { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsRequired { get; set; }
            public bool IsContentValid { get { return true; } }
            public bool IsValid() { return true; }
            public void Activate() { }
            public void Deactivate() { }
            public void ReEvaluate() { }
            public int GetSelectedTabIndex() { return 0; }
            /// <summary>
            /// Casts the item to Tile, so a tab item not made by this provider throws
            /// InvalidCastException. The enabled state is stored on the tab item itself, which is
            /// what TabItems then shows.
            /// </summary>
            public void AddTab(ITabItem tabItem, bool isEnabled = true) { ((Tile)tabItem).IsEnabled = isEnabled; }
            public void EnableTab(ITabItem tabItem, bool isEnabled = true) { ((Tile)tabItem).IsEnabled = isEnabled; }
            public void SetSelectedTabIndex(int iIndex, bool isInitializing) { }
            /// <summary>
            /// Subscriptions are dropped, so tab selection and tab validation handlers are never
            /// called.
            /// </summary>
            public event EventHandler TabSelectionChanged { add { } remove { } }
            public event EventHandler ValidateTab { add { } remove { } }
            public string GetLabelDisplayString() { return ContainerId; }
            public string GetContainerId() { return ContainerId; }
        }

        // The tile of a passcode, spin or dimension molecule: the binding it was given is what the
        // user types into.
        internal sealed class EditTile : IPasscodeTile, ISpinTile, IDimensionTile
        {
            /// <summary>
            /// The exact binding the Create* method received; a value a test writes here reaches
            /// the view model as if typed into the tile.
            /// </summary>
            public DataBindingBase Binding;
            public bool IsHidden { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsRequired { get; set; }
            /// <summary>
            /// Plain storage; nothing in this class reads or changes it.
            /// </summary>
            public bool IsSynced { get; set; }
            public bool GetIsValid() { return true; }
            public bool IsValid() { return true; }
            public void Activate() { }
            public void Deactivate() { }
        }

        // The tile of a button: a button molecule's (its click takes the action of the data it was
        // given) or one of the special pages tile's buttons (no data; its click does what theirs does).
        internal sealed class ButtonTile : IButtonTile
        {
            /// <summary>
            /// Null for the special pages and annotation list buttons, which are made from no
            /// button molecule data.
            /// </summary>
            public ButtonMoleculeData Data;
            public string Label;
            /// <summary>
            /// Looks services up through the captured viewModelServices when invoked, not when the
            /// tile is made, so clicking uses whatever action center or service is current at that
            /// moment.
            /// </summary>
            public Action Click;
            public bool IsHidden { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsValid() { return true; }
            public void Activate() { }
            public void Deactivate() { }
        }

        /// <summary>
        /// Keeps only the container id of the data it was made from, plus the settable hidden and
        /// enabled flags.
        /// </summary>
        internal sealed class ContainerPresentation : IContainerPresentation
        {
            public string ContainerId;
            public bool IsHidden { get; set; }
            public bool IsEnabled { get; set; }
        }

        /// <summary>
        /// Holds at most one entry: SetMainWindowContents clears it before adding.
        /// </summary>
        public readonly List<ContainerPresentation> MainWindowContents = new List<ContainerPresentation>();
        /// <summary>
        /// Filled in the same call as SummaryTiles, so index i of each list belongs to the same
        /// summary molecule.
        /// </summary>
        public readonly List<Dictionary<FeatureIdentifierClr, DataBindingBase>> SummaryBindings = new List<Dictionary<FeatureIdentifierClr, DataBindingBase>>();
        public readonly List<Tile> SummaryTiles = new List<Tile>();
        /// <summary>
        /// Only the edit box binding of each text edit molecule is kept; its font family binding is
        /// dropped.
        /// </summary>
        public readonly List<StringFeatureDataBinding> TextEditBindings = new List<StringFeatureDataBinding>();
        public readonly List<Tile> TabItems = new List<Tile>();
        public readonly List<EditTile> EditTiles = new List<EditTile>();
        /// <summary>
        /// Each featureless tile is kept together with its presentation type, in creation order.
        /// </summary>
        public readonly List<Tile> FeaturelessTiles = new List<Tile>();

        // The binding of the last edit tile made for a feature.
        public T EditBinding<T>(FeatureEnum feature) where T : DataBindingBase
        {
            // Searches the text edit bindings first and then the edit tiles' bindings, and takes
            // the last match. So for one feature, a spin, passcode or dimension binding wins over
            // a text edit binding whatever their creation order, and within one list the later
            // binding wins. It throws InvalidOperationException when no binding has the feature,
            // and InvalidCastException when T does not match the binding's type.
            return (T)TextEditBindings.Cast<DataBindingBase>().Concat(EditTiles.Select(tile => tile.Binding)).Last(binding => binding.FeatureEnum == feature);
        }

        private EditTile NewEditTile(DataBindingBase binding)
        {
            // Edit tiles start enabled; Tile and ButtonTile objects not set explicitly start with
            // IsEnabled false.
            EditTile tile = new EditTile { Binding = binding, IsEnabled = true };
            EditTiles.Add(tile);
            return tile;
        }

        public IContainerPresentation CreateContainerPresentation(MoleculeContainerData data, IViewModelServices viewModelServices)
        {
            // The services are not used; nothing is built beyond the id holder.
            return new ContainerPresentation { ContainerId = data.ContainerId };
        }

        public void SetMainWindowContents(IContainerPresentation newContents)
        {
            MainWindowContents.Clear();
            MainWindowContents.Add((ContainerPresentation)newContents);
        }

        /// <summary>
        /// Returning this provider routes the view model's BuildPresentation calls into the method
        /// below.
        /// </summary>
        public IContainerPresentationBuilder GetContainerPresentationBuilder() { return this; }
        /// <summary>
        /// False unless a test sets it. While it is false, molecules handed to BuildPresentation
        /// make no tiles through this provider.
        /// </summary>
        public bool TakesTiles;

        public void BuildPresentation(IContainerPresentation containerPresentation, List<List<ITileProvider>> tileProvidersByColumn)
        {
            if (TakesTiles)
            {
                // Flattens the columns in order and calls GetTiles on every provider, first column
                // first. The returned tiles are thrown away; the calls are made only for their
                // side effects.
                tileProvidersByColumn.SelectMany(column => column).ToList().ForEach(provider => provider.GetTiles());
            }
        }

        public ISummaryTile CreateSummaryTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            // Recorded for every summary, including special pages summaries.
            SummaryBindings.Add(dataBindings);
            // The special pages summary gets three extra buttons, added before its own tile. They
            // have no Data and are left with IsEnabled false.
            if (data.PresentationType == SummaryData.SummaryPresentationType.SPECIAL_PAGES_SUMMARY)
            {
                // SpecialPagesListTile's buttons.
                ButtonTiles.Add(new ButtonTile { Label = "covers", Click = () => viewModelServices.GetActionCenter().TakeAction(new ActionData { Request = ActionRequest.OPEN_DIALOG, Dialog = "covers-dialog" }) });
                ButtonTiles.Add(new ButtonTile { Label = "inserts", Click = () => viewModelServices.GetSpecialPagesServices().AddInsert() });
                ButtonTiles.Add(new ButtonTile { Label = "exceptions", Click = () => viewModelServices.GetSpecialPagesServices().AddException() });
            }
            // Summary tiles start enabled and are recorded in the same order as their bindings.
            Tile tile = new Tile { IsEnabled = true };
            SummaryTiles.Add(tile);
            return tile;
        }

        /// <summary>
        /// An empty suffix and a null main window are returned whatever is asked.
        /// </summary>
        public string GetSpecialPageSuffix(SpecialPageContext context) { return ""; }
        public IMainWindow GetMainWindow() { return null; }

        public IDialogPresenter CreateDialog(DialogData data) { throw new NotSupportedException(); }
        public IOptionTile CreateOptionTile(OptionMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        public ICheckBoxTile CreateCheckBoxTile(CheckBoxMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        /// <summary>
        /// Text, time, tab container and product mimic tiles are returned unrecorded and start
        /// disabled.
        /// </summary>
        public ITextTile CreateTextTile(TextMoleculeData data, IViewModelServices viewModelServices) { return new Tile(); }
        public ISpinTile CreateSpinTile(SpinMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices) { return NewEditTile(dataBinding); }
        /// <summary>
        /// The data of every observer molecule, annotation summary or not, in creation order.
        /// </summary>
        public readonly List<ObserverMoleculeData> Observers = new List<ObserverMoleculeData>();
        public IMultiFeatureObserverTile CreateMultiFeatureObserverTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            Observers.Add(data);
            // Only the annotation summary presentation gets buttons; they are added in the order
            // comment, delete, save, load, with no Data and IsEnabled false.
            if (data.Presentation == ObserverMoleculeData.PresentationType.ANNOTATION_SUMMERY)
            {
                // AnnotationSummeryTile's buttons: Comment, the selected row's delete, Save and Load.
                ButtonTiles.Add(new ButtonTile { Label = "comment", Click = () => viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-comment-dialog") });
                ButtonTiles.Add(new ButtonTile { Label = "delete", Click = () => viewModelServices.GetAnnotationService().DeleteAnnotationElement() });
                ButtonTiles.Add(new ButtonTile { Label = "save", Click = () => viewModelServices.GetAnnotationService().SaveAnnotationElementCollection() });
                ButtonTiles.Add(new ButtonTile { Label = "load", Click = () => viewModelServices.GetAnnotationService().LoadAnnotationCollection() });
            }
            return new Tile();
        }
        public ITile CreateFeaturelessTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
        {
            // The presentation type is copied so tests can tell featureless tiles apart; the tile
            // starts disabled.
            FeaturelessTiles.Add(new Tile { Presentation = data.Presentation });
            return FeaturelessTiles.Last();
        }
        public ITimeTile CreateTimeTile(TimeMoleculeData data, DataBindingBase timeDataBinding, IViewModelServices viewModelServices) { return new Tile(); }
        /// <summary>
        /// Child containers keep their id. Removal does nothing, so recorded state never shrinks.
        /// </summary>
        public IChildContainerTile CreateChildContainer(string containerId, IViewModelServices viewModelServices) { return new Tile { ContainerId = containerId }; }
        public void RemoveChildContainer(string containerId) { }
        public ISummaryWithMenuTile CreateSummaryWithMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices, DataBindingBase configBinding) { throw new NotSupportedException(); }
        public ISummaryButtonTile CreateSummaryButtonTile(SummaryButtonMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        public ISliderTile CreateSliderTile(SliderMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        /// <summary>
        /// A passcode tile records its password binding as an edit tile, so EditBinding can find
        /// it.
        /// </summary>
        public IPasscodeTile CreatePasscodeTile(PasscodeMoleculeData data, StringFeatureDataBinding passwordDataBinding, IViewModelServices viewModelServices) { return NewEditTile(passwordDataBinding); }
        public ITabContainerTile CreateTabContainerTile(TabMoleculeData data, IViewModelServices viewModelServices) { return new Tile(); }
        public IProductMimicTile CreateProductMimicTile(StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices) { return new Tile(); }
        /// <summary>
        /// Only the edit box binding is recorded; the returned tile starts enabled but is not kept
        /// in any list.
        /// </summary>
        public ITextEditTile CreateTextEditTile(TextEditMoleculeData data, StringFeatureDataBinding editBoxDataBinding, StringFeatureDataBinding fontFamilyDataBinding, IViewModelServices viewModelServices)
        {
            TextEditBindings.Add(editBoxDataBinding);
            return new Tile { IsEnabled = true };
        }
        public ITextEditTile CreateOptionTextEditTile(TextEditMoleculeData data, OptionFeatureDataBinding editBoxDataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        public ITextEditTile CreateNumericTextEditTile(TextEditMoleculeData data, IntegerFeatureDataBinding editBoxDataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        public IImageTile CreateImageTile(ImageMoleculeData data, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        /// <summary>
        /// One list gathers the buttons of button molecules, special pages summaries and annotation
        /// summaries, in the order they were made.
        /// </summary>
        public readonly List<ButtonTile> ButtonTiles = new List<ButtonTile>();
        public IButtonTile CreateButtonTile(ButtonMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices)
        {
            // The label is null when the data has no label. A click sends the molecule's own
            // action to the action center.
            ButtonTiles.Add(new ButtonTile { Data = data, Label = data.Label?.BaseString, Click = () => viewModelServices.GetActionCenter().TakeAction(data.Action), IsEnabled = true });
            return ButtonTiles.Last();
        }
        /// <summary>
        /// Only the value binding is kept; the units binding cannot be reached from the tile.
        /// </summary>
        public IDimensionTile CreateDimensionTile(DimensionMoleculeData data, DimensionFeatureDataBinding valueBinding, OptionFeatureDataBinding unitsBinding, IViewModelServices viewModelServices) { return NewEditTile(valueBinding); }
        public IMaskedTextEntryTile CreateMaskedTextEntryTile(MaskedTextEntryMoleculeData data, StringFeatureDataBinding contentFeatureDataBinding, OptionFeatureDataBinding maskFeatureDataBinding, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
        public ITabItem CreateTabItem(TabData data, IViewModelServices viewModelServices)
        {
            // A tab item starts disabled until AddTab or EnableTab sets its state.
            TabItems.Add(new Tile { ContainerId = data.ContainerId });
            return TabItems.Last();
        }
        public IMultiFeatureObserverTile CreateColorByWordsTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices) { throw new NotSupportedException(); }
    }
}
