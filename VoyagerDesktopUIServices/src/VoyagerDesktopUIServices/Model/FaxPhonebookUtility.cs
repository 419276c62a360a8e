using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Model
{
    /// <summary>
    /// This is a tool class that is used to read in a fax phonebook from an old binary fax phone-
    /// book file and import it into the new XML-based phonebook file format.  This class should be 
    /// removed at some point once a majority of our users have had a chance to install the new 
    /// modern software and import in their old fax phonebook.
    /// </summary>
    public class FaxPhonebookUtility
    {
        #region protected structures ...

        /// <summary>
        /// Phonebook header constants
        /// </summary>
        struct PBHeader
        {
            public UInt16 id;
            public byte MajorVersion;
            public byte MinorVersion;
            public UInt16 entries;
            public UInt16 FreeBytes;   // space available in phonebook for adding new entries
            public UInt16 fields;       // number of fields to be displayed for each entry
            
            private string[] FieldNames;

            /// <summary>
            /// Reads fixed-width fields. The strings are 10 names of 15 UTF-16 chars each, so the
            /// header is 10 + 300 = 310 bytes.
            /// </summary>
            public static PBHeader ReadFrom(BinaryReader br)
            {
                PBHeader pbHeader = new PBHeader();

                pbHeader.id = br.ReadUInt16();
                pbHeader.MajorVersion = br.ReadByte();
                pbHeader.MinorVersion = br.ReadByte();
                pbHeader.entries = br.ReadUInt16();
                pbHeader.FreeBytes = br.ReadUInt16();
                pbHeader.fields = br.ReadUInt16();
                pbHeader.FieldNames = new string[10];

                for (int i = 0; i < 10; i++)
                {
                    pbHeader.FieldNames[i] = br.ReadString(15);
                }

                return pbHeader;
            }
        }

        /// <summary>
        /// Phonebook entry definition
        /// </summary>
        struct PBEntry
        {
            /// <summary>
            /// A unique ID for the phonebook entry
            /// </summary>
            public Int16        id;

            /// <summary>
            /// Number of MemberIDs for the given entry. Valid for both individual recipients and groups.
            /// </summary>
            public UInt16       members;
            
            /// <summary>
            ///Total number of BYTES required by entry. This is used for search purposes.
            /// </summary>
            public UInt16       length;

            /// <summary>
            ///ALIAS_PHONE, ALIAS_GROUP, ALIAS_INVALID
            /// </summary>
            public byte         type;

            /// <summary>
            /// Hardware type of the system (target for ALIAS and ALT_PATHS, source for TEMPLATE).
            /// </summary>
            public byte         HardwareType;

            /// <summary>
            /// Recipient name
            /// </summary>
            public string       Name;

            /// <summary>
            /// Recipientx fax number
            /// </summary>
            public string       PhoneNumber;

            /// <summary>
            /// Hardware type-dependent (i.e. SYSTEM_PBUSERDB contains the information
            /// that should be displayed for phonebook entries)
            /// </summary>
            public string[] Fields;

            /// <summary>
            /// An array of MemberIDs identifying the MemberIDs of phonebook recipients that
            /// are associated with this group. This is only valid for group entries.
            /// </summary>
            public UInt16[] MemberIDs;

            /// <summary>
            /// Type 1 is a recipient with iNumFields variable-length strings; other types have no
            /// field strings. In both cases MemberIDs follow at once. For a recipient that does not
            /// fill all 60 chars of a field, the next field starts right after its terminating
            /// null.
            /// </summary>
            public static PBEntry ReadFrom(BinaryReader br, int iNumFields)
            {
                PBEntry pbEntry = new PBEntry();

                pbEntry.id = br.ReadInt16();
                pbEntry.members = br.ReadUInt16();
                pbEntry.length = br.ReadUInt16();
                pbEntry.type = br.ReadByte();
                pbEntry.HardwareType = br.ReadByte();
                pbEntry.Name = br.ReadString(32);
                pbEntry.PhoneNumber = br.ReadString(47);
                pbEntry.Fields = new string[iNumFields];
                pbEntry.MemberIDs = new UInt16[pbEntry.members];

                if (pbEntry.type == 1) // phonebook entry
                {
                    for (int i = 0; i < iNumFields; i++)
                    {
                        pbEntry.Fields[i] = br.ReadStringUntilNull(60);
                    }
                }

                for (int i = 0; i < pbEntry.members; i++)
                {
                    pbEntry.MemberIDs[i] = br.ReadUInt16();
                }

                return pbEntry;
            }
        }

        #endregion

        /// <summary>
        /// This method reads in the data from an old binary fax phonebook file, parses the info,
        /// and adds each recipient and each group to the new and modern phonebook.
        /// </summary>
        /// <param name="sOldPhonebookFilename">The full path and filename of the binary fax phonebook file.</param>
        /// <param name="faxPhonebook">The IFaxPhonebook representing the interface of the new XML-based fax phonebook into
        /// which we want to import the recipients and groups. The reason we pass in the faxPhonebook object is because it's
        /// much more efficient to add recipients and groups directly to the phonebook object and write that out to a file
        /// once than it is to write the whole thing out repeatedly for every recipient/group that is imported.</param>
        public void ReadInBinaryPhonebook(string sOldPhonebookFilename, IFaxPhonebook faxPhonebook)
        {
            // The stream is decoded as UTF-16, so each ReadChar takes 2 bytes. An exception ends
            // the import, skips the final write, and leaves earlier additions in memory but not in
            // the file.
            try
            {
                using (MemoryMappedFile oldFaxPhonebookFile = MemoryMappedFile.CreateFromFile(sOldPhonebookFilename, FileMode.Open))
                using (BinaryReader phonebookReader = new BinaryReader(oldFaxPhonebookFile.CreateViewStream(), System.Text.Encoding.Unicode))
                {
                    PBHeader pbtHeader = PBHeader.ReadFrom(phonebookReader);
                    // Maps old numeric ids to new GUIDs across the whole file. A member can then
                    // refer to an entry that has not been read yet and still get the same GUID
                    // later.
                    Dictionary<string, string> idMappingTable = new Dictionary<string, string>();

                    // get all the phonebook entries
                    for (int i = 0; i < pbtHeader.entries; i++)
                    {
                        UInt32 pos = phonebookReader.ReadUInt32();              // we need to seek to the position of the phonebook entry because they're not written in the same order as the position table
                        long seekPos = phonebookReader.BaseStream.Position;     // capture where we are so we can seek back to this position next time through the phonebook entry loop
                        phonebookReader.BaseStream.Seek(pos, SeekOrigin.Begin);
                        PBEntry pbEntry = PBEntry.ReadFrom(phonebookReader, pbtHeader.fields); // read in each phonebook entry and parse the names, fields, etc...

                        // add this entry to the new phone book if it contains a phone number
                        if (pbEntry.type == 1) // phonebook entry
                        {
                            // create a list of IDs for the group members
                            var recipientMembers = new List<string>();
                            for (int iMemberID = 0; iMemberID < pbEntry.members; iMemberID++)
                            {
                                recipientMembers.Add(GetNewId(idMappingTable, pbEntry.MemberIDs[iMemberID].ToString()));
                            }

                            // A skipped duplicate still had its member ids mapped, so groups can
                            // refer to GUIDs that no recipient uses.
                            if (!faxPhonebook.IsDuplicateRecipient(pbEntry.Name, pbEntry.PhoneNumber))  // only add the recipient if it's not already in the phonebook
                            {
                                // Fields indices 0, 2, 3 and 4 are read, so the file must declare
                                // at least 5 fields. Otherwise an IndexOutOfRangeException ends
                                // the import.
                                faxPhonebook.AddRecipient(
                                    GetNewId(idMappingTable, pbEntry.id.ToString()),
                                    pbEntry.Name,
                                    pbEntry.PhoneNumber,    // fax number
                                    pbEntry.Fields[0],      // organization
                                    pbEntry.Fields[3],      // voice number
                                    pbEntry.Fields[4],      // email
                                    pbEntry.Fields[2],      // mailbox
                                    recipientMembers,       // group members this recipient belongs to
                                    false);
                            }
                        }

                        // add this group to the new phone book
                        else if (pbEntry.type == 2) // group
                        {
                            // create a list of IDs for the group members
                            var groupMembers = new List<string>();
                            for (int iMemberID = 0; iMemberID < pbEntry.members; iMemberID++)
                            {
                                groupMembers.Add(GetNewId(idMappingTable, pbEntry.MemberIDs[iMemberID].ToString()));
                            }

                            if (!faxPhonebook.IsDuplicateGroup(pbEntry.Name))  // only add the group if it's not already in the phonebook
                            {
                                faxPhonebook.AddGroup(
                                    GetNewId(idMappingTable, pbEntry.id.ToString()),
                                    pbEntry.Name,
                                    groupMembers,       // recipients belonging to this group
                                    false,              // don't write to phonebook but wait until later so we only need to write it once for each imported group
                                    false);             // don't write the group id to all recipients belonging to the group, since the addrecipient call does that
                            }
                        }

                        // set the file pointer back to where we were
                        phonebookReader.BaseStream.Seek(seekPos, SeekOrigin.Begin);
                    }

                    faxPhonebook.WriteUpdatesToPhonebookFile();
                }
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, "Exception thrown in ReadInBinaryPhonebook: " + ex.Message);
            }
        }

        #region Private Member Functions
        /// <summary>
        /// Returns the same new GUID each time for the same old id. For example, old id "7" becomes
        /// one GUID on first use and that GUID every time after.
        /// </summary>
        private string GetNewId(Dictionary<string, string> idMappingTable, string sOldId)
        {
            if (idMappingTable.ContainsKey(sOldId))
            {
                return idMappingTable[sOldId];
            }

            // the old id doesn't exist, so create a new one
            string sNewId = Guid.NewGuid().ToString();
            idMappingTable.Add(sOldId, sNewId);

            return sNewId;
        }
        #endregion
    }

    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// Always uses iSize chars, dropping every null wherever it sits, so fixed-width slots stay
        /// aligned.
        /// </summary>
        public static string ReadString(this BinaryReader br, int iSize)
        {
            string sData = "";

            for (int i = 0; i < iSize; i++)
            {
                char c = br.ReadChar();

                if (c != '\0')
                    sData += c;
            }

            return sData;
        }

        /// <summary>
        /// Stops at the first null, which is also consumed, or after iMaxSize chars.
        /// </summary>
        public static string ReadStringUntilNull(this BinaryReader br, int iMaxSize)
        {
            string sData = "";

            for (int i = 0; i < iMaxSize; i++)
            {
                char c = br.ReadChar();

                if (c == '\0')
                    break;

                sData += c;
            }

            return sData;
        }
    }
}
