using System;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// A UI handler ties UI features to the printer's features. UIHandlerManager hands each one
    /// the source data integrator and the feature managers once, and disposes it at the end.
    /// </summary>
    public interface IUIHandler : IDisposable
    {
        /// <summary>
        /// Returns false when the handler could not take in the source data.
        /// </summary>
        bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider);
    }
}
