using System;
using System.Collections.Generic;
using System.IO;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// What kind of value a feature holds. Lists of strings and lists of options are both lists of
    /// values to the callers (FeatureRefTypeClr.LIST_OF_VALUES); the kind tells the engine which
    /// one.
    /// </summary>
    internal enum FeatureKind
    {
        Option,
        Integer,
        Boolean,
        String,
        Bytes,
        DateTime,
        Dimension,
        ListOfStrings,
        ListOfOptions,
        ListOfValues,
        ListOfFeatures
    }

    /// <summary>
    /// The data model's feature definitions: the value kind of every feature that is not an option
    /// feature. They ship as the embedded resource FeatureKinds.txt, one "FEATURE_NAME Kind" a
    /// line; a feature that is not listed is an option feature. A data source may define a feature
    /// at run time with Define().
    /// </summary>
    internal static class FeatureCatalog
    {
        private static readonly object s_oLock = new object();
        private static Dictionary<FeatureEnum, FeatureKind> s_Kinds;

        private static Dictionary<FeatureEnum, FeatureKind> Kinds
        {
            get
            {
                lock (s_oLock)
                {
                    if (s_Kinds == null)
                    {
                        s_Kinds = Load();
                    }
                    return s_Kinds;
                }
            }
        }

        private static Dictionary<FeatureEnum, FeatureKind> Load()
        {
            Dictionary<FeatureEnum, FeatureKind> kinds = new Dictionary<FeatureEnum, FeatureKind>();
            using (Stream oStream = typeof(FeatureCatalog).Assembly.GetManifestResourceStream("CoreInterop.FeatureKinds.txt"))
            {
                if (oStream == null)
                {
                    return kinds;
                }
                using (StreamReader oReader = new StreamReader(oStream))
                {
                    string sLine;
                    while ((sLine = oReader.ReadLine()) != null)
                    {
                        string[] asParts = sLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        FeatureEnum eFeature;
                        FeatureKind eKind;
                        if (asParts.Length == 2 && !asParts[0].StartsWith("#")
                            && Enum.TryParse(asParts[0], out eFeature) && Enum.TryParse(asParts[1], out eKind))
                        {
                            kinds[eFeature] = eKind;
                        }
                    }
                }
            }
            return kinds;
        }

        public static FeatureKind KindOf(FeatureEnum eFeature)
        {
            FeatureKind eKind;
            return Kinds.TryGetValue(eFeature, out eKind) ? eKind : FeatureKind.Option;
        }

        public static void Define(FeatureEnum eFeature, FeatureKind eKind)
        {
            lock (s_oLock)
            {
                Kinds[eFeature] = eKind;
            }
        }

        public static FeatureRefClr.FeatureRefTypeClr RefTypeOf(FeatureKind eKind)
        {
            switch (eKind)
            {
                case FeatureKind.Integer: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_INTEGER_FEATURE;
                case FeatureKind.Boolean: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_BOOLEAN_FEATURE;
                case FeatureKind.String: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_STRING_FEATURE;
                case FeatureKind.Bytes: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_BYTES_FEATURE;
                case FeatureKind.DateTime: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_DATETIME_FEATURE;
                case FeatureKind.Dimension: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_DIMENSION_FEATURE;
                case FeatureKind.ListOfStrings:
                case FeatureKind.ListOfOptions:
                case FeatureKind.ListOfValues: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_LIST_OF_VALUES;
                case FeatureKind.ListOfFeatures: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_LIST_OF_FEATURES;
                default: return FeatureRefClr.FeatureRefTypeClr.FEATURE_REF_OPTION_FEATURE;
            }
        }

        public static bool IsList(FeatureKind eKind)
        {
            return eKind == FeatureKind.ListOfStrings || eKind == FeatureKind.ListOfOptions
                || eKind == FeatureKind.ListOfValues || eKind == FeatureKind.ListOfFeatures;
        }
    }
}
