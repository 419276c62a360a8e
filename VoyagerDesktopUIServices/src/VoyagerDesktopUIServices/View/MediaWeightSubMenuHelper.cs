using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Media weight menu: fixed and well-known weights first, then dynamic weights in ascending
    /// numeric order, then a separator and the custom weight entry last.
    /// </summary>
    internal class MediaWeightSubMenuHelper : OptionSubMenuHelper
    {   
        /// <summary>
        /// Holds the custom weight option found in the UI data so it can be added after every other
        /// row; reset to null on each rebuild.
        /// </summary>
        protected OptionData _customOptionData = null;

        public MediaWeightSubMenuHelper(OptionFeatureDataBinding dataBinding, OptionsMenuItemData menuData, IViewModelServices viewModelServices, string actionContext) : 
            base(dataBinding, menuData, viewModelServices, actionContext)
        {
        }

        /// <summary>
        /// Create a display string from the option data object
        /// </summary>
        /// <param name="option">the options data object to get the string from</param>
        protected override void UpdateDisplayStringForOption(OptionData option)
        {
            base.UpdateDisplayStringForOption(option);

            string sDisplayString;

            // Well-known weight values and the custom value keep the display string set by the
            // base call; every other value gets the grams per square metre format applied.
            switch (option.ValueEnum)
            {
                //The value will be reset to following jobsettings when the _supportedOptions is populated 
                case ValueEnum.VALUE_DYNAMIC_JOB_DEFINED:
                    // With no action context, "use job setting" falls through and keeps the base
                    // display string.
                    if (_actionContext != null)
                    {
                        option.DisplayData.SetDisplayString(TextResources.TextResources.IDS_USE_JOB_SETTING);
                        return;
                    }
                    break;
                case ValueEnum.VALUE_PAPER_WEIGHT_60_70_LBLT:
                case ValueEnum.VALUE_PAPER_WEIGHT_71_80_LBBD:
                case ValueEnum.VALUE_PAPER_WEIGHT_81_90_LBTEXT:
                case ValueEnum.VALUE_PAPER_WEIGHT_USER_DEFINE://custom value
                    break;
                default:
                    // The resource string is used as a format string with the base display string
                    // as argument, so a value shown as "90" becomes that number with the unit text
                    // around it.
                    sDisplayString = String.Format(TextResources.TextResources.IDS_MEDIA_WEIGHT_UNITS_GSM, option.DisplayData.DisplayString);
                    option.DisplayData.SetDisplayString(sDisplayString);
                    break;
            }
        }



        #region Process Current Value Change
        /// <summary>
        /// Update the selected item in the list and return the display value
        /// </summary>
        /// <returns>Returns the selected option's display string. If there is nothing to select, then the empty string is returned</returns>
        public override string ProcessCurrentValueChange()
        {
            // Refreshes the selection first so the lookup below and the highlighted row agree on
            // the current value.
            SetCurrentValue(DisplayContext.SUMMARY);

            OptionItem data = GetCurrentValueAsItemInCollection();
            if (data == null)
            {
                // An empty string, not null, when the current value has no row in the menu, unlike
                // the base method, which returns null.
                return "";
            }

            // Returns the menu row's string, not the summary string that SetCurrentValue built for
            // the summary context.
            return data.Data.DisplayData.DisplayString;
        }
        #endregion

        #region Initialize Options
        /// <summary>
        /// Adds all the options from the UI Data and from the Data Binding
        /// </summary>
        /// <remarks>
        /// By always adding the UI Data first, any dynamic values added by the OptionFeatureDataBinding 
        /// will appear at the bottom of the list.
        /// </remarks>

        protected override void InitializeOptions()
        {
            // Working copy of the supported values; InitFixedOptions removes the values it has
            // already placed so they are not added again as dynamic rows.
            List<ValueEnum> dataModelValues = new List<ValueEnum>(_dataBinding.SupportedOptions);
            ValueEnum currentValue = _dataBinding.CurrentValue;

            //Must remove the custom value in order for the display order sorting to work correctly.
            //The custom option will always appear on the last row of the media weight menu
            //The VALUE_PAPER_WEIGHT_USER_DEFINE will always appear after the VALUE_PAPER_WEIGHT_81_OR_MORE
            InitFixedOptions(dataModelValues, currentValue);

            //the _supportedOptions must be sorted before AddCustomOption
            if (!_dataBinding.SupportedOptions.Contains(ValueEnum.VALUE_PAPER_WEIGHT_60_70_LBLT))
            {
                // Dynamic weights are sorted by their numeric display string. Every display string
                // must parse as an integer, or Convert.ToInt32 throws; a null string becomes 0.
                // For example, display strings "120", "75", "90" give the order 75, 90, 120.
                List<KeyValuePair<ValueEnum, int>> temp = new List<KeyValuePair<ValueEnum, int>>();

                foreach (ValueEnum item in dataModelValues)
                {
                    temp.Add(new KeyValuePair<ValueEnum, int>(item, Convert.ToInt32(_dataBinding.GetDisplayString(item))));
                }

                // List.Sort is not stable, so two values with the same weight can come out in
                // either order.
                temp.Sort((s1, s2) => { return (s1.Value.CompareTo(s2.Value)); });

                dataModelValues.Clear();
                foreach (KeyValuePair<ValueEnum, int> item in temp)
                {
                    dataModelValues.Add(item.Key);
                }
            }

            // false: no separator between the fixed rows and the sorted dynamic weights.
            InitDynamicOptions(dataModelValues, currentValue, false);

            //the VALUE_PAPER_WEIGHT_USER_DEFINE is always shown on the last row of the media weight menu
            AddCustomOption(currentValue);
        }

        /// <summary>
        /// Unlike the base version, UI data rows with INVALID add no separator, and options are
        /// added as they are, not copied, so their actions are not checked against the dialog
        /// manager.
        /// </summary>
        protected override void InitFixedOptions(List<ValueEnum> dataModelValues, ValueEnum eCurrentValue)
        {
            _customOptionData = null;
            if (_dataBinding != null && _uiData != null)
            {
                foreach (OptionData option in _uiData)
                {
                    if (option.ValueEnum != ValueEnum.INVALID && ValueIsSupported(option))
                    {
                        if (option.ValueEnum == ValueEnum.VALUE_DYNAMIC_JOB_DEFINED)//use job setting
                        {                            
                            AddOptionAsSupported(option, eCurrentValue);
                            // Removed from the working list so the dynamic pass does not add a
                            // second row for this value.
                            dataModelValues.Remove(option.ValueEnum);
                            continue;
                        }

                        if (UIMediaUtility.IsWellKnownMediaWeightValue(option.ValueEnum))
                        {
                            AddOptionAsSupported(option, eCurrentValue);
                            dataModelValues.Remove(option.ValueEnum);                            
                            continue;
                        }

                        if (option.ValueEnum == ValueEnum.VALUE_PAPER_WEIGHT_USER_DEFINE)//custom option
                        {
                            // Kept back rather than added now, so AddCustomOption can put it last
                            // after the sorted dynamic values.
                            _customOptionData = option;                         
                            dataModelValues.Remove(option.ValueEnum);
                            continue;
                        }                        
                    }
                }
            }
        }       

        /// <summary>
        /// Add the VALUE_PAPER_WEIGHT_USER_DEFINE on the last row of the media weight menu
        /// </summary>
        /// <param name="eCurrentValue"></param>
        protected void AddCustomOption(ValueEnum eCurrentValue)
        {
            if (_customOptionData != null)
            {
                // The custom entry is always preceded by a separator, and nothing is added when
                // the UI data has no supported custom option.
                _supportedOptions.Add(new Separator());
                AddOptionAsSupported(_customOptionData, eCurrentValue);
            }
        }
        #endregion

        #region Handle Option Data Images
        /// <summary>
        /// Update the image displayed for this options's data. Depending on the Obrefen Data Model value
        /// that is being displayed in conjuction with the OptionData, the image may change.
        /// </summary>
        /// <param name="option">The option to update the image for. The option's image will be updated.</param>
        protected override void UpdateImageForOption(OptionData option)
        {
            // Custom, job-setting and well-known weights keep their images; only other weights get
            // an image chosen by the number in their display string.
            if (option.ValueEnum == ValueEnum.VALUE_PAPER_WEIGHT_USER_DEFINE)//custom value
            {
                return;
            }

            if (option.ValueEnum == ValueEnum.VALUE_DYNAMIC_JOB_DEFINED)//use job setting
            {
                ImageData image = new ImageData();
                image.Source = "Paper_24_Weight_PrnDef.png";
                option.Image = image;
                return;
            }

            if (UIMediaUtility.IsWellKnownMediaWeightValue(option.ValueEnum))
            {
                return;
            }

            int value = 0;
            string name = option.DisplayData.DisplayString;
            if (name != null)
            {
                // Uses the first run of digits in the display string; with no digits Match.Value
                // is empty, TryParse fails and value stays 0, which gives the lightweight image.
                // For example "105 g/m²" gives 105, the heavyweight image.
                int.TryParse(Regex.Match(name, @"\d+").Value, out value);
            }

            ImageData weightImage = new ImageData();
            // Below 75 lightweight, 75-99 normal, 100-149 heavyweight, 150 and above extra
            // heavyweight.
            if (value < 75)
                weightImage.Source = "Paper_24_Weight_Lightweight.png";
            else if (value < 100)
                weightImage.Source = "Paper_24_Weight_Normal.png";
            else if (value < 125)
                weightImage.Source = "Paper_24_Weight_Heavyweight.png";
            else if (value < 150)
                weightImage.Source = "Paper_24_Weight_Heavyweight.png";
            else
                weightImage.Source = "Paper_24_Weight_ExtraHeavyweight.png";
            option.Image = weightImage;
        }
        #endregion
    }
}
