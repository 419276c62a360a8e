/*
 * Holds one phonebook recipient's contact details as settable strings, plus the ids of the groups
 * it belongs to.
 */
using System.Collections.Generic;


namespace VoyagerDesktopUIServices.Model
{
    public class PhonebookRecipientEntry
    {
        public string       Id              { get; set; }
        public string       Name            { get; set; }
        public string       FaxNumber       { get; set; }
        public string       Organization    { get; set; }
        public string       PhoneNumber     { get; set; }
        public string       EmailAddress    { get; set; }
        public string       Mailbox         { get; set; }
        /// <summary>
        /// FaxPhonebook adds a group's id here when that group is added, and removes it when the
        /// group is deleted.
        /// </summary>
        public List<string> GroupMembers    { get; set; }
    }
}
