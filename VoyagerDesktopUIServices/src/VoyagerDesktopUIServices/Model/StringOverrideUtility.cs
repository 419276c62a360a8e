/*
 * Looks up replacement display strings for printer features and values. The strings come from an
 * XML stream named ProductStringOverrides.xml, read from the printer extension context's driver
 * properties. The first lookup loads the document and flattens each override element into a
 * dictionary keyed by (context, keyword). Each lookup converts the enum to its string form, scans
 * the dictionary for matching keys and returns the first match's text, or null. If the stream
 * can't be opened or parsed, the document stays null and the next lookup tries the load again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Microsoft.Samples.Printing.PrinterExtension;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace VoyagerDesktopUIServices.Model
{
    public class StringOverrideUtility
    {
        private PrinterExtensionContext _context;
        private XDocument xDocStringOverrides;
        /// <summary>
        /// Context given to override elements without a context attribute; value lookups treat it
        /// as matching any feature.
        /// </summary>
        private const string ALL_CONTEXTS = "_all_";

        /// <summary>
        /// Key is (context, keyword) and value is the element text; a repeated pair makes Add throw
        /// while the dictionary is built.
        /// </summary>
        private Dictionary<Tuple<string, string>, string> stringOverridesDictionary = new Dictionary<Tuple<string, string>, string>();

        public StringOverrideUtility(PrinterExtensionContext context)
        {
            this._context = context;
        }

        /// <summary>
        /// An entry matches when its keyword equals the value's string and its context equals
        /// either the feature's string or "_all_". If both a feature-specific and a general entry
        /// exist, the one the dictionary enumerates first is returned.
        /// </summary>
        public string GetStringOverride(FeatureEnum feature, ValueEnum value)
        {
            if (xDocStringOverrides == null)
            {
                InitializeXmlDocument();

                if (xDocStringOverrides == null)
                {
                    return null;
                }
            }

            try
            {
                if (stringOverridesDictionary != null)
                {
                    string cpssFeature = FeatureIdClr.GetCpssStringFromFeatureEnum(feature);
                    string cpssValue = ValueIdClr.GetCpssStringFromValueEnum(value);
                    List<KeyValuePair<Tuple<String, String>, String>> results =
                            stringOverridesDictionary.Where(keyValuePair =>
                                keyValuePair.Key.Item2.Equals(cpssValue) &&
                                (keyValuePair.Key.Item1.Equals(cpssFeature) || keyValuePair.Key.Item1.Equals(ALL_CONTEXTS)))
                            .ToList();

                    if (results != null && results.Count > 0)
                        return results[0].Value;
                    else
                        return null;
                }
            }
            catch { }
            // Reached when the lookup throws; the exception is swallowed and treated as no
            // override.
            return null;
        }

        /// <summary>
        /// Compares only the keyword with the feature's string and ignores context, so an entry
        /// under any context, including "_all_", can match.
        /// </summary>
        public string GetStringOverride(FeatureEnum feature)
        {
            if (xDocStringOverrides == null)
            {
                InitializeXmlDocument();

                if (xDocStringOverrides == null)
                {
                    return null;
                }
            }

            try
            {
                if (stringOverridesDictionary != null)
                {
                    string cpssFeature = FeatureIdClr.GetCpssStringFromFeatureEnum(feature);
                    List<KeyValuePair<Tuple<String, String>, String>> results =
                            stringOverridesDictionary.Where(keyValuePair =>
                                keyValuePair.Key.Item2.Equals(cpssFeature))
                            .ToList();

                    if (results != null && results.Count > 0)
                        return results[0].Value;
                    else
                        return null;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// DTDs are ignored and no XmlResolver is set, so loading never fetches external resources.
        /// </summary>
        private void InitializeXmlDocument()
        {
            Stream stream = new MemoryStream();
            try
            {
                stream = _context.DriverProperties.GetReadStream("ProductStringOverrides.xml");

            }
            catch
            {
                // A missing or unreadable stream leaves the document null, so every later lookup
                // retries the load.
                return;
            }

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    xDocStringOverrides = XDocument.Load(reader);
                }
                if (xDocStringOverrides != null)
                {
                    CreateStringOverrideDictionary();
                }
            }
            catch { }
        }

        private void CreateStringOverrideDictionary()
        {
            foreach (var x in xDocStringOverrides.Root.Elements("override"))
            {
                string context = ALL_CONTEXTS;
                var attributeContext = x.Attribute("context");
                if (attributeContext != null)
                {
                    context = attributeContext.Value;
                }
                // A missing keyword attribute throws here; the exception is caught in
                // InitializeXmlDocument. The document stays loaded with only the entries added so
                // far, so no retry happens.
                string keyword = x.Attribute("keyword").Value;
                string value = x.Value;
                stringOverridesDictionary.Add(Tuple.Create(context, keyword), value);
            }
        }
    }
}
