/*
 * Code-behind for a slider template that keeps the slider's UI Automation name in step with its
 * state, so assistive tools read the current value.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSliderTemplate.xaml
    /// </summary>
    public partial class VDSliderTemplate : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public VDSliderTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SliderControl_ValueChanged
        /// </summary>
        private void SliderControl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            // On each value change the name becomes just the number in the current culture's
            // format, so 3.5 gives "3.5".
            AutomationProperties.SetName(SliderControl, slider.Value.ToString());
        }

        private void SliderControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // On focus the name is the label text followed directly by the value label text, with
            // no separator between them.
            AutomationProperties.SetName(SliderControl, Label.Text + ValueLabel.Text);
        }
    }
}
