/*
 * Adds a drop-down menu of fixed text choices to a text-edit tile, where picking a choice replaces
 * the edit text with it. CreateTextBoxControl builds the template, wires the button and menu
 * events, and fills the menu once from the service that matches the tile's type. The menu's open
 * state is held in _bMenuOpen, and _bMouseOverButton decides whether the menu closing should clear
 * that state.
 */
using CoreInterop;
using System;
using System.Windows;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Data;
using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.View;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Interfaces;
using System.Windows.Controls;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TextEditWithMenuTile : TextEditTile
    {
        /// <summary>
        /// The same object is also stored in the base _textBoxControl, so the base tile works with
        /// it as its text box while this class reaches the button and menu through this typed
        /// reference.
        /// </summary>
        private VDTextEditWithAcceleratorsTemplate _textEditWithAcceleratorTemplate;
        
        /// <summary>
        /// True while the menu was opened by the button; each button click reads it to decide
        /// whether to open or close the menu.
        /// </summary>
        protected bool _bMenuOpen;
        protected bool _bMouseOverButton;

        public TextEditWithMenuTile(TextEditMoleculeData data, StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices) :base(data, dataBinding, null, viewModelServices)
        {
        }

        protected override void CreateTextBoxControl()
        {
            // The template is both the text box and the host of the drop-down button and
            // accelerator menu, so it must exist before any of the handlers below are attached.
            _textEditWithAcceleratorTemplate = new VDTextEditWithAcceleratorsTemplate();
            _textBoxControl = _textEditWithAcceleratorTemplate;

            // A height of zero or less keeps the template's own text box height.
            if (_data.Height > 0)
            {
                _textEditWithAcceleratorTemplate.TextBox.Height = _data.Height;
            }
            _textEditWithAcceleratorTemplate.DropDownButton.Click += new RoutedEventHandler(DropDownButton_Click);

            _textEditWithAcceleratorTemplate.DropDownButton.MouseEnter += new MouseEventHandler(Button_MouseEnter);
            _textEditWithAcceleratorTemplate.DropDownButton.MouseLeave += new MouseEventHandler(Button_MouseLeave);

            // Each closing of the menu, whether from a pick or a click elsewhere, passes through
            // ContextMenu_Closed so the open flag can be kept in step.
            _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
            AddAccelerators();
        }

        private void AddAccelerators(){

            // The tile type picks the source of the menu strings, which are read once here, so
            // entries that change in the service later are not added.
            switch (base._data.Type)
            {
                case TextEditMoleculeData.TextEditType.ANNOTATION_NAME:
                    foreach (string accelerator in base._viewModelServices.GetAnnotationService().GetAnnotationNameAccelerators())
                    {
                        AddAccelerator(accelerator);
                    }
                    break;
                case TextEditMoleculeData.TextEditType.PRESET_NAME:
                    foreach (string accelerator in base._viewModelServices.GetSavedSettingsHandler().GetSavedSettingsNameAccelerators())
                    {
                        AddAccelerator(accelerator);
                    }
                    break;
                // Any other tile type gets these two fixed entries.
                default:
                    AddAccelerator("Hello World");
                    AddAccelerator("Goodbye Columbus");
                    break;
            }

        }

        private void AddAccelerator(string displayString)
        {
            var menuItemControl = new System.Windows.Controls.MenuItem ();
            menuItemControl.Header = displayString;
            // Each item is its own data context, and its header string is the text that a click
            // copies into the edit.
            menuItemControl.DataContext = menuItemControl;
            menuItemControl.IsChecked = false;
            menuItemControl.Click += new RoutedEventHandler(menuItem_Click);
            _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.Items.Add(menuItemControl);

        }

        /// <summary>
        /// The clicked item's header string becomes the new edit content, so the menu text and the
        /// inserted text are always the same.
        /// </summary>
        void menuItem_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem item = e.OriginalSource as System.Windows.Controls.MenuItem;
            EditContent = item.Header.ToString();
        }

        /// <summary>
        /// The menu opens below the text box rather than the button, so it lines up with the field
        /// it fills.
        /// </summary>
        private void DropDownButton_Click(object sender, RoutedEventArgs e)
        {

            if (!this._bMenuOpen)
            {
                _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.PlacementTarget = _textEditWithAcceleratorTemplate.TextBox;
                _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.IsOpen = true;
                _bMenuOpen = true;
            }
            else
            {
                _textEditWithAcceleratorTemplate.TextEditAcceleratorMenu.IsOpen = false;
                _bMenuOpen = false;
            }
        }

        private void Button_MouseLeave(object sender, RoutedEventArgs e)
        {
            _bMouseOverButton = false;
        }

        private void Button_MouseEnter(object sender, RoutedEventArgs e)
        {
            _bMouseOverButton = true;
        }

        /// <summary>
        /// A click on the button while the menu is open also closes the menu first; leaving the
        /// flag true in that case lets the following Click see the menu as open and close it
        /// instead of reopening it.
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (!_bMouseOverButton)
            {
                this._bMenuOpen = false;
            }
        }
    }
}
