using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// One row of the special pages list: the page, its three lines of text, and which of the
    /// row's buttons apply to it.
    /// </summary>
    public class SpecialPagesDisplayItem
    {
        public SpecialPagesDisplayItem(SpecialPageItem item, string title, string secondaryInfo, string tertiaryInfo, bool canMoveUp, bool canMoveDown, bool canEdit)
        {
            Item = item;
            Title = title;
            SecondaryInfo = secondaryInfo;
            TertiaryInfo = tertiaryInfo;
            CanMoveUp = canMoveUp;
            CanMoveDown = canMoveDown;
            CanEdit = canEdit;
        }

        public SpecialPageItem Item { get; private set; }
        public string Title { get; private set; }
        public string SecondaryInfo { get; private set; }
        public string TertiaryInfo { get; private set; }
        public bool CanMoveUp { get; private set; }
        public bool CanMoveDown { get; private set; }
        public bool CanEdit { get; private set; }
    }
}
