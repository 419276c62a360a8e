using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDTextEditWithMenuTemplate.xaml
    /// </summary>
    public partial class VDTextEditWithMenuTemplate : TextEditTemplateBase
    {
        /// <summary>
        /// The same TextBox serves as both the primary control and the text box control; a null
        /// ValidCharacters places no character restriction.
        /// </summary>
        public VDTextEditWithMenuTemplate()
        {
            InitializeComponent();

            PrimaryControl = TextBox;
            TextBoxControl = TextBox;
 
            //  this template always allows all valid characters.
            ValidCharacters = null;
        }

        /// <summary>
        /// Exposes the menu item so callers can set its default value.
        /// </summary>
        public MenuItem DefaultValueMenuItem
        {
            get
            {
                return defaultValueMenuItem;
            }
        }
    }
}
