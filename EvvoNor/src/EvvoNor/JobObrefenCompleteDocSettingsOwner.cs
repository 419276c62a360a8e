using System;

using CoreInterop;
using VoyagerDesktopUtilities.PrintTicketUtilities;

namespace EvvoNor
{
    /// <summary>
    /// Holds the JobObrefenCompleteDocSettings decoded from one PrintTicket, so that several
    /// feature changes go to the same object until it is written back, and disposes it after.
    /// </summary>
    internal class JobObrefenCompleteDocSettingsOwner
    {
        /// <summary>
        /// Decodes the ticket's settings on the first call; null when the ticket holds none.
        /// </summary>
        public JobObrefenCompleteDocSettingsClr TryGetJobObrefenCompleteDocSettings(SystemPrintingPrintTicket theSystemPrintingPrintTicket)
        {
            if (m_jobObrefenCompleteDocSettings == null)
            {
                string sBase64EncodedCompleteDocSettings = theSystemPrintingPrintTicket.GetCurrentValueBase64EncodedCompleteDocSettings();
                if (!String.IsNullOrEmpty(sBase64EncodedCompleteDocSettings))
                {
                    m_jobObrefenCompleteDocSettings = new JobObrefenCompleteDocSettingsClr(sBase64EncodedCompleteDocSettings);
                }
            }
            return m_jobObrefenCompleteDocSettings;
        }

        public void Dispose(bool disposing)
        {
            if (disposing && m_jobObrefenCompleteDocSettings != null)
            {
                m_jobObrefenCompleteDocSettings.Dispose();
                m_jobObrefenCompleteDocSettings = null;
            }
        }

        private JobObrefenCompleteDocSettingsClr m_jobObrefenCompleteDocSettings = null;
    }
}
