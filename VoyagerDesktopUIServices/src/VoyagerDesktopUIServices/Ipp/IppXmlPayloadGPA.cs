/*
 * Turns the printer attribute group of a successful IPP Get-Printer-Attributes response into one
 * GetPrinterElementsResponse XML string. CreateXmlPayloadFromIPPResponse writes the root header
 * and a fixed requested-attributes list. It then hands the group to readAttributeGroup and
 * readAttributeContents, which walk every attribute value, recurse into collection values, and
 * append XML for the attributes the switch handles. Multi-valued data such as markers, alerts and
 * input trays is first collected in helper objects and written only when instance counters show a
 * full set has arrived, so the order of attributes in the response matters. Most counters are only
 * ever incremented, so a second response parsed by the same instance starts from the counts left
 * by the first.
 */
namespace VoyagerDesktopUIServices.Ipp
{
    using System;
    using System.Security;
    using System.Globalization;

    using Obrefen.Printers.Extensions.Common.Ipp.IppOps;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.Ipp;

    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
    using IppOps = Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

    /// <summary>
    /// Construct the response payload with the values supported by the printer
    /// </summary>
    public class IppXmlPayloadGPA
    {
        #region Private Member Variables

        /// <summary>
        /// Variable to check if attribute is already found
        /// If attribute found once then not check it again for the printer
        /// having multiple queues/devices
        /// </summary>
        private int alertDetailCount;
        /// <summary>
        /// Counts accepted alert descriptions. After each one is added, the alert XML is appended
        /// only if this equals alertDetailCount.
        /// </summary>
        private int alertDescCount;
        /// <summary>
        /// markerLevelCount, markerTypeCount and markerNameCount count the values handed to
        /// colorantHousingObj. The colorant-housing XML is appended whenever all three are equal
        /// right after one of them rises.
        /// </summary>
        private int markerLevelCount;
        private int markerTypeCount;
        private int markerNameCount;
        /// <summary>
        /// Counts printer-input-tray values seen, including the first one, which is skipped and not
        /// stored.
        /// </summary>
        private int inputTrayCount;
        /// <summary>
        /// Used as a counter despite its name. Only the value that takes it to 1 is written, so
        /// just the first printer URI appears.
        /// </summary>
        private int printerUriSupported;
        /// <summary>
        /// Running count of printer-state-reasons values. It decides when the opening and closing
        /// 1setOf tags are emitted.
        /// </summary>
        private int printerStateReasons;
        /// <summary>
        /// Set to the number of media-col-ready values. It caps how many media-type, media-color
        /// and media-source-feed-direction values are stored in printerInputTray.
        /// </summary>
        private int mediaColReadyCount;
        /// <summary>
        /// mediaTypeCount, mediaColorCount and mediaSrcFeedDirCount each count values already
        /// stored for their attribute and stop growing once they reach mediaColReadyCount.
        /// </summary>
        private int mediaTypeCount;
        private int mediaColorCount;
        private int mediaSrcFeedDirCount;

        /// <summary>
        /// Flag to check whether the printer Supports Color devices or Monochrome devices
        /// </summary>
        private bool isColorSupported;
        /// <summary>
        /// True from a media-col-ready value until media-col-default is seen. Only while it is true
        /// are media-source values stored.
        /// </summary>
        private bool isMediaColReady;

        /// <summary>
        /// Xml data consisting of all the attributes and values necessary to
        /// to construct basic xml
        /// </summary>
        private string csXmlData = string.Empty;

        /// <summary>
        /// Printer current time 
        /// returned from the device in the format - 2018-02-05T11:56:55-06:00
        /// </summary>
        private string printerCurrentTime = string.Empty;

        /// <summary>
        /// Timezone offset val extracted from the printer current time
        /// </summary>
        private string timeZoneOffsetVal = string.Empty;

        /// <summary>
        /// Object to access Printer Alert Description values
        /// </summary>
        private PrinterAlertDescription printerAlertDesc;

        /// <summary>
        /// Object to access Colorant Housing Metric values
        /// </summary>
        private ColorantHousingCol colorantHousingObj;

        /// <summary>
        /// Object to access Printer InputTray Metric values
        /// </summary>
        private PrinterInputTray printerInputTray;

        /// <summary>
        /// Max Toner Color count
        /// </summary>
        private const int TONER_COLOR_COUNT = 4;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public IppXmlPayloadGPA()
        {
            //Create the object
            printerAlertDesc = new PrinterAlertDescription();
            // These helpers are created once here and not replaced anywhere in this class, so
            // every call on this instance feeds the same three objects.
            colorantHousingObj = new ColorantHousingCol();
            printerInputTray = new PrinterInputTray();
        }

