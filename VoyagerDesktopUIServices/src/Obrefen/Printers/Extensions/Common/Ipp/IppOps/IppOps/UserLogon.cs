namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    using IppOpsStack = IppOpsStack.IppOpsStack;

    /// <summary>
    /// Supplies HTTP authentication credentials to the stack on request.
    /// </summary>
    public class UserLogon : IppOpsStack.iCredentialsSource
    {
        string name;
        string password;
        bool namePassWordSet;

        /// <summary>
        /// Constructor 
        /// </summary>
        public UserLogon()
        {
            namePassWordSet = false;
        }

        /// <summary>
        /// Constructor which accepts user name and password which 
        /// could be used if the ipp server mandates http authentication.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        public UserLogon(string userName, string userPassword)
        {
            name = userName;
            password = userPassword;
            namePassWordSet = true;
        }

        /// <summary>
		///  Called when an authorization response is received form the ipp Server (See RFC 2617)
		/// </summary>
        /// <param name="realm"></param>
        /// <param name="dstHost"></param>
        /// <returns></returns>
        public bool acquire(string realm, string dstHost)
        {
            // Without credentials from the constructor, fixed default values are loaded on the
            // first challenge.
            if (!namePassWordSet)
            {
                name = "DefaultUser";
                password = "<default-password>";
            }
            // Always returns false, whether or not credentials were set.
            return false;
        }

        /// <summary>
        /// returns the user name used by the WWW Authentication
        /// </summary>
        public string Username
        {
            get { return name; }
        }


        /// <summary>
        ///  returns the password used by the WWW Authentication 
        /// </summary>
        public string Password
        {
            get { return password; }
        }

        /// <summary>
        /// called after request is re-sent after http authorization;
		/// this method, which is the OPTIONAL release() clears
		///  any sensitive information you may have accumulated.
		///  We don't have any behaviors in this case
        /// </summary>
        public void release()
        {
            //do nothing
        }
    }
}
