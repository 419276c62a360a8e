/*
 * Holds UI handlers in the order they are added. On Initialize it passes the source-data
 * integrator and feature manager provider to each one, and on Dispose it disposes each one.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class UIHandlerManager : IDisposable
    {
        private IUIServices _uiServices;
        List<IUIHandler> _uiHandlers = new List<IUIHandler>();

        public UIHandlerManager(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public void AddHandler(IUIHandler handlerToAdd)
        {
            // Handlers added after Initialize are not integrated unless Initialize is called
            // again.
            _uiHandlers.Add(handlerToAdd);
        }

        public void Initialize(ISourceDataIntegrator integrator, IFeatureManagerProvider featureManagerProvider)
        {
            foreach (IUIHandler uiHandler in _uiHandlers)
            {
                uiHandler.IntegrateSourceData(integrator, featureManagerProvider);
            }
        }

        public void Dispose()
        {
            // Disposal follows add order, the same order used for integration.
            foreach (IUIHandler uiHandler in _uiHandlers)
            {
                uiHandler.Dispose();
            }
        }
    }
}
