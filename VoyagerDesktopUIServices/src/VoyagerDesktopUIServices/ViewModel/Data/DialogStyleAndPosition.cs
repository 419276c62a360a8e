/*
 * Enumerates the button sets and styles a dialog can take, and where a dialog is placed: centred
 * on the screen, or centred or at a corner or side of its owner window.
 */
using System.Xml.Serialization;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public enum DialogStyle
    {
        DIALOG_OK_CANCEL,
        DIALOG_OK,
        DIALOG_CLOSE,
        DIALOG_MESSAGE,
        DIALOG_WARNING,
        DIALOG_OK_CANCEL_HIDE,
        DIALOG_OK_HIDE,
        DIALOG_OK_CANCEL_HIDE_WITHOUT_WARNING_ICON,
        DIALOG_OK_CANCEL_TWO_COLUMN,
        DIALOG_ABOUT_BOX,
        DIALOG_CBR_SUMMARY,
        DIALOG_WITHOUT_OK_CANCEL
    }

    public enum DialogPosition
    {
        DIALOG_SCREEN_CENTERED,
        DIALOG_OWNER_CENTERED,
        DIALOG_OWNER_TOP_RIGHT,
        DIALOG_OWNER_CENTERED_RIGHT,
        DIALOG_OWNER_BOTTOM_RIGHT,
        DIALOG_OWNER_TOP_LEFT,
        DIALOG_OWNER_CENTERED_LEFT,
        DIALOG_OWNER_BOTTOM_LEFT
    }

  }
