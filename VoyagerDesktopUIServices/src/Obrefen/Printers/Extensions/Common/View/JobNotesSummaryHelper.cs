/*
 * Shows up to six job-note lines (job name, sender, recipient, banner, job start message, account
 * info), each as a label and its current text. It also shows an icon that tells whether every
 * shown feature still has its default value. OnInitializeSummaryCompleted runs the steps in a
 * fixed order. ResetSummaryLines rebuilds the lines and recomputes _allFeaturesHaveDefaultValues
 * through AddSummaryLineItemForFeature, UpdateImage then reads that flag, and the height is
 * updated last from the visible lines.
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
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows.Resources;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.View
{
    internal class JobNotesSummaryHelper : SummaryHelper
    {
        /// <summary>
        /// Set to true each time the lines are rebuilt and cleared by any non-default feature, so the
        /// icon reflects the latest values.
        /// </summary>
        private bool _allFeaturesHaveDefaultValues = true;

        // Public Methods
        public JobNotesSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null /*no objectToBindTo*/)
        {
        }

        public void ResetSummaryLines()
        {
            // The flag must be reset before the lines are built, because each
            // AddSummaryLineItemForFeature call can only clear it. Without this reset, a
            // non-default value seen in an earlier pass would stick.
            _allFeaturesHaveDefaultValues = true;
            SummaryTemplateIndex = 6;
            // A line is null when its feature is unsupported. The first three lines fall back to a
            // placeholder text when unset. The last three use an empty default, so an unset banner
            // shows as the label followed by a colon and a space.
            Line1 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_JOB_NAME, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_JOB_NAME"), _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_DOCUMENT_NAME"));
            Line2 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_SENDER_NAME, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_SENDER_NAME"), _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_LOGIN_NAME"));
            Line3 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_RECIPIENT_NAME, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_RECIPIENT_NAME"), _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_LOGIN_NAME"));
            Line4 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_BANNER_MESSAGE, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_BANNER_MESSAGE"), "");
            Line5 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_JOB_START_MESSAGE, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_JOB_START_MESSAGE"), "");
            Line6 = AddSummaryLineItemForFeature(FeatureEnum.V2_FEA_ADDITIONAL_ACCOUNT_INFO, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_ADDITIONAL_ACCOUNT_INFO"), "");
        }

        // Overrides
        protected override int GetSummaryHeight(int index)
        {
            
            return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
        }

        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // Runs whether or not settings changed, so the lines and icon always match the current
            // values.
            ResetSummaryLines();
            UpdateImage();
            UpdateSummaryHeightBasedOnVisibleLines();
        }

        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            // A no-op, so any base-class text update leaves the strings built by
            // AddSummaryLineItemForFeature in place.
            return;
        }

        private SummaryLineItem AddSummaryLineItemForFeature(FeatureEnum eFeature, string featureName, string defaultValue)
        {
            // The item is created before the support check. For an unsupported feature it is
            // dropped and null is returned, and that feature has no effect on the default-value
            // flag.
            SummaryLineItem lineItem = new SummaryLineItem(null);
            
            // The using block disposes the feature identifier on both the early return and the
            // normal path.
            using (FeatureIdentifierClr feature = new FeatureIdentifierClr(eFeature))
            {
                if (!_dataSource.IsFeatureSupported(feature))
                {
                    return null;
                }

                string displayStr = "";
                // For example, a label of Job Name with a specified value Q3 gives "Job Name: Q3".
                // An unspecified job name gives the label plus the use-document-name text.
                if (_dataSource.IsFeatureSpecified(feature))
                {
                    string valueStr = _dataSource.GetStringValue(eFeature);
                    displayStr = featureName + ": " + valueStr;
                }
                else
                {
                    displayStr = featureName + ": " + defaultValue;
                }

                lineItem.ItemVisibility = Visibility.Visible;
                lineItem.DisplayString = displayStr;
                    
                if (!_dataSource.DoesFeatureHaveDefaultValue(feature))
                {
                    _allFeaturesHaveDefaultValues = false;
                }
            }
            return lineItem;
        }

        private void UpdateImage()
        {
            // Picks the printer-default icon when no shown feature differs from its default, and
            // the more-options icon otherwise. The image is loaded from a relative URI.
            string path = ImageData.GetImagePath(_allFeaturesHaveDefaultValues ? "Image_Enhancements_24_PrnDef.png" : "UI_Buttons_16_More_000000.png");
            BitmapImage bitmap = new BitmapImage(new Uri(path, UriKind.Relative));
            SelectedImage = bitmap;
            ImageVisibility = Visibility.Visible;
        }
    }
}
