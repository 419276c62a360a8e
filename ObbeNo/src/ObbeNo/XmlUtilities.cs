/*
 * Parses UTF-8 XML, swaps element text that matches requested values, and writes it back through
 * Utf8StringWriter so the declaration names utf-8. A second helper re-saves XML with indentation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;

namespace ObbeNo
{
    public class XmlUtilities
    {
        public static Byte[] ReplaceValuesInXml(Byte[] bbOriginalXml, List<Tuple<string, string>> listStringReplacementRequests)
        {
            string sOriginalXml = Encoding.UTF8.GetString(bbOriginalXml);

            XDocument xmlDoc = XDocument.Parse(sOriginalXml);

            bool bIsReplacementMade = false;
            foreach(Tuple<string, string> tupleStringReplacementRequest in listStringReplacementRequests)
            {
                // Matches on each element's full text value, which includes the text of nested
                // descendants. SetValue then replaces that element's content with the new text.
                var query = from element in
                                xmlDoc.Descendants()
                            where
                                element.Value == tupleStringReplacementRequest.Item1
                            select element;
                foreach (XElement element in query)
                {
                    element.SetValue(tupleStringReplacementRequest.Item2);
                    bIsReplacementMade = true;
                }
            }

            // With no match, the input bytes come back untouched, so the document is not
            // reformatted.
            if (bIsReplacementMade)
            {
                StringWriter sw = new Utf8StringWriter();
                xmlDoc.Save(sw, SaveOptions.None);

                // GetBytes emits no byte-order mark.
                Byte[] bbReplacedXmlUtf8 = Encoding.UTF8.GetBytes(sw.ToString());

                return bbReplacedXmlUtf8;
            }

            return bbOriginalXml;
        }

        public static string GetPrettyPrintedXml(string sOriginalXml)
        {
            StringWriter sw = new Utf8StringWriter();
            XDocument xmlDoc = new XDocument();
            xmlDoc = XDocument.Parse(sOriginalXml);
            // SaveOptions.None indents the output, which gives the pretty-printed form.
            xmlDoc.Save(sw, SaveOptions.None);

            return sw.ToString();
        }
    }
}
