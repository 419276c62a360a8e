using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The driver property bag data source: the features the driver's capabilities file
    /// (Product.xcp in the driver property bag, as 002's GlobalPrintDriverModelManager reads it)
    /// lists under capabilities-attributes, one &lt;attribute&gt;-supported element a feature:
    /// <list type="bullet">
    /// <item>the attribute names its feature the printer's way (staple is FEAT_STAPLE, see
    /// DeviceDocuments.TryGetFeature) or by the feature's own name;</item>
    /// <item>an option feature lists its values, one &lt;value&gt; each, by the value's own name,
    /// the first the default;</item>
    /// <item>an integer feature gives its range, a string or bytes feature the range of its
    /// length, as &lt;lower-bound&gt; and &lt;upper-bound&gt;; an integer starts at its lower bound, a
    /// string empty, a boolean false, unless it is held by another feature (a collection's or a
    /// list item's value is the job's);</item>
    /// <item>a feature that holds others (a collection, a list's items) holds their
    /// -supported elements.</item>
    /// </list>
    /// The value kind is the engine's (FeatureKinds.txt). These starting values are defaults, not
    /// current values: a feature that no source gives a current value (the job's ticket, the
    /// user, the queue's configuration) has its default once the model is made (Instantiate).
    /// The data set that ignores the driver's capabilities (IGNORE_XCAP_AND_CONSTRAINTS_IN_DRIVER_PROPERTY_BAG) declares nothing. The installable options
    /// (installable-options-actual-col-context) are the queue property bag source's. The job's
    /// values of the features declared (the model's JobFeatures) travel in the print ticket
    /// (PrintTicketSource).
    /// </summary>
    internal sealed class DriverPropertyBagSource : EngineDataSource
    {
        private const string XcapFile = "Product.xcp";
        private const string Supported = "-supported";

        private readonly IPrinterPropertyBag m_oDriverPropertyBag;
        private readonly bool m_fImportXcap;

        public DriverPropertyBagSource(IPrinterPropertyBag oDriverPropertyBag, bool fImportXcap)
        {
            m_oDriverPropertyBag = oDriverPropertyBag;
            m_fImportXcap = fImportXcap;
        }

        public override void IntegrateSourceData()
        {
            XElement oAttributes = m_fImportXcap ? ReadXcap()?.Root?.Element("capabilities-attributes") : null;
            if (oAttributes != null)
            {
                Declare(SettingPath.Empty, oAttributes);
            }
        }

        /// <summary>
        /// The driver's capabilities file, or null when the bag holds none (or not as XML).
        /// </summary>
        private XDocument ReadXcap()
        {
            try
            {
                using (Stream oStream = m_oDriverPropertyBag.GetReadStream(XcapFile))
                {
                    return XDocument.Load(oStream);
                }
            }
            catch (Exception)
            {
                // The bag has no such file (each host reports that its own way) or it is not XML.
                return null;
            }
        }

        private void Declare(SettingPath oContext, XElement oParent)
        {
            foreach (XElement oElement in oParent.Elements().Where(e => e.Name.LocalName.EndsWith(Supported, StringComparison.Ordinal)))
            {
                string sAttribute = oElement.Name.LocalName.Substring(0, oElement.Name.LocalName.Length - Supported.Length);
                FeatureEnum eFeature;
                if (!DeviceDocuments.TryGetFeature(sAttribute, out eFeature))
                {
                    continue;
                }
                SettingPath oPath = oContext.Append(eFeature);
                DeclareFeature(oPath, oElement);
                Declare(oPath, oElement);
            }
        }

        private void DeclareFeature(SettingPath oPath, XElement oElement)
        {
            FeatureKind eKind = FeatureCatalog.KindOf(oPath.Leaf);
            List<ValueEnum> values = oElement.Elements("value").Select(v => ValueId.FromCpssString(v.Value.Trim(), v.Value.Trim(), true)).Distinct().ToList();
            Model.AddFeatureAsSupported(oPath, false, eKind == FeatureKind.Option && values.Count > 0 ? values : null);
            Model.JobFeatures.Add(oPath);
            Tuple<int, int> oRange = Range(oElement);
            if (oRange != null && (eKind == FeatureKind.Integer || eKind == FeatureKind.String || eKind == FeatureKind.Bytes))
            {
                Model.ChangeDecl(oPath, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.Range, (d, v) => d.Range = v, oRange);
            }
            object oDefault;
            switch (eKind)
            {
                case FeatureKind.Option: oDefault = values.Count > 0 ? (object)values[0] : null; break;
                case FeatureKind.Integer: oDefault = oRange != null ? oRange.Item1 : 0; break;
                case FeatureKind.String: oDefault = ""; break;
                case FeatureKind.Boolean: oDefault = false; break;
                default: oDefault = null; break;
            }
            if (oDefault == null || (eKind != FeatureKind.Option && oPath.HasParentContext))
            {
                return;
            }
            Model.SetValue(SettingsLayer.FactoryDefault, oPath, oDefault);
        }

        private static Tuple<int, int> Range(XElement oElement)
        {
            int iLower;
            int iUpper;
            return int.TryParse((string)oElement.Element("lower-bound"), NumberStyles.Integer, CultureInfo.InvariantCulture, out iLower)
                && int.TryParse((string)oElement.Element("upper-bound"), NumberStyles.Integer, CultureInfo.InvariantCulture, out iUpper)
                ? Tuple.Create(iLower, iUpper) : null;
        }
    }
}
