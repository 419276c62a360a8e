namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Class to hold printer status data.
    /// </summary>
    public class PrinterStatusData
    {
        /// <summary>
        /// SummaryStatus
        /// </summary>
        public string SummaryStatus;

        /// <summary>
        /// Alert Status
        /// </summary>
        public AlertStatus eOverallStatus;

        /// <summary>
        /// Over All status String
        /// </summary>
        public string OverallStatusString;
        
        /// <summary>
        /// List of Status item
        /// </summary>
        public List<StatusItem> StatusList;

        /// <summary>
        /// Initializes a new instance of
        /// the PrinterStatusData class.
        /// </summary>
        public PrinterStatusData()
        {
        }

        /// <summary>
        /// Initializes a new instance of
        /// the PrinterStatusData class.
        /// </summary>
        /// <param name="summaryStatus">
        /// Status display in the status bar.
        /// </param>
        /// <param name="overallStatus">
        /// Device Status.
        /// </param>
        /// <param name="statusList">
        /// List of status items to display in detailed information.
        /// </param>
        public PrinterStatusData(string summaryStatus, AlertStatus overallStatus, List<StatusItem> statusList, string overallStatusString = "")
        {
            // The list is stored by reference, so later changes by the caller show up in this
            // object.
            SummaryStatus = summaryStatus;
            eOverallStatus = overallStatus;
            StatusList = statusList;
            this.OverallStatusString = overallStatusString;
        }

        /// <summary>
        /// Alert Status
        /// </summary>
        public enum AlertStatus
        {
            /// <summary>
            /// Member order sets the underlying values, starting at 0 for OK; reordering changes
            /// any stored or compared integer values.
            /// </summary>
            OK,
            WARNING,
            FAULT,
            UNKNOWN,
            PERMISSIONS_REQUIRED,
            ACTIVE
        }

        /// <summary>
        /// Printer Status Priority
        /// </summary>
        public enum PrinterStatusPriority
        {
            /// <summary>
            /// Values are explicit and start at 1, so default(PrinterStatusPriority) is 0, which
            /// matches no named member.
            /// </summary>
            ERROR = 1,
            PRINTING = 2,
            READY = 3,
            WARNING = 4            
        }

        /// <summary>
        /// Structure of the items in the device status panel.
        /// </summary>
        public class StatusItem
        {
            /// <summary>
            /// Status
            /// </summary>
            public string Status = string.Empty;

            /// <summary>
            /// Error Code
            /// </summary>
            public string ErrorCode = string.Empty;

            /// <summary>
            /// Info
            /// </summary>
            public string Info = string.Empty;
            
            /// <summary>
            /// Alert Status
            /// </summary>
            public AlertStatus eStatus;
            
            /// <summary>
            /// Priority
            /// </summary>
            public PrinterStatusPriority Priority;
            
            /// <summary>
            ///  Job Data
            /// </summary>
            public JobData JobData;
            
            /// <summary>
            /// Is Job Data 
            /// </summary>
            public bool IsJobData;

            /// <summary>
            /// Initializes a new instance of
            /// the StatusItem class.
            /// </summary>
            /// <param name="alertStatus">
            /// See StatusItem.eStatus
            /// </param>
            /// <param name="status">
            /// See StatusItem.status
            /// </param>
            /// <param name="priority">
            /// See StatusItem.priority
            /// </param>
            public StatusItem(AlertStatus alertStatus, string status,
                              PrinterStatusPriority priority, string errorcode = null)
            {
                // Here a null errorcode overwrites the string.Empty initializer, so ErrorCode can
                // be null after this constructor.
                this.eStatus = alertStatus;
                this.Status = status;
                this.Priority = priority;
                this.ErrorCode = errorcode;
            }

            /// <summary>
            /// Initializes a new instance of
            /// the StatusItem class.
            /// </summary>
            /// <param name="alertStatus">
            /// See StatusItem.eStatus
            /// </param>
            /// <param name="status">
            /// See StatusItem.status
            /// </param>
            /// <param name="info">
            /// See StatusItem.info
            /// </param>
            /// <param name="priority">
            /// See StatusItem.priority
            /// </param>
            public StatusItem(AlertStatus alertStatus, string status, string info,
                              PrinterStatusPriority priority)
            {
                this.eStatus = alertStatus;
                this.Status = status;
                this.Info = info;
                this.Priority = priority;
            }

            /// <summary>
            /// A job entry sets only JobData and IsJobData; eStatus stays OK and Priority stays 0,
            /// so IsJobData is the way to tell job entries from status entries.
            /// </summary>
            public StatusItem(JobData job)
            {
                this.JobData = job;
                this.IsJobData = true;
            }

            /// <summary>
            /// Priority is left at 0, which is not a named PrinterStatusPriority member.
            /// </summary>
            public StatusItem(AlertStatus alertStatus, string status)
            {
                this.eStatus = alertStatus;
                this.Status = status;
            }
        }
    }
}
