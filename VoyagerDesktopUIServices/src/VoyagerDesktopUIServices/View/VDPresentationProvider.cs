namespace VoyagerDesktopUIServices.View
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Molecules;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.View;
    using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
    using static ObbeNo.DataModelIdsClr;
    using VoyagerDesktopUIServices.View.Templates;
    using VoyagerDesktopUIServices.View.Tiles;
    using VoyagerDesktopUIServices.ViewModel.Data;
    using VoyagerDesktopUIServices.ViewModel.Interfaces;

    /// <summary>
    /// The class that represents a contract with the extensions framework to create UI objects and their presentations
    /// </summary>
    public class VDPresentationProvider : IVDPresentationProvider, IPresentationProvider
    {
        /// <summary>
        /// The container that holds builders for each molecule container
        /// </summary>
        private VDContainerPresentationBuilder _containerPresentationBuilder;

        /// <summary>
        /// The dictionary that holds containers which contain tile containers
        /// </summary>
        private Dictionary<string, VoyagerTabItem> _tabContainers = new Dictionary<string, VoyagerTabItem>();

        /// <summary>
        /// The dictionary that holds the windows which contain tile containers
        /// </summary>
        private Dictionary<string, DialogWindowBase> _dialogWindows = new Dictionary<string, DialogWindowBase>();

        /// <summary>
        /// The dictionary that holds the child container elements which contain tile containers
        /// </summary>
        private Dictionary<string, ChildContainerTile> _childContainers = new Dictionary<string, ChildContainerTile>();

        /// <summary>
        /// A reference to the main window class that was instantiated for the runtime environment
        /// </summary>
        private IMainWindow _mainWindow;

        /// <summary>
        /// Reference to the services needed by the view model
        /// </summary>
        private IViewModelServices _viewModelServices;

        /// <summary>
        /// Initializes a new instance of the <see cref="VDPresentationProvider"/> class
        /// </summary>
        /// <param name="mainWindow">A reference to the main window class that was instantiated for the runtime environment</param>
        public VDPresentationProvider(IMainWindow mainWindow)
        {
            _mainWindow = mainWindow;
        }

        /// <summary>
        /// Sets services needed by the view model
        /// </summary>
        /// <param name="viewModelServices">Reference to the services needed by the view model</param>
        public void SetViewModelServices(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;
        }

        /// <summary>
        /// Creates a dialog's base window class given a data molecule to derive from
        /// </summary>
        /// <param name="data">Data provider for the dialog to instantiate</param>
        /// <returns>The dialog instance</returns>
        private DialogWindowBase GetDialogWindow(DialogData data)
        {
            // DIALOG_OK and DIALOG_OK_CANCEL build the same template with one column. Only the
            // TWO_COLUMN style passes 2.
            switch (data.StyleType)
            {
                case DialogStyle.DIALOG_OK:
                    return new VDOkCancelDialogTemplate(data, _viewModelServices, 1);
                case DialogStyle.DIALOG_OK_CANCEL:
                    return new VDOkCancelDialogTemplate(data, _viewModelServices, 1);
                case DialogStyle.DIALOG_OK_CANCEL_TWO_COLUMN:
                    return new VDOkCancelDialogTemplate(data, _viewModelServices, 2);
                case DialogStyle.DIALOG_OK_CANCEL_HIDE:
                    // The two booleans follow the style names: the first is set when Cancel is
                    // part of the style, and the second is cleared only for the variant without a
                    // warning icon.
                    return new VDOkCancelHideDialogTemplate(data, _viewModelServices, true, true);
                case DialogStyle.DIALOG_OK_CANCEL_HIDE_WITHOUT_WARNING_ICON:
                    return new VDOkCancelHideDialogTemplate(data, _viewModelServices, true, false);
                case DialogStyle.DIALOG_OK_HIDE:
                    return new VDOkCancelHideDialogTemplate(data, _viewModelServices, false, true);
                case DialogStyle.DIALOG_WITHOUT_OK_CANCEL:
                    return new VDAdaptiveLearningTemplate(data, _viewModelServices, 1);
                case DialogStyle.DIALOG_ABOUT_BOX:
                    return new VDAboutBoxTemplate(data, _viewModelServices);
                case DialogStyle.DIALOG_WARNING:
                    return new VDWarningTemplate(data, _viewModelServices);
                case DialogStyle.DIALOG_CBR_SUMMARY:
                    return new VDCbrSummaryTemplate(data, _viewModelServices);
                default:
                    // Unknown styles assert only in debug builds. Release builds return null,
                    // which CreateDialog does not store.
                    ObrefenDebug.Assert(false, "Unhandled request for a dialog's window class for type " + data.StyleType.ToString());
                    return null;
            }
        }

        /// <summary>
        /// Gets a container ID in a given special page context
        /// </summary>
        /// <param name="containerId">Base container ID to decorate with special page context</param>
        /// <param name="context">The special page context</param>
        /// <returns>Augmented container ID</returns>
        private string GetContainerIdInContext(string containerId, SpecialPageContext context)
        {
            // With the default context the suffix is empty, so the ID is unchanged.
            return containerId + GetSpecialPageSuffix(context);
        }

        /// <summary>
        /// Creates an option based tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>An option based tile object</returns>
        public IOptionTile CreateOptionTile(OptionMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices)
        {
            // The execution context labels any diagnostics raised while the tile is built. Null
            // label, state or feature parts are logged as empty strings, so missing molecule data
            // does not throw here.
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS, 
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                switch (data.Presentation)
                {
                    case OptionMoleculeData.PresentationType.COMBO_BOX:
                        // The "as" cast yields null when the binding is of another type. The tile
                        // is then built with a null binding rather than failing here.
                        return new ComboBoxTile(data, dataBinding as OptionFeatureDataBinding, viewModelServices);
    
                    case OptionMoleculeData.PresentationType.CHECKED_COMBO_BOX:
                        return new CheckedComboBoxTile(data, dataBinding as OptionFeatureDataBinding, viewModelServices);
    
                    case OptionMoleculeData.PresentationType.RADIO_BUTTON:
                        return new RadioButtonTile(data, dataBinding as OptionFeatureDataBinding, viewModelServices);
    
                    case OptionMoleculeData.PresentationType.BOOLEAN_RADIO_BUTTON:
                        // Only the boolean radio button expects a BooleanFeatureDataBinding. Every
                        // other option tile casts to OptionFeatureDataBinding.
                        return new BooleanRadioButtonTile(data, dataBinding as BooleanFeatureDataBinding, viewModelServices);
    
                    case OptionMoleculeData.PresentationType.DEVICE_MODEL_LIST:
                        return new DeviceModelListTile(data, dataBinding as OptionFeatureDataBinding, viewModelServices);
    
                    case OptionMoleculeData.PresentationType.OPTION_BUTTON:
                        return new OptionSummaryButtonTile(data, dataBinding as OptionFeatureDataBinding, viewModelServices);
    
                    // In release builds an unhandled presentation type returns null, so callers
                    // must cope with a missing tile.
                    default:
                        ObrefenDebug.Assert(false, "Unhandled presentation type for option-based tile " + data.Presentation.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates a check box based tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A check box based tile object</returns>
        public ICheckBoxTile CreateCheckBoxTile(CheckBoxMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new CheckBoxTile(data, dataBinding, viewModelServices);
            }
        }
        /// <summary>
        /// Creates a summary with menu based tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBindings">Map providing a view into the feature-customer bindings owned by the molecule</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <param name="configBinding">A databinding which would tell us what is the number of jobs in config file</param>
        /// <returns>Element representing the display of the summary with menu</returns>
        public ISummaryWithMenuTile CreateSummaryWithMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices, DataBindingBase configBinding = null)
        {
            // Unlike the other factories, the log line uses the menu's presentation type while the
            // switch below uses the summary's. Both sub-objects are dereferenced without a null
            // check.
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS, "{0} {1}", 
                data.StateId != null ? data.StateId : "",
                data.MenuData.PresentationType.ToString()))
            {
                switch (data.SummaryData.PresentationType)
                {
                    case SummaryData.SummaryPresentationType.STANDARD_SUMMARY:
                        // Only the generic summary tiles, the layout summary and colour correction
                        // receive configBinding. The specialised paper, covers and finishing tiles
                        // are built without it.
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.NO_SUMMARY:
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.NO_HEADER_SUMMARY:
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.PAPER_SUMMARY:
                        return new PaperMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.ADVANCED_PAPER_SUMMARY:
                        return new AdvancedPaperMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.COVERS_SUMMARY:
                        return new CoversMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.SPECIAL_PAGES_MEDIA_SUMMARY:
                        return new SpecialPagesMediaMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.PERFECT_BINDING_COVER_SUMMARY:
                        return new PerfectBindingCoversSummaryTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.FINISHING_SUMMARY:
                        return new FinishingMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.ADVANCED_FINISHING_SUMMARY:
                        return new AdvancedFinishingMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.PAD_ADVANCED_FINISHING_SUMMARY:
                        return new PadAdvancedFinishingMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.TRIMMER_ADVANCED_FINISHING_SUMMARY:
                        return new TrimAdvancedFinishingMenuTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.LAYOUT_SUMMARY:
                        return new LayoutSummaryTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.COLOR_BY_WORDS_SUMMARY:
                        return new ColorByWordsSummaryTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.IMAGE_SHIFT_SUMMARY:
                        return new ImageShiftSummaryTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.CUSTOM_COLOR_SUMMARY:
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.COLOR_CORRECTION_SUMMARY:
                        return new ColorCorrectionMenuTile(data, dataBindings, viewModelServices, configBinding);
                    case SummaryData.SummaryPresentationType.MULTI_STAPLE_SUMMARY:
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);

                    case SummaryData.SummaryPresentationType.SPOT_COLORANT_SUMMARY:
                        return new SummaryWithMenuTile(data, dataBindings, viewModelServices, configBinding);
                    default:
                        ObrefenDebug.Assert(false, "Unhandled presentation type for summary with menu tile " + data.SummaryData.PresentationType.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates a summary tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBindings">Map providing a view into the feature-customer bindings owned by the molecule</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>Element representing the display of the summary</returns>
        public ISummaryTile CreateSummaryTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS, "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.PresentationType.ToString()))
            {
                switch (data.PresentationType)
                {
                    case SummaryData.SummaryPresentationType.STANDARD_SUMMARY:
                    // Custom colour summaries share the standard summary tile.
                    case SummaryData.SummaryPresentationType.CUSTOM_COLOR_SUMMARY:
                        return new SummaryTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.SPECIAL_PAGES_SUMMARY:
                        return new SpecialPagesListTile(data, dataBindings, viewModelServices);

                    case SummaryData.SummaryPresentationType.STOCK_LIBRARY_SUMMARY:
                        return new StockLibraryListTile(data, dataBindings, viewModelServices);

                    default:
                        ObrefenDebug.Assert(false, "Unhandled presentation type for summary with menu tile " + data.PresentationType.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates a summary button tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBindings">Map providing a view into the feature-customer bindings owned by the molecule</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>Element representing the display of the summary button</returns>
        public ISummaryButtonTile CreateSummaryButtonTile(SummaryButtonMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS, "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.SummaryData.PresentationType.ToString()))
            {
                switch (data.SummaryData.PresentationType)
                {
                    // Only the standard summary is supported for summary buttons. Any other type
                    // asserts and returns null.
                    case SummaryData.SummaryPresentationType.STANDARD_SUMMARY:
                        return new SummaryButtonTile(data, dataBindings, viewModelServices);

                    default:
                        ObrefenDebug.Assert(false, "Unhandled presentation type for summary button tile " + data.SummaryData.PresentationType.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates a passcode based tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A passcode based tile object</returns>
        public IPasscodeTile CreatePasscodeTile(PasscodeMoleculeData data, StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new PasscodeTile(data, dataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a product mimic tile object
        /// </summary>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A product mimic tile object</returns>
        public IProductMimicTile CreateProductMimicTile(StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            return null;
        }

        /// <summary>
        /// Creates a spin tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A spin tile object</returns>
        public ISpinTile CreateSpinTile(SpinMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                // Only NUMBER_IN_SEQUENCE gets its own tile. Every other spin presentation,
                // including unknown values, falls back to the plain spin tile.
                if (data.Presentation == SpinMoleculeData.PresentationType.NUMBER_IN_SEQUENCE)
                {
                    return new NumberInSequenceSpinTile(data, dataBinding, viewModelServices);
                }

                return new SpinTile(data, dataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a slider tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A slider tile object</returns>
        public ISliderTile CreateSliderTile(SliderMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new SliderTile(data, dataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a text tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A text tile object</returns>
        public ITextTile CreateTextTile(TextMoleculeData data, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new TextTile(data, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a tile object not bound to any data in the molecule
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The tile object</returns>
        public ITile CreateFeaturelessTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.Presentation.ToString()))
            {
                switch (data.Presentation)
                {
                    case FeaturelessMoleculeData.PresentationType.SIMPLE_STATUS:
                        return new StatusTile(viewModelServices, false);

                    case FeaturelessMoleculeData.PresentationType.SIMPLE_STATUS_WITH_MESSAGES:
                        return new StatusTile(viewModelServices, true);

                    case FeaturelessMoleculeData.PresentationType.EXTENDED_STATUS:
                    case FeaturelessMoleculeData.PresentationType.EXTENDED_DEVICE_STATUS:
                        // Both extended status variants share one tile, which is given the
                        // presentation value so it can tell them apart.
                        return new ExtendedStatusTile(viewModelServices, data.Presentation);

                    case FeaturelessMoleculeData.PresentationType.JOB_QUEUE:
                        return new JobQueueTile(viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.CHANGED_SETTINGS_LIST:
                        return new ChangedSettingsListTile(data, viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.FEATURE_SET_INCLUSION_LIST:
                        return new FeatureSetInclusionListTile(data, viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.SAVED_SETTINGS_MANAGE_LIST:
                        return new SavedSettingsManageListTile(viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.SAVED_SETTINGS_EDIT_LIST:
                        // The edit list for saved settings reuses the changed-settings list tile.
                        return new ChangedSettingsListTile(data, viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.ONE_TOUCH_LIST:
                        return new OneTouchListTile(data, viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.PERSONAL_PHONEBOOK_CONTAINER:
                        return new PersonalPhonebookTile(data, viewModelServices);

                    case FeaturelessMoleculeData.PresentationType.FAX_PHONEBOOK_BUTTONS:
                        return new FaxPhonebookButtonsTile(data, viewModelServices);

                    default:
                        ObrefenDebug.Assert(false, "Unknown presentation type for FeaturelessMolecule: " + data.Presentation.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates a button tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A button tile object</returns>
        public IButtonTile CreateButtonTile(ButtonMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Presentation.ToString()))
            {
                // Only the layered image button uses the data binding. Any presentation other than
                // TEXT or LAYERED_IMAGE becomes an image button.
                if (data.Presentation == ButtonMoleculeData.PresentationType.TEXT)
                {
                    return new TextButtonTile(data, viewModelServices);
                }
                else if (data.Presentation == ButtonMoleculeData.PresentationType.LAYERED_IMAGE)
                {
                    return new LayeredButtonTile(data, dataBinding, viewModelServices);
                }
                else
                {
                    return new ImageButtonTile(data, viewModelServices);
                }
            }
        }

        /// <summary>
        /// Creates a text edit tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information for text by itself</param>
        /// <param name="fontFamilyDataBinding">Presentation-to-backend binding information for font family</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A text edit tile object</returns>
        public ITextEditTile CreateTextEditTile(TextEditMoleculeData data, StringFeatureDataBinding dataBinding, StringFeatureDataBinding fontFamilyDataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2} {3}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : "",
                data.FontFamilyFeature != null && data.FontFamilyFeature.DisplayString != null ? data.FontFamilyFeature.DisplayString : ""))
            {
                // Save-name and the annotation or preset name edits do not receive the font family
                // binding. Only the generic text edit tile uses it.
                if (data.Type == TextEditMoleculeData.TextEditType.SAVE_NAME)
                {
                    return new SaveNameTextEditTile(data, dataBinding, viewModelServices);
                }
                else if (data.Type == TextEditMoleculeData.TextEditType.ANNOTATION_NAME || data.Type == TextEditMoleculeData.TextEditType.PRESET_NAME)
                {
                    return new TextEditWithMenuTile(data, dataBinding, viewModelServices);
                }
                return new TextEditTile(data, dataBinding, fontFamilyDataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a option text edit tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information for document properties</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A text edit tile object</returns>
        public ITextEditTile CreateOptionTextEditTile(TextEditMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                // Save-location edits get their own tile. All other edit types use the generic
                // option text edit.
                if (data.Type == TextEditMoleculeData.TextEditType.SAVE_LOCATION)
                {
                    return new SaveLocationOptionTextEditTile(data, dataBinding, viewModelServices);
                }
                return new OptionTextEditTile(data, dataBinding, viewModelServices);
            }
        }
        /// <summary>
        /// Creates a numeric text edit tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A text edit tile object</returns>
        public ITextEditTile CreateNumericTextEditTile(TextEditMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new NumericTextEditTile(data, dataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates an image tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>An image tile object</returns>
        public IImageTile CreateImageTile(ImageMoleculeData data, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.Image != null && data.Image.ImagePath != null ? data.Image.ImagePath : ""))
            {
                return new ImageTile(data, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a masked text entry tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="contentFeatureDataBinding">Presentation-to-backend binding information for content</param>
        /// <param name="maskFeatureDataBinding">Presentation-to-backend binding information for mask</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A masked text entry tile object</returns>
        public IMaskedTextEntryTile CreateMaskedTextEntryTile(MaskedTextEntryMoleculeData data, StringFeatureDataBinding contentFeatureDataBinding, OptionFeatureDataBinding maskFeatureDataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                return new MaskedTextEntryTile(data, contentFeatureDataBinding, maskFeatureDataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a dimension tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="valueBinding">Presentation-to-backend binding information for value</param>
        /// <param name="unitsBinding">Presentation-to-backend binding information for units</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A dimension tile object</returns>
        public IDimensionTile CreateDimensionTile(DimensionMoleculeData data, DimensionFeatureDataBinding valueBinding, OptionFeatureDataBinding unitsBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.ValueFeature != null ? data.ValueFeature.DisplayString : ""))
            {
                return new DimensionSpinTile(data, valueBinding, unitsBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a tab container tile object
        /// </summary>
        /// <param name="data">Tab molecule data for the tile</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The tab container tile object</returns>
        public ITabContainerTile CreateTabContainerTile(TabMoleculeData data, IViewModelServices viewModelServices)
        {
            // Any non-null SummaryTabId, including an empty string, selects the status summary
            // tab.
            if (data.SummaryTabId != null)
            {
                return new StatusSummaryTabTile(data, viewModelServices);
            }
            return new TabContainerTile(data, viewModelServices);
        }

        /// <summary>
        /// Creates a tab item object
        /// </summary>
        /// <param name="data">Data provider for the summary object to be instantiated</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The summary tile object</returns>
        public ITabItem CreateTabItem(TabData data, IViewModelServices viewModelServices)
        {
            VoyagerTabItem tabItem;

            // Tabs are kept per ID plus special page suffix, so the same tab ID in INSERTS and
            // EXCEPTIONS gives two separate items.
            string id = GetContainerIdInContext(data.ContainerId, data.Context);
            // Asking twice for the same decorated ID returns the cached tab, and the second call's
            // data and services are ignored.
            if (!_tabContainers.TryGetValue(id, out tabItem))
            {
                tabItem = new VoyagerTabItem(data, viewModelServices);
                _tabContainers.Add(id, tabItem);
            }
            return tabItem;
        }

        /// <summary>
        /// Creates a child container tile object
        /// </summary>
        /// <param name="containerId">Id of the container body needed for this tile</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The tile object</returns>
        public IChildContainerTile CreateChildContainer(string containerId, IViewModelServices viewModelServices)
        {
            ChildContainerTile tile = new ChildContainerTile(viewModelServices);

            // Each container ID may have only one child container. The assertion fires only in
            // debug builds, and Dictionary.Add then throws ArgumentException on the duplicate
            // either way.
            ObrefenDebug.Assert(!_childContainers.ContainsKey(containerId), "Problem with UI data: multiple ChildContainerMolecules pointing at the same molecule container.");

            // The key is stored as given, with no special page suffix. CreateContainerPresentation
            // looks it up with the suffix, so callers must pass an already decorated ID for
            // non-default contexts.
            _childContainers.Add(containerId, tile);

            return tile;
        }

        /// <summary>
        /// Removes a child container through the presentation provider
        /// </summary>
        /// <param name="containerId">The container Id to be removed from the provider</param>
        public void RemoveChildContainer(string containerId)
        {
            // Removing an unknown ID does nothing. The tile itself is not disposed here.
            if (_childContainers.ContainsKey(containerId))
            {
                _childContainers.Remove(containerId);
            }
        }

        /// <summary>
        /// Creates a multi-feature observer tile object
        /// </summary>
        /// <param name="data">Data provider for the observer to be instantiated</param>
        /// <param name="dataBindings">Map of the observer's feature-to-value bindings</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The multi-feature obersvaer tile object</returns>
        public IMultiFeatureObserverTile CreateMultiFeatureObserverTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.Presentation.ToString()))
            {
                // Most observer tiles receive the molecule data, but the image-only ones get just
                // the bindings.
                switch (data.Presentation)
                {
                    case ObserverMoleculeData.PresentationType.PAGE_LAYOUT_IMAGE:
                        return new PageLayoutImageTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.COVERS_IMAGE:
                        return new CoversImageTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.SPECIAL_PAGES_IMAGE:
                        return new SpecialPagesImageTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.COLOR_IMAGE:
                        return new ColorImageTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.COLOR_MONO_IMAGE_PREVIEW:
                        return new ColorMonoImagePreviewTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.PRODUCT_MIMIC_IMAGE:
                        return new ProductMimicTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.COLOR_BY_WORDS:
                        return new ColorByWordsTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.EARTH_SMART:
                        return new EarthSmartTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.ANNOTATION_SUMMERY:
                        return new AnnotationSummeryTile(data, dataBindings, viewModelServices);
                    case ObserverMoleculeData.PresentationType.ANNOTATION_STORE_SUMMERY:
                        return new AnnotationStoreSummeryTile(data, dataBindings, viewModelServices);
                    case ObserverMoleculeData.PresentationType.ANNOTATION_STORE_SUMMERY_FOR_SAVE:
                        return new AnnotationStoreSummeryForSaveTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.ANNOTATION_DRAWING:
                        return new AnnotationDrawingTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.ANNOTATION_CONTROL_BUTTONS:
                        return new AnnotationPositionScalingTile(data, dataBindings, viewModelServices);
                    case ObserverMoleculeData.PresentationType.COLOR_PICKER_BUTTONS:
                        return new ColorPickerTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.MULTI_FINISHING_IMAGE:
                        return new MultiFinishingMimicTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.Z_FOLD_HALFSHEET_FINISHING_IMAGE:
                        return new ZFoldHalfSheetMimicTile(dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.FAX_RECIPIENTS_SUMMARY:
                        return new FaxRecipientsSummaryTile(data, dataBindings, viewModelServices);

                    case ObserverMoleculeData.PresentationType.SAVED_SETTINGS_IMAGE_SELECTION:
                        return new SavedSettingsImageSelectionTile(dataBindings, viewModelServices);
                    case ObserverMoleculeData.PresentationType.LDAP_PHONEBOOK_CONTAINER:
                        return new LdapPhonebookTile(data, dataBindings, viewModelServices);
                    default:
                        ObrefenDebug.Assert(false, "Unhandled presentation type for observer-based tile " + data.Presentation.ToString());
                        return null;
                }
            }
        }

        /// <summary>
        /// Creates the color by words tile object
        /// </summary>
        /// <param name="data">Data provider for the tile</param>
        /// <param name="dataBindings">Map of the observer's feature-to-value bindings</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>The color by words tile object</returns>
        public IMultiFeatureObserverTile CreateColorByWordsTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1}",
                data.StateId != null ? data.StateId : "",
                data.Presentation.ToString()))
            {
                return new ColorByWordsTile(data, dataBindings, viewModelServices);
            }
        }

        /// <summary>
        /// Creates a time tile object
        /// </summary>
        /// <param name="data">Molecule data for the tile</param>
        /// <param name="dataBinding">Presentation-to-backend binding information</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>A tile object</returns>
        public ITimeTile CreateTimeTile(TimeMoleculeData data, DataBindingBase dataBinding, IViewModelServices viewModelServices)
        {
            using (ObrefenExecutionContext ctx = new ObrefenExecutionContext(ExecutionContextEnum.LABELS_AND_STATE_IDS,
                "{0} {1} {2}",
                data.Label != null ? data.Label.DebugDisplayString : "",
                data.StateId != null ? data.StateId : "",
                data.Feature != null ? data.Feature.DisplayString : ""))
            {
                // A binding that is not a DateTimeFeatureDataBinding is passed on as null.
                return new TimePickerTile(data, dataBinding as DateTimeFeatureDataBinding, viewModelServices);
            }
        }

        /// <summary>
        /// Gets the main window instance used by the presentation provider
        /// </summary>
        /// <returns>The main window instance</returns>
        public IMainWindow GetMainWindow()
        {
            return _mainWindow;
        }

        /// <summary>
        /// Creates a molecule container based presentation
        /// </summary>
        /// <param name="data">Data provider for the molecule container</param>
        /// <param name="viewModelServices">Services needed by the view model</param>
        /// <returns>Molecule container based presentation</returns>
        public IContainerPresentation CreateContainerPresentation(MoleculeContainerData data, IViewModelServices viewModelServices)
        {
            // First step: pick the layout panel from ContainerLayoutType. Only the column-count
            // layouts take ContainerType, column and margin settings. A layout type with no case
            // throws instead of returning null.
            TileContainerBase activePresentation = null;
            switch (data.ContainerLayoutType)
            {
                case ContainerLayoutType.SINGLE_COLUMN:
                    activePresentation = new SingleColumnContainer(data.SuppressMargins);
                    break;
                case ContainerLayoutType.DOUBLE_COLUMN:
                    activePresentation = new DoubleColumnContainer(data.ContainerType, data.Columns, data.CollapseMarginsBetweenColumns);
                    break;
                case ContainerLayoutType.THREE_COLUMN:
                    activePresentation = new ThreeColumnContainer(data.ContainerType, data.Columns, data.CollapseMarginsBetweenColumns);
                    break;
                case ContainerLayoutType.FOUR_COLUMN:
                    activePresentation = new FourColumnContainer(data.ContainerType, data.Columns, data.CollapseMarginsBetweenColumns);
                    break;
                case ContainerLayoutType.SEVEN_COLUMN:
                    activePresentation = new SevenColumnContainer(data.ContainerType, data.Columns, data.CollapseMarginsBetweenColumns);
                    break;
                case ContainerLayoutType.SCROLLING_COLUMN:
                    activePresentation = new ScrollingColumnContainer();
                    break;
                case ContainerLayoutType.SCROLLING_DOUBLE_COLUMN:
                    activePresentation = new ScrollingDoubleColumnContainer();
                    break;
                case ContainerLayoutType.BORDERED_COLUMN:
                    activePresentation = new BorderedContainer(data.UseTransparentBorder, data.UseTransparentBackground,
                        data.LeftMargin, data.RightMargin, data.TopMargin, data.BottomMargin,
                        data.Padding, data.VerticalSpacing, data.Height);
                    break;
                case ContainerLayoutType.GRADIENT_COLUMN:
                    activePresentation = new GradientContainer();
                    break;
                case ContainerLayoutType.DOCK_PANEL:
                    activePresentation = new DockPanelContainer();
                    break;
                case ContainerLayoutType.STRETCH_COLUMN:
                    activePresentation = new StretchColumnContainer();
                    break;
                default:
                    // Unlike the tile factories, an unknown layout or container type throws here
                    // rather than asserting and returning null.
                    throw new NotSupportedException();
            }

            // Second step: attach the new layout to the container it belongs to. Dialogs are
            // looked up by the bare ContainerId, while molecule and tab containers are looked up
            // by the ID decorated with the special page suffix, so the same ContainerId can map to
            // different entries per context. MAIN_WINDOW attaches nothing here;
            // SetMainWindowContents does that later.
            switch (data.ContainerType)
            {
                case ContainerType.DIALOG:
                    DialogWindowBase window;
                    // The dialog must already exist through CreateDialog under this ID. If it does
                    // not, the debug build asserts, and the layout is still returned but sits in
                    // no window.
                    if (_dialogWindows.TryGetValue(data.ContainerId, out window))
                    {
                        window.GetContentPanel().Children.Add(activePresentation);
                    }
                    else
                    {
                        ObrefenDebug.Assert(false, "Attempting to add dialog presentation before creating the dialog!");
                    }
                    break;
                case ContainerType.MOLECULE:
                    // The key must be built the same way as in CreateChildContainer's caller. For
                    // example, a container "paper" in the INSERTS context is looked up as
                    // "paper-inserts".
                    string containerId = GetContainerIdInContext(data.ContainerId, data.Context);
                    ObrefenDebug.Assert(_childContainers.ContainsKey(containerId), "", "_childContainers.ContainsKey(containerId)");
                    ChildContainerTile tile = null;
                    // A missing entry asserts in debug builds but is otherwise skipped, so the
                    // layout is returned without a parent.
                    if (_childContainers.TryGetValue(containerId, out tile))
                    {
                        tile.SetContent(activePresentation);
                    }
                    break;
                case ContainerType.TAB:
                    VoyagerTabItem tab;
                    // Uses the same decorated key that CreateTabItem stored, so a tab must be
                    // created before its layout.
                    string tabId = GetContainerIdInContext(data.ContainerId, data.Context);
                    if (_tabContainers.TryGetValue(tabId, out tab))
                    {
                        tab.SetContent(activePresentation);
                    }
                    else
                    {
                        ObrefenDebug.Assert(false, "Attempting to add tab presentation before creating tab item!");
                    }
                    break;
                case ContainerType.MAIN_WINDOW:
                    break;
                default:
                    throw new NotSupportedException();
            }

            return activePresentation;
        }

        /// <summary>
        /// Sets the ContentsControl pointed to by the dialog body property to contain
        /// what has been passed in.
        /// </summary>
        /// <param name="newContents">The IContainerPresentation object that needs to 
        /// be wrapped in a ContentsControl.</param>
        public void SetMainWindowContents(IContainerPresentation newContents)
        {
            // Clearing first means the main window shows exactly one layout. Any earlier contents
            // are dropped from the panel.
            _mainWindow.GetContentPanel().Children.Clear();
            // The cast yields null for an IContainerPresentation that is not a TileContainerBase,
            // and the panel would then receive null.
            _mainWindow.GetContentPanel().Children.Add(newContents as TileContainerBase);
        }

        /// <summary>
        /// Gets the builder class capable of building container presentation classes
        /// </summary>
        /// <returns>The container presentation building class</returns>
        public IContainerPresentationBuilder GetContainerPresentationBuilder()
        {
            // The builder is created lazily on first request and then shared. There is no locking,
            // so this assumes calls on a single UI thread.
            if (_containerPresentationBuilder == null)
            {
                _containerPresentationBuilder = new VDContainerPresentationBuilder();
            }
            return _containerPresentationBuilder;
        }

        /// <summary>
        /// Creates a dialog window based on the passed-in dialog molecule's data
        /// </summary>
        /// <param name="data">Molecule data for the dialog</param>
        /// <returns>The presentation object for the instantiated dialog</returns>
        public IDialogPresenter CreateDialog(DialogData data)
        {
            DialogWindowBase window;
            // A dialog with an ID already in use is replaced. The old window is forgotten by this
            // provider but is not closed here.
            if (_dialogWindows.TryGetValue(data.DialogId, out window))
            {
                _dialogWindows.Remove(data.DialogId);
            }

            window = GetDialogWindow(data);

            // An unknown dialog style yields null, which is not stored. A later layout for that ID
            // then hits the "before creating the dialog" assertion.
            if (window != null)
            {
                // Add cannot collide, because any earlier entry with this ID was removed above.
                _dialogWindows.Add(data.DialogId, window);
            }

            return window;
        }

        /// <summary>
        /// Gets a suffix string used for decorating string resources based 
        /// on a given special page context
        /// </summary>
        /// <param name="context">The special page context</param>
        /// <returns>The string resource decoration</returns>
        public string GetSpecialPageSuffix(SpecialPageContext context)
        {
            switch (context)
            {
                // These suffixes are also appended to container IDs by GetContainerIdInContext, so
                // they keep per-context containers apart.
                case SpecialPageContext.INSERTS:
                    return "-inserts";

                case SpecialPageContext.EXCEPTIONS:
                    return "-exceptions";

                default:
                    break;
            }
            // Any other context, including the default, adds no suffix.
            return "";
        }
    }
}
