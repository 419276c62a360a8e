using System;
using System.Collections.Generic;
using System.Security;
using Obrefen.Printers.Extensions.Common.Ipp;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Ipp
{
    /// <summary>
    /// Collects the attributes of the jobs of one Get-Jobs response as XML fragments, one list per
    /// attribute in job order, and joins them by index into one collection value per job.
    /// </summary>
    public class JobObjectAttributes
    {
        private const string NAME_FORMAT_STRING = "<{0} syntax=\"name\" xml:space=\"preserve\">{1}</{0}>";

        List<string> jobIdList = new List<string>();
        List<string> jobNameList = new List<string>();
        List<string> copiesList = new List<string>();
        List<string> jobStateList = new List<string>();
        List<string> jobStateReasonsList = new List<string>();
        List<string> jobOrgUserNameList = new List<string>();
        List<string> dateTimeCreationList = new List<string>();
        List<string> dateTimeCompletedList = new List<string>();

        /// <summary>
        /// The job-state-reasons values of the job being read, until all of its values are in.
        /// </summary>
        string jobStateReasonsValues = string.Empty;
        int jobStateReasonsCount;

        public void AddJobIdList(string val)
        {
            jobIdList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxIntegerFormatString, BelmerenXmlTagConst.JOB_ID, val));
        }

        public void AddJobNameList(string val)
        {
            jobNameList.Add(string.Format(NAME_FORMAT_STRING, BelmerenXmlTagConst.JOB_NAME, SecurityElement.Escape(val)));
        }

        public void AddCopiesList(string val)
        {
            copiesList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxIntegerFormatString, BelmerenXmlTagConst.JOB_COPIES, val));
        }

        public void AddJobStateList(string val)
        {
            jobStateList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxEnumFormatString, BelmerenXmlTagConst.JOB_STATE, val));
        }

        /// <summary>
        /// Called once per value; a set of size values becomes one 1setOf element once its last
        /// value is in, a single value one keyword element.
        /// </summary>
        public void AddJobStateReasonsList(string val, string attrType, int size)
        {
            if (attrType.Equals(AttributeType.SINGLE.ToString()))
            {
                jobStateReasonsList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxKeywordFormatString, BelmerenXmlTagConst.JOB_STATE_REASONS, SecurityElement.Escape(val)));
                return;
            }

            jobStateReasonsValues += string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxValueFormatString, SecurityElement.Escape(val));
            if (++jobStateReasonsCount == size)
            {
                jobStateReasonsList.Add(string.Format("<{0} syntax=\"1setOf\">{1}</{0}>", BelmerenXmlTagConst.JOB_STATE_REASONS, jobStateReasonsValues));
                jobStateReasonsValues = string.Empty;
                jobStateReasonsCount = 0;
            }
        }

        public void AddJobOrgUserNameList(string val)
        {
            jobOrgUserNameList.Add(string.Format(BelmerenXmlTagConst.ippGetJobsUserNameTag, SecurityElement.Escape(val)));
        }

        public void AddDateTimeCreationList(string val)
        {
            dateTimeCreationList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxDateTimeFormatString, BelmerenXmlTagConst.DATE_TIME_AT_CREATION, val));
        }

        public void AddDateTimeCompletedList(string val)
        {
            dateTimeCompletedList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenSyntaxDateTimeFormatString, BelmerenXmlTagConst.DATE_TIME_AT_COMPLETED, val));
        }

        /// <summary>
        /// Emits jobCount value collections; index i takes the i-th entry of each list. Only
        /// completed jobs have a completion time, so it is written for the completed set alone.
        /// </summary>
        public string ConstructJobObjectAttributesXmlTags(int jobCount, string whichJobs)
        {
            string jobXmlTagString = string.Empty;
            try
            {
                for (int i = 0; i < jobCount; i++)
                {
                    jobXmlTagString += "<value syntax=\"collection\">";
                    jobXmlTagString += itemAt(jobIdList, i) + itemAt(jobNameList, i) + itemAt(copiesList, i)
                                     + itemAt(jobStateList, i) + itemAt(jobStateReasonsList, i)
                                     + itemAt(jobOrgUserNameList, i) + itemAt(dateTimeCreationList, i);
                    if (whichJobs.Equals("completed"))
                    {
                        jobXmlTagString += itemAt(dateTimeCompletedList, i);
                    }
                    jobXmlTagString += "</value>";
                }
            }
            catch (Exception err)
            {
                Logging.LogErr("Unable to construct job object attributes xml tags : " + err.Message + err.StackTrace);
                throw;
            }
            return jobXmlTagString;
        }

        private static string itemAt(List<string> list, int index)
        {
            return index < list.Count ? list[index] : string.Empty;
        }
    }
}
