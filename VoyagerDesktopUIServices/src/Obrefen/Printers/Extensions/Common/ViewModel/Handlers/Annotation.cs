/*
 * Presents a print feature's annotation collection as data for a WPF view. It reads the header
 * values, the list of annotation elements and each element's settings from the data model through
 * feature managers. Annotation owns one AnnotationHeader and an ObservableCollection of
 * AnnotationElement, and rebuilds both from the data model on each refresh. Each element is
 * located by its index in the annotation list, and its display properties turn stored option
 * values into localized labels, image paths and formatted text. For a time stamp annotation, the
 * element's Text is replaced by the current time, formatted to the stored date, time and hour
 * options.
 */
using System.Collections.ObjectModel;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using CoreInterop;
using System;
using System.Windows.Media;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// Keeps the header and the element list for one annotation collection feature, and unspecifies
    /// that feature once its element list has been emptied.
    /// </summary>
    public class Annotation
    {
        public Annotation(IUIServices uiServices, IDataModelManager dataModelManager, FeatureEnum annotationCollection)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _annotationCollection = annotationCollection;
            _Header = new AnnotationHeader(dataModelManager, annotationCollection);
            _AnnotationElementCol = new ObservableCollection<AnnotationElement>();

            // The header constructor has already refreshed itself, so only the element list is
            // built here.
            RefreshAnnotation(true);
        }

        public FeatureEnum GetAnnotationCollectionEnum()
        {
            return _annotationCollection;
        }

        /// <summary>
        /// The collection counts as active only while its top-level feature is specified in the
        /// data model.
        /// </summary>
        public bool IsAnnotationActive()
        {
            return _dataModelManager.GetDataModelFeatureServices().IsSpecified(new FeatureIdentifierClr(_annotationCollection));
        }

        /// <summary>
        /// Rebuilds the element list from scratch on every call, so elements held by earlier
        /// callers are dropped rather than updated.
        /// </summary>
        public void RefreshAnnotation(bool bSkipHeaderRefresh = false)
        {
            if (!bSkipHeaderRefresh)
            {
                _Header.RefreshAnnotationHeader(_dataModelManager);
            }

            if (IsAnnotationActive())
            {
                uint numAnnotations;
                // Identifies the annotation list under this collection; its item count decides how
                // many elements are built.
                FeatureIdentifierClr annoList = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST);
                // Calculate number of supported elements using list of values.
                using (ListOfValuesRefClr listOfValues = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoList) as ListOfValuesRefClr)
                {
                    numAnnotations = listOfValues.GetNumberOfListOfValuesItems();
                }

                // Do not populate the collection if no supported elements found.
                _AnnotationElementCol.Clear();
                // Element indices run from 0 to numAnnotations - 1; for a count of 3 the list gets
                // elements 0, 1 and 2.
                if (numAnnotations > 0)
                {
                    // Records that the list has held elements, so a later refresh that finds it
                    // empty unspecifies the collection.
                    bJustInitialized = false;
                    for (uint ui = 0; ui < numAnnotations; ui++)
                    {
                        // Each element reads its own settings through the list identifier with
                        // index ui.
                        AnnotationElement newElement = new AnnotationElement(_uiServices, _dataModelManager, _annotationCollection, ui);
                        _AnnotationElementCol.Add(newElement);
                    }
                }
                else
                {
                    // A collection that has only just become active with an empty list stays
                    // specified. Only one that had elements before is unspecified. For example, 2
                    // items followed by an empty refresh clears the flag once, and then the flag
                    // is reset to true.
                    if (!bJustInitialized)
                    {
                        // Turning the collection feature off here makes IsAnnotationActive false
                        // on the next refresh, which takes the branch below.
                        _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection), false);
                        bJustInitialized = true;
                    }                        
                }
            }
            else
            {
                // An inactive collection shows no elements and re-arms the flag, so reactivating
                // it with an empty list does not unspecify it at once.
                _AnnotationElementCol.Clear();
                bJustInitialized = true;
            }
        }

        public AnnotationHeader GetAnnotationHeader()
        {
            return _Header;
        }

        public ObservableCollection<AnnotationElement> GetAnnotationElementCol()
        {
            return _AnnotationElementCol;
        }

        IUIServices _uiServices;
        IDataModelManager _dataModelManager;
        FeatureEnum _annotationCollection;            
        AnnotationHeader _Header;
        ObservableCollection<AnnotationElement> _AnnotationElementCol;
        /// <summary>
        /// True until a refresh finds at least one element, and set back to true after unspecifying
        /// or while inactive.
        /// </summary>
        bool bJustInitialized = true;
    }

    /// <summary>
    /// Holds the collection's version string and the display names of the supported annotation
    /// store options.
    /// </summary>
    public class AnnotationHeader
    {
        public AnnotationHeader(IDataModelManager dataModelManager, FeatureEnum annotationCollection)
        {
            _annotationCollection = annotationCollection;
            _AnnotationStoreCol = new ObservableCollection<string>();

            // Fills both values at once, so a new header can be read without a separate refresh
            // call.
            RefreshAnnotationHeader(dataModelManager);
        }

        public string AnnotationVersion { get; set; }

        public ObservableCollection<string> GetAnnotationStoreCol()
        {
            return _AnnotationStoreCol;
        }

        public void RefreshAnnotationHeader(IDataModelManager dataModelManager)
        {
            // Update AnnotationVersion
            FeatureIdentifierClr annoVersion = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONVERSION);
            // Read straight from the string feature's current value; the header keeps no data
            // source of its own.
            AnnotationVersion = dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(annoVersion).GetCurrentValue();

            // Update AnntationStoreCol
            List<ValueEnum> supportedAnnotationStore;
            FeatureIdentifierClr annoStoreIdent = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONSTORE);
            // The feature reference is released by the using block, so only the copied list of
            // supported values is used after it.
            using (OptionFeatureRefClr ann = dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(annoStoreIdent) as OptionFeatureRefClr)
            {
                supportedAnnotationStore = ann.GetSupportedOptionValues();
            }
            _AnnotationStoreCol.Clear();
            if (supportedAnnotationStore.Count > 0)
            {
                for (int i = 0; i < supportedAnnotationStore.Count; i++)
                {
                    // Invalid entries are skipped, so the store list can be shorter than the
                    // supported list.
                    if (supportedAnnotationStore[i] != ValueEnum.EXT_VALUE_INVALID)
                    {
                        string displayString = dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(annoStoreIdent).GetDisplayStringForValue(supportedAnnotationStore[i]);
                        _AnnotationStoreCol.Add(displayString);
                    }
                }
            }
        }

        ObservableCollection<string> _AnnotationStoreCol;
        FeatureEnum _annotationCollection;
    }

    /// <summary>
    /// Holds one annotation's settings, read either from the live data model or from a summary data
    /// source, and adds display values for the view.
    /// </summary>
    public class AnnotationElement
    {
        /// <summary>
        /// With no data source the element reads current values from the data model; Annotation
        /// always builds elements this way.
        /// </summary>
        public AnnotationElement(IUIServices uiServices, IDataModelManager dataModelManager, FeatureEnum annotationCollection, uint annotationElementIndex, ISummaryDataSource dataSource = null)
        {
            _uiServices = uiServices;
            _annotationCollection = annotationCollection;
            _dataSource = dataSource;

            RefreshAnnotationElement(dataModelManager, annotationElementIndex);
        }

        public ValueEnum AnnotationType { get; set; }

        public int XPosition { get; set; }

        public int YPosition { get; set; }
        
        public int XPositionInches { get; set; }

        public int YPositionInches { get; set; }

        public int Justify { get; set; }

        public ValueEnum TimeStampFormat { get; set; }
        
        public ValueEnum TimeStampFormatDate { get; set; }

        public ValueEnum TimeStampFormatTime { get; set; }

        public ValueEnum TimeStampFormatHour { get; set; }

        public string Text { get; set; }

        public int PictureScale { get; set; }
        
        public int PictureBrightness { get; set; }

        public int Angle { get; set; }

        public string RGB { get; set; }

        public string FontFamily { get; set; }
        
        public int FontSize { get; set; }

        public int FontCharSet { get; set; }
        
        public ValueEnum DrawMode { get; set; }

        public int BlendTransparency { get; set; }
        
        public ValueEnum OnPages { get; set; }

        public ValueEnum Imposition { get; set; }

        #region Display Conversion

        /// <summary>
        /// Any type other than the four checked first is labelled as a comment; every label ends
        /// with ": ".
        /// </summary>
        public string TypeDisplay
        {
            get
            {
                if (AnnotationType == ValueEnum.ANNO_EV_BATESSTAMP)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_BATES_STAMP") + ": ";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_PAGENUMBERS)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PAGE_NUMBERS") + ": ";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_TIMESTAMP)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TIME_STAMP") + ": ";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_PICTURE)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGE") + ": ";
                }
                else
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_COMMENT") + ": ";
                }
               
            }
        }

        /// <summary>
        /// the font family name
        /// </summary>
        public FontFamily TextFontFamily
        {
            get
            {
                FontFamily textFontFamily = null;
                // Only comment and time stamp annotations get a font. Other types, and any font
                // name that the FontFamily constructor rejects, give null.
                if (AnnotationType == ValueEnum.ANNO_EV_COMMENT || AnnotationType == ValueEnum.ANNO_EV_TIMESTAMP)
                {
                    try
                    {
                        textFontFamily = new System.Windows.Media.FontFamily(FontFamily);
                    }
                    catch
                    {
                        // If failed to load the font family, ignore it.
                    }
                }
                return textFontFamily;
            }
        }

        /// <summary>
        /// the whole text edit block's value display
        /// </summary>
        public string TextDisplay
        {
            get
            {
                // For Image annotation, only show the base file name for display.
                if (this.AnnotationType == ValueEnum.ANNO_EV_PICTURE)
                {
                    // Everything after the last backslash is kept: "C:\img\logo.png" has its last
                    // backslash at 6, so Remove(0, 7) leaves "logo.png". With no backslash i is
                    // -1, Remove(0, 0) is used and the whole text is kept.
                    int i = this.Text.LastIndexOf('\\');
                    if (i < this.Text.Length)
                    {
                        return this.Text.Remove(0, i + 1);
                    }
                }

                return this.Text;
            }
        }

        /// <summary>
        /// the image related to the annotation type
        /// </summary>
        public string ImageDisplay
        {
            get
            {
                if (AnnotationType == ValueEnum.ANNO_EV_BATESSTAMP)
                {
                    return "..\\..\\images\\3DocOpt_Annotations_BatesStamp.png";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_PAGENUMBERS)
                {
                    return "..\\..\\images\\3DocOpt_Annotations_PageNumbers.png";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_TIMESTAMP)
                {
                    return "..\\..\\images\\Annotations_24_TimeStamp.png";
                }
                else if (AnnotationType == ValueEnum.ANNO_EV_PICTURE)
                {
                    return "..\\..\\images\\Annotations_24_Image.png";
                }
                else
                {
                    return "..\\..\\images\\Annotations_24_Comment.png";
                }
            }
        }

        public string DrawModeDisplay
        {
            get
            {
                // Any draw mode other than foreground is shown as background.
                if (DrawMode == ValueEnum.ANNO_EV_FOREGROUND)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_ANNOTATION_FOREGROUND");
                }
                else
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_ANNOTATION_BACKGROUND");
                }
            }
        }

        public string OnPagesDisplay
        {
            get
            {
                // Any value other than all pages is shown as first page only.
                if (OnPages == ValueEnum.ANNO_EV_ALLPAGES)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_ANNOTATION_ALL_PAGES");
                }
                else
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINT_ON_FIRST_PAGE_ONLY");
                }
            }
        }

        #endregion Display Conversion

        /// <summary>
        /// A function to show detail summery in one annotation element
        /// </summary>
        /// <returns>the summery string</returns>
        public string GetElementDetailSummery()
        {
            return "GetElementDetailSummery";
        }

        /// <summary>
        /// Reads every setting for the element at the given index, then rebuilds Text for time
        /// stamps. The helper getters decide between the data model and the data source.
        /// </summary>
        public void RefreshAnnotationElement(IDataModelManager dataModelManager, uint annotationElementIndex)
        {
            AnnotationType = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_ANNOTATIONTYPE), dataModelManager);
            XPosition = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_XPOSITION), dataModelManager);
            YPosition = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_YPOSITION), dataModelManager);
            XPositionInches = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_XPOSITION_INCHES), dataModelManager);
            YPositionInches = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_YPOSITION_INCHES), dataModelManager);
            TimeStampFormat = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_TIMESTAMPFORMAT), dataModelManager);
            TimeStampFormatDate = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_DATE), dataModelManager);
            TimeStampFormatTime = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_TIME), dataModelManager);
            TimeStampFormatHour = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_HOUR), dataModelManager);
            Text = GetStringValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_TEXT), dataModelManager);
            PictureScale = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_PICTURESCALE), dataModelManager);
            PictureBrightness = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_PICTUREBRIGHTNESS), dataModelManager);
            Angle = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_ANGLE), dataModelManager);
            Justify = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_JUSTIFY), dataModelManager);
            RGB = GetStringValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_RGB), dataModelManager);
            FontFamily = GetStringValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_FONTFAMILY), dataModelManager);
            FontSize = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_FONTSIZE), dataModelManager);
            FontCharSet = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_FONTCHARSET), dataModelManager);
            DrawMode = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_DRAWMODE), dataModelManager);
            BlendTransparency = GetIntegerValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_BLENDTRANSPARENCY), dataModelManager);
            // The pages setting is read only for this collection; for other collections OnPages
            // keeps the value it already had.
            if (_annotationCollection == FeatureEnum.JT_FT_ANNOTATION)
            {
                OnPages = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_ONPAGES), dataModelManager);
            }
            Imposition = GetOptionValue(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANNO_FT_ANNOTATIONLIST, annotationElementIndex, FeatureEnum.ANNO_FT_IMPOSITION), dataModelManager);

            #region time stamp
            // Text is rebuilt only when all four format options are valid; otherwise it keeps the
            // string read from the data model.
            if (AnnotationType == ValueEnum.ANNO_EV_TIMESTAMP && TimeStampFormat != ValueEnum.EXT_VALUE_INVALID && TimeStampFormatDate != ValueEnum.EXT_VALUE_INVALID && TimeStampFormatTime != ValueEnum.EXT_VALUE_INVALID && TimeStampFormatHour != ValueEnum.EXT_VALUE_INVALID)
            {
                DateTime date = System.DateTime.Now;
                string sDisplayTime = "";
                string sDisplayTimeExtra = "";
                string strDatePart = "";
                string strTimePart = "";

                // An unmatched date option leaves the date part empty, so it drops out of the
                // pattern.
                switch (TimeStampFormatDate)
                {
                    case ValueEnum.ANNO_EV_MMDDYY:
                        strDatePart = "M/d/yyyy";
                        break;
                    case ValueEnum.ANNO_EV_DDMMYY:
                        strDatePart = "d/M/yyyy";
                        break;
                    case ValueEnum.ANNO_EV_YYMMDD:
                        strDatePart = "yyyy/M/d";
                        break;
                }

                switch (TimeStampFormatTime)
                {
                    case ValueEnum.ANNO_EV_LOCAL:
                        if (TimeStampFormatHour == ValueEnum.ANNO_EV_12_HRS)
                        {
                            strTimePart = "h:mm:ss tt";
                        }
                        else
                        {
                            strTimePart = "H:mm:ss";
                        }
                        break;
                    case ValueEnum.ANNO_EV_LOCALWITHGMT:
                        // The zone name follows whether daylight saving is in effect at the moment
                        // of the refresh, not at the stamped time.
                        if (System.TimeZoneInfo.Local.IsDaylightSavingTime(System.DateTime.UtcNow)==true)
                        {
                            sDisplayTimeExtra = " " + System.TimeZoneInfo.Local.DaylightName;
                        }
                        else
                        {
                            sDisplayTimeExtra = " " + System.TimeZoneInfo.Local.StandardName;
                        }
                        if (TimeStampFormatHour == ValueEnum.ANNO_EV_12_HRS)
                        {
                            strTimePart = "h:mm:ss tt";
                        }
                        else
                        {
                            strTimePart = "H:mm:ss";
                        }
                        break;
                }

                // Builds a custom DateTime pattern from the parts. Invariant culture makes "/" a
                // literal slash and "tt" give AM or PM; "ddd" adds an abbreviated day name. An
                // unmatched format leaves sDisplayTime empty.
                switch (TimeStampFormat)
                {
                    case ValueEnum.ANNO_EV_DATE_TIME:
                        // With the 12-hour local option and the time only format, 14:05:09 becomes
                        // "2:05:09 PM".
                        sDisplayTime = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:" + strDatePart + " " + strTimePart + "}", date);
                        break;
                    case ValueEnum.ANNO_EV_DATE:
                        sDisplayTime = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:" + strDatePart + "}", date);
                        // Date-only formats show no time, so the zone suffix is dropped.
                        sDisplayTimeExtra = "";
                        break;
                    case ValueEnum.ANNO_EV_TIME:
                        sDisplayTime = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:" + strTimePart + "}", date);
                        break;
                    case ValueEnum.ANNO_EV_FULL_TIME:
                        sDisplayTime = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:ddd " + strDatePart + " " + strTimePart + "}", date);
                        break;
                    case ValueEnum.ANNO_EV_FULL_DATE:
                        sDisplayTime = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:ddd " + strDatePart + "}", date);
                        sDisplayTimeExtra = "";
                        break;
                }
                // The stamp is taken when the element is refreshed, so it does not advance until
                // the next refresh.
                Text = sDisplayTime + sDisplayTimeExtra;
            }
            #endregion time stamp

        }

        /// <summary>
        /// Each of the three getters reads the data source when one was given, and the matching
        /// feature manager's current value when not.
        /// </summary>
        private ValueEnum GetOptionValue(FeatureIdentifierClr feature, IDataModelManager dataModelManager)
        {
            if (_dataSource == null)
            {
                return dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(feature).GetCurrentValue();
            }
            else
            {
                return _dataSource.GetOptionValue(feature);
            }
        }

        private int GetIntegerValue(FeatureIdentifierClr feature, IDataModelManager dataModelManager)
        {
            if (_dataSource == null)
            {
                return dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(feature).GetCurrentValue();
            }
            else
            {
                return _dataSource.GetIntegerValue(feature);
            }
        }

        private string GetStringValue(FeatureIdentifierClr feature, IDataModelManager dataModelManager)
        {
            if (_dataSource == null)
            {
                return dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(feature).GetCurrentValue();
            }
            else
            {
                return _dataSource.GetStringValue(feature);
            }
        }

        IUIServices _uiServices;
        ISummaryDataSource _dataSource;
        FeatureEnum _annotationCollection;
    }
}
