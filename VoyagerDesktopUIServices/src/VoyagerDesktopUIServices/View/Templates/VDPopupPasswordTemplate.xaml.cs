/*
 * Code-behind for a password popup template that pairs a masked edit with a revealed text edit and
 * a reveal button image. The constructor passes restrictReveal to the base class and then maps its
 * XAML elements onto the base class's control slots. OnIsEnabledChanged repaints the edits and the
 * image backdrop. The Loaded override fixes the content row's height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDPopupPasswordTemplate.xaml
    /// </summary>
    public partial class VDPopupPasswordTemplate : ObscuredTextEditTemplateBase
    {
        public VDPopupPasswordTemplate(bool restrictReveal) : base(restrictReveal)
        {
            InitializeComponent();

            // These assignments must come after InitializeComponent, because the named elements
            // only exist once it has run. The masked edit fills both the primary and the password
            // slots.
            PrimaryControl = MaskedTextEdit;
            PasswordBoxControl = MaskedTextEdit;
            TextBoxControl = RevealedTextEdit;
            RevealButtonImageControl = RevealButtonImage;
            ImageBackgroundControl = ImageBackground;
        }

        public override void OnIsEnabledChanged(bool isEnabled)
        {
            if (isEnabled)
            {
                RevealedTextEdit.Background = new SolidColorBrush(Colors.White);
                MaskedTextEdit.Background = new SolidColorBrush(Colors.White);
                ImageBackground.Fill = new SolidColorBrush(Colors.White);
            }
            else
            {
                // Disabled backgrounds come from a shared brush looked up by resource key. If the
                // resource is not a Brush, the as cast yields null.
                RevealedTextEdit.Background = FindResource("PTPopupDisabledBackgroundBrush") as Brush;
                MaskedTextEdit.Background = FindResource("PTPopupDisabledBackgroundBrush") as Brush;
                ImageBackground.Fill = FindResource("PTPopupDisabledBackgroundBrush") as Brush;
            }
        }


        protected override void VDTextEditTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            base.VDTextEditTemplate_Loaded(sender, e);

            // ActualHeight is 0 before layout, so the row is sized after the base Loaded handling
            // has run. For example, a masked edit measured at 24 pixels gives a 24-pixel row.
            ContentRow.Height = new GridLength(PasswordBoxControl.ActualHeight);
        }
    }
}
