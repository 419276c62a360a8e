/*
 * Keeps the fax job's recipients in a list and mirrors each change made after loading into the
 * data model. One observable collection feeds the fax screens with either the job's recipients or
 * the personal phonebook's entries. IntegrateSourceData must run first: it sets the feature
 * manager provider, registers this handler as listener for the three dialogs and loads the job's
 * recipients. Dialogs are opened through the action center after their entry features are primed,
 * and on OK the listener callbacks read those features back into the phonebook or the job list.
 * The _isPhonebookShown flag decides which source refresh, filter, edit and delete act on; it is
 * cleared when the phonebook dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using CoreInterop;
using Microsoft.Win32;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// The fax recipients of the job: the list the fax screens show, kept in the job's recipient
    /// list of the data model (and the address-book numbers the fax cover sheet prints), the
    /// personal phonebook they are taken from and saved to, and the LDAP directory search.
    /// A recipient is entered in the recipient dialog, whose fields are the LAN fax recipient
    /// name and fax number features. While the phonebook dialog is open the list shows the
    /// phonebook; the entries selected there are added to the job when it closes with OK.
    /// </summary>
    public class FaxHandler : IUIHandler, IFaxServices, IVDDialogListener, IDisposable
    {
        /// <summary>
        /// These ids are both registered with the dialog manager and compared in the listener
        /// callbacks.
        /// </summary>
        public const string FAX_RECIPIENT_DIALOG_ID = "fax-recipient-dialog";
        public const string FAX_GROUP_DIALOG_ID = "fax-group-dialog";
        public const string FAX_PHONEBOOK_DIALOG_ID = "fax-phonebook-dialog";
        /// <summary>
        /// File name only; GetFaxPersonalPhonebookFilenameWithPath places it under the user's local
        /// application data.
        /// </summary>
        private const string PHONEBOOK_FILENAME = "FaxPhonebook.xml";

        private readonly IDataModelManager _dataModelManager;
        private readonly UIServices _uiServices;
        private IFeatureManagerProvider _featureManagerProvider;
        private LdapPhonebook _ldapPhonebook;
        /// <summary>
        /// Created on first use by GetPhonebook.
        /// </summary>
        private FaxPhonebook _phonebook;

        /// <summary>
        /// The job's list of recipients. ShowRecipients puts these same instances into the shown
        /// collection, so a shown item can be found here by DeleteFaxRecipient and AddJobRecipient.
        /// </summary>
        private readonly List<RecipientElement> _jobRecipients = new List<RecipientElement>();
        /// <summary>
        /// The same instance is always returned by GetFaxRecipientsCol. It is cleared and refilled
        /// in place, so anything bound to it sees each refresh.
        /// </summary>
        private readonly ObservableCollection<RecipientElement> _shownRecipients = new ObservableCollection<RecipientElement>();
        /// <summary>
        /// A case-insensitive substring matched against name or fax number; empty shows everything.
        /// It is reset when the phonebook dialog closes.
        /// </summary>
        private string _filter = "";
        /// <summary>
        /// Set by ShowPhonebook and cleared when the phonebook dialog closes.
        /// </summary>
        private bool _isPhonebookShown;
        /// <summary>
        /// When true, a new group's members are the selected phonebook entries; when false, they
        /// are all job recipients.
        /// </summary>
        private bool _isPhonebookForNewGroup;
        /// <summary>
        /// Null for a new entry. Kept until OK so TakeEnteredRecipient knows which entry to
        /// replace.
        /// </summary>
        private RecipientElement _editedRecipient;
        /// <summary>
        /// Chooses whether TakeEnteredRecipient writes to the phonebook or to the job.
        /// </summary>
        private bool _isEditingPhonebook;

        public event EventHandler FaxRecipientsDataChanged;
        public event EventHandler FaxPhonebookSelectionChanged;

        /// <summary>
        /// The buttons each recipient of the recipients list shows.
        /// </summary>
        public Visibility RecipientSaveButtonVisibility { get; private set; }
        public Visibility RecipientEditButtonVisibility { get; private set; }
        public Visibility RecipientDeleteButtonVisibility { get; private set; }

        /// <summary>
        /// Only stores dependencies. IntegrateSourceData must run before any dialog is opened,
        /// because the entry features need the provider it sets.
        /// </summary>
        public FaxHandler(IDataModelManager dataModelManager, UIServices uiServices)
        {
            _dataModelManager = dataModelManager;
            _uiServices = uiServices;
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            _ldapPhonebook = new LdapPhonebook(featureManagerProvider, _uiServices, _dataModelManager);
            DialogManager dialogManager = _uiServices.GetDialogManager();
            // Without a dialog manager no listener is registered, so the dialogs' OK and close
            // callbacks never reach this handler.
            if (dialogManager != null)
            {
                dialogManager.AddDialogListener(FAX_RECIPIENT_DIALOG_ID, this);
                dialogManager.AddDialogListener(FAX_GROUP_DIALOG_ID, this);
                dialogManager.AddDialogListener(FAX_PHONEBOOK_DIALOG_ID, this);
            }

            // The job's recipients as the data model holds them.
            using (ListOfValuesRefClr list = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(RecipientList()) as ListOfValuesRefClr)
            {
                // A missing, non-list or unsupported feature reads as zero recipients. Otherwise
                // items 0 to count-1 are read, name and fax number each.
                uint count = (list != null && list.IsSupported()) ? list.GetNumberOfListOfValuesItems() : 0;
                for (uint i = 0; i < count; i++)
                {
                    _jobRecipients.Add(new RecipientElement
                    {
                        Name = featureManagerProvider.GetStringFeatureManager(RecipientItem(i, FeatureEnum.FEATURE_NAME)).GetCurrentValue(),
                        FaxNumber = featureManagerProvider.GetStringFeatureManager(RecipientItem(i, FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER)).GetCurrentValue()
                    });
                }
            }
            // Fills the shown collection from the loaded list.
            ShowRecipients();
            return true;
        }

        #region IFaxServices

        public bool IsFaxSupported()
        {
            // Fax counts as supported when the job's recipient list feature exists and is
            // supported.
            using (FeatureRefClr list = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(RecipientList()))
            {
                return list != null && list.IsSupported();
            }
        }

        public bool IsLdapSearch()
        {
            return _ldapPhonebook != null && _ldapPhonebook.IsLdapPhonebookAvailable();
        }

        public void NewFaxRecipient()
        {
            OpenRecipientDialog(null, false);
        }

        public void EditFaxRecipient(RecipientElement item)
        {
            // While the phonebook is shown, the dialog edits the phonebook entry; otherwise it
            // edits the job recipient.
            OpenRecipientDialog(item, _isPhonebookShown);
        }

        public void DeleteFaxRecipient(RecipientElement item)
        {
            if (_isPhonebookShown)
            {
                // An empty id means no phonebook recipient has this name and number. An item with
                // an empty fax number and a matching group name is taken as a group, as
                // ShowPhonebook shows groups that way; a recipient id takes precedence.
                string id = GetPhonebook().GetRecipientId(item.Name, item.FaxNumber);
                PhonebookGroupEntry group = GetPhonebook().GetGroups().FirstOrDefault(g => g.Name == item.Name && string.IsNullOrEmpty(item.FaxNumber));
                if (id.Length > 0)
                {
                    GetPhonebook().DeleteRecipient(id);
                }
                else if (group != null)
                {
                    GetPhonebook().DeleteGroup(group.Id);
                }
                // Refreshes with groups shown, whatever the phonebook was first shown with.
                ShowPhonebook(true);
            }
            else if (_jobRecipients.Remove(item))
            {
                JobRecipientsChanged();
            }
        }

        public void AddRecipientFromPhonebook(bool fDisplayGroups = true)
        {
            // The dialog is opened to add entries to the job, not to build a new group.
            _isPhonebookForNewGroup = false;
            // The list switches to the phonebook before the dialog opens, so the dialog shows
            // phonebook entries.
            ShowPhonebook(fDisplayGroups);
            OpenDialog(FAX_PHONEBOOK_DIALOG_ID);
        }

        public void SaveFaxRecipientToPhonebook(RecipientElement item)
        {
            // A recipient whose name and number the phonebook already holds is not added, and a
            // warning is shown.
            if (GetPhonebook().IsDuplicateRecipient(item.Name, item.FaxNumber))
            {
                ShowWarning(TextResources.TextResources.IDS_ADD_DUPLICATE_RECIPIENT_MSG, TextResources.TextResources.IDS_DUPLICATE_RECIPIENT);
                return;
            }
            // The four extra fields are left empty.
            GetPhonebook().AddRecipient(item.Name, item.FaxNumber, "", "", "", "");
        }

        /// <summary>
        /// The job's recipients become a phonebook group, named in the group dialog; recipients the
        /// phonebook lacks are added to it.
        /// </summary>
        public void SaveAsGroupToPhonebook()
        {
            // False makes TakeEnteredGroup use all job recipients as members.
            _isPhonebookForNewGroup = false;
            OpenGroupDialog();
        }

        public ObservableCollection<RecipientElement> GetFaxRecipientsCol()
        {
            return _shownRecipients;
        }

        public int GetMaxFaxRecipients()
        {
            // Before integration, or when the feature is unsupported or unspecified, there is no
            // effective cap (int.MaxValue).
            IIntegerFeatureManager maxRecipients = _featureManagerProvider != null ? _featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_LANFAX_MAX_RECIPIENTS)) : null;
            return (maxRecipients != null && maxRecipients.IsSupported() && maxRecipients.IsSpecified()) ? maxRecipients.GetCurrentValue() : int.MaxValue;
        }

        public string GetFaxPersonalPhonebookFilename()
        {
            return PHONEBOOK_FILENAME;
        }

        public string GetFaxPersonalPhonebookFilenameWithPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", PHONEBOOK_FILENAME);
        }

        /// <summary>
        /// Only stores the values; no change notification is raised for them.
        /// </summary>
        public void SetFaxRecipientButtonsVisibility(Visibility recipientSaveButtonVisibility, Visibility recipientEditButtonVisibility, Visibility recipientDeleteButtonVisibility)
        {
            RecipientSaveButtonVisibility = recipientSaveButtonVisibility;
            RecipientEditButtonVisibility = recipientEditButtonVisibility;
            RecipientDeleteButtonVisibility = recipientDeleteButtonVisibility;
        }

        public void AddNewRecipientToPhonebook()
        {
            OpenRecipientDialog(null, true);
        }

        /// <summary>
        /// The phonebook entries selected in the phonebook dialog become a group, named in the
        /// group dialog.
        /// </summary>
        public void AddNewGroupToPhonebook()
        {
            // True makes TakeEnteredGroup use the entries selected in the shown phonebook list.
            _isPhonebookForNewGroup = true;
            OpenGroupDialog();
        }

        public void ImportPhonebookFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = TextResources.TextResources.IDS_IMPORT_PHONEBOOK_FILE;
            if (fileDialog.ShowDialog() == true)
            {
                // Only a confirmed file choice imports and refreshes; a cancelled dialog changes
                // nothing.
                GetPhonebook().ImportOldFaxPhonebook(fileDialog.FileName);
                ShowPhonebook(true);
            }
        }

        public void FilterFaxRecipients(string sFilter)
        {
            // A null filter means no filter.
            _filter = sFilter ?? "";
            // Re-applies the filter to whichever source is shown; the phonebook view comes back
            // with groups.
            if (_isPhonebookShown)
            {
                ShowPhonebook(true);
            }
            else
            {
                ShowRecipients();
            }
        }

        /// <summary>
        /// Lists the directory's recipients that match the filter in the phonebook dialog.
        /// </summary>
        public void SearchLdapPhonebook(string sFilter)
        {
            // Does nothing when no directory is available, leaving the shown list as it was.
            if (!IsLdapSearch())
            {
                return;
            }
            // Replaces the shown list with the search results, which are not passed through
            // _filter.
            _shownRecipients.Clear();
            foreach (PhonebookRecipientEntry entry in _ldapPhonebook.SearchForRecipients(sFilter))
            {
                _shownRecipients.Add(new RecipientElement { Name = entry.Name, FaxNumber = entry.FaxNumber });
            }
            RaiseFaxRecipientsDataChanged();
        }

        #endregion

        #region IVDDialogListener

        /// <summary>
        /// Every dialog may open, and each is shown under its own id.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            return true;
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        /// <summary>
        /// Takes in what the recipient or group dialog holds; an entry that can't be taken keeps
        /// the dialog open.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            // Returning false keeps the dialog open so the user can correct the entry.
            if (dialogId == FAX_RECIPIENT_DIALOG_ID)
            {
                return TakeEnteredRecipient();
            }
            if (dialogId == FAX_GROUP_DIALOG_ID)
            {
                return TakeEnteredGroup();
            }
            if (dialogId == FAX_PHONEBOOK_DIALOG_ID)
            {
                // The phonebook dialog closes on OK even when some selected entries were skipped.
                AddSelectedPhonebookEntriesToJob();
            }
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// Runs whether the phonebook dialog closed with OK or cancel. It leaves phonebook mode,
        /// drops the filter and shows the job's recipients again.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            if (dialogId == FAX_PHONEBOOK_DIALOG_ID)
            {
                _isPhonebookShown = false;
                _filter = "";
                ShowRecipients();
            }
        }

        #endregion

        public void Dispose()
        {
            // Drops all subscribers so this handler no longer holds them.
            FaxRecipientsDataChanged = null;
            FaxPhonebookSelectionChanged = null;
        }

        #region Implementation

        private static FeatureIdentifierClr RecipientList()
        {
            // Identifies the whole list; RecipientItem addresses one field of the item at an
            // index.
            return new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST);
        }

        private static FeatureIdentifierClr RecipientItem(uint index, FeatureEnum eFeature)
        {
            return new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, index, eFeature);
        }

        private FaxPhonebook GetPhonebook()
        {
            if (_phonebook == null)
            {
                string sPath = GetFaxPersonalPhonebookFilenameWithPath();
                // The folder is created before the phonebook is constructed with the path.
                Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                _phonebook = new FaxPhonebook(sPath);
            }
            return _phonebook;
        }

        private IStringFeatureManager EntryFeature(FeatureEnum eFeature)
        {
            // Single features that back the input fields of the recipient and group dialogs.
            return _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(eFeature));
        }

        private void OpenRecipientDialog(RecipientElement recipient, bool isPhonebookEntry)
        {
            // The edited item and mode are kept for TakeEnteredRecipient. The fields are primed
            // with the item's values, or cleared for a new entry.
            _editedRecipient = recipient;
            _isEditingPhonebook = isPhonebookEntry;
            EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME).SetCurrentValue(recipient != null ? recipient.Name : "");
            EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_FAXNUMBER).SetCurrentValue(recipient != null ? recipient.FaxNumber : "");
            OpenDialog(FAX_RECIPIENT_DIALOG_ID);
        }

        private void OpenGroupDialog()
        {
            // The group dialog reuses the recipient name feature for the group name.
            EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME).SetCurrentValue("");
            OpenDialog(FAX_GROUP_DIALOG_ID);
        }

        private void OpenDialog(string dialogId)
        {
            // The dialog opens through the action center; its OK and close come back through the
            // listener methods.
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.OPEN_DIALOG;
            actionData.Dialog = dialogId;
            _uiServices.GetActionCenter().TakeAction(actionData);
        }

        /// <summary>
        /// A recipient needs a fax number; the job keeps no two recipients with the same name and
        /// number, nor more than the printer allows.
        /// </summary>
        private bool TakeEnteredRecipient()
        {
            string name = EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME).GetCurrentValue() ?? "";
            string faxNumber = EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_FAXNUMBER).GetCurrentValue() ?? "";
            // A blank or whitespace-only number keeps the dialog open, while the name may be
            // empty.
            if (faxNumber.Trim().Length == 0)
            {
                return false;
            }

            if (_isEditingPhonebook)
            {
                // The edited entry is found by its old name and number. If it isn't found, or the
                // entry is new, the values are added unless the phonebook already has them.
                string id = _editedRecipient != null ? GetPhonebook().GetRecipientId(_editedRecipient.Name, _editedRecipient.FaxNumber) : "";
                if (id.Length > 0)
                {
                    GetPhonebook().UpdateRecipient(id, name, faxNumber, "", "", "", "");
                }
                else if (!GetPhonebook().IsDuplicateRecipient(name, faxNumber))
                {
                    GetPhonebook().AddRecipient(name, faxNumber, "", "", "", "");
                }
                // When the dialog was opened to add a recipient to the phonebook from the
                // recipients view, the shown job list is left alone.
                if (_isPhonebookShown)
                {
                    ShowPhonebook(true);
                }
                return true;
            }

            // When editing, the job entry is replaced at its position.
            return AddJobRecipient(name, faxNumber, _editedRecipient);
        }

        private bool AddJobRecipient(string name, string faxNumber, RecipientElement replaced)
        {
            // The replaced entry is excluded from the duplicate check. For example, saving an edit
            // of A, 123 unchanged passes, but changing it to match another recipient B, 456 is
            // refused.
            if (_jobRecipients.Any(r => r != replaced && r.Name == name && r.FaxNumber == faxNumber))
            {
                ShowWarning(TextResources.TextResources.IDS_ADD_DUPLICATE_RECIPIENT_MSG, TextResources.TextResources.IDS_DUPLICATE_RECIPIENT);
                return false;
            }
            // Only additions count against the maximum. With a maximum of 5 and 5 recipients, a
            // new entry is refused, but editing one succeeds.
            if (replaced == null && _jobRecipients.Count >= GetMaxFaxRecipients())
            {
                ShowWarning(TextResources.TextResources.IDS_EXCEEDED_MAX_RECIPIENTS_MSG, TextResources.TextResources.IDS_EXCEEDED_MAXIMUM_RECIPIENTS);
                return false;
            }

            RecipientElement recipient = new RecipientElement { Name = name, FaxNumber = faxNumber };
            // A new element replaces the old one. If the old one is no longer in the list, index
            // is -1 and the entry is appended.
            int index = replaced != null ? _jobRecipients.IndexOf(replaced) : -1;
            if (index >= 0)
            {
                _jobRecipients[index] = recipient;
            }
            else
            {
                _jobRecipients.Add(recipient);
            }
            JobRecipientsChanged();
            return true;
        }

        private bool TakeEnteredGroup()
        {
            string groupName = EntryFeature(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME).GetCurrentValue() ?? "";
            // A blank name, or one the phonebook already uses for a group, keeps the dialog open
            // without a warning.
            if (groupName.Trim().Length == 0 || GetPhonebook().IsDuplicateGroup(groupName))
            {
                return false;
            }

            IEnumerable<RecipientElement> members = _isPhonebookForNewGroup ? _shownRecipients.Where(r => r.IsSelected) : _jobRecipients;
            List<string> recipientIds = new List<string>();
            // A member missing from the phonebook is added first, and the id AddRecipient returns
            // is used, so every member has an id in the group.
            foreach (RecipientElement member in members.ToList())
            {
                string id = GetPhonebook().GetRecipientId(member.Name, member.FaxNumber);
                recipientIds.Add(id.Length > 0 ? id : GetPhonebook().AddRecipient(member.Name, member.FaxNumber, "", "", "", ""));
            }
            GetPhonebook().AddGroup(groupName, recipientIds);
            // The shown list is refreshed only in phonebook mode.
            if (_isPhonebookShown)
            {
                ShowPhonebook(true);
            }
            return true;
        }

        /// <summary>
        /// A selected group adds each of its recipients that the phonebook holds.
        /// </summary>
        private void AddSelectedPhonebookEntriesToJob()
        {
            // A selected entry with an empty fax number and a matching group name expands to the
            // group's members. Member ids the phonebook no longer holds are skipped.
            foreach (RecipientElement entry in _shownRecipients.Where(r => r.IsSelected).ToList())
            {
                PhonebookGroupEntry group = string.IsNullOrEmpty(entry.FaxNumber) ? GetPhonebook().GetGroups().FirstOrDefault(g => g.Name == entry.Name) : null;
                IEnumerable<RecipientElement> recipients = group == null ? new[] { entry } :
                    group.RecipientMembers.Select(id => GetPhonebook().GetRecipients().FirstOrDefault(r => r.Id == id)).Where(r => r != null).Select(r => new RecipientElement { Name = r.Name, FaxNumber = r.FaxNumber });
                foreach (RecipientElement recipient in recipients)
                {
                    // Recipients already in the job, or past the maximum, are skipped silently.
                    // For example, with a maximum of 3, two job recipients and a group of three
                    // new members, only the first member is added.
                    if (!_jobRecipients.Any(r => r.Name == recipient.Name && r.FaxNumber == recipient.FaxNumber) && _jobRecipients.Count < GetMaxFaxRecipients())
                    {
                        _jobRecipients.Add(new RecipientElement { Name = recipient.Name, FaxNumber = recipient.FaxNumber });
                    }
                }
            }
            // The shown collection still holds phonebook entries here; it is rebuilt from the job
            // list when the phonebook dialog closes.
            WriteJobRecipientsToModel();
            if (FaxPhonebookSelectionChanged != null)
            {
                FaxPhonebookSelectionChanged(this, EventArgs.Empty);
            }
        }

        private void JobRecipientsChanged()
        {
            WriteJobRecipientsToModel();
            ShowRecipients();
        }

        /// <summary>
        /// The job's recipient list, and the numbers of the address-book recipients that the fax
        /// cover sheet prints.
        /// </summary>
        private void WriteJobRecipientsToModel()
        {
            // Both lists are emptied and then rebuilt from _jobRecipients, so item indexes in the
            // model match list positions. A list whose ref is missing is not cleared.
            DataModelManagerClr dataModel = _dataModelManager.GetManagedDataModelManager();
            using (ListOfValuesRefClr list = dataModel.GetManagedFeatureRef(RecipientList()) as ListOfValuesRefClr)
            using (ListOfValuesRefClr addressBook = dataModel.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESSBOOKINFO)) as ListOfValuesRefClr)
            {
                if (list != null)
                {
                    list.DeleteAllListOfValuesItems();
                }
                if (addressBook != null)
                {
                    addressBook.DeleteAllListOfValuesItems();
                }
            }
            // Item i gets the name and number in the recipient list and the number again in the
            // address-book list. For example, recipients A and B are written at index 0 and 1 in
            // both lists.
            for (uint i = 0; i < _jobRecipients.Count; i++)
            {
                _featureManagerProvider.GetStringFeatureManager(RecipientItem(i, FeatureEnum.FEATURE_NAME)).SetCurrentValue(_jobRecipients[(int)i].Name);
                _featureManagerProvider.GetStringFeatureManager(RecipientItem(i, FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER)).SetCurrentValue(_jobRecipients[(int)i].FaxNumber);
                _featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS, FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESSBOOKINFO, i, FeatureEnum.FAXOUT_FAX_RECIPIENT_NUMBER)).SetCurrentValue(_jobRecipients[(int)i].FaxNumber);
            }
        }

        private bool MatchesFilter(string name, string faxNumber)
        {
            // The filter matches anywhere in either field, ignoring case. For example, filter 55
            // matches number 555-0100. Groups pass a null number, which counts as empty.
            return _filter.Length == 0
                || (name ?? "").IndexOf(_filter, StringComparison.CurrentCultureIgnoreCase) >= 0
                || (faxNumber ?? "").IndexOf(_filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private void ShowRecipients()
        {
            _shownRecipients.Clear();
            // Adds the job's own instances, not copies.
            foreach (RecipientElement recipient in _jobRecipients.Where(r => MatchesFilter(r.Name, r.FaxNumber)))
            {
                _shownRecipients.Add(recipient);
            }
            RaiseFaxRecipientsDataChanged();
        }

        /// <summary>
        /// The phonebook's recipients, then its groups (a group has no fax number).
        /// </summary>
        private void ShowPhonebook(bool fDisplayGroups)
        {
            _isPhonebookShown = true;
            _shownRecipients.Clear();
            // New elements are created on each refresh. They are copies, so changing them does not
            // change the phonebook.
            foreach (PhonebookRecipientEntry entry in GetPhonebook().GetRecipients().Where(r => MatchesFilter(r.Name, r.FaxNumber)))
            {
                _shownRecipients.Add(new RecipientElement { Name = entry.Name, FaxNumber = entry.FaxNumber });
            }
            if (fDisplayGroups)
            {
                foreach (PhonebookGroupEntry group in GetPhonebook().GetGroups().Where(g => MatchesFilter(g.Name, null)))
                {
                    // A group is shown with an empty fax number; delete and add-to-job recognize
                    // groups by this.
                    _shownRecipients.Add(new RecipientElement { Name = group.Name, FaxNumber = "" });
                }
            }
            RaiseFaxRecipientsDataChanged();
        }

        private static void ShowWarning(string message, string caption)
        {
            // Modal: it blocks until the user dismisses it.
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void RaiseFaxRecipientsDataChanged()
        {
            if (FaxRecipientsDataChanged != null)
            {
                FaxRecipientsDataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
