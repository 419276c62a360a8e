/*
 * Describes one UI action read from an XML element or a bare id string. The id is matched against
 * a fixed string table to choose an ActionRequest. The optional param is then routed to Dialog,
 * ContainerId or Param according to that request. Because this routing reads Request, the id must
 * be resolved before the parameter is stored. Two more attributes toggle user visibility and
 * special-pages adjustment, and any attribute that is absent keeps its constructor default.
 */
using System;
using System.Xml.Linq;

using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class ActionData
    {
        public ActionRequest Request { get; set; }

        /// <summary>
        /// Receives the param text only when Request is one of the dialog-opening requests routed
        /// in SetParameter.
        /// </summary>
        public string Dialog { get; set; }

        /// <summary>
        /// Receives the param text for presentation-extension, panel, about-dialog and show-page
        /// requests.
        /// </summary>
        public string ContainerId { get; set; }

        /// <summary>
        /// Catch-all for the param text of every request not routed to Dialog or ContainerId,
        /// including NONE.
        /// </summary>
        public object Param { get; set; }

        public string Context { get; set; }

        public int Index { get; set; }
        //This action can be executed from outside the Ui - automatically 
        public bool CanExecuteBeforeUiInitialization { get; set;}
        /// <summary>
        /// When false, the action is not shown to the user; it is set from the inverted
        /// hide-action-in-ui attribute.
        /// </summary>
        public bool MakeActionVisibleToUser { get; set; }

        public bool AdjustRequestWithSpecialPagesContext { get; set; }

        //Constructor
        public ActionData()
        {
            // Defaults are no request, not runnable before UI setup, visible to the user and no
            // special-pages adjustment. InitializeFromXml overrides only those attributes that are
            // present.
            Request = ActionRequest.NONE;
            CanExecuteBeforeUiInitialization = false;
            MakeActionVisibleToUser = true;
            AdjustRequestWithSpecialPagesContext = false;
        }

        /// <summary>
        /// A missing id is handed to ObrefenDebug.Assert as a failed check and leaves Request at
        /// its previous value. Any param is then routed by that value, which for a new object is
        /// NONE, so the text lands in Param.
        /// </summary>
        public void InitializeFromXml(XElement actionElement)
        {
            XAttribute actionIdAttribute = actionElement.Attribute("id");
            ObrefenDebug.Assert(null != actionIdAttribute, "missing attribute 'id'");
            if (null != actionIdAttribute)
            {
                Request = GetRequestFromString(actionIdAttribute.Value);
            }
            
            // Read after Request is set, because SetParameter picks its target field from Request.
            // For example, id "action-open-panel" with param "p1" stores "p1" in ContainerId.
            XAttribute actionParamAttribute = actionElement.Attribute("param");
            if (null != actionParamAttribute)
            {
                SetParameter(actionParamAttribute.Value);
            }

            XAttribute makeActionVisibleAttribute = actionElement.Attribute("hide-action-in-ui");
            if (null != makeActionVisibleAttribute)
            {
                // Inverted flag: only the exact lowercase text "true" hides the action, and
                // "True", "false" or any other value makes it visible.
                MakeActionVisibleToUser = makeActionVisibleAttribute.Value != "true";
            }

            XAttribute adjustWithSpecialPagesContext = actionElement.Attribute("adjust-request-with-special-pages-context");
            if (null != adjustWithSpecialPagesContext)
            {
                // Only the exact text "true" enables the adjustment; any other value disables it,
                // even if it was enabled before.
                AdjustRequestWithSpecialPagesContext = "true" == adjustWithSpecialPagesContext.Value;
            }
        }

        /// <summary>
        /// Sets Request only; Dialog, ContainerId and Param are left untouched and no parameter is
        /// parsed.
        /// </summary>
        public void InitializeFromActionIdString(string actionIdString)
        {
            Request = GetRequestFromString(actionIdString);
        }

        /// <summary>
        /// Maps an id to its ActionRequest by exact, case-sensitive match. Any unrecognized id,
        /// including null (which a string switch sends to default), is handed to
        /// ObrefenDebug.Assert as a failed check and yields NONE.
        /// </summary>
        static private ActionRequest GetRequestFromString(string id)
        {
            switch (id)
            {
                case "action-dialog":
                    return ActionRequest.OPEN_DIALOG;
                case "action-open-about-dialog":
                    return ActionRequest.OPEN_ABOUT_DIALOG;
                case "action-conditional-dialog":
                    return ActionRequest.OPEN_CONDITIONAL_DIALOG;
                case "action-extend-presentation":
                    return ActionRequest.EXTEND_PRESENTATION;
				case "action-extend-presentation-conditional":
					return ActionRequest.EXTEND_PRESENTATION_CONDITIONAL;
	            case "action-calculate-dialog":
                    return ActionRequest.CALCULATE_AND_OPEN_DIALOG;
                case "action-tab-selected-printing-opt":
                    return ActionRequest.NOTIFY_TAB_CHANGE_PRINTING_OPT;
                case "action-tab-selected-doc-opt":
                    return ActionRequest.NOTIFY_TAB_CHANGE_DOC_OPT;
                case "action-tab-selected-img-opt":
                    return ActionRequest.NOTIFY_TAB_CHANGE_IMG_OPT;
                case "action-prep-for-finishing-selection":
                    return ActionRequest.PREP_FOR_FINISHING_SELECTION;
                case "action-process-finishing-selection":
                    return ActionRequest.PROCESS_FINISHING_SELECTION;
                case "action-prep-for-multi-finishing-selection":
                    return ActionRequest.PREP_FOR_MULTI_FINISHING_SELECTION;
                case "action-refresh-stock-library":
                    return ActionRequest.REFRESH_STOCK_LIBRARY;
                case "action-process-color-correction-selection":
                    return ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION;
                case "action-change-mode":
                    return ActionRequest.CHANGE_MODE;
                case "action-open-panel":
                    return ActionRequest.OPEN_PANEL;
                case "action-calculate-panel":
                    return ActionRequest.CALCULATE_AND_OPEN_PANEL;
                case "action-saved-setting":
                    return ActionRequest.SAVED_SETTING;
                case "action-inserter":
                    return ActionRequest.INSERTER;
                case "action-copy-covers-media":
                    return ActionRequest.COPY_COVERS_MEDIA;
                case "action-add-special-page":
                    return ActionRequest.ADD_SPECIAL_PAGE;
                case "action-delete-all-special-pages":
                    return ActionRequest.DELETE_ALL_SPECIAL_PAGES;
                case "action-delete-all-annotations":
                    return ActionRequest.DELETE_ALL_ANNOTATIONS;
                case "action-delete-all-cbw":
                    return ActionRequest.DELETE_ALL_CBW_SENTENCES;
                case "action-add-annotation":
                    return ActionRequest.ADD_ANNOTATION;
		                case "action-show-additional-features":
		                    return ActionRequest.SHOW_ADDITIONAL_FEATURES;
                case "action-navigation":
                    return ActionRequest.NAVIGATION;
                case "action-show-page":
                    return ActionRequest.SHOW_PAGE;
                case "action-show-dialog-deferred":
                    return ActionRequest.SHOW_DIALOG_DEFERRED;
                case "action-show-popup":
                    return ActionRequest.SHOW_POPUP;
                case "action-scan":
                    return ActionRequest.SCAN;
                case "action-flyout":
                    return ActionRequest.FLYOUT;
                case "action-show-images":
                    return ActionRequest.SHOW_IMAGES;
                case "action-reset-to-user-defaults":
                    return ActionRequest.RESET_TO_USER_DEFAULTS;
                case "action-back-cover-paper":
                    return ActionRequest.BACK_COVER_PAPER;
                case "action-launch-squadron":
                    return ActionRequest.LAUNCH_SQUADRON_DIALOG;
                case "action-auto-select-paper":
                    return ActionRequest.AUTO_SELECT_PAPER;
                case "action-select-folder":
                    return ActionRequest.SELECT_FOLDER;
                case "action-ok-save-these-settings-dialog":
                    return ActionRequest.CLOSE_SAVE_THESE_SETTINGS_DIALOG;
                case "action-open-save-preset-dialog":
                    return ActionRequest.OPEN_SAVE_PRESET_DIALOG;
                case "action-commit-new-custom-size":
                    return ActionRequest.COMMIT_NEW_CUSTOM_SIZE;
				default:
                    ObrefenDebug.Assert(false, "Unknown action request: "+id);
                    return ActionRequest.NONE;
            }
        }

        /// <summary>
        /// Routes the raw param text into one of three fields according to the current Request.
        /// OPEN_ABOUT_DIALOG goes to ContainerId rather than Dialog, and every request not listed
        /// falls to Param.
        /// </summary>
        private void SetParameter(string sParam)
        {
            switch (Request)
            {
                case ActionRequest.OPEN_DIALOG:
                case ActionRequest.OPEN_CONDITIONAL_DIALOG:
                case ActionRequest.CALCULATE_AND_OPEN_DIALOG:
                case ActionRequest.SHOW_DIALOG_DEFERRED:
                    Dialog = sParam;
                    break;
                case ActionRequest.EXTEND_PRESENTATION:
                case ActionRequest.EXTEND_PRESENTATION_CONDITIONAL:
	            case ActionRequest.OPEN_PANEL:
                case ActionRequest.CALCULATE_AND_OPEN_PANEL:
                case ActionRequest.OPEN_ABOUT_DIALOG:
                case ActionRequest.SHOW_PAGE:
                    ContainerId = sParam;
                    break;
                default:
                    Param = sParam;
                    break;
            }
        }
    }
}
