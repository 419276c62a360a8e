/*
 * Copies the null-terminated UTF-16 text that a CXString points to into a managed string.
 */
using System.Runtime.CompilerServices;

namespace CoreInterop;

public partial class ConverterClr
{
	public unsafe static string ToString(CXString* krcsToConvert)
	{
		return new string((char*)(*(long*)krcsToConvert));
	}
}
