/*
 * Resolves an image file name for ImageData through an ImageRequestManager; the second overload
 * also takes a specific ValueEnum value.
 */
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Interfaces
{
    public interface IImageRequestHandler
    {
        string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData);

        string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData,
            ValueEnum value);
    }
}
