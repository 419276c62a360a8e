/*
 * Presents a row of twelve preset color buttons whose click handlers each pass a fixed red, green,
 * blue triple to SetRgbInAnnotation, which writes the three integer channel bindings and a
 * "#RRGGBB" string to the string binding. The constructor runs SetUpBindings first: it takes the
 * string binding from the supplied dictionary and creates the three channel bindings from fixed
 * feature ids. BuildPresentation then stores the target panel and calls BuildUI, which adds a
 * template whose DataContext is the tile and attaches one handler per button. Changes to the
 * hidden or enabled state are not acted on.
 */
namespace VoyagerDesktopUIServices.View.Tiles
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using VoyagerDesktopUIServices.View.Templates;
    using VoyagerDesktopUIServices.TextResources;
    using VoyagerDesktopUIServices.ViewModel.Data;
    using VoyagerDesktopUIServices.ViewModel.Interfaces;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Molecules;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.View;
    using CoreInterop;
    using DataModelIdsClr = ObbeNo.DataModelIdsClr;

    /// <summary>
    /// Preset color buttons that write a red/green/blue value and its hex string to four bindings.
    /// </summary>
    class ColorPickerTile : TileBase, IMultiFeatureObserverTile
    {
        protected ObserverMoleculeData _data;

        /// <summary>
        /// Null until BuildUI runs; each later build replaces it with a new template, while earlier
        /// ones stay in the panel.
        /// </summary>
        private VDColorPickerTemplate _colorPickerTemplate = null;
        private IntegerFeatureDataBinding _RedBinding = null;
        private IntegerFeatureDataBinding _GreenBinding = null;
        private IntegerFeatureDataBinding _BlueBinding = null;
        /// <summary>
        /// Stays null when the dictionary holds no string binding, and then every button click
        /// writes nothing.
        /// </summary>
        private StringFeatureDataBinding _rgbString = null;
        
        public ColorPickerTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _data = data;
            SetUpBindings(bindings);
        }

        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            // Only the values are inspected; the dictionary keys play no part in choosing the hex
            // target.
            foreach (KeyValuePair<string, DataBindingBase> binding in bindings)
            {
                // Null values are skipped.
                DataBindingBase fdb = binding.Value;
                // When several string bindings are supplied, the last one enumerated becomes the
                // hex target.
                if (fdb != null && fdb is StringFeatureDataBinding)
                {
                    StringFeatureDataBinding sfdb = fdb as StringFeatureDataBinding;
                    _rgbString = sfdb;
                }
            }

            // One key variable is reused for the three channel feature ids.
            FeatureIdentifierClr key = null;
            // The services object is cast with "as", so a services instance that is not an
            // IVDUIServices is passed on as null.
            key = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CMYAUGMENT_RED);
            // The RGB bindings are created here from fixed feature ids, not taken from the
            // supplied dictionary.
            _RedBinding = new IntegerFeatureDataBinding(key, null, _viewModelServices as IVDUIServices);

            key = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CMYAUGMENT_GREEN);
            _GreenBinding = new IntegerFeatureDataBinding(key, null, _viewModelServices as IVDUIServices);

            key = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CMYAUGMENT_BLUE);
            _BlueBinding = new IntegerFeatureDataBinding(key, null, _viewModelServices as IVDUIServices);
        }

        private void BuildUI()
        {
            _colorPickerTemplate = new VDColorPickerTemplate();
            // Setting the tile as DataContext lets bindings inside the template read the tile's
            // own properties.
            _colorPickerTemplate.DataContext = this;
            // Click handlers are attached each time this runs, so every BuildPresentation call
            // adds a new template with its own handlers.
            _panel.Children.Add(_colorPickerTemplate);

            // Each button gets exactly one handler per template built; all twelve lead to the same
            // SetRgbInAnnotation path.
            _colorPickerTemplate.BlackButton.Click += BlackButton_Click;
            _colorPickerTemplate.RedButton.Click += RedButton_Click;
            _colorPickerTemplate.GreenButton.Click += GreenButton_Click;
            _colorPickerTemplate.BlueButton.Click += BlueButton_Click;
            _colorPickerTemplate.IndigoButton.Click += IndigoButton_Click;
            _colorPickerTemplate.PinkButton.Click += PinkButton_Click;
            _colorPickerTemplate.GrayButton.Click += GrayButton_Click;
            _colorPickerTemplate.CyanButton.Click += CyanButton_Click;
            _colorPickerTemplate.MagentaButton.Click += MagentaButton_Click;
            _colorPickerTemplate.YellowButton.Click += YellowButton_Click;
            _colorPickerTemplate.OrangeButton.Click += OrangeButton_Click;
            _colorPickerTemplate.BrownButton.Click += BrownButton_Click;
        }

        /// <summary>
        /// Handlers ignore sender and event arguments and pass only their fixed triple; for example
        /// indigo passes 75, 0, 130, which gives the hex string "#4B0082".
        /// </summary>
        private void BlackButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(0, 0, 0);
        }

        private void RedButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(255, 0, 0);
        }

        private void GreenButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(0, 255, 0);
        }

        private void BlueButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(0, 0, 255);
        }

        private void IndigoButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(75, 0, 130);
        }

        private void PinkButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(255, 192, 203);
        }

        private void GrayButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(128, 128, 128);
        }

        private void CyanButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(0, 255, 255);
        }

        private void MagentaButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(255, 0, 255);
        }

        private void YellowButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(255, 255, 0);
        }

        private void OrangeButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(255, 165, 0);
        }

        private void BrownButton_Click(object sender, RoutedEventArgs e)
        {
            SetRgbInAnnotation(160, 82, 45);
        }

        private void SetRgbInAnnotation(int red, int green, int blue)
        {
            // Nothing is written unless all four bindings exist, so the channels and the hex
            // string never get out of step.
            if (_RedBinding != null && _GreenBinding != null && _BlueBinding != null && _rgbString != null)
            {
                // All four values come from the same three arguments, so the hex string written
                // last always matches the channels just set.
                _RedBinding.SetCurrentValue(red);
                _GreenBinding.SetCurrentValue(green);
                _BlueBinding.SetCurrentValue(blue);
                // X2 gives two upper-case hex digits per channel, so orange (255, 165, 0) becomes
                // "#FFA500"; values outside 0–255 would not give two digits.
                _rgbString.CurrentValue = "#" + red.ToString("X2") + green.ToString("X2") + blue.ToString("X2");
            }
        }

        /// <summary>
        /// The panel must be stored before BuildUI, because BuildUI adds the new template to
        /// _panel.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Left empty: hiding the tile changes nothing on the buttons or bindings.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {

        }

        /// <summary>
        /// Left empty: enabling or disabling the tile does not enable or disable the individual
        /// color buttons.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
