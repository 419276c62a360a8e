/*
 * Builds the two text lines of the image shift summary from the data source's margin-scale values.
 * ResetSummaryLines picks one of three layouts: a printer-default message when image shift is
 * unsupported, a millimetre layout when the shift method is back-to-back, and an inch layout
 * otherwise. In the last two layouts Line1 shows side 1 and, for two-sided output, Line2 shows
 * side 2. OnInitializeSummaryCompleted calls it only after settings were saved or changed, and the
 * summary is always sized for two lines.
 */
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows.Resources;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View;

namespace Obrefen.Printers.Extensions.Common.View
{
    internal class ImageShiftSummaryHelper : SummaryHelper
    {
        // Public Methods
        public ImageShiftSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null /*no objectToBindTo*/)
        {
        }

        public void ResetSummaryLines()
        {
            // Holds the effective paper-sided value; it is only read inside the branches that
            // assign it.
            ValueEnum valueEnum = ValueEnum.UNSPECIFIED;
            // Both checks lead to the default message: the feature may be listed as unsupported,
            // or it may report FEATURE_NOT_SUPPORTED as its current option.
            if (!_dataSource.IsFeatureSupported(FeatureEnum.V2_FEA_IMAGE_SHIFT) ||
                _dataSource.GetOptionValue(FeatureEnum.V2_FEA_IMAGE_SHIFT) == ValueEnum.FEATURE_NOT_SUPPORTED)
            {
                // UpdateDisplayString fills stringData.DisplayString from the resource id. Line2
                // is then blanked so no earlier shift values stay on screen.
                StringData stringData = new StringData("IDS_PRINTER_DEFAULT", StringRequest.UNSPECIFIED, false);
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(stringData);
                Line1.DisplayString = stringData.DisplayString;
                if (Line2 != null)
                {
                    Line2.DisplayString = "";
                }
            }
            else if (_dataSource.GetOptionValue(FeatureEnum.V2_FEA_SHIFT_METHOD) == ValueEnum.V2_OPTVAL_SHFT_BACKTOBACK)
            {
                // Back-to-back shifts are shown in millimetres with 2 as the last argument, while
                // the final branch uses inches with 1. The horizontal and vertical values fill the
                // two placeholders of the side-1 resource string in that order.
                string value = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_1_H,
                    CoreInterop.DimensionClr.UnitsEnumClr.MILLIMETRES, Convert.ToUInt32(2));
                string value2 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_1_V,
                    CoreInterop.DimensionClr.UnitsEnumClr.MILLIMETRES, Convert.ToUInt32(2));
                Line1.DisplayString = string.Format(_viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGE_SHIFT_SIDE1_SUMMARY"), value, value2);
                // Line2 gets side-2 values only when sided printing is a feature and its effective
                // value is anything but one-sided. When sided printing is not a feature at all,
                // Line2 is blanked.
                if (_dataSource.IsFeatureSupported(FeatureEnum.V2_FEA_PAPER_SIDED))
                {
                    valueEnum = _dataSource.GetEffectiveOptionValue(FeatureEnum.V2_FEA_PAPER_SIDED);
                    if (valueEnum != ValueEnum.V2_OPTVAL_SD_1SIDED)
                    {
                        string value3 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_2_H, 
                            CoreInterop.DimensionClr.UnitsEnumClr.MILLIMETRES, Convert.ToUInt32(2));
                        string value4 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_2_V, 
                            CoreInterop.DimensionClr.UnitsEnumClr.MILLIMETRES, Convert.ToUInt32(2));

                        Line2.DisplayString = string.Format(_viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGE_SHIFT_SIDE2_SUMMARY"), value3, value4);
                    }
                }
                else
                {
                    Line2.DisplayString = "";
                }
            }
            else
            {
                // Same steps as the back-to-back branch, but in inches with 1 as the last
                // argument.
                string value = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_1_H,
                    CoreInterop.DimensionClr.UnitsEnumClr.INCHES, Convert.ToUInt32(1));
                string value2 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_1_V,
                    CoreInterop.DimensionClr.UnitsEnumClr.INCHES, Convert.ToUInt32(1));

                Line1.DisplayString = string.Format(_viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGE_SHIFT_SIDE1_SUMMARY"), value, value2);

                if (_dataSource.IsFeatureSupported(FeatureEnum.V2_FEA_PAPER_SIDED))
                {
                    valueEnum = _dataSource.GetEffectiveOptionValue(FeatureEnum.V2_FEA_PAPER_SIDED);

                    if (valueEnum != ValueEnum.V2_OPTVAL_SD_1SIDED)
                    {
                         string value3 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_2_H,
                            CoreInterop.DimensionClr.UnitsEnumClr.INCHES, Convert.ToUInt32(1));
                        string value4 = _dataSource.GetDimensionValueAsString(FeatureEnum.V2_FEA_MARGIN_SCALE_SIDE_2_V,
                            CoreInterop.DimensionClr.UnitsEnumClr.INCHES, Convert.ToUInt32(1));

                        Line2.DisplayString = string.Format(_viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGE_SHIFT_SIDE2_SUMMARY"), value3, value4);
                    }
                }
                else
                {
                    Line2.DisplayString = "";
                }

            }
            
        }

        // Overrides
        protected override int GetSummaryHeight(int index)
        {
            // Returns the two-line height for every index, matching the Line1 and Line2 layout.
            return VDConstants.SUMMARY_HEIGHT_2_FEATURE;
        }

        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // Lines are rebuilt only when the settings were saved or changed; otherwise the
            // existing lines are left as they are.
            if (isSavedOrChangedSettings)
            {
                ResetSummaryLines();
            }
        }
    }
}
