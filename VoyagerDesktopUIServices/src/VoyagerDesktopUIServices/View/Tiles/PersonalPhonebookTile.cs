/*
 * Shows the personal phonebook file name from the fax services, with its full path as the tooltip,
 * and a button that asks the fax services to add recipients from the phonebook. The control is
 * created only when the host calls BuildPresentation, which stores the panel and then calls
 * BuildUI. Until then the hide and enable handlers find no control and do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The personal phonebook file that the fax services use, with a button that opens the
    /// phonebook to add recipients from it.
    /// </summary>
    class PersonalPhonebookTile : TileBase, ITile
    {
        private FeaturelessMoleculeData _data;
        private VDPersonalPhonebookTemplate _control;

        public PersonalPhonebookTile(FeaturelessMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
        }

        public void BuildUI()
        {
            _control = new VDPersonalPhonebookTemplate();
            // Bindings in the template resolve against this tile.
            _control.DataContext = this;
            _control.Header.Text = TextResources.TextResources.IDS_PERSONAL_PHONEBOOK;
            _control.PersonalPhonebookFilename.Text = _viewModelServices.GetFaxServices().GetFaxPersonalPhonebookFilename();
            _control.PersonalPhonebookFilename.ToolTip = _viewModelServices.GetFaxServices().GetFaxPersonalPhonebookFilenameWithPath();
            _control.OpenPersonalPhonebook.Content = TextResources.TextResources.IDS_FAX_PHONEBOOK;
            _control.OpenPersonalPhonebook.Click += OpenPersonalPhonebook_Click;
            // BuildUI adds to _panel, which BuildPresentation sets just before calling it.
            _panel.Children.Add(_control);
        }

        private void OpenPersonalPhonebook_Click(object sender, RoutedEventArgs e)
        {
            // The tile only forwards the click; the fax services do the work of adding recipients.
            _viewModelServices.GetFaxServices().AddRecipientFromPhonebook();
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            // BuildUI itself reads neither IsHidden nor IsEnabled, so a change made before the
            // control exists is not applied here.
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
