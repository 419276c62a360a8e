/*
 * Adjusts the layout summary. It is kept to one line, and the imposition and booklet finishing
 * lines are hidden. The image shows a booklet fold icon when folding is selected and defers to the
 * base image logic otherwise.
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
    class LayoutSummaryHelper : SummaryHelper
    {
        // Public Methods
        public LayoutSummaryHelper (SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null /*no objectToBindTo*/)
        {
        }

        public void UpdateSummaryLinesAfterUserInput()
        {
        }

        // Overrides
        protected override int GetSummaryHeight(int index)
        {
            //force 1 line in summary
            return  VoyagerDesktopUIServices.View.VDConstants.SUMMARY_HEIGHT_1_FEATURE;
        }

        /// <summary>
        /// The booklet icons apply only when booklet finishing is supported and set to fold or
        /// fold-and-staple. Any other value, or an unsupported feature, falls through to the base
        /// image selection.
        /// </summary>
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            if (_dataSource.IsFeatureSupported(FeatureEnum.V2_FEA_2D_BOOKLET_FINISHING))
            {
                ValueEnum foldingValue = _dataSource.GetOptionValue(FeatureEnum.V2_FEA_2D_BOOKLET_FINISHING);
                if (foldingValue == ValueEnum.V2_OPTVAL_BKF_FOLD || 
                    foldingValue == ValueEnum.V2_OPTVAL_BKF_FOLD_STAPLE)
                {
                    ImageData imageToDisplay = new ImageData();
                    imageToDisplay.Source = null;
                    if (foldingValue == ValueEnum.V2_OPTVAL_BKF_FOLD)
                    {
                        imageToDisplay.Source = "PageLayout_24_BookletCreation_Fold.png";
                    }
                    else
                    {
                        imageToDisplay.Source = "PageLayout_24_BookletCreation_FoldAndStaple.png";
                    }

                    // Returning here keeps the base call below from replacing the booklet icon.
                    SetSummaryImage(imageToDisplay);
                    return;
                }
            }
            
            base.UpdateSummaryImageBasedOnCurrentValues();
        }

        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // These lines are hidden on every completion, whether or not settings changed. Booklet
            // finishing still drives the image even though its line is hidden.
            SetSummaryLineVisibility(FeatureEnum.V2_FEA_IMPOSITION, false);
            SetSummaryLineVisibility(FeatureEnum.V2_FEA_2D_BOOKLET_FINISHING, false);
        }
    }
}
