/*
 * Event handling queries: main window id, popup and print-ticket needs, OK, and user data as
 * string pairs.
 */
using System;
using System.Collections.Generic;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public interface IEventManagerHandler
    {
        string GetMainWindowId();
        bool NeedToDisplayPopup();
        void OnOk();
        bool GetUserEnteredData(List<Tuple<string, string>> dataMappings);
        bool NeedToReturnPrintTicket();
    }
}
