/*
 * Shows the fax job's send time as a single summary line next to a fixed icon. When initialization
 * completes, the send time is read from the job info, formatted in the current time zone and
 * placed in Line1; the icon is then set and made visible.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using DataModel = ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.View;

namespace Obrefen.Printers.Extensions.Common.View
{
	internal class FaxSendTimeSummaryHelper : SummaryHelper
	{
		public FaxSendTimeSummaryHelper(SummaryData data, IViewModelServices viewModelServices,
			ISummaryDataSource dataSource, List<OptionData> options)
			: base(data, viewModelServices, dataSource, options)
		{
		}

		public void ResetSummaryLines()
		{
			// Only Line1 is assigned by this class; no other line is touched.
			CoreInterop.UtcTimeClr sendTime = _dataSource.GetDateTimeValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_SEND_TIME ) );
			//localize time
			string displayString = sendTime.FormatTimeInCurrentTimeZone( "%X" );
			//display time
			Line1 = CreateSummaryLineItem( displayString );
		}

		/// <summary>
		/// A fixed single-feature height, whatever the index.
		/// </summary>
		protected override int GetSummaryHeight( int index)
		{
			return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
		}

		protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
		{
			ResetSummaryLines();

			// set image
			string resImagePath = "UI_Buttons_16_More_000000.png";
			string imagePath = ImageData.GetImagePath( resImagePath );
			BitmapImage image = new BitmapImage( new System.Uri( imagePath, System.UriKind.Relative ) );

			SelectedImage = image;
			ImageVisibility = Visibility.Visible;
		}


		protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
		{
		}

		/// <summary>
		/// True only when the cover-sheet sender sub-feature is specified and its string is
		/// non-empty. The &amp;&amp; short-circuit skips reading the value when the feature is not
		/// specified.
		/// </summary>
		private bool IsSenderFeatureSpecifiedAndNotEmpty(DataModel.FeatureEnum featureEnum)
		{
			FeatureIdentifierClr senderFeatureId = new FeatureIdentifierClr(DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, featureEnum);
			return _dataSource.IsFeatureSpecified( senderFeatureId ) && _dataSource.GetStringValue( senderFeatureId ).Length != 0;
		}

		/// <summary>
		/// Unlike the recipient helper's factories, this one leaves SummaryTemplateIndex unchanged.
		/// </summary>
		private SummaryLineItem CreateSummaryLineItem( string displayString )
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Visible;
			summaryLineItem.DisplayString = displayString;
			return summaryLineItem;
		}

	}

}
