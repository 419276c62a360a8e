using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The annotation data source: the named annotations the user has stored, kept in the user's
    /// property bag as XML (until the user's first change, the default store: the driver's, else
    /// the three stock watermarks). An annotation is the element list of the job's annotation
    /// collection, anno_elements/ANNO_FT_ANNOTATIONLIST, one element its type, text, font,
    /// position and so on. The store's names are the values of anno_elements/ANNO_FT_ANNOTATIONSTORE,
    /// each a run-time value whose display string is the name.
    /// The source declares the annotation features of the job's collection and of the fax's
    /// (anno_elements_fax): the version, the element list and the features of an element, whose
    /// defaults (a comment in the handler's default font and colour on every page) a new element
    /// takes.
    /// <para>Store XML: &lt;AnnotationStore version="1"&gt;, one &lt;Annotation name=".."&gt; an
    /// annotation with its element settings as &lt;Setting feature="ANNO_FT_ANNOTATIONLIST[0]/ANNO_FT_TEXT"
    /// kind=".." value=".."/&gt; (paths below the collection, the kinds and values as in the saved
    /// settings store).</para>
    /// </summary>
    internal sealed class AnnotationStore : EngineDataSource
    {
        public const string PropertyName = "AnnotationStore";
        public const string DefaultStorePropertyName = "DefaultAnnotationStore";
        private const string StoreValuePrefix = "ANNOTATION_STORE:";

        public static readonly SettingPath Collection = SettingPath.Of(FeatureEnum.anno_elements);
        public static readonly SettingPath Elements = Collection.Append(FeatureEnum.ANNO_FT_ANNOTATIONLIST);
        public static readonly SettingPath StoreNames = Collection.Append(FeatureEnum.ANNO_FT_ANNOTATIONSTORE);

        private const string Version = "1";

        private static KeyValuePair<FeatureEnum, object> Element(FeatureEnum eFeature, object oDefault) => new KeyValuePair<FeatureEnum, object>(eFeature, oDefault);

        /// <summary>
        /// The features of an element with their defaults; an option feature's supported values,
        /// its default first.
        /// </summary>
        private static readonly KeyValuePair<FeatureEnum, object>[] s_ElementFeatures =
        {
            Element(FeatureEnum.ANNO_FT_ANNOTATIONTYPE, new[] { ValueEnum.ANNO_EV_COMMENT, ValueEnum.ANNO_EV_TIMESTAMP, ValueEnum.ANNO_EV_PICTURE, ValueEnum.ANNO_EV_BATESSTAMP, ValueEnum.ANNO_EV_PAGENUMBERS }),
            Element(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT, new[] { ValueEnum.ANNO_EV_DATE_TIME, ValueEnum.ANNO_EV_DATE, ValueEnum.ANNO_EV_TIME, ValueEnum.ANNO_EV_FULL_TIME, ValueEnum.ANNO_EV_FULL_DATE }),
            Element(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_DATE, new[] { ValueEnum.ANNO_EV_MMDDYY, ValueEnum.ANNO_EV_DDMMYY, ValueEnum.ANNO_EV_YYMMDD }),
            Element(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_TIME, new[] { ValueEnum.ANNO_EV_LOCAL, ValueEnum.ANNO_EV_LOCALWITHGMT }),
            Element(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_HOUR, new[] { ValueEnum.ANNO_EV_12_HRS, ValueEnum.VAL_ANNOTATION_FORMAT_HOUR_24 }),
            Element(FeatureEnum.ANNO_FT_DRAWMODE, new[] { ValueEnum.ANNO_EV_FOREGROUND, ValueEnum.VAL_ANNOTATION_BACKGROUND, ValueEnum.VAL_ANNOTATION_BLENDED }),
            Element(FeatureEnum.ANNO_FT_IMPOSITION, new[] { ValueEnum.VAL_ANNOTATION_PRE_IMPOSITION, ValueEnum.VAL_ANNOTATION_POST_IMPOSITION }),
            Element(FeatureEnum.ANNO_FT_ONPAGES, new[] { ValueEnum.ANNO_EV_ALLPAGES, ValueEnum.VAL_ANNOTATION_PAGES_FIRST_ONLY }),
            Element(FeatureEnum.ANNO_FT_TEXT, ""),
            Element(FeatureEnum.ANNO_FT_FONTFAMILY, "Segoe UI"),
            Element(FeatureEnum.ANNO_FT_FONTSIZE, 72),
            Element(FeatureEnum.ANNO_FT_FONTCHARSET, 0),
            Element(FeatureEnum.ANNO_FT_RGB, "#0000FF"),
            Element(FeatureEnum.ANNO_FT_XPOSITION, 0),
            Element(FeatureEnum.ANNO_FT_YPOSITION, 0),
            Element(FeatureEnum.ANNO_FT_XPOSITION_INCHES, 0),
            Element(FeatureEnum.ANNO_FT_YPOSITION_INCHES, 0),
            Element(FeatureEnum.ANNO_FT_PICTURESCALE, 0),
            Element(FeatureEnum.ANNO_FT_PICTUREBRIGHTNESS, 0),
            Element(FeatureEnum.ANNO_FT_ANGLE, 0),
            Element(FeatureEnum.ANNO_FT_JUSTIFY, 0),
            Element(FeatureEnum.ANNO_FT_BLENDTRANSPARENCY, 0)
        };

        private readonly InteropPrinterPropertyBagAccess.Impl m_oUserPropertyBag;
        private readonly InteropPrinterPropertyBagAccess.Impl m_oDriverPropertyBag;

        /// <summary>
        /// The annotations by name, in store order; each its settings by path below the collection.
        /// </summary>
        public readonly List<KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>> Annotations = new List<KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>>();

        public bool IsDefaultStore { get; private set; }

        public AnnotationStore(InteropPrinterPropertyBagAccess.Impl oUserPropertyBag, InteropPrinterPropertyBagAccess.Impl oDriverPropertyBag)
        {
            m_oUserPropertyBag = oUserPropertyBag;
            m_oDriverPropertyBag = oDriverPropertyBag;
        }

        public override void IntegrateSourceData()
        {
            foreach (SettingPath oCollection in new[] { Collection, SettingPath.Of(FeatureEnum.anno_elements_fax) })
            {
                SettingPath oVersion = oCollection.Append(FeatureEnum.ANNO_FT_ANNOTATIONVERSION);
                Model.AddFeatureAsSupported(oVersion, false, null);
                Model.SetValue(SettingsLayer.FactoryDefault, oVersion, Version);
                Model.SetValue(SettingsLayer.Current, oVersion, Version);
                SettingPath oElements = oCollection.Append(FeatureEnum.ANNO_FT_ANNOTATIONLIST);
                Model.AddFeatureAsSupported(oElements, false, null);
                foreach (KeyValuePair<FeatureEnum, object> oFeature in s_ElementFeatures)
                {
                    ValueEnum[] aeValues = oFeature.Value as ValueEnum[];
                    Model.AddFeatureAsSupported(oElements.Append(oFeature.Key), false, aeValues != null ? aeValues.ToList() : null);
                    Model.SetValue(SettingsLayer.SupplementalDefault, oElements.Append(oFeature.Key), aeValues != null ? aeValues[0] : oFeature.Value);
                }
            }
            string sStoreXml = m_oUserPropertyBag != null ? m_oUserPropertyBag.ReadString(PropertyName) : null;
            IsDefaultStore = string.IsNullOrEmpty(sStoreXml);
            if (IsDefaultStore)
            {
                string sDefaultXml = m_oDriverPropertyBag != null ? m_oDriverPropertyBag.ReadString(DefaultStorePropertyName) : null;
                sStoreXml = string.IsNullOrEmpty(sDefaultXml) ? StockStore().ToString() : sDefaultXml;
            }
            Annotations.Clear();
            Annotations.AddRange(Parse(sStoreXml));
            PublishNames();
        }

        #region Store

        public int IndexOf(string sName) => Annotations.FindIndex(a => a.Key == sName);

        /// <summary>
        /// Stores the current annotation under a name, replacing one of that name; the current
        /// annotation is then the stored one of that name, as after a load (so the annotation's
        /// watchers hear of the store's new names).
        /// </summary>
        public void Save(string sName)
        {
            List<KeyValuePair<SettingPath, object>> settings = new List<KeyValuePair<SettingPath, object>>();
            foreach (SettingPath oPath in Model.PathsUnder(SettingsLayer.Current, Elements))
            {
                object oValue;
                if (oPath.Count > Collection.Count && Model.TryGetValue(SettingsLayer.Current, oPath, out oValue))
                {
                    settings.Add(new KeyValuePair<SettingPath, object>(oPath.Skip(Collection.Count), oValue));
                }
            }
            KeyValuePair<string, List<KeyValuePair<SettingPath, object>>> oAnnotation = new KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>(sName, settings);
            int iIndex = IndexOf(sName);
            if (iIndex >= 0)
            {
                Annotations[iIndex] = oAnnotation;
            }
            else
            {
                Annotations.Add(oAnnotation);
            }
            Commit();
            Model.SetValue(SettingsLayer.Current, StoreNames, NameValue(sName));
        }

        /// <summary>
        /// Makes a stored annotation the current one.
        /// </summary>
        public bool Load(string sName)
        {
            int iIndex = IndexOf(sName);
            if (iIndex < 0)
            {
                return false;
            }
            Model.DeleteAllListItems(SettingsLayer.Current, Elements);
            foreach (KeyValuePair<SettingPath, object> oSetting in Annotations[iIndex].Value)
            {
                Model.SetValue(SettingsLayer.Current, Collection.Append(oSetting.Key), oSetting.Value);
            }
            Model.SetValue(SettingsLayer.Current, StoreNames, NameValue(sName));
            return true;
        }

        public bool Delete(string sName)
        {
            int iIndex = IndexOf(sName);
            if (iIndex < 0)
            {
                return false;
            }
            Annotations.RemoveAt(iIndex);
            Commit();
            return true;
        }

        public bool Rename(string sName, string sNewName)
        {
            int iIndex = IndexOf(sName);
            if (iIndex < 0 || string.IsNullOrEmpty(sNewName) || (sNewName != sName && IndexOf(sNewName) >= 0))
            {
                return false;
            }
            Annotations[iIndex] = new KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>(sNewName, Annotations[iIndex].Value);
            Commit();
            return true;
        }

        /// <summary>
        /// Replaces, in every stored annotation, each string setting equal to a pair's first text
        /// by its second (placeholder texts and fonts of the default store by the user's
        /// language's).
        /// </summary>
        public bool ReplaceStringValues(IEnumerable<Tuple<string, string>> replacements)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (Tuple<string, string> oReplacement in replacements ?? new List<Tuple<string, string>>())
            {
                if (oReplacement != null && oReplacement.Item1 != null && !map.ContainsKey(oReplacement.Item1))
                {
                    map.Add(oReplacement.Item1, oReplacement.Item2 ?? "");
                }
            }
            bool fChanged = false;
            foreach (KeyValuePair<string, List<KeyValuePair<SettingPath, object>>> oAnnotation in Annotations)
            {
                List<KeyValuePair<SettingPath, object>> settings = oAnnotation.Value;
                for (int i = 0; i < settings.Count; i++)
                {
                    string sReplacement;
                    if (settings[i].Value is string && map.TryGetValue((string)settings[i].Value, out sReplacement))
                    {
                        settings[i] = new KeyValuePair<SettingPath, object>(settings[i].Key, sReplacement);
                        fChanged = true;
                    }
                }
            }
            if (fChanged)
            {
                Commit();
            }
            return true;
        }

        /// <summary>
        /// Writes the store to the user's property bag, which makes it the user's own, and
        /// publishes its names.
        /// </summary>
        private void Commit()
        {
            if (m_oUserPropertyBag != null)
            {
                m_oUserPropertyBag.WriteString(PropertyName, ToXml().ToString());
                IsDefaultStore = false;
            }
            PublishNames();
        }

        /// <summary>
        /// The store's names become the supported values of the store feature.
        /// </summary>
        private void PublishNames()
        {
            if (Model != null)
            {
                Model.AddFeatureAsSupported(StoreNames, false, Annotations.Select(a => NameValue(a.Key)).ToList());
            }
        }

        /// <summary>
        /// The run-time value that stands for an annotation name.
        /// </summary>
        public static ValueEnum NameValue(string sName) => ValueId.FromCpssString(StoreValuePrefix + sName, sName, true);


        #endregion

        #region XML

        public XElement ToXml()
        {
            XElement oStore = new XElement("AnnotationStore", new XAttribute("version", Version));
            foreach (KeyValuePair<string, List<KeyValuePair<SettingPath, object>>> oAnnotation in Annotations)
            {
                XElement oItem = new XElement("Annotation", new XAttribute("name", oAnnotation.Key));
                foreach (KeyValuePair<SettingPath, object> oSetting in oAnnotation.Value)
                {
                    oItem.Add(SavedSettingsStore.ValueElement("Setting", oSetting.Key.ToString(), oSetting.Value));
                }
                oStore.Add(oItem);
            }
            return oStore;
        }

        public static List<KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>> Parse(string sXml)
        {
            List<KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>> annotations = new List<KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>>();
            XDocument oDocument;
            try
            {
                oDocument = XDocument.Parse(sXml);
            }
            catch (XmlException)
            {
                return annotations;
            }
            foreach (XElement oItem in oDocument.Root.Elements("Annotation"))
            {
                List<KeyValuePair<SettingPath, object>> settings = new List<KeyValuePair<SettingPath, object>>();
                foreach (XElement oSetting in oItem.Elements("Setting"))
                {
                    object oValue = SavedSettingsStore.ParseValue(oSetting);
                    using (FeatureIdentifierClr hoFeature = FeatureIdentifierClr.ConstructFromXmlFeatureElement((string)oSetting.Attribute("feature")))
                    {
                        if (hoFeature != null && oValue != null)
                        {
                            settings.Add(new KeyValuePair<SettingPath, object>(hoFeature.Path, oValue));
                        }
                    }
                }
                annotations.Add(new KeyValuePair<string, List<KeyValuePair<SettingPath, object>>>((string)oItem.Attribute("name") ?? "", settings));
            }
            return annotations;
        }

        /// <summary>
        /// The stock store: the watermarks CONFIDENTIAL, COPY and DRAFT, each one text element,
        /// named and written with the resource keys the UI
        /// replaces by its language's words (and the font by its language's).
        /// </summary>
        public static XElement StockStore()
        {
            XElement oStore = new XElement("AnnotationStore", new XAttribute("version", Version));
            foreach (string sName in new[] { "IDS_CONFIDENTIAL", "IDS_COPY", "IDS_DRAFT" })
            {
                SettingPath oElement = SettingPath.Of(FeatureEnum.ANNO_FT_ANNOTATIONLIST).WithLeafIndex(0);
                oStore.Add(new XElement("Annotation", new XAttribute("name", sName),
                    SavedSettingsStore.ValueElement("Setting", oElement.Append(FeatureEnum.ANNO_FT_ANNOTATIONTYPE).ToString(), ValueEnum.ANNO_EV_COMMENT),
                    SavedSettingsStore.ValueElement("Setting", oElement.Append(FeatureEnum.ANNO_FT_TEXT).ToString(), sName),
                    SavedSettingsStore.ValueElement("Setting", oElement.Append(FeatureEnum.ANNO_FT_FONTFAMILY).ToString(), "Segoe UI"),
                    SavedSettingsStore.ValueElement("Setting", oElement.Append(FeatureEnum.ANNO_FT_FONTSIZE).ToString(), 72)));
            }
            return oStore;
        }

        #endregion
    }
}
