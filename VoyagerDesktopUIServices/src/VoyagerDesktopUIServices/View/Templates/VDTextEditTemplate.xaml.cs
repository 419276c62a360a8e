namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Plain text edit: a label, a secondary label and the text box.
    /// </summary>
    public partial class VDTextEditTemplate : TextEditTemplateBase
    {
        public VDTextEditTemplate()
        {
            InitializeComponent();
            PrimaryControl = TextBox;
            TextBoxControl = TextBox;
        }
    }
}
