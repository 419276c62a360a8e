/*
 * Fills up to six summary lines with fax recipient names and shows a fixed recipient icon.
 * Recipients come from the job-info recipient list when the data source is a
 * PresetsSettingsUtility, and from the fax services collection otherwise. When initialization
 * completes, the lines are rebuilt first, then the image is set, and only then is the height
 * updated from the visible lines. SummaryTemplateIndex is shared state: it is zeroed before the
 * rebuild and incremented by each visible-line factory, so it ends equal to the number of visible
 * lines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using DataModel = ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.View;

namespace Obrefen.Printers.Extensions.Common.View
{
	internal class FaxRecipientsSummaryHelper : SummaryHelper
	{
		public FaxRecipientsSummaryHelper(SummaryData data, IViewModelServices viewModelServices,
			ISummaryDataSource dataSource, List<OptionData> options)
			: base(data, viewModelServices, dataSource, options)
		{
		}

		/// <summary>
		/// Rebuilds Line1..Line6 from scratch. Lines past the current recipient count are
		/// replaced by hidden, empty items.
		/// </summary>
		public void ResetSummaryLines()
		{
			// retrieve the recipient values
			ObservableCollection<RecipientElement> recipientList = new ObservableCollection<RecipientElement>();

			// in case of preset settings, read the information directly from the JobInfo structure
			if ( _dataSource != null && _dataSource as PresetsSettingsUtility != null )
			{
				// This two-part identifier addresses the recipient list as a whole so its item
				// count can be queried; each item's fields are addressed below by adding the item
				// index and a field feature.
				FeatureIdentifierClr featureCollectionEnumIdentifier = new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_RECIPIENTLIST );
				uint nbRecipients = _dataSource.GetNumberOfListOfValuesItems( featureCollectionEnumIdentifier );
				for ( uint indexRecipient = 0; indexRecipient < nbRecipients; indexRecipient++ )
				{
					RecipientElement recipient = new RecipientElement();
					DataModel.FeatureEnum featureElementEnum;

					// retrieve recipient's name
					featureElementEnum = DataModel.FeatureEnum.FEATURE_NAME;
					// The per-field identifier is disposed by the using block as soon as its
					// string has been read.
					using ( FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_RECIPIENTLIST, indexRecipient, featureElementEnum ) )
					{
						recipient.Name = _dataSource.GetStringValue( featureIdentifier );
					}

					// retrieve recipient's fax number
					featureElementEnum = DataModel.FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER;
					using ( FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr( DataModel.FeatureEnum.FEATURE_JOB_INFO, DataModel.FeatureEnum.FEATURE_RECIPIENTLIST, indexRecipient, featureElementEnum ) )
					{
						// The fax number is stored on the element, but only Name is used for the
						// summary lines below.
						recipient.FaxNumber = _dataSource.GetStringValue( featureIdentifier );
					}

					// add recipient
					recipientList.Add( recipient );
				}
			}
			// otherwise load it real-time from the module
			else
			{
				// This branch also runs when _dataSource is null; the returned collection replaces
				// the empty one created above.
				recipientList = _viewModelServices.GetFaxServices().GetFaxRecipientsCol();
			}

			// The reset must come before any Create call, because the visible factories increment
			// this counter. For example, 3 recipients leave it at 3, and an empty list leaves it
			// at 1 for the "none" line.
			SummaryTemplateIndex = 0;
			// Line2 through Line6 start hidden so any slot not filled below stays collapsed and
			// empty. Line1 needs no default, because exactly one of the next two tests always
			// matches.
			Line2 = CreateHiddenSummaryLineItem();
			Line3 = CreateHiddenSummaryLineItem();
			Line4 = CreateHiddenSummaryLineItem();
			Line5 = CreateHiddenSummaryLineItem();
			Line6 = CreateHiddenSummaryLineItem();
			if ( recipientList.Count == 0)
				Line1 = CreateNoneSummaryLineItem();

			if ( recipientList.Count >= 1)
				Line1 = CreateSummaryLineItem( recipientList[0].Name );
			if ( recipientList.Count >= 2)
				Line2 = CreateSummaryLineItem( recipientList[1].Name );
			if ( recipientList.Count >= 3)
				Line3 = CreateSummaryLineItem( recipientList[2].Name );
			if ( recipientList.Count >= 4)
				Line4 = CreateSummaryLineItem( recipientList[3].Name );
			// Up to six recipients each get their own line. With seven or more, Line5 shows the
			// fifth name and Line6 becomes the ellipsis item, so 8 recipients show names 1 to 5
			// plus the ellipsis, and the counter ends at 6.
			if ( recipientList.Count <= 6)
			{
				if ( recipientList.Count >= 5)
					Line5 = CreateSummaryLineItem( recipientList[4].Name );
				if ( recipientList.Count == 6)
					Line6 = CreateSummaryLineItem( recipientList[5].Name );
			}
			else
			{
				Line5 = CreateSummaryLineItem( recipientList[4].Name );
				Line6 = CreateMoreSummaryLineItem();
			}
			
		}

		/// <summary>
		/// The height is the single-feature constant whatever the index or recipient count.
		/// </summary>
		protected override int GetSummaryHeight(int index)
		{
			return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
		}

		/// <summary>
		/// The flag is not consulted, so every completed initialization rebuilds the lines, the
		/// image and the height, in that order.
		/// </summary>
		protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
		{
			ResetSummaryLines();
			UpdateImage();
			UpdateSummaryHeightBasedOnVisibleLines();
		}

		/// <summary>
		/// Left empty so each line's text stays exactly as ResetSummaryLines assigned it.
		/// </summary>
		protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
		{
		}

		/// <summary>
		/// The visible factories increment SummaryTemplateIndex and the hidden one does not, so the
		/// counter tracks visible lines only.
		/// </summary>
		private SummaryLineItem CreateSummaryLineItem( string displayString )
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Visible;
			summaryLineItem.DisplayString = displayString;
			SummaryTemplateIndex++;
			return summaryLineItem;
		}
		private SummaryLineItem CreateMoreSummaryLineItem()
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Visible;
			summaryLineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources( "IDS_ELLIPSIS" );
			SummaryTemplateIndex++;
			return summaryLineItem;
		}
		private SummaryLineItem CreateHiddenSummaryLineItem()
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Collapsed;
			summaryLineItem.DisplayString = string.Empty;
			return summaryLineItem;
		}
		private SummaryLineItem CreateNoneSummaryLineItem( )
		{
			SummaryLineItem summaryLineItem = new SummaryLineItem();
			summaryLineItem.ItemVisibility = Visibility.Visible;
			summaryLineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources( "IDS_NONE" );
			SummaryTemplateIndex++;
			return summaryLineItem;
		}

		/// <summary>
		/// Resolves the resource name to a path through ImageData, loads it as a bitmap from a
		/// relative URI, and makes the image visible.
		/// </summary>
		private void UpdateImage()
		{
			// set image
			string resImagePath = "Fax_24_AddRecipient.png";
			string imagePath = ImageData.GetImagePath( resImagePath );
			BitmapImage image = new BitmapImage( new System.Uri( imagePath, System.UriKind.Relative ) );

			SelectedImage = image;
			ImageVisibility = Visibility.Visible;
		}
	}

}
