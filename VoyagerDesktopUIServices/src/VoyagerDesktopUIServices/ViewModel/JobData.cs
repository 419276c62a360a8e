/*
 * Holds one job's name, owner, status, reasons, copy count and times, and gives a sort order for a
 * job list. Jobs are ranked by status first. Ties are broken by completion time, then creation
 * time, both newest first with missing times ahead, and finally by name. Dispose releases both
 * time objects.
 */
using System;
using System.Collections.Generic;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class JobData : IComparable<JobData>, IDisposable
    {
        /// <summary>
        /// A public flag that this class never reads or sets.
        /// </summary>
        public bool IsLast;

        public JobData(string jobName, string owner, ValueEnum eStatus, List<ValueEnum> listOfReasons, int copies, UtcTimeClr utcJobCreationTime,
                       string completionTime, UtcTimeClr utcJobCompletionTime)
        {
            this.JobName = jobName;
            this.Owner = owner;
            this.Status = eStatus;
            this.ReasonsList = listOfReasons;
            this.Copies = copies;
            this.UtcCreationTime = utcJobCreationTime;
            this.Time = completionTime;
            this.UtcCompletionTime = utcJobCompletionTime;
        }

        public string JobName { private set; get; }
        public string Owner { private set; get; }
        public ValueEnum Status { private set; get; }
        public List<ValueEnum> ReasonsList { private set; get; }
        public int Copies { private set; get; }
        public UtcTimeClr UtcCreationTime { private set; get; }
        public string Time { private set; get; }
        public UtcTimeClr UtcCompletionTime { private set; get; }

        /// <summary>
        /// Returns -1 when this job sorts first, 1 when it sorts after, and 0 when both jobs tie
        /// all the way through. A null other sorts first.
        /// </summary>
        public int CompareTo(JobData other)
        {
            if (other == null)
            {
                return 1;
            }

            //Putting completed at the end, running at the beginning, pending release in the middle:
            int thisStatusSortCompare = this.GetStatusSortOrderCompareValue(this.Status);
            int otherStatusSortCompare = this.GetStatusSortOrderCompareValue(other.Status);

            if (thisStatusSortCompare != otherStatusSortCompare)
            {
                if (thisStatusSortCompare < otherStatusSortCompare)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            //Times sort descending.
            if (this.UtcCompletionTime != null && other.UtcCompletionTime != null)
            {
                // Multiplying by -1 reverses the order. If this job completed later than the
                // other, CompareTo is positive, the result is -1, and the later job comes first.
                return this.UtcCompletionTime.CompareTo(other.UtcCompletionTime) * -1;
            }
            // A job with no completion time sorts ahead of one that has completed.
            if (this.UtcCompletionTime == null && other.UtcCompletionTime != null)
            {
                return -1;
            }
            if (this.UtcCompletionTime != null && other.UtcCompletionTime == null)
            {
                return 1;
            }

            //Assuming they're both null on completion times here:
            if (this.UtcCreationTime != null && other.UtcCreationTime != null)
            {
                return this.UtcCreationTime.CompareTo(other.UtcCreationTime) * -1;
            }
            if (this.UtcCreationTime == null && other.UtcCreationTime != null)
            {
                return -1;
            }
            if (this.UtcCreationTime != null && other.UtcCreationTime == null)
            {
                return 1;
            }

            // If either name is null, the jobs count as equal.
            if (JobName != null && other.JobName != null)
                return JobName.CompareTo(other.JobName);
            else return 0;
        }

        /// <summary>
        /// Ranks printing 0, pending 1, processing 2, archived 3 and the three canceled reasons 4.
        /// Any other status also ranks 0, the same as printing. For example, printing compared with
        /// canceled is 0 against 4, so the printing job comes first.
        /// </summary>
        private int GetStatusSortOrderCompareValue(ValueEnum Status)
        {
            switch (Status)
            {
                case ValueEnum.JOB_PRINTING_REASON:
                    return 0;
                case ValueEnum.JOB_PENDING_REASON:
                    return 1;
                case ValueEnum.JOB_PROCESSING_REASON:
                    return 2;
                case ValueEnum.JOB_ARCHIVED_REASON:
                    return 3;
                case ValueEnum.JOB_CANCELED_BY_USER_REASON:
                case ValueEnum.JOB_CANCELED_REASON:
                case ValueEnum.JOB_CANCELED_AT_DEVICE_REASON:
                    return 4;
            }
            return 0;
        }

        /// <summary>
        /// Nulls both times after disposing them. After disposal, CompareTo treats this job as
        /// having no times.
        /// </summary>
        public void Dispose()
        {
            if (this.UtcCreationTime != null)
            {
                this.UtcCreationTime.Dispose();
                this.UtcCreationTime = null;
            }
            if (this.UtcCompletionTime != null)
            {
                this.UtcCompletionTime.Dispose();
                this.UtcCompletionTime = null;
            }
        }
    }
}
