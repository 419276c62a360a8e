using System.ComponentModel;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.View.Templates;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Class for the implementation of ITile to support a button containing
    /// the feature name and its current value. Clicking the button takes the
    /// user to the feature's options page.
    /// 
    /// The "SummaryButton" term is rather bogus, but matches up with its status
    /// as a sort of summary of the feature.
    /// 
    /// Feature names and current values are text strings stored along with
    /// their display strings in each _dataBinding.  
    /// </summary>
    public class OptionSummaryButtonTile : TileBase, IOptionTile
    {
        // Attributes
        protected OptionMoleculeData _moleculeData = null;
        /// <summary>
        /// Subscribed in the constructor and never unsubscribed, so the binding keeps this tile
        /// alive.
        /// </summary>
        protected OptionFeatureDataBinding _dataBinding = null;
        // User control defined in XAML
        protected VDOptionButtonTemplate _userControl = null;

        // Display strings bound to XAML
        public string FeatureName { get; protected set; }

        private string _currentValueString = "";
        public string CurrentValueString
        {
            get {return _currentValueString;}
            protected set
            {
                // Raises a change even when the value is unchanged.
                _currentValueString = value; 
                OnPropertyChanged("CurrentValueString");
            }
        }

        private ActionData _buttonAction = null;

        public OptionSummaryButtonTile (OptionMoleculeData data, 
                                        OptionFeatureDataBinding dataBinding, 
                                        IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _moleculeData = data;
            _dataBinding = dataBinding;

            // The feature name is resolved once here. Later string changes to it are not picked
            // up.
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_moleculeData.FeatureName, dataBinding.GetFeatureIdentifierClr());
            FeatureName = _moleculeData.FeatureName.DisplayString;

            // The first option's action drives the button. An empty Options list throws here.
            _buttonAction = data.Options[0].Action;

            // Seed the original value
            ProcessCurrentValueChange();

            // Subscribe to property change events
            dataBinding.PropertyChanged += DataBinding_PropertyChanged;
        }

        /// <summary>
        /// Match data binding events to equivalent methods in viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                ProcessCurrentValueChange();
            }
        }
        
        // Creates the actual UI control.
        private void BuildUI()
        {
            _userControl = new VDOptionButtonTemplate();
            _userControl.DataContext = this;
            _userControl.GetButton().Click += OnButtonClick;

            _panel.Children.Add(_userControl);
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (_buttonAction != null)
            {
                _viewModelServices.GetActionCenter().TakeAction(_buttonAction);
            }
        }

        // Called when the user input into the data binding changed
        private void ProcessCurrentValueChange()
        {
            // We need to perform a simple search instead of relying on the String Request Manager
            // to deliver the right string because the display strings may come from different strings
            // based on the value. As of 4/1/2014 that API did not exist in the SRM for which the 
            // statement was true, therefore the policy driven option selection map that rained
            // as VSDKs data into the Print Driver gets global-string-plural return, which will 
            // return pipes instead of text...
            foreach (OptionData option in _moleculeData.Options)
            {
                // The molecule's own option strings take priority. The binding's string is used
                // only when no option matches the current value.
                if (option.ValueEnum == _dataBinding.CurrentValue)
                {
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData);
                    CurrentValueString = option.DisplayData.DisplayString;
                    return;
                }
            }
            CurrentValueString = _dataBinding.GetDisplayString(_dataBinding.CurrentValue);
        }


        //Implementation of ITile

        /// <summary>
        /// Adds the tile's control to the panel.
        /// </summary>
        /// <param name="panel">Where to put the tile</param>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }


        /// <summary>
        /// Handle visibility changes to the model provided by the data binding.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (true == IsHidden)
            {
                _userControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                _userControl.Visibility = Visibility.Visible;
            }
        }
        protected override void ProcessIsEnabledChanged()
        {
            if (IsEnabled == true)
            {
                _userControl.IsEnabled = true;
            }
            else
            {
                _userControl.IsEnabled = false;
            }

        }
    }
}
