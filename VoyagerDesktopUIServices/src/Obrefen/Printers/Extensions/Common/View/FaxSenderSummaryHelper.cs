/*
 * Builds the fax cover-sheet sender summary. Five sender fields are read from the data source
 * under job info and cover-sheet sender, and the non-empty ones are laid onto Line1 to Line5 in a
 * fixed order. A fixed sender icon is then set. OnInitializeSummaryCompleted runs these steps in
 * order: lines, image, height. SummaryTemplateIndex is a counter shared with the base class that
 * ends equal to the number of visible lines.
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
	/// <summary>
	/// Summary of the cover sheet sender: one line per non-empty field, at most five.
	/// </summary>
	internal class FaxSenderSummaryHelper : SummaryHelper
	{
		public FaxSenderSummaryHelper(SummaryData data, IViewModelServices viewModelServices,
			ISummaryDataSource dataSource, List<OptionData> options)
			: base(data, viewModelServices, dataSource, options)
		{
		}

		/// <summary>
		/// Line order follows the checks below: full name, email, phone, address, company. Empty or
		/// unspecified fields are skipped, so later fields move up.
		/// </summary>
		public void ResetSummaryLines()
		{
			//populate the sender list - from DS
			List<string> senderList = new List<string>();
			// Each check reads the field once and the add reads it again, so the checks decide
			// which fields take a line. For example, with only email and company set, Line1 shows
			// the email and Line2 the company.
			if ( IsSenderFeatureSpecifiedAndNotEmpty( DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_FULLNAME ) )
				senderList.Add( _dataSource.GetStringValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_FULLNAME ) ) );
			if ( IsSenderFeatureSpecifiedAndNotEmpty( DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_EMAIL ) )
				senderList.Add( _dataSource.GetStringValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_EMAIL ) ) );
			if ( IsSenderFeatureSpecifiedAndNotEmpty(DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_PHONE))
				senderList.Add( _dataSource.GetStringValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_PHONE ) ) );
			if ( IsSenderFeatureSpecifiedAndNotEmpty( DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_ADDRESS ) )
				senderList.Add( _dataSource.GetStringValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_ADDRESS ) ) );
			if ( IsSenderFeatureSpecifiedAndNotEmpty( DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_COMPANY ) )
				senderList.Add( _dataSource.GetStringValue( new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, DataModel.FeatureEnum.FEATURE_COVER_SHEET_SENDER_COMPANY ) ) );
			
			// No sender field gives a single "off" line. Lines beyond the current field count are
			// collapsed.
			SummaryTemplateIndex = 0;
			Line2 = new SummaryLineItem { ItemVisibility = Visibility.Collapsed };
			Line3 = new SummaryLineItem { ItemVisibility = Visibility.Collapsed };
			Line4 = new SummaryLineItem { ItemVisibility = Visibility.Collapsed };
			Line5 = new SummaryLineItem { ItemVisibility = Visibility.Collapsed };
			// The "off" line goes through CreateSummaryLineItem as well, so an empty sender still
			// leaves SummaryTemplateIndex at 1.
			if ( senderList.Count == 0 )
				Line1 = CreateSummaryLineItem( _viewModelServices.GetStringRequestManager().GetStringFromTextResources( "IDS_OFF" ) );

			if ( senderList.Count >= 1 )
				Line1 = CreateSummaryLineItem( senderList[0] );
			if ( senderList.Count >= 2 )
				Line2 = CreateSummaryLineItem( senderList[1] );
			if ( senderList.Count >= 3 )
				Line3 = CreateSummaryLineItem( senderList[2] );
			if (senderList.Count >= 4)
				Line4 = CreateSummaryLineItem( senderList[3] );
			// At most five fields exist, so "== 5" here means the same as ">= 5".
			if ( senderList.Count == 5 )
				Line5 = CreateSummaryLineItem( senderList[4] );
		}

		/// <summary>
		/// The index is ignored, so every sender summary asks for the single-feature height.
		/// </summary>
		protected override int GetSummaryHeight(int index)
		{
			return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
		}

		protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
		{
			// The lines are rebuilt before the height step so that it sees the new visibility.
			// isSavedOrChangedSettings is not checked, so each completion rebuilds all lines.
			ResetSummaryLines();
			UpdateImage();
			UpdateSummaryHeightBasedOnVisibleLines();
		}

		/// <summary>
		/// Line text is fixed when each line is created, so nothing is refreshed here.
		/// </summary>
		protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
		{
		}

		/// <summary>
		/// True only when the field is specified and its string is non-empty; reads the value a
		/// second time when adding.
		/// </summary>
		private bool IsSenderFeatureSpecifiedAndNotEmpty(DataModel.FeatureEnum featureEnum)
		{
			FeatureIdentifierClr senderFeatureId = new FeatureIdentifierClr(DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_FAX_COVERSHEET_SENDER, featureEnum);
			// The && short-circuits, so GetStringValue runs only for a specified field, and an
			// empty string counts as absent.
			return _dataSource.IsFeatureSpecified( senderFeatureId ) && _dataSource.GetStringValue( senderFeatureId ).Length != 0;
		}

		private SummaryLineItem CreateSummaryLineItem( string displayString )
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Visible;
			summaryLineItem.DisplayString = displayString;
			// Only visible lines increment the counter; the collapsed lines built inline in
			// ResetSummaryLines leave it unchanged.
			SummaryTemplateIndex++;
			return summaryLineItem;
		}		

		private void UpdateImage()
		{
			// set image
			string resImagePath = "Fax_24_CoverSheet_Sender.png";
			string imagePath = ImageData.GetImagePath( resImagePath );
			// The resolved path is wrapped as a relative Uri. The icon is rebuilt and made visible
			// on each call, whatever the field values.
			BitmapImage image = new BitmapImage( new System.Uri( imagePath, System.UriKind.Relative ) );

			SelectedImage = image;
			ImageVisibility = Visibility.Visible;
		}
	}

}
