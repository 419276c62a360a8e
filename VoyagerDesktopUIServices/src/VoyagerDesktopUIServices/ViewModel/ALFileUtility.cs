using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// The adaptive-learning record of the user's jobs, kept in an XML file in the user's local
    /// application data. A job is described by its settings that differ from the defaults (feature
    /// id to value). The record holds the jobs seen (tracking data, with how often each was seen),
    /// the suggestions the user declined and the settings the user saved as presets:
    ///   &lt;adaptive-learning&gt;
    ///     &lt;tracking&gt;&lt;settings occurrence="2"&gt;&lt;feature id="17" value="..."/&gt;...&lt;/settings&gt;&lt;/tracking&gt;
    ///     &lt;declined&gt;&lt;settings reason="..."&gt;...&lt;/settings&gt;&lt;/declined&gt;
    ///     &lt;saved&gt;&lt;settings suggested="false" occurrence="0"&gt;...&lt;/settings&gt;&lt;/saved&gt;
    ///   &lt;/adaptive-learning&gt;
    /// Changes stay in memory until WriteIntoPersistentFile.
    /// </summary>
    public class ALFileUtility
    {
        private const string TRACKING = "tracking";
        private const string DECLINED = "declined";
        private const string SAVED = "saved";

        private readonly string _filePath;
        private XDocument _document;
        private bool _modifiedAfterRead;

        public ALFileUtility()
        {
            _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", "AdaptiveLearning.xml");
            _document = NewDocument();
        }

        /// <summary>
        /// Reads the record; a missing or unreadable file starts an empty one. Returns whether the
        /// file was read.
        /// </summary>
        public bool ReadPersistentFileAndRunRepeatedJobAlgorithm()
        {
            bool read = false;
            try
            {
                if (File.Exists(_filePath))
                {
                    XDocument document = XDocument.Load(_filePath);
                    if (document.Root != null && document.Root.Name == "adaptive-learning")
                    {
                        _document = document;
                        read = true;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.LogErr("Cannot read the adaptive learning record: " + e.Message);
            }
            foreach (string section in new[] { TRACKING, DECLINED, SAVED })
            {
                if (_document.Root.Element(section) == null)
                {
                    _document.Root.Add(new XElement(section));
                }
            }
            _modifiedAfterRead = false;
            return read;
        }

        public bool DoesPersistentTrackingDeclinedDataModifiedAfterRead()
        {
            return _modifiedAfterRead;
        }

        public void WriteIntoPersistentFile()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                _document.Save(_filePath);
                _modifiedAfterRead = false;
            }
            catch (Exception e)
            {
                Logging.LogErr("Cannot write the adaptive learning record: " + e.Message);
            }
        }

        /// <summary>
        /// True when the job's settings were declined or saved before.
        /// </summary>
        public bool DoesGivenFeatureDictionaryExistsInDeclinedOrSavedData(ref SortedDictionary<int, string> features)
        {
            return Find(DECLINED, features) != null || Find(SAVED, features) != null;
        }

        public bool DoesGivenFeatureDictionaryExistsInSavedData(ref SortedDictionary<int, string> features)
        {
            return Find(SAVED, features) != null;
        }

        /// <summary>
        /// True when the job was seen before; occurrence is then how often.
        /// </summary>
        public bool DoesGivenFeatureDictionaryExistsInALTrackingData(ref SortedDictionary<int, string> features, ref int occurrence)
        {
            XElement settings = Find(TRACKING, features);
            if (settings == null)
            {
                return false;
            }
            occurrence = (int?)settings.Attribute("occurrence") ?? 0;
            return true;
        }

        /// <summary>
        /// Counts one more occurrence of the job.
        /// </summary>
        public void Add2TrackingData(ref SortedDictionary<int, string> features)
        {
            XElement settings = Find(TRACKING, features);
            if (settings == null)
            {
                settings = CreateSettings(features);
                settings.SetAttributeValue("occurrence", 0);
                Section(TRACKING).Add(settings);
            }
            settings.SetAttributeValue("occurrence", ((int?)settings.Attribute("occurrence") ?? 0) + 1);
            _modifiedAfterRead = true;
        }

        public void RemoveFromTrackingData(ref SortedDictionary<int, string> features)
        {
            XElement settings = Find(TRACKING, features);
            if (settings != null)
            {
                settings.Remove();
                _modifiedAfterRead = true;
            }
        }

        public void ClearTrackingData()
        {
            Section(TRACKING).RemoveNodes();
            _modifiedAfterRead = true;
        }

        /// <summary>
        /// Records that the user declined the suggestion for the job, and why.
        /// </summary>
        public void Add2DeclineData(ref SortedDictionary<int, string> features, string reason)
        {
            if (Find(DECLINED, features) == null)
            {
                XElement settings = CreateSettings(features);
                settings.SetAttributeValue("reason", reason);
                Section(DECLINED).Add(settings);
                _modifiedAfterRead = true;
            }
        }

        /// <summary>
        /// Records that the user saved the job's settings as a preset (from a suggestion or not).
        /// </summary>
        public void Add2SavedData(ref SortedDictionary<int, string> features, bool suggested, int occurrence)
        {
            if (Find(SAVED, features) == null)
            {
                XElement settings = CreateSettings(features);
                settings.SetAttributeValue("suggested", suggested);
                settings.SetAttributeValue("occurrence", occurrence);
                Section(SAVED).Add(settings);
                _modifiedAfterRead = true;
            }
        }

        /// <summary>
        /// The features adaptive learning looks at (ALFeatureData.xml beside the program:
        /// &lt;features&gt;&lt;feature&gt;...&lt;/feature&gt;&lt;/features&gt;); none when the file is missing.
        /// </summary>
        protected XDocument GetALFeatureXMLdata()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ALFeatureData.xml");
            try
            {
                if (File.Exists(path))
                {
                    return XDocument.Load(path);
                }
            }
            catch (Exception e)
            {
                Logging.LogErr("Cannot read the adaptive learning features: " + e.Message);
            }
            return new XDocument(new XElement("features"));
        }

        private static XDocument NewDocument()
        {
            return new XDocument(new XElement("adaptive-learning", new XElement(TRACKING), new XElement(DECLINED), new XElement(SAVED)));
        }

        private XElement Section(string name)
        {
            XElement section = _document.Root.Element(name);
            if (section == null)
            {
                section = new XElement(name);
                _document.Root.Add(section);
            }
            return section;
        }

        private XElement Find(string section, SortedDictionary<int, string> features)
        {
            return Section(section).Elements("settings").FirstOrDefault(settings => Matches(settings, features));
        }

        private static bool Matches(XElement settings, SortedDictionary<int, string> features)
        {
            List<XElement> stored = settings.Elements("feature").ToList();
            if (stored.Count != features.Count)
            {
                return false;
            }
            foreach (XElement feature in stored)
            {
                string value;
                if (!features.TryGetValue((int?)feature.Attribute("id") ?? -1, out value) || value != (string)feature.Attribute("value"))
                {
                    return false;
                }
            }
            return true;
        }

        private static XElement CreateSettings(SortedDictionary<int, string> features)
        {
            return new XElement("settings", features.Select(feature =>
                new XElement("feature", new XAttribute("id", feature.Key), new XAttribute("value", feature.Value ?? ""))));
        }
    }
}
