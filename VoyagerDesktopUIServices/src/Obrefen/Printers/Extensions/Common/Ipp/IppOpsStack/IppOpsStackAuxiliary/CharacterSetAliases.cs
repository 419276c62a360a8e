using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
	/// <summary>
	/// This class is to map an IPP character set to another character set
	/// that can be used in CSharp calls.
	/// </summary>
	public class CharacterSetAliases
	{
		/// <summary>
		/// The two arrays are parallel: index i must name the same charset in both, so add or
		/// remove entries in pairs.
		/// </summary>
		private static readonly string[] ippCharsetTable =
			{
				"UTF-8",
				"iso-8859-1",
				"us-ascii"
			};

		private static readonly string[] csharpEncodingTable =
			{
				"utf-8",
				"iso-8859-1",
				"us-ascii"
			};

		/// <summary>
		/// Get the equivalent C# encoding name for the given IPP encoding name.
		/// </summary>
		/// <param name="name"> name of encoding </param>
		/// <returns> The equivalent C# encoding name. </returns>
		public static string getName(string name)
		{
			if (name != null)
			{
				for (int i = 0; i < ippCharsetTable.Length; i++)
				{
                    // Matching ignores case. A null name or one not in the table is returned
                    // unchanged and must then be accepted by Encoding.GetEncoding as it is.
                    if (name.Equals(ippCharsetTable[i], StringComparison.OrdinalIgnoreCase))
						return csharpEncodingTable[i];
				}
			}
			return name;
		}
	}
}
