/*
 * Keeps the document and fax annotation state of the UI in step with a feature data model. The
 * constructor selects the document collection and checks whether the UI mode supports fax.
 * IntegrateSourceData must run next: it registers data model observers, publishes the UI-only
 * annotation features and fetches their managers, and, when fax is supported, builds the fax
 * annotation and hooks mode and cover sheet changes. From then on _annotationCollection decides
 * which collection, which Annotation object and which selected index the accessors and events use,
 * and OnModeChanged swaps the saved document and fax values into the shared UI features. Observer
 * callbacks refresh the active Annotation and raise the events for the active collection, and
 * Dispose releases the observers.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Windows.Globalization.Fonts;
using static ObbeNo.ObserverEnumsClr;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// Subclasses inherit one pair of collections, document and fax, that share the same UI
    /// features, so any code that reads or writes a per-element feature must go through
    /// _annotationCollection and _annotationElementCurrentIndex to reach the right one.
    /// </summary>
    public abstract class AnnotationsHandlerBase : IUIHandler, IDisposable
    {
        /// <summary>
        /// Backing list for FaxDataChanged, raised by OnFaxDataCollectionChange whenever anything
        /// under fax_data changes.
        /// </summary>
        private EventHandler _FaxDataChanged;
        /// <summary>
        /// Subscriptions are accepted only while the fax collection is active; in document mode
        /// both add and remove do nothing, so a handler attached before switching to fax is never
        /// registered.
        /// </summary>
        public event EventHandler FaxDataChanged
        {
            add
            {
                if (_annotationCollection == FeatureEnum.anno_elements_fax)
                {
                    // A delegate already in the invocation list is not added again, so each
                    // handler runs once per raise and a single remove detaches it completely.
                    if (_FaxDataChanged == null || _FaxDataChanged.GetInvocationList().Contains(value) == false)
                    {
                        _FaxDataChanged += value;
                    }
                }
            }
            remove
            {
                if (_annotationCollection == FeatureEnum.anno_elements_fax)
                {
                    _FaxDataChanged -= value;
                }
            }
        }

        private EventHandler _AnnotationDataChanged;
        /// <summary>
        /// In document mode handlers go into this event's own list; in fax mode they are forwarded
        /// to AnnotationFaxDataChanged, so a subscriber hears about the collection that was active
        /// when it subscribed.
        /// </summary>
        public event EventHandler AnnotationDataChanged
        {
            add
            {
                if (_annotationCollection == FeatureEnum.anno_elements)
                {
                    if (_AnnotationDataChanged == null || _AnnotationDataChanged.GetInvocationList().Contains(value) == false)
                    {
                        _AnnotationDataChanged += value;
                    }
                }
                else
                {
                    AnnotationFaxDataChanged += value;
                }
            }

            // The list to remove from is chosen by the mode at removal time, so a handler must be
            // removed in the same mode it was added in for the removal to find it.
            remove
            {
                if (_annotationCollection == FeatureEnum.anno_elements)
                {
                    _AnnotationDataChanged -= value;
                }
                else
                {
                    _AnnotationFaxDataChanged -= value;
                }
            }
        }

        private EventHandler _AnnotationFaxDataChanged;
        /// <summary>
        /// Raised by OnAnnotationElementFaxCollectionChange; unlike the events above it has no mode
        /// check, so it can be subscribed directly in either mode.
        /// </summary>
        public event EventHandler AnnotationFaxDataChanged
        {
            add
            {
                // Same duplicate guard as the other events: the same delegate is stored at most
                // once.
                if (_AnnotationFaxDataChanged == null || _AnnotationFaxDataChanged.GetInvocationList().Contains(value) == false)
                {
                    _AnnotationFaxDataChanged += value;
                }
            }
            remove
            {
                _AnnotationFaxDataChanged -= value;
            }
        }

        private EventHandler _AnnotationPreviewDataChanged;
        /// <summary>
        /// Preview counterpart of AnnotationDataChanged: handlers land in the document preview list
        /// in document mode and in the private fax preview list in fax mode.
        /// </summary>
        public event EventHandler AnnotationPreviewDataChanged
        {
            add
            {
                if (_annotationCollection == FeatureEnum.anno_elements)
                {
                    if (_AnnotationPreviewDataChanged == null || _AnnotationPreviewDataChanged.GetInvocationList().Contains(value) == false)
                    {
                        _AnnotationPreviewDataChanged += value;
                    }
                }
                else
                {
                    AnnotationFaxPreviewDataChanged += value;
                }
            }

            remove
            {
                if (_annotationCollection == FeatureEnum.anno_elements)
                {
                    _AnnotationPreviewDataChanged -= value;
                }
                else
                {
                    _AnnotationFaxPreviewDataChanged -= value;
                }
            }
        }

        private EventHandler _AnnotationFaxPreviewDataChanged;
        /// <summary>
        /// Private, so it can only be reached through AnnotationPreviewDataChanged while in fax
        /// mode; NotifyPreviewObservers raises it when the fax collection is active.
        /// </summary>
        private event EventHandler AnnotationFaxPreviewDataChanged
        {
            add
            {
                if (_AnnotationFaxPreviewDataChanged == null || _AnnotationFaxPreviewDataChanged.GetInvocationList().Contains(value) == false)
                {
                    _AnnotationFaxPreviewDataChanged += value;
                }
            }
            remove
            {
                _AnnotationFaxPreviewDataChanged -= value;
            }
        }

        protected IUIServices _uiServices;// use to get the managers
        internal IDataModelManager _dataModelManager;

        //collection that current refer to
        internal FeatureEnum _annotationCollection;
        /// <summary>
        /// Saved values of ui_annotations_in_use for the mode that is not active; OnModeChanged
        /// stores the outgoing value and restores the incoming one. Both start at no_annotation.
        /// </summary>
        private ValueEnum _annotationInUseDoc = ValueEnum.no_annotation;
        private ValueEnum _annotationInUseFax = ValueEnum.no_annotation;
 
        /// <summary>
        /// The document Annotation is created in the constructor; the fax one is created only in
        /// IntegrateSourceData when fax is supported, otherwise it stays null. GetAnnotation
        /// returns one of them based on _annotationCollection.
        /// </summary>
        private Annotation _annotation;
        private Annotation _annotationFax;

        private IOptionFeatureManager _uiModeFeatureManager;
        private IFeatureManagerProvider _featureManagerProvider;
        /// <summary>
        /// Set once in the constructor from whether ui_mode supports Scan_Fax_Fax; every
        /// fax-specific setup step in IntegrateSourceData is gated on it.
        /// </summary>
        private bool _bFaxSupported;
        
        internal bool _bNewAnnotationElement;
        /// <summary>
        /// Index of the selected element within the active collection, used to build every
        /// per-element feature identifier. The Doc and Fax fields below hold the saved index of the
        /// collection that is not active; all three start at 0.
        /// </summary>
        internal uint _annotationElementCurrentIndex;
        // Track doc and fax annotation pointer
        private uint _annotationElementCurrentIndexDoc;
        private uint _annotationElementCurrentIndexFax;

        /// <summary>
        /// Managers for the UI-only features that IntegrateSourceData publishes; they are null
        /// until that method has run.
        /// </summary>
        internal IOptionFeatureManager _privateAnnotationsInUseFeatureManager;
        internal IOptionFeatureManager _privatePreviewColorFeatureManager;
        internal IOptionFeatureManager _privatePreviewOrientationFeatureManager;
        internal IOptionFeatureManager _privatePreviewPaperFeatureManager;
        /// <summary>
        /// Fetched only when fax is supported; otherwise it stays null, which IntegrateSourceData
        /// checks before subscribing to it.
        /// </summary>
        internal IOptionFeatureManager _privatePreviewFaxPaperFeatureManager;

        internal IOptionFeatureManager _privateFontListFeatureManager;

        internal IStringFeatureManager _privateAnnotationStoreSaveFeatureManager;
        internal IStringFeatureManager _privateAnnotationStoreRenameFeatureManager;

        internal IIntegerFeatureManager _privateRedFeatureManager;
        internal IIntegerFeatureManager _privateGreenFeatureManager;
        internal IIntegerFeatureManager _privateBlueFeatureManager;

        /// <summary>
        /// Saved preview color, orientation and paper values for each mode, swapped by
        /// OnModeChanged; the defaults match the defaults published for the UI features.
        /// </summary>
        private ValueEnum _annotationPreviewColorDoc = ValueEnum.off;
        private ValueEnum _annotationPreviewColorFax = ValueEnum.off;

        private ValueEnum _annotationPreviewOrientationDoc = ValueEnum.portrait;
        private ValueEnum _annotationPreviewOrientationFax = ValueEnum.portrait;

        private ValueEnum _annotationPreviewPaperDoc = ValueEnum.noOnTrayList_paper;
        private ValueEnum _annotationPreviewPaperFax = ValueEnum.noOnTrayList_paper;

        //observer
        private FeatureChangeObserverClr _annotationElementCollectionObserver;
        /// <summary>
        /// Created in IntegrateSourceData (the two fax observers only when fax is supported) and
        /// released in Dispose.
        /// </summary>
        private FeatureChangeObserverClr _annotationElementFaxCollectionObserver;
        private FeatureChangeObserverClr _faxDataCollectionObserver;

        /// <summary>
        /// Fax sender, notes, recipient and cover sheet managers are fetched only when fax is
        /// supported; when they are null, GetFaxSenderInfo, GetFaxNotes and isFaxCoverSheetEnabled
        /// fall back to empty or false results.
        /// </summary>
        internal IStringFeatureManager _faxSenderNameFeatureManager;
        internal IStringFeatureManager _faxSenderOrgFeatureManager;
        internal IStringFeatureManager _faxSenderEmailFeatureManager;
        internal IStringFeatureManager _faxSenderTelNumberFeatureManager;
        internal IStringFeatureManager _faxSenderFaxNumberFeatureManager;
        internal IStringFeatureManager _faxNotesFeatureManager;

        internal IOptionFeatureManager _faxRecipientInfoFeature;
        internal IStringFeatureManager _faxRecipientCustomFeatureManager;
        internal IOptionFeatureManager _faxCoverSheetFeature;
        /// <summary>
        /// Job-level effective output size captured in IntegrateSourceData and used as the initial
        /// preview paper.
        /// </summary>
        internal ValueEnum _documentPaperSize;

        //ctor
        public AnnotationsHandlerBase(IDataModelManager dataModelManager, IUIServices uiServices)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;

            //0. Get annotaion collection
            _annotationCollection = FeatureEnum.anno_elements;
            // The document Annotation is built here so GetAnnotation has something to return
            // before IntegrateSourceData runs; the collection starts as document even if the UI is
            // already in fax mode, and IntegrateSourceData corrects that.
            _annotation = new Annotation(_uiServices, dataModelManager, FeatureEnum.anno_elements);
            _bFaxSupported = false;
            // If no ui_mode manager is available, _bFaxSupported stays false and no fax state is
            // ever set up.
            _uiModeFeatureManager = dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_mode));
            if (_uiModeFeatureManager != null)
            {
                _bFaxSupported = _uiModeFeatureManager.IsValueSupported(ValueEnum.Scan_Fax_Fax);
            }
        }

        /// <summary>
        /// Must run once after construction and before the accessors below are used, since it fills
        /// the managers they rely on. The only return path returns true, after publishing the
        /// features and syncing the in-use flag.
        /// </summary>
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            // any_feature makes the observer fire for changes to any feature under anno_elements,
            // not only to the collection node itself.
            _annotationElementCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(
                OnAnnotationElementCollectionChange,
                new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.any_feature),
                ObserverPriorityEnum.DEFAULT_OBSERVER);

            if ((null != _uiModeFeatureManager) && (_bFaxSupported == true))
            {
                _annotationFax = new Annotation(_uiServices, _dataModelManager, FeatureEnum.anno_elements_fax);

                // If the UI is already in fax mode at this point, the fax collection becomes
                // active directly, without the save-and-restore that OnModeChanged performs; later
                // mode changes go through that handler.
                if (_uiModeFeatureManager.GetCurrentValue() == ValueEnum.Scan_Fax_Fax)
                {
                    _annotationCollection = FeatureEnum.anno_elements_fax;
                }
                _uiModeFeatureManager.CurrentValueChanged += OnModeChanged;

                _annotationElementFaxCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(
                   OnAnnotationElementFaxCollectionChange,
                   new FeatureIdentifierClr(FeatureEnum.anno_elements_fax, FeatureEnum.any_feature),
                   ObserverPriorityEnum.DEFAULT_OBSERVER);

                _faxDataCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(
                   OnFaxDataCollectionChange,
                    new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.any_feature),
                   ObserverPriorityEnum.DEFAULT_OBSERVER);

                // Publishes the fax in-use boolean with false as both its default and current
                // value; UpdateOneOrMoreAnnotationFeature and OnModeChanged set it later.
                sourceDataIntegrator.AddBooleanFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_fax_in_use), false, false, true, true);

                _faxCoverSheetFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_cover_sheet));

                _faxSenderNameFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_name));
                _faxSenderOrgFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_org));
                _faxSenderEmailFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_email));
                _faxSenderTelNumberFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_tel_number));
                _faxSenderFaxNumberFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_fax_number));
                _faxNotesFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_notes));
                _faxRecipientInfoFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_recipient_info));
                _faxRecipientCustomFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_custom));

                // The cover sheet handler switches the specified state of the sender info subtree
                // whenever the cover sheet option changes.
                _faxCoverSheetFeature.CurrentValueChanged += UiCoversheetOnOff_ValueChanged;
            }

            //annotation intializations.
            IAnnotationServicesClr annotationServices = _dataModelManager.GetAnnotationServicesClr();

            // Only the default store is localized: the built-in entries keyed by resource ids are
            // renamed to their localized text, and the same replacements are then applied inside
            // the annotation definitions.
            if (true == annotationServices.IsDefaultAnnotationStore())
            {
                // Each tuple maps an existing name (Item1) to its replacement (Item2), for example
                // ("IDS_DRAFT", the localized draft text).
                List<Tuple<string, string>> nameTuple = new List<Tuple<string, string>>();
                string stringPlaceHolderCONFIDENTIAL = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_CONFIDENTIAL");
                string stringPlaceHolderCopy = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_COPY");
                string stringPlaceHolderDraft = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_DRAFT");

                nameTuple.Add(new Tuple<string, string>("IDS_CONFIDENTIAL", stringPlaceHolderCONFIDENTIAL));
                nameTuple.Add(new Tuple<string, string>("IDS_COPY", stringPlaceHolderCopy));
                nameTuple.Add(new Tuple<string, string>("IDS_DRAFT", stringPlaceHolderDraft));

                string fontName = "";
                // Both version parts must pass for the locale font to be looked up through the
                // Windows.Globalization.Fonts API; otherwise the fixed culture table is used.
                if (Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor >= 2)
                {
                    fontName = GetDefaultFontByLocaleOnWindows8();
                }
                else
                {
                    fontName = GetDefaultFontByLocaleOnWindows7();
                }

                // A font replacement is added only when the locale font differs from "Segoe UI",
                // so definitions naming "Segoe UI" are switched to the locale font; for example,
                // under a "ja" culture the fallback table gives "Meiryo UI".
                if (fontName != "Segoe UI")
                {
                    nameTuple.Add(new Tuple<string, string>("Segoe UI", fontName));
                }

                // Entries missing from the store are skipped, so only names actually present are
                // renamed.
                foreach (Tuple<string, string> entry in nameTuple)
                {
                    if (annotationServices.IsAnnotationInStore(entry.Item1))
                    {
                        annotationServices.RenameAnnotationInStore(entry.Item1, entry.Item2);
                    }
                }
                annotationServices.ReplaceStringValuesInAnnotationDefinitions(nameTuple);
                // The header is refreshed after the store and definitions change so that the
                // cached header of the document Annotation reflects the renamed entries.
                GetAnnotation().GetAnnotationHeader().RefreshAnnotationHeader(_dataModelManager);
            }

            // One list is reused for the option values of three features, cleared and refilled
            // before each AddOptionFeatureAsSupported call.
            List<ValueEnum> offOn = new List<ValueEnum>();
            offOn.Add(ValueEnum.off);
            offOn.Add(ValueEnum.on);

            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.ui_anno_preview_color), offOn, ValueEnum.off, ValueEnum.off, true, true);

            offOn.Clear();
            offOn.Add(ValueEnum.portrait);
            offOn.Add(ValueEnum.landscape);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.ui_anno_preview_orientation), offOn, ValueEnum.portrait, ValueEnum.portrait, true, true);
            
            sourceDataIntegrator.AddBooleanFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_in_use), false, false, true, true);

            offOn.Clear();
            offOn.Add(ValueEnum.use_annotation);
            offOn.Add(ValueEnum.no_annotation);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.ui_annotations_in_use), offOn, ValueEnum.no_annotation, ValueEnum.no_annotation, true, true);

            FeatureIdentifierClr UiAnno_elements_red = new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_red);
            FeatureIdentifierClr UiAnno_elements_green = new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_green);
            FeatureIdentifierClr UiAnno_elements_blue = new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_blue);

            // Channel range is 0 to 255; the defaults below make the initial color red 0, green 0,
            // blue 255.
            Tuple<int,int> rgbRange = new Tuple<int,int>(0,255);

            sourceDataIntegrator.AddIntegerFeatureAsSupported(UiAnno_elements_red, 0, rgbRange);
            sourceDataIntegrator.AddIntegerFeatureAsSupported(UiAnno_elements_green, 0, rgbRange);
            sourceDataIntegrator.AddIntegerFeatureAsSupported(UiAnno_elements_blue, 255, rgbRange);

            _privateRedFeatureManager = featureManagerProvider.GetIntegerFeatureManager(UiAnno_elements_red);
            _privateGreenFeatureManager = featureManagerProvider.GetIntegerFeatureManager(UiAnno_elements_green);
            _privateBlueFeatureManager = featureManagerProvider.GetIntegerFeatureManager(UiAnno_elements_blue);

            //text feature override
            FeatureIdentifierClr UiAnno_elementsText = new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_text);

            // The initial text joins the three localized labels, with "," after the first and ", "
            // after the second.
            IStringFeatureManager stringManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(UiAnno_elementsText);
            //initial existing text
            stringManager.SetCurrentValue(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_FROM_COLON") + "," +
                    _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TO_COLON") + ", " +
                    _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_NOTES_COLON"));


            //text fields for annotation store
            FeatureIdentifierClr UiAnnotationsStoreSave = new FeatureIdentifierClr(FeatureEnum.ui_annotation_store_save);
            FeatureIdentifierClr UiAnnotationStoreRename = new FeatureIdentifierClr(FeatureEnum.ui_annotation_store_rename);

            sourceDataIntegrator.AddStringFeatureAsSupported(UiAnnotationsStoreSave, "");
            sourceDataIntegrator.AddStringFeatureAsSupported(UiAnnotationStoreRename, "");

            _privateAnnotationStoreSaveFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(UiAnnotationsStoreSave);
            _privateAnnotationStoreRenameFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(UiAnnotationStoreRename);

            //preview media
            FeatureIdentifierClr UiAnnoPreviewPaper = new FeatureIdentifierClr(FeatureEnum.ui_anno_preview_paper);

            FeatureIdentifierClr PreviewContextPlaceHolderPreview = new FeatureIdentifierClr(FeatureEnum.preview_context_placeholder, FeatureEnum.preview); // for doc and all job types

            // The preview paper feature is cloned from the preview placeholder feature before
            // being added, so it takes its definition from that feature.
            sourceDataIntegrator.BeginFeatureClone(UiAnnoPreviewPaper, PreviewContextPlaceHolderPreview);
            sourceDataIntegrator.AddFeatureAsSupported(UiAnnoPreviewPaper);
            _privatePreviewPaperFeatureManager = featureManagerProvider.GetOptionFeatureManager(UiAnnoPreviewPaper);

            // The fax preview paper manager is only fetched here; the feature itself is not
            // published in this method.
            if (_bFaxSupported == true)
            {
                FeatureIdentifierClr UiAnnotations_fax_preview_paper = new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_fax_paper);
                _privatePreviewFaxPaperFeatureManager = featureManagerProvider.GetOptionFeatureManager(UiAnnotations_fax_preview_paper);
            }

            // Reset preview media to current job telated OutputSize option
            using (ValueIdClr valueIDuse = _dataModelManager.GetJobLevelEffectiveOutputSizeOption())
            {
                _documentPaperSize = valueIDuse.GetManagedValueEnum();
            }
            // Set before the preview handlers are attached below, so this initial value does not
            // raise a preview event.
            _privatePreviewPaperFeatureManager.SetCurrentValue(_documentPaperSize);

            FeatureIdentifierClr UiAnnotationsInUse = new FeatureIdentifierClr(FeatureEnum.ui_annotations_in_use);
            FeatureIdentifierClr UiAnnoPreviewColor = new FeatureIdentifierClr(FeatureEnum.ui_anno_preview_color);
            FeatureIdentifierClr UiAnnoPeivewOrientation = new FeatureIdentifierClr(FeatureEnum.ui_anno_preview_orientation);

            _privateAnnotationsInUseFeatureManager = featureManagerProvider.GetOptionFeatureManager(UiAnnotationsInUse);
            _privatePreviewColorFeatureManager = featureManagerProvider.GetOptionFeatureManager(UiAnnoPreviewColor);
            _privatePreviewOrientationFeatureManager = featureManagerProvider.GetOptionFeatureManager(UiAnnoPeivewOrientation);

            _privatePreviewColorFeatureManager.CurrentValueChanged += UiPrivateColorPreview_ValueChanged;
            _privatePreviewOrientationFeatureManager.CurrentValueChanged += UiPrivateOrientationPreview_ValueChanged;
            _privatePreviewPaperFeatureManager.CurrentValueChanged += UiPrivatePaperPreview_ValueChanged;

            // Both paper managers share one handler, so a change to either paper raises the
            // preview event of the active collection.
            if (_privatePreviewFaxPaperFeatureManager != null)
            {
                _privatePreviewFaxPaperFeatureManager.CurrentValueChanged += UiPrivatePaperPreview_ValueChanged;
            }

            // Brings the in-use boolean in line with the element count of the active collection
            // now that its feature is published.
            UpdateOneOrMoreAnnotationFeature();

            return true;
        }

        //For a scan or fax mode, the doc or the fax settings may differ.  There are a set of
        //common annotation features that are updated as the mode changes.
        internal void UpdateOneOrMoreAnnotationFeature()
        {
            if (_annotationCollection == FeatureEnum.anno_elements)
            {

                _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_in_use)).SetCurrentValue(GetAnnotation().GetAnnotationElementCol().Count > 0);
            }
            else
            {
                _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_fax_in_use)).SetCurrentValue(GetAnnotation().GetAnnotationElementCol().Count > 0);
            }
        }

        protected bool IsFaxSupported()
        {
            return _bFaxSupported;
        }

        /// <summary>
        /// Returns true only when the cover sheet manager exists and its current value is
        /// cover_sheet_on; without fax support it is always false.
        /// </summary>
        public bool isFaxCoverSheetEnabled()
        {
            if (_faxCoverSheetFeature != null)
            {
                ValueEnum faxCoverSheetValue = _faxCoverSheetFeature.GetCurrentValue();
                if (faxCoverSheetValue != ValueEnum.cover_sheet_on)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the "from" block of a fax cover sheet: the localized label, then each non-empty
        /// sender field on its own line, then a blank line. With only name "N" and fax number "5"
        /// set, the result is the label + "\nN\n5\n\n". If every field is empty or its manager is
        /// missing, the result is "".
        /// </summary>
        public string GetFaxSenderInfo()
        {
            string senderInfo = "";
            string senderName = "";
            string senderOrg = "";
            string senderEmail = "";
            string senderTelNumber = "";
            string senderFaxNumber = "";
            // Update FROM data
            if (_faxSenderNameFeatureManager != null)
            {
                senderName = _faxSenderNameFeatureManager.GetCurrentValue();
            }
            if (_faxSenderOrgFeatureManager != null)
            {
                senderOrg = _faxSenderOrgFeatureManager.GetCurrentValue();
            }
            if (_faxSenderEmailFeatureManager != null)
            {
                senderEmail = _faxSenderEmailFeatureManager.GetCurrentValue();
            }
            if (_faxSenderTelNumberFeatureManager != null)
            {
                senderTelNumber = _faxSenderTelNumberFeatureManager.GetCurrentValue();
            }
            if (_faxSenderFaxNumberFeatureManager != null)
            {
                senderFaxNumber = _faxSenderFaxNumberFeatureManager.GetCurrentValue();
            }

            // The label is written only when at least one sender field has text, so an empty
            // sender yields no header at all.
            if ((senderName.Length > 0) || (senderOrg.Length > 0) || (senderEmail.Length > 0) || (senderTelNumber.Length > 0) || (senderFaxNumber.Length > 0))
            {
                senderInfo = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_FROM_COLON") + "\n";
                if (senderName.Length > 0)
                {
                    senderInfo = senderInfo + senderName + "\n";
                }
                if (senderOrg.Length > 0)
                {
                    senderInfo = senderInfo + senderOrg + "\n";
                }
                if (senderEmail.Length > 0)
                {
                    senderInfo = senderInfo + senderEmail + "\n";
                }
                if (senderTelNumber.Length > 0)
                {
                    senderInfo = senderInfo + senderTelNumber + "\n";
                }
                if (senderFaxNumber.Length > 0)
                {
                    senderInfo = senderInfo + senderFaxNumber + "\n";
                }
                senderInfo = senderInfo + "\n";
            }
            else
            {
                return "";
            }

            return senderInfo;
        }

        /// <summary>
        /// Returns the localized notes label, a newline, then the notes text with no trailing
        /// newline; returns "" when the manager is missing or the notes are empty.
        /// </summary>
        public string GetFaxNotes()
        {
            string Notes = "";
            string strNotes = "";
            if (_faxNotesFeatureManager != null)
            {
                // Concatenating onto "" turns a null current value into "", so the Length check
                // below cannot throw.
                strNotes = strNotes + _faxNotesFeatureManager.GetCurrentValue();
                if (strNotes.Length > 0)
                {
                    Notes = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_NOTES_COLON") + "\n";
                    Notes = Notes + strNotes;
                }
            }
            return Notes;
        }


        /// <summary>
        /// The color, orientation and paper handlers all funnel into NotifyPreviewObservers; the
        /// sender and arguments are not used.
        /// </summary>
        private void UiPrivateColorPreview_ValueChanged(object sender, System.EventArgs e)
        {
            NotifyPreviewObservers();
        }

        private void UiPrivateOrientationPreview_ValueChanged(object sender, System.EventArgs e)
        {
            NotifyPreviewObservers();
        }

        private void UiPrivatePaperPreview_ValueChanged(object sender, System.EventArgs e)
        {
            NotifyPreviewObservers();
        }

        /// <summary>
        /// Raises only the preview event that belongs to the active collection; subscribers of the
        /// other mode are not notified.
        /// </summary>
        private void NotifyPreviewObservers()
        {
            if (_annotationCollection == FeatureEnum.anno_elements)
            {
                if (_AnnotationPreviewDataChanged != null)
                {
                    _AnnotationPreviewDataChanged(this, new System.EventArgs());
                }
            }
            else
            {
                if (_AnnotationFaxPreviewDataChanged != null)
                {
                    _AnnotationFaxPreviewDataChanged(this, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Fires for any change under fax_data, including sender info and cover sheet changes.
        /// </summary>
        private void OnFaxDataCollectionChange(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {
            if (_FaxDataChanged != null)
            {
                _FaxDataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Refreshes the active Annotation first so that UpdateOneOrMoreAnnotationFeature counts
        /// the refreshed elements before listeners of AnnotationDataChanged run.
        /// </summary>
        private void OnAnnotationElementCollectionChange(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {          
            GetAnnotation().RefreshAnnotation(false);
            UpdateOneOrMoreAnnotationFeature();
            if (_AnnotationDataChanged != null)
            {
                _AnnotationDataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same sequence as the document callback, ending with the fax data event.
        /// </summary>
        private void OnAnnotationElementFaxCollectionChange(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {
            GetAnnotation().RefreshAnnotation(false);
            UpdateOneOrMoreAnnotationFeature();
            if (_AnnotationFaxDataChanged != null)
            {
                _AnnotationFaxDataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs on every cover sheet value change; turning it on marks the sender info subtree as
        /// specified, and any other value unspecifies it.
        /// </summary>
        private void UiCoversheetOnOff_ValueChanged(object sender, System.EventArgs e)
        {
            if (_faxCoverSheetFeature.GetCurrentValue() == ValueEnum.cover_sheet_on)
            {
                // Turn on all nodes if cover sheet has been turned on
                using (FeatureIdentifierClr featID = new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info))
                {
                    _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(featID, true);
                }
            }
            else
            {
                // UnSpecify FeatureEnum.fax_sender_info node so that cover sheet doesn't obtain any information from
                // its subtree.
                using (FeatureIdentifierClr featID = new FeatureIdentifierClr(FeatureEnum.fax_data, FeatureEnum.fax_sender_info))
                {
                    _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(featID, false);
                }
            }
        }

        /// <summary>
        /// Swaps the active collection when ui_mode enters or leaves Scan_Fax_Fax. Each branch acts
        /// only when the collection actually changes, so a repeated notification for the same mode
        /// does not overwrite the saved values. The collection is switched first, so the preview
        /// handlers fired by the SetCurrentValue calls below raise the event of the incoming mode.
        /// Example: with document index 2 and saved fax index 0, entering fax saves 2 as the
        /// document index and selects 0.
        /// </summary>
        private void OnModeChanged(object sender, System.EventArgs e)
        {
            if (_uiModeFeatureManager.GetCurrentValue() == ValueEnum.Scan_Fax_Fax)
            {
                if (_annotationCollection == FeatureEnum.anno_elements)
                {
                    _annotationCollection = FeatureEnum.anno_elements_fax;
                    // Track index
                    _annotationElementCurrentIndexDoc = _annotationElementCurrentIndex;
                    // Move index to Fax
                    _annotationElementCurrentIndex = _annotationElementCurrentIndexFax;

                    // Update the value of ui_anno_elements_fax_in_use
                    if (_annotationElementCurrentIndexFax > 0)
                    {
                        _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_fax_in_use)).SetCurrentValue(true);
                    }

                    // Track annotations state
                    _annotationInUseDoc = _privateAnnotationsInUseFeatureManager.GetCurrentValue();
                    _privateAnnotationsInUseFeatureManager.SetCurrentValue(_annotationInUseFax);

                    _annotationPreviewColorDoc = _privatePreviewColorFeatureManager.GetCurrentValue();
                    _privatePreviewColorFeatureManager.SetCurrentValue(_annotationPreviewColorFax);

                    _annotationPreviewOrientationDoc = _privatePreviewOrientationFeatureManager.GetCurrentValue();
                    _privatePreviewOrientationFeatureManager.SetCurrentValue(_annotationPreviewOrientationFax);
                    // Entering fax saves the document paper but does not change the paper feature.
                    _annotationPreviewPaperDoc = _privatePreviewPaperFeatureManager.GetCurrentValue();
                }
            }
            else
            {
                if (_annotationCollection == FeatureEnum.anno_elements_fax)
                {
                    _annotationCollection = FeatureEnum.anno_elements;
                    // Track index
                    _annotationElementCurrentIndexFax = _annotationElementCurrentIndex;
                    // Move index  to Doc
                    _annotationElementCurrentIndex = _annotationElementCurrentIndexDoc;

                    // Update the value of ui_anno_elements_in_use
                    if (_annotationElementCurrentIndexDoc > 0)
                    {
                        _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_in_use)).SetCurrentValue(true);
                    }

                    // Track annotations state
                    _annotationInUseFax = _privateAnnotationsInUseFeatureManager.GetCurrentValue();
                    _privateAnnotationsInUseFeatureManager.SetCurrentValue(_annotationInUseDoc);
                    _annotationPreviewColorFax = _privatePreviewColorFeatureManager.GetCurrentValue();
                    _privatePreviewColorFeatureManager.SetCurrentValue(_annotationPreviewColorDoc);
                    _annotationPreviewOrientationFax = _privatePreviewOrientationFeatureManager.GetCurrentValue();
                    _privatePreviewOrientationFeatureManager.SetCurrentValue(_annotationPreviewOrientationDoc);
                    // Leaving fax reads the fax paper from its own manager, then restores the
                    // document paper saved when fax was entered.
                    _annotationPreviewPaperFax = _privatePreviewFaxPaperFeatureManager.GetCurrentValue();
                    // Set Annotation preview paper to the value set before
                    _privatePreviewPaperFeatureManager.SetCurrentValue(_annotationPreviewPaperDoc);
                }
            }
        }

        /// <summary>
        /// Fallback font table keyed on the current UI culture; any culture not listed returns
        /// "Segoe UI".
        /// </summary>
        private string GetDefaultFontByLocaleOnWindows7()
        {
            // We're monitoring CurrentUICulture here because that is what Voyager uses elsewhere for its own localized strings
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentUICulture;

            // Matches in lower case. Chinese is mapped by full culture name and region, while the
            // other languages match by language code, so "ja-JP" maps like "ja".
            switch ((ci.TwoLetterISOLanguageName == "zh" ? ci.Name : ci.TwoLetterISOLanguageName).ToLowerInvariant())
            {
                case "am":
                    return "Ebrima";

                case "km":
                    return "Khmer UI";

                case "lo":
                    return "Lao UI";

                case "th":
                    return "Leelawadee";

                case "ko":
                    return "Malgun Gothic";

                case "ja":
                    return "Meiryo UI";

                case "zh-hk":
                case "zh-mo":
                case "zh-tw":
                    return "Microsoft JhengHei UI";

                case "zh-cn":
                case "zh-sg":
                    return "Microsoft YaHei UI";

                case "dv":
                    return "MV Boli";

                case "my":
                    return "Myanmar Text";

                case "as":
                case "bn":
                case "gu":
                case "hi":
                case "kn":
                case "ml":
                case "mr":
                case "ne":
                case "or":
                case "pa":
                case "si":
                case "ta":
                case "te":
                    return "Nirmala UI";

                default:
                    return "Segoe UI";
            }
        }

        /// <summary>
        /// Writes the locale UI font into the font_type feature of the selected element of the
        /// active collection; there is no version check here, and a failed lookup falls back to the
        /// culture table.
        /// </summary>
        public void SetDefaultFontByLocaleOnWindows8()
        {
            string strDefaultFont = GetDefaultFontByLocaleOnWindows8();

            _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.font_type)).SetCurrentValue(strDefaultFont);

            return;
        }

        /// <summary>
        /// Asks the Windows.Globalization.Fonts API for the UI text font of the current UI culture
        /// name; any exception triggers a debug assert and a fallback to the culture table.
        /// </summary>
        private string GetDefaultFontByLocaleOnWindows8()
        {
            try
            {
                // We're monitoring CurrentUICulture here because that is what Voyager uses elsewhere for its own localized strings
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentUICulture;

                // MSDN: LanguageFont class
                // https://msdn.microsoft.com/en-us/library/windows/apps/windows.globalization.fonts.languagefont
                // LanguageFontGroup Class
                // https://msdn.microsoft.com/en-us/library/windows/apps/windows.globalization.fonts.languagefontgroup.languagefontgroup
                LanguageFontGroup lfo = new LanguageFontGroup(ci.Name);
                return lfo.UITextFont.FontFamily;
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, string.Format("{0}\n\nNote that this is expected for Server Core and Nano Server installations because they do not include support for WinRT APIs. The same fallback we use for Win7 will be used instead.", ex.Message));
                return GetDefaultFontByLocaleOnWindows7();
            }
        }

        /// <summary>
        /// Marks which per-element sub-features of the selected element count as specified for the
        /// given drawing type: some are always on, the others depend on the type. Example for
        /// draw_ellipse: fill, circle_arc_a, circle_arc_b, width, content_type and color_scheme are
        /// on, while the text content colors, background_rgb, font_type, fontsize and text_content
        /// are off.
        /// </summary>
        internal void SetFeaturesSpecifiedStateByAnnotationType(ValueEnum AnnotationType)
        {
            bool bSpecified = false;

            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, _annotationElementCurrentIndex, FeatureEnum.draw_overwrite), true);
            
            // Set specified attribute to TRUE for all annotation types
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.intensity), true);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.posX), true);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.posY), true);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.foreground_red), true);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.foreground_green), true);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.foreground_blue), true);
            
            // Set specified attribute to TRUE for Text
            bSpecified = (AnnotationType == ValueEnum.draw_text) ? true : false;
            // The content color and background content channels are specified only for text
            // elements.
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.color_content), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.background_blue_content), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.background_green_content), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.background_red_content), bSpecified);
            	
        	// Set specified attribute to TRUE for Rectangle,Text,Ellipse
        	bSpecified = (AnnotationType == ValueEnum.draw_rectangle || AnnotationType == ValueEnum.draw_text || AnnotationType == ValueEnum.draw_ellipse) ? true : false;
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.fill), bSpecified);
            
        	// Set specified attribute to TRUE for Ellipse
        	bSpecified = (AnnotationType == ValueEnum.draw_ellipse) ? true : false;
            // Arc radii apply only to ellipses; every other type clears them.
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.circle_arc_a), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.circle_arc_b), bSpecified);
            
        	// Set specified attribute to TRUE for Rectangle,Text,Ellipse
        	bSpecified = (AnnotationType == ValueEnum.draw_rectangle || AnnotationType == ValueEnum.draw_text || AnnotationType == ValueEnum.draw_ellipse) ? true : false;
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.width), bSpecified);
            	
        	// Set specified attribute to TRUE for Rectangle,Text
        	bSpecified = (AnnotationType == ValueEnum.draw_rectangle || AnnotationType == ValueEnum.draw_text) ? true : false;
            // The background, font and text features are specified for rectangles and text but not
            // for ellipses.
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.background_rgb), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.font_type), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.fontsize), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.text_content), bSpecified);
            
        	// Set specified attribute to TRUE for Rectangle,Text,Ellipse
        	bSpecified = (AnnotationType == ValueEnum.draw_rectangle || AnnotationType == ValueEnum.draw_text || AnnotationType == ValueEnum.draw_ellipse) ? true : false;
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.content_type), bSpecified);
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.color_scheme), bSpecified);
        		
        	// Page range applies to Doc annotation only
        	if (_annotationCollection == FeatureEnum.anno_elements)
        	{
                _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.anno_page_range), bSpecified);
        	}
                	
            // The banner page follows the same rectangle, text or ellipse rule as the features
            // above it.
            _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.banner_page), bSpecified);
        }

        /// <summary>
        /// The null checks let Dispose run before IntegrateSourceData or without fax support, when
        /// some observers were never created.
        /// </summary>
        public void Dispose()
        {
            if (null != _annotationElementCollectionObserver)
                _annotationElementCollectionObserver.Dispose();

            if (null != _annotationElementFaxCollectionObserver)
                _annotationElementFaxCollectionObserver.Dispose();

            if (null != _faxDataCollectionObserver)
                _faxDataCollectionObserver.Dispose();

        }


        /// <summary>
        /// The fax collection is only ever made active in code paths where _annotationFax has been
        /// created, so the returned Annotation matches the active collection.
        /// </summary>
        public Annotation GetAnnotation()
        {
            if (_annotationCollection == FeatureEnum.anno_elements_fax)
            {
                return _annotationFax;
            }
            else
            {
                return _annotation;
            }
        }

        /// <summary>
        /// The index is stored without a bounds check; per-element reads and writes then address
        /// that index in the active collection.
        /// </summary>
        public void SetSelectedAnnotationElement(uint index)
        {
            _annotationElementCurrentIndex = index;
        }

        public uint GetSelectedAnnotationElement()
        {
            return _annotationElementCurrentIndex;
        }

        /// <summary>
        /// Does nothing when iIndex is not below the current count. After a delete, the selection
        /// moves back by one unless it is 0, whichever element was removed; for example, with 3
        /// selected, deleting element 1 leaves 2 selected.
        /// </summary>
        public void DeleteAnnotationElement(uint iIndex)
        {
            FeatureIdentifierClr annoFeature = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element);
            using (ListOfValuesRefClr annotationElementCollection = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoFeature) as ListOfValuesRefClr)
            {
                if (iIndex < 0 || iIndex >= GetAnnotationCount())
                    return;
                annotationElementCollection.DeleteListOfValuesItem(iIndex);
                if (_annotationElementCurrentIndex > 0)
                {
                    _annotationElementCurrentIndex--;
                }
            }


        }

        /// <summary>
        /// Deletes the selected element of the active collection. With index 0 selected the index
        /// stays 0 and then refers to the element that followed the deleted one.
        /// </summary>
        public void DeleteAnnotationElement()
        {
            FeatureIdentifierClr annoFeature = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element);
            using (ListOfValuesRefClr annotationElementCollection = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoFeature) as ListOfValuesRefClr)
            {
                annotationElementCollection.DeleteListOfValuesItem(_annotationElementCurrentIndex);

                if (_annotationElementCurrentIndex > 0)
                {
                    _annotationElementCurrentIndex--;
                }
            }
        }

        /// <summary>
        /// The name is lowercased before the extension is taken, so ".PNG" passes; only .bmp, .jpg,
        /// .png and .gif are accepted, and ".jpeg" is rejected. A null name throws when ToLower is
        /// called.
        /// </summary>
        public bool IsImageFileExtensionValid(string imageFileName)
        {
            string ext = Path.GetExtension(imageFileName.ToLower());
            if (ext != ".bmp" && ext != ".jpg" && ext != ".png" && ext != ".gif")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns string.Empty when the font feature of the selected element is missing or
        /// unsupported.
        /// </summary>
        public string GetCurrentSelectFontName()
        {
            string selectedFontname = string.Empty;
            IStringFeatureManager fontStringManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.font_type));
            if (fontStringManager != null && fontStringManager.IsSupported())
            {
                selectedFontname = fontStringManager.GetCurrentValue();
            }

            return selectedFontname;
        }

        public int GetCurrentSelectFontSize()
        {
            // This value is returned unchanged when the size manager is missing or unsupported.
            int selectedFontSize = 72; //default font size in manager
            IIntegerFeatureManager fontSizeManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.fontsize));
            if (fontSizeManager != null && fontSizeManager.IsSupported())
            {
                selectedFontSize = fontSizeManager.GetCurrentValue();
            }

            return selectedFontSize;
        }

        /// <summary>
        /// The new size is silently dropped when the selected element has no supported fontsize
        /// feature.
        /// </summary>
        public void SetFontSize(int iFontSize)
        {
            IIntegerFeatureManager fontSizeManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.fontsize));
            if (fontSizeManager != null && fontSizeManager.IsSupported())
            {
                fontSizeManager.SetCurrentValue(iFontSize);
            }
        }

        /// <summary>
        /// Returns the background color string of the selected element, or string.Empty when that
        /// feature is missing or unsupported.
        /// </summary>
        public string GetCurrentSelectRGB()
        {
            string selectedRGB = string.Empty;
            IStringFeatureManager backgroudRGB = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element, _annotationElementCurrentIndex, FeatureEnum.background_rgb));
            if (backgroudRGB != null && backgroudRGB.IsSupported())
            {
                selectedRGB = backgroudRGB.GetCurrentValue();
            }

            return selectedRGB;
        }

        /// <summary>
        /// Counts the items of the active collection's element list; DeleteAnnotationElement(uint)
        /// uses it as its upper bound.
        /// </summary>
        public uint GetAnnotationCount()
        {
            uint iCount = 0;

            FeatureIdentifierClr annoFeature = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element);
            using (ListOfValuesRefClr annotationElementCollection = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoFeature) as ListOfValuesRefClr)
            {
                iCount = annotationElementCollection.GetNumberOfListOfValuesItems();
            }

            return iCount;
        }

        /// <summary>
        /// An empty collection returns false at once; otherwise an AnnotationElement is built for
        /// each index in turn to read its type, stopping at the first match.
        /// </summary>
        public bool ContainAnnotationType(ValueEnum annotationType)
        {
            bool contained = false;
            uint iCount = 0;
            FeatureIdentifierClr annoFeature = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.anno_element);
            using (ListOfValuesRefClr annotationElementCollection = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoFeature) as ListOfValuesRefClr)
            {
                iCount = annotationElementCollection.GetNumberOfListOfValuesItems();
            }

            if (iCount == 0)
                return false;

            for (uint i = 0; i < iCount; i++)
            {
                AnnotationElement annotationElement = new AnnotationElement(_uiServices, _dataModelManager, _annotationCollection, i, null);
                if (annotationElement.AnnotationType == annotationType)
                {
                    contained = true;
                    break;
                }
            }

            return contained;
        }
    }
}
