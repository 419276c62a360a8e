using System;
using Obrefen.Printers.Extensions.Common.Molecules;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// A molecule represents a piece of UI.  We intend to create a single molecule for each feature in the model, but some molecules
    /// will make use of multiple data bindings.  The job of a molecule is to provide a UI which can be displayed, which it retrieves
    /// through implementing the ITileProvider Interface.
    /// </summary> 
    public interface IMolecule:  ITileProvider, IDisposable
    {
        /// <summary>
        /// IMolecule extends IDisposable, so whoever creates a molecule is responsible for
        /// disposing it.
        /// </summary>
        void BuildUI();
        MoleculeBase.NeedsToExistEnum NeedsToExist();
        bool IsValid();
        void Activate();
        void Deactivate();
    }
}
