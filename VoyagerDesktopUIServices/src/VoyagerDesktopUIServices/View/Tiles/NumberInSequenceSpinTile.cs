using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Spin box for a position in a sequence (a page or copy number): counting starts at 1, so a
    /// range that starts lower is shown from 1.
    /// </summary>
    class NumberInSequenceSpinTile : SpinTile
    {
        public NumberInSequenceSpinTile(SpinMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            : base(data, dataBinding, viewModelServices)
        {
        }

        public override int MinValue
        {
            get { return System.Math.Max(1, base.MinValue); }
        }
    }
}
