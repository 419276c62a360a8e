/*
 * Opens the help page for the current UI context through the system's default handler for the help
 * address. The constructor registers the instance with the action center for LAUNCH_HELP;
 * TakeAction then asks the context tracker for the current help context, and LaunchHelp builds the
 * address from that container's HelpId, the product's help model name and the localized language
 * code before starting it as a process.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class HelpLauncher : IActionTaker
    {
        private IVDUIServices _uiServices = null;

        private ContextTracker _contextTracker = null;

        public HelpLauncher(IUIServices uiServices)
        {
            // The services passed in must implement IVDUIServices, because the context tracker and
            // the action center are both read through this cast.
            _uiServices = uiServices as IVDUIServices;
            _contextTracker = _uiServices.GetContextTracker();

            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.LAUNCH_HELP, this);
        }

        public void LaunchHelp(string currentContext)
        {
            IVDUIBuilder builder = _uiServices.GetUIBuilder() as IVDUIBuilder;

            // The container data for the context supplies the page name, and ".html" is appended
            // to it in the address.
            string helpPage = builder.GetDataForContainer(currentContext).HelpId;

			string model = _uiServices.GetProductDataUtility().GetHelpModelName();
			string helpUrl = "http://www.help.example/cgi-bin/printer.pl?APP=Win8&Page=Color&Model=" + 
              model + "&PgName=driverhelp&FileName=" + helpPage + ".html&Language=" + GetLanguage();

            // Failures are shown in a message box. A Win32Exception with any error code other than
            // the one tested below is caught without a message.
            try
            {
                Process.Start(helpUrl);
            }
	        catch (Win32Exception ex)
	        {
		        //eg. Browser and Protocol
                if (ex.ErrorCode == -2147467259)    // Browser and Protocol Error Code  
                {
                    MessageBox.Show(ex.Message);    // to show message that the file could not be found  
                }
	        }
	        catch (System.Exception ex) 
	        {
                MessageBox.Show(ex.Message);    // to show message which type of exception occurred  
	        }
        }

        private string GetLanguage()
        {
            // ResourceManager.GetString gives null for a missing key, and the concatenation in
            // LaunchHelp turns that into an empty Language value.
            string getLanguage = TextResources.TextResources.ResourceManager.GetString("IDS_URL_LANGUAGE");
            return getLanguage;
        }

        #region IActionTaker Member
        public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.LAUNCH_HELP)
            {
                LaunchHelp(_contextTracker.GetCurrentHelpContext());
            }
            else
            {
                // Any other request only trips the debug assertion, and true is returned either
                // way.
                ObrefenDebug.Assert(false, "Unknown ActionData.Request: " + actionData.Request.ToString());
            }

            return true;
        }

        #endregion
    }
}
