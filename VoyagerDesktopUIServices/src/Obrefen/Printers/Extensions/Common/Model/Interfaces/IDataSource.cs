using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// IDataSource extends from IDisposable because it is considered a resource and should implement proper resource
    /// management. But also for commonality between entity types and data source types allowing the container types to
    /// store a collection of IDataSource for cross-object access (e.g. Special Pages getting at the Cover Sheets data,
    /// Annotations getting at Image Shift data, etc.)
    /// </summary>
    public interface IDataSource : IDisposable
    {
        /// <summary>
        /// Receives the data model it reads from; call before any other member.
        /// </summary>
        void Initialize(IDataModel dataModel);

        /// <summary>
        /// Called when the user confirms the settings.
        /// </summary>
        void OnOk();
    }
}
