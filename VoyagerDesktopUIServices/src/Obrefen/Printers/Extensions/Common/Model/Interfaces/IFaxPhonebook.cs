/*
 * Declares a fax phonebook of recipients and groups that point to each other by id: recipients
 * carry a list of group ids, groups a list of recipient ids. The add methods return a string and
 * take flags choosing whether to write to the phonebook file right away;
 * WriteUpdatesToPhonebookFile is the separate call for writing.
 */
using System.Collections.Generic;
using VoyagerDesktopUIServices.Model;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IFaxPhonebook
    {
        string AddRecipient(string recipientId, string recipientName, string faxNumber, string organization,
            string voiceNumber, string emailAddress, string mailbox, List<string> groupIds, bool fWriteToPhonebookFile);

        string AddGroup(string groupId, string groupName, List<string> recipientIds,
            bool fWriteToPhonebookFile, bool fUpdateRecipientGroupMembers);

        bool IsDuplicateRecipient(string recipientName, string FaxNumber);

        bool IsDuplicateGroup(string groupName);

        void WriteUpdatesToPhonebookFile();

        List<PhonebookGroupEntry> GetGroups();

        List<PhonebookRecipientEntry> GetRecipients();

        PhonebookRecipientEntry GetRecipient(string recipientId);

        PhonebookGroupEntry GetGroup(string groupId);
    }
}
