namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    // abstraction for an authentication class
    public abstract class Authenticate
    {

        /// <summary>
        /// Subclasses build the credential string from the source and info; it is called only when
        /// the user has not cancelled.
        /// </summary>
        protected internal abstract string doAuthorization(iCredentialsSource logon, AuthInfo info);

        // Constructor represents the object used for gathering
        // authentication information.
        // @param The Credentials source that has the authentication
        // details.
        public Authenticate(iCredentialsSource source)
        {
            this.credentials = source;
        }

        // Attribute to retrieve the Credentials supplied to this
        // object.
        // @return The Credentials object given to this AuthenticationHandler.
        private iCredentialsSource credentials;
        /// <summary>
        /// Private, so subclasses receive the source only through the logon argument of
        /// doAuthorization.
        /// </summary>
        private iCredentialsSource CredentialsSource
        {
            get
            {
                return credentials;
            }

        }

        /**
      * Method that prompts the user for authorization credentials. This
      * will only be called the first time that the user is authorized for
      * an operation.
      *
        * @param info     The Authentication info that contains information
        *    regarding the authorization process being invoked..
    * @return the value for the authorization of the user (USERNAME:PASSWORD, for example).
      *
      * Returns null if the user pressed cancel and wishes to not be authorized.
      */
        private bool canceled = false;
        internal bool isCancelled()
        {
            return canceled;
        }

        /// <summary>
        /// A stale request skips acquisition, so auth stays null and doAuthorization is handed a
        /// null source.
        /// </summary>
        public string getCredentials(AuthInfo info)
        {
            string retCredentials = null;

            iCredentialsSource auth = null;

            // canceled persists across calls, so for a stale request the result of the previous
            // acquire still decides whether doAuthorization runs.
            if (!info.Stale)
            {

                auth = this.CredentialsSource;
                // acquire's return value is stored as the cancel flag: true means the user
                // cancelled.
                canceled = auth.acquire(info.Realm, info.ServerName);
                // The source is released right after acquire, before doAuthorization reads it. If
                // acquire throws, release is skipped.
                auth.release();
            }

            if (!canceled)
                retCredentials = doAuthorization(auth, info);

            // null is returned when the user cancelled.
            return retCredentials;
        }




    }
}
