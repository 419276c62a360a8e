/*
 * Decides which advanced finishing summary lines are visible, which image stands for the current
 * finishing choice, and how tall the summary is. UpdateSummaryLinesAfterUserInput and
 * UpdateSummaryImageBasedOnCurrentValues both branch on the advanced finishing selection. When the
 * printer lacks advanced finishing, PAD or Trim stand in, and if neither is supported nothing
 * changes. Line visibility is written through the base class's SetSummaryLineVisibility, and every
 * value is read fresh from _dataSource. After saved or changed settings, lines are refreshed
 * before the image.
 */
using System.Collections.Generic;
using CoreInterop;
using VoyagerDesktopUIServices.View;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// Holds no state of its own, so each call reflects the option values at that moment rather
    /// than anything cached from earlier calls.
    /// </summary>
    internal class AdvancedFinishingSummaryHelper : SummaryHelper
    {

        /// Constructor 
        public AdvancedFinishingSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, viewModelServices, dataSource, options)
        {
        }

        /// <summary>
        /// Determines the number and order of the lines that will be displayed
        /// </summary>
        public void UpdateSummaryLinesAfterUserInput()
        {
            ////If Feature not supported for the printer, check for PAD or Trim, if supported, show its image
            if (!_dataSource.IsFeatureSupported(FeatureEnum.xrxAdvFinishing))
            {
                // Without advanced finishing, a printer that supports PAD or Trim gets every
                // summary line hidden, because invalid matches none of the features
                // HideSummaryLinesExcept lists, and the image alone shows the state; PAD is
                // checked first, so it wins when both are supported.
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPAD))
                {
                    //show PAD 
                    HideSummaryLinesExcept(FeatureEnum.invalid);
                    UpdateSummaryImageBasedOnCurrentValues();
                    return;
                }
                else if (_dataSource.IsFeatureSupported(FeatureEnum.xrxTrim))
                {
                    //show Trim 
                    HideSummaryLinesExcept(FeatureEnum.invalid);
                    UpdateSummaryImageBasedOnCurrentValues();
                    return;
                }
                else
                {
                    // With neither PAD nor Trim supported, lines and image are left exactly as
                    // they were.
                    return;
                }
            }

            // Most branches keep exactly one line of the managed set visible through
            // HideSummaryLinesExcept; Off keeps only the destination line, and any selection not
            // matched here (Other, the single staple, punch or fold agents and so on) falls to the
            // staple/punch/fold layout at the end.
            var selection = _dataSource.GetOptionValue(FeatureEnum.xrxAdvFinishing);

            if (selection == ValueEnum.xrxOff)  //Off from DD
            { 
                HideSummaryLinesExcept(FeatureEnum.xrxDestination);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxMulti)  //Multi from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxAdvFinishing);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxStaplePunchFold)  //SPF from DD
            {
                // The SPF line is shown first; the block below refines that only when
                // StaplePunchFold is supported, otherwise the SPF line stays as the one visible
                // line.
                HideSummaryLinesExcept(FeatureEnum.xrxStaplePunchFold);

                //If this feature is supported or is active, update the visibility of the line
                //Show Booklet
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxStaplePunchFold))
                {
                    var val = _dataSource.GetOptionValue(FeatureEnum.xrxStaplePunchFold);

                    // Booklet takes precedence over the SPF line: SPF at a real value with Booklet
                    // On shows only Booklet, SPF at a real value with Booklet off shows only SPF,
                    // and SPF Off or NoSelection with Booklet off switches to the
                    // staple/punch/fold layout.
                    bool shouldShowSPFLine = ((val != ValueEnum.xrxStaplePunchFold_xrxNoSelection) && (val != ValueEnum.xrxOff));
                    bool shouldShowBooklet = (_dataSource.GetOptionValue(FeatureEnum.xrxBooklet) == ValueEnum.xrxOn);

                    if (shouldShowSPFLine || shouldShowBooklet)
                    {
                        SetSummaryLineVisibility(FeatureEnum.xrxBooklet, shouldShowBooklet);
                        SetSummaryLineVisibility(FeatureEnum.xrxStaplePunchFold, (!shouldShowBooklet && shouldShowSPFLine));
                    }
                    else
                    {
                        //Show Staple/Punch, Fold
                        ShowStaplePunchFold();
                    }
                }
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxLayoutAssembly) //Layout Assembly from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxLayoutAssembly);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxDFA)  //DFA from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxDFA);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxAdvancedLayoutAssembly) //Advanced Layout Assembly from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxAdvancedLayoutAssembly);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxPAD) //PAD from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxPAD);
            }
            else if (selection == ValueEnum.xrxAFAgent_xrxTrim) //Trim from DD
            {
                HideSummaryLinesExcept(FeatureEnum.xrxTrim);
            }
            else  // Up Set Other selected, 
            {
                //Show Staple/Punch, Fold
                ShowStaplePunchFold();
            }
        }

        /// Get the summary height according to the number of supported finishing lines
        protected override int GetSummaryHeight(int index)
        {
            // The index argument is ignored; the height comes from how many of the staple, punch
            // and fold lines the printer supports, with StaplePunchFold counting only while fewer
            // than two are found, so nLines ends between 0 and 3.
            int nLines = 0;
            if (_dataSource.IsFeatureSupported(FeatureEnum.xrxStaple))
            {
                nLines++;
            }
            if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPunchAllSelected) || _dataSource.IsFeatureSupported(FeatureEnum.xrxC_PunchAllSelected) || _dataSource.IsFeatureSupported(FeatureEnum.xrxC_PunchRightFrontSelected))
            {
                nLines++;
            }
            if (_dataSource.IsFeatureSupported(FeatureEnum.xrxFoldAndBind))
            {
                nLines++;
            }
            if (_dataSource.IsFeatureSupported(FeatureEnum.xrxStaplePunchFold) && nLines < 2)
            {
                nLines++;
            }

            // Under two lines, DFA support (looked up by its nested Finishing/DFA identifier)
            // raises the height: index 3 if PAD or Trim is also supported, else index 2. Example:
            // only Staple, DFA and PAD supported gives nLines 1 and index 3.
            if (nLines < 2 && _dataSource.IsFeatureSupported(new FeatureIdentifierClr(FeatureEnum.xrxFinishing, FeatureEnum.xrxDFA)))
            {
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPAD) || _dataSource.IsFeatureSupported(FeatureEnum.xrxTrim))
                {
                    return GetSummaryHeightByIndex(3);
                }
                return GetSummaryHeightByIndex(2);
            }

            // Without DFA, PAD or Trim support alone lifts a short list to index 2; otherwise 0 or
            // 1 lines fall through to index 1.
            if (nLines < 2)
            {
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPAD) || _dataSource.IsFeatureSupported(FeatureEnum.xrxTrim))
                {
                    return GetSummaryHeightByIndex(2);
                }
            }

            // Example: Staple and StaplePunchFold supported gives nLines 2 and index 2; Staple, a
            // punch variant and FoldAndBind give 3.
            if (nLines == 2)
            {
                return GetSummaryHeightByIndex(2);
            }
            if (nLines == 3)
            {
                return GetSummaryHeightByIndex(3);
            }
            return GetSummaryHeightByIndex(1);
        }

        /// On Initialization of summary is complete
        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // Lines are updated before the image, and nothing is refreshed when the flag is false;
            // in the PAD/Trim-only case UpdateSummaryLinesAfterUserInput also updates the image,
            // so it runs twice.
            if (isSavedOrChangedSettings)
            {
                UpdateSummaryLinesAfterUserInput();
                UpdateSummaryImageBasedOnCurrentValues();
            }
        }

        /// Hide Summary Lines for the Features except the one specified to show
        private void HideSummaryLinesExcept(FeatureEnum eFeatureToDisplay)
        {
            // Each line is visible only when its feature equals the argument, so one call leaves
            // at most one shown, and a feature outside this list, such as invalid, hides them all;
            // C_Booklet is hidden even when passed in.
            SetSummaryLineVisibility(FeatureEnum.xrxStaple, (FeatureEnum.xrxStaple == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxPunch, (FeatureEnum.xrxPunch == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxPunchRight, (FeatureEnum.xrxPunchRight == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxC_Staple, (FeatureEnum.xrxC_Staple == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxPunchAllSelected, (FeatureEnum.xrxPunchAllSelected == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxC_PunchAllSelected, (FeatureEnum.xrxC_PunchAllSelected == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxC_PunchRightFrontSelected, (FeatureEnum.xrxC_PunchRightFrontSelected == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxLayoutAssembly, (FeatureEnum.xrxLayoutAssembly == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxFoldAndBind, (FeatureEnum.xrxFoldAndBind == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxStaplePunchFold, (FeatureEnum.xrxStaplePunchFold == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxBooklet, (FeatureEnum.xrxBooklet == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxDestination, (FeatureEnum.xrxDestination == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxPAD, (FeatureEnum.xrxPAD == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxTrim, (FeatureEnum.xrxTrim == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxAdvancedLayoutAssembly, (FeatureEnum.xrxAdvancedLayoutAssembly == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxDFA, (FeatureEnum.xrxDFA == eFeatureToDisplay));
            SetSummaryLineVisibility(FeatureEnum.xrxC_Booklet, false);
            SetSummaryLineVisibility(FeatureEnum.xrxAdvFinishing, (FeatureEnum.xrxAdvFinishing == eFeatureToDisplay)); 
        }

        /// Show staple, punch and fold summary lines
        private void ShowStaplePunchFold()
        {
            // Lines form three groups (staple, punch, fold); each group shows those of its lines
            // that are supported and not Off, and when none qualifies it forces one default line
            // on so the group is still represented.
            bool bFinishingLineVisible = false;
            // The call sits left of || so it always runs; with the flag on the left,
            // short-circuiting would skip updating every line after the first visible one.
            bFinishingLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxStaple) || bFinishingLineVisible;
            bFinishingLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxPunch) || bFinishingLineVisible;
            bFinishingLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxPunchRight) || bFinishingLineVisible;
            bFinishingLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxC_Staple) || bFinishingLineVisible;

            if (!bFinishingLineVisible)
            {
                // No staple-group line is in use, so the Staple line is forced on and whatever
                // SetSummaryLineVisibility reports becomes the group flag.
                bFinishingLineVisible = SetSummaryLineVisibility(FeatureEnum.xrxStaple, true);
            }

            bool bPunchLineVisible = false;
            bPunchLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxPunchAllSelected) || bPunchLineVisible;
            bPunchLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxC_PunchAllSelected) || bPunchLineVisible;
            bPunchLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxC_PunchRightFrontSelected) || bPunchLineVisible;

            if (!bPunchLineVisible)
            {
                // The fallback takes the first supported punch variant in this order; if none is
                // supported the punch flag stays false.
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPunchAllSelected))
                {
                    bPunchLineVisible = SetSummaryLineVisibility(FeatureEnum.xrxPunchAllSelected, true);
                }
                else if (_dataSource.IsFeatureSupported(FeatureEnum.xrxC_PunchAllSelected))
                {
                    bPunchLineVisible = SetSummaryLineVisibility(FeatureEnum.xrxC_PunchAllSelected, true);
                }
                else if (_dataSource.IsFeatureSupported(FeatureEnum.xrxC_PunchRightFrontSelected))
                {
                    bPunchLineVisible = SetSummaryLineVisibility(FeatureEnum.xrxC_PunchRightFrontSelected, true);
                }
            }
            bool bFoldLineVisible = false;
            // The fold group has only FoldAndBind, so it is shown when set and forced on
            // otherwise.
            bFoldLineVisible = ShowLineForFeatureIfSpecified(FeatureEnum.xrxFoldAndBind);
            if (!bFoldLineVisible)
            {
                bFoldLineVisible = SetSummaryLineVisibility(FeatureEnum.xrxFoldAndBind, true);
            }
            //If none of the 3 lines is visible, AF Agent is displayed
            SetSummaryLineVisibility(FeatureEnum.xrxAdvFinishing, !bFinishingLineVisible && !bPunchLineVisible && !bFoldLineVisible);
            // Every line outside the three groups is hidden, so this layout never mixes with
            // Destination, Booklet, layout assembly, DFA, PAD or Trim lines.
            SetSummaryLineVisibility(FeatureEnum.xrxDestination, false);
            SetSummaryLineVisibility(FeatureEnum.xrxLayoutAssembly, false);
            SetSummaryLineVisibility(FeatureEnum.xrxStaplePunchFold, false);
            SetSummaryLineVisibility(FeatureEnum.xrxBooklet, false);
            SetSummaryLineVisibility(FeatureEnum.xrxDFA, false);
            SetSummaryLineVisibility(FeatureEnum.xrxC_Booklet, false);
            SetSummaryLineVisibility(FeatureEnum.xrxAdvancedLayoutAssembly, false);
            SetSummaryLineVisibility(FeatureEnum.xrxPAD, false);
            SetSummaryLineVisibility(FeatureEnum.xrxTrim, false);
        }

        /// Show the summary line of the feature if it is supported and not Off, and return whether it is visible.
        /// If the feature is not supported or is Off, return false.
        private bool ShowLineForFeatureIfSpecified(FeatureEnum eFeature)
        {
            // An unsupported feature returns false without any visibility call, so its line keeps
            // whatever visibility it already had.
            bool bLineVisible = false;
            if (_dataSource.IsFeatureSupported(eFeature))
            {
                bLineVisible = ((_dataSource.GetOptionValue(eFeature) != ValueEnum.xrxOff));
                SetSummaryLineVisibility(eFeature, bLineVisible);
            }
            return bLineVisible;
        }

        /// Update summary icon based on the current values
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            ////If Feature not supported for the printer, check for PAD or Trim, if supported, show its image
            if (!_dataSource.IsFeatureSupported(FeatureEnum.xrxAdvFinishing))
            {
                // Mirrors the early branch of UpdateSummaryLinesAfterUserInput with PAD preferred
                // over Trim; each shows its own image only when its option is on, else the
                // no-finishing image. PAD compares with xrxON and Trim with xrxTrim_xrxOn, not the
                // xrxOn used for Booklet.
                if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPAD))
                {
                    //show PAD 
                    ImageData padImageData = new ImageData();
                    bool isPAD = (_dataSource.GetOptionValue(FeatureEnum.xrxPAD) == ValueEnum.xrxON);
                    padImageData.Source = isPAD ? GetFinishingImageString(FinishingImageEnum.PAD) : GetFinishingImageString(FinishingImageEnum.NO_FINISHING);
                    SetSummaryImage(padImageData);
                    return;
                }
                else if (_dataSource.IsFeatureSupported(FeatureEnum.xrxTrim))
                {
                    //show Trim 
                    ImageData trimImageData = new ImageData();
                    bool isTrim = (_dataSource.GetOptionValue(FeatureEnum.xrxTrim) == ValueEnum.xrxTrim_xrxOn);
                    trimImageData.Source = isTrim ? GetFinishingImageString(FinishingImageEnum.TRIMMING) : GetFinishingImageString(FinishingImageEnum.NO_FINISHING);
                    SetSummaryImage(trimImageData);
                    return;
                }
                else
                {
                    // Neither supported: the current image is left unchanged.
                    return;
                }
            }

            ImageData imageData = new ImageData();
            // Most selections map to one feature whose current-value image is shown; DFA, PAD and
            // Trim use fixed finishing images instead.
            var selection = _dataSource.GetOptionValue(FeatureEnum.xrxAdvFinishing);
            switch (selection)
            {
                case ValueEnum.xrxOff:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxAdvFinishing);
                    break;

                // Other picks by priority PAD, then DFA, then Trim; for example PAD On with DFA
                // also set shows the PAD image, and with none set the advanced finishing value's
                // own image is used.
                case ValueEnum.xrxAFAgent_xrxOther: //Other
                    //Figure out if there's a PAD, Trim or DFA set to show
                    bool bIsDFASet = false;
                    // DFA
                    using (FeatureIdentifierClr idDFA = new FeatureIdentifierClr(FeatureEnum.xrxFinishing, FeatureEnum.xrxDFA))
                    {
                        if (_dataSource.IsFeatureSupported(idDFA))
                        {
                            bIsDFASet = !(_dataSource.GetOptionValue(idDFA) == ValueEnum.xrxOff);
                        }
                    }

                    //PAD
                    bool bIsPADSet = false;
                    if (_dataSource.IsFeatureSupported(FeatureEnum.xrxPAD))
                    {
                        bIsPADSet = _dataSource.GetOptionValue(FeatureEnum.xrxPAD) == ValueEnum.xrxON;
                    }

                    //trim
                    bool bIsTrimSet = false;
                    if (_dataSource.IsFeatureSupported(FeatureEnum.xrxTrim))
                    {
                        bIsTrimSet = _dataSource.GetOptionValue(FeatureEnum.xrxTrim) == ValueEnum.xrxTrim_xrxOn;
                    }
                    if (bIsPADSet)
                    {
                        imageData.Source = GetFinishingImageString(FinishingImageEnum.PAD);
                    }
                    else if (bIsDFASet)
                    {
                        imageData.Source = GetFinishingImageString(FinishingImageEnum.DFA);
                    }
                    else if (bIsTrimSet)
                    {
                        imageData.Source = GetFinishingImageString(FinishingImageEnum.TRIMMING);
                    }
                    else
                    {
                        imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxAdvFinishing);
                    }
                    break;
                case ValueEnum.xrxAFAgent_xrxStaple:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxStaple);
                    break;
                case ValueEnum.xrxAFAgent_xrxPunch:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxPunch);
                    break;
                // Agent names don't pair with feature names one to one: DCPunch_1 maps to
                // PunchRight, DCPunch_3 to PunchAllSelected, DCPunch_2 to C_PunchAllSelected and
                // Punch_1 to C_PunchRightFrontSelected.
                case ValueEnum.xrxAFAgent_xrxDCPunch_1:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxPunchRight);
                    break;
                case ValueEnum.xrxAFAgent_xrxDCStaple:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxC_Staple);
                    break;
                case ValueEnum.xrxAFAgent_xrxDCPunch_3:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxPunchAllSelected);
                    break;
                case ValueEnum.xrxAFAgent_xrxDCPunch_2:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxC_PunchAllSelected);
                    break;
                case ValueEnum.xrxAFAgent_xrxPunch_1:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxC_PunchRightFrontSelected);
                    break;
                case ValueEnum.xrxAFAgent_xrxLayoutAssembly:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxLayoutAssembly);
                    break;
                case ValueEnum.xrxAFAgent_xrxFold:
                    imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxFoldAndBind);
                    break;
                case ValueEnum.xrxAFAgent_xrxMulti:
                    imageData = GetMultiFinishingImage();
                    break;
                case ValueEnum.xrxAFAgent_xrxAdvancedLayoutAssembly:
                    // Advanced layout assembly is looked up through its full nested identifier
                    // path rather than the plain enum.
                    imageData = GetImageForCurrentValueForFeature(new FeatureIdentifierClr(FeatureEnum.xrxFinishing, FeatureEnum.xrxAdvancedLayout, FeatureEnum.xrxAdvancedLayoutAssembly));
                    break;
                case ValueEnum.xrxAFAgent_xrxDFA:
                    imageData.Source = GetFinishingImageString(FinishingImageEnum.DFA);
                    break;
                case ValueEnum.xrxAFAgent_xrxPAD:
                    imageData.Source = GetFinishingImageString(FinishingImageEnum.PAD);
                    break;
                case ValueEnum.xrxAFAgent_xrxTrim:
                    imageData.Source = GetFinishingImageString(FinishingImageEnum.TRIMMING);
                    break;
                case ValueEnum.xrxAFAgent_xrxStaplePunchFold:
                    // Defaulting to Off sends an unsupported StaplePunchFold straight to the
                    // Booklet check.
                    ValueEnum val = ValueEnum.xrxOff;
                    if (_dataSource.IsFeatureSupported(FeatureEnum.xrxStaplePunchFold))
                    {
                        val = _dataSource.GetOptionValue(FeatureEnum.xrxStaplePunchFold);
                    }

                    // Example: SPF at NoSelection with Booklet On shows the booklet-layout image,
                    // with Booklet not On the no-finishing image; an SPF value other than these
                    // shows the SPF image even when Booklet is On.
                    if (val == ValueEnum.xrxOff || val == ValueEnum.xrxStaplePunchFold_xrxNoSelection)
                    {
                        if (_dataSource.GetOptionValue(FeatureEnum.xrxBooklet) == ValueEnum.xrxOn)
                        {
                            imageData.Source = GetFinishingImageString(FinishingImageEnum.BOOKLET_LAYOUT);
                        }
                        else
                        {
                            imageData.Source = GetFinishingImageString(FinishingImageEnum.NO_FINISHING);
                        }
                    }
                    else
                    {
                        imageData = GetImageForCurrentValueForFeature(FeatureEnum.xrxStaplePunchFold);
                    }
                    break;
                default:
                    // Any selection not listed passes null to SetSummaryImage.
                    imageData = null;
                    break;
            }
            SetSummaryImage(imageData);
        }

        /// Gets multi finishing image according to the currenct selected values
        private ImageData GetMultiFinishingImage()
        {
            // Starts from the three-way MULTI_SHF image and narrows to a two-letter image only
            // when exactly two of the staple, punch and fold groups are set; e.g. Staple On, no
            // punch, FoldAndBind On gives MULTI_SF. All three set, or fewer than two, keep
            // MULTI_SHF.
            ImageData multiImageData = new ImageData();
            multiImageData.Source = GetFinishingImageString(FinishingImageEnum.MULTI_SHF);
            bool bIsSetStaple = false;
            // The groups use the same feature sets as ShowStaplePunchFold; IsFeatureSet only
            // reads, so call order here does not matter.
            bIsSetStaple = IsFeatureSet(FeatureEnum.xrxStaple) || bIsSetStaple;
            bIsSetStaple = IsFeatureSet(FeatureEnum.xrxPunch) || bIsSetStaple;
            bIsSetStaple = IsFeatureSet(FeatureEnum.xrxPunchRight) || bIsSetStaple;
            bIsSetStaple = IsFeatureSet(FeatureEnum.xrxC_Staple) || bIsSetStaple;

            bool bIsSetPunch = false;
            bIsSetPunch = IsFeatureSet(FeatureEnum.xrxPunchAllSelected) || bIsSetPunch;
            bIsSetPunch = IsFeatureSet(FeatureEnum.xrxC_PunchAllSelected) || bIsSetPunch;
            bIsSetPunch = IsFeatureSet(FeatureEnum.xrxC_PunchRightFrontSelected) || bIsSetPunch;

            bool bIsFoldSet = false;
            bIsFoldSet = IsFeatureSet(FeatureEnum.xrxFoldAndBind);

            if (bIsSetStaple && bIsSetPunch && !bIsFoldSet)
            {
                multiImageData.Source = GetFinishingImageString(FinishingImageEnum.MULTI_SH);
            }
            else if (bIsSetStaple && !bIsSetPunch && bIsFoldSet)
            {
                multiImageData.Source = GetFinishingImageString(FinishingImageEnum.MULTI_SF);
            }
            else if (!bIsSetStaple && bIsSetPunch && bIsFoldSet)
            {
                multiImageData.Source = GetFinishingImageString(FinishingImageEnum.MULTI_HF);
            }

            return multiImageData;
        }

        /// Checks whether the feature is supported and its value is not set to "Off"
        private bool IsFeatureSet(FeatureEnum eFeature)
        {
            // GetOptionValue is reached only for supported features because && short-circuits.
            return _dataSource.IsFeatureSupported(eFeature) && !(_dataSource.GetOptionValue(eFeature) == ValueEnum.xrxOff);
        }

        /// Checks if Pad Printing feature is turned on
        private bool IsPadPrintingTurnedOn()
        {
            // Reads the advanced finishing selection, not the PAD option's own value, so it is
            // true only when PAD is the chosen agent.
            return _dataSource.GetOptionValue(FeatureEnum.xrxAdvFinishing) == ValueEnum.xrxAFAgent_xrxPAD;
        }
    }
}
