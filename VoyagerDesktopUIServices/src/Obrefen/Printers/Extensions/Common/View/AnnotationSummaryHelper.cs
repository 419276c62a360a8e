/*
 * Builds the annotation summary from the annotation handler's element collection, one text line
 * per element. An empty collection gives a single Off line, and more than six elements turn the
 * sixth line into an ellipsis. The height is fixed at one feature, and the image depends on the
 * document source setting. On initialization, lines, image and height are updated in that order
 * whatever the flag says.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using VoyagerDesktopUIServices.View;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.View
{
    internal class AnnotationSummaryHelper : SummaryHelper
    {
        /// <summary>
        /// Obtained once in the constructor and asked for the current element collection on each
        /// reset.
        /// </summary>
        private VoyagerDesktopUIServices.ViewModel.AnnotationHandler _annotationHandler;

        /// Class Constructor
        public AnnotationSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, viewModelServices, dataSource, options)
        {
            _annotationHandler = _viewModelServices.GetAnnotationService();
        }

        /// <summary>
        /// Resets the Summary Lines after re-ordering
        /// </summary>
        public void ResetSummaryLines()
        {
            // The collection is fetched again on every call, so the lines follow its current
            // order.
            ObservableCollection<AnnotationElement> annotationElementCol = _annotationHandler.GetAnnotationElementCol(_dataSource);

            // Reset the Sumamry lines back to default
            this.SummaryTemplateIndex = 0;
            // SummaryTemplateIndex is zeroed above and each Create helper adds one, so it ends at
            // the number of lines built: 0 elements give 1 (the Off line), 3 give 3, 9 give 6.
            // Lines past that count are not reassigned here.
            if (annotationElementCol.Count == 0)
            {
                this.Line1 = CreateOffSummaryLineItem();
            }
            if (annotationElementCol.Count >= 1)
            {
                this.Line1 = CreateSummaryLineItem(annotationElementCol[0]);
            }
            if (annotationElementCol.Count >= 2)
            {
                this.Line2 = CreateSummaryLineItem(annotationElementCol[1]);
            }
            if (annotationElementCol.Count >= 3)
            {
                this.Line3 = CreateSummaryLineItem(annotationElementCol[2]);
            }
            if (annotationElementCol.Count >= 4)
            {
                this.Line4 = CreateSummaryLineItem(annotationElementCol[3]);
            }
            if (annotationElementCol.Count >= 5)
            {
                this.Line5 = CreateSummaryLineItem(annotationElementCol[4]);
            }
            // Exactly six elements fill the sixth line with the sixth element; seven or more put
            // the ellipsis there, so the fifth element is the last shown as text.
            if (annotationElementCol.Count == 6)
            {
                this.Line6 = CreateSummaryLineItem(annotationElementCol[5]);
            }
            else if (annotationElementCol.Count > 6)
            {
                this.Line6 = CreateMoreSummaryLineItem();
            }
        }

        /// Get the summary height. Always returns the height of one feature
        protected override int GetSummaryHeight(int index)
        {
            // The index argument is ignored.
            return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
        }

        /// On Initialization of summary is complete
        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // Runs regardless of isSavedOrChangedSettings, and the height is updated only after
            // lines and image are set.
            ResetSummaryLines();
            UpdateImage();
            this.UpdateSummaryHeightBasedOnVisibleLines();
        }

        /// <summary>
        /// Overridden but left empty
        /// </summary>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
        }

        /// <summary>
        /// Joins the type and text display strings with no separator and bumps SummaryTemplateIndex
        /// as a side effect, which is why ResetSummaryLines zeroes the index first.
        /// </summary>
        private SummaryLineItem CreateSummaryLineItem(AnnotationElement annotationElement)
        {
            SummaryLineItem summaryLine = new SummaryLineItem(null);
            summaryLine.ItemVisibility = Visibility.Visible;
            summaryLine.DisplayString = annotationElement.TypeDisplay + annotationElement.TextDisplay;
            SummaryTemplateIndex += 1;
            return summaryLine;
        }

        private SummaryLineItem CreateMoreSummaryLineItem()
        {
            SummaryLineItem summaryLine = new SummaryLineItem(null);
            summaryLine.ItemVisibility = Visibility.Visible;
            // The ellipsis line stands for every element past the fifth.
            summaryLine.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_ELLIPSIS");
            SummaryTemplateIndex += 1;
            return summaryLine;
        }

        private SummaryLineItem CreateOffSummaryLineItem()
        {
            SummaryLineItem summaryLine = new SummaryLineItem(null);
            summaryLine.ItemVisibility = Visibility.Visible;
            // Used only for an empty collection, and it still counts as one line in
            // SummaryTemplateIndex.
            summaryLine.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_OFF");
            SummaryTemplateIndex += 1;
            return summaryLine;
        }

        private void UpdateImage()
        {
            // Defaults to the comment icon; a Copy document source swaps in the cover-sheet image,
            // and the path is loaded as a relative URI.
            string selectedImagePath = ImageData.GetImagePath("Annotations_24_Comment.png");
            //Use the cover sheet image for this document source
            ValueEnum documentSourceSetting = _dataSource.GetOptionValue(FeatureEnum.xrxDocSource);
            if (documentSourceSetting == ValueEnum.xrxCopy)
            {
                selectedImagePath = ImageData.GetImagePath("Fax_24_CoverSheet_Image.png");
            }
            BitmapImage billImage = new BitmapImage(new Uri(selectedImagePath, UriKind.Relative));
            this.SelectedImage = billImage;
            this.ImageVisibility = Visibility.Visible;
        }
    }
}
