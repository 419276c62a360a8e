/*
 * Keeps MoleculeContainers by string id and owns them. Deleting an id disposes that container and
 * removes it. Disposing the manager disposes every container still held. Once disposal starts,
 * further deletes are ignored.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class MoleculeContainerManager : System.IDisposable
    {
        private bool _isDisposing = false;
        public MoleculeContainerManager()
        {
        }

        /// <summary>
        /// Adding under an existing id overwrites the stored container.
        /// </summary>
        public void AddMoleculeContainer(string sContainerId, MoleculeContainer container)
        {
            if (!moleculeContainers.ContainsKey(sContainerId))
            {
                moleculeContainers.Add(sContainerId, container);
            }
            else
            {
                moleculeContainers[sContainerId] = container;
            }
        }

        /// <summary>
        /// An unknown id trips the debug assert and returns null.
        /// </summary>
        public MoleculeContainer GetMoleculeContainer(string sContainerId)
        {
            MoleculeContainer foundContainer = null;
            if (moleculeContainers.TryGetValue(sContainerId, out foundContainer))
            {
                return foundContainer;
            }
            ObrefenDebug.Assert(false, "Unable to find MoleculeContainer with id " + sContainerId);

            return null;
        }
             public bool ContainerExists(string sContainerId)
        {
            if (moleculeContainers != null)
            {
                return moleculeContainers.ContainsKey(sContainerId);
            }
            return false;
        }

        /// <summary>
        /// Dispose is enumerating the dictionary at this point, and removing entries during
        /// enumeration would throw InvalidOperationException. Deletes are therefore ignored once
        /// disposal has begun.
        /// </summary>
        public void DeleteMoleculeContainer(string sContainerId)
        {
            if (_isDisposing == true)
            {
                return;
            }
            // An unknown id asserts inside GetMoleculeContainer and then nothing is removed.
            MoleculeContainer foundContainer = GetMoleculeContainer(sContainerId);
            if (foundContainer != null)
            {
                foundContainer.Dispose();
                moleculeContainers.Remove(sContainerId);
            }
        }

        /// <summary>
        /// An id that was never added, or was already deleted, is reported as valid.
        /// </summary>
        public bool IsValid(string sContainerId)
        {
            bool isValid = true;
            MoleculeContainer foundContainer = null;

            // Try to get the container from the dictionary, if we can't find it, assume it's valid
            if (moleculeContainers.TryGetValue(sContainerId, out foundContainer))
            {
                isValid = foundContainer.IsValid();
            }
            return isValid;
        }

        /// <summary>
        /// The dictionary is not cleared, and _isDisposing stays true for the object's lifetime.
        /// </summary>
        public void Dispose()
        {
            _isDisposing = true;
            foreach (var container in moleculeContainers)
            {
                container.Value.Dispose();
            }

        }

        private Dictionary<string, MoleculeContainer> moleculeContainers = new Dictionary<string, MoleculeContainer>();
    }
}
