/*
 * Drives the finishing summary: it decides which finishing lines are visible, picks an
 * illustration from the current finishing options, and sizes the summary. This happens only when
 * initialization completes with saved or changed settings. A non-NA stitching option then selects
 * the first of three visibility modes, and the image and height are refreshed after it. Visibility
 * gives priority to stitching, then to a square-fold preset, then to the normal shift, offset and
 * display-shift lines, which booklet or cover settings can hide. The height depends on which
 * features the data source supports, not on the visibility just set.
 */
using System.Collections.Generic;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using DataModel = ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.View;

namespace Obrefen.Printers.Extensions.Common.View
{
	internal class FinishingSummaryHelper : SummaryHelper
	{
		public FinishingSummaryHelper(SummaryData data, IViewModelServices viewModelServices,
			ISummaryDataSource dataSource, List<OptionData> options)
			: base(data, viewModelServices, dataSource, options)
		{
		}

		/// <summary>
		/// Three mutually exclusive branches are checked in order. Stitching on shows only the
		/// stitching line; otherwise a square-fold preset shows only the preset line; otherwise the
		/// normal branch runs.
		/// </summary>
		public void UpdateSummaryLinesAfterUserInput(bool isCoilPunchTurnedOn)
		{
			bool isPresetBooklet = false;
			// The preset counts only when the feature is supported and its value is square fold.
			if (_dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME) &&
				_dataSource.GetOptionValue(DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME) == DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_SQUARE_FOLD)
				isPresetBooklet = true;


