using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CoreInterop;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The print ticket data source. The ticket carries the job's settings twice: the standard
    /// print schema features an application may change (orientation, 2-sided, collation, copies,
    /// media size) and the driver's own block, JobObrefenCompleteDocSettings, a Base64 list of
    /// (feature id, value id) pairs of the job-level option settings (the format
    /// JobObrefenCompleteDocSettingsClr reads and writes). Integrating puts both into the current
    /// settings, the block first so that what an application changed in the standard features
    /// wins; applying writes the current settings back into both and commits the ticket.
    /// <para>The source also declares the fax job's data, which travels with the job in the
    /// ticket's public settings (JobObrefenPublicDocSettings): the recipients (and the numbers of
    /// those from the address book, which the cover sheet prints), the cover sheet and its
    /// sender; and the recipient the fax dialog is entering. The public settings carry each value
    /// of that data as &lt;Setting feature=".." kind=".." value=".."/&gt;, as the saved settings
    /// store writes them, and so the job's annotations and every other setting of the job (the
    /// model's JobFeatures, which the driver's capabilities and the handlers declare) that the
    /// driver block's pairs can't hold: a value that is not an option (a text, an integer, a
    /// dimension, ...) and any value inside a collection or a list item.</para>
    /// </summary>
    internal sealed class PrintTicketSource : EngineDataSource
    {
        /// <summary>
        /// A standard option feature of the ticket: the data model features that hold it (the
        /// first one the model supports is used, else the first) and, for each print schema
        /// option, the values that stand for it (the first the feature supports is used).
        /// </summary>
        private sealed class OptionMapping
        {
            public readonly AbstractPrintTicketFeature TicketFeature;
            public readonly string TicketFeatureName;
            public readonly FeatureEnum[] Features;
            public readonly KeyValuePair<string, ValueEnum[]>[] Options;

            public OptionMapping(AbstractPrintTicketFeature eTicketFeature, string sTicketFeatureName, FeatureEnum[] aeFeatures, params KeyValuePair<string, ValueEnum[]>[] aOptions)
            {
                TicketFeature = eTicketFeature;
                TicketFeatureName = sTicketFeatureName;
                Features = aeFeatures;
                Options = aOptions;
            }
        }

        private static KeyValuePair<string, ValueEnum[]> Option(string sOption, params ValueEnum[] aeValues)
        {
            return new KeyValuePair<string, ValueEnum[]>(sOption, aeValues);
        }

        private static readonly OptionMapping[] s_OptionMappings =
        {
            new OptionMapping(AbstractPrintTicketFeature.E_PT_Orientation, "PageOrientation", new[] { FeatureEnum.FEAT_ORIENTATION, FeatureEnum.FEAT_MS_ORIENTATION },
                Option("Portrait", ValueEnum.VAL_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT),
                Option("Landscape", ValueEnum.VAL_ORIENTATION_LANDSCAPE, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE),
                Option("ReverseLandscape", ValueEnum.VAL_MS_ORIENTATION_ROTATED_LANDSCAPE)),
            new OptionMapping(AbstractPrintTicketFeature.E_PT_Duplex, "JobDuplexAllDocumentsContiguously", new[] { FeatureEnum.FEAT_DUPLEX, FeatureEnum.FEAT_SIDES_IMAGED, FeatureEnum.FEAT_MS_INTERNAL_SIDES_IMAGED },
                Option("OneSided", ValueEnum.VAL_1_SIDED, ValueEnum.VAL_SIDES_ONE_SIDED),
                Option("TwoSidedLongEdge", ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE, ValueEnum.VAL_SIDES_TWO_SIDED_ANY),
                Option("TwoSidedShortEdge", ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE)),
            new OptionMapping(AbstractPrintTicketFeature.E_PT_Collate, "DocumentCollate", new[] { FeatureEnum.FEAT_COLLATION, FeatureEnum.FEAT_MS_COLLATION },
                Option("Collated", ValueEnum.VAL_COLLATION_SEL_COLLATED),
                Option("Uncollated", ValueEnum.VAL_COLLATION_SEL_UNCOLLATED)),
        };

        private static readonly FeatureEnum[] s_CopiesFeatures = { FeatureEnum.FEAT_COPIES, FeatureEnum.FEAT_MS_COPIES };

        private static KeyValuePair<SettingPath, object> Fax(object oDefault, params FeatureEnum[] aeFeatures)
        {
            return new KeyValuePair<SettingPath, object>(SettingPath.Of(aeFeatures), oDefault);
        }

        /// <summary>
        /// The fax features with their defaults: an option feature's supported values, its default
        /// first; a list none.
        /// </summary>
        private static readonly KeyValuePair<SettingPath, object>[] s_FaxFeatures =
        {
            Fax(null, FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST),
            Fax("", FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, FeatureEnum.FEATURE_NAME),
            Fax("", FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER),
            Fax(null, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESSBOOKINFO),
            Fax("", FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESSBOOKINFO, FeatureEnum.FAXOUT_FAX_RECIPIENT_NUMBER),
            Fax(new[] { ValueEnum.VAL_LANFAX_COVERSHEET_OFF, ValueEnum.VAL_LANFAX_COVERSHEET_ON }, FeatureEnum.fax_data, FeatureEnum.fax_cover_sheet),
            Fax(new[] { ValueEnum.FAX_RECIPIENTS_NOT_SPECIFIED, ValueEnum.FAX_RECIPIENTS_ADDRESSBOOK }, FeatureEnum.fax_data, FeatureEnum.fax_recipient_info),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_name),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_org),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_email),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_tel_number),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_sender_fax_number),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_notes),
            Fax("", FeatureEnum.fax_data, FeatureEnum.fax_sender_info, FeatureEnum.fax_custom),
            Fax("", FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME),
            Fax("", FeatureEnum.FEAT_LANFAX_RECIPIENT_FAXNUMBER)
        };

        /// <summary>
        /// The fax features and annotations that travel with the job: those under these.
        /// </summary>
        private static readonly FeatureEnum[] s_FaxJobData = { FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS, FeatureEnum.fax_data, FeatureEnum.anno_elements, FeatureEnum.anno_elements_fax };

        /// <summary>
        /// The media size values (those with a size), in number order.
        /// </summary>
        private static readonly Lazy<List<ValueEnum>> s_MediaSizeValues = new Lazy<List<ValueEnum>>(
            () => Enum.GetValues(typeof(ValueEnum)).Cast<ValueEnum>().Distinct().Where(v => EnumNames<ValueEnum>.Of(v).StartsWith("VAL_MEDIA_", StringComparison.Ordinal) && SizeInMicrons(v, out int iWidth, out int iHeight)).ToList());

        /// <summary>
        /// Media sizes match when width and height are within half a millimetre.
        /// </summary>
        private const int MediaSizeToleranceInMicrons = 500;

        static PrintTicketSource()
        {
            FeatureCatalog.Define(FeatureEnum.FEAT_MS_COPIES, FeatureKind.Integer);
        }

        public IAbstractPrintTicket Ticket { get; private set; }

        public PrintTicketSource(IAbstractPrintTicket oTicket)
        {
            Ticket = oTicket;
        }

        public override void IntegrateSourceData()
        {
            DeclareFaxFeatures(Model);
            Import(Model, Ticket);
        }

        /// <summary>
        /// A feature of a list item has its default in the supplemental defaults (an item is not
        /// created by default); any other fax feature has it as its current value too.
        /// </summary>
        private static void DeclareFaxFeatures(DataModel oModel)
        {
            foreach (KeyValuePair<SettingPath, object> oFeature in s_FaxFeatures)
            {
                ValueEnum[] aeValues = oFeature.Value as ValueEnum[];
                oModel.AddFeatureAsSupported(oFeature.Key, false, aeValues != null ? aeValues.ToList() : null);
                object oDefault = aeValues != null ? aeValues[0] : oFeature.Value;
                bool fInListItem = oFeature.Key.Count > 1 && FeatureCatalog.IsList(FeatureCatalog.KindOf(oFeature.Key[oFeature.Key.Count - 2].Feature));
                foreach (SettingsLayer eLayer in oDefault == null ? new SettingsLayer[0] : fInListItem ? new[] { SettingsLayer.SupplementalDefault } : new[] { SettingsLayer.FactoryDefault, SettingsLayer.Current })
                {
                    oModel.SetValue(eLayer, oFeature.Key, oDefault);
                }
            }
        }

        public override bool DoApplyChanges(ref ApplyChangesResultEnum reResult)
        {
            if (Ticket != null)
            {
                try
                {
                    Export(Model, Ticket);
                }
                catch (Exception oException)
                {
                    // A ticket that can't take the settings (its XML or capabilities are not what
                    // the print schema says) fails the apply rather than the program.
                    LowLevelUtilitiesForCSharp.AssertImpl(false, "The print ticket did not take the settings: " + oException.Message, "DoApplyChanges", "PrintTicketSource.cs", 0);
                    reResult = ApplyChangesResultEnum.ACTION_FAILED;
                    return false;
                }
            }
            return base.DoApplyChanges(ref reResult);
        }

        /// <summary>
        /// The ticket as XML with the model's current settings written into it.
        /// </summary>
        public string GetXmlForUpdatedPrintTicket()
        {
            if (Ticket == null)
            {
                return "";
            }
            if (Model != null)
            {
                Export(Model, Ticket);
            }
            return Ticket.GetPrintTicketAsXmlString(false);
        }

        #region Import

        /// <summary>
        /// Puts the ticket's settings into a layer of the model (the current settings unless
        /// told otherwise). A setting the model's
        /// feature does not allow is left out (the model refuses it).
        /// </summary>
        public static void Import(DataModel oModel, IAbstractPrintTicket oTicket, SettingsLayer eLayer = SettingsLayer.Current)
        {
            if (oTicket == null)
            {
                return;
            }
            foreach (KeyValuePair<FeatureEnum, ValueEnum> oSetting in ReadCompleteDocSettings(Try(() => oTicket.GetCurrentValueBase64EncodedCompleteDocSettings(), "")))
            {
                SettingPath oPath = SettingPath.Of(oSetting.Key);
                // A standard feature the ticket maps is declared below, from the ticket's capabilities.
                if (oModel.FindDecl(oPath) == null && oModel.KindOf(oPath) == FeatureKind.Option
                    && !s_OptionMappings.Any(m => m.Features.Contains(oSetting.Key)) && !MediaSizes.JobLevelOutputSizeFeatures.Contains(oSetting.Key))
                {
                    oModel.AddFeatureAsSupported(oPath, false, null);
                }
                oModel.SetValue(eLayer, oPath, oSetting.Value);
            }
            foreach (OptionMapping oMapping in s_OptionMappings)
            {
                string sFeatureName = oMapping.TicketFeatureName;
                if (!Try(() => oTicket.IsSupportedPrintTicketFeature(sFeatureName), false))
                {
                    continue;
                }
                FeatureEnum eFeature = ChooseFeature(oModel, oMapping.Features);
                DeclareOptionFeature(oModel, oTicket, oMapping, eFeature);
                string sOption = LocalName(Try(() => oTicket.GetCurrentValueOptionFeature(sFeatureName), ""));
                KeyValuePair<string, ValueEnum[]> oOption = oMapping.Options.FirstOrDefault(o => o.Key == sOption);
                if (oOption.Value != null)
                {
                    oModel.SetValue(eLayer, SettingPath.Of(eFeature), ChooseValue(oModel, eFeature, oOption.Value));
                }
            }
            string sCopies = oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_Copies);
            if (Try(() => oTicket.IsSupportedPrintTicketFeature(sCopies), false))
            {
                SettingPath oCopies = SettingPath.Of(ChooseFeature(oModel, s_CopiesFeatures));
                if (oModel.FindDecl(oCopies) == null)
                {
                    oModel.AddFeatureAsSupported(oCopies, false, null);
                    RangeCapabilityWRT oRange = Try(() => oTicket.GetRangeCapability(sCopies), default(RangeCapabilityWRT));
                    if (oRange.iMax > 0 && oRange.iMin <= oRange.iMax)
                    {
                        oModel.ChangeDecl(oCopies, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.Range, (d, v) => d.Range = v, Tuple.Create(oRange.iMin, oRange.iMax));
                    }
                }
                int iCopies = Try(() => oTicket.GetCurrentValueIntegerFeature(sCopies), 0);
                if (iCopies > 0)
                {
                    oModel.SetValue(eLayer, oCopies, iCopies);
                }
            }
            ImportMediaSize(oModel, oTicket, eLayer);
            ImportJobData(oModel, Try(() => oTicket.GetJobObrefenPublicDocSettingsXml(), ""), eLayer);
        }

        /// <summary>
        /// A standard feature the model has not declared is declared from the ticket's
        /// capabilities: supported, with the values that stand for the options it offers.
        /// </summary>
        private static void DeclareOptionFeature(DataModel oModel, IAbstractPrintTicket oTicket, OptionMapping oMapping, FeatureEnum eFeature)
        {
            SettingPath oPath = SettingPath.Of(eFeature);
            if (oModel.FindDecl(oPath) != null)
            {
                return;
            }
            List<ValueEnum> values = new List<ValueEnum>();
            IList<OptionValueCapability> capabilities = Try(() => oTicket.GetCapabilitiesOptionFeature(oMapping.TicketFeatureName), null);
            foreach (OptionValueCapability oCapability in capabilities ?? new List<OptionValueCapability>())
            {
                KeyValuePair<string, ValueEnum[]> oOption = oMapping.Options.FirstOrDefault(o => o.Key == LocalName(oCapability.sOptionName));
                if (oOption.Value != null && !values.Contains(oOption.Value[0]))
                {
                    values.Add(oOption.Value[0]);
                }
            }
            oModel.AddFeatureAsSupported(oPath, false, values.Count > 0 ? values : null);
        }

        /// <summary>
        /// The media size value of the job whose size is the ticket's, among the values the
        /// model's output size feature supports.
        /// </summary>
        private static void ImportMediaSize(DataModel oModel, IAbstractPrintTicket oTicket, SettingsLayer eLayer)
        {
            string sFeatureName = oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_MediaSize);
            // With no output size feature declared, the job's media size is declared from the
            // ticket's capabilities: for each size it offers, the first media size value of that size.
            if (MediaSizes.JobLevelOutputSizeFeatures.All(eFeature => oModel.FindDecl(SettingPath.Of(eFeature)) == null))
            {
                List<ValueEnum> values = new List<ValueEnum>();
                foreach (MediaSizeOptionValueCapability oCapability in Try(() => oTicket.GetCapabilitiesMediaSizeFeature(sFeatureName), null) ?? new List<MediaSizeOptionValueCapability>())
                {
                    int iWidth;
                    int iHeight;
                    ValueEnum? eValue = s_MediaSizeValues.Value.Cast<ValueEnum?>().FirstOrDefault(v => SizeInMicrons(v.Value, out iWidth, out iHeight) && SameSize(iWidth, iHeight, (int)oCapability.uiWidthInMicrons, (int)oCapability.uiHeightInMicrons));
                    if (eValue.HasValue && !values.Contains(eValue.Value))
                    {
                        values.Add(eValue.Value);
                    }
                }
                if (values.Count > 0)
                {
                    oModel.AddFeatureAsSupported(SettingPath.Of(MediaSizes.JobLevelOutputSizeFeatures[0]), false, values);
                }
            }
            MediaSizeFeatureValue oSize = Try(() => oTicket.GetCurrentValueMediaSizeFeature(sFeatureName), default(MediaSizeFeatureValue));
            if (oSize.uiWidthInMicrons == 0 || oSize.uiHeightInMicrons == 0)
            {
                return;
            }
            foreach (FeatureEnum eFeature in MediaSizes.JobLevelOutputSizeFeatures)
            {
                FeatureDecl oDecl = oModel.FindDecl(SettingPath.Of(eFeature));
                if (oDecl == null || oDecl.SupportedValues == null)
                {
                    continue;
                }
                foreach (ValueEnum eValue in oDecl.SupportedValues)
                {
                    int iWidth;
                    int iHeight;
                    if (SizeInMicrons(eValue, out iWidth, out iHeight) && SameSize(iWidth, iHeight, (int)oSize.uiWidthInMicrons, (int)oSize.uiHeightInMicrons))
                    {
                        oModel.SetValue(eLayer, SettingPath.Of(eFeature), eValue);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each setting the public settings carry (what ExportJobData wrote).
        /// </summary>
        private static void ImportJobData(DataModel oModel, string sPublicDocSettings, SettingsLayer eLayer)
        {
            XDocument oDocument = ParsePublicDocSettings(sPublicDocSettings);
            foreach (XElement oSetting in oDocument == null ? Enumerable.Empty<XElement>() : oDocument.Root.Elements("Setting"))
            {
                object oValue = SavedSettingsStore.ParseValue(oSetting);
                using (FeatureIdentifierClr hoFeature = FeatureIdentifierClr.ConstructFromXmlFeatureElement((string)oSetting.Attribute("feature")))
                {
                    if (hoFeature != null && oValue != null)
                    {
                        oModel.SetValue(eLayer, hoFeature.Path, oValue);
                    }
                }
            }
        }

        private static XDocument ParsePublicDocSettings(string sPublicDocSettings)
        {
            try
            {
                return string.IsNullOrWhiteSpace(sPublicDocSettings) ? null : XDocument.Parse(sPublicDocSettings);
            }
            catch (XmlException)
            {
                return null;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the model's current settings into the ticket and commits it. Only what the
        /// ticket's capabilities support is written.
        /// </summary>
        public static void Export(DataModel oModel, IAbstractPrintTicket oTicket)
        {
            foreach (OptionMapping oMapping in s_OptionMappings)
            {
                string sFeatureName = oMapping.TicketFeatureName;
                object oValue;
                if (!oModel.TryGetValue(SettingsLayer.Current, SettingPath.Of(ChooseFeature(oModel, oMapping.Features)), out oValue) || !(oValue is ValueEnum))
                {
                    continue;
                }
                KeyValuePair<string, ValueEnum[]> oOption = oMapping.Options.FirstOrDefault(o => o.Value.Contains((ValueEnum)oValue));
                string sOption = oOption.Key != null ? TicketOptionName(oTicket, sFeatureName, oOption.Key) : null;
                if (sOption != null && Try(() => oTicket.IsSupportedPrintTicketFeature(sFeatureName), false))
                {
                    oTicket.SetCurrentValueOptionFeature(sFeatureName, sOption);
                }
            }
            object oCopies;
            string sCopies = oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_Copies);
            if (oModel.TryGetValue(SettingsLayer.Current, SettingPath.Of(ChooseFeature(oModel, s_CopiesFeatures)), out oCopies) && oCopies is int
                && Try(() => oTicket.IsSupportedPrintTicketFeature(sCopies), false))
            {
                oTicket.SetCurrentValueIntegerFeature(sCopies, (int)oCopies);
            }
            ExportMediaSize(oModel, oTicket);
            string sPublicDocSettings = oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_JobObrefenPublicDocSettings);
            if (Try(() => oTicket.IsSupportedPrintTicketFeature(sPublicDocSettings), false))
            {
                oTicket.SetJobObrefenPublicDocSettingsXml(ExportJobData(oModel, Try(() => oTicket.GetJobObrefenPublicDocSettingsXml(), "")));
            }
            if (Try(() => oTicket.IsSupportedPrintTicketFeature(oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_JobObrefenCompleteDocSettings)), false))
            {
                oTicket.SetCurrentValueBase64EncodedCompleteDocSettings(WriteCompleteDocSettings(JobLevelOptionSettings(oModel)));
            }
            oTicket.CommitPrintTicketChanges();
        }

        private static void ExportMediaSize(DataModel oModel, IAbstractPrintTicket oTicket)
        {
            string sFeatureName = oTicket.GetPrintTicketFeatureName(AbstractPrintTicketFeature.E_PT_MediaSize);
            foreach (FeatureEnum eFeature in MediaSizes.JobLevelOutputSizeFeatures)
            {
                object oValue;
                int iWidth;
                int iHeight;
                if (!oModel.TryGetValue(SettingsLayer.Current, SettingPath.Of(eFeature), out oValue) || !(oValue is ValueEnum)
                    || !SizeInMicrons((ValueEnum)oValue, out iWidth, out iHeight))
                {
                    continue;
                }
                IList<MediaSizeOptionValueCapability> capabilities = Try(() => oTicket.GetCapabilitiesMediaSizeFeature(sFeatureName), null);
                MediaSizeOptionValueCapability oMatch = capabilities == null ? default(MediaSizeOptionValueCapability)
                    : capabilities.FirstOrDefault(c => SameSize(iWidth, iHeight, (int)c.uiWidthInMicrons, (int)c.uiHeightInMicrons));
                if (oMatch.sOptionName != null)
                {
                    oTicket.SetCurrentValueMediaSizeFeature(sFeatureName, oMatch.sOptionName, (int)oMatch.uiWidthInMicrons, (int)oMatch.uiHeightInMicrons);
                }
                return;
            }
        }

        /// <summary>
        /// The ticket's public settings with the job's data of the current settings (the fax job's
        /// data, the annotations, the settings of the job's features at any depth of a collection
        /// or list, less those the driver block holds) in place of the data they held.
        /// </summary>
        private static string ExportJobData(DataModel oModel, string sPublicDocSettings)
        {
            XDocument oDocument = ParsePublicDocSettings(sPublicDocSettings) ?? new XDocument(new XElement("ObrefenPublicDocSettings"));
            oDocument.Root.Elements("Setting").Remove();
            foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, SettingPath.Empty))
            {
                object oValue;
                SettingPath oTemplate = oPath.Template;
                if ((s_FaxJobData.Contains(oPath.TopContext) || Enumerable.Range(1, oTemplate.Count).Any(i => oModel.JobFeatures.Contains(oTemplate.Prefix(i))))
                    && oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue) && !IsJobLevelOption(oModel, oPath, oValue))
                {
                    oDocument.Root.Add(SavedSettingsStore.ValueElement("Setting", oPath.ToString(), oValue));
                }
            }
            return oDocument.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The option settings of the job that the driver block's pairs hold: every option value
        /// of a feature at the top of the current settings (not inside a collection or list).
        /// </summary>
        private static SortedDictionary<FeatureEnum, ValueEnum> JobLevelOptionSettings(DataModel oModel)
        {
            SortedDictionary<FeatureEnum, ValueEnum> settings = new SortedDictionary<FeatureEnum, ValueEnum>();
            foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, SettingPath.Empty))
            {
                object oValue;
                if (oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue) && IsJobLevelOption(oModel, oPath, oValue))
                {
                    settings[oPath.Leaf] = (ValueEnum)oValue;
                }
            }
            return settings;
        }

        private static bool IsJobLevelOption(DataModel oModel, SettingPath oPath, object oValue)
        {
            return oPath.Count == 1 && !oPath.IsInListOfValues && oValue is ValueEnum && oModel.KindOf(oPath) == FeatureKind.Option;
        }

        #endregion

        #region Identifiers

        /// <summary>
        /// The print schema names ("psk:Portrait", "PageOrientation") that stand for a value.
        /// </summary>
        public static List<string> GetPrintTicketIdentifiersForValue(ValueEnum eValue)
        {
            List<string> identifiers = new List<string>();
            foreach (OptionMapping oMapping in s_OptionMappings)
            {
                foreach (KeyValuePair<string, ValueEnum[]> oOption in oMapping.Options)
                {
                    if (oOption.Value.Contains(eValue))
                    {
                        identifiers.Add(oMapping.TicketFeatureName);
                        identifiers.Add("psk:" + oOption.Key);
                    }
                }
            }
            return identifiers;
        }

        #endregion

        #region Helpers

        public static SortedDictionary<FeatureEnum, ValueEnum> ReadCompleteDocSettings(string sBase64)
        {
            SortedDictionary<FeatureEnum, ValueEnum> settings = new SortedDictionary<FeatureEnum, ValueEnum>();
            byte[] abSettings;
            try
            {
                abSettings = Convert.FromBase64String((sBase64 ?? "").Trim());
            }
            catch (FormatException)
            {
                return settings;
            }
            for (int i = 0; i + 8 <= abSettings.Length; i += 8)
            {
                settings[(FeatureEnum)BitConverter.ToInt32(abSettings, i)] = (ValueEnum)BitConverter.ToInt32(abSettings, i + 4);
            }
            return settings;
        }

        public static string WriteCompleteDocSettings(SortedDictionary<FeatureEnum, ValueEnum> settings)
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                using (BinaryWriter oWriter = new BinaryWriter(oStream))
                {
                    foreach (KeyValuePair<FeatureEnum, ValueEnum> oSetting in settings)
                    {
                        oWriter.Write((int)oSetting.Key);
                        oWriter.Write((int)oSetting.Value);
                    }
                }
                return Convert.ToBase64String(oStream.ToArray());
            }
        }

        /// <summary>
        /// The first of the features that the model supports, else the first.
        /// </summary>
        private static FeatureEnum ChooseFeature(DataModel oModel, FeatureEnum[] aeFeatures)
        {
            foreach (FeatureEnum eFeature in aeFeatures)
            {
                if (oModel.IsSupported(SettingPath.Of(eFeature)))
                {
                    return eFeature;
                }
            }
            return aeFeatures[0];
        }

        /// <summary>
        /// The first of the values that the feature supports, else the first.
        /// </summary>
        private static ValueEnum ChooseValue(DataModel oModel, FeatureEnum eFeature, ValueEnum[] aeValues)
        {
            FeatureDecl oDecl = oModel.FindDecl(SettingPath.Of(eFeature));
            if (oDecl != null && oDecl.SupportedValues != null)
            {
                foreach (ValueEnum eValue in aeValues)
                {
                    if (oDecl.SupportedValues.Contains(eValue))
                    {
                        return eValue;
                    }
                }
            }
            return aeValues[0];
        }

        /// <summary>
        /// The ticket's own name of a print schema option (with the prefix its capabilities
        /// use), or null when the feature does not offer it.
        /// </summary>
        private static string TicketOptionName(IAbstractPrintTicket oTicket, string sFeatureName, string sOption)
        {
            IList<OptionValueCapability> capabilities = Try(() => oTicket.GetCapabilitiesOptionFeature(sFeatureName), null);
            if (capabilities == null)
            {
                return sOption;
            }
            OptionValueCapability oCapability = capabilities.FirstOrDefault(c => LocalName(c.sOptionName) == sOption);
            return oCapability.sOptionName;
        }

        private static string LocalName(string sName)
        {
            sName = sName ?? "";
            int iColon = sName.IndexOf(':');
            return iColon >= 0 ? sName.Substring(iColon + 1) : sName;
        }

        private static bool SizeInMicrons(ValueEnum eValue, out int iWidth, out int iHeight)
        {
            Dimension oWidth;
            Dimension oHeight;
            iWidth = iHeight = 0;
            if (!MediaSizes.TryGetSize(eValue, out oWidth, out oHeight))
            {
                return false;
            }
            iWidth = (int)Math.Round(oWidth.Microns);
            iHeight = (int)Math.Round(oHeight.Microns);
            return true;
        }

        private static bool SameSize(int iWidth, int iHeight, int iOtherWidth, int iOtherHeight)
        {
            return Math.Abs(iWidth - iOtherWidth) <= MediaSizeToleranceInMicrons && Math.Abs(iHeight - iOtherHeight) <= MediaSizeToleranceInMicrons;
        }

        /// <summary>
        /// A ticket read that fails (the feature is absent, the XML is not what is expected) gives
        /// the fallback.
        /// </summary>
        private static T Try<T>(Func<T> read, T fallback)
        {
            try
            {
                return read();
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        #endregion
    }
}
