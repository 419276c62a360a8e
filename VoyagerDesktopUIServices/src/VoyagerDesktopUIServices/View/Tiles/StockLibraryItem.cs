/*
 * Holds one stock definition with the display strings shown for it in a list row, and whether that
 * row's details are expanded.
 */
using System;
using VoyagerDesktopUIServices.ViewModel;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public class StockLibraryItem : IComparable
    {
        public StockDefinition Definition { get; set; }
        public string StockNameString { get; set; }
        public string SizeString { get; set; }
        public string ColorString { get; set; }
        public string TypeString { get; set; }
        public string WeightString { get; set; }
        public string HolePunchedString { get; set; }
        public string SidesCoatedString { get; set; }
        public string CoatingTypeString { get; set; }
        public string UncoatedFinishString { get; set; }
        public string GrainString { get; set; }
        public string DescriptionString { get; set; }
        public bool IsExpanded { get; set; }

        public override string ToString()
        {
            return StockNameString;
        }

        public int CompareTo(object obj)
        {
            // Compares this name with the other object's ToString, which for another item is its
            // stock name, so a List.Sort of items orders them by name.
            return StockNameString.CompareTo(obj.ToString());
        }
    }
}
