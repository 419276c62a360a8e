/*
 * Merges the single-staple position into the multi-staple summary line. Line lookups are routed to
 * the MULTI_L staple line. Line text that reads as the plain one-staple string is replaced with a
 * corner-specific string taken from the position option. When no staple is chosen, the image is
 * set to the MULTI_L value's own icon before the base image update runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.View
{
    class MultiStapleSummaryHelper : SummaryHelper
    {
        // Public Methods
        public MultiStapleSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null /*no objectToBindTo*/)
        {
        }

        public override SummaryLineItem GetSummaryLineByFeatureEnum(FeatureEnum eFeature)
        {
            // Only a request for the position feature, while that feature reports
            // FEATURE_NOT_SUPPORTED, looks up its own line. Every other feature, including the
            // position feature, resolves to the MULTI_L line.
            if (eFeature == FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L_POSITION &&
                _dataSource.GetOptionValue(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L_POSITION) == 
                ValueEnum.FEATURE_NOT_SUPPORTED)
            {
                return base.GetSummaryLineByFeatureEnum(eFeature);
            }
            return base.GetSummaryLineByFeatureEnum(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L);
        }

        public override void LineItemDisplayStringChanged(SummaryLineItem lineItem)
        {
            string textForOneSt = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_STAPLE_ONE");
            // The replacement applies only when the text exactly equals the one-staple resource
            // text and the position feature is supported. For example, with the position at top
            // left, the text becomes the top-left one-staple string. Position values other than
            // the four corners leave the text unchanged.
            if (lineItem.DisplayString == textForOneSt &&
                _dataSource.IsFeatureSupported(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L_POSITION))
            {
                switch (_dataSource.GetOptionValue(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L_POSITION))
                {
                    case ValueEnum.V2_OPTVAL_CSF_TOP_LEFT:
                        // If setting DisplayString calls back into this method, the new text no
                        // longer equals the one-staple text, so no further replacement happens.
                        lineItem.DisplayString = 
                            _viewModelServices.GetStringRequestManager().LoadString("IDS_ONE_STAPLE_TOP_LEFT", true);
                        break;
                    case ValueEnum.V2_OPTVAL_CSF_BOTTOM_LEFT:
                        lineItem.DisplayString = 
                            _viewModelServices.GetStringRequestManager().LoadString("IDS_ONE_STAPLE_BOTTOM_LEFT", true);
                        break;
                    case ValueEnum.V2_OPTVAL_CSF_TOP_RIGHT:
                        lineItem.DisplayString = 
                            _viewModelServices.GetStringRequestManager().LoadString("IDS_ONE_STAPLE_TOP_RIGHT", true);
                        break;
                    case ValueEnum.V2_OPTVAL_CSF_BOTTOM_RIGHT:
                        lineItem.DisplayString = 
                            _viewModelServices.GetStringRequestManager().LoadString("IDS_ONE_STAPLE_BOTTOM_RIGHT", true);
                        break;
                }
            }
        }

        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            ValueEnum currentStaplePositionValue =
                        _dataSource.GetOptionValue(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L);

            // The base update below still runs in both cases, after this image is set.
            if (currentStaplePositionValue == ValueEnum.V2_OPTVAL_CSF_NONE)
            {
                ImageData imageToDisplay = GetImageForCurrentValueForFeature(FeatureEnum.V2_FEA_CORNER_1_STAPLE_MULTI_L);
                SetSummaryImage(imageToDisplay);
            }
            
            base.UpdateSummaryImageBasedOnCurrentValues();

        }
    }
}
