/*
 * Switches the main window between three UI modes. Each mode is backed by a UI data table that is
 * built once into a container and then cached. Initialize reads the starting mode from the ui-mode
 * option feature when that feature manager exists, then shows that mode's container. It also
 * registers this object as the taker of mode-selected actions and as a listener on
 * "advanced-dialog". A mode-selected action carries "PRINT", "FAX" or "ONETOUCH"; if that names a
 * mode other than the current one, the switch is queued on the dispatcher. The queued work updates
 * the current mode, writes it back to the feature and swaps the window contents. While in fax
 * mode, requests for the advanced dialog are redirected to a fax-specific dialog.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows.Controls;
using System.Windows.Threading;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Data;
using CoreInterop;
using Obrefen.Printers.Extensions.Common;

namespace VoyagerDesktopApp
{
    class UIModeManager : IActionTaker, IVDDialogListener
    {
        /// <summary>
        /// Holds the enum's default value when no ui-mode feature manager exists, because
        /// Initialize then skips CalculateCurrentMode.
        /// </summary>
        private UIMode _currentMode;
        
        private IVDPresentationProvider        _presentationProvider;
        private IDataModelManager              _dataModelManager;
        private IVDUIServices                  _uiServices;
        private IOptionFeatureManager _uiModeFeatureManager;
        private Dispatcher _dispatcher;

        /// <summary>
        /// Cache of built mode containers, filled lazily by GetOrCreateModePresentation and never
        /// cleared here, so each mode's UI is built at most once per instance.
        /// </summary>
        private Dictionary<UIMode, IContainerPresentation> _modeMapping = new Dictionary<UIMode, IContainerPresentation>();

        public UIModeManager(IVDUIServices             uiServices,
                             IVDPresentationProvider   presentationProvider,
                             IDataModelManager         dataModelManager,
                             Dispatcher                dispatcher)
        {
            _uiServices            = uiServices;
            _presentationProvider  = presentationProvider;
            _dataModelManager      = dataModelManager;
            // May be null; Initialize and every switch delegate check for null before using it.
            _uiModeFeatureManager = _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.feature_ui_mode));
            _dispatcher            = dispatcher;
        }

        public UIMode CurrentMode
        {
            get { return _currentMode; }
        }

        public void Initialize()
        {
            // Without a feature manager the mode is not read and stays at its field default.
            if (_uiModeFeatureManager != null)
            {
                _currentMode = CalculateCurrentMode();
            }
            IContainerPresentation container = GetOrCreateModePresentation(_currentMode);
            _presentationProvider.SetMainWindowContents(container);
            _uiServices.GetDialogManager().AddDialogListener("advanced-dialog", this);

            // After this registration, mode-selected actions reach TakeAction, which still checks
            // the request kind before acting.
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.Mode_Selected, this);
        }

        public Boolean IsValid()
        {
            // Only the molecule container for the current mode's table is checked, not the other
            // cached modes.
            return _uiServices.GetMoleculeContainer(GetUIDataTableNameForMode(_currentMode)).IsValid();
        }

        private string GetUIDataTableNameForMode(UIMode mode)
        {
            switch (mode)
            {
                case UIMode.Voyager_Multimode:
                    return "voyager-main-window";
                case UIMode.Fax:
                    return "fax-main-window";
                case UIMode.OneTouch:
                    return "one-touch-main-window";
                default:
                    // An unknown mode asserts in debug builds and falls back to the print
                    // multimode table, so callers always get a table name.
                    ObrefenDebug.Assert(false, "Unknown mode: " + mode.ToString());
                    return "voyager-main-window";
            }
        }

        private UIMode CalculateCurrentMode()
        {
            // Any value other than the fax or one-touch values maps to Voyager_Multimode,
            // including the print value that SwitchMode writes.
            if (_uiModeFeatureManager.GetCurrentValue() == ValueEnum.value_ui_objects_fax_multi_mode)
            {
                return UIMode.Fax;
            }

            if (_uiModeFeatureManager.GetCurrentValue() == ValueEnum.value_ui_objects_one_touch_multi_mode)
            {
                return UIMode.OneTouch;
            }   

            return UIMode.Voyager_Multimode;
        }

        private void HandleModeChangeRequest(string sMode)
        {
            // Comparisons are case-sensitive. An unrecognised string, or one naming the current
            // mode, does nothing; for example, "FAX" while already in Fax is ignored.
            if(sMode == "PRINT" && (_currentMode != UIMode.Voyager_Multimode))
            {
                SwitchMode(UIMode.Voyager_Multimode);
            }
            else if(sMode == "FAX" && (_currentMode!=UIMode.Fax))
            {
                SwitchMode(UIMode.Fax);
            }
            else if (sMode == "ONETOUCH" && (_currentMode != UIMode.OneTouch))
            {
                SwitchMode(UIMode.OneTouch);
            }
        }

        /// <summary>
        /// Each branch queues its work with BeginInvoke, so the caller returns at once and the
        /// change runs later on the dispatcher's thread. _currentMode is not updated until then, so
        /// a second request arriving earlier is compared against the old mode.
        /// </summary>
        private void SwitchMode(UIMode newMode)
        {            
            switch(newMode)
            {
                case UIMode.Voyager_Multimode:
                    _dispatcher.BeginInvoke((Action)delegate() {
                        _currentMode = UIMode.Voyager_Multimode;
                        if (_uiModeFeatureManager != null)
                        {
                            // Persisting the print value lets CalculateCurrentMode later map it
                            // back to Voyager_Multimode.
                            _uiModeFeatureManager.SetCurrentValue(ValueEnum.value_ui_objects_print_multi_mode);
                        }

                        IContainerPresentation container = GetOrCreateModePresentation(UIMode.Voyager_Multimode);
                        _presentationProvider.SetMainWindowContents(container);
                    });
                    break;
                case UIMode.Fax:
                    _dispatcher.BeginInvoke((Action)delegate() {
                        _currentMode = UIMode.Fax;
                        if (_uiModeFeatureManager != null)
                        {
                            _uiModeFeatureManager.SetCurrentValue(ValueEnum.value_ui_objects_fax_multi_mode);
                        }

                        IContainerPresentation container = GetOrCreateModePresentation(UIMode.Fax);
                        _presentationProvider.SetMainWindowContents(container);
                    });
                    break;
                case UIMode.OneTouch:
                    _dispatcher.BeginInvoke((Action)delegate() {
                        _currentMode = UIMode.OneTouch;
                        if (_uiModeFeatureManager != null)
                        {
                            _uiModeFeatureManager.SetCurrentValue(ValueEnum.value_ui_objects_one_touch_multi_mode);
                        }

                        IContainerPresentation container = GetOrCreateModePresentation(UIMode.OneTouch);
                        _presentationProvider.SetMainWindowContents(container);
                    });
                    break;
            }
        }

        private IContainerPresentation GetOrCreateModePresentation(UIMode mode)
        {
            IContainerPresentation container = null;

            if (_modeMapping.TryGetValue(mode, out container) == false)
            {
                // On a cache miss the mode's table is built and activated, and only its tile
                // container is stored; IsValid looks the molecule container up again by table
                // name.
                MoleculeContainer mc = _uiServices.GetUIBuilder().BuildUI(GetUIDataTableNameForMode(mode));
                mc.Activate(false);
                _modeMapping.Add(mode, mc.TileContainer);
                container = mc.TileContainer;
            }

            return container;
        }

        /// <summary>
        /// Returns true for every request, whether or not it acted.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.Mode_Selected)
            {
                // The parameter is turned into text with ToString, so a null Param would throw
                // here.
                HandleModeChangeRequest(actionData.Param.ToString());
            }
            return true;
        }

        /// <summary>
        /// This and the other listener callbacks accept every dialog and change nothing; only
        /// CalculateDialogToDisplay alters behaviour.
        /// </summary>
        public Boolean DialogIsOpening(String dialogId)
        {
            return true;
        }

        public void AdjustDialogDataPriorToOpening(String dialogId, DialogData data)
        {
        }

        public Boolean UserClickedOk(String dialogId)
        {
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(String dialogId)
        {
        }

        public void DialogIsClosing(String dialogId, bool isOk)
        {
        }

        public String CalculateDialogToDisplay(String dialogId)
        {
            // Example: "advanced-dialog" in Fax mode yields "fax-advanced-dialog". In any other
            // mode, or for any other id, the id passes through unchanged. CurrentMode can lag
            // behind a switch that is still queued.
            if ((dialogId == "advanced-dialog") && (this.CurrentMode == UIMode.Fax))
            {
                return "fax-advanced-dialog";
            }
             
            return dialogId;
        }
    }
}
