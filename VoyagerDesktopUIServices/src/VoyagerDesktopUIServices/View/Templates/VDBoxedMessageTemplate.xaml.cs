using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated boxed message.
    /// </summary>
    public partial class VDBoxedMessageTemplate : UserControl
    {
        /// <summary>
        /// Bordered, word-wrapped message text; the caller fills the Message block.
        /// </summary>
        public VDBoxedMessageTemplate()
        {
            InitializeComponent();
        }
    }
}
