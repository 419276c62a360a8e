/*
 * Carries a printer status for display: an overall status string and image index, plus a list of
 * individual status items, each with its own text, image index and priority.
 */
using System.Collections.Generic;

using CoreInterop;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class PrinterStatusData
    {
        public string SummaryStatus;
        public int SummaryImageIndex;
        public List<StatusItem> StatusList;

        /// <summary>
        /// Leaves every field at its default, including a null StatusList.
        /// </summary>
        public PrinterStatusData()
        {
        }

        public PrinterStatusData(string summaryStatus, int summaryImageIndex, List<StatusItem> statusList)
        {
            this.SummaryStatus = summaryStatus;
            this.SummaryImageIndex = summaryImageIndex;
            this.StatusList = statusList;
        }

        public class StatusItem
        {
            public string Status;
            public int ImageIndex;
            public PrinterStatusPriority Priority;

            public StatusItem(int imageIndex, string status, PrinterStatusPriority priority)
            {
                this.ImageIndex = imageIndex;
                this.Status = status;
                this.Priority = priority;
            }

            /// <summary>
            /// Priority is not set here and keeps 0, which matches none of the named priority
            /// values.
            /// </summary>
            public StatusItem(int imageIndex, string status)
            {
                this.ImageIndex = imageIndex;
                this.Status = status;
            }
        }

        /// <summary>
        /// The values run from 1 to 4, so 0 is not a member.
        /// </summary>
        public enum PrinterStatusPriority
        {
            ERROR = 0x01,
            PRINTING = 0x02,
            READY = 0x03,
            WARNING = 0x04
        }
    }
}
