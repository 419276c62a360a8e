/*
 * Hosts a WPF TabControl as a tile and passes on its selection events. The constructor picks
 * background and border brushes from the high-contrast setting or the data's background style,
 * then creates the TabControl with them. BuildPresentation later stores the target panel, and
 * BuildUI sizes or docks the control and adds it there. AddTab attaches tab items and hooks their
 * Selected event so ValidateTab can be raised, while selection changes raise TabSelectionChanged
 * and then a virtual hook for subclasses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Windows.Data;
using System.Linq;
using System.Windows.Media;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TabContainerTile : TileBase, ITabContainerTile
    {
        protected TabMoleculeData _data;
        protected TabControl _tabControl;
        protected List<VoyagerTabItem> _voyagerTabItems = new List<VoyagerTabItem>();
        /// <summary>
        /// True only for the length of a SetSelectedTabIndex call, which covers the
        /// SelectionChanged handlers that setting SelectedIndex raises synchronously.
        /// </summary>
        protected bool _isInitializing;
        /// <summary>
        /// Default brushes, a white background and a grey border, used unless high contrast or the
        /// gradient style replaces them.
        /// </summary>
        protected Brush tabBackgroundBrush = new SolidColorBrush(Color.FromRgb(
                0xff,
                0xff,
                0xff));
        protected Brush tabBorderBrush = new SolidColorBrush(Color.FromRgb(
                0xac,
                0xac,
                0xac));

        public TabContainerTile(TabMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            // Under high contrast the window colour decides the scheme: any window colour other
            // than pure white (255,255,255) gives a black background with a white border, and pure
            // white gives a white background with a black border. The gradient style is ignored in
            // this mode.
            if (SystemParameters.HighContrast)
            {
                Color systemWindowColor = System.Windows.SystemColors.WindowColor;
                if (systemWindowColor.R != 255 ||
                    systemWindowColor.G != 255 ||
                    systemWindowColor.B != 255)
                {
                    tabBackgroundBrush = new SolidColorBrush(Colors.Black);
                    tabBorderBrush = new SolidColorBrush(Colors.White);
                }
                else
                {
                    tabBackgroundBrush = new SolidColorBrush(Colors.White);
                    tabBorderBrush = new SolidColorBrush(Colors.Black);
                }
            }
            else if (data.BackgroundStyle == TabBackgroundStyle.GRADIENT) //if gradient
            {
                // Vertical gradient from light grey at the top to white at 90% of the height; the
                // border keeps its default grey.
                LinearGradientBrush gr = new LinearGradientBrush();
                gr.StartPoint = new Point(0.5, 0);
                gr.EndPoint = new Point(0.5, 1.0);
                GradientStop gr0 = new GradientStop();
                gr0.Color = Color.FromRgb(0xd4, 0xd4, 0xd4);
                gr0.Offset = 0.0;
                gr.GradientStops.Add(gr0);
                GradientStop gr1 = new GradientStop();
                gr1.Color = Color.FromRgb(0xff, 0xff, 0xff);
                gr1.Offset = 0.9;
                gr.GradientStops.Add(gr1);
                tabBackgroundBrush = gr;
            }

            // Must come after the brushes are chosen, because CreateTabControl copies them onto
            // the new control.
            CreateTabControl();
        }

        public event EventHandler ValidateTab;

        event EventHandler _TabSelectionChanged;
        /// <summary>
        /// The custom add accessor checks the invocation list first, so subscribing the same
        /// delegate again is ignored and the handler runs once per change. Remove needs no check,
        /// because removing a delegate that is not subscribed changes nothing.
        /// </summary>
        public event EventHandler TabSelectionChanged
        {
            add
            {
                if (_TabSelectionChanged == null || !_TabSelectionChanged.GetInvocationList().Contains(value))
                {
                    _TabSelectionChanged += value;
                }
            }
            remove
            {
                _TabSelectionChanged -= value;
            }
        }

        /// <summary>
        /// Needs _panel to be set first, as BuildPresentation does before calling it.
        /// </summary>
        public virtual void BuildUI()
        {
            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            // A docked tab control takes its height from the ActualHeight of the nearest DockPanel
            // ancestor and docks to the left; the binding replaces any fixed Height set in
            // CreateTabControl.
            if (_data.ContainerType == TabContainerType.DOCK)
            {
                Binding heightBinding = new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DockPanel), 1),
                    Path = new PropertyPath("ActualHeight")
                };

                BindingOperations.SetBinding(_tabControl,
                    TabControl.HeightProperty, heightBinding);

                DockPanel.SetDock(_tabControl, Dock.Left);
            }
            _panel.Children.Add(_tabControl);
        }

        private void CreateTabControl()
        {
            _tabControl = new TabControl();

            // Height -1 means stretch to fill, 0 means the default tab height (20 more under high
            // contrast), and any other value is used as given. For example, Height 0 with high
            // contrast on gives APP_TAB_HEIGHT + 20.
            if (_data.Height != -1)
            {
                if (SystemParameters.HighContrast)
                {
                    _tabControl.Height = _data.Height == 0 ? VDConstants.APP_TAB_HEIGHT + 20 : _data.Height;
                }
                else
                {
                _tabControl.Height = _data.Height == 0 ? VDConstants.APP_TAB_HEIGHT : _data.Height;
            }
            }
            else
            {
                _tabControl.VerticalAlignment = VerticalAlignment.Stretch;
            }
            _tabControl.Background = tabBackgroundBrush;
            _tabControl.BorderBrush = tabBorderBrush;
            if (_data.StyleType == TabStyleType.IMAGE_ON_BOTTOM)
            {
                _tabControl.TabStripPlacement = Dock.Bottom;
            }
            _tabControl.SelectionChanged += TabControl_SelectionChanged;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            if (tabControl != null)
            {
                // A selection change that leaves the control with no items, such as clearing it,
                // is not reported.
                if (tabControl.Items.Count == 0)
                {
                    return;
                }
            }

            if (_TabSelectionChanged != null)
            {
                _TabSelectionChanged(this, EventArgs.Empty);
            }

            // Event subscribers run before the subclass hook.
            OnTabSelectionChanged();
        }

        protected virtual void OnTabSelectionChanged()
        {
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                // Hidden keeps the control's layout space, unlike Collapsed.
                _tabControl.Visibility = Visibility.Hidden;
            }
            else
            {
                _tabControl.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            _tabControl.IsEnabled = IsEnabled;
        }

        public void AddTab(ITabItem iTabItem, bool isEnabled = true)
        {
            // Only VoyagerTabItem instances are added; any other ITabItem is ignored without
            // notice.
            VoyagerTabItem tabItem = iTabItem as VoyagerTabItem;
            
            if (tabItem != null)
            {
                tabItem.TabItem.BorderBrush = tabBorderBrush;

                // Make sure we remove any previous item parent before adding to new parent
                TabControl oldTabControl = tabItem.TabItem.Parent as TabControl;

                // A WPF element can have only one logical parent, so a tab still owned by another
                // TabControl is released by clearing all of that control's items before it is
                // added here.
                if (oldTabControl != null)
                {
                    oldTabControl.Items.Clear();
                }

                // isEnabled can only disable here; passing true leaves a tab that was already
                // disabled as it was.
                if (!isEnabled)
                {
                    tabItem.TabItem.IsEnabled = false;
                }

                Selector.AddSelectedHandler(tabItem.TabItem, TabItem_Selected);

                _tabControl.Items.Add(tabItem.TabItem);
            }
        }

        private void TabItem_Selected(object sender, RoutedEventArgs e)
        {
            // ValidateTab is raised, with the selected tab as sender, only when the control
            // already has a different selected item; nothing is raised when no item was selected
            // before.
            if (_tabControl.SelectedItem != null && _tabControl.SelectedItem != sender)
            {
                ValidateTab?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Finds the tab by reference among the control's items and sets its enabled state; a tab
        /// that is not in this control, or an ITabItem that is not a VoyagerTabItem, is left alone.
        /// </summary>
        public void EnableTab(ITabItem iTabItem, bool isEnabled = true)
        {
            if (_tabControl == null)
            {
                return;
            }

            VoyagerTabItem tabItem = iTabItem as VoyagerTabItem;

            if (tabItem == null)
            {
                return;
            }

            foreach (var item in _tabControl.Items)
            {
                TabItem innerTabItem = item as TabItem;
                if (innerTabItem != null)
                {
                    if (innerTabItem == tabItem.TabItem)
                    {
                        innerTabItem.IsEnabled = isEnabled;
                        return;
                    }
                }
            }
        }


        public int GetSelectedTabIndex()
        {
            return _tabControl.SelectedIndex;
        }

        /// <summary>
        /// The flag wraps the SelectedIndex assignment so that the SelectionChanged handlers it
        /// triggers run with _isInitializing true; it is set back to false afterwards.
        /// </summary>
        public void SetSelectedTabIndex(int iIndex, bool isInitializing)
        {
            _isInitializing = isInitializing;
            _tabControl.SelectedIndex = iIndex;
            _isInitializing = false;
        }
    }
}
