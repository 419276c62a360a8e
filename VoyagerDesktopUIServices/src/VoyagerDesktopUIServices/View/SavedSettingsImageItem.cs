using System;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// One icon that a saved setting can be given; choosing it hands its name to the tile.
    /// </summary>
    public class SavedSettingsImageItem
    {
        private Action<SavedSettingsImageItem> _onSelected;

        public SavedSettingsImageItem(string imageName, bool isSelected, Action<SavedSettingsImageItem> onSelected)
        {
            ImageName = imageName;
            IsSelected = isSelected;
            _onSelected = onSelected;
        }

        public string ImageName { get; private set; }

        public bool IsSelected { get; private set; }

        public string ImagePath
        {
            get { return ImageData.GetImagePath(ImageName); }
        }

        public void ProcessImageSelection()
        {
            _onSelected(this);
        }
    }
}
