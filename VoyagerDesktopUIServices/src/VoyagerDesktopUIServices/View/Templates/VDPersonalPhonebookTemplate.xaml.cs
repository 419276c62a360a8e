using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Personal phonebook template.
    /// </summary>
    public partial class VDPersonalPhonebookTemplate : UserControl
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="VDPersonalPhonebookTemplate"/> class.
        /// </summary>
        public VDPersonalPhonebookTemplate()
        {
            // Only builds the named parts from XAML; the header, file name and open button are
            // filled in and wired up by whoever hosts this control.
            InitializeComponent();
        }
        
    }
}
