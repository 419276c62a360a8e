/*
 * Answers whether a given FeatureSetEnum feature set is supported.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IFeatureSetSupportDeterminer
    {
        bool IsFeatureSetSupported(FeatureSetEnum featureSet);
    }
}
