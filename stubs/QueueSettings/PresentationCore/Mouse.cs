// Stand-in for the mouse cursor of WPF's PresentationCore (System.Windows.Input), which Mono
// lacks. Programs are built against the framework's own assembly; this one, copied beside the
// tests, is loaded in its place under Mono, so that the jobs' logic that sets the wait cursor runs
// there. There is no screen: the override cursor is only kept.
namespace System.Windows.Input
{
    public sealed class Cursor
    {
        internal Cursor(string sName)
        {
            Name = sName;
        }

        internal string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class Cursors
    {
        public static Cursor Arrow { get; } = new Cursor("Arrow");

        public static Cursor Wait { get; } = new Cursor("Wait");
    }

    public static class Mouse
    {
        public static Cursor OverrideCursor { get; set; }
    }
}
