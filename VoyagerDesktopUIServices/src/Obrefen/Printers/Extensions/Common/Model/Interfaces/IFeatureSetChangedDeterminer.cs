/*
 * Answers whether a given FeatureSetEnum feature set has changed.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IFeatureSetChangedDeterminer
    {
        bool IsFeatureSetChanged(FeatureSetEnum featureSet);
    }
}
