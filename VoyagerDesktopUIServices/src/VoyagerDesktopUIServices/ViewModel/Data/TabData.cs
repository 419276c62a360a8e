/*
 * Tab enumerations: container stacking or docking, image position against the text, handling of
 * absent tabs, and background.
 */
using System.Xml.Serialization;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public enum TabContainerType
    {
        STACK,
        DOCK
    }
    public enum TabStyleType
    {
        TEXT_ON_TOP,
        IMAGE_ON_TOP,
        IMAGE_ON_BOTTOM,
        /// <summary>
        /// Aliases that share values with the three styles above.
        /// </summary>
        TABSTYLETEXT = TEXT_ON_TOP,
        TABSTYLEICON = IMAGE_ON_TOP,
        TABSTYLETEXTANDICON = IMAGE_ON_BOTTOM
    }
    public enum TabStatusStrategy
    {
        HIDE_IF_NOT_PRESENT,
        DISABLE_IF_NOT_PRESENT
    }
    public enum TabBackgroundStyle
    {
        NORMAL,
        GRADIENT
    }
}