        /// <summary>
        /// Providing bare xml as created from the original xml response from printer
        /// The closing tag can be left out so that more xml data can be appended
        /// </summary>
        /// <returns>Bare Xml copy of the payload, with or without the closing tag</returns>
        public string GetBareXmlPayload(bool fIncludeClosingTag = true)
        {
            // The declaration and the opening root element are fixed text; no printer data enters
            // this method.
            string strBareXmlPayload = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
            strBareXmlPayload += "<GetPrinterElementsResponse version=\"2.0\" cpss-version=\"2.07\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xml:lang=\"en-us\">";

            //Include the closing Tags as well
            if (fIncludeClosingTag)
            {
                // Callers that still have elements to add pass false and append the closing tag
                // themselves, as CreateXmlPayloadFromIPPResponse does after reading the
                // attributes.
                strBareXmlPayload += "</GetPrinterElementsResponse>";
            }

            // With the default argument the result is an empty but well-formed response document.
            return strBareXmlPayload;
        }

        /// <summary>
        /// Method to create the Xml data from the Ipp Response of the 'Ipp Get-Printer-Attributes' Operation
        /// </summary>
        /// <param name="opResponse">IppOperationResponse</param>
        /// <returns>The Xml string encapuslated in a string </returns>
        public string CreateXmlPayloadFromIPPResponse(IppOps.iOperationResponse opResponse)
        {
            // Any exception thrown by the IPP objects, the helpers or DateTimeOffset.Parse reaches
            // the caller; the catch block rethrows it with its stack trace intact.
            try
            {
                //Check for Null
                if (opResponse == null)
                {
                    // A null response returns csXmlData as it stands. That is empty on a fresh
                    // instance, otherwise the payload from the previous successful call.
                    return csXmlData;
                }

                // The numeric IPP status is wrapped so it can be turned into its textual name.
                IppStatusCode ippStatus = new IppStatusCode(opResponse.IppStatusCode);

                string responseStatus = ippStatus.getStatusCodeMsg();

                // Only the exact name successful-ok leads to parsing. Any other status is logged
                // and leaves csXmlData unchanged.
                if (responseStatus.Equals("successful-ok"))
                {
                    iAttributeGroup attrGroup = opResponse.PrinterAttributeGroup;

                    // A successful response without a printer group is logged, and the earlier
                    // csXmlData is returned.
                    if (attrGroup != null)
                    {
                        // Restarts csXmlData from the open root element, dropping any payload
                        // built by an earlier call.
                        csXmlData = GetBareXmlPayload(false);

                        //Operation id (ipp.Operation.GET_PRINTER_ATTRIBUTES) 
                        string strOperationId = string.Format("<operation-id syntax=\"integer\">{0}</operation-id>", 11);
                        // 11 is the IPP operation code of Get-Printer-Attributes (0x000B in the
                        // protocol).
                        csXmlData += strOperationId;

                        //IPP Status Code
                        string strStatusCode = string.Format("<status-code syntax=\"enum\">{0}</status-code>", "0x0000");
                        // Written as the literal 0x0000, the code for successful-ok, which is the
                        // only status that can reach this branch.
                        csXmlData += strStatusCode;

                        //Requested Attributes which are needed to construct the Xml String
                        csXmlData += "<requested-attributes syntax=\"1setOf\">";

                        //New input-trays-col string
                        csXmlData += string.Format("<value syntax=\"keyword\">{0}</value>", "input-trays-col");
                        // The requested-attributes list is fixed text and is written the same way
                        // whatever attributes the printer actually returned.
                        csXmlData += string.Format("<value syntax=\"keyword\">{0}</value>", "colorant-housing-col");
                        csXmlData += string.Format("<value syntax=\"keyword\">{0}</value>", "alert-status-col");
                        csXmlData += string.Format("<value syntax=\"keyword\">{0}</value>", "printer-location");
                        csXmlData += string.Format("<value syntax=\"keyword\">{0}</value>", "printer-make-and-model");
                        // The printer attributes read next are appended after this closing tag and
                        // before the root's closing tag.
                        csXmlData += "</requested-attributes>";

                        //Read the attribute contents
                        this.readAttributeGroup(attrGroup);

                        //Add the closing tag at the end
                        csXmlData += "</GetPrinterElementsResponse>";
                    }
                    else
                    {
                        // No XML is produced in this case; the caller receives the earlier
                        // csXmlData.
                        Logging.LogErr("IPP Operation Response does not contain a Printer Attribute Group");
                    }
                }
                else
                {
                    Logging.LogErr("IPP response is : " + responseStatus);
                }
            }
            catch (Exception)
            {
                throw;
            }

            //Return the Xml string 
            return csXmlData;
        }

