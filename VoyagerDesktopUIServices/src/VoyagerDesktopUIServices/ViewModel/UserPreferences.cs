using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Per-user preferences of the settings screens for one printer model (the dialogs the user
    /// asked not to see again, the chosen image preview), kept in an XML file in the user's local
    /// application data. Each change is written at once.
    /// </summary>
    public class UserPreferences : IDisposable
    {
        private readonly string _filePath;
        private readonly XDocument _document;

        public UserPreferences(string productModelName)
        {
            string fileName = string.Join("_", (productModelName ?? "default").Split(Path.GetInvalidFileNameChars())) + ".xml";
            _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", "UserPreferences", fileName);
            try
            {
                _document = File.Exists(_filePath) ? XDocument.Load(_filePath) : null;
            }
            catch (Exception)
            {
                _document = null;
            }
            if (_document == null || _document.Root == null)
            {
                _document = new XDocument(new XElement("preferences"));
            }
        }

        public bool IsDialogHidden(string dialogId)
        {
            return _document.Root.Elements("hidden-dialog").Any(element => (string)element.Attribute("id") == dialogId);
        }

        public void SetDialogAsHidden(string dialogId)
        {
            if (!IsDialogHidden(dialogId))
            {
                _document.Root.Add(new XElement("hidden-dialog", new XAttribute("id", dialogId ?? "")));
                Save();
            }
        }

        /// <summary>
        /// Null until an index has been set.
        /// </summary>
        public int? GetImagePreviewIndex()
        {
            int index;
            XElement element = _document.Root.Element("image-preview-index");
            return element != null && int.TryParse(element.Value, out index) ? index : (int?)null;
        }

        public void SetImagePreviewIndex(int index)
        {
            _document.Root.SetElementValue("image-preview-index", index);
            Save();
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                _document.Save(_filePath);
            }
            catch (Exception e)
            {
                Obrefen.Printers.Extensions.Common.Utility.Logging.LogErr("Cannot save user preferences: " + e.Message);
            }
        }

        public void Dispose()
        {
        }
    }
}
