using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// One option of a tile's list or menu: the option's data, whether it is the current value,
    /// whether it may be chosen, and the info badge that a restriction message gives it.
    /// </summary>
    public class OptionItem : INotifyPropertyChanged
    {
        private bool _isSelected;
        private bool _isEnabled;

        public OptionItem(OptionData data, bool isSelected, bool isEnabled, string cbrMessage = null, string configRestrictionMessage = null, object tag = null)
        {
            Data = data;
            _isSelected = isSelected;
            _isEnabled = isEnabled;
            Tag = tag;
            SetInfoButtonData(cbrMessage, configRestrictionMessage);
        }

        public OptionData Data { get; private set; }

        public object Tag { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public Visibility InfoImageVisibility { get; private set; } = Visibility.Collapsed;

        public BitmapImage InfoButtonImageSource { get; private set; }

        public string InfoButtonTooltip { get; private set; }

        /// <summary>
        /// A menu shows the item by its display string.
        /// </summary>
        public override string ToString()
        {
            return Data != null && Data.DisplayData != null ? Data.DisplayData.DisplayString : "";
        }

        /// <summary>
        /// As for a submenu item: a cbr message wins over a configuration restriction message.
        /// </summary>
        private void SetInfoButtonData(string cbrMessage, string configRestrictionMessage)
        {
            string message = !string.IsNullOrEmpty(cbrMessage) ? cbrMessage : configRestrictionMessage;
            if (!string.IsNullOrEmpty(message))
            {
                InfoImageVisibility = Visibility.Visible;
                InfoButtonTooltip = message;
                string image = !string.IsNullOrEmpty(cbrMessage) ? "UI_Overlay_IconBadge_16_FAC.png" : "UI_Overlay_IconBadge_16_XML.png";
                InfoButtonImageSource = new BitmapImage(new Uri(ImageData.GetImagePath(image), UriKind.Relative));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
