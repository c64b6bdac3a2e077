// Stand-in for the parts of ATL that the module was built with: the layouts of its types and the
// out-of-line members that Module1 calls. Written from the module's callers for Linux, where ATL
// can't be had.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CComBSTR
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct CComVariant
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CTime
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CFileTimeSpan
    {
    }

    /// <summary>
    /// The OLE date (a double) comes first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct COleDateTime
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CAtlException
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct CComCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct CStringData
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CNilStringData
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IAtlStringMgr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CAtlStringMgr
    {
    }

    /// <summary>
    /// The module's COM module: its lock, a critical section, comes first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct CAtlComModule
    {
    }

    internal struct CAtlReleaseManagedClassFactories
    {
    }
}

internal partial class Module1
{
    [FixedAddressValueType]
    internal static CAtlComModule comModule;
    [FixedAddressValueType]
    internal static bool comModuleCreated;

    /// <summary>
    /// Sets up the module's COM module once and registers DestroyAtlComModule to tear it down at
    /// exit.
    /// </summary>
    internal static unsafe void CreateAtlComModule()
    {
      if (Module1.comModuleCreated)
        return;
      Module1.comModuleCreated = true;
      fixed (CAtlComModule* module = &Module1.comModule)
        Module1.CreateComModule(module);
      Module1.RegisterExitHandler();
    }

    internal static unsafe void DestroyAtlComModule()
    {
      fixed (CAtlComModule* module = &Module1.comModule)
        Module1.DestroyComModule(module);
    }

    /// <summary>
    /// CriticalSectionHolder's finalizer: deletes the critical section that it holds at 0.
    /// </summary>
    internal static unsafe void DestroyCriticalSectionHolder(CriticalSectionHolder* self)
    {
      Module1.DeleteComCriticalSection((CComCriticalSection*) self);
    }

    /// <summary>
    /// Copies count bytes when they fit in dstBytes; otherwise throws E_INVALIDARG through
    /// ThrowHResult.
    /// </summary>
    internal static unsafe void CopyBytesChecked(void* dst, ulong dstBytes, void* src, ulong count)
    {
      if (count > dstBytes)
        Module1.ThrowHResult(-2147024809);
      Module1.memmove(dst, src, count);
    }

    internal static void ThrowHResult(int hr)
    {
      throw Marshal.GetExceptionForHR(hr);
    }

    /// <summary>
    /// Writes the OLE date of a valid time and gives 1, or gives 0 for a time that is not a date.
    /// </summary>
    internal static unsafe int SystemTimeToOleDate(_SYSTEMTIME* systime, double* pDate)
    {
      try
      {
        *pDate = new DateTime((int) systime->wYear, (int) systime->wMonth, (int) systime->wDay, (int) systime->wHour, (int) systime->wMinute, (int) systime->wSecond, (int) systime->wMilliseconds).ToOADate();
        return 1;
      }
      catch (System.Exception ex) when (ex is ArgumentOutOfRangeException || ex is OverflowException)
      {
        return 0;
      }
    }
}
