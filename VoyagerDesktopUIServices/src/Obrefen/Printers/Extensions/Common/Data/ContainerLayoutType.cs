using System.Xml.Serialization;
using static ObbeNo.DataModelIdsClr;


namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// Provides instructions have a container laid out
    /// </summary>
    public enum ContainerLayoutType
    {
        /// <summary>
        /// Values follow declaration order: SINGLE_COLUMN is 0, NONE is 12 and SEVEN_COLUMN is 13.
        /// A member's value is therefore not its column count.
        /// </summary>
        SINGLE_COLUMN,
        DOUBLE_COLUMN,
        THREE_COLUMN,
        FOUR_COLUMN,
        SCROLLING_DOUBLE_COLUMN,
        SCROLLING_DOUBLE_ROW,
        SCROLLING_COLUMN,
        GROUP_BOX,
        DOCK_PANEL,
        BORDERED_COLUMN,
        GRADIENT_COLUMN,
        STRETCH_COLUMN,
        NONE, //This one is special, it means the molecule does not want the container to put a layout control there.  
              //This is useful for things like multi feature observers that need to exist to allow another molecule to
              //build its UI.
        SEVEN_COLUMN
    }
}
