/*
 * Drives the annotation dialogs of the print settings UI. The constructor subscribes this handler
 * to ten dialog ids, and the dialog manager then calls back into the IVDDialogListener methods
 * when each dialog opens, is accepted, is cancelled or closes. NewAnnotationElement and
 * EditAnnotationElement open a transaction, point _annotationElementCurrentIndex at one element,
 * preset its type features and open the dialog. The callbacks then read and write that element's
 * features through identifiers built from _annotationCollection and that index. Store entries are
 * saved, renamed, loaded and deleted through annotation services, using indices set from the list
 * UI. Justification and unit conversion require GetPreviewConversions to have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using VoyagerDesktopUIServices.Utility;
using VoyagerDesktopUIServices.View;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using Font = System.Drawing.Font;
using VoyagerDesktopUIServices.TextResources;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Model;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class AnnotationHandler : AnnotationsHandlerBase, IVDDialogListener
    {
        /// <summary>
        /// Property bag handed in by the constructor. It is only used here to build the name
        /// accelerator utility on first use.
        /// </summary>
        private IPrinterPropertyBag _userProperties;
        /// <summary>
        /// Stays null until GetNameAcceleratorUtility creates it. Always read it through that
        /// method, not directly.
        /// </summary>
        private NameAcceleratorUtility _nameAcceleratorUtility;
        /// <summary>
        /// Position in the annotation store collection of the entry chosen for loading. The open
        /// dialog's OK branch reads it, SetSelectedAnnotation writes it, and DeleteAnnotation
        /// lowers it so it keeps pointing at the same entry after an earlier entry is removed.
        /// </summary>
        private UInt32 _annotationStoreCurrentIndex = 0;
        /// <summary>
        /// Index of the element clicked from the 
        /// annotationStoreCol.
        /// </summary>
        private int _annotationStoreListButtonClickedIndex = 0;

        /// <summary>
        /// Created by GetPreviewConversions and replaced on each call. The relative-to-inch
        /// converters and the four justify-button methods dereference it, so GetPreviewConversions
        /// must run before any of them.
        /// </summary>
        private AnnotationPreviewConversions _previewConversions = null;
        /// <summary>
        /// CanDisplayString uses this to get a display device context with no printer driver
        /// involved. IntPtr.Zero is passed for the device mode.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr CreateDC(string lpszDriver,
           string lpszDeviceName, string lpszOutput, IntPtr devMode);

        /// <summary>
        /// Releases the device context that CanDisplayString creates.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        static extern bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// Releases the HFONT that CanDisplayString gets from Font.ToHfont.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Selects the test font into the display context, so that glyph lookups use that font.
        /// </summary>
        [DllImport("Gdi32.dll")]
        static extern IntPtr SelectObject([In] IntPtr hdc, [In] IntPtr hgdiobj);

        /// <summary>
        /// Fills pgi with one glyph index for each of the c UTF-16 characters of lpstr, looked up
        /// in the font selected into hdc.
        /// </summary>
        [DllImport("Gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetGlyphIndices(IntPtr hdc,
        [MarshalAs(UnmanagedType.LPWStr)] string lpstr, int c,
        [Out] short[] pgi, int fl);

        /// <summary>
        /// Names of the installed font families, filled and sorted by IntegrateSourceData. The
        /// comment and time-stamp OK handler walks this list in order when the element's own font
        /// cannot render its text.
        /// </summary>
        private List<string> _sortedFontList = new List<string>();

        /// <summary>
        /// The dialog ids registered below must match the strings tested in the listener methods
        /// further down. A dialog missing from this list never reaches those callbacks.
        /// </summary>
        public AnnotationHandler(IDataModelManager dataModelManager, VoyagerDesktopUIServices.ViewModel.UIServices uiServices, IPrinterPropertyBag userProperties)
            : base(dataModelManager, uiServices)
        {
            _userProperties = userProperties;

            _uiServices.GetDialogManager().AddDialogListener("annotation-comment-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-time-stamp-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-bates-stamp-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-picture-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-line-numbers-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("win32-file-browser", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-font-selection-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-store-open-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-store-save-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("annotation-store-rename-dialog", this);
        }

        /// <summary>
        /// Lazy getter. The utility is built on first call from _uiServices and _userProperties,
        /// and the same instance is returned on every later call.
        /// </summary>
        private NameAcceleratorUtility GetNameAcceleratorUtility()
        {
            if (_nameAcceleratorUtility == null)
            {
                _nameAcceleratorUtility = new NameAcceleratorUtility(_uiServices, _userProperties);
            }
            return _nameAcceleratorUtility;
        }

        /// <summary>
        /// Handles a change of the font-list option while the font selection dialog is open. It is
        /// attached in AdjustDialogDataPriorToOpening and detached on OK or cancel. It copies the
        /// chosen font's display string into the current element's font family, then derives that
        /// font's character set and stores it too.
        /// </summary>
        private void FontList_CurrentValueChanged(object sender, EventArgs e)
        {
            ValueEnum val = _privateFontListFeatureManager.GetCurrentValue();
            string fontFamily;

            // Like every per-element feature in this class, this one is addressed by
            // _annotationCollection, the ANN_ANNOTATION list and _annotationElementCurrentIndex.
            // The index must already point at the element being edited.
            IStringFeatureManager fontFamilyFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex, FeatureEnum.ANN_FONTFAMILY));
            if (fontFamilyFeature != null && fontFamilyFeature.IsSupported())
            {
                // The option's display string is the family name, because IntegrateSourceData
                // built each option from a family name.
                fontFamily = _privateFontListFeatureManager.GetDisplayStringForValue(val);
                fontFamilyFeature.SetCurrentValue(fontFamily);

                // The charset is only updated when the family feature exists. A missing charset
                // feature leaves the family set and the charset untouched.
                IIntegerFeatureManager fontCharsetFeature = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex, FeatureEnum.ANN_FONTCHARSET));
                if (fontCharsetFeature != null && fontCharsetFeature.IsSupported())
                {
                    // System.Drawing.FontFamily throws when the name is not an installed family.
                    // Any exception is swallowed here, so the family stays written while the
                    // charset keeps its previous value.
                    try
                    {
                        // get font family object
                        System.Drawing.FontFamily oFontFamily = new System.Drawing.FontFamily(fontFamily);
                        // get a font object from the font family object
                        Font oFont = new System.Drawing.Font(oFontFamily, 72);


                        // ToLogFont writes into the object passed to it. The LOGFONT instance must
                        // therefore exist before the call.
                        LOGFONT oLogFont = new LOGFONT();
                        // fill the LOGFONT structure form the ogFont object
                        oFont.ToLogFont(oLogFont);
                        // The charset comes from the LOGFONT that GDI+ produced for this family,
                        // not from anything the user picked.
                        fontCharsetFeature.SetCurrentValue(oLogFont.lfCharSet);
                    }
                    catch
                    {

                    }

                }
            }
        }



        /// <summary>
        /// All three channel handlers call the same method, so changing any one channel rewrites
        /// the whole colour string from the current values of all three.
        /// </summary>
        private void PrivateRed_PropertyChanged(object sender, EventArgs e)
        {
            SetRgbStringInAnnotation();
        }
        private void PrivateGreen_PropertyChanged(object sender, EventArgs e)
        {
            SetRgbStringInAnnotation();
        }

        private void PrivateBlue_PropertyChanged(object sender, EventArgs e)
        {
            SetRgbStringInAnnotation();
        }

        /// <summary>
        /// Builds the colour string as "#" followed by two uppercase hex digits per channel, in
        /// red, green, blue order. For example, 255, 165 and 0 become "#FFA500", which
        /// GetAnnotationColor later shows by its orange name.
        /// </summary>
        private void SetRgbStringInAnnotation()
        {
            IStringFeatureManager annotationRgbStringFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex, FeatureEnum.ANN_RGB));
            if (annotationRgbStringFeature != null && annotationRgbStringFeature.IsSupported())
            {
                // The "X2" format pads single-digit values, so 11 becomes "0B". The result is then
                // the seven characters that HexColorToBrush requires.
                string rgb = "#" + _privateRedFeatureManager.GetCurrentValue().ToString("X2") + _privateGreenFeatureManager.GetCurrentValue().ToString("X2") + _privateBlueFeatureManager.GetCurrentValue().ToString("X2");
                annotationRgbStringFeature.SetCurrentValue(rgb);
            }
        }

        /// <summary>
        /// Parses a "#RRGGBB" string into a WPF brush. Only the length is checked: any string that
        /// is not exactly seven characters gives white. A seven-character string with non-hex
        /// digits makes Convert.ToByte throw a FormatException to the caller.
        /// </summary>
        private SolidColorBrush HexColorToBrush(string sRgb)
        {
            // A null argument would throw here, because Length is read without a null check.
            if (sRgb.Length != 7)
            {
                // bad color format, set to white
                return new SolidColorBrush(Colors.White);
            }

            // The first character is skipped whatever it is. For "#4B0082", r is 0x4B (75), g is 0
            // and b is 0x82 (130).
            System.Byte r = System.Convert.ToByte(sRgb.Substring(1, 2), 16);
            System.Byte g = System.Convert.ToByte(sRgb.Substring(3, 2), 16);
            System.Byte b = System.Convert.ToByte(sRgb.Substring(5, 2), 16);

            System.Windows.Media.SolidColorBrush brush = new SolidColorBrush(Color.FromRgb(r, g, b));
            return brush;
        }

        /// <summary>
        /// Returns true when the font has a glyph for every UTF-16 character of text. It returns
        /// false on the first missing glyph or on any exception, such as an unknown font name. An
        /// empty text, or a failed CreateDC, skips the glyph check and returns true.
        /// </summary>
        public static bool CanDisplayString(string fontName, string text)
        {
            try
            {
                // creates a DC in the video driver screen for the purpose 
                // of determining the HFONT support of the provided text
                // by employing a NULL argument to CreateDC, we avoid use
                // of any particular printer driver.
                IntPtr hdc = CreateDC("DISPLAY", null,
                        null, IntPtr.Zero);
                // When no display context is available, nothing is checked and the method falls
                // through to return true.
                if (hdc != IntPtr.Zero)
                {
                    // initially use an arbitrary size font as the base
                    // font the user set font will be the user size.
                    System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(fontName);
                    using (System.Drawing.Font font = new System.Drawing.Font(
                            fontFamily, 12f,
                            System.Drawing.FontStyle.Regular,
                           System.Drawing.GraphicsUnit.Point))
                    {
                        // select the font into the DC
                        IntPtr fontHandle = font.ToHfont();
                        // The return value, the previously selected object, is not kept or
                        // restored. The context is deleted shortly after anyway.
                        SelectObject(hdc, fontHandle);

                        // retrieve the glyph indices for the 
                        // characters in the text selected font
                        int textLength = text.Length;
                        // Sized by UTF-16 code units, so a surrogate pair takes two slots and each
                        // half is checked separately.
                        short[] glyphIndices = new short[textLength];

                        // Note: due to the use of syscall GetGlyphIndices
                        // it is much faster to check the entire string at 
                        // once.
                        GetGlyphIndices(hdc, text, textLength,
                             glyphIndices, 0xFFFF);

                        // discard the DC
                        DeleteDC(hdc);
                        // Both GDI handles are released before the results are scanned, so the
                        // early return below leaves nothing open.
                        DeleteObject(fontHandle);

                        // If any indices are zero or marked missing (0xFFFF), the font does not support the characters
                        foreach (short index in glyphIndices)
                        {
                            // A zero or 0xFFFF glyph index is treated as a missing character, and the first
                            // one found ends the check.
                            if (index == 0 || index == -1)
                                return false;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Every failure, including a font the system does not know, is reported as "cannot
                // display".
                return false;
            }
            // Reached when all glyph indices were valid, when the text was empty, or when no
            // display context could be created.
            return true;
        }


       

        #region IVDDialogListener
        /// <summary>
        /// Prefills the rename dialog with the name of the store entry whose button was clicked,
        /// and clears the save dialog's name field. It returns true for every dialog id.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            switch (dialogId)
            {
                case "annotation-store-rename-dialog":
                    {
                        // Uses the index recorded by
                        // setAnnotationStoreItemThatClickedTheEditOrDeleteButtons. That index must
                        // be inside the store collection, or the indexer throws.
                        string sAnnotationName = GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol()[_annotationStoreListButtonClickedIndex];
                        _privateAnnotationStoreRenameFeatureManager.SetCurrentValue(sAnnotationName);
                    }
                    break;

                case "annotation-store-save-dialog":
                    // Starts every save with an empty name, so the previous save's text is never
                    // offered again.
                    _privateAnnotationStoreSaveFeatureManager.SetCurrentValue("");
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only the font selection dialog is prepared. Its font list and red, green and blue
        /// features are loaded from the current element, and only then are the change handlers
        /// attached. Because of that order, these initial loads do not write back into the element.
        /// </summary>
        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
            if (dialogId == "annotation-font-selection-dialog")
            {
                // set to available features
                List<ValueEnum> fontFamilyList = _privateFontListFeatureManager.GetCapabilities();
                IStringFeatureManager fontFamilyFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex, FeatureEnum.ANN_FONTFAMILY));
                if (fontFamilyFeature != null && fontFamilyFeature.IsSupported())
                {
                    string sCurrentFont = fontFamilyFeature.GetCurrentValue();
                    // The loop does not break, so if two options share a display string the later
                    // one stays selected. If none match, the font list keeps whatever value it
                    // had.
                    foreach (ValueEnum font in fontFamilyList)
                    {
                        if (_privateFontListFeatureManager.GetDisplayStringForValue(font) == sCurrentFont)
                        {
                            // Runs before FontList_CurrentValueChanged is attached below, so this
                            // selection does not rewrite the element's family or charset.
                            _privateFontListFeatureManager.SetCurrentValue(font);
                        }
                    }
                }

                // Get the current color
                string sAnnotationRgb = GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex].RGB;
                // A malformed colour string yields white, so the three channel features then show
                // 255, 255 and 255.
                System.Windows.Media.SolidColorBrush solidColorBrush = HexColorToBrush(sAnnotationRgb);

                _privateRedFeatureManager.SetCurrentValue(solidColorBrush.Color.R);
                _privateGreenFeatureManager.SetCurrentValue(solidColorBrush.Color.G);
                _privateBlueFeatureManager.SetCurrentValue(solidColorBrush.Color.B);

                // Each opening adds one more subscription. The matching removals are in
                // UserClickedOk and in ProcessDialogCancelBeforeRollingBackTransaction.
                _privateRedFeatureManager.CurrentValueChanged += new EventHandler(PrivateRed_PropertyChanged);
                _privateGreenFeatureManager.CurrentValueChanged += new EventHandler(PrivateGreen_PropertyChanged);
                _privateBlueFeatureManager.CurrentValueChanged += new EventHandler(PrivateBlue_PropertyChanged);
                _privateFontListFeatureManager.CurrentValueChanged += new EventHandler(FontList_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Handles OK for each dialog id. The picture dialog is the only case that returns false,
        /// when the chosen file is missing or has an unaccepted extension. Every other path returns
        /// true.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            switch (dialogId)
            {
                // Removing with a new delegate works because delegates compare equal when they
                // share target and method. This undoes the subscriptions made in
                // AdjustDialogDataPriorToOpening.
                case "annotation-font-selection-dialog":
                    {
                        // Remove the event handler so that the annotation color is no longer 
                        // updated when these features are changed.
                        _privateRedFeatureManager.CurrentValueChanged -= new EventHandler(PrivateRed_PropertyChanged);
                        _privateGreenFeatureManager.CurrentValueChanged -= new EventHandler(PrivateGreen_PropertyChanged);
                        _privateBlueFeatureManager.CurrentValueChanged -= new EventHandler(PrivateBlue_PropertyChanged);
                        _privateFontListFeatureManager.CurrentValueChanged -= new EventHandler(FontList_CurrentValueChanged);
                    }
                    break;

                // Saves the current annotation under the typed name. For an existing name the user
                // is asked first: Yes overwrites, No saves nothing.
                case "annotation-store-save-dialog":
                    {
                        string sAnnotationName = _privateAnnotationStoreSaveFeatureManager.GetCurrentValue();

                        IAnnotationServicesClr annotationServices = _dataModelManager.GetAnnotationServicesClr();

                        // This method checks only for duplicate names. The text is otherwise
                        // passed to the store exactly as typed.
                        if (annotationServices.IsAnnotationInStore(sAnnotationName))
                        {
                            if (MessageBox.Show(TextResources.TextResources.IDS_STORE_ANNOTATION_DUPLICATE_NAME_WARNING,
                                TextResources.TextResources.IDS_SAVE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                annotationServices.SaveAnnotationInStore(sAnnotationName);
                            }
                        }
                        else
                        {
                            annotationServices.SaveAnnotationInStore(sAnnotationName);
                            // Only a brand-new name is added to the accelerator list. Overwriting
                            // an existing entry leaves that list alone.
                            GetNameAcceleratorUtility().AddName(NameAcceleratorUtility.AcceleratorType.ANNOTATION_NAME, sAnnotationName);
                        }
                    }
                    break;

                // Renames the clicked store entry to the typed name. If the target name is already
                // taken and the user agrees, that entry is deleted first so the rename can take
                // its name. If the user declines, both entries stay unchanged.
                case "annotation-store-rename-dialog":
                    {
                        string sAnnotationNameOriginal = GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol()[_annotationStoreListButtonClickedIndex];
                        string sAnnotationName = _privateAnnotationStoreRenameFeatureManager.GetCurrentValue();
                        // An unchanged name skips the services and the header refresh entirely.
                        if (sAnnotationNameOriginal != sAnnotationName)
                        {
                            IAnnotationServicesClr annotationServices = _dataModelManager.GetAnnotationServicesClr();

                            // Example: renaming "Draft" to "Final" while "Final" exists and
                            // answering Yes deletes the old "Final", then renames "Draft" to
                            // "Final".
                            if (annotationServices.IsAnnotationInStore(sAnnotationName))
                            {
                                if (MessageBox.Show(TextResources.TextResources.IDS_STORE_ANNOTATION_DUPLICATE_NAME_WARNING,
                                    TextResources.TextResources.IDS_RENAME, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    // The delete must come before the rename, so that the target
                                    // name is free when RenameAnnotationInStore runs.
                                    annotationServices.DeleteAnnotationInStore(sAnnotationName);
                                    annotationServices.RenameAnnotationInStore(sAnnotationNameOriginal, sAnnotationName);
                                }
                            }
                            else
                            {
                                annotationServices.RenameAnnotationInStore(sAnnotationNameOriginal, sAnnotationName);
                            }
                            // The header is refreshed whenever the names differed, even when the
                            // user declined, so the store collection shown in the UI is re-read.
                            GetAnnotation().GetAnnotationHeader().RefreshAnnotationHeader(_dataModelManager);
                        }
                    }
                    break;
                // Loads the store entry at _annotationStoreCurrentIndex, which is set by
                // SetSelectedAnnotation. An empty store loads nothing.
                case "annotation-store-open-dialog":
                    {
                        // With a non-empty store, the index must still be below Count, or the
                        // indexer at the next line throws.
                        if (GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol().Count > 0 && _annotationStoreCurrentIndex >= 0)
                        {
                            string sAnnotationName = GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol()[(int)_annotationStoreCurrentIndex];
                            IAnnotationServicesClr annotationServices = _dataModelManager.GetAnnotationServicesClr();
                            annotationServices.LoadAnnotationFromStore(sAnnotationName);
                        }
                    }
                    break;

                // The picture element keeps its file path in Text, which CalculateDialogToDisplay
                // fills from the file browser. The dialog is refused when the path does not exist
                // or fails the base class's extension check.
                case "annotation-picture-dialog":
                    {
                        string sAnnotationFile = GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex].Text;

                        // File.Exists returns false for an empty path, so a picture element with
                        // no file chosen is refused here.
                        if (!System.IO.File.Exists(sAnnotationFile) || !IsImageFileExtensionValid(sAnnotationFile))
                        {
                            MessageBox.Show(TextResources.TextResources.IDS_MUST_SELECT_IMAGE_FILE,
                                     TextResources.TextResources.IDS_IMAGE_FILE_NOT_FOUND,
                                     MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return false;
                        }
                    }
                    break;
                // For text-based comment and time-stamp elements, if the chosen font cannot render
                // the text, the element is switched to the first installed font, in sorted order,
                // that can. If none can, the font is left as it was and OK still succeeds.
                case "annotation-time-stamp-dialog":
                case "annotation-comment-dialog":
                    {
                        string fontFamily = GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex].FontFamily;

                        if (!CanDisplayString(fontFamily, GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex].Text))
                        {
                            // The order is the alphabetical order built in IntegrateSourceData.
                            // For text with characters the current font lacks, the alphabetically
                            // earliest family that covers every character wins.
                            foreach (string fontName in _sortedFontList)
                            {
                                if (CanDisplayString(fontName, GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex].Text))
                                {
                                    // This write goes through _dataModelManager's feature
                                    // provider. Most other per-element writes in this class use
                                    // _uiServices' provider.
                                    _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex, FeatureEnum.ANN_FONTFAMILY)).SetCurrentValue(fontName);
                                    return true;
                                }
                            }
                        }
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Cancel path for the font selection dialog. It removes the same four handlers as the OK
        /// path, so later changes to these features stop flowing into the element. Detaching here,
        /// before the transaction is rolled back, keeps any change events raised by the rollback
        /// away from these handlers.
        /// </summary>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
            if (dialogId == "annotation-font-selection-dialog")
            {
                // Remove the event handler so that the annotation color is no longer 
                // updated when these features are changed.
                _privateRedFeatureManager.CurrentValueChanged -= new EventHandler(PrivateRed_PropertyChanged);
                _privateGreenFeatureManager.CurrentValueChanged -= new EventHandler(PrivateGreen_PropertyChanged);
                _privateBlueFeatureManager.CurrentValueChanged -= new EventHandler(PrivateBlue_PropertyChanged);
                _privateFontListFeatureManager.CurrentValueChanged -= new EventHandler(FontList_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Undoes the index move made by NewAnnotationElement when the dialog of a new element is
        /// cancelled. For example, with three existing elements, NewAnnotationElement set the index
        /// to 3, and cancelling brings it back to 2, the last real element.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            if (!isOk && _bNewAnnotationElement)
            {
                if ((dialogId == "annotation-comment-dialog") || (dialogId == "annotation-time-stamp-dialog")
                    || (dialogId == "annotation-bates-stamp-dialog") || (dialogId == "annotation-picture-dialog")
                    || (dialogId == "annotation-line-numbers-dialog"))
                {
                    // Get Max element index
                    if (_annotationElementCurrentIndex > 0)
                    {
                        // Reset Index
                        _annotationElementCurrentIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Only the file-browser id is handled. A standard open-file dialog is shown right here,
        /// and on OK the chosen path is stored as the current element's text. Null is returned for
        /// every id.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            // If it is the win32-file-browser the chosen picture file path is stored into the annotation text.
            if (dialogId == "win32-file-browser")
            {
                // The variable is named saveDialog but holds an OpenFileDialog, and
                // CheckFileExists below requires an existing file.
                Microsoft.Win32.OpenFileDialog saveDialog = new Microsoft.Win32.OpenFileDialog();
                saveDialog.InitialDirectory = "Pictures";
                // The starting FileName is a pattern string shown in the name box. No Filter is
                // set on the dialog.
                saveDialog.FileName = "*.jpg; *.png; *.bmp; *.gif;";
                saveDialog.CheckPathExists = true;
                saveDialog.ShowReadOnly = false;
                saveDialog.ReadOnlyChecked = true;
                saveDialog.CheckFileExists = true;
                saveDialog.ValidateNames = true;

                // ShowDialog returns a nullable bool. Only true counts, so cancel or null leaves
                // the element text unchanged.
                bool? kResult = saveDialog.ShowDialog();
                if (kResult == true)
                {
                    IStringFeatureManager annotationPictureFileFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION,
                                                                                          _annotationElementCurrentIndex, FeatureEnum.ANN_TEXT));
                    if (annotationPictureFileFeature != null && annotationPictureFileFeature.IsSupported())
                    {
                        annotationPictureFileFeature.SetCurrentValue(saveDialog.FileName);
                    }
                }

            }
            // Null is returned for every dialog id, including the file browser.
            return null; // we don't need to do anything here.
        }
        #endregion IVDDialogListener

        /// <summary>
        /// Runs the base integration, then publishes the TrueType font list feature and fills it
        /// with the names of every installed family. The options are added alphabetically inside a
        /// mass-set, and the first sorted name becomes the current value. It always returns true.
        /// </summary>
        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // The base call comes first and its result is ignored. This method returns true
            // whatever the base returned.
            base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider);
            FeatureIdentifierClr fontListFeatureId = new FeatureIdentifierClr(FeatureEnum.ANN_TRUETYPE_FONT_LIST);
            // The feature must be marked supported before its manager is fetched. The null check
            // below covers a provider that still returns none.
            sourceDataIntegrator.AddFeatureAsSupported(fontListFeatureId);
            _privateFontListFeatureManager = featureManagerProvider.GetOptionFeatureManager(fontListFeatureId);
            if (_privateFontListFeatureManager != null)
            {
                // BeginMassSet and EndMassSet bracket the bulk option setup. EndMassSet is not
                // reached if anything between them throws.
                _uiServices.GetTransactionServices().BeginMassSet();
                ValueEnum defaultValueEnum = (ValueEnum)0;

                // Families lists the families installed on the machine. The result is appended to
                // _sortedFontList, which this method does not clear first.
                foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
                {
                    if (family.Name.Length > 0)
                    { _sortedFontList.Add(family.Name); }
                }
                // The default string sort compares with the current culture, so the order, and
                // with it the default font and the fallback search order, can differ between
                // locales.
                _sortedFontList.Sort();
                List<ValueEnum> fontSupportedValues = new List<ValueEnum>();

                foreach (string font in _sortedFontList)
                {
                    // (ValueEnum)0 serves as the "not yet set" marker. The first font whose enum
                    // is non-zero becomes the default. With no installed families, the default
                    // stays 0 and 0 is set below.
                    if (defaultValueEnum == (ValueEnum)0)
                    {
                        ValueEnum newValueEnum = _privateFontListFeatureManager.GetOrCreateValueEnumFromString(font);
                        defaultValueEnum = newValueEnum;
                        fontSupportedValues.Add(defaultValueEnum);
                    }
                    else
                    {
                        fontSupportedValues.Add(_privateFontListFeatureManager.GetOrCreateValueEnumFromString(font));
                    }
                }
                // Every sorted name becomes one option, in sorted order. Duplicate family names
                // map to the same enum through GetOrCreateValueEnumFromString.
                _privateFontListFeatureManager.SetSupportedOptionValues(fontSupportedValues);
                _uiServices.GetTransactionServices().EndMassSet();
                // Set after EndMassSet, so this selection is applied outside the bulk update.
                _privateFontListFeatureManager.SetCurrentValue(defaultValueEnum);
            }

            return true;
        }

        /// <summary>
        /// Builds the multi-line summary text for the current element, with lines joined by "\r\n".
        /// Non-picture elements list family, size and colour; pictures list scale. Angle and
        /// transparency follow only when above zero, then a justification label. Example: Arial, 12
        /// points, "#FF0000", 45 degrees gives "Arial", "12 &lt;points&gt;", "&lt;red&gt;", "45
        /// &lt;degrees&gt;".
        /// </summary>
        public string GetElementDetailSummery()
        {
            string sElementDetailSummary = "";
            AnnotationElement selectedElement = GetAnnotation().GetAnnotationElementCol()[(int)_annotationElementCurrentIndex];
            // Pictures have no font or colour, so their first line is the scale percentage
            // followed by its label.
            if (selectedElement.AnnotationType != ValueEnum.ANN_PICTURE)
            {
                sElementDetailSummary += selectedElement.FontFamily;
                sElementDetailSummary += "\r\n" + selectedElement.FontSize.ToString() + " " + TextResources.TextResources.IDS_POINTS;
                sElementDetailSummary += "\r\n" + GetAnnotationColor(selectedElement.RGB);
            }
            else
            {
                sElementDetailSummary += selectedElement.PictureScale.ToString() + "% " + TextResources.TextResources.IDS_SCALE_NO_COLON;
            }

            // Zero or negative angles and transparencies add no line.
            if (selectedElement.Angle > 0)
            {
                sElementDetailSummary += "\r\n" + selectedElement.Angle.ToString() + " " + TextResources.TextResources.IDS_DEGREES;
            }
            if (selectedElement.BlendTransparency > 0)
            {
                sElementDetailSummary += "\r\n" + selectedElement.BlendTransparency.ToString() + "% " + TextResources.TextResources.IDS_TRANSPARENT;
            }
            // The corner combinations are tested before the single edges, so TOP plus LEFT reads
            // as top-left, not top. A value with none of the four flags still appends the bare
            // line break.
            if (selectedElement.Justify != VDConstants.ANNOTATION_NO_JUSTIFY)
            {
                string sJustify = "\r\n";
                // Each test is a flag check with "&", so unrelated bits in Justify do not stop a
                // match.
                if (((selectedElement.Justify & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY) && ((selectedElement.Justify & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY))
                {
                    sJustify += TextResources.TextResources.IDS_TOP_LEFT_JUSTIFY;
                }
                else if (((selectedElement.Justify & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY) && ((selectedElement.Justify & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY))
                {
                    sJustify += TextResources.TextResources.IDS_TOP_RIGHT_JUSTIFY;
                }
                else if (((selectedElement.Justify & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY) && ((selectedElement.Justify & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY))
                {
                    sJustify += TextResources.TextResources.IDS_BOTTOM_LEFT_JUSTIFY;
                }
                else if (((selectedElement.Justify & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY) && ((selectedElement.Justify & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY))
                {
                    sJustify += TextResources.TextResources.IDS_BOTTOM_RIGHT_JUSTIFY;
                }
                else if ((selectedElement.Justify & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY)
                {
                    sJustify += TextResources.TextResources.IDS_TOP_JUSTIFY;
                }
                else if ((selectedElement.Justify & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY)
                {
                    sJustify += TextResources.TextResources.IDS_BOTTOM_JUSTIFY;
                }
                else if ((selectedElement.Justify & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY)
                {
                    sJustify += TextResources.TextResources.IDS_LEFT_JUSTIFY;
                }
                else if ((selectedElement.Justify & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY)
                {
                    sJustify += TextResources.TextResources.IDS_RIGHT_JUSTIFY;
                }
                sElementDetailSummary += sJustify;
            }
            return sElementDetailSummary;
        }

        /// <summary>
        /// Names twelve fixed colours by exact, case-sensitive string match. Any other value is
        /// shown as decimal R,G,B followed by an RGB label. For example, "#1E90FF" becomes
        /// "30,144,255 &lt;RGB&gt;", and "#ff0000" in lowercase takes the numeric path, giving
        /// "255,0,0 &lt;RGB&gt;".
        /// </summary>
        string GetAnnotationColor(string RGB)
        {
            string sAnnotationColor = "";
            // Only the exact uppercase forms produced by SetRgbStringInAnnotation match these
            // names.
            if (RGB == "#000000")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_BLACK;

            else if (RGB == "#FF0000")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_RED;

            else if (RGB == "#00FF00")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_GREEN;

            else if (RGB == "#0000FF")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_BLUE;

            else if (RGB == "#4B0082")
                sAnnotationColor = TextResources.TextResources.IDS_INDIGO;

            else if (RGB == "#FFC0CB")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_PINK;

            else if (RGB == "#808080")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_GRAY;

            else if (RGB == "#00FFFF")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_CYAN;

            else if (RGB == "#FF00FF")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_MAGENTA;

            else if (RGB == "#FFFF00")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_YELLOW;

            else if (RGB == "#FFA500")
                sAnnotationColor = TextResources.TextResources.IDS_CBW_NLADJ_ORANGE;

            else if (RGB == "#A0522D")
                sAnnotationColor = TextResources.TextResources.IDS_SIENNA;

            else
            {
                // Drops the first character, the '#', then reads three two-digit hex pairs. A
                // string shorter than seven characters makes Substring throw, and non-hex digits
                // make int.Parse throw.
                sAnnotationColor = RGB.Remove(0, 1);
                string sRed = sAnnotationColor.Substring(0, 2);
                int RedDec = int.Parse(sRed, System.Globalization.NumberStyles.HexNumber);
                sRed = sAnnotationColor.Substring(2, 2);
                int GreenDec = int.Parse(sRed, System.Globalization.NumberStyles.HexNumber);
                sRed = sAnnotationColor.Substring(4, 2);
                int BlueDec = int.Parse(sRed, System.Globalization.NumberStyles.HexNumber);

                // The variable sRed is reused for all three pairs. The decimal values are read
                // from RedDec, GreenDec and BlueDec, in that order.
                sAnnotationColor = RedDec.ToString() + "," + GreenDec.ToString() + "," + BlueDec.ToString() + " " + TextResources.TextResources.IDS_RGB;
            }
            return sAnnotationColor;
        }

        /// <summary>
        /// Writes the chosen in-use option straight to the shared feature manager, with no further
        /// checks.
        /// </summary>
        public void SetAnnotationsInUse(ValueEnum option)
        {
            _privateAnnotationsInUseFeatureManager.SetCurrentValue(option);
        }

        public ValueEnum GetPreviewColor()
        {
            return _privatePreviewColorFeatureManager.GetCurrentValue();
        }

        public ValueEnum GetPreviewOrientation()
        {
            return _privatePreviewOrientationFeatureManager.GetCurrentValue();
        }

        /// <summary>
        /// With a fax cover sheet enabled, the preview uses the fax paper feature, and AUTOSELECT
        /// there means the document's own paper size. Otherwise the ordinary preview paper feature
        /// is returned.
        /// </summary>
        public ValueEnum GetPreviewPaper()
        {
            if (isFaxCoverSheetEnabled())
            {
                ValueEnum enumValue = _privatePreviewFaxPaperFeatureManager.GetCurrentValue();
                // Substitutes _documentPaperSize, so the preview never receives AUTOSELECT as a
                // size from this branch.
                if (enumValue == ValueEnum.AUTOSELECT)
                {
                    enumValue = _documentPaperSize;
                }

                return enumValue;
            }
            else
            {
                return _privatePreviewPaperFeatureManager.GetCurrentValue();
            }
        }

        /// <summary>
        /// Returns true only when the address is non-empty, fails IsValidEmail, and the user
        /// answers No when asked whether to keep it. Empty or null input, a valid address, or a Yes
        /// answer all return false.
        /// </summary>
        public bool IsEmailInvalid(string emailAddress)
        {
            if (!string.IsNullOrEmpty(emailAddress) && !IsValidEmail(emailAddress))
            {
                string tempString = TextResources.TextResources.IDS_INVALID_RECIPIENT_EMAIL_MSG;
                tempString = string.Format(tempString, emailAddress);

                if (MessageBox.Show(tempString,
                     TextResources.TextResources.IDS_INVALID_EMAIL_ADDRESS,
                     MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsValidEmail(string emailAddress)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(emailAddress);
                // MailAddress accepts display-name forms whose Address differs from the input.
                // This comparison rules those out.
                return addr.Address == emailAddress;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// For preset data, a new collection is built from the preset source, one element per item
        /// of the annotation list. Any other source gets the live annotation's own collection.
        /// </summary>
        public ObservableCollection<AnnotationElement> GetAnnotationElementCol(ISummaryDataSource dataSource)
        {
            if (dataSource is PresetsSettingsUtility)
            {
                ObservableCollection<AnnotationElement> AnnotationElementCol = new ObservableCollection<AnnotationElement>();
                FeatureIdentifierClr fid = new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION);
                // The count comes from the data source, not from the live annotation, so a
                // preset's elements are independent of what is currently being edited.
                uint uiNumberOfElements = dataSource.GetNumberOfListOfValuesItems(fid);
                for (uint i = 0; i < uiNumberOfElements; ++i)
                {
                    AnnotationElement element = new AnnotationElement(_uiServices, _dataModelManager, _annotationCollection, i, dataSource);
                    AnnotationElementCol.Add(element);
                }
                return AnnotationElementCol;
            }

            // This returns the live collection itself, not a copy, so changes to it affect the
            // current annotation.
            return GetAnnotation().GetAnnotationElementCol();
        }

        /// <summary>
        /// Returns the store index that the open dialog's OK branch will load.
        /// </summary>
        public UInt32 GetSelectedAnnotation()
        {
            return _annotationStoreCurrentIndex;
        }

        public void SetSelectedAnnotation(UInt32 index)
        {
            _annotationStoreCurrentIndex = index;
        }

        /// <summary>
        /// Records which store row's edit or delete button was clicked. DialogIsOpening, the rename
        /// OK branch and DeleteAnnotation all read this index.
        /// </summary>
        public void setAnnotationStoreItemThatClickedTheEditOrDeleteButtons(int index)
        {
            _annotationStoreListButtonClickedIndex = index;
        }

        /// <summary>
        /// Only opens the store-open dialog through the action center. The actual load happens in
        /// UserClickedOk when the user accepts.
        /// </summary>
        public void LoadAnnotationCollection()
        {
            ActionCenter actionCenter = _uiServices.GetActionCenter();
            ActionData data = new ActionData();
            data.Dialog = "annotation-store-open-dialog";
            data.Request = ActionRequest.OPEN_DIALOG;
            actionCenter.TakeAction(data);
        }

        /// <summary>
        /// Opens the save dialog. DialogIsOpening clears its name field, and the save itself runs
        /// in UserClickedOk.
        /// </summary>
        public void SaveAnnotationElementCollection()
        {
            ActionCenter actionCenter = _uiServices.GetActionCenter();
            ActionData data = new ActionData();
            data.Dialog = "annotation-store-save-dialog";
            data.Request = ActionRequest.OPEN_DIALOG;
            actionCenter.TakeAction(data);
        }

        /// <summary>
        /// Opens the rename dialog. DialogIsOpening prefills the clicked entry's name, and
        /// UserClickedOk performs the rename.
        /// </summary>
        public void RenameAnnotationElementCollection()
        {
            ActionCenter actionCenter = _uiServices.GetActionCenter();
            ActionData data = new ActionData();
            data.Dialog = "annotation-store-rename-dialog";
            data.Request = ActionRequest.OPEN_DIALOG;
            actionCenter.TakeAction(data);
        }

        /// <summary>
        /// Adds a new annotation element of the type implied by dialogId. Inside one transaction it
        /// points the current index one past the last element, presets the type and default
        /// features, opens the dialog and closes the transaction. A cancelled dialog makes
        /// DialogIsClosing step the index back.
        /// </summary>
        public void NewAnnotationElement(string dialogId)
        {
            // The using block disposes the transaction reference even if something throws before
            // Close is reached.
            using (TransactionRefClr transaction = _uiServices.GetOpenTransactionRefClr())
            {
                // This flag tells DialogIsClosing that cancelling should undo the index move made
                // below.
                _bNewAnnotationElement = true;
                // An inactive annotation collection is marked specified first, so the element list
                // below has a parent to live in.
                if (!GetAnnotation().IsAnnotationActive())
                {
                    _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection), true);
                }

                // Increment the current annotation element index to start working with a 
                // new  one.  At the end, if the dialog is cancelled, annotation's element
                // index will be reset to the initial value.
                uint uiMaxAnnotationIndex = (uint)GetAnnotation().GetAnnotationElementCol().Count;
                // Setting the index to Count addresses a slot just past the last element. With
                // three elements, the new one is index 3. Every identifier built below depends on
                // this value, so it must be set first.
                _annotationElementCurrentIndex = uiMaxAnnotationIndex;
                // Refreshes the handler's annotation features for the new index before any of them
                // are written.
                UpdateOneOrMoreAnnotationFeature();

                // The context entered here is exited in AnnotationControlDialog after the dialog
                // returns.
                _uiServices.GetContextTracker().EnterNonJobContext(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, uiMaxAnnotationIndex), 0);

                _dataModelManager.GetDataModelFeatureServices().SetIsSpecified(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION),
                    true);

                // Comment and time-stamp elements also get a locale default font. Pictures get
                // zero scale and angle. Bates and line-number elements only get their type and
                // specified state. Any other id sets no type at all.
                switch (dialogId)
                {
                    case "annotation-comment-dialog":
                        _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_TYPE)).SetCurrentValue(ValueEnum.ANN_COMMENT);
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_COMMENT);
                        if (System.Environment.OSVersion.Version >= new Version(6, 2)) // window 8
                        {
                            SetDefaultFontByLocaleOnWindows8();
                        }
                        else
                        {
                            SetDefaultFontByLocaleOnWindows7();  // window 7 or earlier
                        }
                        break;

                    case "annotation-time-stamp-dialog":
                        _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_TYPE)).SetCurrentValue(ValueEnum.ANN_TIMESTAMP);
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_TIMESTAMP);
                        if (System.Environment.OSVersion.Version >= new Version(6, 2)) // window 8
                        {
                            SetDefaultFontByLocaleOnWindows8();
                        }
                        else
                        {
                            SetDefaultFontByLocaleOnWindows7();  // window 7 or earlier
                        }
                        break;

                    case "annotation-bates-stamp-dialog":
                        _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_TYPE)).SetCurrentValue(ValueEnum.ANN_BATES_STAMP);
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_BATES_STAMP);
                        break;

                    case "annotation-picture-dialog":
                        _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_TYPE)).SetCurrentValue(ValueEnum.ANN_PICTURE);
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_PICTURE);

                        // Pictures start at an image scale of 0 and an extended angle of 0,
                        // instead of carrying over earlier values.
                        _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_IMAGE_SCALE)).SetCurrentValue(0);

                        _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_EXTENDED_IMAGE_ANGLE)).SetCurrentValue(0);

                        break;

                    case "annotation-line-numbers-dialog":
                        _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_TYPE)).SetCurrentValue(ValueEnum.ANN_LINE_NO);
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_LINE_NO);
                        break;
                }
                // Runs after the switch for every dialog id, so each new element starts with
                // justification 0.
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                    FeatureEnum.ANN_JUSTIFICATION)).SetCurrentValue((int)0);

                // Opens the dialog, refreshes the summary and leaves the context. The transaction
                // is closed only after all of that.
                AnnotationControlDialog(dialogId);

                // Close transaction.
                transaction.Close(true);
            }
        }

        /// <summary>
        /// Reopens the dialog matching an existing element's type. The default argument -100 stands
        /// for the current element. The flag is cleared so that a cancel here does not move the
        /// index.
        /// </summary>
        public void EditAnnotationElement(int index = -100)
        {
            using (TransactionRefClr transaction = _uiServices.GetOpenTransactionRefClr())
            {
                // -100 is only a marker, never a real position. Any other value is used as the
                // element index as given.
                if (index == -100)
                {
                    index = (int)_annotationElementCurrentIndex;
                }
                // With this false, DialogIsClosing leaves _annotationElementCurrentIndex alone on
                // cancel.
                _bNewAnnotationElement = false;
                _uiServices.GetContextTracker().EnterNonJobContext(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, (uint)index), 0);

                string annotationControlDialogId = "annotation-comment-dialog";

                // Types without a case, including comments, fall to the default branch and open
                // the comment dialog. The collection indexer throws for an index outside the
                // element list.
                switch (GetAnnotation().GetAnnotationElementCol()[(int)index].AnnotationType)
                {
                    default:
                        annotationControlDialogId = "annotation-comment-dialog";
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_COMMENT);
                        break;
                    case ValueEnum.ANN_TIMESTAMP:
                        annotationControlDialogId = "annotation-time-stamp-dialog";
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_TIMESTAMP);
                        break;
                    case ValueEnum.ANN_BATES_STAMP:
                        annotationControlDialogId = "annotation-bates-stamp-dialog";
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_BATES_STAMP);
                        break;
                    case ValueEnum.ANN_PICTURE:
                        annotationControlDialogId = "annotation-picture-dialog";
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_PICTURE);
                        break;
                    case ValueEnum.ANN_LINE_NO:
                        annotationControlDialogId = "annotation-line-numbers-dialog";
                        SetFeaturesSpecifiedStateByAnnotationType(ValueEnum.ANN_LINE_NO);
                        break;
                }

                AnnotationControlDialog(annotationControlDialogId);

                // Close transaction.
                transaction.Close(true);
            }
        }

        /// <summary>
        /// Writes the locale-based default font name into the current element's font family.
        /// </summary>
        private void SetDefaultFontByLocaleOnWindows7()
        {
            string fontName = GetDefaultFontByLocaleOnWindows7();
            _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                FeatureEnum.ANN_FONTFAMILY)).SetCurrentValue(fontName);
        }

        /// <summary>
        /// Picks a default font from the current UI culture name. Any name not listed here gets
        /// "Segoe UI".
        /// </summary>
        private string GetDefaultFontByLocaleOnWindows7()
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentUICulture;

            string defaultFontName = "Segoe UI";

            // Matches are exact and case-sensitive against the whole culture name. A name such as
            // "ja" only matches when CurrentUICulture.Name is exactly that string.
            if (ci.Name == "am") // amharic
            {
                defaultFontName = "Ebrima";
            }
            else if (ci.Name == "km") // Khmer UI
            {
                defaultFontName = "Khmer UI";
            }
            else if (ci.Name == "lo") //Lao UI
            {
                defaultFontName = "Lao UI";
            }
            else if (ci.Name == "th") // Leelawadee
            {
                defaultFontName = "Leelawadee";
            }
            else if (ci.Name == "ko") //korea
            {
                defaultFontName = "Malgun Gothic";
            }
            else if (ci.Name == "ja") // japan
            {
                defaultFontName = "Meiryo UI";
            }
            else if (ci.Name == "zh-hk" || ci.Name == "zh-mo" || ci.Name == "zh-tw") // taiwan, macau, hongkong
            {
                defaultFontName = "Microsoft JhengHei UI";
            }
            else if (ci.Name == "zh-cn" || ci.Name == "zh-sg") // china
            {
                defaultFontName = "Microsoft YaHei UI";
            }
            else if (ci.Name == "dv") // maldives
            {
                defaultFontName = "MV Boli";
            }
            else if (ci.Name == "my") // myanmar
            {
                defaultFontName = "Myanmar Text";
            }
            else if (ci.Name == "as" || ci.Name == "bn" || ci.Name == "gu" || ci.Name == "hi" || ci.Name == "kn"
                || ci.Name == "ml" || ci.Name == "mr" || ci.Name == "ne" || ci.Name == "or" || ci.Name == "pa"
                || ci.Name == "si" || ci.Name == "ta" || ci.Name == "te") // India 
            {
                defaultFontName = "Nirmala UI";

            }
            // Returns "Segoe UI" unless one of the branches above matched.
            return defaultFontName;
        }

        /// <summary>
        /// Deletes the store entry whose button was clicked, and keeps the selected index on the
        /// same entry. For example, with A, B, C and C selected at 2, deleting B moves the
        /// selection to 1, still C. Deleting the selected entry itself moves the selection to the
        /// one before it, but never below 0.
        /// </summary>
        public void DeleteAnnotation()
        {
            IAnnotationServicesClr annotationServices = _dataModelManager.GetAnnotationServicesClr();
            // The name is read before deleting, because the index refers to the collection as it
            // was before the delete.
            string sAnnotationName = GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol()[_annotationStoreListButtonClickedIndex];
            annotationServices.DeleteAnnotationInStore(sAnnotationName);
            // Deleting an entry after the selection leaves the selected index unchanged.
            if (_annotationStoreListButtonClickedIndex <= _annotationStoreCurrentIndex)
            {
                if (_annotationStoreCurrentIndex > 0)
                {
                    _annotationStoreCurrentIndex = (uint)(_annotationStoreCurrentIndex - 1);
                }
            }
            // Re-reads the header so the store collection no longer lists the deleted name.
            GetAnnotation().GetAnnotationHeader().RefreshAnnotationHeader(_dataModelManager);
        }

        /// <summary>
        /// Only opens the rename dialog. The rename itself runs in UserClickedOk.
        /// </summary>
        public void RenameAnnotation()
        {
            RenameAnnotationElementCollection();
        }

        /// <summary>
        /// Looks up the width and height of a paper option in the data model and returns them in
        /// 1200ths of an inch. A page 8.5 by 11 inches returns 10200 by 13200. This scale matches
        /// the default paperUnitsPerInch of GetPreviewConversions.
        /// </summary>
        public System.Windows.Size GetPreviewPaperSize(ValueEnum paperSizeValueEnum)
        {
            using (DimensionClr displayWidthDimension = new DimensionClr())
            {
                using (DimensionClr displayHeightDimension = new DimensionClr())
                {
                    using (ValueIdClr valueId = new ValueIdClr(paperSizeValueEnum))
                    {
                        // The two dimension objects are filled by the data model, then read back
                        // in inches.
                        _dataModelManager.GetDimensionsCorrespondingToMediaSizeOptionValue(valueId, displayWidthDimension, displayHeightDimension);
                        double widthInInches = displayWidthDimension.GetDoubleValue(DimensionClr.UnitsEnumClr.DIMENSION_UNITS_INCHES);
                        double heightInInches = displayHeightDimension.GetDoubleValue(DimensionClr.UnitsEnumClr.DIMENSION_UNITS_INCHES);

                        // Width and height come straight from the media definition. Orientation is
                        // handled elsewhere by the preview conversions.
                        System.Windows.Size displayPaperSize = new System.Windows.Size()
                        {
                            Width = widthInInches * 1200d,
                            Height = heightInInches * 1200d
                        };
                        return displayPaperSize;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the justification flags of the current element, the bits that the
        /// Process*JustifyButton methods toggle.
        /// </summary>
        public int GetJustification()
        {
            return _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                        new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                        FeatureEnum.ANN_JUSTIFICATION)).GetCurrentValue();
        }

        /// <summary>
        /// Stores justification flags for the current element. It is called at the end of each
        /// justify-button method.
        /// </summary>
        public void SetJustification(int justification)
        {
            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                FeatureEnum.ANN_JUSTIFICATION)).SetCurrentValue(justification);
        }

        /// <summary>
        /// Converts an X value that runs from 0 to ANNOTATION_RELATIVE_UNITS into a position
        /// measured from the middle, then into inches. A value of exactly half the range becomes 0
        /// before conversion.
        /// </summary>
        public double ConvertXRelUnitsToInches(double relUnits)
        {
            Point inchPositions;
            inchPositions = new Point();

            // -(R/2 - rel) equals rel - R/2, which shifts the origin to the centre.
            System.Windows.Point reletivePos = new Point(-(VDConstants.ANNOTATION_RELATIVE_UNITS / 2 - relUnits), 0);

            inchPositions = _previewConversions.ReletiveUnitsToInches(reletivePos, true, false, false, false);
            return inchPositions.X;
        }

        /// <summary>
        /// Same centring as the X version, but applied to Y with the Y-direction flag passed to the
        /// converter.
        /// </summary>
        public double ConvertYRelUnitsToInches(double relUnits)
        {
            Point inchPositions;
            inchPositions = new Point();

            System.Windows.Point reletivePos = new Point(0, -(VDConstants.ANNOTATION_RELATIVE_UNITS / 2 - relUnits));

            inchPositions = _previewConversions.ReletiveUnitsToInches(reletivePos, false, false, true, false);
            return inchPositions.Y;
        }

        /// <summary>
        /// Toggles top justification. If top is already on, it clears the relative Y and the top
        /// flag. Otherwise it pins Y just inside the top margin and sets top while clearing bottom.
        /// The new flags are stored and returned. The inch Y is only written when turning top on.
        /// </summary>
        public int ProcessTopJustifyButton(int justification)
        {
            double reletivePosMargY = _previewConversions.GetMarginsInReletiveUnits().Height;
            // Round before when switching justification so the justification button look highlighted.  Without this since
            // the margin is a float value it could round the wrong way and justification button would not look highlighted
            int roundedReletivePosMargY = ((int)Math.Round((reletivePosMargY / VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT))) * (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT;

            // Turning top off writes ANNOTATION_NO_JUSTIFY as the relative Y value. The inch-based
            // Y keeps its previous value.
            if ((justification & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY)
            {
                // Uses _annotationElementCurrentIndex, so the element being edited must be the
                // current one.
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_Y)).SetCurrentValue(VDConstants.ANNOTATION_NO_JUSTIFY);
                justification &= ~VDConstants.ANNOTATION_TOP_JUSTIFY;
            }
            else
            {
                System.Windows.Point reletivePos;
                reletivePos = new Point();
                // Negative Y is toward the top. If the half range were 500 and the rounded margin
                // 25, Y would be -475.
                reletivePos.Y = -((int)VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - roundedReletivePosMargY);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_Y)).SetCurrentValue((int)reletivePos.Y);

                // The relative value is stored first. It is then converted and stored again as
                // inches, truncated to an int.
                reletivePos = _previewConversions.ReletiveUnitsToInches(reletivePos, false, false, true, false);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_Y_INCH)).SetCurrentValue((int)reletivePos.Y);

                // Top and bottom are exclusive, so setting top clears bottom.
                justification |= VDConstants.ANNOTATION_TOP_JUSTIFY;
                justification &= ~VDConstants.ANNOTATION_BOTTOM_JUSTIFY;
            }
            // The stored flags and the returned value are always the same.
            SetJustification(justification);
            return justification;
        }

        /// <summary>
        /// Mirror of ProcessTopJustifyButton for the bottom edge: positive Y just inside the bottom
        /// margin, with top cleared when bottom is set.
        /// </summary>
        public int ProcessBottomJustifyButton(int justification)
        {
            double reletivePosMargY = _previewConversions.GetMarginsInReletiveUnits().Height;
            int roundedReletivePosMargY = ((int)Math.Round((reletivePosMargY / VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT))) * (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT;

            // Turning bottom off resets only the relative Y and the bottom flag.
            if ((justification & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY)
            {
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_Y)).SetCurrentValue(VDConstants.ANNOTATION_NO_JUSTIFY);
                justification &= ~VDConstants.ANNOTATION_BOTTOM_JUSTIFY;
            }
            else
            {
                System.Windows.Point reletivePos;
                reletivePos = new Point();
                // Positive Y is toward the bottom. If the half range were 500 and the rounded
                // margin 25, Y would be 475.
                reletivePos.Y = (int)VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - roundedReletivePosMargY;
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                    new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                    FeatureEnum.ANN_RELATIVE_POSITION_Y)).SetCurrentValue((int)reletivePos.Y);

                reletivePos = _previewConversions.ReletiveUnitsToInches(reletivePos, false, false, false, true);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_Y_INCH)).SetCurrentValue((int)reletivePos.Y);

                justification |= VDConstants.ANNOTATION_BOTTOM_JUSTIFY;
                justification &= ~VDConstants.ANNOTATION_TOP_JUSTIFY;
            }
            SetJustification(justification);
            return justification;
        }

        /// <summary>
        /// Horizontal counterpart of the top button. X is pinned just inside the left margin as a
        /// negative value, left is set and right cleared. Turning left off resets the relative X.
        /// </summary>
        public int ProcessLeftJustifyButton(int justification)
        {
            double reletivePosMargX = _previewConversions.GetMarginsInReletiveUnits().Width;
            int roundedReletivePosMargX = ((int)Math.Round((reletivePosMargX / VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT))) * (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT;
            if ((justification & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY)
            {
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_X)).SetCurrentValue(VDConstants.ANNOTATION_NO_JUSTIFY);
                justification &= ~VDConstants.ANNOTATION_LEFT_JUSTIFY;
            }
            else
            {
                System.Windows.Point reletivePos;
                reletivePos = new Point();
                // Negative X is toward the left. The margin was first rounded to whole UI
                // increments, so 4.7 increments becomes 5.
                reletivePos.X = -((int)VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - roundedReletivePosMargX);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_X)).SetCurrentValue((int)reletivePos.X);

                reletivePos = _previewConversions.ReletiveUnitsToInches(reletivePos, true, false, false, false);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_X_INCH)).SetCurrentValue((int)reletivePos.X);

                justification |= VDConstants.ANNOTATION_LEFT_JUSTIFY;
                justification &= ~VDConstants.ANNOTATION_RIGHT_JUSTIFY;
            }

            SetJustification(justification);

            return justification;
        }

        /// <summary>
        /// Horizontal counterpart of the bottom button. X is pinned just inside the right margin as
        /// a positive value, right is set and left cleared.
        /// </summary>
        public int ProcessRightJustifyButton(int justification)
        {
            double reletivePosMargX = _previewConversions.GetMarginsInReletiveUnits().Width;
            int roundedReletivePosMargX = ((int)Math.Round((reletivePosMargX / VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT))) * (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT;

            if ((justification & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY)
            {
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                            new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                            FeatureEnum.ANN_RELATIVE_POSITION_X)).SetCurrentValue(VDConstants.ANNOTATION_NO_JUSTIFY);
                justification &= ~VDConstants.ANNOTATION_RIGHT_JUSTIFY;
            }
            else
            {
                System.Windows.Point reletivePos;
                reletivePos = new Point();
                // Positive X is toward the right. The value is half the range minus the rounded
                // margin.
                reletivePos.X = (int)VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - roundedReletivePosMargX;
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                    new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                    FeatureEnum.ANN_RELATIVE_POSITION_X)).SetCurrentValue((int)reletivePos.X);

                reletivePos = _previewConversions.ReletiveUnitsToInches(reletivePos, false, true, false, false);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                    new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, _annotationElementCurrentIndex,
                    FeatureEnum.ANN_RELATIVE_POSITION_X_INCH)).SetCurrentValue((int)reletivePos.X);

                justification |= VDConstants.ANNOTATION_RIGHT_JUSTIFY;
                justification &= ~VDConstants.ANNOTATION_LEFT_JUSTIFY;
            }

            SetJustification(justification);
            return justification;
        }

        /// <summary>
        /// Writes both relative coordinates for the element at index, which need not be the current
        /// element. Values are truncated to int.
        /// </summary>
        public void SetReletivePosition(int index, System.Windows.Point relPos)
        {
            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, (uint)index,
                FeatureEnum.ANN_RELATIVE_POSITION_X)).SetCurrentValue((int)relPos.X);

            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, (uint)index,
                FeatureEnum.ANN_RELATIVE_POSITION_Y)).SetCurrentValue((int)relPos.Y);
        }

        /// <summary>
        /// Inch-based counterpart of SetReletivePosition. Fractions are truncated by the int casts.
        /// </summary>
        public void SetReletivePositionInches(int index, System.Windows.Point relPos)
        {
            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
             new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, (uint)index,
             FeatureEnum.ANN_RELATIVE_POSITION_X_INCH)).SetCurrentValue((int)relPos.X);

            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(
                new FeatureIdentifierClr(_annotationCollection, FeatureEnum.ANN_ANNOTATION, (uint)index,
                FeatureEnum.ANN_RELATIVE_POSITION_Y_INCH)).SetCurrentValue((int)relPos.Y);
        }

        /// <summary>
        /// Creates and keeps the conversion object that the relative-unit methods above depend on.
        /// The defaults are 96 screen units and 1200 paper units per inch, which match
        /// GetPreviewPaperSize.
        /// </summary>
        public AnnotationPreviewConversions GetPreviewConversions(ValueEnum previewOrientation, System.Windows.Size paperSize, System.Windows.Size previewSquareSize,
                                                                  double screenUnitsPerInch = 96d, double paperUnitsPerInch = 1200d)
        {
            _previewConversions = new AnnotationPreviewConversions(previewOrientation, paperSize, previewSquareSize, screenUnitsPerInch, paperUnitsPerInch);

            return _previewConversions;
        }


        /// <summary>
        /// Plain auto-property with no logic in its accessors.
        /// </summary>
        public Point selectedUnjustifiedReletivePos
        {
            get;
            set;
        }

        public ValueEnum getDocumentPaperSize()
        {
            return _documentPaperSize;
        }

        /// <summary>
        /// Opens the given dialog through the action center. After TakeAction returns, it refreshes
        /// the annotation summary and features and leaves the non-job context that
        /// NewAnnotationElement or EditAnnotationElement entered. Those callers close the
        /// transaction only after this method has run.
        /// </summary>
        private void AnnotationControlDialog(string dialogId)
        {
            // Create a new ActionData
            ActionCenter actionCenter = _uiServices.GetActionCenter();
            ActionData data = new ActionData();
            data.Dialog = dialogId;
            data.Request = ActionRequest.OPEN_DIALOG;

            // The summary and feature refreshes below run only after TakeAction returns.
            actionCenter.TakeAction(data);

            // ReEVALUATE the annotation summary
            GetAnnotation().RefreshAnnotation(false);

            // Re-syncs the handler's annotation features with what the dialog left in the data
            // model.
            UpdateOneOrMoreAnnotationFeature();

            // Pairs with the EnterNonJobContext call made by the caller before this method.
            _uiServices.GetContextTracker().ExitNonJobContext();
        }

        /// <summary>
        /// Builds the recipient block for the cover preview. Address-book mode gives a "To:" label
        /// line followed by one fax number per line. Other specified modes give the label followed
        /// by the custom text. Every specified mode then adds a blank line, so two numbers give
        /// "To:\n111\n222\n\n".
        /// </summary>
        public string GetFaxRecipients()
        {
            string faxRecipientsString = "";
            if (_faxRecipientInfoFeature != null)
            {
                ValueEnum faxRecipientInfoValueEnum = _faxRecipientInfoFeature.GetCurrentValue();
                // With no recipients specified the result stays empty. A missing recipient feature
                // also gives an empty string.
                if (faxRecipientInfoValueEnum != ValueEnum.FAX_RECIPIENTS_NOT_SPECIFIED)
                {
                    if (faxRecipientInfoValueEnum == ValueEnum.FAX_RECIPIENTS_ADDRESSBOOK)
                    {
                        // The count comes from the fax services collection, while the numbers are
                        // read from the data model, one per index.
                        int recipientCount = _uiServices.GetFaxServices().GetFaxRecipientsCol().Count;
                        if (recipientCount > 0)
                        {
                            faxRecipientsString = TextResources.TextResources.IDS_TO_COLON + "\n";
                            // Each number is read from the address-book list item at index i,
                            // using an empty string as the default value.
                            for (uint i = 0; i < recipientCount; i++)
                            {
                                using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(
                                                                          FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESS,
                                                                          FeatureEnum.FAXOUT_FAX_RECIPIENT_ADDRESSBOOKINFO,
                                                                          i,
                                                                          FeatureEnum.FAXOUT_FAX_RECIPIENT_NUMBER))
                                {
                                    if (featureIdentifier != null)
                                    {
                                        using (StringFeatureRefClr stringFeature = (StringFeatureRefClr)_dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier))
                                        {
                                            // Lines are separated by "\n" only, unlike the "\r\n"
                                            // used in the element summary.
                                            faxRecipientsString += (string)stringFeature.GetCurrentStringValue("");
                                            faxRecipientsString += "\n";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The custom text is used as entered. An empty value adds no label, but
                        // the trailing newline below is still appended.
                        string customRecipients = _faxRecipientCustomFeatureManager.GetCurrentValue();
                        if (customRecipients.Count() > 0)
                        {
                            faxRecipientsString = TextResources.TextResources.IDS_TO_COLON + "\n";
                            faxRecipientsString += customRecipients;
                            faxRecipientsString += "\n";
                        }
                    }
                    // Added in every specified mode, so address-book mode with no recipients
                    // returns just "\n".
                    faxRecipientsString += "\n";
                }
            }
            return faxRecipientsString;
        }

        /// <summary>
        /// Returns the store names in reverse order. The reversal works on a copy, so the header's
        /// own collection keeps its order.
        /// </summary>
        public List<string> GetAnnotationNameAccelerators()
        {
            List<string> annotationNameAccelerators = GetAnnotationNames();
            annotationNameAccelerators.Reverse();
            return annotationNameAccelerators;
        }

        /// <summary>
        /// Returns a new list, so callers may reorder or change it without touching the store
        /// collection.
        /// </summary>
        public List<string> GetAnnotationNames()
        {
            return new List<string>(GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol());
        }
    }
}
