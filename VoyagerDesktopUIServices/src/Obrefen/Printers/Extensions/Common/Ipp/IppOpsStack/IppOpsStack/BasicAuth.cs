/*
 * Builds an HTTP Basic Authorization header line from the credential source's username and
 * password.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	using System;
	using System.Net;

        public class BasicAuth : Authenticate
        {

            /// <param name="credentials"> </param>
            public BasicAuth(iCredentialsSource credentials) : base(credentials)
            {
            }

            protected internal override string doAuthorization(iCredentialsSource credentials, AuthInfo info)
            {
                string user = credentials.Username;
                string password = credentials.Password;
                // Username and password are joined by a colon, UTF-8 encoded and then Base64
                // encoded; user "a" with password "b" gives "YTpi".
                string authorization = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(user + ":" + password));

                return "Authorization: Basic " + authorization;

            } //doAuthorization(...)

	} ////BasicAuth
}
