/*
 * Builds the rows of a restriction summary and turns raw restriction messages from the data model
 * into localized text. GetRestrictionSummaries walks the restriction UI configuration, which is
 * loaded once and cached, in its enumeration order and pairs each entry with the restricted
 * feature manager of the same leaf feature. AddPrintingRestriction turns each pair into a
 * RestrictionSummaryDataItem. Message text goes through GetLocalizedInfoButtonDisplayString:
 * ParseInfoString tokenizes it, IDS, FEAT and VAL tokens are resolved through the string request
 * manager, and other words are mapped through a table of application names.
 * RestrictionSummaryDataItem holds one row's header, second line, restriction type and optional
 * tooltip.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.TextResources;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class RestrictionSummaryUtility
    {
        public RestrictionSummaryUtility(Obrefen.Printers.Extensions.Common.Interfaces.IUIServices uiServices, Obrefen.Printers.Extensions.Common.Model.Interfaces.IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            // The feature manager provider is fetched once here and reused for every summary, so
            // uiServices must be non-null at construction.
            _featureManagerProvider = _uiServices.GetFeatureManagerProvider();
        }


        /// <summary>
        /// Produces one item per restriction UI entry that has a restricted feature manager with
        /// the same leaf feature. Restricted features absent from the UI configuration produce no
        /// row, and entries with no restricted manager are skipped.
        /// </summary>
        public List<RestrictionSummaryDataItem> GetRestrictionSummaries()
        {
            List<RestrictionSummaryDataItem> list = new List<RestrictionSummaryDataItem>();
            bool ifColorIsSupported = _uiServices.GetProductDataUtility().GetPrinterColorCapability();
            // This list is consumed below: each matched manager is removed so that a later UI
            // entry with the same leaf feature cannot match it a second time.
            List<IFeatureManager> featureManagerList = _featureManagerProvider.GetRestrictedFeatures();

            // Step through restriction UI data.  The restriction UI data forms the basis of the summary
            foreach (KeyValuePair<FeatureIdentifierClr, RestrictionData> rdata in GetRestrictionUIData())
            {
                FeatureEnum feature = rdata.Key.GetLeafFeatureEnumClr();

                // Color-effects entries are dropped when the printer reports no color capability;
                // entries for every other feature pass this test.
                if (feature != FeatureEnum.FEAT_COLOR_EFFECTS || ifColorIsSupported)
                {

                    foreach (IFeatureManager featureManager in featureManagerList)
                    {
                        if (featureManager.GetFeature().GetLeafFeatureEnumClr() == feature)
                        {
                            AddPrintingRestriction(list, rdata.Value, featureManager as IOptionFeatureManager);
                            // The break right after Remove is required, because continuing a
                            // foreach over a List that was just modified throws
                            // InvalidOperationException.
                            featureManagerList.Remove(featureManager);
                            break;
                        }

                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Localizes a raw restriction message for one feature. One-character tokens, which include
        /// every separator, are never emitted on their own: they collect in lastToken and are
        /// prepended to the next token that produces text. Trace for "IDS_X = Yes": the tokens are
        /// "IDS_X", " ", "=", " " and "Yes". IDS_X is localized, " = " accumulates, and "Yes"
        /// passes through ConvertApplicationName unchanged, giving the localized text followed by "
        /// = Yes".
        /// </summary>
        public string GetLocalizedInfoButtonDisplayString(FeatureIdentifierClr feature, string infoStringFromDataModel)
        {
            string localizedString = "";

            // Case 1: a tilda delimited list of StringRequests
            // Example:
            //           IDS_FINISH_OPTIONS_OUTPUT_COLOR_REST_MSG
            // should give "Black and White Output Only"
            //

            // Case 2: an untransformed string for a script or application name
            //
            // Example:
            //           "Internet Explorer"
            // should give "Internet Explorer"
            //

            // Case 3: some combination
            //
            // Example:
            //           "IDS_SCANNER_ENABLE_SCAN_TO_USB = Yes"
            // should give "Scan to USB = Yes"
            //

            // Step 1 -- tokenize
            List<string> tokenizedInput = ParseInfoString(infoStringFromDataModel);

            // Step 2  Localize
            List<string> hasBeenUsedList = new List<string>();
            string lastToken = string.Empty;
            foreach (string token in tokenizedInput)
            {
                // The prefix tests run in the order IDS, FEAT, VAL, and the first match decides.
                // Each StartsWith uses a case-sensitive invariant-culture comparison, so "ids_x"
                // is not an identifier.
                if (TokenIsStringIdentifier(token))
                {
                    // Get localized information for string ids
                    localizedString += lastToken + GetStringFromStringIdentifier(token);
                    lastToken = string.Empty;
                    continue;
                }

                if (TokenIsFeatureIdentifier(token))
                {
                    // Get localized information for feature ids
                    localizedString += lastToken + GetStringFromFeatureIdentifier(feature, token);
                    lastToken = string.Empty;
                    continue;

                }

                if (TokenIsValueIdentifier(token))
                {
                    // Get localized information for option ids
                    // Avoid repeats
                    string candidateString = GetStringFromValueIdentifier(feature, token);
                    // Duplicates are judged by the localized text, so two different value tokens
                    // that share a display string also collapse. A skipped duplicate leaves
                    // lastToken untouched, so its pending separators carry over to the next
                    // emitted token.
                    bool unique = true;
                    foreach (string s in hasBeenUsedList)
                    {
                        if (candidateString == s)
                        {
                            unique = false;
                        }
                    }
                    if (unique)
                    {
                        localizedString += lastToken + candidateString;
                        lastToken = string.Empty;
                    }
                    // Every value's text is recorded, repeats included, so each later value token
                    // is compared against all earlier ones.
                    hasBeenUsedList.Add(candidateString);
                    continue;
                }

                // Tokens of two or more characters that are not identifiers are treated as
                // application names or plain words. ConvertApplicationName returns unknown words
                // unchanged, while one-character tokens only accumulate.
                if (token.Length > 1)
                {
                    localizedString += lastToken + ConvertApplicationName(token);
                    lastToken = string.Empty;
                    continue;
                }
                else
                {
                    lastToken += token;
                }
            }

            // Empty input yields an empty string, and separators still pending in lastToken after
            // the last emitted token are discarded.
            return localizedString;
        }


        /// <summary>
        /// Provides a dictionary of all feature values configured to appear in the restriction summary panel
        /// Features are retrieved from the Extension UI configuration as provided by the DataModel 
        /// for use in RestrictionSummary().
        /// </summary>
        /// <returns></returns>
        private Dictionary<FeatureIdentifierClr, RestrictionData> GetRestrictionUIData()
        {
            // On first use the "general-order" restriction data is fetched from the UI builder.
            // Every later call returns the same cached dictionary.
            if (_restrictionUIData == null)
            {
                _restrictionUIData = _uiServices.GetUIBuilder().GetRestrictionData("general-order");
            }
            return _restrictionUIData;

        }

        /// <summary>
        /// Adds at most one row for the feature. FeatureName's display string is refreshed first
        /// because every branch below reads FeatureName.DisplayString. A printing restriction
        /// yields the feature name, IDS_PRINTING, the PRINTING_RESTRICTION type and the localized
        /// CBR message as tooltip. Other types yield a row without a tooltip whose type is chosen
        /// further down.
        /// </summary>
        private void AddPrintingRestriction(List<RestrictionSummaryDataItem> restrictionList, RestrictionData restrictionData, IOptionFeatureManager featureManager)
        {
            _uiServices.GetStringRequestManager().UpdateDisplayString(restrictionData.FeatureName);

            if (restrictionData.RestrictionType == RestrictionData.Type.PRINTING_RESTRICTION)
            {
                string header = TextResources.IDS_PRINTING;
                string infoText = GetLocalizedInfoButtonDisplayString(featureManager.GetFeature(), featureManager.GetCbrMessage());
                restrictionList.Add(new RestrictionSummaryDataItem(restrictionData.FeatureName.DisplayString, header, restrictionData.RestrictionType, infoText));
                return;
            }

            ObrefenDebug.Assert(featureManager != null, "Expecting IOptionFeatureManager, but received feature manager of some other syntax");
            if (featureManager == null)
            {
                return;
            }

            string restrictedValueString = "";
            List<OptionWithStateCS> options = featureManager.GetOptionsWithState();
            foreach (OptionWithStateCS option in options)
            {
                // Only options that carry a CBR button message or an info button message are
                // listed, and their display names are joined with ", ". For example, flagged
                // options A and C give "A, C", and no flagged options give an empty string.
                if (option.CbrBtnMsg.Length != 0 || option.InfoBtnMsg.Length != 0)
                {
                    if (restrictedValueString.Length != 0)
                    {
                        restrictedValueString += ", ";
                    }

                    restrictedValueString += GetOptionString(restrictionData, featureManager.GetFeature(), option.Value);
                }
            }

            // An empty configuration restriction message selects the permission layout and
            // RUAL_PERMISSION_RESTRICTION. A non-empty one selects the administrator-enforced
            // layout and ULPG_RESTRICTION, which does not show the option list at all.
            bool isInRualAccountMode = (featureManager.GetConfigRestrictionMessage().Length == 0);

            // Consider ULPG
            string finalLine0;
            string finalLine1;
            if (isInRualAccountMode)
            {
                // Rual configuration in place
                // "Name:  Permissions required to override this product setting: x, y, z"
                string restrictionTemplate = TextResources.IDS_PERMISSIONS_REQUIRED_FORMAT;
                finalLine0 = string.Format(restrictionTemplate, restrictionData.FeatureName.DisplayString);
                finalLine1 = restrictedValueString;
            }
            else
            {
                finalLine0 = restrictionData.FeatureName.DisplayString;
                finalLine1 = TextResources.IDS_ENFORCED_BY_ADMINISTRATOR;

            }

            restrictionList.Add(new RestrictionSummaryDataItem(finalLine0, finalLine1, (isInRualAccountMode ? RestrictionData.Type.RUAL_PERMISSION_RESTRICTION : RestrictionData.Type.ULPG_RESTRICTION)));
        }

        /// <summary>
        /// Finds the configured option whose ValueEnum matches and refreshes its display string
        /// with feature and value context before reading it. A value that is not among the
        /// configured options asserts and yields an empty string.
        /// </summary>
        private string GetOptionString(RestrictionData restrictionData, FeatureIdentifierClr feature, ValueEnum value)
        {
            string optionString;
            foreach (OptionData optionData in restrictionData.Options)
            {
                if (optionData.ValueEnum == value)
                {
                    _uiServices.GetStringRequestManager().UpdateDisplayString(optionData.DisplayData, feature, value, DisplayContext.UNSPECIFIED);
                    optionString = optionData.DisplayData.DisplayString;
                    return optionString;
                }
            }

            ObrefenDebug.Assert(false, "Unexpected restricted value: " + value.ToString());
            return "";
        }


        /// <summary>
        /// Splits the message at newline, carriage return, space, comma, hyphen, slash and colon.
        /// Each such character becomes its own one-character token, and each run of other
        /// characters becomes one token, so "IDS_A, foo" gives "IDS_A", ",", " " and "foo".
        /// Consecutive separators produce no empty tokens.
        /// </summary>
        private List<string> ParseInfoString(string infoStringFromDataModel)
        {
            List<string> tokenizedInput = new List<string>();

            string currentToken = "";
            for (int i = 0; i < infoStringFromDataModel.Length; i += 1)
            {
                char c = infoStringFromDataModel[i];
                switch (c)
                {
                    case '\n':
                    case '\r':
                    case ' ':
                    case ',':
                    case '-':
                    case '/':
                    case ':':
                        if (currentToken.Length > 0)
                        {
                            tokenizedInput.Add(currentToken);
                            currentToken = "";
                        }
                        // The separator itself is kept as a token so that the caller can carry
                        // spacing and punctuation into the output through lastToken.
                        tokenizedInput.Add(c.ToString());
                        break;
                    default:
                        currentToken += c.ToString();
                        break;
                }
            }
            // Flushes the final token, since the message need not end with a separator.
            if (currentToken.Length > 0)
            {
                tokenizedInput.Add(currentToken);
            }

            return tokenizedInput;
        }


        private bool TokenIsStringIdentifier(string token)
        {
            return token.StartsWith("IDS", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Wraps the identifier in a StringData with no special request and lets the string request
        /// manager fill in its DisplayString.
        /// </summary>
        private string GetStringFromStringIdentifier(string token)
        {
            StringData stringData = new StringData(token, StringRequest.NONE);
            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
            return stringData.DisplayString;
        }

        private bool TokenIsFeatureIdentifier(string token)
        {
            return token.StartsWith("FEAT", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// The token's own text is not consulted, because the name comes from the restriction data
        /// of the feature argument. Every FEAT token in one message therefore resolves to that
        /// feature's name. A feature without restriction data asserts and yields "".
        /// </summary>
        private string GetStringFromFeatureIdentifier(FeatureIdentifierClr feature, string token)
        {
            RestrictionData restrictionData = GetRestrictionDataForFeature(feature);
            if (restrictionData != null)
            {
                StringData stringData = restrictionData.FeatureName;
                _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                return stringData.DisplayString;
            }

            // Error -- should not reach this point
            ObrefenDebug.Assert(false, "Unexpected feature in RestrictionSummaryUtility.GetStringFromFeatureIdentifier(): " + feature.DisplayString);

            return "";
        }

        private bool TokenIsValueIdentifier(string token)
        {
            return token.StartsWith("VAL", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Matches the VAL token against the feature's configured options by converting it with
        /// ConvertValueEnumString. Day-of-week values missing from the options fall back to the
        /// matching IDS day string. Any other unmatched token, and any feature without restriction
        /// data, asserts and gives "".
        /// </summary>
        private string GetStringFromValueIdentifier(FeatureIdentifierClr feature, string token)
        {
            RestrictionData restrictionData = GetRestrictionDataForFeature(feature);
            if (restrictionData != null)
            {
                foreach (OptionData optionData in restrictionData.Options)
                {
                    if (ConvertValueEnumString(token) == optionData.ValueEnum)
                    {
                        _uiServices.GetStringRequestManager().UpdateDisplayString(optionData.DisplayData, feature, optionData.ValueEnum, DisplayContext.UNSPECIFIED);
                        return optionData.DisplayData.DisplayString;
                    }

                }
                // Special cases ..
                switch (token)
                {
                    case "VAL_DAY_SUNDAY":
                        {
                            StringData stringData = new StringData("IDS_SUNDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_MONDAY":
                        {
                            StringData stringData = new StringData("IDS_MONDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_TUESDAY":
                        {
                            StringData stringData = new StringData("IDS_TUESDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_WEDNESDAY":
                        {
                            StringData stringData = new StringData("IDS_WEDNESDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_THURSDAY":
                        {
                            StringData stringData = new StringData("IDS_THURSDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_FRIDAY":
                        {
                            StringData stringData = new StringData("IDS_FRIDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }
                    case "VAL_DAY_SATURDAY":
                        {
                            StringData stringData = new StringData("IDS_SATURDAY", StringRequest.NONE);
                            _uiServices.GetStringRequestManager().UpdateDisplayString(stringData);
                            return stringData.DisplayString;
                        }

                    default:
                        // Error
                        ObrefenDebug.Assert(false, "Unexpected restricted value in RestrictionSummaryUtility.GetStringFromValueIdentifier(): " + feature.DisplayString + " " + token);
                        return "";
                }
            }

            // Error -- should not reach this point
            ObrefenDebug.Assert(false, "Unexpected feature in RestrictionSummaryUtility.GetStringFromValueIdentifier(): " + feature.DisplayString);
            return "";

        }



        /// <summary>
        /// Compares leaf features only, so identifiers that share a leaf under different parents
        /// resolve to the first entry found in the cached dictionary. Null means the feature has no
        /// configured restriction data.
        /// </summary>
        private RestrictionData GetRestrictionDataForFeature(FeatureIdentifierClr feature)
        {
            // Called only for its side effect of filling _restrictionUIData, because the loop
            // below reads the field directly.
            GetRestrictionUIData();
            foreach (KeyValuePair<FeatureIdentifierClr, RestrictionData> rdata in _restrictionUIData)
            {
                if (rdata.Key.GetLeafFeatureEnumClr() == feature.GetLeafFeatureEnumClr())
                {
                    return rdata.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an executable or process name to a product display name. Matching is
        /// case-sensitive, so "Chrome" and any unlisted word come back unchanged, which is also how
        /// ordinary words such as "Yes" pass through.
        /// </summary>
        private string ConvertApplicationName(string token)
        {
            switch (token)
            {
                // FireFox
                case "firefox":
                case "firefox-bin":
                    return "FireFox";

                // Apple Safari
                case "safari":
                    return "Apple Safari";

                // Microsoft Internet Explorer
                case "iexplore":
                case "ieuser":
                case "iuser":
                    return "Microsoft Internet Explorer";

                // Microsoft Word
                case "winword":
                case "microsoftword":
                    return "Microsoft Word";

                // Microsoft Excel
                case "excel":
                case "microsoftexcel":
                    return "Microsoft Excel";

                // Microsoft Powerpoint
                case "powerpnt":
                case "microsoftpowerpoint":
                    return "Microsoft PowerPoint";

                // Microsoft Publisher
                case "mspub":
                    return "Microsoft Publisher";

                // Quark Express
                case "quarkxpress":
                    return "QuarkXPress";

                // Adobe Acrobat
                case "acrobat":
                    return "Adobe Acrobat";

                // Adobe Reader
                case "acrord32":
                case "acrord64":
                    return "Adobe Reader";

                // Adobe PhotoShop
                case "photoshop":
                case "photoshopelements":
                case "photoshopelementseditor":
                    return "Adobe PhotoShop";

                // Adobe FreeHand
                case "freehandmx":
                    return "Adobe FreeHand";

                // Adobe Illustrator
                case "illustrator":
                    return "Adobe Illustrator";

                // Outlook
                case "outlook":
                    return "Microsoft Outlook";

                // Adobe InDesign
                case "indesign":
                    return "Adobe InDesign";

                // Microsoft OneNote
                case "onenoteim":
                    return "Microsoft OneNote";

                // Microsoft Paint
                case "mspaint":
                    return "Microsoft Paint";

                // Paint 3D
                case "paintstudio.view":
                    return "Paint 3D";

                // Mail
                case "hxoutlook":
                    return "Mail";

                // Notepad
                case "notepad":
                    return "Notepad";

                // Notepad++
                case "notepad++":
                    return "Notepad++";

                // WordPad
                case "wordpad":
                    return "WordPad";

                // Microsoft Visio
                case "visio":
                    return "Microsoft Visio";

                // Microsoft Edge
                case "microsoftedgecp":
                    return "Microsoft Edge";

                // Google Chrome
                case "chrome":
                    return "Google Chrome";

                // Microsoft Project
                case "winproj":
                    return "Microsoft Project";

                // OmniPage
                case "omnipage":
                    return "OmniPage";

                default:
                    return token;
            }
        }

        /// <summary>
        /// Restriction UI configuration keyed by feature identifier; it stays null until
        /// GetRestrictionUIData first runs.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, RestrictionData> _restrictionUIData;
        private IUIServices _uiServices;
        private IFeatureManagerProvider _featureManagerProvider;
        private IDataModelManager _dataModelManager;
    }

    /// <summary>
    /// One summary row, with Header as the first line and Line1 as the second.
    /// AddPrintingRestriction sets Tooltip only for printing restrictions, so it is null otherwise.
    /// </summary>
    public class RestrictionSummaryDataItem
    {
        public RestrictionSummaryDataItem(string header, string line1, RestrictionData.Type type, string tooltip = null)
        {
            Header = header;
            Line1 = line1;
            Type = type;
            Tooltip = tooltip;
        }

        public string Header { get; set; }
        public string Line1 { get; set; }
        public RestrictionData.Type Type { get; set; }
        public string Tooltip { get; set;}
    
        /// <summary>
        /// ToString yields only the first line, so any plain-text rendering of the item shows
        /// Header alone.
        /// </summary>
        public override string ToString()
        {
            return Header;
        }
    }
}
