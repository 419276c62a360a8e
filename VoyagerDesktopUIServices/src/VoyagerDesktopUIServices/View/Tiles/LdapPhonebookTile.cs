/*
 * Shows the LDAP phonebook status as enabled, disabled or unavailable text, with a button that
 * opens the LDAP info dialog. SetUpBindings picks the option binding keyed
 * "xdrv-priv-ui-lanfax-ldap-status" out of the dictionary and subscribes to it. BuildPresentation
 * then creates the template, wires the button and fills in the text. Each CurrentValue change on
 * that binding runs UpdateTextAndButton again, which also enables or disables the button from the
 * "ui-ldap-status" UI state.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel;

using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;


namespace VoyagerDesktopUIServices.View.Tiles
{
    class LdapPhonebookTile : TileBase, IMultiFeatureObserverTile
    {
        ObserverMoleculeData _data = null;
        VDLdapPhonebookTemplate _ldapPhonebookControl = null;

        protected Button _openLdapInfoButton = null;
        /// <summary>
        /// Set only when the bindings hold an OptionFeatureDataBinding under the LDAP status key.
        /// UpdateTextAndButton reads it without a null check, so that entry must be present.
        /// </summary>
        private OptionFeatureDataBinding _ldapPhonebookStatusBinding = null;

        public LdapPhonebookTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
           
            // Bindings are hooked up at construction, before any control exists; the control and
            // button are created later in BuildUI.
            SetUpBindings(bindings);
        }


        public void BuildUI()
        {
            _ldapPhonebookControl = new VDLdapPhonebookTemplate();
            _ldapPhonebookControl.DataContext = this;

            _openLdapInfoButton = _ldapPhonebookControl.OpenLdapInfo;
            _openLdapInfoButton.Click += OpenLdapInfoButton_Click;

            // The text and button are filled in once here, because the subscription only reacts to
            // later changes.
            UpdateTextAndButton();

            _panel.Children.Add(_ldapPhonebookControl);
        }

        /// <summary>
        /// Handles dataBinding value changed, updates tile data as appropriate.
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="e">Event arguments</param>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                UpdateTextAndButton();
            }
        }

        private void UpdateTextAndButton()
        {
            string statusString = "";

            ValueEnum statusEnum = _ldapPhonebookStatusBinding.CurrentValue;
            // Any value other than enabled or disabled falls through to the unavailable text.
            if ( statusEnum == ValueEnum.enabled)
            {
                statusString = TextResources.TextResources.IDS_ENABLED;
            }
            else if ( statusEnum == ValueEnum.disabled)
            {
                statusString = TextResources.TextResources.IDS_DISABLED;
            }
            else
            {
                statusString = TextResources.TextResources.IDS_UNAVAILABLE;
            }

            // The status is written straight to the template's text element rather than through a
            // bound property.
            _ldapPhonebookControl.LdapStatus.Text = statusString;

            // Disable the More info button if ldap status is disabled
            _openLdapInfoButton.IsEnabled = _viewModelServices.GetStateManager().GetStateForId("ui-ldap-status") != StateEnum.DISABLED;
        }

        private void OpenLdapInfoButton_Click(object sender, RoutedEventArgs e)
        {
            ActionData action = new ActionData();
            action.Request = ActionRequest.OPEN_DIALOG;
            // The dialog is named by this string alone; no parameter is attached to the action.
            action.Dialog = "ldap-info-dialog";
            _viewModelServices.GetActionCenter().TakeAction(action);
        }

        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            //Seperate all the bindings and make tons of OptionBindings
            foreach (KeyValuePair<string, DataBindingBase> entry in bindings)
            {
                // Entries that are not OptionFeatureDataBinding, and option bindings under other
                // keys, are skipped.
                OptionFeatureDataBinding optionBinding = entry.Value as OptionFeatureDataBinding;
                if (null != optionBinding)
                {
                    string dataModelEntry = entry.Key;
                    if (dataModelEntry == "xdrv-priv-ui-lanfax-ldap-status")
                    {
                        _ldapPhonebookStatusBinding = optionBinding;
                        _ldapPhonebookStatusBinding.PropertyChanged += DataBinding_PropertyChanged;
                    }
                }
            }
        }


        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            _panel = panel;

            //Layout the tile
            BuildUI();
        }


        protected override void ProcessIsHiddenChanged()
        {
            if (true == IsHidden)
            {
                // _ldapPhonebookControl exists only after BuildUI, so visibility changes rely on
                // BuildPresentation having run.
                _ldapPhonebookControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _ldapPhonebookControl.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public override bool IsValid()
        {
            // No selection is needed, so this tile never makes the page invalid.
            return true;
        }

        protected override void ProcessIsEnabledChanged()
        {
            //Always enabled 
            base.IsEnabled = true;
        }
}
}
