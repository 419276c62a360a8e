/*
 * Loads an XML file of debug switches once, when the object is constructed, and answers lookups by
 * id. The bool and int getters parse the string getter's value. They return null when the switch
 * is absent, the file is missing or unreadable, or the text does not parse.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Read-only debug switches for support and development, from DebugSettings.xml in the
    /// user's local application data:
    ///   &lt;debug-settings&gt;&lt;setting id="..." value="..."/&gt;&lt;/debug-settings&gt;
    /// A switch that is not listed (or a missing file) reads as null.
    /// </summary>
    public class DebugPreferences : IDisposable
    {
        private readonly XDocument _document;

        public DebugPreferences()
        {
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", "DebugSettings.xml");
            try
            {
                // A missing file leaves the document null, so every getter returns null instead of
                // throwing.
                _document = File.Exists(filePath) ? XDocument.Load(filePath) : null;
            }
            catch (Exception)
            {
                // A load failure, such as malformed XML or no read access, is treated like a
                // missing file.
                _document = null;
            }
        }

        public bool? GetSettingBool(string settingId, object param = null)
        {
            bool value;
            string text = GetSettingString(settingId, param);
            // bool.TryParse accepts true or false in any letter case. Text such as "1" yields
            // null, not false.
            return text != null && bool.TryParse(text, out value) ? value : (bool?)null;
        }

        public string GetSettingString(string settingId, object param = null)
        {
            if (_document == null || _document.Root == null)
            {
                return null;
            }
            // The first setting with a matching id wins, so a later duplicate id is ignored. The
            // id comparison is ordinal and case-sensitive.
            XElement setting = _document.Root.Elements("setting").FirstOrDefault(element => (string)element.Attribute("id") == settingId);
            return setting == null ? null : (string)setting.Attribute("value");
        }

        public int? GetSettingInt(string settingId, object param = null)
        {
            int value;
            // A value out of int range, such as "3000000000", fails to parse and yields null.
            string text = GetSettingString(settingId, param);
            return text != null && int.TryParse(text, out value) ? value : (int?)null;
        }

        public void Dispose()
        {
        }
    }
}
