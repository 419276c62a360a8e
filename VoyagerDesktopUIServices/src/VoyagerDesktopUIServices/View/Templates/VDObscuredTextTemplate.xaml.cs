namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDObscuredTextTemplate.xaml
    /// </summary>
    public partial class VDObscuredTextTemplate : ObscuredTextEditTemplateBase
    {
        /// <summary>
        /// Ensures the content row is pinned once, even if Loaded fires again.
        /// </summary>
        private bool isHeightReset;

        public VDObscuredTextTemplate(bool restrictReveal)
            : base(restrictReveal)
        {
            this.InitializeComponent();
            // The base class works through these references, so they must be set after
            // InitializeComponent creates the controls.
            this.PrimaryControl = this.ObscuredText;
            this.PasswordBoxControl = this.ObscuredText;
            this.TextBoxControl = this.RevealedText;
            this.RevealButtonImageControl = this.RevealButtonImage;
            this.ImageBackgroundControl = this.ImageBackground;
        }

        protected override void VDTextEditTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            base.VDTextEditTemplate_Loaded(sender, e);

            // Pin the content row to the password box's actual height.  This works around an issue
            // with the grid definition's height reset to 0 when insufficient actual control height exists.
            if (this.PasswordBoxControl.ActualHeight > 0 && !this.isHeightReset)
            {
                this.ContentRow.Height = new GridLength(this.PasswordBoxControl.ActualHeight);
                this.isHeightReset = true;
            }
        }
    }
}
