/*
 * Builds a Get-Jobs XML response from an IPP job reply. CreateJobObjectAttributesXml checks that
 * the reply is successful-ok, then walks every job group and every attribute value, going down
 * into collection values. It feeds recognized values into a fresh JobObjectAttributes and stores
 * that object's XML fragment for either completed or not-completed jobs.
 * CreateGetJobsXmlPayloadFromIPPResponse later wraps whichever fragments are stored in a root
 * element with fixed header elements. The callers must therefore run CreateJobObjectAttributesXml,
 * once for each job kind, before building the payload, and the fragments stay in fields until they
 * are overwritten.
 */
using System;

using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil;
using Obrefen.Printers.Extensions.Common.Ipp;
using Obrefen.Printers.Extensions.Common.Utility;
using IppOps = Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

using System.Globalization;

namespace VoyagerDesktopUIServices.Ipp
{
    public class IppXmlPayloadGetJobs
    {
        private string csXmlData = string.Empty;
        /// <summary>
        /// Fragment for not-completed jobs; it stays empty unless a call with "not-completed"
        /// succeeds, and it survives later calls with other kinds.
        /// </summary>
        private string csNotCompletedJobData = string.Empty;
        private string csCompletedJobData = string.Empty;
        private JobObjectAttributes jobObjAttr;
        /// <summary>
        /// The number of job groups in the last group set that was read, used as the job count when
        /// the fragment is built.
        /// </summary>
        private int jobCount;
        /// <summary>
        /// Written into the limit element only; this class never trims the job list to this size.
        /// </summary>
        private const int LIMIT_OF_JOB_LIST = 50;
        private const bool MY_JOBS = false;
        /// <summary>
        /// Written into the which-jobs element no matter which kinds were actually collected.
        /// </summary>
        private const string WHICH_JOBS = "all"; // It may be completed, not-completed, all

        public IppXmlPayloadGetJobs()
        { }

        // Provides the Payload Tags of the Xml completed, except the first specific 
        //  Attribute tag. This method provides the bare payload
        public string GetBareXmlPayload(bool fIncludeClosingTag = true)
        {
            string csXmlData = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?>";
            csXmlData += @"<GetPrintJobsResponse xml:lang=""en-us"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" cpss-version=""2.07"" version=""2.0"">";

            if (fIncludeClosingTag)
                csXmlData += @"</GetPrintJobsResponse>";

            return csXmlData;
        }

        // Create the Xml with Job object attributes
        public void CreateJobObjectAttributesXml(iOperationResponse opResponse, string whichJobs)
        {
            try
            {
                // A null reply stores nothing, and fragments from earlier calls stay as they were.
                if (opResponse == null)
                    return;

                IppStatusCode scMsg = new IppStatusCode(opResponse.IppStatusCode);
                string statusCodeMsg = scMsg.getStatusCodeMsg();
                // Success is decided by comparing the status message text, not the numeric code.
                if(statusCodeMsg.Equals("successful-ok"))
                {
                    //  Get the Job Group
                    iAttrGroupSet jobGroupSet = opResponse.JobGroup;

                    if (jobGroupSet != null)
                    {
                        // A new collector for each call keeps values from earlier replies out of
                        // this fragment.
                        jobObjAttr = new JobObjectAttributes();
                        this.readJobGroupSet(jobGroupSet);

                        // Only "completed" and "not-completed" store a fragment; any other kind
                        // still reads the groups but keeps nothing, and a null whichJobs throws
                        // here and is rethrown.
                        if (whichJobs.Equals("completed"))
                            this.csCompletedJobData = this.jobObjAttr.ConstructJobObjectAttributesXmlTags(
                                this.jobCount, "completed");
                        else if (whichJobs.Equals("not-completed"))
                            this.csNotCompletedJobData = this.jobObjAttr.ConstructJobObjectAttributesXmlTags(
                                this.jobCount, "not-completed");
                    }
                    else
                        Logging.LogErr("IPP Operation Response does not contain a Job Attribute Group");
                }
                else
                    Logging.LogErr("IPP response is : " + statusCodeMsg);
            }
            catch (Exception) { throw; }
        }

