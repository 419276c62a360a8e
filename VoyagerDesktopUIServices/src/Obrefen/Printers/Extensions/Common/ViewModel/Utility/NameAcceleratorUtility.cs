/*
 * Keeps most-recent-first lists of annotation names and saved-settings names for name suggestions.
 * Each list is stored in the user property bag as one newline-joined string. A list is loaded once
 * per type and cached in a dictionary. When reading the property throws, the list is seeded from
 * the annotation service or the saved-settings handler and written back. AddName puts a new name
 * in front and persists it. Persisting writes at most 15 names and drops the cache entry when the
 * list is longer, so the next read reloads the trimmed list.
 */
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class NameAcceleratorUtility
    {
        private const string ANNOTATION_NAMES_KEY     = "AnnotationNamesKey";
        private const string SAVED_SETTINGS_NAMES_KEY = "SavedSettingsNamesKey";

        /// <summary>
        /// Caps only what is written to the property bag; the cached list may briefly hold more
        /// until PersistNames evicts it.
        /// </summary>
        private const uint MAX_NAMES = 15;

        public enum AcceleratorType
        {
            ANNOTATION_NAME,
            SAVED_SETTINGS_NAME,
        }

        /// <summary>
        /// Maps each property key to the list handed out to callers, so GetAcceleratorList returns
        /// the cached instance itself and changes made to it by a caller change the cache.
        /// </summary>
        private Dictionary<string, List<string>> _nameAccelerators = new Dictionary<string, List<string>>();

        private IPrinterPropertyBag _userProperties;

        private IUIServices _uiServices;

        public NameAcceleratorUtility(IUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
        }

        public List<string> GetAcceleratorList(AcceleratorType type)
        {
            switch (type)
            {
                case AcceleratorType.ANNOTATION_NAME:
                    return GetAcceleratorsForAnnotationNames();
                case AcceleratorType.SAVED_SETTINGS_NAME:
                    return GetAcceleratorsForSavedSettingsNames();
                default:
                    // Any other enum value gets a new empty list that is not cached.
                    return new List<string>();
            }
        }

        public void AddName(AcceleratorType type, string name)
        {
            List<string> _accelerators = null;
            switch (type)
            {
                case AcceleratorType.ANNOTATION_NAME:
                    _accelerators = GetAcceleratorsForAnnotationNames();
                    // List.Contains on strings is an exact, case-sensitive match, so "Draft" and
                    // "draft" are kept as two entries.
                    if (_accelerators.Contains(name))
                    {
                        return;
                    }

                    // Inserting into the cached list means the fetch on the next line returns this
                    // same list with the new name at index 0. Example: with 15 names cached,
                    // adding "X" gives 16, PersistNames writes "X" plus the first 14, and because
                    // 16 > 15 it drops the cache so the next read loads those 15.
                    _accelerators.Insert(0, name);
                    PersistNames(ANNOTATION_NAMES_KEY, GetAcceleratorsForAnnotationNames());
                    return;

                case AcceleratorType.SAVED_SETTINGS_NAME:
                    _accelerators = GetAcceleratorsForSavedSettingsNames();
                    if (_accelerators.Contains(name))
                    {
                        return;
                    }

                    _accelerators.Insert(0, name);
                    PersistNames(SAVED_SETTINGS_NAMES_KEY, GetAcceleratorsForSavedSettingsNames());
                    return;

            }
        }

        private List<string> GetAcceleratorsForSavedSettingsNames()
        {
            List<string> names = null;

            if (_nameAccelerators.TryGetValue(SAVED_SETTINGS_NAMES_KEY, out names))
            {
                return names;
            }

            try
            {
                string wholeName = _userProperties.GetString(SAVED_SETTINGS_NAMES_KEY);
                names = new List<string>(wholeName.Split('\n'));
            }
            catch
            {
                names = _uiServices.GetSavedSettingsHandler().GetSavedSettingsNames();
                // The seeded names are written back so later loads read them from the property
                // bag.
                PersistNames(SAVED_SETTINGS_NAMES_KEY, names);
            }
            
            // Add is reached only after TryGetValue found no entry for this key, so it never meets
            // a duplicate key.
            _nameAccelerators.Add(SAVED_SETTINGS_NAMES_KEY, names);

            return names;
        }

        private List<string> GetAcceleratorsForAnnotationNames()
        {
            List<string> names = null;

            if (_nameAccelerators.TryGetValue(ANNOTATION_NAMES_KEY, out names))
            {
                return names;
            }

            try
            {
                string wholeName = _userProperties.GetString(ANNOTATION_NAMES_KEY);
                names = new List<string>(wholeName.Split('\n'));
            }
            catch
            {
                names = _uiServices.GetAnnotationService().GetAnnotationNames();
                PersistNames(ANNOTATION_NAMES_KEY, names);
            }

            _nameAccelerators.Add(ANNOTATION_NAMES_KEY, names);

            return names;
        }

        private void PersistNames(string key, List<string> names)
        {
            string wholeString = "";

            // Both bounds apply, so at most MAX_NAMES entries are joined even when the list is
            // longer.
            for (int i = 0; i < names.Count && i < MAX_NAMES; i++)
            {
                // The separator goes only between entries, so there is no trailing newline and
                // Split('\n') returns the same entries.
                if (wholeString.Length > 0)
                {
                    wholeString += '\n';
                }

                wholeString += names[i];
            }

            try
            {
                _userProperties.SetString(key, wholeString);
            }
            catch
            {
                //just in case the IPrinterPropertyBag isn't initialized and throws an exception
            }

            // The cache is evicted only when the list is over the cap; shorter lists stay cached
            // as they are.
            if (names.Count > MAX_NAMES)
            {
                _nameAccelerators.Remove(key);
            }
        }
    }
}
