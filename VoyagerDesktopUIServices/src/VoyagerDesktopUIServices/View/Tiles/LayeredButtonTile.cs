/*
 * Shows a button whose background image comes either from the molecule's static image or from the
 * current value of a string feature binding, and whose click runs the molecule's action. The
 * constructor only stores the data and, when the binding is a StringFeatureDataBinding, subscribes
 * to its changes. The control is built later, when BuildPresentation supplies the panel.
 * UpdateImage is the one place the image is resolved. It runs after building, after each click's
 * action, and whenever the binding reports a CurrentValue change.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;


using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility; // used for Debug only.
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.View.Templates;


namespace VoyagerDesktopUIServices.View.Tiles
{
    class LayeredButtonTile : TileBase, IButtonTile
    {
        BitmapImage _image = null;
        string _ButtonText = null;
        ButtonMoleculeData _data = null;
        /// <summary>
        /// Stays null when no binding or a binding of another type is passed, and UpdateImage then
        /// uses the static image from _data.
        /// </summary>
        StringFeatureDataBinding _dataBinding = null;
        UserControl _imageButtonControl = null;

        public LayeredButtonTile(ButtonMoleculeData data, DataBindingBase binding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            this._data = data;

            //Builder
            if (null != binding)
            {
                if (binding is StringFeatureDataBinding)
                {
                    _dataBinding = binding as StringFeatureDataBinding;
                    _dataBinding.PropertyChanged += OnDataBindingPropertyChanged;
                }
                else
                {
                    // Apart from the assert, _dataBinding stays null here, so the tile falls back
                    // to the static image.
                    ObrefenDebug.Assert(false, "Unsupported feature syntax!");
                }
            }
        }


        //image 
        public BitmapImage BackgroundImage
        {
            get
            {
                return _image;
            }
            // Unlike ButtonText, every set raises the notification, even when the same image is
            // set again.
            protected set
            {
                _image = value;
                OnPropertyChanged("BackgroundImage");
            }
        }


        public string ButtonText
        {
            get
            {
                return _ButtonText;
            }
            set
            {
                //Do not set the value if the new value is the same as the current value
                //Prevents redundant refreshes
                if (_ButtonText != value)
                {
                    _ButtonText = value;
                    OnPropertyChanged("ButtonText");
                }
            }
        }

        public void BuildUI()
        {
            bool useTransparentBorder = (bool)_data.useTransparentButtonBorder;
            VDLayeredImageButtonTemplate isButton = new VDLayeredImageButtonTemplate(useTransparentBorder);
            _imageButtonControl = isButton;

            // Without a label the text becomes an empty string rather than staying null.
            if (null != _data.Label)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                ButtonText = _data.Label.DisplayString;
            }
            else
            {
                ButtonText = "";
            }

            _imageButtonControl.DataContext = this;

            // The handler is wired and the first image is resolved before the control is added to
            // the panel.
            isButton.Button.Click += new RoutedEventHandler(Button_Click);
            UpdateImage();

            // VerticalSpacing is only changed when the data supplies one; otherwise the base value
            // is kept.
            if (null != _data.VerticalSpacing)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }
            _panel.Children.Add(_imageButtonControl);
        }

        private void OnDataBindingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentValue changes affect the image; other notifications from the binding are
            // ignored.
            if (e.PropertyName == "CurrentValue")
            {
                UpdateImage();
            }

            return; // The if eliminates PC-Lint error 715.
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // UpdateImage runs right after the action, so the button shows any value the action
            // changed without waiting for a notification.
            _viewModelServices.GetActionCenter().TakeAction(_data.Action);

            //Update the image after the action
            UpdateImage();
        }

        private void UpdateImage()
        {
            if (null == _dataBinding)
            {
                //Static image, update from the data
                string imageLocation = ImageData.GetImagePath(_viewModelServices.GetImageRequestManager().GetImageFilename(_data.Image));
                BackgroundImage = new BitmapImage(new System.Uri(imageLocation, System.UriKind.Relative));
            }
            else
            {
                //try to fetch the image from the imagedata and set it back as the button image
                string imageData = _dataBinding.CurrentValue;
                // With a binding, its current string value is itself treated as the image name
                // passed to GetImagePath.
                string imageLocation = ImageData.GetImagePath(imageData);
                BackgroundImage = new BitmapImage(new System.Uri(imageLocation, System.UriKind.Relative));
            }

            return; // The if eliminates PC-Lint error 715.
        }

        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            _panel = panel;

            //Layout the tile
            BuildUI();
        }

        //Override handlers
        protected override void ProcessIsHiddenChanged()
        {
            if (true == IsHidden)
            {
                // _imageButtonControl is assigned only in BuildUI, so this handler depends on
                // BuildPresentation having run first.
                _imageButtonControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _imageButtonControl.Visibility = System.Windows.Visibility.Visible;
            }

            return; // The if eliminates PC-Lint error 715.
        }

        /// <summary>
        /// Changes to IsEnabled are not passed on to the control.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
            //Currently not being supported
        }
    }
}
