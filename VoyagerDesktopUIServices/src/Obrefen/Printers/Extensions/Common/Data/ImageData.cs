using System.Windows;
using System.Xml.Linq;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// This enum is kept apart from Source; NONE is the value set by the constructor.
    /// </summary>
    // ImageRequest is built from ImageRequest.cs, the fuller copy; this copy stays out of the build.
#if false
    public enum ImageRequest
    {
        NONE,               //default value. No request to look for anything
        INDEX_IS_DELTA      //look in the index of the current overlay target to find the image source
    }
#endif
    public class ImageData
    {
        public string Source { get; set; }
        public ImageRequest Request { get; set; }
        public ImageData()
        {
            Request = ImageRequest.NONE;
        }

        public string ImagePath
        {
            get
            {
                return GetImagePath(Source);
            }
        }
        /// <summary>
        /// The result is a relative pack URI into the named component assembly. For example,
        /// "logo.png" becomes "/belvinor-uiservices;Component/Images/logo.png". A null Source gives
        /// only the folder path.
        /// </summary>
        public static string GetImagePath(string Source)
        {
            return "/belvinor-uiservices;Component/Images/" + Source;
        }

    }
}
