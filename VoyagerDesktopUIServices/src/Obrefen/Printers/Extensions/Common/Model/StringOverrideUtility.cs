/*
 * Looks up replacement display strings from an override XML that is read only once from the driver
 * property bag. The first call to either GetStringOverride overload triggers
 * InitializeXmlDocument. It parses the resource and flattens every override element into
 * stringOverridesDictionary, keyed by context, keyword and an optional installable-option
 * condition. The feature-and-value overload matches the value's CPSS string against the keyword
 * and accepts the feature's context or the catch-all context. It then asks
 * IsCheckedInstallableOptionAttributes whether the option condition holds. The feature-only
 * overload matches the feature's CPSS string against the keyword alone, and both return null when
 * no override applies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Obrefen.Printers.Extensions.Common.Model
{
    public class StringOverrideUtility
    {
        #region Private memebers

        /// <summary>
        /// Set before the first load attempt, so a missing or unparsable resource is tried only
        /// once per instance and later calls return null at once.
        /// </summary>
        private bool _isInitialized;

        private IPrinterPropertyBag _driverProperties;
        private XDocument xDocStringOverrides;

        /// <summary>
        /// Context recorded for overrides without a context attribute; such entries apply under any
        /// feature.
        /// </summary>
        private const string ALL_CONTEXTS = "_all_";

        /// <summary>
        /// Key is (context, keyword, installable-option feature, installable-option value); value
        /// is the override text. Filled only by CreateStringOverrideDictionary.
        /// </summary>
        private Dictionary<System.Tuple<string, string, string, string>, string> stringOverridesDictionary =
            new Dictionary<System.Tuple<string, string, string, string>, string>();


        #endregion

        #region Constructor
        public StringOverrideUtility(IPrinterPropertyBag driverProperties)
        {
            _driverProperties = driverProperties;
        }
        #endregion

        #region Public methods

        public string GetStringOverride(ObbeNo.DataModelIdsClr.FeatureEnum feature, ObbeNo.DataModelIdsClr.ValueEnum value, 
            IFeatureManagerProvider featureManagerProvider = null)
        {
            if (xDocStringOverrides == null )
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
                    string cpssFeature = CoreInterop.FeatureIdClr.GetCpssStringFromFeatureEnum(feature);
                    string cpssValue = CoreInterop.ValueIdClr.GetCpssStringFromValueEnum(value);

                    // When several entries pass, the first in the dictionary's enumeration order
                    // is returned; a feature-specific entry is not preferred over a catch-all one.
                    var featureFilter = (from keyValuePair in stringOverridesDictionary
                                        where keyValuePair.Key.Item2.Equals(cpssValue) &&
                                        (keyValuePair.Key.Item1.Equals(cpssFeature) || keyValuePair.Key.Item1.Equals(ALL_CONTEXTS)) &&
                                        IsCheckedInstallableOptionAttributes(keyValuePair.Key.Item3, keyValuePair.Key.Item4, featureManagerProvider)
                                          select keyValuePair).ToList(); 

                    if (featureFilter != null && featureFilter.Count > 0)
                    {
                        var overrideEntry = featureFilter[0];
                        return overrideEntry.Value;
                    }
                    else
                    {
                        return null;
                    }

                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to read string override dictionary!");
            }


            return null;
        }

        public string GetStringOverride(ObbeNo.DataModelIdsClr.FeatureEnum feature)
        {
            //check if Initialized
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
                    string cpssFeature = CoreInterop.FeatureIdClr.GetCpssStringFromFeatureEnum(feature);

                    // Matches the feature string against the keyword in any context, and skips the
                    // installable-option check entirely.
                    var featureFilter = (from keyValuePair in stringOverridesDictionary
                                        where keyValuePair.Key.Item2.Equals(cpssFeature) 
                                        select keyValuePair).ToList();

                    if (featureFilter != null && featureFilter.Count > 0)
                    {
                        var overrideEntry = featureFilter[0];
                        return overrideEntry.Value;
                    }
                    else
                    {
                        return null;
                    }

                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to read string override dictionary!");
            }


            return null;
        }



        public bool IsCheckedInstallableOptionAttributes(string sInstallableOptionfeature, string sInstallableOptionValue, IFeatureManagerProvider featureManagerProvider)
        {
            //accept if Installable Option Attributes are blank or optionFeatureManager is not there to check the IO
            if ((string.IsNullOrEmpty(sInstallableOptionfeature) && string.IsNullOrEmpty(sInstallableOptionValue))
                || featureManagerProvider == null)
            {
                return true;
            }

            try
            {
                // The feature attribute must hold two CPSS feature strings separated by a slash,
                // such as a/b, which become the two parts of the identifier; a string without a
                // slash throws here and, through the catch, counts as a match.
                CoreInterop.FeatureIdentifierClr featureReq = new CoreInterop.FeatureIdentifierClr(
                CoreInterop.FeatureIdClr.
                GetManagedFeatureEnumFromCpssString(sInstallableOptionfeature.Split('/')[0]),
                CoreInterop.FeatureIdClr.
                GetManagedFeatureEnumFromCpssString(sInstallableOptionfeature.Split('/')[1]));
                // If the provider does not support the option, compareValue stays empty, so the
                // entry passes only when its expected value is also empty.
                string compareValue = string.Empty;
                if (featureManagerProvider.IsSupported(featureReq))
                {
                   compareValue = CoreInterop.ValueIdClr.GetCpssStringFromValueEnum(
                       featureManagerProvider.GetOptionFeatureManager(featureReq).GetCurrentValue());
                }

                if (compareValue == sInstallableOptionValue)
                {
                    return true;
                }
            }
            catch
            {
                ObrefenDebug.Assert(false, "Unable to check string override for Installable options!");
                //As of now if optionFeatureManager has error accepting as true and returning
                return true;
            }

            return false;
        }

        #endregion

        #region XML getter

        private void InitializeXmlDocument()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;

            // Placeholder that the finally block closes when the property bag read throws.
            Stream streamStringOverrides = new MemoryStream();

            try
            {
                try
                {
                    streamStringOverrides = _driverProperties.GetReadStream("ProductStringOverrides.xml");
                }
                catch
                {
                    //file not present, not a supported use case
                    return;
                }

                
                try
                {
                    // If building the dictionary throws, for instance on a duplicate key or a
                    // missing keyword attribute, the entries added so far are kept and
                    // xDocStringOverrides stays set, so lookups use the partial dictionary.
                    xDocStringOverrides = XDocument.Load(streamStringOverrides);
                    if (xDocStringOverrides != null)
                    {
                        CreateStringOverrideDictionary();
                    }
                }
                catch
                {
                    return;
                }
                
            }
            finally
            {
                if (streamStringOverrides != null)
                {
                    streamStringOverrides.Close();
                    streamStringOverrides.Dispose();
                }
            }

        }

        private void CreateStringOverrideDictionary()
        {
            foreach (XElement stringOverride in xDocStringOverrides.Root.Elements("override"))
            {
                // Defaults are the catch-all context and an empty option condition, which
                // IsCheckedInstallableOptionAttributes always accepts.
                string featureAssociatedWithString = ALL_CONTEXTS;
                string sInstallableOptionFeature = string.Empty;
                string sInstallableOptionValue = string.Empty;

                XAttribute attribute = stringOverride.Attribute("context");
                if (attribute != null)
                {
                    featureAssociatedWithString = attribute.Value;
                }
                attribute = stringOverride.Attribute("installable-option-feature");
                if (attribute != null)
                {
                    sInstallableOptionFeature = attribute.Value;
                }
                attribute = stringOverride.Attribute("installable-option-value");
                if (attribute != null)
                {
                    sInstallableOptionValue = attribute.Value;
                }

                string keyword = stringOverride.Attribute("keyword").Value;
                // The override text is the element's concatenated text content.
                string stringValue = stringOverride.Value;

                // Add throws on a repeated (context, keyword, option feature, option value)
                // combination, which ends the build early.
                stringOverridesDictionary.Add(new Tuple<string, string, string, string>(featureAssociatedWithString, keyword, sInstallableOptionFeature, sInstallableOptionValue), stringValue);
            }
        }

        #endregion
    }
}
