using System.Runtime.InteropServices;

namespace QueueSettingsMgr.MsBiDiSplImpl
{
    public partial class MsBiDiSpl
    {
        // The Windows bidirectional spooler objects (CLSID_BidiSpl and CLSID_BidiRequest of bidispl.h).
        [ComImport, Guid("2A614240-A4C5-4C33-BD87-1BC709331639")]
        internal class BidiSpl
        {
        }

        [ComImport, Guid("B9162A23-45F9-47CC-80F5-FE0FE9B9E1A2")]
        internal class BidiRequest
        {
        }
    }
}
