/*
 * Presents the stapling, punching, z-fold half-sheet and single-staple finishing options, plus a
 * bind-edge choice, as combined UI pickers, and keeps them in step with per-kind data-model
 * features whose values encode a location. IntegrateSourceData looks up the data-model features,
 * registers the picker features with the source-data integrator and subscribes to change events.
 * InitializeUIFeatures then loads the pickers from the data model when the dialog opens. While the
 * dialog-open flag is set, a picker change is written down as a location value for the selected
 * bind edge, and a data-model change is written back up; a shared in-progress list stops the echo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class VDMultipleFinishingHandler: IUIHandler, IDisposable, IActionTaker
    {
        /// <summary>
        /// Internal edge index passed to GetLocationValueForFeature; GetBindEdge converts the
        /// bind-edge picker's Left/Right/Top/Bottom values into these members.
        /// </summary>
        private enum BindEdge
        {
            LEFT=0,
            RIGHT,
            TOP,
            BOTTOM
        }

		/// <summary>
		/// Null when the constructor receives services that are not IVDUIServices, because of the
		/// 'as' cast; every lookup in this class goes through it.
		/// </summary>
		private IVDUIServices                                   _vdUIServices                                       =   null;
		/// <summary>
		/// Collects each data-model feature manager that InitializeFeatureManager accepted, that
		/// is, one that exists and passes IsFeatureSupported.
		/// </summary>
		private List<IOptionFeatureManager>                     _dataModelFeatureManagerList						= new List<IOptionFeatureManager>();

        /// <summary>
        /// Re-entrancy guard shared by the two change handlers. UIFeature_CurrentValueChanged adds
        /// a picker here while it writes data-model features, and CoreFeature_CurrentValueChanged
        /// returns early for any data-model feature whose picker is in this list. Without the
        /// guard, those writes would be copied straight back into the picker being edited.
        /// </summary>
        private List<IOptionFeatureManager>                     _uiFeaturesBeingUpdated                             = new List<IOptionFeatureManager>();

		/// <summary>
		/// Data-model features for each finishing kind. They stay null when the feature is missing
		/// or unsupported, so every use must check for null first.
		/// </summary>
		private IOptionFeatureManager							_1StapleFeatureManager								=	null;
		private IOptionFeatureManager							_2StapleFeatureManager								=	null;
		private IOptionFeatureManager							_4StapleFeatureManager								=	null;
		private IOptionFeatureManager							_centerStapleFeatureManager							=	null;
		private IOptionFeatureManager							_2PunchFeatureManager								=	null;
		private IOptionFeatureManager							_3PunchFeatureManager								=	null;
		private IOptionFeatureManager							_4PunchFeatureManager								=	null;
		/// <summary>
		/// Despite its name, this field holds the HalfSheetOrientation data-model feature. It is
		/// the one assigned in IntegrateSourceData, and its values encode the bind edge (Normal,
		/// Orientation180 and the two 90-degree variants).
		/// </summary>
		private IOptionFeatureManager							_foldFeatureManager									=	null;
		/// <summary>
		/// Cached so that orientation changes can be routed to BindLocation_CurrentValueChanged.
		/// The bind-edge dependent states, such as the z-fold AutoRotate check, are then
		/// recomputed.
		/// </summary>
		private IOptionFeatureManager							_orientationFeatureManager							=	null;
 
		/// <summary>
		/// Synthetic picker features registered through the source-data integrator in
		/// IntegrateSourceData. Each is null if its group had no supported data-model feature; the
		/// bind-edge picker is always registered.
		/// </summary>
		private IOptionFeatureManager							_uiBindEdgeFeatureManager							=	null;
		private IOptionFeatureManager							_uiStapleFeatureManager								=	null;
		private IOptionFeatureManager							_ui1StapleFeatureManager							=	null;
		private IOptionFeatureManager							_uiPunchFeatureManager								=	null;
		private IOptionFeatureManager							_uiZFoldHalfsheetOrientationFeatureManager			=	null;   		
        /// <summary>
        /// The handlers are stored as delegate fields so that the same instances can be removed
        /// with -= in UnregisterUIFeaturesForCurrentValueChanges. Both are assigned in
        /// IntegrateSourceData.
        /// </summary>
        private EventHandler                                    _uiFeatureChangedEventHandler                       =   null;
        private EventHandler                                    _bindLocationChangedEventHandler                    =   null;
		
		/// <summary>
		/// Gates every change handler and UpdateMultipleFinishingStates. It is set by
		/// InitializeUIFeatures and cleared by DialogIsClosing, so while it is false nothing is
		/// synchronized even though the event subscriptions remain.
		/// </summary>
		private bool 											_isMultipleFinishingDialogOpen                      =   false;
        
        /// <summary>
        /// Only stores the services; all feature lookup and event wiring happen later, in
        /// IntegrateSourceData.
        /// </summary>
        public VDMultipleFinishingHandler(IUIServices uiServices)
        {
            _vdUIServices = uiServices as IVDUIServices;            
        }


		/// <summary>
		/// Loads the pickers from the current data-model values each time the dialog opens. It must
		/// run after IntegrateSourceData has created the feature managers.
		/// </summary>
		public void InitializeUIFeatures()
        {
            // IntegrateSourceData has already subscribed the UI handlers. Removing them first
            // means the SetCurrentValue calls below do not trigger UIFeature_CurrentValueChanged.
            // The matching registration at the end then leaves exactly one subscription per event.
            UnregisterUIFeaturesForCurrentValueChanges();
            _isMultipleFinishingDialogOpen = true;

            // Becomes true when any staple, punch or half-sheet feature had a value that matched a
            // bind-edge location, meaning the bind edge has already been derived from it. The
            // 1-staple block below only guesses an edge when this is still false.
            bool staplingIsInSupported = false;

                        
            // setup the staple picker
            if (_uiStapleFeatureManager != null)
            {
                // The picker is reset to Off first, and each call below overwrites it if its
                // feature is on. When several are on, the last one checked wins: center over 4
                // over 2.
                _uiStapleFeatureManager.SetCurrentValue(ValueEnum.Off);

                if (InitializeUIFeaturesForFeature(_2StapleFeatureManager, _uiStapleFeatureManager))
                {
                    staplingIsInSupported = true;
                }
                if (InitializeUIFeaturesForFeature(_4StapleFeatureManager, _uiStapleFeatureManager))
                {
                    staplingIsInSupported = true;
                }
                if (InitializeUIFeaturesForFeature(_centerStapleFeatureManager, _uiStapleFeatureManager))
                {
                    staplingIsInSupported = true;
                }
            }

            // setup the punch picker     
            if (_uiPunchFeatureManager != null)
            {
                _uiPunchFeatureManager.SetCurrentValue(ValueEnum.Off);

                if (InitializeUIFeaturesForFeature(_2PunchFeatureManager, _uiPunchFeatureManager))
                {
                    staplingIsInSupported = true;
                }
                if (InitializeUIFeaturesForFeature(_3PunchFeatureManager, _uiPunchFeatureManager))
                {
                    staplingIsInSupported = true;
                }
                if (InitializeUIFeaturesForFeature(_4PunchFeatureManager, _uiPunchFeatureManager))
                {
                    staplingIsInSupported = true;
                }
            }

            //"zfold halfsheet" rep of orient
            if (_uiZFoldHalfsheetOrientationFeatureManager != null)
            {
                // The half-sheet data-model feature has no location of Off, so a false result here
                // means z-fold is not in use, and the picker is shown as Off.
                bool halfSheetOrientationSpecified = InitializeUIFeaturesForFeature(_foldFeatureManager, _uiZFoldHalfsheetOrientationFeatureManager);
                if (!halfSheetOrientationSpecified)
                {
                    _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.Off);
                }

                if (halfSheetOrientationSpecified)
                {
                    staplingIsInSupported = true;
                }
            }

			// after the bind edge is set, 
            // setup dependent features: staple and orientation
			if (_1StapleFeatureManager != null)
			{
				// The 1-staple block runs after the others so that its picker choice (Staple1)
				// takes priority over a 2-, 4- or center staple that was set above.
				ValueEnum value1Staple = _1StapleFeatureManager.GetCurrentValue();
				// for any value other than OFF we use the staple picker
                if (value1Staple != ValueEnum.Off)
				{
					// update staple picker
                    _uiStapleFeatureManager.SetCurrentValue(ValueEnum.Staple1);
                    // The 1-staple values carry no explicit edge. The edge is inferred only when
                    // no other feature supplied one: angled values select Left and all other
                    // non-Off values select Right.
                    if (!staplingIsInSupported)
                    {
                        // Bind booklet layout option is selected in the Finishing Options group
                        if ((value1Staple == ValueEnum.StapleLeftAngled) || (value1Staple == ValueEnum.StapleRightAngled))
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Left);
                        }
                        else  // Bind vertical layout option is selected in the Finishing Options group
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Right);
                        }
                    }
				}

				// update 1staple picker
                _ui1StapleFeatureManager.SetCurrentValue(value1Staple);
			}

            
			// The restriction states depend on the bind edge chosen above, so they are computed
			// only after the edge is final. Handlers are re-attached last, so that none of the
			// set-up writes are echoed.
			UpdateMultipleFinishingStates();
            RegisterUIFeaturesForCurrentValueChanges();
        }

        /// <summary>
        /// Clears the open flag; the subscriptions are kept, but every handler returns immediately
        /// until the next InitializeUIFeatures.
        /// </summary>
        public void DialogIsClosing()
        {
            _isMultipleFinishingDialogOpen = false;
        }

        /* returns true if the current value of the feature matches one of the bind edge locations; otherwise returns false */
        private bool InitializeUIFeaturesForFeature(IOptionFeatureManager featureManager, IOptionFeatureManager uiFeatureManager)
        {
            bool retVal = false;
            if (featureManager != null)
            {
                ValueEnum featureValue = featureManager.GetCurrentValue();
                if (featureValue != ValueEnum.Off)
                {
                    FeatureEnum featureEnum = featureManager.GetFeature().GetLeafFeatureEnumClr();
                    uiFeatureManager.SetCurrentValue(GetUiValueForFinishingFeature(featureEnum));

                    // check the location as well, i.e. get the bind edge location for coresponding finishing option
                    // and highlight proper bind edge icon for it
                    if (featureValue == GetLocationValueForFeature(featureEnum, BindEdge.LEFT))
                    {
                        _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Left);
                        retVal = true;
                    }
                    if (featureValue == GetLocationValueForFeature(featureEnum, BindEdge.RIGHT))
                    {
                        _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Right);
                        retVal = true;
                    }
                    if (featureValue == GetLocationValueForFeature(featureEnum, BindEdge.TOP))
                    {
                        _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Top);
                        retVal = true;
                    }
                    if (featureValue == GetLocationValueForFeature(featureEnum, BindEdge.BOTTOM))
                    {
                        _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.Bottom);
                        retVal = true;
                    }

                }
            }
            return retVal;
        }


		/// <summary>
		/// Requires the feature to report itself supported. For HalfSheetOrientation, at least one
		/// of the four edge orientations must be offered. For every other feature, more than one
		/// capability is needed, because Off alone gives nothing to pick. For example, capabilities
		/// {Off} have a count of 1 and are rejected, while {Off, Staple2Left} are accepted.
		/// </summary>
		private bool IsFeatureSupported(IOptionFeatureManager featureManager)
		{
			if (!featureManager.IsSupported())
			{
				return false;
			}

            List<ValueEnum> featureCapabilities = featureManager.GetCapabilities();

            // we don't want the Off value to be taken into account, since it does not appears in the picker
            if (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.HalfSheetOrientation)
            {
                if (!(featureCapabilities.Contains(ValueEnum.Normal) || featureCapabilities.Contains(ValueEnum.Orientation180)
                    || featureCapabilities.Contains(ValueEnum.OrientationMinus90Plus180) || featureCapabilities.Contains(ValueEnum.OrientationPlus90Plus180)))
                {
                    return false;
                }

            }
            else if (featureCapabilities.Count <= 1)
            {
                return false;
            }

			return true;
		}

		/// <summary>
		/// Looks up the data-model feature and rejects it if it is missing or unsupported. For an
		/// accepted feature, it appends the picker value for its kind to the caller's list and
		/// subscribes both core handlers. The caller uses that list as the capability list of the
		/// combined picker and counts it to decide whether to register the picker at all.
		/// </summary>
		private IOptionFeatureManager InitializeFeatureManager(FeatureEnum featureEnum, List<ValueEnum> values)
		{
			FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(featureEnum);
			IOptionFeatureManager featureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
			
			if (featureManager == null)
			{
				return null;
			}

			if (!IsFeatureSupported(featureManager))
			{
				return null;
			}

			_dataModelFeatureManagerList.Add (featureManager);

			// For HalfSheetOrientation, GetUiValueForFinishingFeature reads the z-fold picker. On
			// the first IntegrateSourceData call that picker is still null, so the value added
			// here is Off.
			values.Add(GetUiValueForFinishingFeature(featureEnum));


			featureManager.CurrentValueChanged += CoreFeature_CurrentValueChanged;
			featureManager.RestrictedStateChanged += CoreFeature_RestrictedStateChanged;

			return featureManager;
		}

		/// <summary>
		/// Returns the Fold feature manager to serve as the z-fold picker, but only when the
		/// half-sheet feature exists and offers at least one edge orientation. Otherwise it returns
		/// null and the z-fold picker is left out everywhere.
		/// </summary>
		private IOptionFeatureManager InitializeZFoldHalfSheetOrientation()
		{
			FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.Fold);
			IOptionFeatureManager featureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
			if ( featureManager == null || _foldFeatureManager == null )
			{
				return null;
			}

			bool hasHalfSheetOrientation = false;
			List<ValueEnum> foldValues = _foldFeatureManager.GetCapabilities();
			foreach ( ValueEnum value in foldValues )
			{
				switch (value )
				{
					case ValueEnum.Normal:
					case ValueEnum.Orientation180:
					case ValueEnum.OrientationMinus90Plus180:
					case ValueEnum.OrientationPlus90Plus180:
						hasHalfSheetOrientation = true;
						break;
					default:
						break;
				}
			}

			if ( !hasHalfSheetOrientation )
			{
				return null;
			}

			return featureManager;
		}

		/// <summary>
		/// Any restriction change on a data-model feature can enable or disable picker entries, so
		/// all override lists are rebuilt. That method itself returns early when the dialog is
		/// closed.
		/// </summary>
		private void CoreFeature_RestrictedStateChanged(object sender, EventArgs e)
		{
			UpdateMultipleFinishingStates();
		}

		

		/// <summary>
		/// Carries a data-model change up to the matching picker. The picker value is recomputed
		/// from all features of its group rather than from the sender alone. The picker is written
		/// only when the value differs, which avoids raising UI change events needlessly.
		/// </summary>
		private void CoreFeature_CurrentValueChanged(object sender, EventArgs e)
		{
			if (!_isMultipleFinishingDialogOpen)
			{
				return;
			}

            // If this change was caused by the UI handler currently writing this group, it is
            // skipped so the picker the user just set is not overwritten.
            IOptionFeatureManager correspondingUiFeature = GetUiFeatureForCoreFeature(sender as IOptionFeatureManager);
            if (correspondingUiFeature != null && _uiFeaturesBeingUpdated.Contains(correspondingUiFeature))
            {
                return;
            }

            IOptionFeatureManager dataModelFeatureManager = sender as IOptionFeatureManager;
            if (dataModelFeatureManager != null)
            {
                switch (dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr())
                {
                    case FeatureEnum.StapleType_1:
                    case FeatureEnum.StapleType_2:
                    case FeatureEnum.StapleType_4:
                    case FeatureEnum.StapleType_Center:
                        {
                            ValueEnum valueToUpdate = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.StapleType);
                            if (_uiStapleFeatureManager.GetCurrentValue() != valueToUpdate)
                            {
                                _uiStapleFeatureManager.SetCurrentValue(valueToUpdate);
                            }
                            break;
                        }
                    case FeatureEnum.PunchType_2:
                    case FeatureEnum.PunchType_3:
                    case FeatureEnum.PunchType_4:
                        {
                            ValueEnum valueToUpdate = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.PunchType);
                            if (_uiPunchFeatureManager.GetCurrentValue() != valueToUpdate)
                            {
                                _uiPunchFeatureManager.SetCurrentValue(valueToUpdate);
                            }
                            break;
                        }

                    case FeatureEnum.HalfSheetOrientation:
                        {
                            SyncFoldingFeature(dataModelFeatureManager);
                            break;
                        }

                }
            }
		}

        /// <summary>
        /// For the half-sheet feature, Off or any unrecognised value turns the z-fold picker off.
        /// An edge orientation switches the picker on (ZFHalfsheet) only if it was Off, so an
        /// existing ZFHalfsheetAddOnPl49 choice is kept. For the Fold feature, the value is written
        /// back into the half-sheet feature, either as Off or, for either z-fold value, as the
        /// location for the current bind edge.
        /// </summary>
        private void SyncFoldingFeature(IOptionFeatureManager optionFeatureManager)
        {
            FeatureEnum featureEnum = optionFeatureManager.GetFeature().GetLeafFeatureEnumClr();
            if (featureEnum == FeatureEnum.HalfSheetOrientation)
            {
                ValueEnum zhalfOrientationValue = optionFeatureManager.GetCurrentValue();
                switch (zhalfOrientationValue)
                {
                    case ValueEnum.Off:
                        _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.Off);
                        break;
                    case ValueEnum.Normal:                       // LEFT
                    case ValueEnum.Orientation180:               // RIGHT
                    case ValueEnum.OrientationMinus90Plus180:    // TOP
                    case ValueEnum.OrientationPlus90Plus180:     // BOTTOM
                        if (_uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue() == ValueEnum.Off)
                        {
                            _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.ZFHalfsheet);
                        }
                        break;
                    default:
                        _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.Off);
                        break;
                }
            }
            else if (featureEnum == FeatureEnum.Fold)
            {
                ValueEnum foldValue = optionFeatureManager.GetCurrentValue();
                switch (foldValue)
                {
                    case ValueEnum.Off:
                        _foldFeatureManager.SetCurrentValue(ValueEnum.Off);
                        break;
                    case ValueEnum.ZFHalfsheet:
                    case ValueEnum.ZFHalfsheetAddOnPl49:
                        SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, true);
                        break;
                }
            }
        }

	
		/// <summary>
		/// Maps a data-model feature to the picker that displays it, comparing by reference. A null
		/// or unrecognised sender yields null, and CoreFeature_CurrentValueChanged then applies no
		/// echo guard.
		/// </summary>
		private IOptionFeatureManager GetUiFeatureForCoreFeature(IOptionFeatureManager coreFeatureManager)
		{
			if ( coreFeatureManager == null )
			{
				return null;
			}
			if ( coreFeatureManager == _1StapleFeatureManager )
			{
				return _ui1StapleFeatureManager;
			}
			else if ( coreFeatureManager == _2StapleFeatureManager 
				|| coreFeatureManager == _4StapleFeatureManager 
				|| coreFeatureManager == _centerStapleFeatureManager )
			{
				return _uiStapleFeatureManager;
			}
			else if ( coreFeatureManager == _2PunchFeatureManager
				|| coreFeatureManager == _3PunchFeatureManager
				|| coreFeatureManager == _4PunchFeatureManager )
			{
				return _uiPunchFeatureManager;
			}
			else if ( coreFeatureManager == _foldFeatureManager )
			{
				return _uiZFoldHalfsheetOrientationFeatureManager;
			}
			return null;
		}

        /// <summary>
        /// Gives the picker value that represents a data-model feature kind; kinds not listed give
        /// Off. For half-sheet with oversized media, a picker that is on is reported as ZFHalfsheet
        /// when orientation is AutoRotate and as ZFHalfsheetAddOnPl49 otherwise. This mirrors which
        /// of the two UpdateMultipleFinishingStates leaves unrestricted.
        /// </summary>
        private ValueEnum GetUiValueForFinishingFeature(FeatureEnum eFeature)
        {
            switch (eFeature)
            {
                case FeatureEnum.StapleType_1:
                    return ValueEnum.Staple1;

                case FeatureEnum.StapleType_2:
                    return ValueEnum.Staple2;

                case FeatureEnum.StapleType_4:
                    return ValueEnum.Staple4;

                case FeatureEnum.StapleType_Center:
                    return ValueEnum.StapleCenter;

                case FeatureEnum.PunchType_2:
                    return ValueEnum.Punch2;

                case FeatureEnum.PunchType_3:
                    return ValueEnum.Punch3;

                case FeatureEnum.PunchType_4:
                    return ValueEnum.Punch4;

                case FeatureEnum.HalfSheetOrientation:
                    {
                        if (_uiZFoldHalfsheetOrientationFeatureManager == null)
                        {
                            break;
                        }
                        if (FinishingUtility.IsJobMediaOversized(_vdUIServices))
                        {
                            // The Orientation feature manager is fetched and dereferenced directly
                            // here, so this branch expects the provider to return it.
                            bool isShortEdgeOrientation = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Orientation)).GetCurrentValue() == ValueEnum.AutoRotate;
                            if (_uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue() == ValueEnum.Off)
                            {
                                return ValueEnum.Off;
                            }

                            if (isShortEdgeOrientation)
                            {
                                return ValueEnum.ZFHalfsheet;
                            }
                            else
                            {
                                return ValueEnum.ZFHalfsheetAddOnPl49;
                            }
                        }
                        else
                        {
                            return _uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue();
                        }
                    }
            }

            return ValueEnum.Off;
        }

        /// <summary>
        /// Derives a picker's value from its data-model group, where the first feature in a fixed
        /// order that is not Off wins. For example, if the 2-staple and 4-staple features are both
        /// on, the result is Staple2. If none is on, or the group is unknown, the result is Off.
        /// Finishing_1 returns the 1-staple value unchanged.
        /// </summary>
        private ValueEnum GetCurrentUiValueFromDataModelFeatures(FeatureEnum featureEnum)
        {
            switch (featureEnum)
            {
                case FeatureEnum.StapleType:
                    {
                        if (_1StapleFeatureManager != null && _1StapleFeatureManager.GetCurrentValue() != ValueEnum.Off) 
                        {
                            return ValueEnum.Staple1;
                        }

                        if (_2StapleFeatureManager != null && _2StapleFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.Staple2;
                        }
                        if (_4StapleFeatureManager != null && _4StapleFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.Staple4;
                        }

                        if (_centerStapleFeatureManager != null && _centerStapleFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.StapleCenter;
                        }

                        // no staple value was selected
                        return ValueEnum.Off;
                        
                        
                    }
                    

                case FeatureEnum.PunchType:
                    {
                        if (_2PunchFeatureManager != null && _2PunchFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.Punch2;
                        }
                        if (_3PunchFeatureManager != null && _3PunchFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.Punch3;
                        }
                        if (_4PunchFeatureManager != null && _4PunchFeatureManager.GetCurrentValue() != ValueEnum.Off)
                        {
                            return ValueEnum.Punch4;
                        }

                        return ValueEnum.Off;
                    }
                case FeatureEnum.Finishing_1:
                    {
                        if (_1StapleFeatureManager != null)
                        {
                            return _1StapleFeatureManager.GetCurrentValue();
                        }

                        return ValueEnum.Off;
                    }
              
                default:
                    break;
            }

            return ValueEnum.Off;
        }

		/// <summary>
		/// Carries a picker change down to the data model. The picker's group is first cleared to
		/// Off, and then only the chosen feature is set, at the location for the current bind edge.
		/// If that location is restricted, the chosen feature stays Off.
		/// </summary>
		private void UIFeature_CurrentValueChanged(object sender, EventArgs e)
		{
			if (!_isMultipleFinishingDialogOpen)
			{
				return;
			}

            IOptionFeatureManager changedFeature = sender as IOptionFeatureManager;
            // The sender is marked as being updated for the whole method. The data-model writes
            // below raise CoreFeature_CurrentValueChanged, which must not write the group's
            // computed value back into this picker.
            if (!_uiFeaturesBeingUpdated.Contains(changedFeature))
            {
                _uiFeaturesBeingUpdated.Add(changedFeature);
            }

			if (sender == _uiStapleFeatureManager)
			{
                ValueEnum _uiStapleFeatureValue = _uiStapleFeatureManager.GetCurrentValue();


                // The 1-staple feature is left alone only when Staple1 was chosen. Otherwise both
                // the data-model feature and its picker are cleared, so that only one staple kind
                // is ever active.
                if (_1StapleFeatureManager != null && _uiStapleFeatureValue != ValueEnum.Staple1)
                {
                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                    if (_ui1StapleFeatureManager != null)
                    {
                        _ui1StapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                    }
                }

                if (_2StapleFeatureManager != null)
                {
                    _2StapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                }
                if (_4StapleFeatureManager != null)
                {
                    _4StapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                }
                if (_centerStapleFeatureManager != null)
                {
                    _centerStapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                }

                

                switch (_uiStapleFeatureValue)
				{
					case ValueEnum.Staple2:
						{
                            // The value true forces the location to be written even though the
                            // feature was just set to Off above.
                            SetCurrentValueBasedOnBindingEdge(_2StapleFeatureManager, true);										
						}
						break;
					case ValueEnum.Staple4:
						{
                            SetCurrentValueBasedOnBindingEdge(_4StapleFeatureManager, true);					
						}
						break;
					case ValueEnum.StapleCenter:
						{
                            SetCurrentValueBasedOnBindingEdge(_centerStapleFeatureManager, true);					
						}
						break;
					default:
						break;
				}
			}
			else if (sender == _ui1StapleFeatureManager)
			{
				// The 1-staple picker shows the data-model capabilities directly, so its value is
				// copied over unchanged.
				ValueEnum value1Staple = _ui1StapleFeatureManager.GetCurrentValue();

                _1StapleFeatureManager.SetCurrentValue(value1Staple);

				// for any value other than OFF we use the staple picker
                if (value1Staple != ValueEnum.Off)
				{
					// update staple picker
                    _uiStapleFeatureManager.SetCurrentValue(ValueEnum.Staple1);
				}
				else
				{
                    // Off clears the staple picker only if it was showing Staple1, so a 2-, 4- or
                    // center choice is not lost.
                    if (_uiStapleFeatureManager.GetCurrentValue() == ValueEnum.Staple1)
                    {
                        _uiStapleFeatureManager.SetCurrentValue(ValueEnum.Off);
                    }
				}
			}
			else if (sender == _uiPunchFeatureManager)
			{
                if (_2PunchFeatureManager != null)
                {
                    _2PunchFeatureManager.SetCurrentValue(ValueEnum.Off);
                }
                if (_3PunchFeatureManager != null)
                {
                    _3PunchFeatureManager.SetCurrentValue(ValueEnum.Off);
                }
                if (_4PunchFeatureManager != null)
                {
                    _4PunchFeatureManager.SetCurrentValue(ValueEnum.Off);
                }

				ValueEnum punchValue = _uiPunchFeatureManager.GetCurrentValue();

				switch (punchValue)
				{
					case ValueEnum.Punch2:
						{
							SetCurrentValueBasedOnBindingEdge(_2PunchFeatureManager, true);
						}
						break;
					case ValueEnum.Punch3:
						{
							SetCurrentValueBasedOnBindingEdge(_3PunchFeatureManager, true);
						}
						break;
					case ValueEnum.Punch4:
						{
							SetCurrentValueBasedOnBindingEdge(_4PunchFeatureManager, true);
						}
						break;
					default:
						break;
				}
			}
			else if (sender == _uiZFoldHalfsheetOrientationFeatureManager)
			{
				// Both z-fold picker values, ZFHalfsheet and ZFHalfsheetAddOnPl49, map to the same
				// half-sheet location for the bind edge. The choice between them only affects the
				// restriction states.
				ValueEnum zhalfOrientationValue = _uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue();
				if (zhalfOrientationValue == ValueEnum.Off)
				{
					_foldFeatureManager.SetCurrentValue(ValueEnum.Off);
				}
				else
				{
                    SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, true);
				}
			}

            // Removal here ends the guard, so later data-model changes from other sources reach
            // the picker again.
            _uiFeaturesBeingUpdated.Remove(changedFeature);
		}

		/// <summary>
		/// Runs when the bind-edge picker or the orientation feature changes. It moves every active
		/// finishing feature to the location for the edge now selected, and then refreshes the
		/// restriction states.
		/// </summary>
		private void BindLocation_CurrentValueChanged(object sender, EventArgs e)
		{
			if (!_isMultipleFinishingDialogOpen)
			{
				return;
			}

			ValueEnum selectedBindEdge = _uiBindEdgeFeatureManager.GetCurrentValue();
            

            // now feature (_1StapleFeatureManager) should be set and we need to update its value if bind location changes
            if (_1StapleFeatureManager != null)
            {
                // Both checks in each case compare this captured value, so at most one of them
                // fires. The write inside one check cannot trigger the other.
                ValueEnum current1StapleValue = _1StapleFeatureManager.GetCurrentValue();
                // check is 1staple is set and if it is item that needs to be changed based on current bind edge selection
                if (current1StapleValue != ValueEnum.Off)
                {
                    switch (selectedBindEdge)
                    {
                        // Left and Right switch between the angled and vertical forms on the same
                        // side. Top and Bottom keep the form but move the staple to the left or
                        // right side. For example, with the edge set to Top, StapleRightVertical
                        // becomes StapleLeftVertical. With the edge set to Left,
                        // StapleRightVertical becomes StapleRightAngled.
                        case ValueEnum.Left:
                            {
                                // check for vertical bind 1-staple -> this needs to be set to booklet bind because of new bind location
                                if (current1StapleValue == ValueEnum.StapleLeftVertical)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleLeftAngled);
                                }
                                if (current1StapleValue == ValueEnum.StapleRightVertical)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleRightAngled);
                                }
                                break;
                            }

                        case ValueEnum.Right:
                            {
                                // check for booklet 1-staple bind -> this needs to be set to vertical bind because of new bind location
                                if (current1StapleValue == ValueEnum.StapleLeftAngled)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleLeftVertical);
                                }
                                if (current1StapleValue == ValueEnum.StapleRightAngled)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleRightVertical);
                                }
                                break;
                            }
                        case ValueEnum.Top:
                            {
                                // check for right 1-staple -> this needs to be moved to the left because of new bind location
                                if (current1StapleValue == ValueEnum.StapleRightAngled)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleLeftAngled);
                                }
                                if (current1StapleValue == ValueEnum.StapleRightVertical)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleLeftVertical);
                                }
                                break;
                            }
                        case ValueEnum.Bottom:
                            {
                                // check for left 1-staple -> this needs to be moved to the right because of new bind location
                                if (current1StapleValue == ValueEnum.StapleLeftAngled)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleRightAngled);
                                }
                                if (current1StapleValue == ValueEnum.StapleLeftVertical)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.StapleRightVertical);
                                }
                                break;
                            }
                    }
                }
            }

            // update bind location to other features with similar meaning as 1 staple feature
            SetCurrentValueBasedOnBindingEdge(_2StapleFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_4StapleFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_centerStapleFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_2PunchFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_3PunchFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_4PunchFeatureManager, false);
            SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, false);


            UpdateMultipleFinishingStates();
            
		}

        /// <summary>
        /// Sets the feature to its location value for the bind edge currently selected, or to Off
        /// if that option is restricted. For example, with the edge set to Right, the 2-staple
        /// feature gets Staple2Right, or Off if Staple2Right is restricted. Without the force flag,
        /// a feature that is Off is skipped. If the bind edge is not one of the four edges, nothing
        /// is written.
        /// </summary>
        private void SetCurrentValueBasedOnBindingEdge(IOptionFeatureManager featureManager, bool setValueEvenIfFeatureUnspecified)
        {
            ValueEnum selectedBindEdge = _uiBindEdgeFeatureManager.GetCurrentValue();
            if (featureManager != null)
            {
                if ((featureManager.GetCurrentValue() != ValueEnum.Off) || setValueEvenIfFeatureUnspecified)   
                {
                    switch (selectedBindEdge)
                    {
                        case ValueEnum.Left:
                            {
                                ValueEnum option = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.LEFT);
                                if (!featureManager.GetOptionWithStateForValue(option).IsRestricted)
                                {
                                    featureManager.SetCurrentValue(option);
                                }
                                else
                                {
                                    featureManager.SetCurrentValue(ValueEnum.Off);
                                }
                                break;
                            }

                        case ValueEnum.Right:
                            {
                                ValueEnum option = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.RIGHT);
                                if (!featureManager.GetOptionWithStateForValue(option).IsRestricted)
                                {
                                    featureManager.SetCurrentValue(option);
                                }
                                else
                                {
                                    featureManager.SetCurrentValue(ValueEnum.Off);
                                }
                                break;
                            }
                        case ValueEnum.Top:
                            {
                                ValueEnum option = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.TOP);
                                if (!featureManager.GetOptionWithStateForValue(option).IsRestricted)
                                {
                                    featureManager.SetCurrentValue(option);
                                }
                                else
                                {
                                    featureManager.SetCurrentValue(ValueEnum.Off);
                                }
                                break;
                            }
                        case ValueEnum.Bottom:
                            {
                                ValueEnum option = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.BOTTOM);
                                if (!featureManager.GetOptionWithStateForValue(option).IsRestricted)
                                {
                                    featureManager.SetCurrentValue(option);
                                }
                                else
                                {
                                    featureManager.SetCurrentValue(ValueEnum.Off);
                                }
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a feature kind and an edge to the data-model value that encodes that location. All
        /// three punch kinds share the same four Punch values. Half-sheet uses orientations: Normal
        /// for left, Orientation180 for right, and the minus and plus 90 variants for top and
        /// bottom. Kinds not listed, including the 1-staple kind, give Off.
        /// </summary>
        private ValueEnum GetLocationValueForFeature(FeatureEnum feature, BindEdge bindEdge)
        {
            switch (feature)
            {
                case FeatureEnum.StapleType_2:
                    {
                        if (bindEdge == BindEdge.LEFT)
                        {
                            return ValueEnum.Staple2Left;
                        }
                        else if (bindEdge == BindEdge.RIGHT)
                        {
                            return ValueEnum.Staple2Right;
                        }
                        else if (bindEdge == BindEdge.TOP)
                        {
                            return ValueEnum.Staple2Top;
                        }
                        else if (bindEdge == BindEdge.BOTTOM)
                        {
                            return ValueEnum.Staple2Bottom;
                        }
                        break;
                    }
                case FeatureEnum.StapleType_4:
                    {
                        if (bindEdge == BindEdge.LEFT)
                        {
                            return ValueEnum.Staple4Left;
                        }
                        else if (bindEdge == BindEdge.RIGHT)
                        {
                            return ValueEnum.Staple4Right;
                        }
                        else if (bindEdge == BindEdge.TOP)
                        {
                            return ValueEnum.Staple4Top;
                        }
                        else if (bindEdge == BindEdge.BOTTOM)
                        {
                            return ValueEnum.Staple4Bottom;
                        }

                        break;
                    }
                case FeatureEnum.StapleType_Center:
                    {
                        if (bindEdge == BindEdge.LEFT)
                        {
                            return ValueEnum.StapleCenterLeft;
                        }
                        else if (bindEdge == BindEdge.RIGHT)
                        {
                            return ValueEnum.StapleCenterRight;
                        }
                        else if (bindEdge == BindEdge.TOP)
                        {
                            return ValueEnum.StapleCenterTop;
                        }
                        else if (bindEdge == BindEdge.BOTTOM)
                        {
                            return ValueEnum.StapleCenterBottom;
                        }

                        break;
                    }
                case FeatureEnum.PunchType_2:
                case FeatureEnum.PunchType_3:
                case FeatureEnum.PunchType_4:
                    {
                        if (bindEdge == BindEdge.LEFT)
                        {
                            return ValueEnum.PunchLeft;
                        }
                        else if (bindEdge == BindEdge.RIGHT)
                        {
                            return ValueEnum.PunchRight;
                        }
                        else if (bindEdge == BindEdge.TOP)
                        {
                            return ValueEnum.PunchTop;
                        }
                        else if (bindEdge == BindEdge.BOTTOM)
                        {
                            return ValueEnum.PunchBottom;
                        }
                        break;
                    }

                case FeatureEnum.HalfSheetOrientation:
                    {
                        if (bindEdge == BindEdge.LEFT)
                        {
                            return ValueEnum.Normal;
                        }
                        else if (bindEdge == BindEdge.RIGHT)
                        {
                            return ValueEnum.Orientation180;
                        }
                        else if (bindEdge == BindEdge.TOP)
                        {
                            return ValueEnum.OrientationMinus90Plus180;
                        }
                        else if (bindEdge == BindEdge.BOTTOM)
                        {
                            return ValueEnum.OrientationPlus90Plus180;
                        }
                        break;
                    }
            }

            return ValueEnum.Off;
        }

        /// <summary>
        /// The UI handler is attached only to pickers that exist. The bind-edge picker is
        /// dereferenced without a check, so this must run after IntegrateSourceData has assigned
        /// it.
        /// </summary>
        private void RegisterUIFeaturesForCurrentValueChanges()
        {
            if (_uiStapleFeatureManager != null) 
            {
                _uiStapleFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler; 
            }
            if (_uiPunchFeatureManager != null) 
            {
                _uiPunchFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler; 
            }
            if (_uiZFoldHalfsheetOrientationFeatureManager != null) 
            {
                _uiZFoldHalfsheetOrientationFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler; 
            }
            if (_ui1StapleFeatureManager != null) 
            {                
                _ui1StapleFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;                 
            }

            // register for bind edge events
            _uiBindEdgeFeatureManager.CurrentValueChanged += _bindLocationChangedEventHandler;
            // Orientation changes share the bind-location handler because the restriction states
            // depend on orientation.
            if ( _orientationFeatureManager != null )
            {
                _orientationFeatureManager.CurrentValueChanged += _bindLocationChangedEventHandler;
            }
            
        }

        /// <summary>
        /// This mirrors RegisterUIFeaturesForCurrentValueChanges and removes the same delegate
        /// instances. Removing a handler that is not attached has no effect, so calling this first
        /// is harmless.
        /// </summary>
        private void UnregisterUIFeaturesForCurrentValueChanges()
        {
            if (_uiStapleFeatureManager != null)
            {
                _uiStapleFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }
            if (_uiPunchFeatureManager != null)
            {
                _uiPunchFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }
            if (_uiZFoldHalfsheetOrientationFeatureManager != null)
            {
                _uiZFoldHalfsheetOrientationFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }
            if (_ui1StapleFeatureManager != null)
            {
                _ui1StapleFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            // unregister for bind edge events
            _uiBindEdgeFeatureManager.CurrentValueChanged -= _bindLocationChangedEventHandler;
            if (_orientationFeatureManager != null)
            {
                _orientationFeatureManager.CurrentValueChanged -= _bindLocationChangedEventHandler;
            }
        }

        /// <summary>
        /// Converts the bind-edge picker value into the internal index. Any other value throws
        /// InvalidOperationException, so callers rely on the picker offering only the four edges it
        /// is registered with.
        /// </summary>
        private BindEdge GetBindEdge()
        {
            ValueEnum selectedBindEdge = _uiBindEdgeFeatureManager.GetCurrentValue();

            switch (selectedBindEdge)
            {
                case ValueEnum.Left:
                    return BindEdge.LEFT;
                case ValueEnum.Right:
                    return BindEdge.RIGHT;
                case ValueEnum.Top:
                    return BindEdge.TOP;
                case ValueEnum.Bottom:
                    return BindEdge.BOTTOM;
                default:
                    throw new InvalidOperationException("unexpected value for binding edge: " + _uiBindEdgeFeatureManager.GetCurrentValue());
            }
        }

        /// <summary>
        /// Rebuilds the enabled and restricted override list for each picker. Off is always the
        /// first entry and is never restricted. Each staple or punch entry is restricted if its
        /// feature is restricted or if its location for the current bind edge is restricted. For
        /// example, if Staple2Top is restricted and the edge is Top, Staple2 is greyed out.
        /// </summary>
        private void UpdateMultipleFinishingStates()
		{
			if (!_isMultipleFinishingDialogOpen)
			{
				return;
			}

            BindEdge bindEdge = GetBindEdge();

			if (_uiStapleFeatureManager != null)
			{
				List<OptionWithStateCS> states = new List<OptionWithStateCS>();
				states.Add(new OptionWithStateCS(ValueEnum.Off) { IsRestricted = false});
				// add Off and 1-Staple values
				if (_1StapleFeatureManager != null)
				{
					states.Add(new OptionWithStateCS(GetUiValueForFinishingFeature(_1StapleFeatureManager.GetFeature().GetLeafFeatureEnumClr())) { IsRestricted = _1StapleFeatureManager.IsRestricted()});
				}
                //adjust 2staple, 4staple, center staple and punch
                UpdateValueStateForFeature(_2StapleFeatureManager, states, bindEdge);
                UpdateValueStateForFeature(_4StapleFeatureManager, states, bindEdge);
                UpdateValueStateForFeature(_centerStapleFeatureManager, states, bindEdge);

				_uiStapleFeatureManager.SetValueStateOverrides(states);
			}
			if (_uiPunchFeatureManager != null)
			{
				List<OptionWithStateCS> states = new List<OptionWithStateCS>();
				states.Add(new OptionWithStateCS(ValueEnum.Off) { IsRestricted = false});

                UpdateValueStateForFeature(_2PunchFeatureManager, states, bindEdge);
                UpdateValueStateForFeature(_3PunchFeatureManager, states, bindEdge);
                UpdateValueStateForFeature(_4PunchFeatureManager, states, bindEdge);

				_uiPunchFeatureManager.SetValueStateOverrides(states);
			}
			if (_uiZFoldHalfsheetOrientationFeatureManager != null)
			{
				List<OptionWithStateCS> states = new List<OptionWithStateCS>();
				states.Add(new OptionWithStateCS(ValueEnum.Off) { IsRestricted = false});

                // The z-fold entries are restricted when the half-sheet feature is restricted or
                // its orientation for the current edge is restricted.
                bool isRestrictedBasedOnFoldFeature = _foldFeatureManager.IsRestricted() || _foldFeatureManager.GetOptionWithStateForValue(GetLocationValueForFeature(FeatureEnum.HalfSheetOrientation, bindEdge)).IsRestricted;
                if (FinishingUtility.IsJobMediaOversized(_vdUIServices))
                {
                    // With oversized media, exactly one of the two z-fold entries is available. If
                    // orientation is AutoRotate, ZFHalfsheet is enabled and ZFHalfsheetAddOnPl49
                    // is restricted; otherwise the reverse. When the fold check already restricts
                    // them, both are restricted.
                    bool isShortEdgeOrientation = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Orientation)).GetCurrentValue() == ValueEnum.AutoRotate;
                    states.Add(new OptionWithStateCS(ValueEnum.ZFHalfsheet) { IsRestricted = isRestrictedBasedOnFoldFeature || !isShortEdgeOrientation });
                    states.Add(new OptionWithStateCS(ValueEnum.ZFHalfsheetAddOnPl49) { IsRestricted = isRestrictedBasedOnFoldFeature ? true : isShortEdgeOrientation});

                }
                else
                {
                    states.Add(new OptionWithStateCS(ValueEnum.ZFHalfsheet) { IsRestricted = isRestrictedBasedOnFoldFeature });
                    states.Add(new OptionWithStateCS(ValueEnum.ZFHalfsheetAddOnPl49) { IsRestricted = isRestrictedBasedOnFoldFeature });
                }

				_uiZFoldHalfsheetOrientationFeatureManager.SetValueStateOverrides(states);
			}
		}

        /// <summary>
        /// Appends the picker entry for one data-model feature. A null feature adds nothing, so
        /// that choice is simply absent from the override list.
        /// </summary>
        private void UpdateValueStateForFeature(IOptionFeatureManager optionFeatureManager, List<OptionWithStateCS> states, BindEdge bindEdge)
        {
            if (optionFeatureManager != null)
            {
                FeatureEnum featureEnum = optionFeatureManager.GetFeature().GetLeafFeatureEnumClr();
                ValueEnum corellatedUiOption = GetUiValueForFinishingFeature(featureEnum);
                states.Add(new OptionWithStateCS(corellatedUiOption) { IsRestricted = optionFeatureManager.IsRestricted() || optionFeatureManager.GetOptionWithStateForValue(GetLocationValueForFeature(featureEnum, bindEdge)).IsRestricted });
            }
        }

