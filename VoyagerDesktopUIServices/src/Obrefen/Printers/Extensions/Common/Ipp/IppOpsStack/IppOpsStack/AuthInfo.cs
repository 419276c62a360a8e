/*
 * Holds one server's authentication challenge for a single request method. The server and method
 * are fixed at construction. The Digest challenge parts (realm, qop, nonce, domain, opaque, stale,
 * algorithm), the client nonce, the nonce count and the auth type are set afterwards through
 * properties. DigestAuth reads these values to build its header and writes Nonce_count back on
 * every call, so one AuthInfo instance carries the running count from one header to the next.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	using Utility;
	using System.Text;

	public class AuthInfo
	{
		private string server;
		private string method;
		private string realm = null;
		private string qop = null;
		private string nonce = null;
		private string domain = null;
		private string opaque = null;
		private bool stale = false;
		private string algorithm = null;
		private string cnonce = null;
		/// <summary>
		/// Starts at zero; DigestAuth.populate raises it by one before each header is built, so the
		/// first header carries count 1.
		/// </summary>
		private int nonce_count = 0;
		private string authType;

		public AuthInfo(string server, string method)
		{
			this.method = method;
			this.server = server;
		}

		public string ServerName
		{
			get 
			{
				return server;
			}
		}

		public string Method
		{
			get 
			{
				return method;
			}
		}

		public string Realm
		{
			get 
			{
				return realm;
			}
			set 
			{
				realm = value;
			}
		}

		public string Quality
		{
			get 
			{
				return qop;
			}
			set 
			{
				qop = value;
			}
		}

		public string Nonce
		{
			get 
			{
				return nonce;
			}
			set 
			{
				nonce = value;
			}
		}

		public string Opaque
		{
			get 
			{
				return opaque;
			}
			set 
			{
				opaque = value;
			}
		}

		public bool Stale
		{
			get 
			{
				return stale;
			}
			set 
			{
				stale = value;
			}
		}

		public string Algorithm
		{
			get 
			{
				return algorithm;
			}
			set 
			{
				algorithm = value;
			}
		}

		/// <summary>
		/// Reads the same qop field as Quality and has no setter, so the value can only be set
		/// through Quality.
		/// </summary>
		public string Qop
		{
			get 
			{
				return qop;
			}
		}

		public string Cnonce
		{
			get 
			{
				return cnonce;
			}
			set 
			{
				cnonce = value;
			}
		}

		public int Nonce_count
		{
			get 
			{
				return nonce_count;
			}
			set 
			{
				nonce_count = value;
			}
		}

		public string Domain
		{
			get 
			{
				return domain;
			}
			set 
			{
				domain = value;
			}
		}

		public string AuthType
		{
			get 
			{
				return authType;
			}
			set 
			{
				authType = value;
			}
		}

		/// <summary>
		/// Null strings append nothing, so an unset realm shows as "realm = ". The bool and int
		/// print through their own ToString, for example "stale = False, nonce_count = 0".
		/// </summary>
		public override string ToString() 
		{
			StringBuilder b = new StringBuilder(500);
			b.Append("server = ");
			b.Append(server);

			b.Append(", method = ");
			b.Append(method);

			b.Append(", realm = ");
			b.Append(realm);

			b.Append(", qop = ");
			b.Append(qop);

			b.Append(", nonce = ");
			b.Append(nonce);

			b.Append(", domain = ");
			b.Append(domain);

			b.Append(", opaque = ");
			b.Append(opaque);

			b.Append(", stale = ");
			b.Append(stale);

			b.Append(", algorithm = ");
			b.Append(algorithm);

			b.Append(", cnonce = ");
			b.Append(cnonce);

			b.Append(", nonce_count = ");
			b.Append(nonce_count);

			b.Append(", authType = ");
			b.Append(authType);

			return b.ToString();

		} //toString()

	} ////AuthInfo
}
