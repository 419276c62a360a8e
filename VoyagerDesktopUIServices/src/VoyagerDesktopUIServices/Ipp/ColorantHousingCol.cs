/*
 * Collects a printer's colorant levels, names and types as three lists of ready-made XML elements,
 * then joins them by index into one colorant-housing-col fragment. The lists are positional: entry
 * i of each list goes into the i-th collection value, so all three must be filled in the same
 * marker order. AddMarkerNamesList reads the color flag when it runs, so GetIsColorSupported has
 * to be called before names are added. Null or empty inputs are skipped, which shifts later
 * entries of that list against the other two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Ipp
{
    public class ColorantHousingCol
    {
        /// <summary>
        /// Each list holds formatted XML element strings, not raw values; index i across the three
        /// lists describes one marker.
        /// </summary>
        List<string> markerLevelsList;
        List<string> markerNamesList;
        List<string> markerTypesList;
              
        /// <summary>
        /// Defaults to false, so until GetIsColorSupported sets it, names are normalized by the
        /// single-colorant rule below.
        /// </summary>
        bool isColorSupported;


        // Constructor
        public ColorantHousingCol()
        {
            markerLevelsList = new List<string>();
            markerNamesList = new List<string>();
            markerTypesList = new List<string>();
        }

        public void AddMarkerLevelsList(string level)
        {
            try
            {
                if (!string.IsNullOrEmpty(level))
                {
                    // For example, level "80" becomes <colorant-level
                    // syntax="integer">80</colorant-level>; the text is inserted as given.
                    string marker_levelTags = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "colorant-level", level);
                    markerLevelsList.Add(marker_levelTags);
                }
            }
            catch(Exception)
            {
                throw;
            }            
        }        
        public void AddMarkerNamesList(string name)
        {
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    // The checks are case-sensitive and run in order, so a name containing both
                    // "Black" and "Cyan" becomes "black". A name matching none of the four is kept
                    // unchanged.
                    if (isColorSupported)
                    {
                        if (name.Contains("Black"))
                        {
                            name = "black";
                        }
                        else if (name.Contains("Cyan"))
                        {
                            name = "cyan";
                        }
                        else if (name.Contains("Magenta"))
                        {
                            name = "magenta";
                        }
                        else if (name.Contains("Yellow"))
                        {
                            name = "yellow";
                        }
                    }
                    else
                    {
                        //Added the below code for Mono printers where the device is rendering string color 
                        //as monochrome and the APP is giving the timeblock table as Black n White
                        //The below code might need to change if Mono printer has a consumable is of different color 
                        //other than Black
                        if (name.Contains("Black"))
                        {
                            name = "black";
                        }
                    }
                    // For example, "Cyan Cartridge" on a color printer gives <colorant
                    // syntax="keyword">cyan</colorant>.
                    string marker_nameTags = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "colorant", name);
                    markerNamesList.Add(marker_nameTags);
                }
            }
            catch (Exception)
            {
                throw;
            }            
        }

        public void AddMarkerTypesList(string type)
        {
            try
            {
                if (!string.IsNullOrEmpty(type))
                {
                    string marker_typesTags = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "colorant-type", type);
                    markerTypesList.Add(marker_typesTags);
                }
            }
            catch (Exception)
            {
                throw;
            }            
        }   


        /// <summary>
        /// Only stores the flag. Names already added keep the form they were given when they were
        /// added.
        /// </summary>
        public void GetIsColorSupported(bool IsColorSupported)
        {

            this.isColorSupported = IsColorSupported;
            return;
        }

        /// <summary>
        /// count sets how many value collections are written. A list shorter than count just leaves
        /// its element out of the later collections. Example: count 2, one level and two names
        /// gives a first value with level and name and a second value with only a name. A count of
        /// 0 gives an empty set.
        /// </summary>
        public string ConstructColorantHousingColXmlTags(int count)
        {
            string colXmlTagString = string.Empty;
            int i = 0;
            try
            {
                colXmlTagString = "<colorant-housing-col syntax=\"1setOf\">";
               


                for (; i < count; i++)
                {
                    colXmlTagString += "<value syntax=\"collection\">";                    

                    // The index check is needed because the lists can differ in length, since each
                    // Add method skips empty input on its own.
                    if (markerLevelsList.Count > 0 && i < markerLevelsList.Count && !string.IsNullOrEmpty(markerLevelsList[i].ToString()))
                    {
                        colXmlTagString += markerLevelsList[i].ToString();
                    }
                    if (markerNamesList.Count > 0 && i < markerNamesList.Count && !string.IsNullOrEmpty(markerNamesList[i].ToString()))
                    {
                        colXmlTagString += markerNamesList[i].ToString();
                    }
                    if (markerTypesList.Count > 0 && i < markerTypesList.Count && !string.IsNullOrEmpty(markerTypesList[i].ToString()))
                    {
                        colXmlTagString += markerTypesList[i].ToString();
                    }
                    colXmlTagString += "</value>";
                }
                colXmlTagString += "</colorant-housing-col>";
            }
            catch (Exception err)
            {
                string message = "Unable to construct colorant hounsing col xml tags : " + err.Message + err.StackTrace;
                Logging.LogErr(message);
                // The error is logged and then rethrown, so the caller still sees the exception.
                throw;
            }
            return colXmlTagString;
        }
    }
}
