using System;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Converts IPv6 addresses to and from the form a URL needs ("[fe80::1%254]").
    /// </summary>
    public static class IpAddressUtility
    {
        // Brackets the address and escapes the '%' of a zone index.
        public static string MakeIPv6AddressUrlReady(string sIPv6Address)
        {
            return "[" + sIPv6Address.Replace("%", "%25") + "]";
        }

        // Undoes MakeIPv6AddressUrlReady; other addresses and host names are returned unchanged.
        public static string UnescapeUrlReadyIpOrHostname(string sIpOrHostName)
        {
            if ((sIpOrHostName != null) && sIpOrHostName.StartsWith("[", StringComparison.Ordinal) && sIpOrHostName.EndsWith("]", StringComparison.Ordinal))
            {
                return sIpOrHostName.Substring(1, sIpOrHostName.Length - 2).Replace("%25", "%");
            }
            return sIpOrHostName;
        }
    }
}
