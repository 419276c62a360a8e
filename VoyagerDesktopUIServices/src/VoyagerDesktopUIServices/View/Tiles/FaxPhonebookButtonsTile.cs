/*
 * Exposes three commands that the template binds to: add a recipient, add a group and import a
 * phonebook. Each command looks up the fax services when it runs and hands the request on. The
 * tile keeps no state besides its control. Hide and enable changes only affect the control after
 * BuildPresentation has created it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The phonebook's buttons: add a recipient, add a group, import a phonebook file. Each hands
    /// the request to the fax services.
    /// </summary>
    class FaxPhonebookButtonsTile : TileBase, ITile
    {
        private FeaturelessMoleculeData _data;
        private VDFaxPhonebookButtonsTemplate _control;

        public FaxPhonebookButtonsTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            // The command parameter is ignored; the services are fetched each time a command
            // executes, not once at construction.
            NewRecipientCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().AddNewRecipientToPhonebook());
            NewGroupCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().AddNewGroupToPhonebook());
            ImportPhonebookCommand = new RelayCommand(param => _viewModelServices.GetFaxServices().ImportPhonebookFile());
        }

        public ICommand NewRecipientCommand { get; private set; }
        public ICommand NewGroupCommand { get; private set; }
        public ICommand ImportPhonebookCommand { get; private set; }

        public void BuildUI()
        {
            // The template receives the services and also this tile as DataContext, through which
            // it reaches the three commands.
            _control = new VDFaxPhonebookButtonsTemplate(_viewModelServices);
            _control.DataContext = this;
            _panel.Children.Add(_control);
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            // Before the control exists, a hidden change has no effect here.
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