#region IUIHandler members
        /// <summary>
        /// Builds the handler's whole feature graph, so the order matters. Data-model features are
        /// created before each picker, because the picker's initial value is read from them. The
        /// half-sheet feature is created before the z-fold picker lookup, which checks it. The UI
        /// handler delegate is set before any registration. Every group is optional except bind
        /// edge.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            List<ValueEnum> staplingFeatureValues = new List<ValueEnum>();
                _uiFeatureChangedEventHandler = UIFeature_CurrentValueChanged;

                _1StapleFeatureManager = InitializeFeatureManager(FeatureEnum.StapleType_1, staplingFeatureValues);
                _2StapleFeatureManager = InitializeFeatureManager(FeatureEnum.StapleType_2, staplingFeatureValues);
                _4StapleFeatureManager = InitializeFeatureManager(FeatureEnum.StapleType_4, staplingFeatureValues);
                _centerStapleFeatureManager = InitializeFeatureManager(FeatureEnum.StapleType_Center, staplingFeatureValues);

                // A combined picker is registered only if at least one feature of its group was
                // accepted. Its capabilities are the kind values that InitializeFeatureManager
                // collected.
                if (staplingFeatureValues.Count > 0)
                {
                    ValueEnum currentValue = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.StapleType);
                    FeatureIdentifierClr identifier = new FeatureIdentifierClr(FeatureEnum.StapleType);
                    sourceDataIntegrator.AddOptionFeatureAsSupported(identifier, staplingFeatureValues, currentValue, false);
                    _uiStapleFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(identifier);
                }



                List<ValueEnum> punchFeatureValues = new List<ValueEnum>();
                _2PunchFeatureManager = InitializeFeatureManager(FeatureEnum.PunchType_2, punchFeatureValues);
                _3PunchFeatureManager = InitializeFeatureManager(FeatureEnum.PunchType_3, punchFeatureValues);
                _4PunchFeatureManager = InitializeFeatureManager(FeatureEnum.PunchType_4, punchFeatureValues);
                if (punchFeatureValues.Count > 0)
                {
                    ValueEnum currentValue = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.PunchType);
                    FeatureIdentifierClr identifier = new FeatureIdentifierClr(FeatureEnum.PunchType);
                    sourceDataIntegrator.AddOptionFeatureAsSupported(identifier, punchFeatureValues, currentValue, false);
                    _uiPunchFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(identifier);
                }

                List<ValueEnum> haflsheetFeatureValues = new List<ValueEnum>();
                _foldFeatureManager = InitializeFeatureManager(FeatureEnum.HalfSheetOrientation, haflsheetFeatureValues);

                _uiZFoldHalfsheetOrientationFeatureManager = InitializeZFoldHalfSheetOrientation();

                // The 1-staple picker reuses the data-model capabilities as they are, so its
                // values are the located 1-staple values rather than kind values.
                if (_1StapleFeatureManager != null)
                {
                    ValueEnum currentValue = _1StapleFeatureManager.GetCurrentValue();
                    FeatureIdentifierClr identifier = new FeatureIdentifierClr(FeatureEnum.Finishing_1);
                    sourceDataIntegrator.AddOptionFeatureAsSupported(identifier, _1StapleFeatureManager.GetCapabilities(), currentValue, false);
                    _ui1StapleFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(identifier);
                }

                List<ValueEnum> bindEdgeFeatureValues = new List<ValueEnum>();

                bindEdgeFeatureValues.Add(ValueEnum.Bottom);
                bindEdgeFeatureValues.Add(ValueEnum.Left);
                bindEdgeFeatureValues.Add(ValueEnum.Right);
                bindEdgeFeatureValues.Add(ValueEnum.Top);
                FeatureIdentifierClr identifierBind = new FeatureIdentifierClr(FeatureEnum.BindEdge);
                // currently default is selected ...
                sourceDataIntegrator.AddOptionFeatureAsSupported(identifierBind, bindEdgeFeatureValues, ValueEnum.Left, false);
                _uiBindEdgeFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(identifierBind);
                _bindLocationChangedEventHandler = new EventHandler(BindLocation_CurrentValueChanged);

                //cache orientation feature manager
                _orientationFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Orientation));

                //register for action center notification
                _vdUIServices.GetActionCenter().RegisterActionTaker(ActionRequest.PREP_FOR_MULTI_FINISHING_SELECTION, this);

            // UI pickers are subscribed here as well. InitializeUIFeatures first unsubscribes and
            // then subscribes again, so the handlers do not run during its initial loading.
            RegisterUIFeaturesForCurrentValueChanges();

            return true;
        }
#endregion

        #region IActionTaker Members

        /// <summary>
        /// Handles the request that prepares multi-finishing selection. When the parameter's text
        /// names the 1-staple UI feature, the staple picker is switched to Staple1. If handlers are
        /// attached, that switch propagates to the data model as a picker change. Any other request
        /// or parameter is ignored, and the result is true in every case.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.PREP_FOR_MULTI_FINISHING_SELECTION)
            {
                string stapleFeature = actionData.Param.ToString();
                switch (stapleFeature)
                {
                    case "FEAT_UI_MULTI_FINISHING_1_STAPLE":
                        _uiStapleFeatureManager.SetCurrentValue(GetUiValueForFinishingFeature(FeatureEnum.StapleType_1));
                        break;
                }
            }

            return true;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
