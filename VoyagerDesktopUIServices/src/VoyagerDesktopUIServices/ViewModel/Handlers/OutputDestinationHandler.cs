/*
 * Supplies the display label for output-destination string requests, choosing it from the
 * printer's finisher setup. The constructor registers the handler for OUTPUT_DESTINATION with the
 * string request manager. When a request arrives, UpdateDisplayString calls
 * GetOutputDestinationString, which reads an override algorithm name from the product data
 * utility. That name picks one of two lookup tables, "ProductionWithInserter" or
 * "ProductionNoInserter"; any other name yields the request's base string. Each table reads the
 * current finisher configuration, and the inserter table also reads the finisher type, through the
 * feature manager provider stored by IntegrateSourceData. IntegrateSourceData must therefore run
 * before any request reaches a table, and a configuration or tray value with no table entry falls
 * back to the base string.
 */
using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Keeps only two references: the UI services object from the constructor and the feature
    /// manager provider from IntegrateSourceData. It has no per-request state, so every label is
    /// computed again from the live feature values on each call. As an IStringRequestHandler it is
    /// called back by the string request manager. As an IUIHandler it receives the provider through
    /// IntegrateSourceData.
    /// </summary>
    public class OutputDestinationHandler : IUIHandler, IDisposable, Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestHandler
    {
        /// <summary>
        /// Set once in the constructor. Used to reach the string request manager for registration
        /// and the product data utility for the override algorithm name.
        /// </summary>
        private IVDUIServices _uiServices;

        /// <summary>
        /// Registration happens here, so the manager can route OUTPUT_DESTINATION requests to this
        /// instance as soon as it exists. Feature lookups still need _featureManagerProvider, which
        /// only IntegrateSourceData assigns, so that call has to come before any request that takes
        /// either finisher table path.
        /// </summary>
        public OutputDestinationHandler(IVDUIServices uiServices)
        {
            _uiServices = uiServices;
            // Passes this instance as the handler for the OUTPUT_DESTINATION request type. The
            // five-argument UpdateDisplayString then checks for that same request type before
            // doing any work.
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.OUTPUT_DESTINATION, this);
        }

        /// <summary>
        /// Picks the labelling scheme from the product's override algorithm name and hands the
        /// request to the matching table method. stringData is used only for its BaseString
        /// fallback, and value is the output destination being labelled. The result is never empty
        /// unless LoadString itself returns an empty string. In that case UpdateDisplayString
        /// reports false.
        /// </summary>
        private String GetOutputDestinationString(StringRequestManager stringRequestManager, StringData stringData, ValueEnum value)
        {
            // The algorithm name comes from product data rather than from the feature manager, so
            // the same finisher configuration can be labelled differently on different products.
            string str = _uiServices.GetProductDataUtility().TryGetOutputDestinationStringOverrideAlgorithm();
            // string.Equals(string) is an ordinal, case-sensitive comparison, so the name must
            // match "ProductionWithInserter" exactly, with the same letter case, for the inserter
            // table to be used.
            if (str.Equals("ProductionWithInserter"))
            {
                // The inserter table reads both the finisher configuration and the finisher type,
                // and its labels carry finisher letters such as A through G.
                return GetOutputDestinationStringForProductionWithInserter(stringRequestManager, stringData, value);
            }
            else if (str.Equals("ProductionNoInserter"))
            {
                // The no-inserter table reads only the finisher configuration, and its labels are
                // plain or HCS top-tray and stacker-tray strings.
                return GetOuputDestinationStringForProductionNoInserter(stringRequestManager, stringData, value);
            }

            // Any other algorithm name skips both tables and loads the request's base string
            // through the string request manager, with true as the second argument.
            return stringRequestManager.LoadString(stringData.BaseString, true);
        }

        /// <summary>
        /// Maps the requested destination to a lettered finisher label. The mapping depends on the
        /// current finisher configuration, and on whether the finisher type is FINISHER_TYPE_B.
        /// When the type is B, most labels move one letter later than for type A; for example,
        /// OUTPUT_TOP_TRAY under FINISHER_CONFIG_7824 gives IDS_FINISHER_A_TOP_TRAY for type A and
        /// IDS_FINISHER_B_TOP_TRAY for type B. Any combination with no entry leaves ret empty and
        /// returns the loaded base string.
        /// </summary>
        private String GetOutputDestinationStringForProductionWithInserter(StringRequestManager stringRequestManager, StringData stringData, ValueEnum value)
        {
            // The empty string marks "no table entry". The Length check after the switch uses it
            // to choose between the table label and the base string.
            string ret = "";

            // Starting at NOT_SET means a configuration value that matches no case label reaches
            // the default branch, and the assertion message then names that value.
            ValueEnum valEnum = ValueEnum.NOT_SET;

            // Both feature references come from the DEVICE_CONFIGURATION group: one for the
            // finisher configuration and one for the finisher type. The using statements dispose
            // both references when the block ends, including when it ends through an exception.
            // The finisher type is read first because every case below may need the
            // enableFinisherB flag.
            using (var opFeature = _featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_CONFIGURATION)) as OptionFeatureRefClr)
            using (var opFinisherTypeFeature = _featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_TYPE)) as OptionFeatureRefClr)
            {
                // Stays false unless the finisher type feature is supported and reports
                // FINISHER_TYPE_B. With false, every branch below picks its A-based, lower-letter
                // label.
                bool enableFinisherB = false;
                // On a device that does not support the finisher type feature, the flag stays
                // false. Labels are then chosen as for type A.
                if(opFinisherTypeFeature.IsSupported())
                {
                    // FINISHER_TYPE_A is the value passed into GetCurrentOptionValue. Only a
                    // returned FINISHER_TYPE_B sets the flag, so any other result, including that
                    // seed, keeps the type-A labels.
                    ValueEnum valOption = ValueEnum.FINISHER_TYPE_A;
                    valOption = opFinisherTypeFeature.GetCurrentOptionValue(valOption);
                    if (valOption ==  ValueEnum.FINISHER_TYPE_B)
                    {
                        enableFinisherB = true;
                    }
                }

                // If the finisher configuration feature is not supported, the switch is skipped
                // entirely, ret stays empty, and the base string is returned.
                if (opFeature.IsSupported())
                {
                    // NOT_SET is the value passed in here. Whatever comes back decides which case
                    // block runs, and an unlisted result goes to the default branch.
                    valEnum = opFeature.GetCurrentOptionValue(valEnum);
                    // In every case block, each branch ends with break, which leaves the switch
                    // rather than just the if. So exactly one assignment or none happens per call.
                    // A destination value a block does not test reaches that block's final else
                    // and leaves ret empty.
                    switch (valEnum)
                    {
                        // These two configurations share one block. Only OUTPUT_TOP_TRAY and
                        // OUTPUT_STACKER_TRAY get labels here; numbered trays such as
                        // OUTPUT_TOP_TRAY_1 fall to the else and return the base string.
                        case ValueEnum.FINISHER_CONFIG_7824:
                        case ValueEnum.FINISHER_CONFIG_7942:
                            {
                                // Worked example: FINISHER_CONFIG_7942 with finisher type B and
                                // value OUTPUT_TOP_TRAY sets ret to IDS_FINISHER_B_TOP_TRAY, and
                                // that resource text is returned as the label.
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY;
                                    }
                                    // This break exits the whole switch, so control goes straight
                                    // to the ret.Length check after the using blocks.
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    // The stacker follows the same A/B shift as the top tray:
                                    // IDS_FINISHER_A_MAIN_STACKER for type A and
                                    // IDS_FINISHER_B_MAIN_STACKER for type B.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    // Any destination other than the two plain trays ends up here
                                    // with ret still empty, so the caller gets the base string.
                                    break;
                                }
                            }
                        // Produces the same labels as the 7824/7942 block for the same inputs.
                        // Like that block, it covers only the plain top tray and the plain stacker
                        // tray.
                        case ValueEnum.FINISHER_CONFIG_7825:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // This configuration has one more finisher letter than 7824. The top tray
                        // starts at B (C for type B), and the stacker is split into
                        // OUTPUT_STACKER_TRAY_1 and OUTPUT_STACKER_TRAY_2. Example:
                        // OUTPUT_STACKER_TRAY_2 gives IDS_FINISHER_B_MAIN_STACKER for type A and
                        // IDS_FINISHER_C_MAIN_STACKER for type B.
                        case ValueEnum.FINISHER_CONFIG_7827:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    // In this table the plain OUTPUT_STACKER_TRAY value means
                                    // automatic switching between stackers. Wherever a block maps
                                    // it, the label is IDS_FINISHER_AUTO_SWITCH, and it does not
                                    // depend on the finisher type.
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    // Stacker 1 uses the first finisher letter, A (or B for type
                                    // B), even though the top tray here starts one letter later.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    // Stacker 2 is one letter after stacker 1: B for type A, C for
                                    // type B.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Only the plain top tray is labelled for this configuration, as A or B
                        // depending on the finisher type. Every stacker value returns the base
                        // string.
                        case ValueEnum.FINISHER_CONFIG_7826:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Top tray letters match the 7827 block (B, or C for type B). The stacker
                        // is a single plain OUTPUT_STACKER_TRAY labelled A or B, so this
                        // configuration has no auto-switch or numbered-stacker entries.
                        case ValueEnum.FINISHER_CONFIG_7828:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Like 7827, with the top tray one letter later again: C for type A, D for
                        // type B. The auto-switch label and the two numbered stackers (A/B and
                        // B/C) are unchanged.
                        case ValueEnum.FINISHER_CONFIG_7829:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    if (enableFinisherB)
                                    {
                                        // Worked example: FINISHER_CONFIG_7829, type B,
                                        // OUTPUT_TOP_TRAY gives IDS_FINISHER_D_TOP_TRAY. Type A
                                        // gives IDS_FINISHER_C_TOP_TRAY.
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Six configurations with up to four numbered top trays and four numbered
                        // stackers. OUTPUT_TOP_TRAY_n and OUTPUT_STACKER_TRAY_n each map to the
                        // n-th letter, or the letter after it for type B. The plain
                        // OUTPUT_TOP_TRAY is not tested, so it returns the base string.
                        case ValueEnum.FINISHER_CONFIG_7943:
                        case ValueEnum.FINISHER_CONFIG_7945:
                        case ValueEnum.FINISHER_CONFIG_7952:
                        case ValueEnum.FINISHER_CONFIG_7953:
                        case ValueEnum.FINISHER_CONFIG_7954:
                        case ValueEnum.FINISHER_CONFIG_7955:
                            {
                                // The auto-switch check comes first but could sit anywhere in the
                                // chain, because each destination value matches only one branch.
                                if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_3)
                                {
                                    // Worked example: OUTPUT_TOP_TRAY_3 is the third letter, C,
                                    // for type A, and D for type B.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_4)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_4)
                                {
                                    // The highest stacker in this group: OUTPUT_STACKER_TRAY_4 is
                                    // D for type A and E for type B. OUTPUT_STACKER_TRAY_5 is not
                                    // listed and returns the base string.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // A smaller variant with one numbered top tray and two numbered stackers.
                        // OUTPUT_TOP_TRAY_1 is one letter past the stacker numbering: B for type
                        // A, C for type B.
                        case ValueEnum.FINISHER_CONFIG_7944:
                            {
                                if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    // Unlike the 7943 group, the first numbered top tray here
                                    // starts at B, not A. Example: type B gives
                                    // IDS_FINISHER_C_TOP_TRAY.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Five configurations with up to four numbered top trays and five numbered
                        // stackers. Top tray n maps to letter n+1 (n+2 for type B). Stacker n maps
                        // to letter n (n+1 for type B).
                        case ValueEnum.FINISHER_CONFIG_7946:
                        case ValueEnum.FINISHER_CONFIG_7956:
                        case ValueEnum.FINISHER_CONFIG_7957:
                        case ValueEnum.FINISHER_CONFIG_7958:
                        case ValueEnum.FINISHER_CONFIG_7959:
                            {
                                if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_3)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_4)
                                {
                                    // Worked example: OUTPUT_TOP_TRAY_4 is letter 4+1 = E for type
                                    // A and 4+2 = F for type B, matching IDS_FINISHER_E_TOP_TRAY
                                    // and IDS_FINISHER_F_TOP_TRAY.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_4)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_5)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Five configurations where top trays start two letters in: top tray n
                        // maps to letter n+2, or n+3 for type B. Stackers go up to
                        // OUTPUT_STACKER_TRAY_6 and map to letter n, or n+1 for type B.
                        case ValueEnum.FINISHER_CONFIG_7947:
                        case ValueEnum.FINISHER_CONFIG_7960:
                        case ValueEnum.FINISHER_CONFIG_7961:
                        case ValueEnum.FINISHER_CONFIG_7962:
                        case ValueEnum.FINISHER_CONFIG_7963:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_3)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_4)
                                {
                                    // Worked example: OUTPUT_TOP_TRAY_4 maps to letter 4+2 = F for
                                    // type A and 4+3 = G for type B. G is the highest letter any
                                    // block in this table returns.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_G_TOP_TRAY;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_TOP_TRAY;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_A_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_B_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_C_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_4)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_D_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_5)
                                {
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_E_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_6)
                                {
                                    // The sixth stacker appears only in this group: F for type A,
                                    // G for type B.
                                    if (enableFinisherB)
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_G_MAIN_STACKER;
                                    }
                                    else
                                    {
                                        ret = TextResources.TextResources.IDS_FINISHER_F_MAIN_STACKER;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Three configurations whose labels do not depend on the finisher type;
                        // enableFinisherB is ignored here. Stackers use the *_STACKER_TRAY
                        // resources rather than *_MAIN_STACKER. Top tray n is letter n+1, and
                        // stacker n is letter n.
                        case ValueEnum.FINISHER_CONFIG_7968:
                        case ValueEnum.FINISHER_CONFIG_7969:
                        case ValueEnum.FINISHER_CONFIG_7970:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_C_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_3)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_D_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    // Stacker 1 is IDS_FINISHER_A_STACKER_TRAY. This is a
                                    // different resource from IDS_FINISHER_A_MAIN_STACKER, which
                                    // the other blocks use.
                                    ret = TextResources.TextResources.IDS_FINISHER_A_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_B_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_C_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_4)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_D_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // These eight configuration values have no entry in this table. They share
                        // the default branch with unlisted values, so they hit the assertion and
                        // return the base string. Several of them, such as 7949, 7950 and 7964, do
                        // have entries in the no-inserter table.
                        case ValueEnum.FINISHER_CONFIG_7948:
                        case ValueEnum.FINISHER_CONFIG_7949:
                        case ValueEnum.FINISHER_CONFIG_7950:
                        case ValueEnum.FINISHER_CONFIG_7951:
                        case ValueEnum.FINISHER_CONFIG_7964:
                        case ValueEnum.FINISHER_CONFIG_7965:
                        case ValueEnum.FINISHER_CONFIG_7966:
                        case ValueEnum.FINISHER_CONFIG_7967:
                        default:
                             // The message includes valEnum.ToString(), so the configuration value
                             // that was read is reported. If execution continues, the break leaves
                             // ret empty and the base string is returned.
                             ObrefenDebug.Assert(false, "GetOuputDestinationStringForProductionWithInserter(): Got an unexpected finisher " + valEnum.ToString());
                             break;
                    }
                }
            }

            // Table labels come straight from the TextResources properties and are not passed
            // through LoadString. Only the fallback goes through the string request manager.
            if (ret.Length > 0)
                return ret;

            // This is the fallback for an unsupported configuration feature, an unlisted
            // configuration, and a destination value that the chosen block does not test.
            return stringRequestManager.LoadString(stringData.BaseString, true);
        }

        /// <summary>
        /// Same shape as the inserter table, but only the finisher configuration is read, so there
        /// is no type-B letter shift. Labels are plain, HCS, HCS1 or HCS2 top-tray and stacker-tray
        /// resources, plus the auto-switch label. An unmatched combination returns the loaded base
        /// string.
        /// </summary>
        private String GetOuputDestinationStringForProductionNoInserter(StringRequestManager stringRequestManager, StringData stringData, ValueEnum value)
        {
            string ret = "";

            // NOT_SET serves the same two purposes as in the inserter table: it is passed into
            // GetCurrentOptionValue and appears in the assertion message for an unlisted value.
            ValueEnum valEnum = ValueEnum.NOT_SET;

            // Only the finisher configuration reference is taken, and the using statement disposes
            // it when the block ends.
            using (var opFeature = _featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_CONFIGURATION)) as OptionFeatureRefClr)
            {
                // If the feature is unsupported, ret stays empty and the base string is returned.
                if (opFeature.IsSupported())
                {
                    valEnum = opFeature.GetCurrentOptionValue(valEnum);

                    switch (valEnum)
                    {
                        // Fifteen configurations that have one top tray and one stacker, labelled
                        // with the plain IDS_TOP_TRAY and IDS_STACKER_TRAY. Numbered tray values
                        // are not tested here and return the base string.
                        case ValueEnum.FINISHER_CONFIG_7789:
                        case ValueEnum.FINISHER_CONFIG_7790:
                        case ValueEnum.FINISHER_CONFIG_7798:
                        case ValueEnum.FINISHER_CONFIG_7807:
                        case ValueEnum.FINISHER_CONFIG_7808:
                        case ValueEnum.FINISHER_CONFIG_7809:
                        case ValueEnum.FINISHER_CONFIG_7810:
                        case ValueEnum.FINISHER_CONFIG_7811:
                        case ValueEnum.FINISHER_CONFIG_7812:
                        case ValueEnum.FINISHER_CONFIG_7971:
                        case ValueEnum.FINISHER_CONFIG_7972:
                        case ValueEnum.FINISHER_CONFIG_7973:
                        case ValueEnum.FINISHER_CONFIG_8891:
                        case ValueEnum.FINISHER_CONFIG_10287:
                        case ValueEnum.FINISHER_CONFIG_10288:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // The same two destinations as the previous block, labelled with the HCS
                        // variants of the top-tray and stacker-tray resources.
                        case ValueEnum.FINISHER_CONFIG_7801:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Two output sets: the plain OUTPUT_TOP_TRAY and OUTPUT_STACKER_TRAY_1 get
                        // HCS labels, and OUTPUT_TOP_TRAY_1 and OUTPUT_STACKER_TRAY_2 get plain
                        // labels. The plain OUTPUT_STACKER_TRAY also maps to the HCS stacker
                        // label, not to auto switch.
                        case ValueEnum.FINISHER_CONFIG_8892:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // The first three branches have no break, so after one of them assigns
                        // ret, the second if chain still runs. Its values differ from the first
                        // chain's, so it reaches the final else and keeps the earlier label.
                        // Example: OUTPUT_TOP_TRAY sets IDS_TOP_TRAY_HCS1, then the second chain
                        // breaks without changing it.
                        case ValueEnum.FINISHER_CONFIG_7949:
                        case ValueEnum.FINISHER_CONFIG_7951:
                            {
                                if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS1;
                                }
                                // This starts a new if chain rather than continuing the one above.
                                // For OUTPUT_TOP_TRAY_1, both chains are evaluated and only this
                                // branch assigns, giving IDS_TOP_TRAY_HCS2.
                                if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS2;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    // In this block the plain stacker is the third one.
                                    // OUTPUT_STACKER_TRAY_3 gets IDS_STACKER_TRAY, while stackers
                                    // 1 and 2 get the HCS1 and HCS2 labels.
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS1;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS2;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Like FINISHER_CONFIG_8892, but without the plain OUTPUT_STACKER_TRAY
                        // entry. For these three configurations that value falls to the else and
                        // returns the base string.
                        case ValueEnum.FINISHER_CONFIG_7965:
                        case ValueEnum.FINISHER_CONFIG_7974:
                        case ValueEnum.FINISHER_CONFIG_10289:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Like the previous block, except that the plain OUTPUT_STACKER_TRAY is
                        // accepted as an alias of OUTPUT_STACKER_TRAY_1 in one combined condition.
                        // Both give IDS_STACKER_TRAY_HCS.
                        case ValueEnum.FINISHER_CONFIG_7821:
                        case ValueEnum.FINISHER_CONFIG_7964:
                        case ValueEnum.FINISHER_CONFIG_7975:
                        case ValueEnum.FINISHER_CONFIG_7976:
                        case ValueEnum.FINISHER_CONFIG_10292:
                        case ValueEnum.FINISHER_CONFIG_10293:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1 || value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Three top trays and three stackers, plus auto switch on the plain
                        // OUTPUT_STACKER_TRAY. Top trays are HCS1, HCS2 and IDS_TOP_TRAY3;
                        // stackers are HCS1, HCS2 and the plain IDS_STACKER_TRAY.
                        case ValueEnum.FINISHER_CONFIG_7950:
                        case ValueEnum.FINISHER_CONFIG_10342:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS1;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_FINISHER_AUTO_SWITCH;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS1;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS2;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS2;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    // Only this block uses IDS_TOP_TRAY3, for OUTPUT_TOP_TRAY_2.
                                    // The 7977 block maps the same value to the plain
                                    // IDS_TOP_TRAY.
                                    ret = TextResources.TextResources.IDS_TOP_TRAY3;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // The same three-by-three layout as the 7950/10342 block, with two
                        // differences: there is no auto-switch entry, and OUTPUT_TOP_TRAY_2 maps
                        // to IDS_TOP_TRAY. So OUTPUT_STACKER_TRAY returns the base string for
                        // these configurations.
                        case ValueEnum.FINISHER_CONFIG_7977:
                        case ValueEnum.FINISHER_CONFIG_7978:
                        case ValueEnum.FINISHER_CONFIG_7979:
                        case ValueEnum.FINISHER_CONFIG_10341:
                        case ValueEnum.FINISHER_CONFIG_10609:
                            {
                                if (value == ValueEnum.OUTPUT_TOP_TRAY)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS1;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS1;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_1)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY_HCS2;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY_HCS2;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_TOP_TRAY_2)
                                {
                                    ret = TextResources.TextResources.IDS_TOP_TRAY;
                                    break;
                                }
                                else if (value == ValueEnum.OUTPUT_STACKER_TRAY_3)
                                {
                                    ret = TextResources.TextResources.IDS_STACKER_TRAY;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        // Every configuration not listed above, including NOT_SET when the feature
                        // reports no value, reaches the assertion. With ret still empty, the base
                        // string is then returned.
                        default:
                             ObrefenDebug.Assert(false, "GetOuputDestinationStringForProductionNoInserter(): Got an unexpected finisher " + valEnum.ToString());
                             break;

                    }
                }
            }

            // As in the inserter table, a matched label is returned as-is, and only the fallback
            // goes through LoadString.
            if (ret.Length > 0)
                return ret;

            return stringRequestManager.LoadString(stringData.BaseString, true);
        }


        /// <summary>
        /// Only stores the feature manager provider for the two table methods to use later.
        /// sourceDataIntegrator is not used, and the method always returns true. A second call
        /// replaces the stored provider, and later lookups use the new one.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            return true;
        }

        /// <summary>
        /// This overload has no destination value to map, so it always returns false and never sets
        /// a display string.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            return false;
        }

        /// <summary>
        /// The main entry point for output-destination labels. Only value and stringData affect the
        /// result; feature and context are accepted but not used. It returns true exactly when a
        /// non-empty label was written into stringData.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // The debug assertion reports a mismatched request type, and the check that follows
            // returns false for it without touching stringData.
            ObrefenDebug.Assert(stringData.Request == StringRequest.OUTPUT_DESTINATION);
            if (stringData.Request != StringRequest.OUTPUT_DESTINATION)
                return false;

            // This goes through the algorithm-name selection, so the result may be a table label
            // or the loaded base string.
            string str = GetOutputDestinationString(stringRequestManager, stringData, value);

            // An empty result, which can only come from LoadString, makes the method return false
            // and leaves the display string unset.
            if (0 < str.Length)
            {
                // The chosen label becomes the display string for this request, whether it came
                // from a table or from the base string.
                stringData.SetDisplayString(str);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each lookup disposes its own feature references in its using blocks. Neither field is
        /// released here, and the handler's registration is not changed by this method.
        /// </summary>
        public void Dispose()
        {
            // nothing needed
        }

        /// <summary>
        /// Stays null until IntegrateSourceData assigns it. Both table methods call GetFeatureRef
        /// on it, so it must be set before a request selects either table.
        /// </summary>
        private IFeatureManagerProvider _featureManagerProvider;

        
    }
}
