/*
 * Changes which features of a summary-with-menu tile count toward its info-button message.
 * ColorCorrection counts only while its current value is black and white, and every other feature
 * always counts.
 */
using Obrefen.Printers.Extensions.Common.View;
using System.Windows.Controls;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class ColorCorrectionMenuTile : SummaryWithMenuTile
    {
        public ColorCorrectionMenuTile(SummaryWithMenuMoleculeData data, 
                                       Dictionary<FeatureEnum, DataBindingBase> dataBindings, 
                                       IViewModelServices viewModelServices, 
                                       DataBindingBase configBinding = null) 
                : base(data, dataBindings, viewModelServices, configBinding)
        {
        }

        protected override bool DoesFeatureParticipateInInfoButtonMessage(KeyValuePair<FeatureEnum, DataBindingBase> binding)
        {
            // Any other feature returns true. So does a ColorCorrection binding that is not an
            // OptionFeatureDataBinding. For example, ColorCorrection set to
            // Color_Correction_BlackandWhite returns true, and any other value returns false.
            if (binding.Key == FeatureEnum.ColorCorrection)
            {
                OptionFeatureDataBinding dataBinding = binding.Value as OptionFeatureDataBinding;
                if (dataBinding != null)
                {
                    return (dataBinding.CurrentValue == ValueEnum.Color_Correction_BlackandWhite);
                }
            }
            return true;
        }
    }
}
