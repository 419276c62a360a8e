using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Model
{
    /// <summary>
    /// Keeps the phonebook in two dictionaries keyed by id, with each membership stored on both
    /// sides: a recipient lists its group ids and a group lists its recipient ids. Every public
    /// change except the import overloads with the write flag off rewrites the whole XML file.
    /// </summary>
    public class FaxPhonebook : IFaxPhonebook  // inherit from an interface in common so all fax phonebook classes can use the same interface and UI code.
    {
        #region Fields
        private Dictionary<string, PhonebookGroupEntry> _Groups;
        private Dictionary<string, PhonebookRecipientEntry> _Recipients;
        private string _sPhonebookFilenameWithPath;
        private bool _fReadFailed;
        #endregion

        #region Constructor
        /// <summary>
        /// Loads the file right away, so the object reflects the file as it is at construction.
        /// With fEmailRequired set, only recipients with a non-empty e-mail address are loaded and
        /// groups are skipped. A save from that object would write the file back without the
        /// dropped entries.
        /// </summary>
        public FaxPhonebook(string sPhonebookFilenameWithPath, bool fEmailRequired = false)
        {
            this._sPhonebookFilenameWithPath = sPhonebookFilenameWithPath;

            this._Recipients = new Dictionary<string, PhonebookRecipientEntry>();
            this._Groups = new Dictionary<string, PhonebookGroupEntry>();

            // These are defaults for a new file; values read from an existing file's header
            // replace them.
            this.MajorVersion = "1";
            this.MinorVersion = "0";

            this.ReadRecipientsAndGroupsFromPhonebook(fEmailRequired);
        }

        #endregion

        #region Public Member Functions
        public string   MajorVersion    { get; set; }
        public string   MinorVersion    { get; set; }

        /// <summary>
        /// Read in recipients and groups from the older, binary fax phonebook file format.
        /// </summary>
        /// <param name="oldPhonebookFilename">The full path and filename of the binary fax phonebook file.</param>
        public void ImportOldFaxPhonebook(string oldPhonebookFilename)
        {
            FaxPhonebookUtility fpu = new FaxPhonebookUtility();
            fpu.ReadInBinaryPhonebook(oldPhonebookFilename, this);
        }

        /// <summary>
        /// Returns true if the phonebook already contains a recipient with the same name and fax number.
        /// This method is used to check for duplicate recipients when importing recipients.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="faxNumber"></param>
        /// <returns></returns>
        public bool IsDuplicateRecipient(string name, string faxNumber)
        {
            foreach (var recipient in this._Recipients)
            {
                if (recipient.Value.Name == name &&
                    recipient.Value.FaxNumber == faxNumber)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if the phonebook already contains a group with the same name.
        /// This method is used to check for duplicate groups when importing groups.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsDuplicateGroup(string name)
        {
            foreach (var group in this._Groups)
            {
                if (group.Value.Name == name)
                {
                    return true;
                }
            }

            return false;
        }

        public string AddRecipient(string recipientName, string faxNumber, string organization, string voiceNumber, string emailAddress, string mailbox)
        {
            // The new recipient starts with an empty group list, so AddToRecipientGroupMembers and
            // AddGroup can add to it without a null check.
            return AddRecipient(Guid.NewGuid().ToString(), recipientName, faxNumber, organization, voiceNumber, emailAddress, mailbox, new List<string>(), true);
        }

        /// <summary>
        /// Throws if recipientId is already a key. The groupMembers list is stored as passed, so
        /// later changes to that list by the caller show up in the phonebook. Passing false for the
        /// write flag leaves the file stale until WriteUpdatesToPhonebookFile is called.
        /// </summary>
        public string AddRecipient(string recipientId, string recipientName, string faxNumber, string organization, string voiceNumber, string emailAddress, string mailbox, List<string> groupMembers, bool fWriteToPhonebookFile = true)
        {
            PhonebookRecipientEntry recipientEntry = new PhonebookRecipientEntry();

            recipientEntry.Id = recipientId;
            recipientEntry.Name = recipientName;
            recipientEntry.FaxNumber = faxNumber;
            recipientEntry.Organization = organization;
            recipientEntry.PhoneNumber = voiceNumber;
            recipientEntry.EmailAddress = emailAddress;
            recipientEntry.Mailbox = mailbox;
            recipientEntry.GroupMembers = groupMembers;

            this._Recipients.Add(recipientEntry.Id, recipientEntry);

            if (fWriteToPhonebookFile)
            {
                WriteRecipientsAndGroupsToPhonebook();
            }

            return recipientEntry.Id;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id. Group memberships stay as they are.
        /// </summary>
        public void UpdateRecipient(string recipientId, string recipientName, string faxNumber, string organization, string voiceNumber, string emailAddress, string mailbox)
        {
            this._Recipients[recipientId].Name = recipientName;
            this._Recipients[recipientId].FaxNumber = faxNumber;
            this._Recipients[recipientId].Organization = organization;
            this._Recipients[recipientId].PhoneNumber = voiceNumber;
            this._Recipients[recipientId].EmailAddress = emailAddress;
            this._Recipients[recipientId].Mailbox = mailbox;

            WriteRecipientsAndGroupsToPhonebook();
        }

        /// <summary>
        /// Only the recipient side is changed; the group's RecipientMembers is not updated here.
        /// Adding the same group twice stores a duplicate id.
        /// </summary>
        public void AddToRecipientGroupMembers(string recipientId, string groupId)
        {
            this._Recipients[recipientId].GroupMembers.Add(groupId);
            WriteRecipientsAndGroupsToPhonebook();
        }

        public void RemoveFromRecipientGroupMembers(string recipientId, string groupId)
        {
            this._Recipients[recipientId].GroupMembers.Remove(groupId);
            WriteRecipientsAndGroupsToPhonebook();
        }

        /// <summary>
        /// Removes the id from each group the recipient lists before removing the recipient, so no
        /// group keeps a dangling recipient id. Groups it lists that no longer exist are skipped.
        /// </summary>
        public void DeleteRecipient(string recipientId)
        {
            PhonebookRecipientEntry recipientEntry = this._Recipients[recipientId];

            if (recipientEntry.GroupMembers != null)
            {
                // we need to clean up the data by removing the recipients from any groups in the phonebook
                foreach (string groupId in recipientEntry.GroupMembers)
                {
                    if (this._Groups.ContainsKey(groupId))
                    {
                        PhonebookGroupEntry groupEntry = this._Groups[groupId];
                        groupEntry.RecipientMembers.Remove(recipientId);
                    }
                }
            }

            this._Recipients.Remove(recipientId);
            WriteRecipientsAndGroupsToPhonebook();
        }

        public PhonebookRecipientEntry GetRecipient(string recipientId)
        {
            return this._Recipients[recipientId];
        }

        /// <summary>
        /// Returns the first match in dictionary order, or an empty string when nothing matches.
        /// </summary>
        public string GetRecipientId(string name, string faxNumber)
        {
            foreach (var recipient in this._Recipients)
            {
                if (recipient.Value.Name == name &&
                    recipient.Value.FaxNumber == faxNumber)
                {
                    return recipient.Value.Id;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns a new list sorted by Name, while the entry objects are shared. Editing an entry
        /// from this list changes the phonebook in memory but does not save it.
        /// </summary>
        public List<PhonebookRecipientEntry> GetRecipients()
        {
            List<PhonebookRecipientEntry> recipients = new List<PhonebookRecipientEntry>();

            foreach (var recipient in this._Recipients)
            {
                recipients.Add(recipient.Value);
            }

            return recipients.OrderBy(o => o.Name).ToList();
        }

        public string AddGroup(string groupName, List<string> recipientIds)
        {
            return AddGroup(Guid.NewGuid().ToString(), groupName, recipientIds);
        }

        /// <summary>
        /// Throws if groupId is already a key, or, when fUpdateRecipientGroupMembers is true, if
        /// any recipient id is unknown. The group has already been added by the time that throw
        /// happens. The import passes false because its recipients already carry their group ids.
        /// </summary>
        public string AddGroup(string groupId, string groupName, List<string> recipientIds, bool fWriteToPhonebookFile = true, bool fUpdateRecipientGroupMembers = true)
        {
            PhonebookGroupEntry groupEntry = new PhonebookGroupEntry();

            groupEntry.Id = groupId;
            groupEntry.Name = groupName;
            groupEntry.RecipientMembers = recipientIds;

            this._Groups.Add(groupEntry.Id, groupEntry);

            if (fUpdateRecipientGroupMembers == true)
            {
                // add the new group id to each member's GroupMemebers list
                foreach (string recipientId in recipientIds)
                {
                    this._Recipients[recipientId].GroupMembers.Add(groupEntry.Id);
                }
            }

            if (fWriteToPhonebookFile)
            {
                WriteRecipientsAndGroupsToPhonebook();
            }

            return groupEntry.Id;
        }

        /// <summary>
        /// Only the group's side changes. Recipients that were added or dropped keep their old
        /// GroupMembers lists, so the two sides can disagree.
        /// </summary>
        public void UpdateGroup(string groupId, string groupName, List<string> recipientIds)
        {
            this._Groups[groupId].Name = groupName;
            this._Groups[groupId].RecipientMembers = recipientIds;

            WriteRecipientsAndGroupsToPhonebook();
        }

        /// <summary>
        /// Clears the group id from each member recipient that still exists before removing the
        /// group.
        /// </summary>
        public void DeleteGroup(string groupId)
        {
            PhonebookGroupEntry groupEntry = this._Groups[groupId];

            if (groupEntry.RecipientMembers != null)
            {
                // we need to clean up the data by removing the group from any recipients in the phonebook
                foreach (string recipientId in groupEntry.RecipientMembers)
                {
                    if (this._Recipients.ContainsKey(recipientId))
                    {
                        PhonebookRecipientEntry recipientEntry = this._Recipients[recipientId];
                        recipientEntry.GroupMembers.Remove(groupId);
                    }
                }

            }

            this._Groups.Remove(groupId);
            WriteRecipientsAndGroupsToPhonebook();
        }

        public PhonebookGroupEntry GetGroup(string groupId)
        {
            return this._Groups[groupId];
        }

        public int GetNumberOfRecipientsInGroup(string groupId)
        {
            return this._Groups[groupId].RecipientMembers.Count;
        }

        //
        // Writes all the data in the phonebook object to the phonebook file. This method
        // is used after importing phonebook data from an older version of the phonebook
        // so we don't write the entire phonebook out to the file for every imported 
        // recipient/group.
        //
        public void WriteUpdatesToPhonebookFile()
        {
            WriteRecipientsAndGroupsToPhonebook();
        }

        public List<PhonebookGroupEntry> GetGroups()
        {
            List<PhonebookGroupEntry> groups = new List<PhonebookGroupEntry>();

            foreach (var group in this._Groups)
            {
                groups.Add(group.Value);
            }

            return groups.OrderBy(o => o.Name).ToList();
        }

        #endregion

        #region Private Member Functions
        /// <summary>
        /// This method opens the recipients/groups phonebook, reads the data from it, and
        /// then puts the data into the phonebook object.  It is called when the phonebook
        /// object is constructed.
        /// </summary>
        private void ReadRecipientsAndGroupsFromPhonebook(bool fEmailRequired = false)
        {
            try
            {
                if (!File.Exists(this._sPhonebookFilenameWithPath))
                {
                    return;
                }

                XDocument xmlDoc = XDocument.Load(this._sPhonebookFilenameWithPath);
                XElement headerEntry = xmlDoc.Root.Element("Header");

                if (headerEntry != null)
                {
                    if (headerEntry.Element("MajorVersion") != null)
                    {
                        this.MajorVersion = headerEntry.Element("MajorVersion").Value;
                    }

                    if (headerEntry.Element("MinorVersion") != null)
                    {
                        this.MinorVersion = headerEntry.Element("MinorVersion").Value;
                    }
                }

                XElement recipients = xmlDoc.Root.Element("Recipients");

                if (recipients != null)
                {
                    // clear out any old recipients we might already have from a previous open/read
                    this._Recipients.Clear();

                    foreach (XElement recipient in recipients.Elements("RecipientEntry"))
                    {
                        PhonebookRecipientEntry recipientEntry = new PhonebookRecipientEntry();

                        if (recipient.Element("RecipientId") != null)
                        {
                            recipientEntry.Id = recipient.Element("RecipientId").Value;
                        }

                        if (recipient.Element("RecipientName") != null)
                        {
                            recipientEntry.Name = recipient.Element("RecipientName").Value;
                        }

                        if (recipient.Element("FaxNumber") != null)
                        {
                            recipientEntry.FaxNumber = recipient.Element("FaxNumber").Value;
                        }

                        if (recipient.Element("Organization") != null)
                        {
                            recipientEntry.Organization = recipient.Element("Organization").Value;
                        }

                        if (recipient.Element("PhoneNumber") != null)
                        {
                            recipientEntry.PhoneNumber = recipient.Element("PhoneNumber").Value;
                        }

                        if (recipient.Element("EmailAddress") != null)
                        {
                            recipientEntry.EmailAddress = recipient.Element("EmailAddress").Value;
                        }

                        if (recipient.Element("Mailbox") != null)
                        {
                            recipientEntry.Mailbox = recipient.Element("Mailbox").Value;
                        }

                        recipientEntry.GroupMembers = new List<string>();

                        if (recipient.Element("MemberGroups") != null)
                        {
                            foreach (XElement member in recipient.Element("MemberGroups").Elements("GroupId"))
                            {
                                recipientEntry.GroupMembers.Add(member.Value);
                            }
                        }

                        // by default, add the phonebook entry to our phonebook.  However, if this method
                        // is called by a method that only wants phonebook entries that contain an email
                        // address, check for that.

                        if (!fEmailRequired)
                        {
                            this._Recipients.Add(recipientEntry.Id, recipientEntry);
                        }
                        else if (recipientEntry.EmailAddress.Length > 0)
                        {
                            this._Recipients.Add(recipientEntry.Id, recipientEntry);
                        }
                    }
                }

                // if we've gotten this far and this method was called by a method that requires that
                // the phonebook only contains entries with email addresses, we can stop here because
                // we don't support scan to email groups in the modern UI or web UI.

                if (!fEmailRequired)
                {
                    XElement groups = xmlDoc.Root.Element("Groups");

                    if (groups != null)
                    {
                        // clear out any old groups we might already have from a previous open/read
                        this._Groups.Clear();

                        foreach (XElement group in groups.Elements("GroupEntry"))
                        {
                            PhonebookGroupEntry groupEntry = new PhonebookGroupEntry();

                            if (group.Element("GroupId") != null)
                            {
                                groupEntry.Id = group.Element("GroupId").Value;
                            }

                            if (group.Element("GroupName") != null)
                            {
                                groupEntry.Name = group.Element("GroupName").Value;
                            }

                            groupEntry.RecipientMembers = new List<string>();

                            if (group.Element("MemberRecipients") != null)
                            {
                                foreach (XElement member in group.Element("MemberRecipients").Elements("RecipientId"))
                                {
                                    groupEntry.RecipientMembers.Add(member.Value);
                                }
                            }

                            this._Groups.Add(groupEntry.Id, groupEntry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, "Error reading from the fax phonebook: " + this._sPhonebookFilenameWithPath + "\n\n" + ex.Message);
                this._fReadFailed = true;
            }
        }
        //
        // This method gets called after making changes to the phonebook object, so we can
        // write the changes back to the phonebook file. The entire phonebook object (which
        // contains the recipients/groups data) is written out to the phonebook file each
        // time we make a change.
        //
        private void WriteRecipientsAndGroupsToPhonebook()
        {
            // A file that couldn't be read whole isn't overwritten with the part that was read.
            if (this._fReadFailed)
            {
                return;
            }

            XmlWriterSettings xmlWriteSettings = new XmlWriterSettings();
            xmlWriteSettings.Indent = true;
            xmlWriteSettings.IndentChars = "\t";

            try
            {
                using (XmlWriter writer = XmlWriter.Create(this._sPhonebookFilenameWithPath, xmlWriteSettings))
                {
                    writer.WriteStartDocument();

                    // start main element
                    writer.WriteStartElement("FaxPhonebook");

                    writer.WriteStartElement("Header");
                        writer.WriteElementString("MajorVersion", this.MajorVersion);
                        writer.WriteElementString("MinorVersion", this.MinorVersion);
                    writer.WriteEndElement();

                    if (this._Recipients.Count > 0)
                    {
                        writer.WriteStartElement("Recipients");
                        foreach (var recipient in this._Recipients)
                        {
                            writer.WriteStartElement("RecipientEntry");
                            writer.WriteElementString("RecipientId", recipient.Value.Id);
                            writer.WriteElementString("RecipientName", recipient.Value.Name);
                            writer.WriteElementString("FaxNumber", recipient.Value.FaxNumber);
                            writer.WriteElementString("Organization", recipient.Value.Organization);
                            writer.WriteElementString("PhoneNumber", recipient.Value.PhoneNumber);
                            writer.WriteElementString("EmailAddress", recipient.Value.EmailAddress);
                            writer.WriteElementString("Mailbox", recipient.Value.Mailbox);

                            if (recipient.Value.GroupMembers != null && recipient.Value.GroupMembers.Count > 0)
                            {
                                writer.WriteStartElement("MemberGroups");
                                foreach (string member in recipient.Value.GroupMembers)
                                {
                                    writer.WriteElementString("GroupId", member);
                                }
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement(); // Recipients 
                    }
                    
                    if (this._Groups.Count > 0)
                    {
                        writer.WriteStartElement("Groups");
                        foreach (var group in this._Groups)
                        {
                            writer.WriteStartElement("GroupEntry");
                            writer.WriteElementString("GroupId", group.Value.Id);
                            writer.WriteElementString("GroupName", group.Value.Name);

                            if (group.Value.RecipientMembers != null && group.Value.RecipientMembers.Count > 0)
                            {
                                writer.WriteStartElement("MemberRecipients");
                                foreach (string member in group.Value.RecipientMembers)
                                {
                                    writer.WriteElementString("RecipientId", member);
                                }
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement(); // Groups
                    }
                    
                    writer.WriteEndElement(); // FaxPhonebook
                   
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, "Error writing to the fax phonebook: " + this._sPhonebookFilenameWithPath + "\n\n" + ex.Message);
            }
        }

        #endregion
    }
}