        // If the ipp status code equals success, create the xml data completed with the tags. 
        //  else provide bare xml payload
        public string CreateGetJobsXmlPayloadFromIPPResponse()
        {
            try
            {
                this.csXmlData = this.GetBareXmlPayload(false);

                // The integer is formatted in decimal, so 0x000a appears as 10, the IPP Get-Jobs
                // operation id.
                string csTagInfo = string.Format(@"<operation-id syntax=""integer"">{0}</operation-id>", 0x000a);
                csXmlData += csTagInfo;

                // This status value is fixed literal text and is not taken from the reply.
                csTagInfo = string.Format(@"<status-code syntax=""enum"">{0}</status-code>", @"0x0001");
                csXmlData += csTagInfo;

                // The requested-attributes list is fixed and does not reflect what the request
                // actually asked for.
                csXmlData += @"<requested-attributes syntax=""1setOf"">";
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-id");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-name");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-copies");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-state");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-state-reasons");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "job-originating-user-name");
                csXmlData += string.Format(@"<value syntax=""keyword"">{0}</value>", "date-time-at-completed");
                csXmlData += @"</requested-attributes>";

                csXmlData += string.Format(@"<which-jobs syntax=""keyword"">{0}</which-jobs>", WHICH_JOBS); ;
                // bool.ToString gives "False", and lowering it gives "false", the form XML
                // booleans use.
                csXmlData += string.Format(@"<my-jobs syntax=""boolean"">{0}</my-jobs>", MY_JOBS.ToString().ToLower());
                csXmlData += string.Format(@"<limit syntax=""integer"">{0}</limit>", LIMIT_OF_JOB_LIST);

                csXmlData += @"<job-object-attributes syntax=""1setOf"">";

                // The not-completed jobs come before the completed ones, and an unbuilt fragment
                // adds nothing.
                csXmlData += this.csNotCompletedJobData;
                csXmlData += this.csCompletedJobData;

                csXmlData += @"</job-object-attributes>";
                csXmlData += "</GetPrintJobsResponse>";
            }
            catch (Exception) { throw; }

