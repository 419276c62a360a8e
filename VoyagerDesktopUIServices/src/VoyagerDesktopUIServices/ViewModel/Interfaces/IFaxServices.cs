/*
 * Fax recipient services for the view model. They add, edit and delete recipients held in an
 * observable collection, save recipients or groups to a personal phonebook, import phonebook
 * files, filter, and run LDAP searches. Two events report changes to recipient data and to the
 * phonebook selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IFaxServices
    {
        bool IsFaxSupported();
        bool IsLdapSearch();
        
        void EditFaxRecipient( RecipientElement item );
        void DeleteFaxRecipient( RecipientElement item );
        void NewFaxRecipient();

        /// <summary>
        /// fDisplayGroups defaults to true when omitted.
        /// </summary>
        void AddRecipientFromPhonebook(bool fDisplayGroups = true);

        void SaveFaxRecipientToPhonebook( RecipientElement item );
        void SaveAsGroupToPhonebook();
        
        ObservableCollection<RecipientElement> GetFaxRecipientsCol();

        event EventHandler FaxRecipientsDataChanged;
        event EventHandler FaxPhonebookSelectionChanged;

        int GetMaxFaxRecipients();
        string GetFaxPersonalPhonebookFilename();
        string GetFaxPersonalPhonebookFilenameWithPath();

        /// <summary>
        /// Visibility of the save, edit and delete recipient buttons, in that order.
        /// </summary>
        void SetFaxRecipientButtonsVisibility(Visibility recipientSaveButtonVisibility,
                                              Visibility recipientEditButtonVisibility,
                                              Visibility recipientDeleteButtonVisibility);
        void AddNewRecipientToPhonebook();
        void AddNewGroupToPhonebook();
        void ImportPhonebookFile();

        void FilterFaxRecipients( string sFilter );

        void SearchLdapPhonebook( string sFilter );
    }
}
