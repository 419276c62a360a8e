/*
 * Loads the feature-set definitions from the FeatureSetData.xml application resource and answers
 * queries about which feature sets exist, which features belong to them and which the platform
 * supports. Initialize parses the XML once into three structures: a map from FeatureSetEnum to
 * FeatureSetItem, a reverse map from each feature identifier to the sets that list it, and a list
 * of the loaded sets in file order. The query methods read those structures and filter them
 * through the FeatureSetSupportManager passed to the constructor. Initialize has to run before any
 * query, because two of the queries cache their first result and never rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Utility;
using CoreInterop;
namespace Obrefen.Printers.Extensions.Common.Model
{
    /// <summary>
    ///load FeatureSetData.xml file into internal data structure based on FeatureSetItem objects
    ///
    ///provide public accessors for all the data
    ///CurrentJob Model class has a FeatureSetDictionary internal object which it publicizes and forwards calls to like GetFeatureByFeatureIdentifierCLR
    ///ViewModelBase has reference to internal object in it's IJobModel object
    /// </summary>
    public class FeatureSetDictionary : IDisposable
    {
        #region private member data
        /// <summary>
        /// we keep _dataDocument around until we're done with it and then release when the data load is complete
        /// </summary>
        private XDocument _dataDocument = null;

        /// <summary>
        /// Filled once by ReadFeatureSetsFromXMLData, with one entry per recognized feature-set
        /// element; a second element with the same id makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<FeatureSetEnum, FeatureSetItem> _featureSetDictionary = new Dictionary<FeatureSetEnum, FeatureSetItem>();
        /// <summary>
        /// Reverse index: each feature identifier maps to the sets whose XML lists it, in file
        /// order. GetFeatureSetsForFeatures uses it to go from features to sets without scanning
        /// every FeatureSetItem. Lookups depend on FeatureIdentifierClr's own equality.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, List<FeatureSetEnum>> _featureSetsPerFeature = new Dictionary<FeatureIdentifierClr, List<FeatureSetEnum>>();
        #endregion

        #region events
        /// <summary>
        /// event we send on when done loading everything
        /// </summary>
        protected System.EventHandler _FeatureSetDictionaryLoaded;
   
        #endregion

        #region constructors
        /// <summary>
        /// Only stores the support manager, and nothing is loaded until Initialize runs. Every
        /// platform-support check in the query methods goes through this manager.
        /// </summary>
        public FeatureSetDictionary(FeatureSetSupportManager featureSetSupportManager)
        {
            _featureSetSupportManager = featureSetSupportManager;
        }
        #endregion

        #region overridable methods
        #endregion

        #region public events
        public event EventHandler FeatureSetDictionaryLoaded
        {
            // Make sure only to add the handler once so that when it is
            // removed it will definitely have been removed.
            add
            {
                // Contains uses delegate equality, so a handler with the same target and method as
                // one already in the invocation list is ignored. The null check covers the first
                // subscription, when no invocation list exists yet.
                if (_FeatureSetDictionaryLoaded == null ||
                    !_FeatureSetDictionaryLoaded.GetInvocationList().Contains(value))
                {
                    _FeatureSetDictionaryLoaded += value;
                }
            }
            remove
            {
                _FeatureSetDictionaryLoaded -= value;
            }
        }
        #endregion

        #region public properties
        private bool _isInitialized = false;
        /// <summary>
        /// Becomes true only after the resource was found and every feature-set element was parsed;
        /// if ReadDataFile throws, it stays false.
        /// </summary>
        public bool IsInitialized { get { return _isInitialized; } }
        #endregion

        #region public methods
        /// <summary>
        /// Must be called once, before any query. A second call re-reads the file, appends repeated
        /// entries to the reverse map, and throws ArgumentException when Dictionary.Add reaches the
        /// first feature set already stored.
        /// </summary>
        public void Initialize()
        {
            ReadDataFile();
        }
        public FeatureSetItem GetFeatureSetItem(FeatureSetEnum eFeatureSet)
        {
            // Returns null rather than throwing when the set was not loaded, for example when its
            // id string had no match in ConvertFeatureSetEnumStringToEnum.
            FeatureSetItem item = null;
            _featureSetDictionary.TryGetValue(eFeatureSet, out item);
            return item;
        }
        /// <summary>
        /// don't expect GetAllFeaturesParticipatingInChangedSettingsForAllFeatureSets to be called much, so we don't try to build this list up front
        /// </summary>
        /// <returns></returns>
        private List<FeatureIdentifierClr> _allFeaturesParticipatingInChangedSettings = null;
        public List<FeatureIdentifierClr> GetAllFeaturesParticipatingInChangedSettingsForAllFeatureSets()
        {
            // Built lazily on the first call and then reused, so a call before Initialize caches
            // an empty list for good. Callers receive the same list instance each time, so
            // changing it changes what later calls return.
            if (_allFeaturesParticipatingInChangedSettings == null)
            {
                _allFeaturesParticipatingInChangedSettings = new List<FeatureIdentifierClr>();
                foreach (var featureSetItem in _featureSetDictionary)
                {
                    // The lists are concatenated as they are, in dictionary order. A feature in
                    // the changed-settings lists of two sets therefore appears twice in the
                    // result.
                    _allFeaturesParticipatingInChangedSettings.AddRange(featureSetItem.Value.ChangedSettingsFeatureList);
                }
            }
            return _allFeaturesParticipatingInChangedSettings;
        }

        /// <summary>
        /// List of FeatureSets supported on the platform - built on the first request and kept afterwards
        /// </summary>
        /// <returns></returns>
        private List<FeatureSetEnum> _allSupportedFeatureSets = null;
        /// <summary>
        /// Decides platform support for the query methods and is set only by the constructor.
        /// </summary>
        private FeatureSetSupportManager _featureSetSupportManager;

        public List<FeatureSetEnum> GetAllSupportedFeatureSets()
        {
            // Iterating _allFeatureSets keeps XML file order. For example, sets loaded as
            // [FS_JOB_TYPE, FS_COVERS, FS_BOOKLET] with FS_COVERS unsupported give [FS_JOB_TYPE,
            // FS_BOOKLET]. A call before Initialize caches an empty list.
            if (_allSupportedFeatureSets == null) //this list is never rebuilt since the printer can't change, could be changed in the future
            {
                _allSupportedFeatureSets = new List<FeatureSetEnum>();
                foreach (var eFeatureSet in _allFeatureSets)
                {
                    // Support here is judged by the manager's IsFeatureSetSupported on the item,
                    // not by the AreAnyFeaturesSupported test that the public
                    // IsFeatureSetSupported below uses.
                    if (_featureSetSupportManager.IsFeatureSetSupported(GetFeatureSetItem(eFeatureSet)))
                    {
                        _allSupportedFeatureSets.Add(eFeatureSet);
                    }
                }
            }
            return _allSupportedFeatureSets;
        }
        /// <summary>
        /// Maps a list of features to the distinct supported feature sets they belong to, in order
        /// of first discovery. Example: if A is in [FS_JOB_MEDIA, FS_COVERS] and B is in
        /// [FS_COVERS], asking for [A, B] gives [FS_JOB_MEDIA, FS_COVERS] when both are supported,
        /// and B adds nothing new. Features missing from the reverse map contribute nothing, and an
        /// empty input gives an empty list.
        /// </summary>
        public List<FeatureSetEnum> GetFeatureSetsForFeatures(List<FeatureIdentifierClr> features, bool isChangedSettings = false)
        {
            List<FeatureSetEnum> featureSetsFound = new List<FeatureSetEnum>();
            foreach (FeatureIdentifierClr feature in features)
            {
                List<FeatureSetEnum> featureSetsForFeature = null;
                if (_featureSetsPerFeature.TryGetValue(feature, out featureSetsForFeature))
                {
                    foreach (var featureSet in featureSetsForFeature)
                    {
                        // Checked first, so a set already found through an earlier feature is
                        // neither re-tested for support nor added again.
                        if(featureSetsFound.Contains(featureSet))
                        {
                            continue; //no duplicates
                        }
                        if(!_featureSetSupportManager.IsFeatureSetSupported(GetFeatureSetItem(featureSet))) //skip if not supported by platform
                        {
                            continue;
                        }
                        // With isChangedSettings, a set counts only when one of the entries in its
                        // ChangedSettingsFeatureList has the same leaf enum as the requested
                        // feature. Membership in the reverse map alone is not enough.
                        if (isChangedSettings) //not the most efficient, but only 6 entries overall
                        {
                            FeatureSetItem featureSetItem = GetFeatureSetItem(featureSet);
                            var changedSettingsList = featureSetItem.ChangedSettingsFeatureList;
                            foreach(var changedSettingsFeature in changedSettingsList)
                            {
                                if(changedSettingsFeature.GetLeafFeatureEnumClr() ==  feature.GetLeafFeatureEnumClr())//we want to allow for the same feature in multiple Changed Settings groups, don't match vendor and attr or xmlns entries
                                {
                                    featureSetsFound.Add(featureSet);
                                }
                            }
                        }
                        else
                        {
                            featureSetsFound.Add(featureSet);
                        }
                    }
                }
            }
            return featureSetsFound;
        }
        /// <summary>
        /// True only when the set was loaded and the manager reports at least one of its features
        /// supported. An unknown set gives false instead of passing null to the manager.
        /// </summary>
        public bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            FeatureSetItem featureSetItem = GetFeatureSetItem(featureSet);
            return featureSetItem != null && _featureSetSupportManager.AreAnyFeaturesSupported(featureSetItem);
        }
        /// <summary>
        /// Filters the set's SavedSettingsFeatureList down to the features the manager supports,
        /// keeping list order. The set must have been loaded: GetFeatureSetItem returns null for an
        /// unknown set, and the loop would then throw NullReferenceException.
        /// </summary>
        public List<FeatureIdentifierClr> GetSupportedFeaturesForSavedSettings(FeatureSetEnum eFeatureSet)
        {
            List<FeatureIdentifierClr> savedFeatures = new List<FeatureIdentifierClr>();
            FeatureSetItem featureSetItem = GetFeatureSetItem(eFeatureSet);
            foreach (FeatureIdentifierClr feature in featureSetItem.SavedSettingsFeatureList)
            {
                if (_featureSetSupportManager.IsSupported(feature))
                {
                    savedFeatures.Add(feature);
                }
            }
            return savedFeatures;
        }
        #endregion

        #region protected methods
        #endregion

        #region private methods
        /// <summary>
        /// first step in doing the data load - XML doc load
        /// </summary>
        private void ReadDataFile()
        {
            //read the data file
            var resourceStreamInfo = Application.GetResourceStream(new System.Uri("FeatureSetData.xml", System.UriKind.RelativeOrAbsolute));
            // A missing resource ends the load with ApplicationException before any state changes,
            // leaving IsInitialized false.
            if (resourceStreamInfo == null || resourceStreamInfo.Stream == null)
            {
                throw new ApplicationException("Missing resource file: FeatureSetData.xml");
            }
            // Setting XmlResolver to null keeps the reader from resolving external resources, such
            // as DTDs or entities, that the document references.
            XmlReader reader = new XmlTextReader(resourceStreamInfo.Stream) { XmlResolver = null };
            _dataDocument = XDocument.Load(reader);

            // Parsing runs before the flag is set. An exception from a malformed element leaves
            // IsInitialized false, while the structures may already be partly filled.
            ReadFeatureSetsFromXMLData();
            _isInitialized = true;
        }
        /// <summary>
        /// walk the XDocument and save data in our internal data structures
        /// </summary>
        private void ReadFeatureSetsFromXMLData()
        {
            // Guard for a call without a loaded document: the assert reports it, and the method
            // returns without adding anything.
            ObrefenDebug.Assert(_dataDocument != null, "_dataDocument was never set");
            if (_dataDocument == null)
            {
                return;
            }

            // Only the direct feature-set children of the root are read; other elements are
            // ignored.
            IEnumerable<XElement> featureSetElements = _dataDocument.Root.Elements("feature-set");
            foreach (XElement featureSet in featureSetElements)
            {
                // A feature-set element without an id attribute makes Attribute return null, and
                // this line then throws NullReferenceException.
                string attributeValue = featureSet.Attribute("id").Value;
                FeatureSetEnum? featureSetEnum = ConvertFeatureSetEnumStringToEnum(attributeValue);
                // An unrecognized id has already been asserted in the converter. The whole
                // element, with its features, is skipped, so the reverse map never points at a set
                // that was not loaded.
                if (featureSetEnum != null)
                {
                    var savedAndChangedSettingsFeatureList = new List<SavedAndChangedSettingsFeatureInfo>();
                    IEnumerable<XElement> featureElements = featureSet.Elements("feature");
                    foreach (XElement featureElement in featureElements)
                    {
                        // The element's text content is turned into the identifier;
                        // FeatureIdentifierClr handles its exact format.
                        FeatureIdentifierClr identifier = FeatureIdentifierClr.ConstructFromXmlFeatureElement(featureElement.Value);

                        string savedChangedType = featureElement.Attribute("type").Value;
                        var isChanged = false;
                        var isSaved = false;
                        // The type attribute sets two flags: all gives saved and changed,
                        // change-only gives only changed, save-only gives only saved, and ui-only
                        // gives neither. The flags travel into the info object handed to
                        // FeatureSetItem.
                        switch (savedChangedType)
                        {
                            case "all":
                                isChanged = true;
                                isSaved = true;
                                break;
                            case "change-only":
                                isChanged = true;
                                break;
                            case "save-only":
                                isSaved = true;
                                break;
                            case "ui-only": //used for things like translated feature names
                                break;
                            // After the assert, an unexpected type leaves both flags false, which
                            // is the same outcome as ui-only.
                            default:
                                ObrefenDebug.Assert(false, "unexpected value: " + savedChangedType);
                                break;
                        }
                        var savedAndChangedSettingsFeatureInfo = new SavedAndChangedSettingsFeatureInfo(identifier, isSaved, isChanged);

                        savedAndChangedSettingsFeatureList.Add(savedAndChangedSettingsFeatureInfo);

                        //also keep a "reverse" map from FeatureIdentifier -> list of FeatureSets
                        List<FeatureSetEnum> featureSetsForFeature;
                        // A feature listed in several sets ends up mapped to all of them, in file
                        // order. A feature repeated within one set adds that set twice.
                        if (_featureSetsPerFeature.TryGetValue(identifier, out featureSetsForFeature))
                        {
                            featureSetsForFeature.Add(featureSetEnum.Value);
                        }
                        else
                        {
                            featureSetsForFeature = new List<FeatureSetEnum>();
                            featureSetsForFeature.Add(featureSetEnum.Value);
                            _featureSetsPerFeature.Add(identifier, featureSetsForFeature);
                        }
                    }
                    // The item is created only after all of its features are read. The set is
                    // appended to _allFeatureSets in the order the elements appear in the file,
                    // and GetAllSupportedFeatureSets relies on that order.
                    var newFeatureSetItem = new FeatureSetItem(featureSetEnum.Value, savedAndChangedSettingsFeatureList);
                    _featureSetDictionary.Add(featureSetEnum.Value, newFeatureSetItem);
                    _allFeatureSets.Add(featureSetEnum.Value);
                }
            }
        }
        #endregion

        #region private static methods
        /// <summary>
        /// we read in string identifiers from the file and convert them to enums
        /// the strings come from the FeatureSetEnum UENM but don't include the leading "E" prefix
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private List<FeatureSetEnum> _allFeatureSets = new List<FeatureSetEnum>();
        /// <summary>
        /// Turns a feature-set id string from the XML into its enum value by an exact,
        /// case-sensitive match on the names listed here. The return type is nullable so that an
        /// unknown string can return null.
        /// </summary>
        public static FeatureSetEnum? ConvertFeatureSetEnumStringToEnum(string s)
        {
            switch (s)
            {
                case "FS_JOB_TYPE": return FeatureSetEnum.FS_JOB_TYPE;
                case "FS_JOB_MEDIA": return FeatureSetEnum.FS_JOB_MEDIA;
                case "FS_SIDES_IMAGED": return FeatureSetEnum.FS_SIDES_IMAGED;
                case "FS_BASIC_FINISHING": return FeatureSetEnum.FS_BASIC_FINISHING;
                case "FS_ADVANCED_FINISHING": return FeatureSetEnum.FS_ADVANCED_FINISHING;
                case "FS_PRINT_QUALITY": return FeatureSetEnum.FS_PRINT_QUALITY;
                case "FS_OUTPUT_DESTINATION": return FeatureSetEnum.FS_OUTPUT_DESTINATION;
                case "FS_BLACK_AND_WHITE": return FeatureSetEnum.FS_BLACK_AND_WHITE;
                case "FS_COLOR_CORRECTION": return FeatureSetEnum.FS_COLOR_CORRECTION;
                case "FS_COLOR_EFFECTS": return FeatureSetEnum.FS_COLOR_EFFECTS;
                case "FS_BLACK_OVERPRINT": return FeatureSetEnum.FS_BLACK_OVERPRINT;
                case "FS_TRAPPING": return FeatureSetEnum.FS_TRAPPING;
                case "FS_COLOR_BY_WORDS": return FeatureSetEnum.FS_COLOR_BY_WORDS;
                case "FS_COLOR_ADJUSTMENTS": return FeatureSetEnum.FS_COLOR_ADJUSTMENTS;
                case "FS_CMYK_COLOR": return FeatureSetEnum.FS_CMYK_COLOR;
                case "FS_IMAGE_ADJUSTMENTS": return FeatureSetEnum.FS_IMAGE_ADJUSTMENTS;
                case "FS_ANTI_ALIASING": return FeatureSetEnum.FS_ANTI_ALIASING;
                case "FS_HALFTONE": return FeatureSetEnum.FS_HALFTONE;
                case "FS_USER_TRCS": return FeatureSetEnum.FS_USER_TRCS;
                case "FS_RESOLUTIONS": return FeatureSetEnum.FS_RESOLUTIONS;
                case "FS_SPOT_COLORANT": return FeatureSetEnum.FS_SPOT_COLORANT;
                case "FS_CLEAR_DRY_INK": return FeatureSetEnum.FS_CLEAR_DRY_INK;
                case "FS_IMAGE_SHIFT": return FeatureSetEnum.FS_IMAGE_SHIFT;
                case "FS_PAGE_LAYOUT": return FeatureSetEnum.FS_PAGE_LAYOUT;
                case "FS_PAGE_BORDERS": return FeatureSetEnum.FS_PAGE_BORDERS;
                case "FS_ORIENTATION": return FeatureSetEnum.FS_ORIENTATION;
                case "FS_SPECIAL_PAGES": return FeatureSetEnum.FS_SPECIAL_PAGES;
                case "FS_COVERS": return FeatureSetEnum.FS_COVERS;
                case "FS_ANNOTATIONS": return FeatureSetEnum.FS_ANNOTATIONS;
                case "FS_ANNOTATIONS_LIST_SUMMARY": return FeatureSetEnum.FS_ANNOTATIONS_LIST_SUMMARY;
                case "FS_COPIES_AND_COLLATION": return FeatureSetEnum.FS_COPIES_AND_COLLATION;
                case "FS_SMART_SAMPLE_SET": return FeatureSetEnum.FS_SMART_SAMPLE_SET;
                case "FS_FAX_MEDIA_SIZE": return FeatureSetEnum.FS_FAX_MEDIA_SIZE;
                case "FS_FAX_CONFIRMATION_SHEET": return FeatureSetEnum.FS_FAX_CONFIRMATION_SHEET;
                case "FS_FAX_SEND_SPEED": return FeatureSetEnum.FS_FAX_SEND_SPEED;
                case "FS_FAX_RESOLUTION": return FeatureSetEnum.FS_FAX_RESOLUTION;
                case "FS_OFFSET": return FeatureSetEnum.FS_OFFSET;
                case "FS_EARTH_SMART": return FeatureSetEnum.FS_EARTH_SMART;
                case "FS_JOB_OFFSET": return FeatureSetEnum.FS_JOB_OFFSET;
                case "FS_SEND_OBREFEN_TICKET": return FeatureSetEnum.FS_SEND_OBREFEN_TICKET;
                case "FS_SUBSET": return FeatureSetEnum.FS_SUBSET;
                case "FS_OUTPUT_DELIVERY": return FeatureSetEnum.FS_OUTPUT_DELIVERY;
                case "FS_GRAIN_COMPENSATION": return FeatureSetEnum.FS_GRAIN_COMPENSATION;
                case "FS_BINDING_EDGE": return FeatureSetEnum.FS_BINDING_EDGE;
                case "FS_FEED_EDGE": return FeatureSetEnum.FS_FEED_EDGE;
                case "FS_MARGINS": return FeatureSetEnum.FS_MARGINS;
                case "FS_INVERT_IMAGE": return FeatureSetEnum.FS_INVERT_IMAGE;
                case "FS_MIRROR_IMAGE": return FeatureSetEnum.FS_MIRROR_IMAGE;
                case "FS_INTELLIGENT_ROTATION": return FeatureSetEnum.FS_INTELLIGENT_ROTATION;
                case "FS_APP_REDUCE_ENLARGE": return FeatureSetEnum.FS_APP_REDUCE_ENLARGE;
                case "FS_DRAFT_MODE": return FeatureSetEnum.FS_DRAFT_MODE;
                case "FS_SYNC_APP_AND_DRIVER_BLACK_AND_WHITE": return FeatureSetEnum.FS_SYNC_APP_AND_DRIVER_BLACK_AND_WHITE;
                case "FS_ADJUST_LINE_WEIGHT": return FeatureSetEnum.FS_ADJUST_LINE_WEIGHT;
                case "FS_SMART_2_UP": return FeatureSetEnum.FS_SMART_2_UP;
                case "FS_DOCUMENT_ENCRYPTION": return FeatureSetEnum.FS_DOCUMENT_ENCRYPTION;
                case "FS_SLIP_SHEETS": return FeatureSetEnum.FS_SLIP_SHEETS;
                case "FS_JOB_ID": return FeatureSetEnum.FS_JOB_ID;
                case "FS_JOB_NOTES": return FeatureSetEnum.FS_JOB_NOTES;
                case "FS_RGB_NEUTRAL_GRAY": return FeatureSetEnum.FS_RGB_NEUTRAL_GRAY;
                case "FS_IMAGE_ENHANCEMENT": return FeatureSetEnum.FS_IMAGE_ENHANCEMENT;
                case "FS_OPI_SUBSTITUTION": return FeatureSetEnum.FS_OPI_SUBSTITUTION;
                case "FS_OPI_PRESCAN": return FeatureSetEnum.FS_OPI_PRESCAN;
                case "FS_FAX_SEND_TIME": return FeatureSetEnum.FS_FAX_SEND_TIME;
                case "FS_FAX_PREFIX": return FeatureSetEnum.FS_FAX_PREFIX;
                case "FS_FAX_CREDIT_CARD": return FeatureSetEnum.FS_FAX_CREDIT_CARD;
                case "FS_FAX_RECIPIENTS": return FeatureSetEnum.FS_FAX_RECIPIENTS;
                case "FS_FAX_COVER_SHEET": return FeatureSetEnum.FS_FAX_COVER_SHEET;
                case "FS_FAX_COVER_SHEET_NOTES": return FeatureSetEnum.FS_FAX_COVER_SHEET_NOTES;
                case "FS_FAX_COVER_SHEET_SENDER": return FeatureSetEnum.FS_FAX_COVER_SHEET_SENDER;
                case "FS_FAX_COVER_SHEET_RECIPIENTS": return FeatureSetEnum.FS_FAX_COVER_SHEET_RECIPIENTS;
                case "FS_FAX_COVER_SHEET_IMAGE": return FeatureSetEnum.FS_FAX_COVER_SHEET_IMAGE;
                case "FS_SKIP_BLANK_PAGES": return FeatureSetEnum.FS_SKIP_BLANK_PAGES;
                case "FS_PROCESS_COLORANT": return FeatureSetEnum.FS_PROCESS_COLORANT;
                case "FS_COLORANT_DROP_SIZE": return FeatureSetEnum.FS_COLORANT_DROP_SIZE;
                case "FS_OUTPUT_GLOSS_SPEED": return FeatureSetEnum.FS_OUTPUT_GLOSS_SPEED;
                case "FS_REMOVE_BLANK_PAGES": return FeatureSetEnum.FS_REMOVE_BLANK_PAGES;
                case "FS_DEVICE_CONFIGURATION": return FeatureSetEnum.FS_DEVICE_CONFIGURATION;
                case "FS_ACCOUNTING": return FeatureSetEnum.FS_ACCOUNTING;
                case "FS_BIDI": return FeatureSetEnum.FS_BIDI;
                case "FS_ADMINISTRATION": return FeatureSetEnum.FS_ADMINISTRATION;
                case "FS_DOCUMENT_ENCRYPTION_DEV": return FeatureSetEnum.FS_DOCUMENT_ENCRYPTION_DEV;
                case "FS_DOCUMENT_ENCRYPTION_CONFIG": return FeatureSetEnum.FS_DOCUMENT_ENCRYPTION_CONFIG;
                case "FS_PIN_PRINTING": return FeatureSetEnum.FS_PIN_PRINTING;
                case "FS_CAC": return FeatureSetEnum.FS_CAC;
                case "FS_SHARE_DIAGNOSTIC_DATA": return FeatureSetEnum.FS_SHARE_DIAGNOSTIC_DATA;
                case "FS_SECURE_PRINT_ONLY": return FeatureSetEnum.FS_SECURE_PRINT_ONLY;
                case "FS_SECURE_PRINT_VIA_LOGIN_NAME": return FeatureSetEnum.FS_SECURE_PRINT_VIA_LOGIN_NAME;
                case "FS_BLACK_AND_WHITE_ONLY": return FeatureSetEnum.FS_BLACK_AND_WHITE_ONLY;
                case "FS_BLACK_AND_WHITE_SYNCHRONIZATION": return FeatureSetEnum.FS_BLACK_AND_WHITE_SYNCHRONIZATION;
                case "FS_SCAN_ORIGINAL_SIZE": return FeatureSetEnum.FS_SCAN_ORIGINAL_SIZE;
                case "FS_SCAN_INPUT_SIDES": return FeatureSetEnum.FS_SCAN_INPUT_SIDES;
                case "FS_SCAN_INPUT_RESOLUTION": return FeatureSetEnum.FS_SCAN_INPUT_RESOLUTION;
                case "FS_SCAN_INPUT_COLOR": return FeatureSetEnum.FS_SCAN_INPUT_COLOR;
                case "FS_SCAN_INPUT_BRIGHTNESS_CONTRAST": return FeatureSetEnum.FS_SCAN_INPUT_BRIGHTNESS_CONTRAST;
                case "FS_SCAN_INPUT_BACKGROUND_SUPPRESSION": return FeatureSetEnum.FS_SCAN_INPUT_BACKGROUND_SUPPRESSION;
                case "FS_SCAN_BUILD_JOB": return FeatureSetEnum.FS_SCAN_BUILD_JOB;
                case "FS_SCAN_REMOVE_BLANK_PAGES": return FeatureSetEnum.FS_SCAN_REMOVE_BLANK_PAGES;
                case "FS_SCAN_IMAGE_AUTO_CROP_STRAIGHTEN": return FeatureSetEnum.FS_SCAN_IMAGE_AUTO_CROP_STRAIGHTEN;
                case "FS_SCAN_WORKFLOW": return FeatureSetEnum.FS_SCAN_WORKFLOW;
                case "FS_SCAN_DESTINATION": return FeatureSetEnum.FS_SCAN_DESTINATION;
                case "FS_SCAN_PREVIEW": return FeatureSetEnum.FS_SCAN_PREVIEW;                
                case "FS_ONE_TOUCH": return FeatureSetEnum.FS_ONE_TOUCH;
                case "FS_PAD_PRINTING": return FeatureSetEnum.FS_PAD_PRINTING;
                case "FS_PERFECT_BINDING": return FeatureSetEnum.FS_PERFECT_BINDING;
                case "FS_BOOKLET": return FeatureSetEnum.FS_BOOKLET;
            }
            // Reached only when no case matched. After the assert, null tells the caller to skip
            // that feature set.
            ObrefenDebug.Assert(false, "Unexpected FeatureSetEnum string found in FeatureSetData.xml: " + s);
            return null;
        }
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Nothing is released here; the parsed structures are ordinary managed objects left to the
        /// garbage collector.
        /// </summary>
        public void Dispose() { }
        #endregion
    }
}
