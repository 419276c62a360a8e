using System.ComponentModel;
using System.Windows;

using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// One line of a summary: the text shown for a summarized feature and whether it is shown.
    /// Data is the summary item the line was built from (null for lines a helper composes).
    /// </summary>
    public class SummaryLineItem : INotifyPropertyChanged
    {
        private string _displayString;
        private Visibility _itemVisibility = Visibility.Visible;

        public SummaryLineItem()
        {
        }

        public SummaryLineItem(SummaryItemData data)
        {
            Data = data;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SummaryItemData Data { get; private set; }

        public string DisplayString
        {
            get { return _displayString; }
            set
            {
                if (_displayString != value)
                {
                    _displayString = value;
                    OnPropertyChanged("DisplayString");
                }
            }
        }

        public Visibility ItemVisibility
        {
            get { return _itemVisibility; }
            set
            {
                if (_itemVisibility != value)
                {
                    _itemVisibility = value;
                    OnPropertyChanged("ItemVisibility");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
