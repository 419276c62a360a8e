/*
 * Offers the desktop image list as selectable items and writes the chosen image name to a string
 * feature. The constructor takes the first StringFeatureDataBinding among the given bindings.
 * Without one, the items are still shown, none is marked current, and choosing one does nothing.
 * BuildPresentation fills the items, marking the one equal to the feature's converted current
 * value, and then adds the template. Each item reports a selection back through OnImageSelected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The icons a saved setting can be given, as a row of image buttons; the chosen icon's name
    /// is written to the observed string feature (the saved setting's image).
    /// </summary>
    class SavedSettingsImageSelectionTile : TileBase, IMultiFeatureObserverTile
    {
        private StringFeatureDataBinding _imageBinding;
        private VDImageRadioButtonTemplate _control;
        private ObservableCollection<SavedSettingsImageItem> _imageItems = new ObservableCollection<SavedSettingsImageItem>();

        public SavedSettingsImageSelectionTile(Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            // Enumeration order decides which string binding is taken when there are several;
            // bindings of other types are skipped.
            foreach (DataBindingBase binding in dataBindings.Values)
            {
                if (_imageBinding == null)
                {
                    _imageBinding = binding as StringFeatureDataBinding;
                }
            }
        }

        public ObservableCollection<SavedSettingsImageItem> ImageItems
        {
            get { return _imageItems; }
        }

        public void BuildUI()
        {
            // A null feature value is converted as an empty string, and the converted name is
            // compared with each entry of the list.
            string current = _imageBinding != null ? SavedSettingsImageUtility.ConvertImage(_imageBinding.CurrentValue ?? "", SavedSettingsImageUtility.AppContext.DESKTOP) : null;
            foreach (string imageName in SavedSettingsImageUtility.GetImageList(SavedSettingsImageUtility.AppContext.DESKTOP))
            {
                // Each item gets OnImageSelected as its callback.
                _imageItems.Add(new SavedSettingsImageItem(imageName, imageName == current, OnImageSelected));
            }

            _control = new VDImageRadioButtonTemplate();
            _control.DataContext = this;
            _panel.Children.Add(_control);
        }

        private void OnImageSelected(SavedSettingsImageItem item)
        {
            // The check compares the stored value as it is, not the converted form BuildUI used,
            // and skips the transaction when the two are equal.
            if (_imageBinding != null && _imageBinding.CurrentValue != item.ImageName)
            {
                using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
                {
                    _imageBinding.SetCurrentValue(item.ImageName);
                    transaction.Close(true);
                }
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
