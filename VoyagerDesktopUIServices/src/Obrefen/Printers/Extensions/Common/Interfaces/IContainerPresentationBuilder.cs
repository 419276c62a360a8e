using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// This interface provides those public methods which would be overridden to adopts a specific platforms needs.
    /// </summary>
    public interface IContainerPresentationBuilder
    {
        /// <summary>
        /// Takes one inner list of tile providers for each column, as the parameter name says.
        /// </summary>
        void BuildPresentation(IContainerPresentation containerPresentation, List<List<ITileProvider>> tileProvidersByColumn);
    }

}
