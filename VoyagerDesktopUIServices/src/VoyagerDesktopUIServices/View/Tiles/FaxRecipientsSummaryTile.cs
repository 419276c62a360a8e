/*
 * Binds a recipients list, a search field and buttons to the fax services. The list lives in the
 * services and is fetched on every read of Recipients; the only state the tile keeps is the search
 * text. Typing filters through the services. When the services raise their data-changed event, the
 * tile announces Recipients so the list reads it again. Button visibilities come from molecule
 * flags: save, edit and delete are pushed into the services for the list items, and the rest are
 * properties read by the template.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The fax job's recipients, as the fax services hold them, with the search field and the
    /// add, save, edit and delete buttons that the molecule asks for.
    /// </summary>
    class FaxRecipientsSummaryTile : TileBase, IMultiFeatureObserverTile
    {
        private ObserverMoleculeData _data;
        private VDFaxRecipientsSummaryTemplate _control;
        /// <summary>
        /// Starts empty and never becomes null, because the setter maps null to an empty string.
        /// </summary>
        private string _searchContent = "";

        public FaxRecipientsSummaryTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            NewRecipientCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().NewFaxRecipient());
            AddFromPhonebookCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().AddRecipientFromPhonebook());
            SaveAsGroupCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().SaveAsGroupToPhonebook());
        }

        public ObservableCollection<RecipientElement> Recipients
        {
            // No copy is cached; each read returns what the services hold at that moment.
            get { return _viewModelServices.GetFaxServices().GetFaxRecipientsCol(); }
        }

        public string SearchContent
        {
            get { return _searchContent; }
            set
            {
                // The comparison uses the raw value, so assigning null while the text is empty
                // still passes, stores the empty string again and re-runs the filter.
                if (_searchContent != value)
                {
                    _searchContent = value ?? "";
                    // The services do the filtering; the tile only keeps the text and announces
                    // its change.
                    _viewModelServices.GetFaxServices().FilterFaxRecipients(_searchContent);
                    OnPropertyChanged("SearchContent");
                }
            }
        }

        /// <summary>
        /// The fax services, whose recipient button visibilities the list's items show.
        /// </summary>
        public object FaxServices
        {
            get { return _viewModelServices.GetFaxServices(); }
        }

        public ICommand NewRecipientCommand { get; private set; }
        public ICommand AddFromPhonebookCommand { get; private set; }
        public ICommand SaveAsGroupCommand { get; private set; }

        public Visibility SearchVisibility
        {
            // Like the other visibility properties, this raises no change notification, so a
            // binding sees the molecule flag as it was when first read.
            get { return _data.ShowFaxRecipientSearchField ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility AddRecipientButtonsVisibility
        {
            get { return _data.ShowFaxAddRecipientButtons ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility AddFromPhonebookButtonVisibility
        {
            get { return _data.ShowFaxAddRecipientFromPhonebookButton ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility SaveAsGroupButtonVisibility
        {
            get { return _data.ShowFaxSaveAsGroupButton ? Visibility.Visible : Visibility.Collapsed; }
        }

        public void BuildUI()
        {
            _control = new VDFaxRecipientsSummaryTemplate(_viewModelServices);
            _control.DataContext = this;
            // Extended allows several recipients to be selected with modifier keys; otherwise only
            // one can be selected.
            _control.RecipientsListBox.SelectionMode = _data.MultiSelectionListBox ? SelectionMode.Extended : SelectionMode.Single;

            // Set on the shared services rather than on this tile, because list items bind to the
            // services through FaxServices; the arguments are save, edit and delete, in that
            // order.
            _viewModelServices.GetFaxServices().SetFaxRecipientButtonsVisibility(
                _data.ShowFaxRecipientSaveButton ? Visibility.Visible : Visibility.Collapsed,
                _data.ShowFaxRecipientEditButton ? Visibility.Visible : Visibility.Collapsed,
                _data.ShowFaxRecipientDeleteButton ? Visibility.Visible : Visibility.Collapsed);
            // From here on, any change reported by the services makes the list read Recipients
            // again.
            _viewModelServices.GetFaxServices().FaxRecipientsDataChanged += FaxRecipientsDataChanged;

            _panel.Children.Add(_control);
        }

        private void FaxRecipientsDataChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("Recipients");
        }

        /// <summary>
        /// A fax that requires recipients is valid once it has one.
        /// </summary>
        public override bool IsValid()
        {
            // Example: with RequireRecipients false the tile is always valid; with it true and
            // zero recipients it is invalid until one is added.
            return !_data.RequireRecipients || Recipients.Count > 0;
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel must be stored before BuildUI adds the control to it.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
