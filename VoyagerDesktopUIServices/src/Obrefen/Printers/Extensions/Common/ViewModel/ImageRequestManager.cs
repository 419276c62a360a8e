/*
 * Resolves image file names for ImageData. Direct requests return the data's Source as is. Every
 * other ImageRequest kind is passed to the single handler registered for that kind, with this
 * manager passed along to it. The manager also keeps lists of listeners per request kind, and
 * NotifyListeners calls back those registered for one kind. Handlers must be registered before any
 * non-direct lookup, or the lookup asserts and yields null.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class ImageRequestManager
    {
        #region Public methods

        public ImageRequestManager(IUIServices uiServices, IFeatureManagerProvider featureManagerProvider)
        {
            _uiServices = uiServices;
            _featureManagerProvider = featureManagerProvider;
        }

        /// <summary>
        /// Null input yields null. The two overloads differ only in whether a ValueEnum is
        /// forwarded to the handler.
        /// </summary>
        public string GetImageFilename(ImageData imageData)
        {
            if (imageData == null)
            {
                return null;
            }
            
            ImageRequest imageRequest = imageData.Request;
            if (imageRequest == ImageRequest.Direct)
            {
                // If it's a direct request, then return the source property.
                return imageData.Source;
            }
            return GetImageFilenameFromHandler(imageData);
        }

        /// <summary>
        /// Same path as the single-argument overload, but the handler receives the value to resolve
        /// the image for.
        /// </summary>
        public string GetImageFilename(ImageData imageData, ValueEnum value)
        {
            if (imageData == null)
            {
                return null;
            }
            
            ImageRequest imageRequest = imageData.Request;
            if (imageRequest == ImageRequest.Direct)
            {
                // If it's a direct request, then return the source property.
                return imageData.Source;
            }
            return GetImageFilenameFromHandler(imageData, value);
        }

        /// <summary>
        /// One handler per request kind. A second registration trips the assert, and Dictionary.Add
        /// then throws ArgumentException.
        /// </summary>
        public void RegisterImageRequestHandler(ImageRequest request, IImageRequestHandler handler)
        {
            IImageRequestHandler existingActionTaker;

            ObrefenDebug.Assert(!_imageRequestHandlers.TryGetValue(request, out existingActionTaker), "attempting to add second handler for " + request);

            _imageRequestHandlers.Add(request, handler);
        }

        /// <summary>
        /// The listener list for a kind is created on its first registration.
        /// </summary>
        public void RegisterImageRequestListener(ImageRequest request, IImageRequestListener listener)
        {
            List<IImageRequestListener> listeners = null;
            if (!_imageRequestListeners.TryGetValue(request, out listeners))
            {
                listeners = new List<IImageRequestListener>();
                _imageRequestListeners.Add(request, listeners);
            }

            // List.Add accepts duplicates, so this assert is the only check against registering a
            // listener twice.
            ObrefenDebug.Assert(!listeners.Contains(listener), "attempting to add second listener for " + request);

            listeners.Add(listener);
        }

        /// <summary>
        /// A kind with no registered listeners is ignored. Otherwise listeners are called
        /// synchronously in the order they were registered.
        /// </summary>
        public void NotifyListeners(ImageRequest request)
        {
            List<IImageRequestListener> listeners = null;
            if (_imageRequestListeners.TryGetValue(request, out listeners))
            {
                foreach (IImageRequestListener listener in listeners)
                {
                    listener.ProcessImageRequestValueChanged(request);
                }
            }
        }

        #endregion
        
        #region Private methods
        
        /// <summary>
        /// An unregistered kind trips the debug assert and returns null, the same result as null
        /// ImageData.
        /// </summary>
        private string GetImageFilenameFromHandler(ImageData imageData)
        {
            IImageRequestHandler handler;
            if (_imageRequestHandlers.TryGetValue(imageData.Request, out handler))
            {
                return handler.GetImageFilename(this, imageData);
            }

            ObrefenDebug.Assert(false, "Unhandled ImageRequest: " + imageData.Request);

            return null;
        }
        
        private string GetImageFilenameFromHandler(ImageData imageData, ValueEnum value)
        {
            IImageRequestHandler handler;
            if (_imageRequestHandlers.TryGetValue(imageData.Request, out handler))
            {
                return handler.GetImageFilename(this, imageData, value);
            }

            ObrefenDebug.Assert(false, "Unhandled ImageRequest: " + imageData.Request);

            return null;
        }
        
        /// <summary>
        /// Handlers are keyed by request kind; listeners are grouped in lists per kind.
        /// </summary>
        private Dictionary<ImageRequest, IImageRequestHandler> _imageRequestHandlers = new Dictionary<ImageRequest, IImageRequestHandler>();
        private Dictionary<ImageRequest, List<IImageRequestListener>> _imageRequestListeners = new Dictionary<ImageRequest, List<IImageRequestListener>>();

        private IUIServices _uiServices;
        private IFeatureManagerProvider _featureManagerProvider;
        
        #endregion
    }
}
