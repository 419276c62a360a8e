/*
 * Holds string constants for writing XML documents built from IPP attribute names such as
 * printer-uri, operation-id and status-code. There are two root documents, a
 * GetPrinterElementsResponse and a GetPrintJobsResponse, and both use the same XML declaration. A
 * document is built by writing the declaration, then a root opening tag, then elements made by
 * passing a template and its values to string.Format, and then the matching root closing tag. The
 * remaining constants are bare attribute names with no markup.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp
{
    public class BelmerenXmlTagConst
    {
        /// <summary>
        /// An XML declaration is valid only as the very first thing in a document, so this string
        /// must be written before ippBelmerenOpeningTag and never after any element.
        /// </summary>
        public const string ippBelmerenXmlDeclaration = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
        /// <summary>
        /// The GetPrinterElementsResponse root must be closed by ippBelmerenClosingTag to keep the
        /// document well-formed.
        /// </summary>
        public const string ippBelmerenOpeningTag = "<GetPrinterElementsResponse version=\"2.0\" cpss-version=\"2.07\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xml:lang=\"en-us\">";
        public const string ippBelmerenClosingTag = "</GetPrinterElementsResponse>";

        public const string ippBelmerenDocumentFormatDefault = "<document-format syntax=\"mimeMediaType\">{0}</document-format>";
        public const string ippBelmerenOperationIdFormatString = "<operation-id syntax=\"integer\">{0}</operation-id>";
        /// <summary>
        /// xml:space="preserve" is the standard XML attribute telling processors to keep the
        /// value's whitespace exactly; only the text and name templates carry it, while the enum,
        /// uri, integer and dateTime ones do not.
        /// </summary>
        public const string ippBelmerenPrinterMakeAndModel = "<printer-make-and-model syntax=\"text\" xml:space=\"preserve\">{0}</printer-make-and-model>";
        public const string ippBelmerenPrinterName = "<printer-name syntax=\"name\" xml:space=\"preserve\">{0}</printer-name>";
        public const string ippBelmerenPrinterUri = "<printer-uri syntax=\"uri\">{0}</printer-uri>";
        public const string ippBelmerenStatusCodeFormatString = "<status-code syntax=\"enum\">{0}</status-code>";
        public const string ippBelmerenPrinterLocation = "<printer-location syntax=\"text\" xml:space=\"preserve\">{0}</printer-location>";
        public const string ippBelmerenPrinterState = "<printer-state syntax=\"enum\">{0}</printer-state>";
        public const string ippBelmerenPrinterCurrrentTime = "<printer-current-time syntax=\"dateTime\">{0}</printer-current-time>";

        /// <summary>
        /// These generic templates take the element name as {0}, which is used twice to open and
        /// close the tag, and the content as {1};
        /// string.Format(ippBelmerenSyntaxKeywordFormatString, "media-type", "stationery") gives
        /// &lt;media-type syntax="keyword"&gt;stationery&lt;/media-type&gt;, so the opening and
        /// closing names always match.
        /// </summary>
        public const string ippBelmerenSyntaxKeywordFormatString = "<{0} syntax=\"keyword\">{1}</{0}>";
        public const string ippBelmerenSyntaxIntegerFormatString = "<{0} syntax=\"integer\">{1}</{0}>";
        public const string ippBelmerenSyntaxUriFormatString = "<{0} syntax=\"uri\">{1}</{0}>";
        public const string ippBelmerenSyntaxEnumFormatString = "<{0} syntax=\"enum\">{1}</{0}>";
        public const string ippBelmerenSyntaxDateTimeFormatString = "<{0} syntax=\"dateTime\">{1}</{0}>";

        /// <summary>
        /// Unlike the generic templates, the element name here is fixed as value and only {0} is
        /// filled; string.Format ignores a second argument, so passing a name and a value would
        /// emit the name as the content.
        /// </summary>
        public const string ippBelmerenSyntaxValueFormatString = "<value syntax=\"keyword\">{0}</value>";
        
        /// <summary>
        /// Each alert template sits next to a plain key string that does not always equal the
        /// element name: alert-functional-area is next to "code", alert-severity-level to
        /// "severity", xdev-alert-code to "location" and alert-time-stamp to "time"; only the two
        /// alert-text keys match their element names.
        /// </summary>
        public const string ippBelmerenAlertFunctionalAreaTag = "<alert-functional-area syntax=\"keyword\">{0}</alert-functional-area>";
        public const string PRINTER_ALERT_IPP_CODE = "code";

        public const string ippBelmerenAlertSeverityTag = "<alert-severity-level syntax=\"keyword\">{0}</alert-severity-level>";
        public const string ALERT_SEVERITY_LEVEL = "severity";

        public const string ippBelmerenAlertCodeTag = "<xdev-alert-code syntax=\"text\" xml:space=\"preserve\">{0}</xdev-alert-code>";
        public const string XDEV_ALERT_CODE = "location";

        public const string ippBelmerenAlertTimeStampTag = "<alert-time-stamp syntax=\"dateTime\">{0}</alert-time-stamp>";
        public const string ALERT_TIME_STAMP = "time";

        public const string ippBelmerenAlertTextDetailedTag = "<alert-text-detailed syntax=\"text\" xml:space=\"preserve\">{0}</alert-text-detailed>";
        public const string ALERT_TEXT_DETAILED = "alert-text-detailed";

        //for alert-textbrief
        public const string ippBelmerenAlertTextBriefTag = "<alert-text-brief syntax=\"text\" xml:space=\"preserve\">{0}</alert-text-brief>";
        public const string ALERT_TEXT_BRIEF = "alert-text-brief";

        /// <summary>
        /// These carry no markup, so any of them can be passed as the {0} element name of the
        /// generic templates above; adjacent pairs such as TRAY_CAPACITY and MAXCAPACITY hold
        /// different strings and are not interchangeable.
        /// </summary>
        public const string COLORANT_LEVEL = "colorant-level";
        public const string COLORANT = "colorant";
        public const string COLORANT_TYPE = "colorant-type";

        public const string FEED_ORIENTATION = "feed-orientation";
        public const string TRAY_CAPACITY = "tray-capacity";
        public const string MAXCAPACITY = "maxcapacity";
        public const string TRAY_FUSER_POSITION = "tray-fuser-position";
        public const string TRAY_LEVEL = "tray-level";
        public const string LEVEL = "level";
        public const string TRAY_NAME = "tray-name";
        public const string NAME = "name";
        public const string TRAY_PAPER_PATH = "tray-paper-path";
        public const string PAPER_PATH = "type";
        public const string TRAY_STATUS = "tray-status";
        public const string STATUS = "status";

        public const string TRAY_FEED_SUPPORTED = "tray-feed-supported";

        /// <summary>
        /// Several media keys come in two spellings, a hyphenated one such as media-color and a
        /// run-together one such as mediacolor; they are distinct strings, so a lookup with one
        /// never matches the other.
        /// </summary>
        public const string MEDIA_COL = "media-col";
        public const string MEDIA_COLOR = "media-color";
        public const string MEDIACOLOR = "mediacolor";
        public const string MEDIA_SIZE_NAME = "media-size-name";
        public const string MEDIANAME = "medianame";
        public const string MEDIA_TYPE = "media-type";
        public const string MEDIATYPE = "mediatype";
        public const string MEDIA_SIZE = "media-size";
        public const string X_DIMENSION = "x-dimension";
        public const string MEDIAFEED = "mediafeed";
        public const string Y_DIMENSION = "y-dimension";
        public const string MEDIAXFEED = "mediaxfeed";

        //For GetJobs Command

        public const string ippGetJobsXmlDeclaration = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
        /// <summary>
        /// This root lists its attributes in a different order from ippBelmerenOpeningTag; the values
        /// are the same, and attribute order does not matter in XML.
        /// </summary>
        public const string ippGetJobsOpeningTag = "<GetPrintJobsResponse xml:lang=\"en-us\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" cpss-version=\"2.07\" version=\"2.0\">";
        /// <summary>
        /// Must close a document opened with ippGetJobsOpeningTag; pairing it with
        /// ippBelmerenOpeningTag would leave mismatched root tags.
        /// </summary>
        public const string ippGetJobsClosingTag = "</GetPrintJobsResponse>";

        public const string ippGetJobsUserNameTag = "<job-originating-user-name syntax=\"name\" xml:space=\"preserve\">{0}</job-originating-user-name>";
        public const string ippGetJobsDomainNameTag = "<job-originating-user-domain syntax=\"name\" xml:space=\"preserve\">{0}</job-originating-user-domain>";
        public const string ippGetJobsWhichJobsTag = "<which-jobs syntax=\"keyword\">{0}</which-jobs>";
        public const string ippGetJobsMyJobsTag = "<my-jobs syntax=\"boolean\">{0}</my-jobs>";
        /// <summary>
        /// The integer is inserted as written, so passing 10 gives &lt;limit
        /// syntax="integer"&gt;10&lt;/limit&gt;.
        /// </summary>
        public const string ippGetJobsLimitsTag = "<limit syntax=\"integer\">{0}</limit>";

        /// <summary>
        /// Several of these names also appear inside the templates above, for example operation-id
        /// in both OPERATION_ID and ippBelmerenOperationIdFormatString, so changing one spelling
        /// without the other makes them disagree.
        /// </summary>
        public const string CREATOR_NAME_ATTRIBUTES = "creator-name-attributes";
        public const string CREATOR_VERSION_ATTRIBUTES = "creator-version-attributes";
        public const string DATE_TIME_AT_CREATION = "date-time-at-creation";
        public const string DOCUMENT_FORMAT = "document-format";
        public const string JOB_ORIGINATING_USER_DOMAIN = "job-originating-user-domain";
        public const string JOB_ORIGINATING_USER_NAME = "job-originating-user-name";
        public const string OPERATION_ID = "operation-id";
        public const string PRINTER_MAKE_AND_MODEL = "printer-make-and-model";
        public const string PRINTER_NAME = "printer-name";
        public const string PRINTER_URI = "printer-uri";
        public const string STATUS_CODE = "status-code";
        public const string TIME_ZONE_OFFSET = "time-zone-offset";
        public const string XSDF_MIME_TYPE = "xsdf-mime-type";

        public const string REQUESTED_ATTRIBUTES = "requested-attributes";
        public const string INPUT_TRAYS_COL = "input-trays-col";
        public const string COLORANT_HOUSING_COL = "colorant-housing-col";
        public const string ALERT_STATUS_COL = "alert-status-col";
        public const string PRINTER_LOCATION = "printer-location";
        /// <summary>
        /// WHICH_JOBS, MY_JOBS and LIMIT repeat the element names hard-coded in
        /// ippGetJobsWhichJobsTag, ippGetJobsMyJobsTag and ippGetJobsLimitsTag.
        /// </summary>
        public const string WHICH_JOBS = "which-jobs";
        public const string MY_JOBS = "my-jobs";
        public const string LIMIT = "limit";
        public const string JOB_OBJECT_ATTRIBUTES = "job-object-attributes";
        public const string JOB_ID = "job-id";
        public const string JOB_NAME = "job-name";
        public const string JOB_COPIES = "job-copies";
        public const string JOB_STATE = "job-state";
        public const string JOB_STATE_REASONS = "job-state-reasons";
        /// <summary>
        /// DATE_TIME_AT_COMPLETED and DATE_TIME_AT_CREATION differ only in their last word; either
        /// can be the {0} of ippBelmerenSyntaxDateTimeFormatString.
        /// </summary>
        public const string DATE_TIME_AT_COMPLETED = "date-time-at-completed";
    }
}
