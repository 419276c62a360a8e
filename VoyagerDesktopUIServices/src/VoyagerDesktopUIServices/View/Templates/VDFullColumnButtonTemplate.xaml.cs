/*
 * A user control for a full-column button whose look and behaviour are defined in XAML; the
 * constructor only loads it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDFullColumnButtonTemplate : UserControl
    {
        public VDFullColumnButtonTemplate()
        {
            InitializeComponent();
        }
    }
}
