using System.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The image tile is for displaying images associated with a given molecule.  There are essentially 3 different kinds of images associated with a given molecule.
    /// These images can be either pulled out of a resource file or retrieved from a bitmap image stored externally.
    /// The three types of images are 
    ///     A.  a fixed image or images
    ///     B.  an Image or set of images that change depending on the data value in the associated molecule data binding
    ///     C. a Image or set of images which are completely custom.  For example, the CodePage molecule wants to supply miniature images of the code pages.
    /// </summary>
    public interface IImageTile :  ITile
    {
        /// <summary>
        /// Image choice is not exposed here. CreateImageTile receives only ImageMoleculeData and
        /// view-model services, with no data binding.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
