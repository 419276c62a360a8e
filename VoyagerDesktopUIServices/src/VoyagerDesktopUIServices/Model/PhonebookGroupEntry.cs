/*
 * Holds one phonebook group: its id, its name and the ids of the recipients it contains, plus a
 * display form of the name wrapped in square brackets.
 */
using System.Collections.Generic;


namespace VoyagerDesktopUIServices.Model
{
    public class PhonebookGroupEntry
    {
        public PhonebookGroupEntry()
        {
        }

        public PhonebookGroupEntry(string id, string name, List<string> recipientMembers)
        {
            this.Id = id;
            this.Name = name;
            // The caller's list is stored by reference, so later changes the caller makes to it
            // show up in this group.
            this.RecipientMembers = recipientMembers;
        }

        public string       Id                  { get; set; }
        public string       Name                { get; set; }
        public List<string> RecipientMembers    { get; set; }

        public string DisplayName
        {
            get
            {
                // A null Name yields "[]", because string concatenation treats null as empty.
                return "[" + this.Name + "]";
            }
        }
    }
}
