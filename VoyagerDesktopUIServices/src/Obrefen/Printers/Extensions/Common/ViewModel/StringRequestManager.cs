namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;
    using System.Collections.Generic;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Model;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
    using CoreInterop;

    using static ObbeNo.DataModelIdsClr;

    /// <summary>
    /// Class to handle string requests.
    /// </summary>
    public class StringRequestManager
    {
        /// <summary>
        /// Dictionary of string request handlers.
        /// </summary>
        private Dictionary<StringRequest, IStringRequestHandler> _stringRequestHandlers =
            new Dictionary<StringRequest, IStringRequestHandler>();

        /// <summary>
        /// Dictionary of string request listeners.
        /// </summary>
        private Dictionary<StringRequest, List<IStringRequestListener>> _stringRequestListeners =
            new Dictionary<StringRequest, List<IStringRequestListener>>();

        /// <summary>
        /// Reference to the string override utility.
        /// </summary>
        private StringOverrideUtility _stringOverrideUtility;

        /// <summary>
        /// Reference to the feature manager provider.
        /// </summary>
        private IFeatureManagerProvider _featureManagerProvider;

        /// <summary>
        /// Initializes a new instance of
        /// the StringRequestManager class.
        /// </summary>
        /// <param name="stringOverrideUtility">
        /// Reference to StringOverrideUtility.
        /// </param>
        /// <param name="featureManagerProvider">
        /// Reference to FeatureManagerProvider.
        /// </param>
        public StringRequestManager(
            StringOverrideUtility stringOverrideUtility,
            IFeatureManagerProvider featureManagerProvider)
        {
            _stringOverrideUtility = stringOverrideUtility;

            _featureManagerProvider = featureManagerProvider;
        }

        /// <summary>
        /// The external interface to set the display string from StringRequests,
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <returns>
        /// true if the UpdateDisplayString succeeded,
        /// false if it failed.
        /// </returns>
        public bool UpdateDisplayString(StringData stringData)
        {
            // A null StringData or BaseString is rejected before dispatch, so the display string
            // is left as it was.
            if (stringData == null || stringData.BaseString == null)
            {
                return false;
            }

            switch (stringData.Request)
            {
                case StringRequest.BASE_STRING:
                {
                    return this.UpdateDisplayStringFromBaseString(
                        stringData);
                }

                case StringRequest.NONE:
                {
                    return this.UpdateDisplayStringWithNoStringRequest(
                        stringData);
                }

                // CPSS requests report success without touching the display string.
                case StringRequest.CPSS:
                case StringRequest.NO_PRODUCT_OVERRIDE_CPSS:
                {
                    return true;
                }

                default:
                {
                    // Requests without built-in handling go to a registered handler; if that fails
                    // the display string is cleared, so stale text is not kept.
                    if (this.StringHandlerUpdateDisplayString(stringData))
                    {
                        return true;
                    }
                    else
                    {
                        stringData.SetDisplayString(string.Empty);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// The external interface to set the display string from StringRequests,
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <param name="feature">
        /// Feature for which to update the display string.
        /// </param>
        /// <returns>
        /// true if the UpdateDisplayString succeeded,
        /// false if it failed.
        /// </returns>
        public bool UpdateDisplayString(StringData stringData, FeatureIdentifierClr feature)
        {
            if (stringData == null || stringData.BaseString == null)
            {
                return false;
            }

            switch (stringData.Request)
            {
                // Only PRODUCT_OVERRIDE requests look at the leaf feature override here; every
                // other request takes the plain single-argument path.
                case StringRequest.PRODUCT_OVERRIDE:
                {
                    string productOverride =
                        this._stringOverrideUtility.GetStringOverride(feature.GetLeafFeatureEnumClr());
                    if (productOverride != null)
                    {
                        string productOverrideDisplayString =
                            LoadString(
                                productOverride,
                                false);
                        // An override key that resolves to nothing or to empty text falls back to
                        // the base string resource.
                        if (productOverrideDisplayString != null && productOverrideDisplayString.Length > 0)
                        {
                            stringData.SetDisplayString(productOverrideDisplayString);
                            return true;
                        }
                    }

                    stringData.SetDisplayString(
                        LoadString(
                            stringData.BaseString));
                    return true;
                }

                default:
                {
                    return this.UpdateDisplayString(stringData);
                }
            }
        }

        /// <summary>
        /// The external interface to set the display string from StringRequests,
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <param name="feature">
        /// Feature for which to update the display string.
        /// </param>
        /// <param name="value">
        /// Value for which to update the display string.
        /// </param>
        /// <returns>
        /// true if the UpdateDisplayString succeeded,
        /// false if it failed.
        /// </returns>
        public bool UpdateDisplayString(
            StringData stringData,
            FeatureIdentifierClr feature,
            ValueEnum value,
            DisplayContext context = DisplayContext.UNSPECIFIED)
        {
            // The override is looked up for every call, but it is used only when the request type
            // allows overrides; the excluded types drop it even when it exists.
            string productOverride = this._stringOverrideUtility.GetStringOverride(
                feature.GetLeafFeatureEnumClr(),
                value,
                this._featureManagerProvider);
            if (productOverride != null
                && stringData.Request != StringRequest.NO_PRODUCT_OVERRIDE
                && stringData.Request != StringRequest.NO_PRODUCT_OVERRIDE_CPSS
                && stringData.Request != StringRequest.UNSPECIFIED
                && stringData.Request != StringRequest.UNSPECIFIED_TYPE
                && stringData.Request != StringRequest.UNSPECIFIED_COLOR)
            {
                string productOverrideDisplayString =
                    LoadString(
                        productOverride,
                        false);
                // An override whose resource is missing or empty falls through to normal request
                // handling instead of blanking the string.
                if (productOverrideDisplayString != null && productOverrideDisplayString.Length > 0)
                {
                    stringData.SetDisplayString(productOverrideDisplayString);
                    return true;
                }
            }

            switch (stringData.Request)
            {
                case StringRequest.BASE_STRING:
                {
                    return this.UpdateDisplayStringFromBaseString(
                        stringData);
                }

                case StringRequest.NONE:
                // NO_PRODUCT_OVERRIDE then loads the base string resource like NONE does, once the
                // override has been skipped.
                case StringRequest.NO_PRODUCT_OVERRIDE:
                {
                    return this.UpdateDisplayStringWithNoStringRequest(
                        stringData);
                }

                case StringRequest.FROM_DATA_MODEL:
                {
                    return this.UpdateDisplayStringFromDataModel(
                        stringData,
                        feature,
                        value);
                }

                case StringRequest.CPSS:
                case StringRequest.NO_PRODUCT_OVERRIDE_CPSS:
                {
                    return true;
                }

                default:
                {
                    // The feature, value and context go to the handler so it does not have to
                    // resolve them itself.
                    if (this.StringHandlerUpdateDisplayString(stringData, feature, value, context))
                    {
                        return true;
                    }
                    else
                    {
                        stringData.SetDisplayString(string.Empty);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// This gets the string from the Visual Studio's string table.  Intended for use during
        /// printer jobs when we don't want to update UI.
        /// </summary>
        /// <param name="resourceId">
        /// The string's resource ID.
        /// </param>
        /// <param name="assertOnFailure">
        /// whether or not to assert if its not found.
        /// </param>
        /// <returns>
        /// The string from the string table.
        /// </returns>
        public string LoadString(string resourceId, bool assertOnFailure = true)
        {
            // The main text resources are searched first and the temporary strings second, so a
            // key present in both resolves to the main table.
            string textString = VoyagerDesktopUIServices.TextResources.TextResources.ResourceManager.GetString(resourceId);
            if (textString == null)
            {
                textString = VoyagerDesktopUIServices.TextResources.TemporaryStrings.ResourceManager.GetString(resourceId);
                // Null is returned when neither table has the key; the assertion fires only when
                // assertOnFailure is true.
                if ((textString == null) && assertOnFailure)
                {
                    ObrefenDebug.Assert(
                        false,
                        "Display string " + resourceId + " not found in TextResources!");
                }
            }

            return textString;
        }

        /// <summary>
        /// Registers a StringRequestHandler for a particular StringRequest type.
        /// </summary>
        /// <param name="request">
        /// The StringRequest type.
        /// </param>
        /// <param name="handler">
        /// The StringRequestHandler.
        /// </param>
        public void RegisterStringRequestHandler(StringRequest request, IStringRequestHandler handler)
        {
            IStringRequestHandler existingActionTaker;
            // The assertion flags a duplicate registration in debug builds; Dictionary.Add then
            // throws ArgumentException for the duplicate key in any build.
            ObrefenDebug.Assert(
                !this._stringRequestHandlers.TryGetValue(
                    request,
                    out existingActionTaker),
                "Attempting to add second handler for StringRequest." + request.ToString());
            _stringRequestHandlers.Add(request, handler);
        }

        /// <summary>
        ///  Registers a StringRequestListener for a particular StringRequest type.
        ///  </summary>
        /// <param name="request">
        /// The StringRequest type.
        /// </param>
        /// <param name="listener">
        /// The StringRequestListener.
        /// </param>
        public void RegisterStringRequestListener(StringRequest request, IStringRequestListener listener)
        {
            List<IStringRequestListener> listeners;

            // A listener list is created the first time a request type is used and is kept even
            // after it becomes empty.
            if (!_stringRequestListeners.TryGetValue(request, out listeners))
            {
                listeners = new List<IStringRequestListener>();
                _stringRequestListeners.Add(request, listeners);
            }

            // The duplicate check only asserts; the listener is still added, so a duplicate would
            // be notified twice.
            ObrefenDebug.Assert(
                !listeners.Contains(listener),
                "Attempting to add second listener for StringRequest." +
                request.ToString());
            listeners.Add(listener);
        }

        /// <summary>
        /// Removes a StringRequestListener for a particular StringRequest type.
        /// </summary>
        /// <param name="request">
        /// The StringRequest type.
        /// </param>
        /// <param name="listener">
        /// The StringRequestListener.
        /// </param>
        public void RemoveStringRequestListener(StringRequest request, IStringRequestListener listener)
        {
            List<IStringRequestListener> listeners;

            if (_stringRequestListeners.TryGetValue(request, out listeners))
            {
                listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Tells the registered StringRequestListeners for a
        /// StringRequest type that the value has changed.
        /// </summary>
        /// <param name="request">
        /// The StringRequest type.
        /// </param>
        /// <param name="displayString">
        /// Value to pass to the listeners.
        /// </param>
        public void NotifyListeners(StringRequest request, string displayString)
        {
            List<IStringRequestListener> listeners;

            if (_stringRequestListeners.TryGetValue(request, out listeners))
            {
                // Listeners are called in registration order; removing a listener from inside its
                // callback changes the list during enumeration and throws
                // InvalidOperationException.
                foreach (IStringRequestListener listener in listeners)
                {
                    listener.ProcessStringRequestValueChanged(request, displayString);
                }
            }
        }

        /// <summary>
        /// Gets a string from the text resources with the provided base string.
        /// </summary>
        /// <param name="s">
        /// The string to look up.
        /// </param>
        /// <returns>
        /// The look up string.
        /// </returns>
        public string GetStringFromTextResources(string s)
        {
            // The one-argument StringData constructor is expected to pick the request type, which
            // decides whether s is used verbatim or looked up as a resource key.
            StringData sd = new StringData(s);
            this.UpdateDisplayString(sd);
            return sd.DisplayString;
        }

        /// <summary>
        /// Sets the DisplayString of a StringData object using StringRequest.BASE_STRING.
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <returns>
        /// true if successful.
        /// false if unsuccessful.
        /// </returns>
        private bool UpdateDisplayStringFromBaseString(StringData stringData)
        {
            stringData.SetDisplayString(stringData.BaseString);
            return true;
        }

        /// <summary>
        /// Sets the DisplayString of a StringData object using StringRequest.NO_PRODUCT_OVERRIDE.
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <returns>
        /// true if successful.
        /// false if unsuccessful.
        /// </returns>
        private bool UpdateDisplayStringWithNoStringRequest(StringData stringData)
        {
            stringData.SetDisplayString(
                LoadString(
                    stringData.BaseString));
            return true;
        }

        /// <summary>
        /// Sets the DisplayString of a StringData object using StringRequest.FROM_DATA_MODEL.
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <param name="feature">
        /// The Feature for which to gather the display string.
        /// </param>
        /// <param name="value">
        /// The Value for which to gather the display string.
        /// </param>
        /// <returns>
        /// true if successful.
        /// false if unsuccessful.
        /// </returns>
        private bool UpdateDisplayStringFromDataModel(StringData stringData, FeatureIdentifierClr feature, ValueEnum value)
        {
            IOptionFeatureManager optionFeatureManager = this._featureManagerProvider.GetOptionFeatureManager(feature);
            if (optionFeatureManager == null)
            {
                // With no feature manager for the feature the string is cleared and the call
                // fails.
                stringData.SetDisplayString(string.Empty);
                return false;
            }
            string stringFromDataModel = optionFeatureManager.GetDisplayStringForValue(value);

            // An empty or null data model string leaves DisplayString unchanged while returning
            // false, unlike the missing manager case, which clears it.
            if (stringFromDataModel != null && stringFromDataModel.Length > 0)
            {
                stringData.SetDisplayString(stringFromDataModel);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Handles a StringData with a StringRequest not managed by this StringRequestManager.
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <returns>
        /// true if successful.
        /// false if unsuccessful.
        /// </returns>
        private bool StringHandlerUpdateDisplayString(StringData stringData)
        {
            IStringRequestHandler handler;
            if (_stringRequestHandlers.TryGetValue(
                stringData.Request,
                out handler))
            {
                return handler.UpdateDisplayString(this, stringData);
            }

            // No handler is registered for this request type; debug builds assert, and the caller
            // clears the display string.
            ObrefenDebug.Assert(
                false,
                "Unable to find handler for string request: " +
                stringData.Request.ToString());

            return false;
        }

        /// <summary>
        /// Handles a StringData with a StringRequest not managed by this StringRequestManager.
        /// Includes value to pass to the handler, instead of letting the handler go get the value.
        /// </summary>
        /// <param name="stringData">
        /// The StringData object to update.
        /// </param>
        /// <param name="value">
        /// The Value for which to gather the display string.
        /// </param>
        /// <returns>
        /// true if successful.
        /// false if unsuccessful.
        /// </returns>
        private bool StringHandlerUpdateDisplayString(
            StringData stringData,
            FeatureIdentifierClr feature,
            ValueEnum value,
            DisplayContext context)
        {
            IStringRequestHandler handler;
            if (_stringRequestHandlers.TryGetValue(
                stringData.Request,
                out handler))
            {
                return handler.UpdateDisplayString(this, stringData, feature, value, context);
            }

            ObrefenDebug.Assert(
                false,
                "Unable to find handler for string request: " +
                stringData.Request.ToString());

            return false;
        }
    }
}