        /// <summary>
        /// Method to access the IPP Attribues just before contructing the Xml Tag <printer-attributes/>
        /// </summary>
        /// <param name="attributeGroup">IPP Attribute Group</param>
        private void readAttributeGroup(iAttributeGroup attributeGroup)
        {
            // Print any attributes we may find
            iSimpleIterator iterator = attributeGroup.iterator();

            // The null check covers a group that gives no iterator. Each element is cast to
            // iAttribute without a type check, so another element type would throw
            // InvalidCastException.
            while (iterator != null && iterator.hasNext())
            {
                // Attributes are handled strictly in response order. Several cases rely on earlier
                // attributes having set counters or flags, such as color-supported before the
                // marker attributes and media-col-ready before the media member attributes.
                readAttributeContents((iAttribute)iterator.next());
            }
        }

        /// <summary>
        /// Method to access the IPP Attribues from the Attribute Group
        /// </summary>
        /// <param name="attr">IPP Attribute</param>
        private void readAttributeContents(iAttribute attr)
        {
            // Null attributes are skipped quietly so one missing entry does not stop the rest of
            // the group.
            if (attr == null) return;

            string attrName = attr.Name;
            string attrValStr;

            // noOfElements is the value count of this attribute only. The printer-state-reasons
            // and printer-input-tray cases compare their running counters against it to detect the
            // last value.
            int noOfElements = attr.AttributeValue.size();
            IppOps.AttributeType attrType = attr.getType();
            short tagVal = attrType.Tag;
            string attrStr = attrType.ToString();

            string Buffer = "# attrName : " + attrName + " noOfElements : " + noOfElements.ToString() 
                + " tagVal : " + tagVal.ToString() + " attrStr : " + attrStr;
            // Logs the name, value count, tag and type of every attribute before its values are
            // processed.
            Logging.Log1(Buffer);

            // Each value of the attribute goes once through the switch below, so a 1setOf
            // attribute with n values hits its case n times.
            iSimpleIterator iteratorAttr = attr.AttributeValue.iterator();

            iValueElement valueElem = null;

            // iterate through the attribute values
            while (iteratorAttr.hasNext())
            {
                // get the value element
                valueElem = (iValueElement)iteratorAttr.next();

                // Holds the position of '=' in the two alert cases.
                int attrIndex;

                Buffer = "## Syntax : " + valueElem.Syntax.Name + " Val : " + valueElem.getStringValue();
                // Every value is logged, including ones the switch ignores.
                Logging.Log1(Buffer);

                // The name is mapped to the enum for each value, although it is the same for all
                // values of the attribute.
                Obrefen.Printers.Extensions.Common.Ipp.IppAttributeNames.AttributeNames attrNameVal
                    = Obrefen.Printers.Extensions.Common.Ipp.IppAttributeNames.ConvertAttrNameToEnumVal(attrName);

                // A break inside any case leaves only the switch, not the loop. The collection
                // check after the switch still runs for every value.
                switch (attrNameVal)
                {
                    case IppAttributeNames.AttributeNames.PRINTER_URI_SUPPORTED:
                        {
                            // Stays empty for every value after the first, so appending it then
                            // changes nothing.
                            string strAttrName = string.Empty;

                            //For device having multiple end points, list of printer-uri is going to fetched
                            //Pick the first one in the list. Full XPS Printing capability can be given our to one of the IP
                            if (++printerUriSupported == 1)
                            {
                                // Example: a printer returning two URIs takes the counter to 1
                                // then 2. Only the first URI is written.
                                strAttrName += string.Format("<printer-uri syntax=\"uri\">{0}</printer-uri>", SecurityElement.Escape(valueElem.getStringValue()));
                            }
                            csXmlData += strAttrName;
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_NAME:
                        {
                            // NUL characters are stripped because XML 1.0 text cannot contain
                            // them.
                            attrValStr = valueElem.getStringValue().Replace("\0",string.Empty);
                            // SecurityElement.Escape turns <, >, &, " and ' into entities, so
                            // printer-supplied text cannot break the surrounding markup.
                            csXmlData += string.Format("<printer-name syntax=\"name\" xml:space=\"preserve\">{0}</printer-name>", SecurityElement.Escape(attrValStr));
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_LOCATION:
                        {
                            csXmlData += string.Format("<printer-location syntax=\"text\" xml:space=\"preserve\">{0}</printer-location>", SecurityElement.Escape(valueElem.getStringValue()));
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_MAKE_AND_MODEL:
                        {
                            csXmlData += string.Format("<printer-make-and-model syntax=\"text\" xml:space=\"preserve\">{0}</printer-make-and-model>", SecurityElement.Escape(valueElem.getStringValue()));
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_STATE:
                        {
                            // The enum is written as getStringValue returns it, with no mapping to
                            // a state keyword.
                            csXmlData += string.Format("<printer-state syntax=\"enum\">{0}</printer-state>", SecurityElement.Escape(valueElem.getStringValue()));
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_STATE_REASONS:
                        {
                            string strAttrName = string.Empty;

                            // The opening tag is added only on the first value the instance ever
                            // counts for this attribute.
                            if (++printerStateReasons == 1)
                            {
                                strAttrName = "<printer-state-reasons syntax=\"1setOf\">";
                            }

                            strAttrName += string.Format("<value syntax=\"keyword\">{0}</value>", SecurityElement.Escape(valueElem.getStringValue()));

                            // Example: with three reasons the counter goes 1, 2, 3. The first
                            // value adds the opening tag, and only the third matches noOfElements
                            // and closes the set.
                            if (printerStateReasons == noOfElements)
                            {
                                strAttrName += "</printer-state-reasons>";
                            }

                            csXmlData += strAttrName;

                            break;
                        }
                    case IppAttributeNames.AttributeNames.DOCUMENT_FORMAT_DEFAULT:
                        {
                            // document-format-default is written under the shorter element name
                            // document-format.
                            csXmlData += string.Format("<document-format syntax=\"mimeMediaType\">{0}</document-format>", SecurityElement.Escape(valueElem.getStringValue()));
                            break;
                        }
                    case IppAttributeNames.AttributeNames.COLOR_SUPPORTED:
                        {
                            // Only the exact lowercase string "true" sets the flag. Nothing in
                            // this class sets it back to false.
                            if (valueElem.getStringValue().Equals("true"))
                            {
                                isColorSupported = true;
                                // The marker cases below also read isColorSupported, so the
                                // four-value cap applies only if color-supported came before them.
                                colorantHousingObj.GetIsColorSupported(isColorSupported);
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_CURRENT_TIME:
                        {
                            //First check if the string has any '-' and datetime string can be different format
                            printerCurrentTime = valueElem.getStringValue().Trim();

                            // Split always returns at least one element, so this keeps the text
                            // before the first comma, or the whole value when it has no comma.
                            string[] strNewDateTime = printerCurrentTime.Split(',');
                            if(strNewDateTime!=null && strNewDateTime.Length !=0)
                            {
                                printerCurrentTime = strNewDateTime[0];
                            }

                            string[] formats = { "yyyy-MM-dd" };
                            DateTime endOfDateDT;
                            // TryParseExact needs that text to be exactly a yyyy-MM-dd date. A
                            // value whose first part also carries a time, or has no comma after
                            // the date, fails here, and nothing is written.
                            bool IsValidEndOfDate = DateTime.TryParseExact(printerCurrentTime,formats,CultureInfo.InvariantCulture,DateTimeStyles.None,out endOfDateDT);
                            if (!IsValidEndOfDate)
                            {
                                //if the string is not correct dont parse this..
                                break;
                            }

                            //Now parse the data to ISO8648 standard
                            printerCurrentTime = valueElem.getStringValue().Trim();
                            // Parse reads the whole value with the current culture. If it cannot
                            // be read, FormatException propagates out of
                            // CreateXmlPayloadFromIPPResponse.
                            DateTimeOffset dt = DateTimeOffset.Parse(printerCurrentTime, CultureInfo.CurrentCulture);

                            // The zzz specifier writes the offset as +HH:mm or -HH:mm, so the
                            // output always carries an explicit offset.
                            printerCurrentTime = dt.ToString("yyyy-MM-ddTHH:mm:sszzz");
                            csXmlData += string.Format("<printer-current-time syntax=\"dateTime\">{0}</printer-current-time>", printerCurrentTime);

                            // Called with the reformatted string, so the offset it extracts is in
                            // the +HH:mm form produced above.
                            setTimeZoneOffsetVal(printerCurrentTime);

                            //Set the Timezone offset value
                            printerAlertDesc.GetTimeZoneOffsetVal(timeZoneOffsetVal);
                            // The offset is passed to the alert helper here, and it can be
                            // replaced again by the printer-state-change-date-time case.
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_COL_READY:
                        {
                            // Runs once per media-col-ready value with the same result. Example:
                            // five ready collections set the cap to 5, and the nested media
                            // members are then read by the collection recursion below the switch.
                            mediaColReadyCount = noOfElements;
                            isMediaColReady = true;
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_SOURCE_FEED_DIRECTION:
                        {
                            //Make sure only media-col-ready entries are put inside the inputTray
                            if (mediaSrcFeedDirCount < mediaColReadyCount)
                            {
                                // get the attribute value

                                printerInputTray.AddSourceFeedDirectionList(valueElem.getStringValue());
                                // Counted only when stored, so the count can never exceed
                                // mediaColReadyCount.
                                mediaSrcFeedDirCount++;
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_SOURCE:
                        {
                            //Subscription - Print from USB Flash Drive
                            //Media type, Media Color & Media Source are the media attributes that have to come together, since they are mandatory attributes.
                            //Else assign default value
                            if (isMediaColReady)
                            {
                                // Unlike the type, color and feed-direction cases, this one is
                                // limited only by isMediaColReady. media-source values are stored
                                // until media-col-default clears the flag.
                                printerInputTray.AddMediaSourceList(valueElem.getStringValue());
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_TYPE:
                        {
                            //Make sure only media-col-ready entries are put inside the inputTray
                            if (mediaTypeCount < mediaColReadyCount)
                            {
                                // get the attribute value
                                printerInputTray.AddMediaTypeList(valueElem.getStringValue());
                                // Example: with mediaColReadyCount 3, the first three media-type
                                // values are stored and any later ones are ignored.
                                mediaTypeCount++;
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_COLOR:
                        {
                            //Make sure only media-col-ready entries are put inside the inputTray
                            if (mediaColorCount < mediaColReadyCount)
                            {
                                printerInputTray.AddMediaColorList(valueElem.getStringValue());
                                mediaColorCount++;
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MEDIA_COL_DEFAULT:
                        {
                            //Reset the variable here
                            isMediaColReady = false;
                            // After this, media-source values from the default collection and from
                            // later collections are no longer stored.
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MARKER_LEVELS:
                        {
                            if (isColorSupported)
                            {
                                // On a color device at most TONER_COLOR_COUNT (4) marker levels
                                // are stored. On a monochrome device every value is stored.
                                if (markerLevelCount < TONER_COLOR_COUNT)
                                {
                                    colorantHousingObj.AddMarkerLevelsList(valueElem.getStringValue());
                                }
                                else
                                {
                                    // This break leaves the switch before the increment and the
                                    // equality check. Values past the fourth neither change the
                                    // count nor trigger the XML.
                                    break;
                                }
                            }
                            else
                            {
                                colorantHousingObj.AddMarkerLevelsList(valueElem.getStringValue());
                            }

                            // Example: four levels, then four names, then four types arrive.
                            // Levels reach 4 with the others at 0, names reach 4 with types at 0,
                            // and only the fourth type makes all three counts 4. The XML is then
                            // written once.
                            markerLevelCount++;
                            if (markerLevelCount == markerTypeCount && markerLevelCount == markerNameCount)
                            {
                                // The type count is passed because it equals the other two at this
                                // point.
                                csXmlData += colorantHousingObj.ConstructColorantHousingColXmlTags(markerTypeCount);
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MARKER_NAMES:
                        {
                            if (isColorSupported)
                            {
                                // Same four-value cap as marker-levels, applied to marker names.
                                if (markerNameCount < TONER_COLOR_COUNT)
                                {
                                    colorantHousingObj.AddMarkerNamesList(valueElem.getStringValue());
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                colorantHousingObj.AddMarkerNamesList(valueElem.getStringValue());
                            }

                            // As with the other marker cases, the colorant XML can be emitted from
                            // whichever of the three attributes completes the set.
                            markerNameCount++;
                            if (markerLevelCount == markerTypeCount && markerLevelCount == markerNameCount)
                            {
                                csXmlData += colorantHousingObj.ConstructColorantHousingColXmlTags(markerTypeCount);
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.MARKER_TYPES:
                        {
                            if (isColorSupported)
                            {
                                // Same four-value cap as marker-levels, applied to marker types.
                                if (markerTypeCount < TONER_COLOR_COUNT)
                                {
                                    colorantHousingObj.AddMarkerTypesList(valueElem.getStringValue());
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                colorantHousingObj.AddMarkerTypesList(valueElem.getStringValue());
                            }

                            markerTypeCount++;
                            if (markerLevelCount == markerTypeCount && markerLevelCount == markerNameCount)
                            {
                                // Whichever of the three marker attributes arrives last emits the
                                // colorant XML.
                                csXmlData += colorantHousingObj.ConstructColorantHousingColXmlTags(markerTypeCount);
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_ALERT:
                        {
                            //The returned string can be pre-pendended with the string "printer-alert="
                            attrValStr = valueElem.getStringValue();
                            string printerAlert;
                            // Example: for a value written as printer-alert=code, the text after
                            // the first '=' is kept and trimmed. If the prefix is present but
                            // there is no '=', IndexOf gives -1 and Substring(0) keeps the whole
                            // value.
                            if (attrValStr.Contains("printer-alert"))
                            {
                                //Get the substring after the "="
                                attrIndex = attrValStr.IndexOf('=');
                                printerAlert = attrValStr.Substring(attrIndex + 1);
                                printerAlert = printerAlert.Trim();
                            }
                            else
                            {
                                printerAlert = attrValStr;
                            }

                            // An alert reading "none" is not stored or counted, so it cannot
                            // unbalance the alert and description counts.
                            if (!(printerAlert.Equals("none")))
                            {
                                printerAlertDesc.AddPrinterAlertList(printerAlert);
                                // Counted here, but the XML is emitted only from the description
                                // case.
                                alertDetailCount++;
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_ALERT_DESCRIPTION:
                        {
                            //The returned string can be pre-pendended with the string "printer-alert-description="
                            attrValStr = valueElem.getStringValue();
                            // This local shadows the printerAlertDesc field, which is why the
                            // field is reached through this below.
                            string printerAlertDesc;
                            if (attrValStr.Contains("printer-alert-description"))
                            {
                                //Get the substring after the "="
                                attrIndex = attrValStr.IndexOf('=');
                                // Same as printer-alert: the text after the first '=', or the
                                // whole value when there is none.
                                printerAlertDesc = attrValStr.Substring(attrIndex + 1);

                                //Remove the quotes around the description as well as other white-spaces
                                printerAlertDesc = printerAlertDesc.Replace(@"'", "").Trim();
                            }
                            else
                            {
                                printerAlertDesc = attrValStr;
                            }

                            // A description of "none" is skipped, matching the printer-alert case.
                            if (!(printerAlertDesc.Equals("none")))
                            {
                                this.printerAlertDesc.AddPrinterAlertDescList(printerAlertDesc);
                                alertDescCount++;

                                //Make sure only when the Alert Detail and Alert Desc count is equal 
                                //construct the Alert XML tags
                                if (alertDetailCount == alertDescCount)
                                {
                                    // Example: three alerts followed by three descriptions give
                                    // counts 3 and 1, 2, 3. The detailed XML is appended once,
                                    // when the third description makes both 3. The check runs only
                                    // here, so alerts must arrive before their descriptions.
                                    csXmlData += this.printerAlertDesc.ConstructPrinterAlertDetailedXmlTags(alertDescCount);
                                }
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_INPUT_TRAY:
                        {
                            //Printer Input-tray list starts from the second element
                            if (inputTrayCount == 0)
                            {
                                // The first value of printer-input-tray is never stored; storing
                                // starts with the second.
                                inputTrayCount++;
                                break;
                            }

                            //Add the Printer element to the object list
                            printerInputTray.AddPrinterMediaColList(valueElem.getStringValue());

                            inputTrayCount++;
                            // Example: four values give a count of 1 for the skipped first one,
                            // then 2, 3 and 4 for the three stored. At 4, which equals
                            // noOfElements, the tray XML is built from the three stored entries
                            // and the media lists gathered earlier.
                            if (inputTrayCount == noOfElements)
                            {
                                //The <input-tray> element List returns the first element to be default element
                                //That one has been skipped above
                                csXmlData += printerInputTray.ConstructPrinterInputTrayXmlTags();
                            }
                            break;
                        }
                    case IppAttributeNames.AttributeNames.PRINTER_STATE_CHANGE_DATE_TIME:
                        {
                            //First check if the string has any '-' and datetime string can be different format
                            printerCurrentTime = valueElem.getStringValue().Trim();

                            string[] printerStateChangeDateTime = printerCurrentTime.Split(',');
                            if (printerStateChangeDateTime != null && printerStateChangeDateTime.Length != 0)
                            {
                                // Same comma split and date-only check as printer-current-time.
                                printerCurrentTime = printerStateChangeDateTime[0];
                            }

                            string[] formats = { "yyyy-MM-dd" };
                            DateTime endOfDateDT;
                            bool IsValidEndOfDate = DateTime.TryParseExact(printerCurrentTime, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out endOfDateDT);
                            if (!IsValidEndOfDate)
                            {
                                //if the string is not correct dont parse this..
                                break;
                            }

                            // Unlike printer-current-time, nothing is written to the XML. The raw
                            // trimmed value, not a reformatted one, goes to setTimeZoneOffsetVal,
                            // and printerCurrentTime is overwritten.
                            printerCurrentTime = valueElem.getStringValue().Trim();
                            setTimeZoneOffsetVal(printerCurrentTime);

                            //Set the Timezone offset value
                            printerAlertDesc.GetTimeZoneOffsetVal(timeZoneOffsetVal);
                            // Whichever of the two date-time attributes is processed last sets the
                            // offset passed to the alert helper.
                            break;
                        }
                    //Ignore all the below cases to avoid tonns of logos
                    case IppAttributeNames.AttributeNames.ATTR_JOB_PRIORITY_DEFAULT:
                        // These attributes are listed only so they skip the default case's log
                        // message. Their collection values are still walked by the check after the
                        // switch.
                        break;
                    case IppAttributeNames.AttributeNames.ATTR_JOB_PRIORITY_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_HOLD_UNTIL_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_HOLD_UNTIL_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_SHEETS_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_SHEETS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MULTIPLE_DOCUMENT_HANDLING_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.MULTIPLE_DOCUMENT_HANDLING_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.COPIES_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.COPIES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.FINISHINGS_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.FINISHINGS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PAGE_RANGES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.SIDES_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.SIDES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.ORIENTATION_REQUESTED_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.ORIENTATION_REQUESTED_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_READY:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_RESOLUTION_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_RESOLUTION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_QUALITY_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_QUALITY_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_CREATION_ATTRIBUTES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.URI_SECURITY_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_INFO:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_MORE_INFO:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_MORE_INFO_MANUFACTURER:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_STATE_MESSAGE:
                        break;
                    case IppAttributeNames.AttributeNames.OPERATIONS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.CHARSET_CONFIGURED:
                        break;
                    case IppAttributeNames.AttributeNames.CHARSET_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.NATURAL_LANGUAGE_CONFIGURED:
                        break;
                    case IppAttributeNames.AttributeNames.GENERATED_NATURAL_LANGUAGE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.DOCUMENT_FORMAT_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_IS_ACCEPTING_JOBS:
                        break;
                    case IppAttributeNames.AttributeNames.QUEUED_JOB_COUNT:
                        break;
                    case IppAttributeNames.AttributeNames.PDL_OVERRIDE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_UP_TIME:
                        break;
                    case IppAttributeNames.AttributeNames.MULTIPLE_OPERATION_TIME_OUT:
                        break;
                    case IppAttributeNames.AttributeNames.COMPRESSION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_K_OCTETS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JPEG_K_OCTETS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PDF_K_OCTETS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.IPP_VERSIONS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PAGES_PER_MINUTE:
                        break;
                    case IppAttributeNames.AttributeNames.PAGES_PER_MINUTE_COLOR:
                        break;
                    case IppAttributeNames.AttributeNames.MULTIPLE_DOCUMENT_JOBS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.URI_AUTHENTICATION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.OUTPUT_BIN_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.OUTPUT_BIN_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SIZE:
                        break;
                    case IppAttributeNames.AttributeNames.X_DIMENSION:
                        break;
                    case IppAttributeNames.AttributeNames.Y_DIMENSION:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SOURCE_PROPERTIES:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SOURCE_FEED_ORIENTATION:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_LEFT_MARGIN:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_RIGHT_MARGIN:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_TOP_MARGIN:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_BOTTOM_MARGIN:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_COL_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SIZE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.OUTPUT_MODE_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.OUTPUT_MODE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_COLOR_MODE_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_COLOR_MODE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_PASSWORD_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_PASSWORD_ENCRYPTION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.DOCUMENT_FORMAT_PREFERRED:
                        break;
                    case IppAttributeNames.AttributeNames.JPEG_X_DIMENSION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JPEG_Y_DIMENSION_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.LANDSCAPE_ORIENTATION_REQUESTED_PREFERRED:
                        break;
                    case IppAttributeNames.AttributeNames.MARKER_COLORS:
                        break;
                    case IppAttributeNames.AttributeNames.MARKER_HIGH_LEVELS:
                        break;
                    case IppAttributeNames.AttributeNames.MARKER_LOW_LEVELS:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_BOTTOM_MARGIN_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_LEFT_MARGIN_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_RIGHT_MARGIN_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_SOURCE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_TOP_MARGIN_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.MEDIA_TYPE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PDF_VERSIONS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_ICONS:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_SUPPLY_INFO_URI:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_UUID:
                        break;
                    case IppAttributeNames.AttributeNames.URF_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_DEVICE_ID:
                        break;
                    case IppAttributeNames.AttributeNames.OVERRIDES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_STATE_CHANGE_TIME:
                        break;
                    case IppAttributeNames.AttributeNames.WHICH_JOBS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_DNS_SD_NAME:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_KIND:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_FIRMWARE_NAME:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_FIRMWARE_STRING_VERSION:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_FIRMWARE_VERSION:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_GEO_LOCATION:
                        break;
                    case IppAttributeNames.AttributeNames.IDENTIFY_ACTIONS_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.IDENTIFY_ACTIONS_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.IPP_FEATURES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_SCALING_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_SCALING_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_CONTENT_OPTIMIZE_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINT_CONTENT_OPTIMIZE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_MANDATORY_JOB_ATTRIBUTES:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ACCOUNT_ID_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ACCOUNT_ID_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ACCOUNTING_USER_ID_DEFAULT:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_ACCOUNTING_USER_ID_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_CHARGE_INFO:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_CHARGE_INFO_URI:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_OUTPUT_TRAY:
                        break;
                    case IppAttributeNames.AttributeNames.MULTIPLE_OPERATION_TIME_OUT_ACTION:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_CONFIG_CHANGE_DATE_TIME:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_CONFIG_CHANGE_TIME:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_ORGANIZATION:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_ORGANIZATIONAL_UNIT:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_GET_ATTRIBUTES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.AUTH_INFO_REQUIRED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_AUTHORIZATION_URI_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_FINISHER:
                        break;
                    case IppAttributeNames.AttributeNames.PRINTER_FINISHER_DESCRIPTION:
                        break;
                    case IppAttributeNames.AttributeNames.FINISHINGS_COL_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JPEG_FEATURES_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_PASSWORD_LENGTH_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_PASSWORD_REPERTOIRE_SUPPORTED:
                        break;
                    case IppAttributeNames.AttributeNames.JOB_PASSWORD_REPERTOIRE_CONFIGURED:
                        break;
                    default:
                        {
                            // Anything that no case above matches is logged with its syntax and
                            // value and otherwise ignored.
                            string strBuffer = string.Format("The attribute \"{0}\" not found in AttributeNames enum list. Syntax = {1}, Val = {2}", attrName, valueElem.Syntax.Name, valueElem.getStringValue());
                            Logging.Log3(strBuffer);
                            break;
                        }
                }

                // For collection values the nested group is read with this same method pair.
                // Member attributes therefore hit the same switch and share all counters, while
                // noOfElements in that nested call is the member's own count.
                if (valueElem.Syntax.equals(IppSyntax.COLLECTION))
                {
                    // The cast relies on every value with COLLECTION syntax being an
                    // iCollectionValue.
                    iAttributeGroup collGrp = ((iCollectionValue)valueElem).AttributeGroup;
                    readAttributeGroup(collGrp);
                }
            }
        }

        /// <summary>
        /// Called to set the TimeZone offset value
        /// </summary>
        private void setTimeZoneOffsetVal(string currentTime)
        {
            try
            {
                // Example: for a string ending in +05:30 with no other '+', Split gives two parts
                // and the field becomes +05:30. A negative offset such as -06:00 has no '+', so
                // the length is 1 and the field keeps its previous value.
                string[] tokens = currentTime.Split('+');
                if (tokens != null && tokens.Length == 2)
                {
                    // The second token is everything after the '+'. For the strings built by
                    // printer-current-time that is the HH:mm offset.
                    timeZoneOffsetVal = tokens[1];

                    //Add the '+' in front of the time zone offest
                    timeZoneOffsetVal = "+" + timeZoneOffsetVal;
                }
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, as in CreateXmlPayloadFromIPPResponse.
                throw;
            }
        }
    }
}
