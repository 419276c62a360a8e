using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using System.Windows.Controls;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The MaskedTextEntryTile is a base tile that allows a masking TextBox to validate the input
    /// against a given rule based on an additional OptionId FeatureDataBinding.
    /// 
    /// Display grid containing editbox prefix-label, editbox and editbox suffix-label
    /// </summary>
    public interface IMaskedTextEntryTile : ITile
    {
        bool IsEnabled { get; set; }
        /// <summary>
        /// IsRequired can be set after creation, so whether an empty entry is acceptable can
        /// change.
        /// </summary>
        bool IsRequired { get; set; }

        /// <summary>
        /// Reports validity separately from the IsRequired and IsEnabled flags.
        /// </summary>
        bool GetIsValid();
    }

}
