/*
 * Gives the partial DataModelIdsClr class a public parameterless constructor.
 */
namespace ObbeNo
{
    public partial class DataModelIdsClr
    {
        /// <summary>
        /// The body is empty, so this constructor assigns nothing itself.
        /// </summary>
        public DataModelIdsClr() { }
    }
}
