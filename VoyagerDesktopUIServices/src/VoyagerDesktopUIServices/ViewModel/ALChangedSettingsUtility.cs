/*
 * Keeps a live record of which print features and job collections currently differ from their
 * defaults, in a sorted dictionary keyed by the integer value of each FeatureEnum. Initialize
 * reads a feature list from XML, finds each feature's syntax, and subscribes to value-change
 * events on the matching supported feature managers. It also subscribes to special-page and
 * annotation events, and to fax events when fax is supported. Each handler later adds or removes
 * its own entry, so the dictionary only fills as events arrive; construction itself stores no
 * values. Feature entries hold a string form of the current value, while collections with content
 * hold "Specified".
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using VoyagerDesktopUtilities;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class ALChangedSettingsUtility : ALFileUtility
    {
        private IUIServices _uiServices;
        private IFeatureManagerProvider _featureManagerProvider;
        /// <summary>
        /// Keyed by (int)FeatureEnum, so enumeration runs in ascending enum order. A key is present
        /// only while its feature or collection is non-default, and the value is either the
        /// formatted current value or the marker "Specified".
        /// </summary>
        private SortedDictionary<int, string> _nonDefaultedFeatureDict;

        /// <summary>
        /// The order matters: Initialize uses both _featureManagerProvider and the dictionary, so
        /// both must be assigned before it runs.
        /// </summary>
        public ALChangedSettingsUtility(IUIServices uiServices)
        {
            _uiServices = uiServices;
            _featureManagerProvider = _uiServices.GetFeatureManagerProvider();
            _nonDefaultedFeatureDict = new SortedDictionary<int, string>();
            Initialize();
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so callers see later updates, and any
        /// change they make alters the tracked state.
        /// </summary>
        public SortedDictionary<int, string> GetNonDefaultedFeatureList()
        {
            return _nonDefaultedFeatureDict;
        }

        private void Initialize()
        {
            // Only the XML walk is guarded. An exception, for example a document with no root, is
            // reported through a debug assert and swallowed. Features after the failing element
            // are then never subscribed, but the event hookups below still run.
            try
            {
                XDocument docALFeature = GetALFeatureXMLdata();
                IEnumerable<XElement> ALFeatureCollection = docALFeature.Root.Elements("feature");
                foreach (XElement ALFeature in ALFeatureCollection)
                {
                    // The identifier is parsed from the text content of each <feature> element.
                    FeatureIdentifierClr featureIdentifier = FeatureIdentifierClr.ConstructFromXmlFeatureElement(ALFeature.Value);
                    FeatureSyntax featureSyntax = _featureManagerProvider.GetFeatureSyntax(featureIdentifier);
                    switch (featureSyntax)
                    {
                        // Each syntax asks the provider for its typed manager.
                        // InitializeFeatureManager accepts null, so a feature the provider cannot
                        // serve is skipped quietly.
                        case FeatureSyntax.OPTION:
                            {
                                IOptionFeatureManager optionFeatureManager = _featureManagerProvider.GetOptionFeatureManager(featureIdentifier);
                                InitializeFeatureManager(optionFeatureManager);
                            }
                            break;
                        case FeatureSyntax.STRING:
                        // BYTES features share the string manager, so their values are also
                        // tracked and formatted as strings.
                        case FeatureSyntax.BYTES:
                            {
                                IStringFeatureManager stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(featureIdentifier);
                                InitializeFeatureManager(stringFeatureManager);
                            }
                            break;
                        case FeatureSyntax.BOOLEAN:
                            IBooleanFeatureManager booleanFeatureManager = _featureManagerProvider.GetBooleanFeatureManager(featureIdentifier);
                            InitializeFeatureManager(booleanFeatureManager);
                            break;
                        case FeatureSyntax.DIMENSION:
                            IDimensionFeatureManager dimensionFeatureManager = _featureManagerProvider.GetDimensionFeatureManager(featureIdentifier);
                            InitializeFeatureManager(dimensionFeatureManager);
                            break;
                        case FeatureSyntax.INTEGER:
                            IIntegerFeatureManager integerFeatureManager = _featureManagerProvider.GetIntegerFeatureManager(featureIdentifier);
                            InitializeFeatureManager(integerFeatureManager);
                            break;
                        case FeatureSyntax.DATETIME:
                            IDateTimeFeatureManager dateTimeFeatureManager = _featureManagerProvider.GetDateTimeFeatureManager(featureIdentifier);
                            InitializeFeatureManager(dateTimeFeatureManager);
                            break;
                        case FeatureSyntax.LIST_OF_VALUES:
                            // Among list-valued features, only STAPLE_CARDS is watched; any other
                            // LIST_OF_VALUES feature gets no subscription.
                            if (featureIdentifier.GetLeafFeatureEnumClr() == FeatureEnum.STAPLE_CARDS)
                            {
                                IListOfStringsFeatureManager listOfStringsFeatureManager = _featureManagerProvider.GetListOfStringsFeatureManager(featureIdentifier);
                                InitializeFeatureManager(listOfStringsFeatureManager);
                            }
                            break;
                        // RESOLUTION, RANGE and RANGE_OF_DIMENSION features are not watched, and a
                        // syntax not named in the switch also passes through without effect.
                        case FeatureSyntax.RESOLUTION:
                            // Ignore
                            break;
                        case FeatureSyntax.RANGE:
                            // Ignore
                            break;
                        case FeatureSyntax.RANGE_OF_DIMENSION:
                            // Ignore
                            break;
                    }
                }
            }
            catch (Exception except)
            {
                ObrefenDebug.Assert(false, "Error initializing ALChangedSettingsUtility " + except.Message, "false");
            }

            // These subscriptions sit outside the try block, so they are made even when reading
            // the feature XML fails.
            _uiServices.GetSpecialPagesServices().SpecialPagesChanged += new EventHandler(SpecialPagesChanged);
            _uiServices.GetAnnotationService().AnnotationDataChanged += new EventHandler(AnnotationDataChanged);

            // Fax events are wired only when fax is supported. AnnotationFaxDataChanged reuses
            // AnnotationDataChanged, which picks the fax key by itself.
            if (_uiServices.GetFaxServices().IsFaxSupported())
            {
                _uiServices.GetFaxServices().FaxRecipientsDataChanged += new EventHandler(this.FaxDataChanged);
                _uiServices.GetAnnotationService().AnnotationFaxDataChanged += new EventHandler(this.AnnotationDataChanged);
            }
        }

        /// <summary>
        /// Acts only while the current annotation collection is the fax one. It marks
        /// JOB_COLL_FAX_ANNOTATION as "Specified" when that collection has elements and drops the
        /// entry when it is empty. The decision rests on the annotation element count, not on the
        /// recipient data.
        /// </summary>
        private void FaxDataChanged(object sender, EventArgs e)
        {
            Annotation annotation = _uiServices.GetAnnotationService().GetAnnotation();
            if (annotation.GetAnnotationCollectionEnum() == FeatureEnum.JOB_COLL_FAX_ANNOTATION)
            {
                if (annotation.GetAnnotationElementCol().Count > 0)
                {
                    _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_FAX_ANNOTATION] = "Specified";
                }
                else
                {
                    string val;
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_FAX_ANNOTATION, out val))
                    {
                        _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_FAX_ANNOTATION);
                    }
                }
            }
        }

        /// <summary>
        /// The key is chosen from the annotation's collection enum. For example, a non-fax
        /// annotation with 2 elements sets JOB_COLL_ANNOTATION to "Specified"; if it later reports
        /// 0 elements, that key is removed and the fax key is left alone.
        /// </summary>
        private void AnnotationDataChanged(object sender, EventArgs e)
        {
            Annotation annotation = _uiServices.GetAnnotationService().GetAnnotation();
            if (annotation.GetAnnotationElementCol().Count > 0)
            {
                if (annotation.GetAnnotationCollectionEnum() == FeatureEnum.JOB_COLL_FAX_ANNOTATION)
                {
                    _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_FAX_ANNOTATION] = "Specified";
                }
                else
                {
                    _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_ANNOTATION] = "Specified";
                }
            }
            else
            {
                string val;
                if (annotation.GetAnnotationCollectionEnum() == FeatureEnum.JOB_COLL_FAX_ANNOTATION)
                {
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_FAX_ANNOTATION, out val))
                    _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_FAX_ANNOTATION);
                }
                else if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_ANNOTATION, out val))
                {
                    _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_ANNOTATION);
                }
            }
        }
        
        /// <summary>
        /// The INSERTS and EXCEPTIONS contexts mark their collection at once. The NONE context
        /// reconciles all four special-page keys against the actual item list. Any other context
        /// value leaves the dictionary untouched.
        /// </summary>
        private void SpecialPagesChanged(object sender, EventArgs e)
        {
            string val;
            
            SpecialPageContext specialPageContext = _uiServices.GetSpecialPagesServices().CurrentContext;
            if (specialPageContext == SpecialPageContext.INSERTS)
            {
                _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_INSERT_SHEETS] = "Specified";
            }
            else if (specialPageContext == SpecialPageContext.EXCEPTIONS)
            {
                _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_EXCEPTION_PAGES] = "Specified";
            }
            else if (specialPageContext == SpecialPageContext.NONE)
            {
                //Check in case this is the final special pages context
                int count = _uiServices.GetSpecialPagesServices().GetSpecialPageListItems().Count;
                // With no special-page items left, all four special-page keys are cleared
                // together.
                if (count == 0)
                {
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_INSERT_SHEETS, out val))
                    {
                        _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_INSERT_SHEETS);
                    }
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_EXCEPTION_PAGES, out val))
                    {
                        _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_EXCEPTION_PAGES);
                    }
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_FRONT_COVER, out val))
                    {
                        _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_FRONT_COVER);
                    }
                    if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_BACK_COVER, out val))
                    {
                        _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_BACK_COVER);
                    }
                }
                else
                {
                    // One pass over the items records which of the four page types occur at least
                    // once.
                    bool hasInserts = false;
                    bool hasExceptions = false;
                    bool hasFrontCover = false;
                    bool hasBackCover = false;
                    List<SpecialPageItem> list = _uiServices.GetSpecialPagesServices().GetSpecialPageListItems();

                    foreach (SpecialPageItem item in list)
                    {
                        if (item.SpecialPageType == SpecialPageItem.SPType.EXCEPTION)
                        {
                            hasExceptions = true;
                        }
                        if (item.SpecialPageType == SpecialPageItem.SPType.INSERT)
                        {
                            hasInserts = true;
                        }
                        if (item.SpecialPageType == SpecialPageItem.SPType.FRONT_COVER)
                        {
                            hasFrontCover = true;
                        }
                        if (item.SpecialPageType == SpecialPageItem.SPType.BACK_COVER)
                        {
                            hasBackCover = true;
                        }
                    }
                    // Inserts and exceptions are only removed here, never added, because adding
                    // happens in the INSERTS and EXCEPTIONS branches. Covers, by contrast, are
                    // both set and cleared from the list. For example, a list holding one
                    // FRONT_COVER and one INSERT keeps any insert entry, removes the exception
                    // entry, sets FRONT_COVER to "Specified" and removes BACK_COVER.
                    if (!hasExceptions)
                    {
                        if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_EXCEPTION_PAGES, out val))
                        {
                            _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_EXCEPTION_PAGES);
                        }
                    }
                    if (!hasInserts)
                    {
                        if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_INSERT_SHEETS, out val))
                        {
                            _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_INSERT_SHEETS);
                        }
                    }

                    // The indexer assignment overwrites any earlier value, so repeated
                    // notifications keep a single entry per cover.
                    if (hasFrontCover)
                    {
                        _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_FRONT_COVER] = "Specified";
                    }
                    else
                    {
                        if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_FRONT_COVER, out val))
                        {
                            _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_FRONT_COVER);
                        }
                    }

                    if (hasBackCover)
                    {
                        _nonDefaultedFeatureDict[(int)FeatureEnum.JOB_COLL_BACK_COVER] = "Specified";
                    }
                    else
                    {
                        if (_nonDefaultedFeatureDict.TryGetValue((int)FeatureEnum.JOB_COLL_BACK_COVER, out val))
                        {
                            _nonDefaultedFeatureDict.Remove((int)FeatureEnum.JOB_COLL_BACK_COVER);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only non-null managers that report IsSupported are wired. Both events lead to the same
        /// reprocessing, because a change to either the current or the default value can flip the
        /// comparison between them.
        /// </summary>
        private void InitializeFeatureManager(IFeatureManager featureManager)
        {
            if (featureManager != null && featureManager.IsSupported())
            {
                featureManager.CurrentValueChanged += new EventHandler(OnCurrentValueChanged);
                featureManager.DefaultValueChanged += new EventHandler(OnDefaultValueChanged);
            }
        }

        private void OnCurrentValueChanged(object sender, EventArgs e)
        {
            // The sender is expected to be the manager that raised the event; the check is only a
            // debug assert before processing continues.
            IFeatureManager featureManager = sender as IFeatureManager;
            ObrefenDebug.Assert((featureManager != null), "OnCurrentValueChanged::sender expected to be an IFeatureManager", "featureManager != null");
            ProcessFeaturesChangeNotification(featureManager);
        }

        private void OnDefaultValueChanged(object sender, EventArgs e)
        {
            IFeatureManager featureManager = sender as IFeatureManager;
            ObrefenDebug.Assert((featureManager != null), "OnDefaultValueChangedsender expected to be an IFeatureManager", "featureManager != null");
            ProcessFeaturesChangeNotification(featureManager);
        }

        /// <summary>
        /// Compares the current and default values through the manager. If they differ, it formats
        /// the current value according to the feature's syntax and stores it under the leaf
        /// FeatureEnum; otherwise it removes that key. The typed manager is fetched again from the
        /// provider by identifier rather than cast from the sender.
        /// </summary>
        private void ProcessFeaturesChangeNotification(IFeatureManager featureManager)
        {
            // Starts empty, so a differing feature whose syntax the switch does not format is
            // stored with an empty string. That includes a list feature other than STAPLE_CARDS.
            string val = string.Empty;
            FeatureIdentifierClr featureIdentifier = featureManager.GetFeature();
            FeatureEnum featureEnum = featureIdentifier.GetLeafFeatureEnumClr();

            if (featureManager.IsCurrentValueDifferentFromDefaultValue())
            {
                FeatureSyntax featureSyntax = _featureManagerProvider.GetFeatureSyntax(featureIdentifier);
                switch (featureSyntax)
                {
                    case FeatureSyntax.OPTION:
                        {
                            IOptionFeatureManager optionFeatureManager = _featureManagerProvider.GetOptionFeatureManager(featureIdentifier);
                            ValueEnum valueEnum = optionFeatureManager.GetCurrentValue();
                            // Stores the numeric value of the option enum, not its name.
                            val = String.Format("{0}", (int)valueEnum);
                            break;
                        }
                    case FeatureSyntax.STRING:
                    case FeatureSyntax.BYTES:
                        {
                            IStringFeatureManager stringFeatureManager = _featureManagerProvider.GetStringFeatureManager(featureIdentifier);
                            val = stringFeatureManager.GetCurrentValue();
                            break;
                        }
                    case FeatureSyntax.BOOLEAN:
                        IBooleanFeatureManager booleanFeatureManager = _featureManagerProvider.GetBooleanFeatureManager(featureIdentifier);
                        // Booleans are stored as lowercase "true" or "false".
                        val = booleanFeatureManager.GetCurrentValue() ? "true" : "false";
                        break;
                    case FeatureSyntax.DIMENSION:
                        IDimensionFeatureManager dimensionFeatureManager = _featureManagerProvider.GetDimensionFeatureManager(featureIdentifier);
                        DimensionClr dimension = dimensionFeatureManager.GetCurrentValue();
                        // The dimension is read in UNITS through GetIntValue, so even though it is
                        // held in a double it formats as a whole number; an integer 2100 becomes
                        // "2100".
                        double dimNumber = dimension.GetValue(DimensionClr.UnitsEnumClr.UNITS).GetIntValue();
                        val = string.Format("{0}", dimNumber);
                        break;
                    case FeatureSyntax.INTEGER:
                        IIntegerFeatureManager integerFeatureManager = _featureManagerProvider.GetIntegerFeatureManager(featureIdentifier);
                        val = string.Format("{0}", integerFeatureManager.GetCurrentValue());
                        break;
                    case FeatureSyntax.DATETIME:
                        IDateTimeFeatureManager dateTimeFeatureManager = _featureManagerProvider.GetDateTimeFeatureManager(featureIdentifier);
                        // Date-time values are stored using their DisplayString.
                        val = string.Format("{0}", dateTimeFeatureManager.GetCurrentValue().DisplayString);
                        break;
                    case FeatureSyntax.LIST_OF_VALUES:
                        // STAPLE_CARDS stores only the marker "Specified", not the list contents.
                        if (featureEnum == FeatureEnum.STAPLE_CARDS)
                        {
                            val = "Specified";
                        }
                        break;
                }
                // The key is the leaf enum, so two identifiers that share a leaf FeatureEnum share
                // one entry, and the last notification wins.
                _nonDefaultedFeatureDict[(int)featureEnum] = val;
            }
            else
            {
                // Reached when the current value matches the default again; val is overwritten by
                // the lookup but not used afterwards.
                if (_nonDefaultedFeatureDict.TryGetValue((int)featureEnum, out val))
                {
                    _nonDefaultedFeatureDict.Remove((int)featureEnum);
                }
            }
        }
    }
}
