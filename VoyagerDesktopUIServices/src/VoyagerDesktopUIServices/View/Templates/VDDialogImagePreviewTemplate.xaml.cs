/*
 * A user control whose layout lives entirely in XAML; its constructor only builds that content.
 */
using System.Windows;
using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDDialogImagePreviewTemplate : UserControl
    {
        public VDDialogImagePreviewTemplate()
        {
            InitializeComponent();
        }
    }
}
