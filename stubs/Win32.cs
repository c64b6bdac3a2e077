// Stand-in for the Windows SDK and C runtime types that the module uses: their layouts only, for
// Linux, where the Windows headers can't be had.
using System.Runtime.InteropServices;

/// <summary>
/// A calendar date and time: wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond,
/// wMilliseconds.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _SYSTEMTIME
{
    internal ushort wYear;
    internal ushort wMonth;
    internal ushort wDayOfWeek;
    internal ushort wDay;
    internal ushort wHour;
    internal ushort wMinute;
    internal ushort wSecond;
    internal ushort wMilliseconds;
}

/// <summary>
/// Broken-down time: 9 ints, from tm_sec to tm_isdst.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct tm
{
}

/// <summary>
/// A VARIANT: the type at 0, the value at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct tagVARIANT
{
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct _RTL_CRITICAL_SECTION
{
}

internal struct HKEY__
{
}

internal struct HINSTANCE__
{
}

internal struct __std_exception_data
{
}

internal struct _s__ThrowInfo
{
}

internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// A CString: the pointer to its chars, with the string data header 24 bytes before them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CString
{
}

/// <summary>
/// Holds a CComCriticalSection at 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CriticalSectionHolder
{
}

// Trace categories.
internal struct mu
{
}

internal struct mw
{
}

internal struct my
{
}

internal struct na
{
}

internal struct nc
{
}

internal struct ne
{
}

internal struct ng
{
}

internal struct ni
{
}

internal struct nk
{
}

internal struct nm
{
}

internal struct no
{
}

internal struct nq
{
}

internal struct ns
{
}

internal struct nu
{
}

internal struct nw
{
}

internal struct ny
{
}

internal struct oa
{
}

internal struct oc
{
}

internal struct oe
{
}

internal struct og
{
}

internal struct oi
{
}

internal struct ok
{
}

internal struct om
{
}
