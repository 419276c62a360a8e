/*
 * Holds the details of one print job for a job list. Jobs sort by status rank, then completion
 * time, then creation time, then name. The object owns its two UtcTimeClr values and releases them
 * on Dispose.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class JobData : IComparable<JobData>, IDisposable
    {
        /// <summary>
        /// Public field with no use in this class; callers set and read it directly.
        /// </summary>
        public bool IsLast;

        #region Public Methods
        
        /// <summary>
        /// listOfReasons is stored as the same list instance, not copied.
        /// </summary>
        public JobData(string jobName, string owner, ValueEnum eStatus, IList <ValueEnum> listOfReasons, int copies, UtcTimeClr utcJobCreationTime, string completionTime, 
            UtcTimeClr utcJobCompletionTime, int jobid, bool isDeleteButtonVisible)
        {
            JobName = jobName;
            Owner = owner;
            Status = eStatus;
            ReasonsList = listOfReasons;
            Copies = copies;
            UtcCreationTime = utcJobCreationTime;
            Time = completionTime;
            UtcCompletionTime = utcJobCompletionTime;
            JobId = jobid;
            IsDeleteButtonVisible = isDeleteButtonVisible;
        }

        public string JobName { get; private set; }

        public string Owner { get; private set; }

        public ValueEnum Status { get; private set; }

        public IList<ValueEnum> ReasonsList { get; private set; }

        public int Copies { get; private set; }

        public UtcTimeClr UtcCreationTime { get; private set; }

        /// <summary>
        /// Text form of the completion time, kept separately from the UtcTimeClr value.
        /// </summary>
        public string Time { get; private set; }

        public UtcTimeClr UtcCompletionTime { get; private set; }

        public int JobId { get; private set; }

        /// <summary>
        /// The only property with a public setter, so visibility can change after construction.
        /// </summary>
        public bool IsDeleteButtonVisible { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Orders by status rank ascending. Example: an ACTIVE job (rank 0) sorts before a PRINTED
        /// job (rank 3) and gets -1. Ties fall through to completion time, then creation time, then
        /// name. A non-null other always sorts after null.
        /// </summary>
        public int CompareTo(JobData other)
        {
            if (other == null)
            {
                return 1;
            }

            int nStatusComp = GetStatusSortOrderCompareValue(Status);
            int nStatusOtherComp = GetStatusSortOrderCompareValue(other.Status);
            if (nStatusComp != nStatusOtherComp)
            {
                return nStatusComp < nStatusOtherComp ? -1 : 1;
            }

            if (UtcCompletionTime != null && other.UtcCompletionTime != null)
            {
                // Negating the result reverses UtcTimeClr's own ordering for jobs that both have
                // completion times.
                return UtcCompletionTime.CompareTo(other.UtcCompletionTime)*-1;
            }

            // A job without a completion time sorts ahead of one that has one; creation time
            // follows the same rule below.
            if (UtcCompletionTime == null && other.UtcCompletionTime != null)
            {
                return -1;
            }

            if (UtcCompletionTime != null && other.UtcCompletionTime == null)
            {
                return 1;
            }

            if (UtcCreationTime != null && other.UtcCreationTime != null)
            {
                return UtcCreationTime.CompareTo(other.UtcCreationTime)*-1;
            }

            if (UtcCreationTime == null && other.UtcCreationTime != null)
            {
                return -1;
            }

            if (UtcCreationTime != null && other.UtcCreationTime == null)
            {
                return 1;
            }

            // If either name is null, the jobs compare equal.
            if (JobName != null && other.JobName != null)
            {
                return string.Compare(JobName, other.JobName, StringComparison.InvariantCulture);
            }

            return 0;
        }

        private int GetStatusSortOrderCompareValue(ValueEnum Status)
        {
            switch (Status)
            {
                case ValueEnum.E_LB_PRINTJOB_STATUS_ACTIVE:
                    return 0;

                case ValueEnum.E_LB_PRINTJOB_STATUS_HELD:
                    return 1;

                case ValueEnum.E_LB_PRINTJOB_STATUS_SCHEDULED:
                    return 2;


                case ValueEnum.E_LB_PRINTJOB_STATUS_PRINTED:
                    return 3;

                case ValueEnum.E_LB_PRINTJOB_STATUS_CANCELLED:
                case ValueEnum.E_LB_PRINTJOB_STATUS_UNKNOWN:
                case ValueEnum.E_LB_PRINTJOB_STATUS_SHUTTING_DOWN:
                    return 4;

                // Unlisted statuses share rank 0 with ACTIVE, so they sort at the front.
                default:
                    return 0;
            }
        }

        public override string ToString()
        {
            return JobName;
        }

        /// <summary>
        /// The times are set to null after disposal, so a repeat call does nothing, and CompareTo
        /// then treats both times as missing.
        /// </summary>
        public void Dispose()
        {
            // Dispose up any CoreInterop objects
            if (UtcCreationTime != null)
            {
                UtcCreationTime.Dispose();
                UtcCreationTime = null;
            }
            if (UtcCompletionTime != null)
            {
                UtcCompletionTime.Dispose();
                UtcCompletionTime = null;
            }
        }

        #endregion
    }
}
