using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the programs' main windows. Each window names its own buttons and content panel, so
    /// every member of IMainWindow is left to it; the base keeps the LogCurrentSettings listeners,
    /// which a window raises through _LogCurrentSettings.
    /// </summary>
    public abstract class MainWindowBase : Window, IMainWindow
    {
        protected EventHandler _LogCurrentSettings;

        public event EventHandler LogCurrentSettings
        {
            add { _LogCurrentSettings += value; }
            remove { _LogCurrentSettings -= value; }
        }

        public abstract void Initialize(IActionHandler actionHandler, IViewModelServices viewModelServices);

        public abstract void SetParent(IntPtr intPtr);

        public abstract void SetWindowTitle(string sTitle);

        public abstract void ShowWindow();

        public abstract void HideWindow();

        public abstract ICommand OkCommand { get; set; }

        public abstract ICommand CancelCommand { get; set; }

        public abstract ICommand CloseCommand { get; set; }

        public abstract ICommand InitializedCommand { get; set; }

        public abstract RelayCommand HelpCommand { get; set; }

        public abstract Panel GetContentPanel();
    }
}
