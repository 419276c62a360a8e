/*
 * Describes the stock loaded in one tray: its size, type, optional color, tray name and level, and
 * a display string for each. The strings come either from the data model through the string
 * request manager or from print-ticket display strings of the data model manager. In the
 * print-ticket path, an unknown size or type is shown as the unconfirmed-asterisk text.
 */
using System;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class LoadedStockData
    {
        private IUIServices _uiServices;
        private IDataModelManager _dataModelManager;

        /// <summary>
        /// The enum properties are set before the display strings are built. Those properties are
        /// not changed again, even if SetDisplayStrings is called later with other values.
        /// </summary>
        public LoadedStockData(IDataModelManager dataModelManager, IUIServices uiServices, int trayLevel, ValueEnum trayName, ValueEnum size, bool isSizeDisplayStringDataInDataModel, ValueEnum type, ValueEnum? color = null)
        {
            this._uiServices = uiServices;
            this._dataModelManager = dataModelManager;
            this.Size = size;
            this.Type = type;
            this.Color = color;
            this.TrayName = trayName;
            this.TrayLevel = trayLevel;

            this.SetDisplayStrings(size, color, type, trayName, isSizeDisplayStringDataInDataModel);
        }

        public ValueEnum Size { get; private set; }
        public ValueEnum Type { get; private set; }
        public ValueEnum? Color { get; private set; }
        public string SizeDisplayString { get; private set; }
        public string ColorDisplayString { get; private set; }
        public string TypeDisplayString { get; private set; }
        public ValueEnum TrayName { get; private set; }
        public string TrayNameDisplayString { get; private set; }
        public int TrayLevel { get; private set; }

        /// <summary>
        /// Only the display strings are updated here. The data-model path needs _uiServices, and
        /// the other path needs _dataModelManager.
        /// </summary>
        public void SetDisplayStrings(ValueEnum mediaSize, ValueEnum? mediaColor, ValueEnum mediaType, ValueEnum trayName, bool isSizeDisplayStringDataInDataModel)
        {
            if (isSizeDisplayStringDataInDataModel)
            {
                // Each StringData starts empty. UpdateDisplayString fills in DisplayString, which
                // is then copied out.
                StringData stringDataMediaSize = new StringData("", StringRequest.FROM_DATA_MODEL, false);
                _uiServices.GetStringRequestManager().UpdateDisplayString(stringDataMediaSize, new FeatureIdentifierClr(FeatureEnum.CP_DF_MEDIA_SIZE), mediaSize, DisplayContext.UNSPECIFIED);
                this.SizeDisplayString = stringDataMediaSize.DisplayString;

                StringData stringDataMediaColor = new StringData("", StringRequest.FROM_DATA_MODEL, false);
                // A null color leaves ColorDisplayString null on both paths.
                if (mediaColor != null)
                {
                    _uiServices.GetStringRequestManager().UpdateDisplayString(stringDataMediaColor, new FeatureIdentifierClr(FeatureEnum.CP_DF_MEDIA_COLOR, FeatureEnum.CP_DF_MEDIA_SIZES_SUPPORTED), mediaColor.Value, DisplayContext.UNSPECIFIED);
                    this.ColorDisplayString = stringDataMediaColor.DisplayString;
                }

                StringData stringDataMediaType = new StringData("", StringRequest.FROM_DATA_MODEL, false);
                _uiServices.GetStringRequestManager().UpdateDisplayString(stringDataMediaType, new FeatureIdentifierClr(FeatureEnum.CP_DF_MEDIA_COLOR, FeatureEnum.CP_DF_MEDIA_TYPES_SUPPORTED), mediaType, DisplayContext.UNSPECIFIED);
                this.TypeDisplayString = stringDataMediaType.DisplayString;

                StringData stringDataTrayName = new StringData("", StringRequest.FROM_DATA_MODEL, false);
                _uiServices.GetStringRequestManager().UpdateDisplayString(stringDataTrayName, new FeatureIdentifierClr(FeatureEnum.PA_FEEDER, FeatureEnum.PAC_TRAY_MODULES), trayName, DisplayContext.UNSPECIFIED);
                this.TrayNameDisplayString = stringDataTrayName.DisplayString;
            }
            else
            {
                // When the size is unknown, the size is shown as the asterisk, but an unknown type
                // is left null rather than given the asterisk. For example, an unknown size and an
                // unknown type give the asterisk for size and null for type.
                if (mediaSize == ValueEnum.PAPER_SIZE_UNKNOWN)
                {
                    this.SizeDisplayString = VoyagerDesktopUIServices.TextResources.TextResources.IDS_UNCONFIRMED_ASTERISK;
                    if (mediaType != ValueEnum.MEDIA_TYPE_UNKNOWN)
                    {
                        this.TypeDisplayString = this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(mediaType);
                    }
                }
                else
                {
                    this.SizeDisplayString = this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(mediaSize);

                    // With a known size, an unknown type is shown as the asterisk.
                    if (mediaType == ValueEnum.MEDIA_TYPE_UNKNOWN)
                    {
                        this.TypeDisplayString = VoyagerDesktopUIServices.TextResources.TextResources.IDS_UNCONFIRMED_ASTERISK;
                    }
                    else
                    {
                        this.TypeDisplayString = this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(mediaType);
                    }
                }
                if (mediaColor != null)
                {
                    this.ColorDisplayString = this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(mediaColor.Value);
                }

                this.TrayNameDisplayString = this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(trayName);
            }
        }
    }
}
