/*
 * A user control for the LDAP phonebook view whose content comes from XAML, which the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View.Tiles;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDLdapPhonebookTemplate : UserControl
    {
        public VDLdapPhonebookTemplate()
        {
            InitializeComponent();
        }
    }
}
