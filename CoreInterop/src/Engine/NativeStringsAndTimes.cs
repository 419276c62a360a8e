using System;
using System.Runtime.InteropServices;

/// <summary>
/// The text accessors the interop wrappers use, and the CXStrings the engine hands to them.
/// </summary>
public unsafe partial struct CXString
{
    [ThreadStatic]
    private static CXString* t_pTemporary;

    public char* m_psBackingStore
    {
        get { fixed (CXString* p = &this) { return *(char**)p; } }
    }

    public char* EmbeddedPointerToNullTerminatedArrayOfCharacters => m_psBackingStore;

    /// <summary>
    /// A CXString that owns a copy of s; CXString.Destroy frees the copy, NativeHandle.Free the
    /// block.
    /// </summary>
    internal static CXString* Create(string s)
    {
        CXString* p = (CXString*)NativeHandle.Allocate((ulong)sizeof(CXString));
        *(char**)p = NativeStrings.Allocate(s);
        return p;
    }

    internal static void Free(CXString* p)
    {
        Destroy(p);
        NativeHandle.Free(p);
    }

    /// <summary>
    /// This thread's scratch CXString, pointing at the interned copy of s; valid until the next
    /// call on the thread.
    /// </summary>
    internal static CXString* Temporary(string s)
    {
        if (t_pTemporary == null)
        {
            t_pTemporary = (CXString*)NativeHandle.Allocate((ulong)sizeof(CXString));
        }
        *(char**)t_pTemporary = NativeStrings.Intern(s);
        return t_pTemporary;
    }

    /// <summary>
    /// Frees the text unless it is interned or the shared empty string.
    /// </summary>
    internal static void ReleaseText(CXString* p)
    {
        char* pchData = *(char**)p;
        if (!NativeStrings.IsInterned(pchData))
        {
            NativeStrings.Free(pchData);
        }
        *(long*)p = Module1._epPchNil;
    }
}

/// <summary>
/// A point in time, kept as UTC ticks in the first 8 bytes of the 44-byte native block.
/// </summary>
public unsafe partial struct UtcTime
{
    internal long UtcTicks
    {
        get { fixed (int* p = &storage) { return *(long*)p; } }
        set { fixed (int* p = &storage) { *(long*)p = value; } }
    }
}
