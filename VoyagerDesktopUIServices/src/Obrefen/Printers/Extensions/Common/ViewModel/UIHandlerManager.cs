/*
 * Collects IUIHandlers and drives their start-up and teardown. Initialize calls
 * IntegrateSourceData on each handler in the order added, inside an ObrefenExecutionContext scope
 * that names the handler's type. Handlers must be added before Initialize runs; later additions
 * are not integrated. Dispose disposes all held handlers in the same order.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class UIHandlerManager : IDisposable
    {
        #region Constructor
        public UIHandlerManager(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        private readonly IUIServices _uiServices;
        private List<IUIHandler> _uiHandlers = new List<IUIHandler>();

        #endregion

        public void AddHandler(IUIHandler handlerToAdd)
        {
            _uiHandlers.Add(handlerToAdd);
        }

        public void Initialize(ISourceDataIntegrator integrator, IFeatureManagerProvider featureManagerProvider)
        {
            foreach (var handler in _uiHandlers)
            {
                // The using block ends the execution context after each handler's call, even if
                // that call throws.
                using (var contextRAII = new ObrefenExecutionContext(ExecutionContextEnum.E_INITIALIZE_UI_HANDLERS, "calling {0}::IntegrateSourceData()", handler.GetType().Name))
                {
                    handler.IntegrateSourceData(integrator, featureManagerProvider);
                }
            }
        }

        public void Dispose()
        {
            foreach (var handler in _uiHandlers)
            {
                handler.Dispose();
            }
        }
    }
}
