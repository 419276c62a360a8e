/*
 * Resolves printer preview image names and image streams from an XML mapping read out of the
 * driver property bag. The first lookup that needs the mapping loads it into xmlMapping. While it
 * stays null, because the resource is missing or fails to parse, every later call tries to load it
 * again. Base images come from the base-mimics section and overlays from the tray-overlays and
 * output-overlays sections. In each section the first entry whose feature-value pairs agree with
 * the caller's current values, keyed by CPSS strings, is chosen. The chosen names are then passed
 * to the stream getters, which read the images from the same property bag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using Obrefen.Printers.Extensions.Common.Utility;

using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Obrefen.Printers.Extensions.Common.Model
{
    public class ProductMimicUtility
    {
        #region Private memebers

        /// <summary>
        /// Source of both the mapping XML and the image streams; every read goes through its
        /// GetReadStream.
        /// </summary>
        private IPrinterPropertyBag _driverProperties;
        /// <summary>
        /// Parsed mapping, null until a load succeeds; shared by every lookup method.
        /// </summary>
        private XDocument xmlMapping;

        #endregion

        #region Constructor
        public ProductMimicUtility(IPrinterPropertyBag driverProperties)
        {
            _driverProperties = driverProperties;
        }
        #endregion

        #region IProductMimicUtility Implementation

        /**
         * This method returns a mimic image name based on a dictionary of (key: Feature value: value).
         * All keys and values in the dictionary must be CPSS strings.
         **/
        public bool GetBaseMimicImageName(Dictionary<string, string> currentValues, out string sBaseMimic, out string sMimicOverlay, bool fRequireAllValues = true)
        {
            // Both outputs start empty so a caller sees empty names when no entry matches. The
            // return value only reports whether the mapping could be loaded: it is true even when
            // nothing matched or parsing threw inside the try.
            sMimicOverlay = "";
            sBaseMimic = "";

            if (xmlMapping == null)
            {
                InitializeXmlDocument();

                if (xmlMapping == null)
                {
                    return false;
                }
            }

            try
            {
                XElement eBaseMimics = xmlMapping.Root.Element("base-mimics");

                foreach (XElement eBaseMimic in eBaseMimics.Elements())
                {

                    // An entry's base attribute takes precedence over image when naming the base
                    // picture.
                    if (eBaseMimic.Attribute("base") != null)
                    {
                        sBaseMimic = eBaseMimic.Attribute("base").Value;
                    }
                    else
                    {
                        sBaseMimic = eBaseMimic.Attribute("image").Value;
                    }

                    // An overlay equal to the base name is dropped, so the same image is not
                    // reported twice.
                    if (eBaseMimic.Attribute("overlay") != null && (!sBaseMimic.Equals(eBaseMimic.Attribute("overlay").Value)))
                    {
                        sMimicOverlay = eBaseMimic.Attribute("overlay").Value;
                    }

                    // Entries are tried in document order and the first whose pairs all pass wins;
                    // an entry with no child pairs matches at once.
                    bool foundAll = true;

                    foreach (XElement eFeatureValuePair in eBaseMimic.Elements())
                    {

                        string mappingFeature = eFeatureValuePair.Attribute("feature").Value;
                        string mappingValue = eFeatureValuePair.Attribute("value").Value;

                        // A feature absent from currentValues reads as an empty string.
                        string currentFeatureValue = "";
                        //get current value from dictionary
                        List<KeyValuePair<string, string>> filteredValues = currentValues.Where(dictVal => dictVal.Key.Equals(mappingFeature)).ToList();                            

                        if (filteredValues.Count != 0)
                        {
                            currentFeatureValue = filteredValues[0].Value;
                        }

                        // Strict mode demands an exact match, so a missing feature fails unless
                        // the mapped value is itself empty. For example, a pair duplex=on with no
                        // duplex key fails here but passes in lenient mode below, where a missing
                        // feature counts as a wildcard and only a present, different value rejects
                        // the entry.
                        if (fRequireAllValues)
                        {
                            if (!(currentFeatureValue.Equals(mappingValue)))
                            {
                                foundAll = false;
                                break;
                            }
                        }
                        else
                        {
                            if (!(currentFeatureValue.Equals(mappingValue)) && !(currentFeatureValue == ""))
                            {
                                foundAll = false;
                                break;
                            }
                        }


                    }

                    if (foundAll)
                    {
                        break;
                    }
                    else
                    {
                        // Clear the candidate names so a rejected entry is not returned when no
                        // later entry matches.
                        sMimicOverlay = "";
                        sBaseMimic = "";
                    }
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to parse xml mapping for base mimic!");
            }

            return true;
        }


        public string GetTrayOverlayImageName(ObbeNo.DataModelIdsClr.ValueEnum tray, Dictionary<string, string> currentValues)
        {
            // The top tray never gets an overlay, so the lookup is skipped.
            if(tray == ObbeNo.DataModelIdsClr.ValueEnum.ENG_ID_TRAY_TOP)
            {
                return "";
            }
            string sTrayOverlayImage = "";
            string sCurrentInputTray = "";

            // A zero tray leaves the current tray empty, which matches only input-tray pairs whose
            // value is empty.
            if (tray != 0)
            {
                sCurrentInputTray = CoreInterop.ValueIdClr.GetCpssStringFromValueEnum(tray);
            }

            if (xmlMapping == null)
            {
                InitializeXmlDocument();

                if (xmlMapping == null)
                {
                    return sTrayOverlayImage;
                }
            }

            try
            {
                // A missing tray-overlays section throws inside the try, is asserted, and yields
                // an empty name.
                XElement eBaseMimics = xmlMapping.Root.Element("tray-overlays");

                foreach (XElement eBaseMimic in eBaseMimics.Elements())
                {
                    sTrayOverlayImage = eBaseMimic.Attribute("image").Value;
                    // Unlike the base lookup, a feature absent from currentValues never rejects an
                    // entry here; only a present value that differs does. The flags start true, so
                    // an entry with no input-tray pair accepts any tray.
                    Boolean found = true;
                    Boolean foundInputTray = true;
                    Boolean foundOtherFeatures = true;

                    foreach (XElement eFeatureValuePair in eBaseMimic.Elements())
                    {
                        string mappingFeature = eFeatureValuePair.Attribute("feature").Value;
                        string mappingValue = eFeatureValuePair.Attribute("value").Value;

                        if (mappingFeature.Equals("input-tray"))
                        {
                            if (!sCurrentInputTray.Equals(mappingValue))
                            {
                                foundInputTray = false;
                            }
                        }
                        else
                        {
                            //get current value from dictionary
                            List<KeyValuePair<string, string>> filteredValues = currentValues.Where(dictVal => dictVal.Key.Equals(mappingFeature)).ToList();

                            if (filteredValues.Count != 0)
                            {
                                if (!filteredValues[0].Value.Equals(mappingValue))
                                {
                                    foundOtherFeatures = false;
                                }
                            }
                        }
                    }

                    //if doesnt have additional feature-value preq in XML and doesnt have input-tray preq in XML
                    if (eBaseMimic.Elements().Count() == 1)
                    {
                        // With exactly one pair only the tray test counts, so a lone non-tray pair
                        // is ignored; with two or more, tray and other features must both pass.
                        // For example, pairs input-tray=A and color=mono match when the tray is A
                        // and color is mono or absent, but not when color is color. An entry with
                        // no pairs keeps found true and matches.
                        if (!foundInputTray)
                        {
                            found = false;							
                        }
                    }
                    else if (eBaseMimic.Elements().Count() > 1)
                    {
                        if (!foundInputTray || !foundOtherFeatures)
                        {
                            found = false;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                    else
                    {
                        // Reset so a rejected image name is not returned if the loop ends without
                        // a match.
                        sTrayOverlayImage = "";
                    }
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to parse xml mapping for tray overlay!");
            }

            return sTrayOverlayImage;
        }

        public string GetOutputBinOverlayImageName(ObbeNo.DataModelIdsClr.ValueEnum outputBin, Dictionary<string, string> currentValues)
        {
            // The automatic bin has no overlay, so the lookup is skipped.
            if (outputBin == ObbeNo.DataModelIdsClr.ValueEnum.ENG_ID_OUTPUT_BIN_AUTO)
            {
                return "";
            }

            string sOutputBinOverlayImage = "";
            string sCurrentOutputBin = "";

            if (outputBin != 0)
            {
                sCurrentOutputBin = CoreInterop.ValueIdClr.GetCpssStringFromValueEnum(outputBin);
            }

            if (xmlMapping == null)
            {
                InitializeXmlDocument();

                if (xmlMapping == null)
                {
                    return sOutputBinOverlayImage;
                }
            }

            try
            {
                XElement eBaseMimics = xmlMapping.Root.Element("output-overlays");
                // Unlike the tray section, a missing output-overlays section returns an empty name
                // directly rather than going through the catch.
                if(eBaseMimics == null)
                {
                    return "";
                }

                foreach (XElement eBaseMimic in eBaseMimics.Elements())
                {
                    // Matching follows the tray overlay rules, with output-bin taking the place of
                    // input-tray.
                    sOutputBinOverlayImage = eBaseMimic.Attribute("image").Value;
                    Boolean found = true;
                    Boolean foundOutputBin = true;
                    Boolean foundOtherFeatures = true;

                    foreach (XElement eFeatureValuePair in eBaseMimic.Elements())
                    {
                        string mappingFeature = eFeatureValuePair.Attribute("feature").Value;
                        string mappingValue = eFeatureValuePair.Attribute("value").Value;

                        if (mappingFeature.Equals("output-bin"))
                        {
                            if (!sCurrentOutputBin.Equals(mappingValue))
                            {
                                foundOutputBin = false;
                            }
                        }
                        else
                        {
                            //get current value from dictionary
                            List<KeyValuePair<string, string>> filteredValues = currentValues.Where(dictVal => dictVal.Key.Equals(mappingFeature)).ToList();

                            if (filteredValues.Count != 0)
                            {
                                if (!filteredValues[0].Value.Equals(mappingValue))
                                {
                                    foundOtherFeatures = false;
                                }
                            }
                        }
                    }

                    //if doesnt have additional feature-value preq in XML and doesnt have output-bin preq in XML
                    if (eBaseMimic.Elements().Count() == 1)
                    {
                        if (!foundOutputBin)
                        {
                            found = false;
                        }
                    }
                    else if (eBaseMimic.Elements().Count() > 1)
                    {
                        if (!foundOutputBin || !foundOtherFeatures)
                        {
                            found = false;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                    else
                    {
                        sOutputBinOverlayImage = "";
                    }
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to parse xml mapping for output bin overlay!");
            }

            return sOutputBinOverlayImage;
        }

        //return stream for the base mimic image
        public Stream GetBaseMimicStream(string imageName)
        {
            // Any failure to read the image yields null without an assert, and the name is passed
            // on unchecked, empty included.
            Stream streamMimic = null;

            try
            {
                streamMimic = _driverProperties.GetReadStream(imageName);
            }
            catch {}

            return streamMimic;
        }

        public Stream GetTrayOverlayStream(string trayOverlayName)
        {
            // A null or empty name means no overlay was chosen, so the property bag is not
            // queried.
            if (trayOverlayName == null || trayOverlayName.Equals(""))
            {
                return null;
            }

            Stream streamOverlay = null;

            try
            {
                streamOverlay = _driverProperties.GetReadStream(trayOverlayName);
            }
            catch {
                ObrefenDebug.Assert(false, "Unable to find tray overlay image: " + trayOverlayName);
            }

            return streamOverlay;
        }

        public Stream GetOutputBinOverlayStream(string outputBinOverlayName)
        {
            // Same contract as the tray overlay getter: no name gives null, and a failed read is
            // asserted and gives null.
            if (outputBinOverlayName == null || outputBinOverlayName.Equals(""))
            {
                return null;
            }

            Stream streamOverlay = null;

            try
            {
                streamOverlay = _driverProperties.GetReadStream(outputBinOverlayName);
            }
            catch {
                ObrefenDebug.Assert(false, "Unable to find output bin overlay image: " + outputBinOverlayName);
            }

            return streamOverlay;
        }

        //returns a list of all features depended on
        public List<string> GetMimicFeatureSuperset()
        {
            // Collects each feature name used by base-mimic entries, once each, in order of first
            // appearance; an unloadable mapping yields an empty list.
            List<string> mimicSuperSet = new List<string>();

            if (xmlMapping == null)
            {
                InitializeXmlDocument();

                if (xmlMapping == null)
                {
                    return mimicSuperSet;
                }
            }

            // Only elements named base-mimic and feature-value-pair are read here, while
            // GetBaseMimicImageName walks every child regardless of name. There is no try block,
            // so a missing base-mimics section or feature attribute throws to the caller.
            IEnumerable<XElement> requirementElements = xmlMapping.Root.Element("base-mimics").Elements("base-mimic");

            foreach (XElement requirementElement in requirementElements)
            {
                IEnumerable<XElement> featureValueElements = requirementElement.Elements("feature-value-pair");

                foreach (XElement featureValueElement in featureValueElements)
                {
                    string featureName = featureValueElement.Attribute("feature").Value;

                    if (!mimicSuperSet.Contains(featureName))
                    {
                        mimicSuperSet.Add(featureName);
                    }
                }
            }

            

            return mimicSuperSet;
        }

        #endregion

        #region XML getter

        private void InitializeXmlDocument()
        {
            // Placeholder so the finally block has something to close; it is replaced when the
            // property bag returns the resource.
            Stream streamMapping = new MemoryStream();

            try
            {
                try
                {
                    // A read failure is treated as an absent resource; returning leaves xmlMapping
                    // null, so the next lookup tries again.
                    streamMapping = _driverProperties.GetReadStream("ProductMimicMapping.xml");
                }
                catch
                {
                    //file not present
                    return;
                }

                try
                {
                    xmlMapping = XDocument.Load(streamMapping);
                }
                catch
                {
                    // A parse failure also leaves xmlMapping null, so later lookups retry the
                    // load.
                    ObrefenDebug.Assert(false, "Unable to load xml mapping file!");
                }
            }
            finally
            {
                // Runs on every path, including the early return, closing either the placeholder
                // or the resource stream after XDocument.Load has read it.
                if (streamMapping != null)
                {
                    streamMapping.Close();
                    streamMapping.Dispose();
                }
            }

        }

        #endregion
    }
}
