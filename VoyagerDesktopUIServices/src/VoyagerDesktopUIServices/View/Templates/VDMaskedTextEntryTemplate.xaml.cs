namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Masked text entry with its label, for the entry styles other than the print-time pop-up.
    /// </summary>
    public partial class VDMaskedTextEntryTemplate : PasswordTemplateBase
    {
        public VDMaskedTextEntryTemplate()
        {
            InitializeComponent();
        }
    }
}
