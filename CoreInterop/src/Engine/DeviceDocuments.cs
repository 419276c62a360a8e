using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The XML documents that carry settings as named attributes, one element an attribute:
    /// <list type="bullet">
    /// <item>XSDF, the printer's configuration as the printer query reports it (the device's
    /// attributes as child elements of the root, its installed options inside
    /// installable-options-actual-col, the query's own bookkeeping in _DriverPrivateAdditions_,
    /// which is not imported).</item>
    /// <item>XPIF, a job ticket: &lt;xpif&gt;&lt;job-template-attributes&gt; with one element a
    /// setting, its syntax in the syntax attribute.</item>
    /// </list>
    /// An attribute names its feature the way the printer does (installable-duplex-unit-actual is
    /// FEAT_DEV_INSTALLABLE_DUPLEX_UNIT, copies is FEAT_COPIES) or by the feature's own name; an
    /// option value is the value's own name or the printer's keyword for it (installed,
    /// not-installed, 3-trays), matched against the values the feature supports.
    /// </summary>
    internal static class DeviceDocuments
    {
        private const string DriverPrivateAdditions = "_DriverPrivateAdditions_";
        private const string XpifRoot = "xpif";
        private const string XpifJobTemplateAttributes = "job-template-attributes";

        #region Import

        /// <summary>
        /// Puts an XSDF document's attributes into the current settings. Attributes that name no
        /// feature are skipped; a value the feature does not allow is refused and the rest is
        /// still imported. False when the text is not XML or a value was refused. With
        /// fValidateCurrentSettings the current settings that their features no longer allow are
        /// then unspecified.
        /// </summary>
        public static bool ImportXsdf(DataModel oModel, string sXsdfXml, bool fValidateCurrentSettings)
        {
            XDocument oDocument = Parse(sXsdfXml);
            if (oDocument == null || oDocument.Root == null)
            {
                return false;
            }
            bool fAllTaken = ImportInTransaction(oModel, Leaves(oDocument.Root.Elements().Where(e => e.Name.LocalName != DriverPrivateAdditions)));
            if (fValidateCurrentSettings)
            {
                ValidateCurrentSettings(oModel);
            }
            return fAllTaken;
        }

        /// <summary>
        /// Puts an XPIF job ticket's settings into the current settings (as ImportXsdf).
        /// </summary>
        public static bool ImportXpif(DataModel oModel, string sXpifXml)
        {
            XDocument oDocument = Parse(sXpifXml);
            if (oDocument == null || oDocument.Root == null || oDocument.Root.Name.LocalName != XpifRoot)
            {
                return false;
            }
            return ImportInTransaction(oModel, Leaves(oDocument.Root.Elements().Where(e => e.Name.LocalName == XpifJobTemplateAttributes)));
        }

        private static XDocument Parse(string sXml)
        {
            try
            {
                return string.IsNullOrWhiteSpace(sXml) ? null : XDocument.Parse(sXml);
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// The elements that hold a value: those without child elements, found through the
        /// elements that group them.
        /// </summary>
        private static IEnumerable<XElement> Leaves(IEnumerable<XElement> elements)
        {
            foreach (XElement oElement in elements)
            {
                if (oElement.HasElements)
                {
                    foreach (XElement oLeaf in Leaves(oElement.Elements()))
                    {
                        yield return oLeaf;
                    }
                }
                else
                {
                    yield return oElement;
                }
            }
        }

        private static bool ImportInTransaction(DataModel oModel, IEnumerable<XElement> leaves)
        {
            bool fAllTaken = true;
            TransactionLog oTransaction = oModel.OpenTransaction(false);
            try
            {
                foreach (XElement oLeaf in leaves)
                {
                    FeatureEnum eFeature;
                    if (TryGetFeature(oLeaf.Name.LocalName, out eFeature))
                    {
                        fAllTaken &= Import(oModel, SettingPath.Of(eFeature), oLeaf.Value.Trim());
                    }
                }
            }
            finally
            {
                oModel.CloseTransaction(oTransaction, true);
            }
            return fAllTaken;
        }

        /// <summary>
        /// Stores one attribute's text as the feature's current value; false when the text is not
        /// a value of the feature's kind or the feature does not allow it.
        /// </summary>
        private static bool Import(DataModel oModel, SettingPath oPath, string sText)
        {
            object oValue;
            switch (oModel.KindOf(oPath))
            {
                case FeatureKind.Option:
                    ValueEnum eValue = MatchValue(oModel, oPath, sText);
                    if (eValue == ValueEnum.NIL_VALUE)
                    {
                        return false;
                    }
                    oValue = eValue;
                    break;
                case FeatureKind.Integer:
                    int iValue;
                    if (!int.TryParse(sText, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
                    {
                        return false;
                    }
                    oValue = iValue;
                    break;
                case FeatureKind.Boolean:
                    if (sText == "1" || string.Equals(sText, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        oValue = true;
                    }
                    else if (sText == "0" || string.Equals(sText, "false", StringComparison.OrdinalIgnoreCase))
                    {
                        oValue = false;
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case FeatureKind.String:
                    oValue = sText;
                    break;
                default:
                    // Values of other kinds are not carried as text.
                    return true;
            }
            return oModel.SetValue(SettingsLayer.Current, oPath, oValue);
        }

        /// <summary>
        /// Unspecifies the current settings that their features do not allow.
        /// </summary>
        public static void ValidateCurrentSettings(DataModel oModel)
        {
            TransactionLog oTransaction = oModel.OpenTransaction(false);
            try
            {
                foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, SettingPath.Empty))
                {
                    object oValue;
                    FeatureDecl oDecl = oModel.FindDecl(oPath);
                    if (oDecl != null && oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue) && oValue != null && !Allows(oDecl, oValue))
                    {
                        oModel.SetValue(SettingsLayer.Current, oPath, null);
                    }
                }
            }
            finally
            {
                oModel.CloseTransaction(oTransaction, true);
            }
        }

        private static bool Allows(FeatureDecl oDecl, object oValue)
        {
            try
            {
                return oDecl.Allows(oValue);
            }
            catch (InvalidCastException)
            {
                // A value of another kind than the declaration's.
                return false;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// The job's current settings as an XPIF job ticket: every value of a feature at the top of
        /// the current settings that is carried as text.
        /// </summary>
        public static XDocument ExportXpif(DataModel oModel)
        {
            XElement oAttributes = new XElement(XpifJobTemplateAttributes);
            foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, SettingPath.Empty))
            {
                object oValue;
                if (oPath.Count != 1 || oPath.IsInListOfValues || !oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue) || oValue == null)
                {
                    continue;
                }
                string sSyntax;
                string sText;
                if (oValue is ValueEnum)
                {
                    sSyntax = "keyword";
                    sText = ValueId.GetCpssString((ValueEnum)oValue);
                }
                else if (oValue is int)
                {
                    sSyntax = "integer";
                    sText = ((int)oValue).ToString(CultureInfo.InvariantCulture);
                }
                else if (oValue is bool)
                {
                    sSyntax = "boolean";
                    sText = (bool)oValue ? "true" : "false";
                }
                else if (oValue is string)
                {
                    sSyntax = "text";
                    sText = (string)oValue;
                }
                else
                {
                    continue;
                }
                oAttributes.Add(new XElement(AttributeName(oPath.Leaf), new XAttribute("syntax", sSyntax), sText));
            }
            return new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(XpifRoot, new XAttribute("version", "1.0"), oAttributes));
        }

        #endregion

        #region Names and values

        /// <summary>
        /// The printer's name of a feature: FEAT_COPIES is copies, FEAT_DEV_INSTALLABLE_DUPLEX_UNIT
        /// is installable-duplex-unit-actual; a feature without the FEAT_ prefix keeps its name.
        /// </summary>
        public static string AttributeName(FeatureEnum eFeature)
        {
            string sName = EnumNames<FeatureEnum>.Of(eFeature);
            if (sName.StartsWith("FEAT_DEV_INSTALLABLE_", StringComparison.Ordinal))
            {
                return sName.Substring("FEAT_DEV_".Length).ToLowerInvariant().Replace('_', '-') + "-actual";
            }
            if (sName.StartsWith("FEAT_", StringComparison.Ordinal) && !sName.StartsWith("FEAT_DEV_", StringComparison.Ordinal))
            {
                return sName.Substring("FEAT_".Length).ToLowerInvariant().Replace('_', '-');
            }
            return sName;
        }

        /// <summary>
        /// The feature an attribute names: its own name, or the printer's name of a device feature
        /// (FEAT_DEV_...) or of a job feature (FEAT_...), with or without -actual.
        /// </summary>
        public static bool TryGetFeature(string sAttribute, out FeatureEnum eFeature)
        {
            eFeature = 0;
            if (string.IsNullOrEmpty(sAttribute))
            {
                return false;
            }
            string sUpper = sAttribute.ToUpperInvariant().Replace('-', '_');
            string sWithoutActual = sUpper.EndsWith("_ACTUAL", StringComparison.Ordinal) ? sUpper.Substring(0, sUpper.Length - "_ACTUAL".Length) : sUpper;
            foreach (string sCandidate in new[] { sAttribute, "FEAT_DEV_" + sWithoutActual, "FEAT_DEV_" + sUpper, "FEAT_" + sWithoutActual, "FEAT_" + sUpper })
            {
                if (!char.IsDigit(sCandidate[0]) && Enum.TryParse(sCandidate, out eFeature) && Enum.IsDefined(typeof(FeatureEnum), eFeature))
                {
                    return true;
                }
            }
            eFeature = 0;
            return false;
        }

        /// <summary>
        /// The option value a text stands for. The value's own name is taken as it is; a printer
        /// keyword is matched against the values the feature supports: the value whose name ends
        /// in the keyword, else the one whose name holds the keyword's words in order (the shortest
        /// such name). A feature that declares no values takes a run-time value for a text that
        /// names none. NIL_VALUE when nothing matches.
        /// </summary>
        public static ValueEnum MatchValue(DataModel oModel, SettingPath oPath, string sText)
        {
            FeatureDecl oDecl = oModel.FindDecl(oPath);
            List<ValueEnum> supported = oDecl != null && oDecl.SupportedValues != null && oDecl.SupportedValues.Count > 0 && !oDecl.UserDefinable ? oDecl.SupportedValues : null;
            ValueEnum eNamed = ValueId.FromCpssString(sText, null, false);
            if (eNamed != ValueEnum.NIL_VALUE && (supported == null || supported.Contains(eNamed)))
            {
                return eNamed;
            }
            if (supported == null)
            {
                return string.IsNullOrEmpty(sText) ? ValueEnum.NIL_VALUE : ValueId.FromCpssString(sText, sText, true);
            }
            string[] words = Words(sText);
            if (words.Length == 0)
            {
                return ValueEnum.NIL_VALUE;
            }
            string sSuffix = "_" + string.Join("_", words);
            ValueEnum eMatch = Shortest(supported.Where(v => EnumNames<ValueEnum>.Of(v).EndsWith(sSuffix, StringComparison.Ordinal)));
            if (eMatch == ValueEnum.NIL_VALUE)
            {
                eMatch = Shortest(supported.Where(v => HoldsInOrder(Words(EnumNames<ValueEnum>.Of(v)), words)));
            }
            return eMatch;
        }

        private static string[] Words(string sText)
        {
            return (sText ?? "").ToUpperInvariant().Split(new[] { '_', '-', ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool HoldsInOrder(string[] name, string[] words)
        {
            int iNext = 0;
            foreach (string sWord in name)
            {
                if (iNext < words.Length && sWord == words[iNext])
                {
                    iNext++;
                }
            }
            return iNext == words.Length;
        }

        private static ValueEnum Shortest(IEnumerable<ValueEnum> values)
        {
            ValueEnum eBest = ValueEnum.NIL_VALUE;
            int iBestLength = int.MaxValue;
            foreach (ValueEnum eValue in values)
            {
                int iLength = EnumNames<ValueEnum>.Of(eValue).Length;
                if (iLength < iBestLength)
                {
                    eBest = eValue;
                    iBestLength = iLength;
                }
            }
            return eBest;
        }

        #endregion
    }
}
