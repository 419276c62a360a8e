namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// A menu entry that toggles an option on and off; menus draw it with a check mark instead of
    /// a selection dot.
    /// </summary>
    public class ToggleOptionItem
    {
        public ToggleOptionItem(OptionItem option)
        {
            Option = option;
        }

        public OptionItem Option { get; private set; }

        public override string ToString()
        {
            return Option.ToString();
        }
    }
}
