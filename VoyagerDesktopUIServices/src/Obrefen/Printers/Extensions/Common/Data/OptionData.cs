/*
 * Holds one selectable option: its value enum, display and description strings, image, action,
 * feature name, two flags and an optional sub-menu. A copy constructor duplicates another
 * instance.
 */
using System;
using VoyagerDesktopUIServices.ViewModel.Data;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class OptionData
    {
        public OptionData() { }
        /// <summary>
        /// Copies every property by assignment rather than by cloning, so reference members such as
        /// Image are shared: setting the copy's Image.Source also changes the original's image. A
        /// null other throws NullReferenceException, and any new property must be added here to be
        /// copied.
        /// </summary>
        public OptionData(OptionData other)
        {
            ValueEnum = other.ValueEnum;
            DisplayData = other.DisplayData;
            DescriptionData = other.DescriptionData;
            Image = other.Image;
            Action = other.Action;
            FeatureName = other.FeatureName;
            IsForSummaryPurposesOnly = other.IsForSummaryPurposesOnly;
            IsDefaultValue = other.IsDefaultValue;
            SubMenuData = other.SubMenuData;
        }

        public ObbeNo.DataModelIdsClr.ValueEnum ValueEnum { get; set; }
        public StringData DisplayData { get; set; }
        public StringData DescriptionData { get; set; }
        public ImageData Image { get; set; }
        public ActionData Action { get; set; }
        public StringData FeatureName { get; set; }
        public bool IsForSummaryPurposesOnly { get; set; }
        public bool IsDefaultValue { get; set; }
        public MenuItemData SubMenuData { get; set; }
    }
}
