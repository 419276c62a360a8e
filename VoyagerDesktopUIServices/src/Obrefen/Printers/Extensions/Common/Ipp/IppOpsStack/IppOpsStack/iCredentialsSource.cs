namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// Where the user name and password for HTTP authentication come from.
    /// </summary>
    public interface iCredentialsSource
    {
        /// <summary>
        /// Gets the credentials for the realm of the host; returns true when the user cancelled.
        /// </summary>
        bool acquire(string realm, string dstHost);

        void release();

        string Username { get; }

        string Password { get; }
    }
}
