using System.Windows;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDTextEditWithAcceleratorsTemplate.xaml
    /// </summary>
    public partial class VDTextEditWithAcceleratorsTemplate : TextEditTemplateBase
    {
        /// <summary>
        /// The same TextBox serves as both the primary control and the text box control of the base
        /// class.
        /// </summary>
        public VDTextEditWithAcceleratorsTemplate()
        {
            InitializeComponent();

            PrimaryControl = TextBox;
            TextBoxControl = TextBox;
 
            //  this template always allows all valid characters.
            ValidCharacters = null;
        }
    };
}
