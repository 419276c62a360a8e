/*
 * Holds one native string pointer in eight bytes. MoveFrom hands it to self and leaves other
 * holding Module1._epPchNil, skipping a null self. Destroy passes the struct to Module1.apd.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public partial struct CXString
{
	private long m_pchData;

	[SpecialName]
	public unsafe static void MoveFrom(CXString* self, CXString* other)
	{
		if (self != null)
		{
			*(long*)self = *(long*)other;
			*(long*)other = Module1._epPchNil;
		}
	}

	[SpecialName]
	public unsafe static void Destroy(CXString* self)
	{
		Module1.apd(self);
	}
}
