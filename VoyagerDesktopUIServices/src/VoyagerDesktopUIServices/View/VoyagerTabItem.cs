/*
 * Wraps a WPF TabItem built from TabData and turns the data's style type into either a text header
 * or an icon header with a tooltip. The constructor builds the tab at once, so TabItem is ready
 * after construction, and SetContent supplies the content later. Under high contrast, the tab's
 * colours are forced to black on white or white on black. The label and container id are read
 * straight from the TabData.
 */
using System.Windows;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Automation;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using VoyagerDesktopUIServices.ViewModel.Interfaces;
    using VoyagerDesktopUIServices.ViewModel.Data;

    internal class VoyagerTabItem : ITabItem
    {
        #region Constructors

        /// <summary>
        /// The data and services are stored before BuildTabItem runs because AddHeader reads both
        /// of them.
        /// </summary>
        public VoyagerTabItem(TabData data, IViewModelServices viewModelServices)
        {
            _data = data;
            _viewModelServices = viewModelServices;
            BuildTabItem();
        }

        #endregion

        #region ITabItem

        public TabItem TabItem
        {
            get
            {
                return _tabItem;
            }
        }

        /// <summary>
        /// The value is only stored here, and nothing in this class reads or sets it.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }

            set
            {
                if (_isInitialized != value)
                {
                    _isInitialized = value;
                }
            }
        }

        /// <summary>
        /// Each call creates a fresh TabItem, so content set earlier on the old one is not carried
        /// over.
        /// </summary>
        public void BuildTabItem()
        {
            _tabItem = new TabItem();

            if (SystemParameters.HighContrast)
            {
                Color backgroundColor = (SystemColors.WindowColor);
                // A window colour of exactly pure white selects the light scheme. Any other
                // colour, such as black (0,0,0) or a tinted theme, selects white text on black.
                if (backgroundColor.R != 255 || backgroundColor.G != 255 || backgroundColor.B != 255)
                {
                    TabItem.Background = new SolidColorBrush(System.Windows.Media.Colors.Black);
                    TabItem.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White);
                    TabItem.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
                }
                else
                {
                    TabItem.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
                    TabItem.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
                    TabItem.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
                }
                
            }

            AddHeader();
        }

        public void SetContent(object contentControl)
        {
            TabItem.Content = contentControl;
        }

        public string GetLabelDisplayString()
        {
            return _data.Label.DisplayString;
        }

        public string GetContainerId()
        {
            return _data.ContainerId;
        }

        #endregion

        #region Implementation

        private void AddHeader()
        {
            switch (_data.StyleType)
            {
                case TabStyleType.TABSTYLETEXT:
                    {
                        // The label's display string is refreshed through the string request
                        // manager before it is copied into the header.
                        _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                        TabItem.Header = _data.Label.DisplayString;
                        break;
                    }
                case TabStyleType.TABSTYLETEXTANDICON:
                case TabStyleType.TABSTYLEICON:
                    {
                        // The image path is resolved from the image source and loaded as a
                        // relative URI.
                        string path = ImageData.GetImagePath(_data.Image.Source);
                        var image = new BitmapImage(new System.Uri(path, System.UriKind.Relative));

                        StackPanel m_stackPanel = new StackPanel();
                        m_stackPanel.Orientation = Orientation.Horizontal;

                        Image m_img = new Image();
                        m_img.Source = image;
                        m_img.Margin = new Thickness(10, 2, 10, 2);

                        // The tab's height and width are bound to the ActualHeight and ActualWidth
                        // of an element named "i", found by name lookup.
                        Binding b = new Binding() { ElementName = "i", Path = new PropertyPath("ActualHeight") };
                        BindingOperations.SetBinding(_tabItem, TabItem.HeightProperty, b);
                        b = new Binding() { ElementName = "i", Path = new PropertyPath("ActualWidth") };
                        BindingOperations.SetBinding(_tabItem, TabItem.WidthProperty, b);

                        // Icon tabs may have no label, and then the image gets no tooltip and the
                        // tab no automation name.
                        if (_data.Label != null)
                        {
                            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                            // An empty display string also skips the tooltip, so the tab gets no
                            // automation name here.
                            if (_data.Label.DisplayString.Length > 0)
                            {
                                var tt = new TextBlock();
                                tt.Text = _data.Label.DisplayString;
                                tt.Style = (Style)Application.Current.Resources["ToolTipStyle"];
                                m_img.ToolTip = tt;

                                // Sets the Name attribute to ToolTip string
                                TabItem.SetValue(AutomationProperties.NameProperty, tt.Text);
                            }
                        }

                        // The header holds only the image, even for the text and icon style. The
                        // label text appears only as the tooltip and the automation name.
                        m_stackPanel.Children.Add(m_img);
                        TabItem.Header = m_stackPanel;
                        break;
                    }

                default:
                    {
                        // Any other style only asserts and leaves the header unset.
                        ObrefenDebug.Assert(false, "Unhandled tab style: " + _data.StyleType.ToString());
                        break;
                    }
            }
        }

        #endregion

        #region Data
        TabItem _tabItem;
        bool _isInitialized;
        TabData _data;
        IViewModelServices _viewModelServices;
        #endregion
    }
}