			// if "coil punch" stitching is on, only the stitching line is displayed
			if ( isCoilPunchTurnedOn )
			{
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_STITCHING, true );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_COVER, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_BOOKLET, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_SHIFT, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_OFFSET, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME, false );

			}
			else if (isPresetBooklet)
			{
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_STITCHING, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_COVER, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_BOOKLET, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_SHIFT, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_OFFSET, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT, false);
				SetSummaryLineVisibility(DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME, true);
			}
			else
			{
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_STITCHING, false );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME, false );

				// in non-coil punch case, configure lines
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_SHIFT, true );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_OFFSET, true );
				SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT, true );

				// if pre-press booklet/cover mode is active, should display those settings only

				if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_BOOKLET) )
				{
					// Booklet counts as on for any value other than NA and OFF; cover counts as on
					// only for the covers value. For example, booklet on with cover off shows just
					// the booklet line. Cover on hides the booklet line, so at most one of the two
					// shows, and either one hides the three normal lines.
					DataModel.ValueEnum bookletMode = _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_BOOKLET );
					bool isBookletOn = ( bookletMode != DataModel.ValueEnum.VALUE_NA && bookletMode != DataModel.ValueEnum.VALUE_BOOKLET_OFF );

					bool isCoverOn = ( _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_COVER ) == DataModel.ValueEnum.VALUE_LOCATION_COVER_COVERS );

					// if Booklet (pre-press) feature is active, display only this fact
					bool isBookletPreferredOverNormalFinishers = isBookletOn || isCoverOn;

					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_COVER, isCoverOn );
					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_BOOKLET, !isCoverOn && isBookletOn );
					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_SHIFT, !isBookletPreferredOverNormalFinishers );
					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_OFFSET, !isBookletPreferredOverNormalFinishers );
					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT, !isBookletPreferredOverNormalFinishers );
				}
				else
				{
					// Without booklet support only cover is hidden. The booklet line is not
					// touched here and keeps its earlier visibility.
					SetSummaryLineVisibility( DataModel.FeatureEnum.FEATURE_COVER, false );
				}
			}
		}

		/// <summary>
		/// Counts supported features, not visible lines, and ignores index. Booklet adds one only
		/// when fewer than two were counted, so the total stays between 0 and 3. For example, shift
		/// and offset plus booklet give 2 and height index 2. Booklet alone gives 1, and zero or
		/// one falls through to height index 1.
		/// </summary>
		protected override int GetSummaryHeight(int index)
		{
			int nbVisibleLines = 0;

			// find out number of visible lines
			if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_SHIFT) )
				nbVisibleLines++;
			if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_OFFSET) )
				nbVisibleLines++;
			if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT) )
				nbVisibleLines++;
			if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_BOOKLET) && nbVisibleLines < 2)
				nbVisibleLines++;

			if ( nbVisibleLines == 2 )
				return GetSummaryHeightByIndex( 2 );
			else if ( nbVisibleLines == 3 )
				return GetSummaryHeightByIndex( 3 );
			else
				return GetSummaryHeightByIndex( 1 );
		}

		protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
		{
			// When the flag is false nothing is refreshed, and the previous lines, image and
			// height remain.
			if (isSavedOrChangedSettings)
			{
				// determine whether the summary text fields should be re-assigned
				bool isCoilPunchTurnedOn = false;
                // Any non-NA stitching value counts as coil punch, provided stitching is
                // supported.
                if (_dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_STITCHING) &&
                     _dataSource.GetOptionValue(DataModel.FeatureEnum.FEATURE_STITCHING) != DataModel.ValueEnum.VALUE_NA)
				    isCoilPunchTurnedOn = true;

			    // The order is visibility, then image, then height.
			    UpdateSummaryLinesAfterUserInput( isCoilPunchTurnedOn );
				UpdateSummaryImageBasedOnCurrentValues();
				UpdateSummaryHeightBasedOnVisibleLines();
			}
		}

		/// <summary>
		/// Picks the finishing image from the clone-preset value, or from a derived mode when that
		/// value is NONE. Without preset support the method returns at once and the current image
		/// is kept.
		/// </summary>
		public override void UpdateSummaryImageBasedOnCurrentValues()
		{
            // Check if customized preset name is applied for permutation summary
            if (!_dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME))
                return;

            DataModel.ValueEnum finishingMode = _dataSource.GetOptionValue(DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME);
            ImageData imageData = null;

            // Only consider booklet / display shift mode, if the preset has no own value
            if ( finishingMode == DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_NONE )
            {
                // A NONE preset is mapped from live values. An active booklet (neither NA nor OFF)
                // acts as saddle fold and insert; otherwise a non-NA display shift acts as coil
                // punch; otherwise the mode stays NONE.
                if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_BOOKLET) && _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_BOOKLET ) != DataModel.ValueEnum.VALUE_NA && _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_BOOKLET ) != DataModel.ValueEnum.VALUE_BOOKLET_OFF)
                    finishingMode = DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_SADDLE_FOLD_AND_INSERT;
                else if ( _dataSource.IsFeatureSupported(DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT) && _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT ) != DataModel.ValueEnum.VALUE_NA)
                    finishingMode = DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_COIL_PUNCH;
            }

            // Any mode other than the three special ones, NONE included, takes the image defined
            // for the preset's own current value.
            if ( finishingMode != DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_SQUARE_FOLD && finishingMode != DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_SADDLE_FOLD_AND_INSERT && finishingMode != DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_COIL_PUNCH )
            {
                imageData = GetImageForCurrentValueForFeature( DataModel.FeatureEnum.FEATURE_CLONE_PRESET_NAME );
            }
            else if ( finishingMode == DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_SADDLE_FOLD_AND_INSERT )
            {
                // The booklet value defaults to NA when unsupported, and then the cover setting
                // decides: covers gives the booklet layout image, anything else gives no
                // finishing. The fold and fold-staple values have their own images. Any other
                // booklet value leaves Source null, and the method returns without changing the
                // image.
                DataModel.ValueEnum bookletValue = DataModel.ValueEnum.VALUE_NA;
                if ( _dataSource.IsFeatureSupported( DataModel.FeatureEnum.FEATURE_BOOKLET ) )
                    bookletValue = _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_BOOKLET );

                imageData = new ImageData();
                imageData.Source = null;
                if ( bookletValue == DataModel.ValueEnum.VALUE_NA )
                {
                    imageData = new ImageData();
                    if ( _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_COVER ) == DataModel.ValueEnum.VALUE_LOCATION_COVER_COVERS )
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.BOOKLET_LAYOUT );
                    else
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.NO_FINISHING );
                }
                else if ( bookletValue == DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_SIDE_BOOKLET_FOLD )
                {
                    imageData.Source = GetFinishingImageString(FinishingImageEnum.BOOKLET_FOLD);
                }
                else if ( bookletValue == DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_SIDE_BOOKLET_FOLD_STAPLE )
                {
                    imageData.Source = GetFinishingImageString( FinishingImageEnum.BOOKLET_FOLD_STAPLE );
                }
                if ( imageData.Source == null )
                    return;
            }
            else if ( finishingMode == DataModel.ValueEnum.VALUE_CLONE_PRESET_NAME_COIL_PUNCH )
            {
                // Coil punch shows the image for the current display-shift value.
                imageData = GetImageForCurrentValueForFeature( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT );
            }
            else
            {
                // The final branch is reached only for square fold. Each of shift, offset and
                // display shift reads as NA when unsupported.
                DataModel.ValueEnum shiftValue = DataModel.ValueEnum.VALUE_NA;
                if ( _dataSource.IsFeatureSupported( DataModel.FeatureEnum.FEATURE_SHIFT ) )
                    shiftValue = _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_SHIFT );

                DataModel.ValueEnum offsetValue = DataModel.ValueEnum.VALUE_NA;
                if ( _dataSource.IsFeatureSupported( DataModel.FeatureEnum.FEATURE_OFFSET ) )
                    offsetValue = _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_OFFSET );

                DataModel.ValueEnum displayShiftValue = DataModel.ValueEnum.VALUE_NA;
                if ( _dataSource.IsFeatureSupported( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT ) )
                    displayShiftValue = _dataSource.GetOptionValue( DataModel.FeatureEnum.FEATURE_DISPLAY_SHIFT );

                imageData = new ImageData();
                imageData.Source = null;
                // Two or three non-NA values pick a combined image. All three give MULTI_SHF;
                // shift with offset gives MULTI_SH; shift with display shift gives MULTI_SF;
                // offset with display shift gives MULTI_HF.
                if ( shiftValue != DataModel.ValueEnum.VALUE_NA )
                {
                    if ( offsetValue != DataModel.ValueEnum.VALUE_NA )
                    {
                        if ( displayShiftValue != DataModel.ValueEnum.VALUE_NA )
                            imageData.Source = GetFinishingImageString( FinishingImageEnum.MULTI_SHF );
                        else 
                            imageData.Source = GetFinishingImageString( FinishingImageEnum.MULTI_SH );
                    }
                    else if ( displayShiftValue != DataModel.ValueEnum.VALUE_NA )
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.MULTI_SF );
                    else 
                    {
                        // With only shift set, the listed positions map to their images. Any
                        // unlisted value leaves Source null, and the check below then returns.
                        switch ( shiftValue )
                        {
                            case DataModel.ValueEnum.VALUE_NA: imageData.Source = GetFinishingImageString( FinishingImageEnum.NO_FINISHING ); break;
                            case DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_POSITION_REST_OF_SS:	imageData.Source = GetFinishingImageString( FinishingImageEnum.S1 ); break;
                            case DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_POSITION_SS_GREATEST_MAXICROP: imageData.Source = GetFinishingImageString( FinishingImageEnum.S2 ); break;
                            case DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_POSITION_SHEET_SIZE: imageData.Source = GetFinishingImageString( FinishingImageEnum.S4 ); break;
                            case DataModel.ValueEnum.VALUE_OUTPLACER_DELIVERY_OFFSET_SELECT_POSITION_SHEETS_UNASSAULTED: imageData.Source = GetFinishingImageString( FinishingImageEnum.SM ); break;
                        }
                    }
                }
                else if ( offsetValue != DataModel.ValueEnum.VALUE_NA )
                {
                    if ( displayShiftValue != DataModel.ValueEnum.VALUE_NA )
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.MULTI_HF );
                    else
                    {
                        // With only offset set, the crop-mark-centered value shares the position-2
                        // image. Unlisted values leave Source null.
                        switch ( offsetValue )
                        {
                            case DataModel.ValueEnum.VALUE_NA: imageData.Source = GetFinishingImageString( FinishingImageEnum.NO_FINISHING ); break;
                            case DataModel.ValueEnum.VALUE_OFFSET_POSITION_1: imageData.Source = GetFinishingImageString( FinishingImageEnum.H2 ); break;
                            case DataModel.ValueEnum.VALUE_OFFSET_POSITION_2: imageData.Source = GetFinishingImageString( FinishingImageEnum.H3 ); break;
                            case DataModel.ValueEnum.VALUE_OFFSET_POSITION_3: imageData.Source = GetFinishingImageString( FinishingImageEnum.H4 ); break;
                            case DataModel.ValueEnum.VALUE_OFFSET_POSITION_1_CROP_MARK_CENTERED: imageData.Source = GetFinishingImageString( FinishingImageEnum.H3 ); break;
                        }
                    }
                }
                else
                {
                    // With neither shift nor offset set, both hole-pair values of display shift
                    // share one image. Every other value, NA included, shows no finishing.
                    if ( displayShiftValue == DataModel.ValueEnum.VALUE_DISPLAY_SHIFT_POSITION_2_PAIRS_OF_HOLES )
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.ZHALF );
                    else if ( displayShiftValue == DataModel.ValueEnum.VALUE_DISPLAY_SHIFT_POSITION_3_PAIRS_OF_HOLES )
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.ZHALF );
                    else
                        imageData.Source = GetFinishingImageString( FinishingImageEnum.NO_FINISHING );
                }
                // A null Source means no mapping matched, so the current image is kept.
                if ( imageData.Source == null )
                    return;
            }
            // Every branch that resolved an image reaches this call, which applies it.
            SetSummaryImage( imageData );
		}
	}
}
