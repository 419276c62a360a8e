namespace Obrefen.Printers.Extensions.Common.Utility
{
    using System.Runtime.InteropServices.WindowsRuntime;

    public interface IUserPropertyBagSyncer
    {
        void SyncBool(string propertyName, bool value);

        /// <summary>
        /// ReadOnlyArray: the caller's bytes are passed in only; changes are not copied back.
        /// </summary>
        void SyncBytes(string propertyName, [ReadOnlyArray] byte[] value);

        void SyncInt(string propertyName, int value);

        void SyncString(string propertyName, string value);

        /// <summary>
        /// ReadOnlyArray: content is passed in only; changes are not copied back.
        /// </summary>
        void SyncBytesToStream(string propertyName, [ReadOnlyArray] byte[] content);
    }
}
