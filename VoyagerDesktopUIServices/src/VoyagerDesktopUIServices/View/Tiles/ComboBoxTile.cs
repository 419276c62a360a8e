/*
 * Picks the combo template by the molecule's style, fills in the fields ComboTileBase works with,
 * and then hands over to the base BuildUI.
 */
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Combo box of an option feature's supported values. The pop-up style (print-time prompts)
    /// shows its label above the combo in its own template.
    /// </summary>
    class ComboBoxTile : ComboTileBase
    {
        public ComboBoxTile(OptionMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            : base(data, dataBinding, viewModelServices)
        {
        }

        /// <summary>
        /// The molecule's style, public and read-only on the tile that serves as the template's
        /// data context.
        /// </summary>
        public OptionMoleculeData.StyleType ComboBoxStyle
        {
            get { return _moleculeData.Style; }
        }

        public override void BuildUI()
        {
            ComboTemplateBase template;
            // Only the pop-up style gets the header text, which is set from Label on that
            // template.
            if (_moleculeData.Style == OptionMoleculeData.StyleType.POPUP)
            {
                VDPopupComboTemplate popupTemplate = new VDPopupComboTemplate();
                popupTemplate.HeaderTextBlock1.Text = Label;
                template = popupTemplate;
            }
            else
            {
                template = new VDComboTemplate();
            }

            // The template, its combo box, the item template selector and the selection handler
            // are all in place before base.BuildUI runs, which is why it is called last.
            template.DataContext = this;
            _userControl = template;
            _comboBox = template.TheComboBox;
            _comboBox.ItemTemplateSelector = new ComboBoxItemTemplateSelector();
            _comboBox.SelectionChanged += comboBox_SelectionChanged;

            base.BuildUI();
        }
    }
}
