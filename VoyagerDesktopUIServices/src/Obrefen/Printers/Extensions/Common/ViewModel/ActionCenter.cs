/*
 * Routes actions to registered handlers, keyed by the request's string form. While a non-job
 * context is entered, the context string is appended to that key. Handlers register and unregister
 * through this dictionary. TakeAction looks up the key and forwards the action, returning the
 * handler's result. Entering a context only changes the suffix used by later registrations and
 * context-aware actions. Entries made under a context remain after it is exited.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class ActionCenter : IActionHandler, IDisposable
    {
        private IUIServices _uiServices;
        private Dictionary<string, IActionTaker> _actionTakers = new Dictionary<string, IActionTaker>();
        private string _actionContext = "";

        public ActionCenter(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public void RegisterActionTaker(ActionRequest request, IActionTaker actionTaker)
        {
            // Outside a context, the bare key is used. A duplicate raises a debug assertion, and
            // Dictionary.Add then throws. Inside a context, the suffixed key replaces any earlier
            // handler silently.
            if (_actionContext.Length == 0)
            {
                IActionTaker existingActionTaker = null;
                ObrefenDebug.Assert(!_actionTakers.TryGetValue(request.ToString(), out existingActionTaker), "attempting to register second ActionTaker for " + request.ToString());

                _actionTakers.Add(request.ToString(), actionTaker);
            }
            else
            {
                string requestString = request.ToString() + _actionContext;
                _actionTakers.Remove(requestString);
                _actionTakers.Add(requestString, actionTaker);
            }
        }

        public void UnregisterActionTaker(ActionRequest request, IActionTaker actionTaker)
        {
            IActionTaker existingActionTaker = null;

            // Removal happens only outside a context, and only when the same handler instance is
            // registered. Context entries are never removed here.
            if ((_actionContext.Length == 0) &&
                (_actionTakers != null) &&
                (_actionTakers.TryGetValue(request.ToString(), out existingActionTaker)) &&
                (existingActionTaker == actionTaker))
            {
                _actionTakers.Remove(request.ToString());
            }
        }
        public void RegisterAndReplaceActionTaker(ActionRequest request, IActionTaker actionTaker)
        {
            // This always uses the bare key, whatever the current context is.
            if (_actionTakers.ContainsKey(request.ToString()))
            {
                _actionTakers.Remove(request.ToString());
            }

                _actionTakers.Add(request.ToString(), actionTaker);
        }

        public void EnterNonJobContext(string context)
        {
            _actionContext = context;
        }

        public void ExitNonJobContext()
        {
            _actionContext = "";
        }
        
        public bool TakeAction(ActionData action)
        {
            if (_uiServices == null) { return false; }

            if ((!_uiServices.UiInitialized) && (!action.CanExecuteBeforeUiInitialization))
            {
                return false;     // must return without taking action.
            }

            IActionTaker actionTaker;
            // For example, if request.ToString() is "X" and the context is "Y", the key is "XY"
            // only when the action asks for the context adjustment. The result is true only when a
            // handler is found and reports success.
            string requestString = action.AdjustRequestWithSpecialPagesContext ? action.Request.ToString() + _actionContext : action.Request.ToString();
            return (_actionTakers.TryGetValue(requestString, out actionTaker) && actionTaker.TakeAction(action));
        }

        public void Dispose()
        {
            _uiServices = null;

            if (_actionTakers != null)
            {
                _actionTakers.Clear();
                _actionTakers = null;
            }
        }
    }
}