            return csXmlData;
        }

        // Read the job Group Set and provide the Job attribute and attribute group info
        private void readJobGroupSet(iAttrGroupSet  jobGroupSet)
        {
            // A null set leaves jobCount at its earlier value.
            if (jobGroupSet == null)
                return;

            // One group is counted for each job, and null groups are counted as well but skipped
            // below.
            this.jobCount = jobGroupSet.size();

            for (int j = 0; j < this.jobCount; j++)
            {
                iAttributeGroup ag = jobGroupSet.getAttrGroup(j);
                if (ag != null)
                {
                    string attrGroupName = ag.Name;
                    Logging.Log1(attrGroupName);

                    // Every attribute in the group goes to jobAttributeContents, which adds to the
                    // same jobObjAttr.
                    iSimpleIterator it = ag.iterator();
                    while (it.hasNext())
                        this.jobAttributeContents((iAttribute)it.next());
                }
            }
        }

        // Read the attribute and attribute value list. Note that the attribute groups may be of different AttributeType's
        private void jobAttributeContents(iAttribute attr)
        {
            // jobObjAttr is set only by CreateJobObjectAttributesXml, so a call before that does
            // nothing.
            if (attr == null || this.jobObjAttr == null)
                return;

            string attrName = attr.Name;
            int attrValListSize = attr.AttributeValue.size();
            IppOps.AttributeType attrType = attr.getType();

            string csInfo = "# attrName : " + attrName +
                            " noOfElements : " + attrValListSize.ToString() +
                            " attrTypeStr : " + attrType.ToString();
            Logging.Log1(csInfo);

            // Each value of the attribute is dispatched separately, so a multi-valued attribute
            // adds one entry per value.
            iSimpleIterator attrValIterator = attr.AttributeValue.iterator();
            iValueElement tval = null;
            while(attrValIterator.hasNext())
            {
                tval = (iValueElement) attrValIterator.next();
                csInfo = "## Syntax : " + tval.Syntax.Name + "   Val = " + tval.getStringValue();
                Logging.Log1(csInfo);

                //  Read the particular syntax type we are looking for. Provide the corresponding info to the job object
                switch (IppAttributeNames.ConvertAttrNameToEnumVal(attrName))
                {
                    case IppAttributeNames.AttributeNames.COPIES:
                        this.jobObjAttr.AddCopiesList(tval.getStringValue());
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ID:
                        this.jobObjAttr.AddJobIdList(tval.getStringValue());
                        break;
                    case IppAttributeNames.AttributeNames.JOB_STATE_REASONS:
                        // The type text and the value count go along with each reason, so the
                        // collector can tell a single reason from a set.
                        this.jobObjAttr.AddJobStateReasonsList(tval.getStringValue(), attrType.ToString(), attrValListSize);
                        break;
                    case IppAttributeNames.AttributeNames.JOB_STATE:
                        this.jobObjAttr.AddJobStateList(tval.getStringValue());
                        break;
                    case IppAttributeNames.AttributeNames.DATE_TIME_AT_COMPLETED:
                        // The text before the first comma must be a date alone in one of the four
                        // formats below, such as yyyy-M-d; Split always returns at least one
                        // element, so the whole string is used when there is no comma.
                        string strDateTimeCompleted = tval.getStringValue().Trim();
                        string[] dtArray = strDateTimeCompleted.Split(',');
                        if (dtArray != null && dtArray.Length > 0)
                            strDateTimeCompleted = dtArray[0];

                        string[] formats = {
                                            "yyyy-MM-dd",
                                            "yyyy-M-dd",
                                            "yyyy-M-d",
                                            "yyyy-MM-d"
                                            };

                        DateTime dt;
                        // Only when that date part parses is the full trimmed value read by
                        // DateTimeOffset.Parse in the current culture and rewritten with its
                        // offset; a value whose date part fails is skipped, and a Parse failure
                        // throws out of CreateJobObjectAttributesXml.
                        if (DateTime.TryParseExact(strDateTimeCompleted, formats, System.Globalization.DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dt))
                        {
                            strDateTimeCompleted = tval.getStringValue().Trim();
                            DateTimeOffset dateTimeInfo = DateTimeOffset.Parse(strDateTimeCompleted, CultureInfo.CurrentCulture);
                            strDateTimeCompleted = dateTimeInfo.ToString(@"yyyy-MM-ddTHH:mm:sszzz");

                            this.jobObjAttr.AddDateTimeCompletedList(strDateTimeCompleted);
                        }
                        break;
                    case IppAttributeNames.AttributeNames.DATE_TIME_AT_CREATION:
                        // Follows the same rules as date-time-at-completed: the date part before
                        // the first comma is checked, then the full value is reparsed and
                        // reformatted with its offset.
                        string strDateTimeCreated = tval.getStringValue().Trim();
                        string[] dtArray2 = strDateTimeCreated.Split(',');
                        if (dtArray2 != null && dtArray2.Length > 0)
                            strDateTimeCreated = dtArray2[0];

                        string[] datetimeFormatsCreated = {
                                                            "yyyy-MM-dd",
                                                            "yyyy-M-dd",
                                                            "yyyy-M-d",
                                                            "yyyy-MM-d"
                                                            };

                        DateTime dateTimeCreated;
                        if (DateTime.TryParseExact(strDateTimeCreated, datetimeFormatsCreated, System.Globalization.DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTimeCreated))
                        {
                            strDateTimeCreated = tval.getStringValue().Trim();
                            DateTimeOffset dateTimeInfo = DateTimeOffset.Parse(strDateTimeCreated, CultureInfo.CurrentCulture);
                            strDateTimeCreated = dateTimeInfo.ToString(@"yyyy-MM-ddTHH:mm:sszzz");

                            this.jobObjAttr.AddDateTimeCreationList(strDateTimeCreated);
                        }
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ORIGINATING_USER_NAME:
                        this.jobObjAttr.AddJobOrgUserNameList(tval.getStringValue());
                        break;
                    case IppAttributeNames.AttributeNames.JOB_NAME:
                        this.jobObjAttr.AddJobNameList(tval.getStringValue());
                        break;

                    // An unknown attribute name is only logged, and the collection check below
                    // still runs for it.
                    default:
                        {
                            string csLogInfo = string.Format("The attribute \"{0}\" not found in AttributeNames enum list. Syntax = {1}, Val = {2}"
                                , attrName, tval.Syntax.Name, tval.getStringValue());
                            Logging.Log3(csLogInfo);
                        }
                        break;
                }

                //  Sometimes the attributes may attribute group too,
                if (tval.Syntax.equals(Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.IppSyntax.COLLECTION))
                {
                    iAttributeGroup ag = ((iCollectionValue)tval).AttributeGroup;
                    iSimpleIterator it = ag.iterator();
                    while (it.hasNext())
                                this.jobAttributeContents((iAttribute)it.next());
                }
            }
        }
    }
}
