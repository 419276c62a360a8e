/*
 * Decodes a Base64 block of 8-byte feature/value pairs into a dictionary sorted by feature and
 * keeps it behind a native handle. Callers read or overwrite single job-level values, then encode
 * the dictionary back to Base64. Destructor frees the handle and nulls the pointer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop
{
    /// <summary>
    /// The job's complete document settings as the print ticket carries them: a Base64 block of
    /// job-level option settings, each a feature id and a value id (two little-endian 32-bit
    /// integers).
    /// </summary>
    public partial class JobObrefenCompleteDocSettingsClr
    {
        public unsafe JobObrefenCompleteDocSettingsClr(string sBase64EncodedCompleteDocSettings)
        {
            SortedDictionary<FeatureEnum, ValueEnum> settings = new SortedDictionary<FeatureEnum, ValueEnum>();
            // A null string decodes as empty and yields no settings; a string that is not valid
            // Base64 throws FormatException.
            byte[] abSettings = Convert.FromBase64String(sBase64EncodedCompleteDocSettings ?? "");
            using (BinaryReader oReader = new BinaryReader(new MemoryStream(abSettings)))
            {
                // Only whole 8-byte pairs are read: 20 bytes give two pairs and the last 4 bytes
                // are ignored. A feature that appears twice keeps its later value.
                for (int i = 0; i + 8 <= abSettings.Length; i += 8)
                {
                    FeatureEnum eFeature = (FeatureEnum)oReader.ReadInt32();
                    settings[eFeature] = (ValueEnum)oReader.ReadInt32();
                }
            }
            m_pAttributeBytesIndexedList = NativeHandle.Create<AttributeBytesIndexedList>(settings);
        }

        private unsafe SortedDictionary<FeatureEnum, ValueEnum> Settings => NativeHandle.Get<SortedDictionary<FeatureEnum, ValueEnum>>(m_pAttributeBytesIndexedList);

        private unsafe void Destructor()
        {
            NativeHandle.Free(m_pAttributeBytesIndexedList);
            m_pAttributeBytesIndexedList = null;
        }

        public string GetBase64EncodedCompleteDocSettings()
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                using (BinaryWriter oWriter = new BinaryWriter(oStream))
                {
                    // The sorted dictionary yields pairs in ascending feature order, so the output
                    // is sorted. It may differ from the decoded bytes, which can repeat features
                    // or carry trailing bytes.
                    foreach (KeyValuePair<FeatureEnum, ValueEnum> oSetting in Settings)
                    {
                        oWriter.Write((int)oSetting.Key);
                        oWriter.Write((int)oSetting.Value);
                    }
                }
                return Convert.ToBase64String(oStream.ToArray());
            }
        }

        /// <summary>
        /// The job-level value of eFeature, or NIL_VALUE when the settings hold none.
        /// </summary>
        public ValueEnum GetJobLevelOptionValue(FeatureEnum eFeature)
        {
            ValueEnum eValue;
            return Settings.TryGetValue(eFeature, out eValue) ? eValue : ValueEnum.NIL_VALUE;
        }

        /// <summary>
        /// Adds the feature if it is absent, otherwise overwrites its value.
        /// </summary>
        public void SetJobLevelOptionValue(FeatureEnum eFeature, ValueEnum eValue)
        {
            Settings[eFeature] = eValue;
        }
    }
}
