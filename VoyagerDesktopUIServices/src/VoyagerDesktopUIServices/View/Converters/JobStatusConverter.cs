/*
 * Turns a JobData row into display values for a WPF job queue, with the string converter parameter
 * choosing what to produce: a background or foreground color string, the last-row flag,
 * name-and-copies text, status-and-time text, a status image path or a font weight. Every branch
 * switches on data.Status, and for several statuses it then checks which reason codes are in
 * data.ReasonsList. IsCurrentlyPrinting is the shared test that splits PROCESSING jobs into
 * printing and not printing. It feeds the color, text, image and font-weight branches so they
 * agree on the same row. A value that is not JobData, or a parameter string no branch handles,
 * yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace VoyagerDesktopUIServices.View.Converters
{
    using TextResources = VoyagerDesktopUIServices.TextResources.TextResources;

    /// <summary>
    /// Converter for job queue light theme color handling
    /// </summary>
    public class JobStatusConverter : IValueConverter
    {
        /// <summary>
        /// The parameter is cast to string. A null parameter matches no branch and falls through to
        /// the final null. A parameter of any other type throws InvalidCastException on the first
        /// comparison.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            JobData data = value as JobData;

            // Returning early here means every parameter branch below can dereference data without
            // its own null check.
            if (data == null)
            {
                return null;
            }
            else if ((string)parameter == "Background")
            {
                // Handle Background
                string colorString = "EEEEEE";

                // In high contrast the neutral background follows the system window color. A
                // window of exactly (255,255,255) gives White. Any other color, such as (0,0,0) or
                // even (255,255,254), gives Black. Accent statuses below ignore this and keep
                // their fixed hex values.
                if (SystemParameters.HighContrast)
                {
                    Color c = SystemColors.WindowColor;
                    if (c.R != 255 || c.G != 255 || c.B != 255)
                    {
                        colorString = "Black";
                    }
                    else
                    {
                        colorString = "White";
                    }
                }

                // Accent statuses return a fixed hex string, while neutral ones return
                // colorString, so only neutral rows react to the theme.
                switch (data.Status)
                {
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_IDLE: // IDLE
                        return "#FCFCC3"; // DEFCON 3 yellow color

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_FORMS_ARRIVED: // FORMS_ARRIVED
                        // Forms that have arrived but are not yet processed get the neutral
                        // background.
                        return colorString;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_HELD: // HELD
                        return "#D2FFD2";

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_PROCESSING: // PROCESSING
                        // Only PROCESSING jobs that IsCurrentlyPrinting treats as printing get an
                        // accent. Other PROCESSING jobs look like any queued neutral row.
                        if (IsCurrentlyPrinting(data))
                        {
                            return "#BAE92C";
                        }
                        else
                        {
                            return colorString;
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_SYSTEM_WAITING:// SYSTEM_WAITING
                        // The reason checks run in order, so the three error reasons win over
                        // everything else. For example, a list holding both RESOURCE_MISSING and
                        // MAX_ACTIVE_SINGLEFILEFROMCD_JOBS yields #FFCCCC, not the neutral color.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_COLOR_SPACE_MISMATCH) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_RESOURCE_MISSING) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_UNSUPPORTED_FEATURE_ENCOUNTERED))
                        {
                            return "#FFCCCC";
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_MAX_ACTIVE_SINGLEFILEFROMCD_JOBS) ||
                            data.ReasonsList.Count == 0 ||
                            (data.ReasonsList.Count == 1 &&
                             (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_OTHER))))
                        {
                            // This branch is reached for MAX_ACTIVE_SINGLEFILEFROMCD_JOBS, an
                            // empty list, or a lone OTHER reason. A list of {OTHER, SECURE_WAIT}
                            // has two entries, so it fails the Count == 1 test and falls to the
                            // yellow branch.
                            return colorString;
                        }
                        else
                        {
                            // This covers any other mix of reasons, which gets the same yellow as
                            // IDLE.
                            return "#FCFCC3"; // DEFCON 3 yellow color
                        }

                    // STARTING and USER_WAITING share the accent used for the SYSTEM_WAITING error
                    // reasons.
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_STARTING: // STARTING
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_USER_WAITING: // USER_WAITING
                        return "#FFCCCC";

                    default:
                        // Any status not listed, including values outside the named cases, stays
                        // neutral.
                        return colorString;
                }
            }
            else if ((string)parameter == "Foreground")
            {
                // Handle Foreground
                string colorString = "Black";
                string waitingString = "Black";

                // Only a high-contrast theme with a non-white window color changes anything here.
                // Neutral-row text then becomes White to sit on the Black neutral background
                // chosen above. With a pure white window, or outside high contrast, both strings
                // stay Black.
                if (SystemParameters.HighContrast)
                {
                    Color c = SystemColors.WindowColor;
                    if (c.R != 255 || c.G != 255 || c.B != 255)
                    {
                        colorString = "Black"; // accent backgrounds stay light, so their text stays black
                        waitingString = "White";
                    }
                }

                // Accent rows keep colorString, while neutral rows use waitingString; outside high
                // contrast both strings hold the same value, and keeping them separate lets neutral-row
                // text change independently.
                switch (data.Status)
                {
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_IDLE: // IDLE
                        return colorString; // DEFCON 3 yellow color; should have black font

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_FORMS_ARRIVED: // FORMS_ARRIVED
                        return waitingString;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_HELD: // HELD
                        return colorString;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_PROCESSING: // PROCESSING
                        // This uses the same IsCurrentlyPrinting split as the background branch,
                        // so a printing row's text color matches its accent.
                        if (IsCurrentlyPrinting(data))
                        {
                            return colorString;
                        }
                        else
                        {
                            return waitingString;
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_SYSTEM_WAITING:// SYSTEM_WAITING
                        // This mirrors the background branch's reason order exactly. If either
                        // copy changes, the other must change with it, or text and background will
                        // disagree in high contrast.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_COLOR_SPACE_MISMATCH) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_RESOURCE_MISSING) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_UNSUPPORTED_FEATURE_ENCOUNTERED))
                        {
                            return colorString;
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_MAX_ACTIVE_SINGLEFILEFROMCD_JOBS) ||
                            data.ReasonsList.Count == 0 ||
                            (data.ReasonsList.Count == 1 &&
                            (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_OTHER))))
                        {
                            return waitingString;
                        }
                        else
                        {
                            return colorString;
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_STARTING: // STARTING
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_USER_WAITING: // USER_WAITING
                        return colorString;

                    default:
                        // Unlisted statuses use the neutral text color, paired with the neutral
                        // background above.
                        return waitingString;
                }
            }
            else if ((string)parameter == "BorderThickness")
            {
                // Returns IsLast unchanged, with no mapping to a Thickness in this converter.
                return data.IsLast;
            }
            else if ((string)parameter == "NameAndCopies")
            {
                // A Copies value of 0 shows the bare name and 1 uses the singular resource. Any
                // other count, including a negative one, goes through the format resource. For
                // example, Copies 3 gives JobName + ", " + String.Format(IDS_COPIES_FORMAT, 3).
                if (data.Copies == 0)
                {
                    return data.JobName;
                }
                else
                {
                    string copyName = string.Empty;
                    if (data.Copies == 1)
                    {
                        copyName = TextResources.IDS_ONE_COPY;
                    }
                    else
                    {
                        copyName = String.Format(TextResources.IDS_COPIES_FORMAT, data.Copies);
                    }

                    // The comma separator is added only when a copy count is shown, so a 0-copy
                    // job has no trailing comma.
                    return data.JobName + ", " + copyName;
                }
            }
            else if ((string)parameter == "StatusAndTime")
            {
                string statusString;

                // Every case, including default, assigns statusString before the concatenation
                // below. The image branch follows the same status split, but not every reason
                // check matches it.
                switch (data.Status)
                {
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_IDLE:// IDLE
                        // SECURE_WAIT is checked before PAUSED_BY_CONFIGURATION, so an IDLE job
                        // carrying both reads as held for secure. An IDLE job with neither reason
                        // reads as held for resources.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_SECURE_WAIT))
                        {
                            statusString = TextResources.IDS_HELD_FOR_SECURE;
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_PAUSED_BY_CONFIGURATION))
                        {
                            statusString = TextResources.IDS_JOB_PAUSED;
                        }
                        else
                        {
                            statusString = TextResources.IDS_HELD_FOR_RESOURCES;
                        }
                        break;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_FORMS_ARRIVED: // FORMS_ARRIVED
                        statusString = TextResources.IDS_WAITING_TO_PROCESS;
                        break;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_HELD: // HELD
                        // Three pause-like reasons map to the paused text. HELDAFTERARRIVAL is
                        // consulted only when none of them is present, so a HELD job with both
                        // SECURE_PREPRESS and HELDAFTERARRIVAL reads as paused.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_PAUSED_BY_CONFIGURATION) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_SECURE_MAPPING_WAIT) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_SECURE_PREPRESS))
                        {
                            statusString = TextResources.IDS_JOB_PAUSED;
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_HELDAFTERARRIVAL))
                        {
                            statusString = TextResources.IDS_WAITING_TO_PRINT;
                        }
                        else // Default case
                        {
                            statusString = TextResources.IDS_HELD_FOR_RESOURCES;
                        }
                        break;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_PROCESSING: // PROCESSING
                        // The shared printing test decides between printing and processing text,
                        // matching the accent and bold choices for the same row.
                        if (IsCurrentlyPrinting(data))
                        {
                            statusString = TextResources.IDS_PRINTING;
                        }
                        else
                        {
                            statusString = TextResources.IDS_JOB_PROCESSING;
                        }
                        break;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_STARTING: // STARTING
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_USER_WAITING: // USER_WAITING
                        // STARTING and USER_WAITING both report the canceled text here, and the
                        // canceled image in the image branch.
                        statusString = TextResources.IDS_JOB_CANCELED;
                        break;

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_SYSTEM_WAITING:// SYSTEM_WAITING
                        // The error reasons take precedence over JOBCOMPLETEDWITHERRORS. With
                        // neither present, including an empty list, the job reads as completed.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_COLOR_SPACE_MISMATCH) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_RESOURCE_MISSING) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_UNSUPPORTED_FEATURE_ENCOUNTERED))
                        {
                            statusString = TextResources.IDS_JOB_CANCELED;
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_JOBCOMPLETEDWITHERRORS))
                        {
                            statusString = TextResources.IDS_COMPLETED_WITH_ERRORS;
                        }
                        else
                        {
                            statusString = TextResources.IDS_JOB_COMPLETED;
                        }
                        break;

                    default:
                        // This fallback pairs with the unknown image in the image branch.
                        statusString = TextResources.IDS_UNKNOWN;
                        break;
                }

                // Time is appended after a comma and a space. String concatenation turns a null
                // Time into an empty string rather than throwing.
                return statusString + ", " + data.Time;
            }
            else if ((string)parameter == "StatusImage")
            {
                // Each result is a pack-style resource path into an Images folder. The switch
                // follows the text branch status by status, so new statuses need a case in both.
                switch (data.Status)
                {
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_IDLE:// IDLE
                        // Unlike the text branch, IDLE here does not test PAUSED_BY_CONFIGURATION.
                        // A paused IDLE job therefore shows the held-for-resources image next to
                        // the paused text.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_SECURE_WAIT))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_HeldForSecure.png";
                        }
                        else
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_HeldForResources.png";
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_FORMS_ARRIVED: // FORMS_ARRIVED
                        return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_WaitingToProcess.png";

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_HELD: // HELD
                        // Only PAUSED_BY_CONFIGURATION selects the held-for-secure image here.
                        // SECURE_MAPPING_WAIT and SECURE_PREPRESS, which give paused text above,
                        // fall through to HELDAFTERARRIVAL or the held-for-resources image.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_PAUSED_BY_CONFIGURATION))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_HeldForSecure.png";
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_HELDAFTERARRIVAL))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_WaitingToPrint.png";
                        }
                        else // Default case
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_HeldForResources.png";
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_PROCESSING: // PROCESSING
                        // This is the same printing split as the text branch, so the printing
                        // image appears exactly when the printing text does.
                        if (IsCurrentlyPrinting(data))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Printing.png";
                        }
                        else
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Processing.png";
                        }

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_STARTING: // STARTING
                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_USER_WAITING: // USER_WAITING
                        return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Canceled.png";

                    case (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_SYSTEM_WAITING:// SYSTEM_WAITING
                        // The reason order matches the text branch: error reasons give the
                        // canceled image, then completed with errors, then plain completed.
                        if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_COLOR_SPACE_MISMATCH) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_RESOURCE_MISSING) ||
                            data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_UNSUPPORTED_FEATURE_ENCOUNTERED))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Canceled.png";
                        }
                        else if (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_JOBCOMPLETEDWITHERRORS))
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_CompletedErrors.png";
                        }
                        else
                        {
                            return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Completed.png";
                        }

                    default:
                        return "/belvinor-uiservices;component/Images/DeviceStatus_24_JobQueue_Unknown.png";
                }
            }
            else if ((string)parameter == "FontWeight")
            {
                // This is for the bold font on printing jobs
                if (data.Status == (ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_PROCESSING && IsCurrentlyPrinting(data))
                {
                    // Bold is returned only for the PROCESSING-and-printing case that also gets
                    // the accent background and printing text. Every other row, including
                    // null-status ones, is Normal.
                    return "Bold";
                }
                else
                {
                    return "Normal";
                }
            }

            // Reached for any parameter string that none of the branches above handles.
            return null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((GridLength)value).Value;
        }

        /// <summary>
        /// A job counts as printing when JOBISPRINTING is among its reasons, when it has no reasons
        /// at all, or when its single reason is OTHER or START_FASTRIP. For example, {OTHER} is
        /// printing but {OTHER, RESOURCE_MISSING} is not. Count is read directly, so ReasonsList
        /// must not be null.
        /// </summary>
        private bool IsCurrentlyPrinting(JobData data)
        {
            return data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_JOBISPRINTING) ||
                            data.ReasonsList.Count == 0 ||
                            (data.ReasonsList.Count == 1 &&
                             (data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_OTHER) ||
                              data.ReasonsList.Contains((ObbeNo.DataModelIdsClr.ValueEnum)ObbeNo.DataModelIdsClr.IdsClrEnum.IDS_CLR_REASON_START_FASTRIP))); // IDS_CLR_REASON_START_FASTRIP is actually printing
        }
    }
}
