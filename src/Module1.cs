/*
 * Holds the low-level helpers for a mixed native and managed module: imports of Windows, C runtime
 * and OLE functions, byte-level copies and allocator wrappers for wide and narrow strings, node
 * and iterator helpers for two int-keyed trees with 40-byte and 56-byte nodes, and GCHandle slots
 * that let native structs hold NPOI spreadsheet objects and Microsoft Project interop objects.
 * Each root type keeps a GCHandle in its first 8 bytes, so an Init method must fill that slot
 * before the Get, Set or Free methods read it, and Free zeroes it again. Workbook and application
 * wrappers are built in raw memory from @new and are released with delete only when construction
 * throws. The rest drives module load and unload: LoadModuleInternal counts a user and records an
 * error message before each step, while OnUnloadEvent, the exit callbacks and a depth-counted
 * managed lock object run teardown and set up the exit-function lists.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using CrtImplementationDetails;
using Microsoft.Office.Interop.MSProject;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

#pragma warning disable 626

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by OnUnloadEvent through Interlocked.Exchange, so only the first unload event that
    /// finds it at 0 goes on to teardown; ResetExitGuardFlag puts it back to 0.
    /// FixedAddressValueType keeps each of these static value fields at one address, so native code
    /// may hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuardFlag;
    /// <summary>
    /// Progress markers for the load, init, unload and exit phases; in this code they are only
    /// written back to Progress.NotStarted by the Reset methods.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProgress;
    [FixedAddressValueType]
    internal static Progress unloadProgress;
    /// <summary>
    /// OnUnloadEvent does nothing while this count is 0; ResetUnloadCount sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int unloadEventCount;
    /// <summary>
    /// Cleared by ResetLoadedFlag; no other code here reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool moduleLoaded;
    [FixedAddressValueType]
    internal static Progress loadProgress;
    [FixedAddressValueType]
    internal static Progress exitProgress;
    /// <summary>
    /// End of the per-domain exit-function list. _initatexit_app_domain sets it equal to
    /// __onexitbegin_app_domain, which marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle pointer for the managed lock object. GetManagedValue turns it back into a
    /// GCHandle, and SetManagedValue nulls it before StoreManagedHandle stores the new value.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* managedHandle;
    /// <summary>
    /// Nesting count for the managed lock object. IncrementLockDepth raises it, and
    /// DecrementLockDepth releases the object when it falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockDepth;
    /// <summary>
    /// Capacity of the per-domain exit list in entries: 256 bytes divided by 8-byte function
    /// pointers gives 32.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Start of the per-domain exit list. The stored value has been passed through EncodePointer,
    /// so it must go through DecodePointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// The exit-list heads are kept in encoded form, and this import turns such a value back into a
    /// usable pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Used by _initatexit_m and _initatexit_app_domain to encode the freshly allocated 256-byte
    /// block before it is stored as the exit-list head.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeNarrowString")]
    internal static extern unsafe void FreeNarrowString(sbyte* psz);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ParseWideInt")]
    internal static extern unsafe int ParseWideInt(char* pwsz);

    [DllImport("ADVAPI32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegQueryValueExW")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExW(HKEY__* hKey, char* lpValueName, uint* lpReserved, uint* lpType, byte* lpData, uint* lpcbData);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ADVAPI32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegCloseKey")]
    internal static extern unsafe int RegCloseKey(HKEY__* hKey);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ADVAPI32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegOpenKeyExW")]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* hKey, char* lpSubKey, uint ulOptions, uint samDesired, HKEY__** phkResult);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeNarrowBuffer")]
    internal static extern unsafe void FreeNarrowBuffer(sbyte* pBuffer);
    
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* pStorage, int rethrow);
    
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow")]
    internal static extern unsafe int __CxxDetectRethrow(void* pExceptionPointers);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* pExceptionPointers, void* pStorage);
    
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter")]
    internal static extern unsafe int __CxxExceptionFilter(void* pException, void* _ExcPtr, int catchFlags, void* pCatchBuffer);
    
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CxxThrowException")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* pExceptionObject, _s__ThrowInfo* pThrowInfo);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "delete")]
    internal static extern unsafe void delete(void* pBlock, ulong cbSize);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo_noreturn")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    
    /// <summary>
    /// Raw allocation used for the workbook and application wrappers. Callers test the result for
    /// null before they construct anything in it.
    /// </summary>
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "new")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong cbSize);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowBadAlloc")]
    internal static extern void ThrowBadAlloc();
    
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__ExceptionPtrCopy")]
    internal static extern unsafe void __ExceptionPtrCopy(void* pDest, void* pSource);
    
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__ExceptionPtrDestroy")]
    internal static extern unsafe void __ExceptionPtrDestroy(void* pExceptionPtr);
    
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeSizedMemory")]
    internal static extern unsafe void FreeSizedMemory(void* pBlock, ulong cbSize);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "delete")]
    internal static extern unsafe void delete(void* pBlock);
    
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_destroy")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* pData);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_copy")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* pSource, __std_exception_data* pDest);
    
    /// <summary>
    /// Byte-count move that accepts overlapping ranges; wmemmove, MoveChars and MoveBytes convert
    /// element counts to bytes before calling it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove")]
    internal static extern unsafe void* memmove(void* dest, void* src, ulong cbSize);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__RTDynamicCast")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* __RTDynamicCast(void* inptr, int VfDelta, void* SrcType, void* TargetType, int isReference);
    
    /// <summary>
    /// A zero result means failure; EnterComCriticalSection then reads GetLastError and turns it
    /// into an HRESULT.
    /// </summary>
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "EnterCriticalSectionChecked")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EnterCriticalSectionChecked(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount, uint Flags);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CreateComModule")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CAtlComModule* CreateComModule(CAtlComModule* pModule);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DestroyComModule")]
    internal static extern unsafe void DestroyComModule(CAtlComModule* pModule);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseComModule")]
    internal static extern unsafe void ReleaseComModule(CAtlComModule* pModule);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SystemTimeToVariantTime")]
    internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* lpSystemTime, double* pvtime);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetProcessHeap")]
    internal static extern unsafe void* GetProcessHeap();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DeleteCriticalSection")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeBlock")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeBlock(void* pBlock);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "UnregisterClassW")]
    internal static extern unsafe int UnregisterClassW(char* lpClassName, HINSTANCE__* hInstance);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "HeapDestroy")]
    internal static extern unsafe int HeapDestroy(void* hHeap);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "HeapAlloc")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapAlloc(void* hHeap, uint dwFlags, ulong dwBytes);

    /// <summary>
    /// RaiseComException calls this with no argument array, so only the code and the flags reach
    /// the handler.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RaiseException")]
    internal static extern unsafe void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, ulong* lpArguments);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "HeapReAlloc")]
    internal static extern unsafe void* HeapReAlloc(void* hHeap, uint dwFlags, void* lpMem, ulong dwBytes);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_errno")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();

    /// <summary>
    /// Gives the length in bytes, not characters, which is why AllocateComBstrCopy pairs it with
    /// SysAllocStringByteLen.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SysStringByteLen")]
    internal static extern unsafe uint SysStringByteLen(char* bstr);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SysAllocStringByteLen")]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* psz, uint len);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetLastError")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "VariantCopy")]
    internal static extern unsafe int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "HeapSize")]
    internal static extern unsafe ulong HeapSize(void* hHeap, uint dwFlags, void* lpMem);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_mktime64")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _mktime64(tm* timeptr);

    /// <summary>
    /// Wrapped by LocalTime; it fills a tm from a 64-bit time value and returns 0 on success.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_localtime64_s")]
    internal static extern unsafe int _localtime64_s(tm* tmDest, long* sourceTime);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "VariantTimeToSystemTime")]
    internal static extern unsafe int VariantTimeToSystemTime(double vtime, _SYSTEMTIME* lpSystemTime);
    
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "HeapFree")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_getFiberPtrId")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Native C runtime shutdown. RunExitCallback calls it only when nativeStartedHere is set.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit")]
    internal static extern void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep")]
    internal static extern void Sleep(uint dwMilliseconds);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__security_init_cookie")]
    internal static extern void __security_init_cookie();

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* pExceptionPointers);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_Init_thread_wait")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool _Init_thread_wait(uint timeout);

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_Init_thread_notify")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_Init_thread_unlock")]
    internal static extern void _Init_thread_unlock();

    [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_Init_thread_lock")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();
    
    /// <summary>
    /// memmove counts bytes, so the character count is doubled for 2-byte UTF-16 units; moving 5
    /// characters moves 10 bytes, and overlapping ranges are allowed.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
      return (char*) Module1.memmove((void*) _S1, (void*) _S2, _N * 2UL);
    }

    /// <summary>
    /// Hands the exception_ptr's storage to __ExceptionPtrDestroy, which releases whatever
    /// exception it refers to.
    /// </summary>
    internal static unsafe void DestroyExceptionPtrValue(std.exception_ptr* self)
    {
      Module1.__ExceptionPtrDestroy((void*) self);
    }
	
    /// <summary>
    /// Assignment form: copies _Rhs into self through __ExceptionPtrCopy and returns self so
    /// assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* CopyExceptionPtrValue(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
      Module1.__ExceptionPtrCopy((void*) self, (void*) _Rhs);
      return self;
    }

    internal static unsafe void* @new(ulong _Size, void* _Where)
    {
      return _Where;
    }

    /// <summary>
    /// A zero count skips memmove and simply returns the destination; otherwise the count is
    /// doubled to bytes, so 3 characters move 6 bytes.
    /// </summary>
    internal static unsafe char* MoveChars(char* _First1, char* _First2, ulong _Count)
    {
      char* target;
      if (_Count != 0UL)
        target = (char*) Module1.memmove((void*) _First1, (void*) _First2, _Count * 2UL);
      else
        target = _First1;
      return target;
    }

    /// <summary>
    /// Copies a single 16-bit unit by reading and writing it through a short pointer.
    /// </summary>
    internal static unsafe void CopyWideChar(char* _Left, char* _Right)
    {
      *(short*) _Left = *(short*) _Right;
    }

    /// <summary>
    /// Same as MoveChars but for 1-byte units, so the count goes to memmove unchanged; a zero count
    /// returns _First1 without calling it.
    /// </summary>
    internal static unsafe sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
      sbyte* target;
      if (_Count != 0UL)
        target = (sbyte*) Module1.memmove((void*) _First1, (void*) _First2, _Count);
      else
        target = _First1;
      return target;
    }

    /// <summary>
    /// Copies one byte from _Right to _Left.
    /// </summary>
    internal static unsafe void CopyByte(sbyte* _Left, sbyte* _Right)
    {
      *_Left = *_Right;
    }

    /// <summary>
    /// Copy-construction that ignores the other container: the first 8 bytes of self are set to 0,
    /// so the new base never shares the source's pointer.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base12* InitContainerBase(std._Container_base12* self, std._Container_base12* other)
    {
      *(long*) self = 0L;
      return self;
    }

    /// <summary>
    /// A null parent leaves the iterator untouched; otherwise the parent's first 8-byte field is
    /// copied into the iterator's first field.
    /// </summary>
    internal static unsafe void AdoptContainer(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
      if (_Parent == null)
        return;
      *(long*) self = *(long*) _Parent;
    }

    /// <summary>
    /// The type has no data, so assignment copies nothing and only returns self; AssignEmptyTuple
    /// below works the same way.
    /// </summary>
    [SpecialName]
    internal static unsafe std.bs* AssignBs(std.bs* self, std.bs* other)
    {
      return self;
    }

    [SpecialName]
    internal static unsafe std.empty_tuple* AssignEmptyTuple(std.empty_tuple* self, std.empty_tuple* other)
    {
      return self;
    }

    internal static unsafe SolviRo.IWorkbook* CreateBinaryWorkbook()
    {
      SolviRo.CWorkbook* workbook = (SolviRo.CWorkbook*) Module1.@new(48UL);
      // Stays false only if HSSFWorkbook or InitWorkbook throws, which is the one case where the
      // finally block must give the raw block back.
      bool constructed = false;
      SolviRo.CWorkbook* result;
      try
      {
        // If @new returned null there is nothing to construct, and the null pointer is passed back
        // to the caller.
        if (workbook != null)
        {
          result = Module1.InitWorkbook(workbook, new HSSFWorkbook());
          constructed = true;
        }
        else
        {
          result = (SolviRo.CWorkbook*) 0;
          constructed = true;
        }
      }
      finally
      {
        // Runs while an exception is leaving the try block, so a failed construction does not leak
        // the 48 bytes; on success the block belongs to the caller and must not be freed here.
        if (!constructed)
          Module1.delete((void*) workbook, 48UL);
      }
      return (SolviRo.IWorkbook*) result;
    }

    /// <summary>
    /// Same allocate, construct and free-on-throw sequence as CreateBinaryWorkbook, but wraps an
    /// NPOI XSSFWorkbook, the XML-based workbook format.
    /// </summary>
    internal static unsafe SolviRo.IWorkbook* CreateXmlWorkbook()
    {
      SolviRo.CWorkbook* workbook = (SolviRo.CWorkbook*) Module1.@new(48UL);
      bool constructed = false;
      SolviRo.CWorkbook* result;
      try
      {
        if (workbook != null)
        {
          result = Module1.InitWorkbook(workbook, new XSSFWorkbook());
          constructed = true;
        }
        else
        {
          result = (SolviRo.CWorkbook*) 0;
          constructed = true;
        }
      }
      finally
      {
        // Frees the raw block only when InitWorkbook or the XSSFWorkbook constructor threw, using
        // the same 48-byte size that was requested.
        if (!constructed)
          Module1.delete((void*) workbook, 48UL);
      }
      return (SolviRo.IWorkbook*) result;
    }

    /// <summary>
    /// Shorter overload that takes all of _Right: it forwards position 0 and count ulong.MaxValue
    /// for _Right to the six-argument ReplaceRange.
    /// </summary>
    internal static unsafe std.wstring* ReplaceRange(std.wstring* self, ulong _Off, ulong _N0, std.wstring* _Right)
    {
      return Module1.ReplaceRange(self, _Off, _N0, _Right, 0UL, ulong.MaxValue);
    }

    /// <summary>
    /// The wstring and string pair, storage, data and buffer types are destroyed with no action at
    /// all; these empty bodies free nothing and change no memory.
    /// </summary>
    internal static unsafe void DestroyWstringPair(std.wstring_pair* self)
    {
    }

    internal static unsafe void DestroyStringPair(std.string_pair* self)
    {
    }

    internal static unsafe void DestroyWstringStorage(std.wstring_storage* self)
    {
    }

    internal static unsafe void DestroyStringStorage(std.string_storage* self)
    {
    }

    internal static unsafe void DestroyWstringData(std.wstring_data* self)
    {
    }

    internal static unsafe void DestroyStringData(std.string_data* self)
    {
    }

    internal static unsafe void DestroyWstringDataBuffer(std.wstring_data._Bxty* self)
    {
    }

    internal static unsafe void DestroyStringDataBuffer(std.string_data._Bxty* self)
    {
    }

    /// <summary>
    /// Keeps the allocator passed as other and ignores self, so the result is whatever allocator
    /// the caller handed in.
    /// </summary>
    internal static unsafe std.char_alloc* SelectSecond(std.char_alloc* self, std.char_alloc* other, std._Nil unused)
    {
      return other;
    }

    /// <summary>
    /// The allocator lives at the start of the pair, so the pair's address is reinterpreted as the
    /// allocator's address without moving anything.
    /// </summary>
    internal static unsafe std.char_alloc* StringPairToCharAlloc(std.string_pair* self)
    {
      return (std.char_alloc*) self;
    }

    internal static unsafe std.char_alloc* StringPairToCharAlloc2(std.string_pair* self)
    {
      return (std.char_alloc*) self;
    }

    /// <summary>
    /// Frees _Count elements of 2 bytes each through DeallocateElements; a buffer of 10 characters
    /// is released as 10 elements of size 2.
    /// </summary>
    internal static unsafe void DeallocateChars(std.wchar_alloc* self, char* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 2UL);
    }

    /// <summary>
    /// The wstring_pair, wstring_storage and string_pair views below all reinterpret the same
    /// address, so data, buffer and allocator views of one string begin at the same byte.
    /// </summary>
    internal static unsafe std.wstring_data._Bxty* WstringPairToDataBuffer(std.wstring_pair* self)
    {
      return (std.wstring_data._Bxty*) self;
    }

    internal static unsafe std.wstring_data* WstringPairToData(std.wstring_pair* self)
    {
      return (std.wstring_data*) self;
    }

    internal static unsafe std.wchar_alloc* WstringPairToWcharAlloc(std.wstring_pair* self)
    {
      return (std.wchar_alloc*) self;
    }

    internal static unsafe std.char_alloc* StringStorageToCharAlloc(std.string_storage* self)
    {
      return (std.char_alloc*) self;
    }

    internal static unsafe std.char_alloc* StringStorageToCharAlloc2(std.string_storage* self)
    {
      return (std.char_alloc*) self;
    }

    /// <summary>
    /// Allocators here hold no state, so copying one only returns self.
    /// </summary>
    internal static unsafe std.char_alloc_base* CopyCharAllocBase(std.char_alloc_base* self, std.char_alloc_base* _Al)
    {
      return self;
    }

    /// <summary>
    /// Narrow-string version of DeallocateChars: element size 1, so the count passed is also the
    /// number of bytes.
    /// </summary>
    internal static unsafe void DeallocateBytes(std.char_alloc* self, sbyte* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 1UL);
    }

    internal static unsafe std.string_data._Bxty* StringPairToDataBuffer(std.string_pair* self)
    {
      return (std.string_data._Bxty*) self;
    }

    internal static unsafe std.string_data* StringPairToData(std.string_pair* self)
    {
      return (std.string_data*) self;
    }

    internal static unsafe std.string_data* StringPairToData2(std.string_pair* self)
    {
      return (std.string_data*) self;
    }

    internal static unsafe std.wstring_data* WstringStorageToData(std.wstring_storage* self)
    {
      return (std.wstring_data*) self;
    }

    internal static unsafe std.wchar_alloc* WstringStorageToWcharAlloc(std.wstring_storage* self)
    {
      return (std.wchar_alloc*) self;
    }

    internal static unsafe std.wstring_data* WstringPairToData2(std.wstring_pair* self)
    {
      return (std.wstring_data*) self;
    }

    internal static unsafe std.wchar_alloc* WstringPairToWcharAlloc2(std.wstring_pair* self)
    {
      return (std.wchar_alloc*) self;
    }

    internal static unsafe std.string_data* StringStorageToData(std.string_storage* self)
    {
      return (std.string_data*) self;
    }

    internal static unsafe std.string_data* StringStorageToData2(std.string_storage* self)
    {
      return (std.string_data*) self;
    }

    /// <summary>
    /// One below MaxCharCount: 9223372036854775807 minus 1 gives 9223372036854775806, leaving room
    /// for the terminating character.
    /// </summary>
    internal static unsafe ulong MaxSizeWstring(std.wstring* self)
    {
      return 9223372036854775806UL;
    }

    /// <summary>
    /// ulong.MaxValue minus 1, one below MaxByteCount, again leaving room for the terminator.
    /// </summary>
    internal static unsafe ulong MaxSizeString(std.@string* self)
    {
      return 18446744073709551614UL;
    }

    /// <summary>
    /// Same release as DeallocateChars, reached through the base allocator type.
    /// </summary>
    internal static unsafe void DeallocateCharsBase(std.wchar_alloc_base* self, char* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 2UL);
    }

    /// <summary>
    /// Stateless allocator copy; returns self without reading other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.wchar_alloc_base* CopyWcharAllocBase(std.wchar_alloc_base* self, std.wchar_alloc_base* other)
    {
      return self;
    }

    /// <summary>
    /// Byte-sized release through the base allocator type, one byte per element.
    /// </summary>
    internal static unsafe void DeallocateBytesBase(std.char_alloc_base* self, sbyte* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 1UL);
    }

    [SpecialName]
    internal static unsafe std.char_alloc_base* AssignCharAllocBase(std.char_alloc_base* self, std.char_alloc_base* other)
    {
      return self;
    }

    internal static unsafe std.wstring_data* WstringStorageToData2(std.wstring_storage* self)
    {
      return (std.wstring_data*) self;
    }

    internal static unsafe std.wchar_alloc* WstringStorageToWcharAlloc2(std.wstring_storage* self)
    {
      return (std.wchar_alloc*) self;
    }

    /// <summary>
    /// ulong.MaxValue divided by 2 rounded down, so a count of characters times 2 bytes still fits
    /// in a ulong: 9223372036854775807 × 2 = 18446744073709551614.
    /// </summary>
    internal static unsafe ulong MaxCharCount(std.wchar_alloc* self, std._Nil unused)
    {
      return 9223372036854775807UL;
    }

    /// <summary>
    /// Requests _Count elements of 2 bytes each from AllocateElements; the third argument is passed
    /// as true in every allocate helper here.
    /// </summary>
    internal static unsafe char* AllocateChars(std.wchar_alloc* self, ulong _Count)
    {
      return (char*) Module1.AllocateElements(_Count, 2UL, true);
    }

    /// <summary>
    /// With 1-byte elements every ulong count can be expressed in bytes, so the limit is
    /// ulong.MaxValue.
    /// </summary>
    internal static unsafe ulong MaxByteCount(std.char_alloc* self, std._Nil unused)
    {
      return ulong.MaxValue;
    }

    /// <summary>
    /// Requests _Count one-byte elements from AllocateElements.
    /// </summary>
    internal static unsafe sbyte* AllocateBytes(std.char_alloc* self, ulong _Count)
    {
      return (sbyte*) Module1.AllocateElements(_Count, 1UL, true);
    }

    /// <summary>
    /// The base-type limit checks return the same values as MaxCharCount and MaxByteCount.
    /// </summary>
    internal static unsafe ulong MaxCharCountBase(std.wchar_alloc_base* _Al)
    {
      return 9223372036854775807UL;
    }

    internal static unsafe ulong MaxByteCountBase(std.char_alloc_base* _Al)
    {
      return ulong.MaxValue;
    }

    /// <summary>
    /// Base-type allocation of wide characters, with the same size and flag as AllocateChars.
    /// </summary>
    internal static unsafe char* AllocateCharsBase(std.wchar_alloc_base* self, ulong _Count)
    {
      return (char*) Module1.AllocateElements(_Count, 2UL, true);
    }

    internal static unsafe sbyte* AllocateBytesBase(std.char_alloc_base* self, ulong _Count)
    {
      return (sbyte*) Module1.AllocateElements(_Count, 1UL, true);
    }

    internal static unsafe ulong MaxCharCountBase2(std.wchar_alloc_base* self)
    {
      return 9223372036854775807UL;
    }

    internal static unsafe ulong MaxByteCountBase2(std.char_alloc_base* self)
    {
      return ulong.MaxValue;
    }

    /// <summary>
    /// The Forward and Pass helpers throughout return their argument unchanged; they exist only to
    /// pass a pointer through.
    /// </summary>
    internal static unsafe std.char_alloc* ForwardCharAlloc(std.char_alloc* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Allocator conversion with no state to copy; returns self and ignores _Right.
    /// </summary>
    internal static unsafe std.char_alloc* InitCharAllocFromBase(std.char_alloc* self, std.char_alloc_base* _Right)
    {
      return self;
    }

    internal static unsafe char** ForwardCharPtr(char** _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Destroying a plain pointer slot needs no work, so the Destroy*Ptr helpers have empty bodies.
    /// </summary>
    internal static unsafe void DestroyCharPtr(std.wchar_alloc* self, char** _Ptr)
    {
    }

    /// <summary>
    /// Pointers here are already raw, so unwrapping them returns the same value.
    /// </summary>
    internal static unsafe char* UnfancyChars(char* _Ptr)
    {
      return _Ptr;
    }

    internal static unsafe sbyte** ForwardBytePtr(sbyte** _Val)
    {
      return _Val;
    }

    internal static unsafe void DestroyBytePtr(std.char_alloc* self, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte* UnfancyBytes(sbyte* _Ptr)
    {
      return _Ptr;
    }

    /// <summary>
    /// Placement construction of a pointer slot: a null target is skipped, otherwise the 8-byte
    /// pointer value is copied from source into _Ptr.
    /// </summary>
    internal static unsafe void ConstructBytePtr(std.char_alloc* self, sbyte** _Ptr, sbyte** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    /// <summary>
    /// Wide-character version of ConstructBytePtr; the 8-byte pointer value is copied only when
    /// _Ptr is not null.
    /// </summary>
    internal static unsafe void ConstructCharPtr(std.wchar_alloc* self, char** _Ptr, char** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe std.wchar_alloc* PassWcharAlloc(std.wchar_alloc* self)
    {
      return self;
    }

    internal static unsafe std.wchar_alloc_base* PassWcharAllocBase(std.wchar_alloc_base* self)
    {
      return self;
    }

    internal static unsafe std.wstring_data._Bxty* ForwardWstringDataBuffer(std.wstring_data._Bxty* self)
    {
      return self;
    }

    internal static unsafe std.string_data._Bxty* ForwardStringDataBuffer(std.string_data._Bxty* self)
    {
      return self;
    }

    internal static unsafe std.char_alloc* ForwardCharAlloc2(std.char_alloc* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.char_alloc_base* ForwardCharAllocBase(std.char_alloc_base* _Arg)
    {
      return _Arg;
    }

    internal static unsafe void DestroyCharPtrBase(std.wchar_alloc_base* _Al, char** _Ptr)
    {
    }

    internal static unsafe void DestroyBytePtrBase(std.char_alloc_base* _Al, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte** ForwardBytePtr2(sbyte** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Base-allocator variants repeat the same null check and 8-byte copy as ConstructBytePtr and
    /// ConstructCharPtr.
    /// </summary>
    internal static unsafe void ConstructBytePtrBase(std.char_alloc_base* _Al, sbyte** _Ptr, sbyte** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe char** ForwardCharPtr2(char** _Arg)
    {
      return _Arg;
    }

    internal static unsafe void ConstructCharPtrBase(std.wchar_alloc_base* _Al, char** _Ptr, char** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    /// <summary>
    /// Stateless allocator copy; _Right is not read.
    /// </summary>
    internal static unsafe std.char_alloc* CopyCharAlloc(std.char_alloc* self, std.char_alloc* _Right)
    {
      return self;
    }

    internal static unsafe void DestroyCharPtrBase2(std.wchar_alloc_base* self, char** _Ptr)
    {
    }

    internal static unsafe void DestroyBytePtrBase2(std.char_alloc_base* self, sbyte** _Ptr)
    {
    }

    internal static unsafe void ConstructBytePtrBase2(std.char_alloc_base* self, sbyte** _Ptr, sbyte** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe void ConstructCharPtrBase2(std.wchar_alloc_base* self, char** _Ptr, char** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe void delete(void* _Stream, void* _Str)
    {
    }

    /// <summary>
    /// The iterator base carries no data, so adopting another iterator does nothing.
    /// </summary>
    internal static unsafe void AdoptIterator0(std._Iterator_base0* self, void* other)
    {
    }

    internal static unsafe std.empty_tuple* PassEmptyTuple(std.empty_tuple* self)
    {
      return self;
    }

    /// <summary>
    /// An iterator stores a node pointer in its first 8 bytes, and the value starts 28 bytes into
    /// the node; a 40-byte node therefore holds 12 bytes of value from offset 28 to 40.
    /// </summary>
    internal static unsafe std.map12_value* GetMap12IteratorValue(std.map12_iterator* self)
    {
      return (std.map12_value*) (*(long*) self + 28L);
    }

    /// <summary>
    /// Compares node pointers only, so two iterators are unequal exactly when they point at
    /// different nodes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Map12ConstIteratorNotEqual(std.map12_const_iterator* self, std.map12_const_iterator* _Right)
    {
      return *(long*) self != *(long*) _Right;
    }

    /// <summary>
    /// Copies the tree's first 8-byte field, the head node pointer, into result, giving the end
    /// iterator that the comparisons above check against.
    /// </summary>
    internal static unsafe std.map12_iterator* GetMap12End(std.map12_tree* self, std.map12_iterator* result)
    {
      *(long*) result = *(long*) self;
      return result;
    }
	
    /// <summary>
    /// Reads the first 8 bytes of the root as a GCHandle and casts its target. A slot zeroed by
    /// FreeWorkbook makes GCHandle.FromIntPtr throw InvalidOperationException, and a target of
    /// another type makes the cast throw.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IWorkbook GetWorkbook(WorkbookRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IWorkbook) handle.Target;
    }

    /// <summary>
    /// Same lookup as GetWorkbook; both return the object currently held in the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IWorkbook WorkbookTarget(WorkbookRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IWorkbook) handle.Target;
    }

    /// <summary>
    /// Replaces the handle's target in place, so the slot value and the handle stay the same and
    /// only the referenced workbook changes.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe WorkbookRoot* SetWorkbook(WorkbookRoot* self, IWorkbook value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Releases the GCHandle and zeroes the slot. The workbook may then be collected, and any later
    /// Get, Set or Free on this root throws because the slot is 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeWorkbook(WorkbookRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Copy that gives self its own new GCHandle on other's workbook, so each root can later be
    /// freed without affecting the other.
    /// </summary>
    [SpecialName]
    internal static unsafe WorkbookRoot* CopyWorkbookRoot(WorkbookRoot* self, WorkbookRoot* other)
    {
      IntPtr handlePtr;
      long* otherSlot = (long*) other;
      GCHandle otherHandle = GCHandle.FromIntPtr(new IntPtr(*otherSlot));
      IntPtr* handleRef = &handlePtr;
      handlePtr = (IntPtr) GCHandle.Alloc(otherHandle.Target);
      long* slot = (long*) self;
      // The handle value is stored as a raw 64-bit number in the first 8 bytes of self, the same
      // slot the Get and Free methods read.
      long address = (long) (*handleRef).ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Allocates a normal GCHandle, which keeps the workbook reachable for as long as the handle
    /// exists, and stores it in the first 8 bytes; FreeWorkbook must run later or the workbook is
    /// never collected.
    /// </summary>
    internal static unsafe WorkbookRoot* InitWorkbookRoot(WorkbookRoot* self, IWorkbook value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Value of the larger map starts 32 bytes into its node; with 56-byte nodes that leaves 24
    /// bytes, from offset 32 to 56.
    /// </summary>
    internal static unsafe std.map24_value* GetMap24IteratorValue(std.map24_iterator* self)
    {
      return (std.map24_value*) (*(long*) self + 32L);
    }

    /// <summary>
    /// Equality is by node pointer only, as with the smaller map's iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Map24ConstIteratorEqual(std.map24_const_iterator* self, std.map24_const_iterator* _Right)
    {
      return *(long*) self == *(long*) _Right;
    }

    /// <summary>
    /// Loads the head node pointer from the tree's first field into result, the larger map's end
    /// position.
    /// </summary>
    internal static unsafe std.map24_iterator* GetMap24End(std.map24_tree* self, std.map24_iterator* result)
    {
      *(long*) result = *(long*) self;
      return result;
    }

    /// <summary>
    /// Sheet roots use the same 8-byte GCHandle slot as workbook roots; the cast to ISheet throws
    /// if another type was stored.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ISheet GetSheet(SheetRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ISheet) handle.Target;
    }

    /// <summary>
    /// Frees the sheet handle and writes 0 to the slot so no later call reuses a freed handle
    /// value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeSheet(SheetRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Pins nothing; a normal GCHandle only keeps the sheet alive, and its value goes into the
    /// first 8 bytes of the root.
    /// </summary>
    internal static unsafe SheetRoot* InitSheetRoot(SheetRoot* self, ISheet value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the IDrawing held by the root's handle; a freed root, whose slot is 0, makes
    /// FromIntPtr throw.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDrawing GetDrawing(DrawingRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IDrawing) handle.Target;
    }

    /// <summary>
    /// Releases the drawing handle and clears the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeDrawing(DrawingRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a new handle to the drawing in the root's first 8 bytes.
    /// </summary>
    internal static unsafe DrawingRoot* InitDrawingRoot(DrawingRoot* self, IDrawing value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Reads the anchor from the handle; after InitAnchorRoot and before any SetAnchor, the target
    /// is null and this returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IClientAnchor GetAnchor(AnchorRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IClientAnchor) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IClientAnchor AnchorTarget(AnchorRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IClientAnchor) handle.Target;
    }

    /// <summary>
    /// Changes the anchor the existing handle points to, without allocating a new handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe AnchorRoot* SetAnchor(AnchorRoot* self, IClientAnchor value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the anchor handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeAnchor(AnchorRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Creates the handle with a null target, so the root is valid for SetAnchor right away, before
    /// any anchor exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe AnchorRoot* InitAnchorRoot(AnchorRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Picture roots follow the same slot layout; the handle target is cast to IPicture.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IPicture GetPicture(PictureRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IPicture) handle.Target;
    }

    /// <summary>
    /// Releases the picture handle; the slot becomes 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreePicture(PictureRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Allocates a handle that keeps the picture alive until FreePicture.
    /// </summary>
    internal static unsafe PictureRoot* InitPictureRoot(PictureRoot* self, IPicture value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Looks up the IRow held by the root's handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IRow GetRow(RowRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IRow) handle.Target;
    }

    /// <summary>
    /// Releases the row handle and clears the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeRow(RowRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Records a new handle for the row in the root's first 8 bytes.
    /// </summary>
    internal static unsafe RowRoot* InitRowRoot(RowRoot* self, IRow value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the ICell in the handle; CellTarget below performs the same lookup.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ICell GetCell(CellRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ICell) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe ICell CellTarget(CellRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ICell) handle.Target;
    }

    /// <summary>
    /// Frees the cell handle; after this the root must be initialised again before use.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCell(CellRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the cell so native code can keep referring to it.
    /// </summary>
    internal static unsafe CellRoot* InitCellRoot(CellRoot* self, ICell value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the ICellStyle from the root's handle; CellStyleTarget is identical.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ICellStyle GetCellStyle(CellStyleRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ICellStyle) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe ICellStyle CellStyleTarget(CellStyleRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ICellStyle) handle.Target;
    }

    /// <summary>
    /// Frees the cell-style handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeCellStyle(CellStyleRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Allocates the cell-style handle and writes its value into the slot.
    /// </summary>
    internal static unsafe CellStyleRoot* InitCellStyleRoot(CellStyleRoot* self, ICellStyle value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the NPOI font held by the root; the full namespace keeps NPOI's IFont apart from
    /// other font types.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe NPOI.SS.UserModel.IFont GetFont(FontRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (NPOI.SS.UserModel.IFont) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe NPOI.SS.UserModel.IFont FontTarget(FontRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (NPOI.SS.UserModel.IFont) handle.Target;
    }

    /// <summary>
    /// Frees the font handle and writes 0 into the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeFont(FontRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Keeps the font reachable through a new handle in the root's first 8 bytes.
    /// </summary>
    internal static unsafe FontRoot* InitFontRoot(FontRoot* self, NPOI.SS.UserModel.IFont value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    internal static unsafe std.map24_value* ForwardMap24Value(std.map24_value* _Val)
    {
      return _Val;
    }

    internal static unsafe std.map12_value* ForwardMap12Value(std.map12_value* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// An unchecked iterator is just the node pointer, so its first 8 bytes are returned as the
    /// node.
    /// </summary>
    internal static unsafe std.map12_node* GetMap12UncheckedIteratorNode(std.map12_unchecked_iterator* self)
    {
      return (std.map12_node*) *(long*) self;
    }

    /// <summary>
    /// Same offset arithmetic as GetMap12IteratorValue: the node pointer plus 28.
    /// </summary>
    internal static unsafe std.map12_value* GetMap12IteratorValue2(std.map12_iterator* self)
    {
      return (std.map12_value*) (*(long*) self + 28L);
    }

    /// <summary>
    /// Stores only the node pointer; _Plist is not recorded anywhere.
    /// </summary>
    internal static unsafe std.map12_iterator* InitMap12Iterator(std.map12_iterator* self, std.map12_node* _Pnode, std.map12_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Map12ConstIteratorEqual(std.map12_const_iterator* self, std.map12_const_iterator* _Right)
    {
      return *(long*) self == *(long*) _Right;
    }

    /// <summary>
    /// The compressed pair starts with the head node pointer, so its address doubles as the address
    /// of that pointer and of the tree data.
    /// </summary>
    internal static unsafe std.map12_node** Map12CompAllocToNodePtr(std.map12_comp_alloc* self)
    {
      return (std.map12_node**) self;
    }

    internal static unsafe std.map12_data* Map12CompAllocToData(std.map12_comp_alloc* self)
    {
      return (std.map12_data*) self;
    }

    internal static unsafe std.less_int* Map12CompAllocToLessInt(std.map12_comp_alloc* self)
    {
      return (std.less_int*) self;
    }

    /// <summary>
    /// Stores the node returned by FindMap12Node as the iterator's pointer; when the key is missing
    /// the result is whatever FindMap12Node returns for that case.
    /// </summary>
    internal static unsafe std.map12_iterator* FindInMap12Tree(std.map12_tree* self, std.map12_iterator* result, int* _Keyval)
    {
      *(long*) result = (long) Module1.FindMap12Node(self, _Keyval);
      return result;
    }

    /// <summary>
    /// Reads the node pointer out of the larger map's unchecked iterator.
    /// </summary>
    internal static unsafe std.map24_node* GetMap24UncheckedIteratorNode(std.map24_unchecked_iterator* self)
    {
      return (std.map24_node*) *(long*) self;
    }

    internal static unsafe std.map24_value* GetMap24IteratorValue2(std.map24_iterator* self)
    {
      return (std.map24_value*) (*(long*) self + 32L);
    }

    /// <summary>
    /// Records the node pointer as the iterator; the list argument is ignored.
    /// </summary>
    internal static unsafe std.map24_iterator* InitMap24Iterator(std.map24_iterator* self, std.map24_node* _Pnode, std.map24_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    internal static unsafe std.map24_node** Map24CompAllocToNodePtr(std.map24_comp_alloc* self)
    {
      return (std.map24_node**) self;
    }

    internal static unsafe std.map24_data* Map24CompAllocToData(std.map24_comp_alloc* self)
    {
      return (std.map24_data*) self;
    }

    internal static unsafe std.less_int* Map24CompAllocToLessInt(std.map24_comp_alloc* self)
    {
      return (std.less_int*) self;
    }

    /// <summary>
    /// Frees the head node as one 56-byte element, reading its address from the first 8 bytes of
    /// the compressed pair.
    /// </summary>
    internal static unsafe void FreeMap24Head(std.map24_comp_alloc* self)
    {
      Module1.DeallocateElements((void*) *(long*) self, 1UL, 56UL);
    }

    /// <summary>
    /// Larger-map counterpart of FindInMap12Tree, with the node pointer from FindMap24Node.
    /// </summary>
    internal static unsafe std.map24_iterator* FindInMap24Tree(std.map24_tree* self, std.map24_iterator* result, int* _Keyval)
    {
      *(long*) result = (long) Module1.FindMap24Node(self, _Keyval);
      return result;
    }

    /// <summary>
    /// Strict less-than on the int keys: equal keys compare false in both directions and are
    /// therefore treated as the same key; with 3 and 3 neither is less.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareLessInt(std.less_int* self, int* _Left, int* _Right)
    {
      return *_Left < *_Right;
    }

    /// <summary>
    /// The comparator, allocator and data of the smaller map all share the pair's starting address,
    /// so these conversions only reinterpret the pointer.
    /// </summary>
    internal static unsafe std.map12_alloc_pair* Map12CompPairToAllocPair(std.map12_comp_pair* self)
    {
      return (std.map12_alloc_pair*) self;
    }

    internal static unsafe std.less_int* Map12CompPairToLessInt(std.map12_comp_pair* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.map12_data* Map12AllocPairToData(std.map12_alloc_pair* self)
    {
      return (std.map12_data*) self;
    }

    /// <summary>
    /// Constant iterators reach the value at the same 28-byte offset as mutable ones.
    /// </summary>
    internal static unsafe std.map12_value* GetMap12ConstIteratorValue(std.map12_const_iterator* self)
    {
      return (std.map12_value*) (*(long*) self + 28L);
    }

    internal static unsafe std.map12_const_iterator* InitMap12ConstIterator(std.map12_const_iterator* self, std.map12_node* _Pnode, std.map12_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    /// <summary>
    /// The int key occupies the first 4 bytes of the value, so the value pointer is reused as the
    /// key pointer.
    /// </summary>
    internal static unsafe int* KeyOfMap12Value(std.map12_tree* self, std.map12_value* _Val)
    {
      return (int*) _Val;
    }

    /// <summary>
    /// Same address-sharing conversions for the larger map's compressed pair.
    /// </summary>
    internal static unsafe std.map24_alloc_pair* Map24CompPairToAllocPair(std.map24_comp_pair* self)
    {
      return (std.map24_alloc_pair*) self;
    }

    internal static unsafe std.less_int* Map24CompPairToLessInt(std.map24_comp_pair* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.map24_data* Map24AllocPairToData(std.map24_alloc_pair* self)
    {
      return (std.map24_data*) self;
    }

    /// <summary>
    /// Constant access to the larger map's value at node plus 32.
    /// </summary>
    internal static unsafe std.map24_value* GetMap24ConstIteratorValue(std.map24_const_iterator* self)
    {
      return (std.map24_value*) (*(long*) self + 32L);
    }

    internal static unsafe std.map24_const_iterator* InitMap24ConstIterator(std.map24_const_iterator* self, std.map24_node* _Pnode, std.map24_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    /// <summary>
    /// Frees a single 56-byte node of the larger map.
    /// </summary>
    internal static unsafe void FreeMap24Node(std.map24_comp_alloc* self, std.map24_node* _Pnode)
    {
      Module1.DeallocateElements((void*) _Pnode, 1UL, 56UL);
    }

    /// <summary>
    /// The key sits at the start of the larger map's value as well.
    /// </summary>
    internal static unsafe int* KeyOfMap24Value(std.map24_tree* self, std.map24_value* _Val)
    {
      return (int*) _Val;
    }

    /// <summary>
    /// Unchecked iterators hold nothing but the node pointer, so initialisation stores _Pnode and
    /// drops _Plist.
    /// </summary>
    internal static unsafe std.map12_unchecked_iterator* InitMap12UncheckedIterator(std.map12_unchecked_iterator* self, std.map12_node* _Pnode, std.map12_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    internal static unsafe std.map24_unchecked_iterator* InitMap24UncheckedIterator(std.map24_unchecked_iterator* self, std.map24_node* _Pnode, std.map24_data* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    /// <summary>
    /// Node pointers decide inequality, as in Map24ConstIteratorEqual.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Map24ConstIteratorNotEqual(std.map24_const_iterator* self, std.map24_const_iterator* _Right)
    {
      return *(long*) self != *(long*) _Right;
    }

    /// <summary>
    /// Releases _Count nodes of 56 bytes each; 3 nodes are handed to DeallocateElements as 3
    /// elements of size 56.
    /// </summary>
    internal static unsafe void DeallocateMap24Nodes(std.map24_node_alloc* self, std.map24_node* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 56UL);
    }

    internal static unsafe std.map24_node_alloc* Map24CompAllocToNodeAlloc(std.map24_comp_alloc* self)
    {
      return (std.map24_node_alloc*) self;
    }

    /// <summary>
    /// Creates the head node through MakeMap24HeadNode and stores its address in the first 8 bytes
    /// of the compressed pair.
    /// </summary>
    internal static unsafe void AllocMap24Head(std.map24_comp_alloc* self)
    {
      *(long*) self = (long) Module1.MakeMap24HeadNode(self);
    }

    /// <summary>
    /// A node's link pointers start at offset 0, so the node pointer is reused as a pointer to its
    /// first link.
    /// </summary>
    internal static unsafe std.map24_node** Map24NodeLinks(std.map24_node* _Pnode)
    {
      return (std.map24_node**) _Pnode;
    }

    /// <summary>
    /// Returns the head node pointer reinterpreted as a link slot, so the head node's first 8-byte
    /// field is what callers read or write as the leftmost node.
    /// </summary>
    internal static unsafe std.map24_node** GetMap24Lmost(std.map24_tree* self)
    {
      return (std.map24_node**) *(long*) self;
    }

    internal static unsafe std.map24_node_alloc* Map24AllocPairToNodeAlloc(std.map24_alloc_pair* self)
    {
      return (std.map24_node_alloc*) self;
    }

    /// <summary>
    /// Const and unchecked iterators share the same single-pointer layout, so the cast lets
    /// StepMap24UncheckedIterator advance this iterator in place.
    /// </summary>
    internal static unsafe std.map24_const_iterator* StepMap24ConstIterator(std.map24_const_iterator* self)
    {
      Module1.StepMap24UncheckedIterator((std.map24_unchecked_iterator*) self);
      return self;
    }

    internal static unsafe std.map24_node** Map24NodeLinks2(std.map24_node* _Pnode)
    {
      return (std.map24_node**) _Pnode;
    }

    /// <summary>
    /// Base-type release of _Count 56-byte nodes.
    /// </summary>
    internal static unsafe void DeallocateMap24NodesBase(std.map24_node_alloc_base* self, std.map24_node* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 56UL);
    }

    internal static unsafe std.map24_node** Map24CompAllocToNodePtr2(std.map24_comp_alloc* self)
    {
      return (std.map24_node**) self;
    }

    /// <summary>
    /// Second 8-byte field of the head node, 8 bytes past the head pointer read from the tree.
    /// </summary>
    internal static unsafe std.map24_node** GetMap24Root(std.map24_tree* self)
    {
      return (std.map24_node**) (*(long*) self + 8L);
    }

    /// <summary>
    /// Third 8-byte field of the head node, 16 bytes past the head pointer.
    /// </summary>
    internal static unsafe std.map24_node** GetMap24Rmost(std.map24_tree* self)
    {
      return (std.map24_node**) (*(long*) self + 16L);
    }

    /// <summary>
    /// Requests _Count nodes of 56 bytes each from AllocateElements.
    /// </summary>
    internal static unsafe std.map24_node* AllocateMap24Nodes(std.map24_node_alloc* self, ulong _Count)
    {
      return (std.map24_node*) Module1.AllocateElements(_Count, 56UL, true);
    }

    internal static unsafe std.map24_data* Map24CompAllocToData2(std.map24_comp_alloc* self)
    {
      return (std.map24_data*) self;
    }

    internal static unsafe std.map24_alloc_pair* Map24CompPairToAllocPair2(std.map24_comp_pair* self)
    {
      return (std.map24_alloc_pair*) self;
    }

    internal static unsafe std.map24_data* Map24AllocPairToData2(std.map24_alloc_pair* self)
    {
      return (std.map24_data*) self;
    }

    /// <summary>
    /// Base-type allocation of 56-byte nodes, identical to AllocateMap24Nodes.
    /// </summary>
    internal static unsafe std.map24_node* AllocateMap24NodesBase(std.map24_node_alloc_base* self, ulong _Count)
    {
      return (std.map24_node*) Module1.AllocateElements(_Count, 56UL, true);
    }

    internal static unsafe int* ForwardInt(int* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// EqualRangeMap12Nodes writes the range into result, and result is returned so the call can be
    /// used as an expression.
    /// </summary>
    internal static unsafe std.map12_range* EqualRangeMap12(std.map12* self, std.map12_range* result, int* _Keyval)
    {
      Module1.EqualRangeMap12Nodes(self, result, _Keyval);
      return result;
    }

    /// <summary>
    /// Fills result with the larger map's range for _Keyval through EqualRangeMap24Nodes.
    /// </summary>
    internal static unsafe std.map24_range* EqualRangeMap24(std.map24* self, std.map24_range* result, int* _Keyval)
    {
      Module1.EqualRangeMap24Nodes(self, result, _Keyval);
      return result;
    }

    internal static unsafe std.wchar_alloc* ForwardWcharAlloc(std.wchar_alloc* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.wstring* ForwardWstring(std.wstring* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map24_value* ForwardMap24Value2(std.map24_value* _Val)
    {
      return _Val;
    }

    internal static unsafe std.map12_value* ForwardMap12Value2(std.map12_value* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Key view of a smaller-map value: the first 4 bytes read as an int.
    /// </summary>
    internal static unsafe int* KeyOfMap12Value2(std.map12_value* _Val)
    {
      return (int*) _Val;
    }

    internal static unsafe std.map24_node** ForwardMap24NodePtr(std.map24_node** _Val)
    {
      return _Val;
    }

    internal static unsafe void DestroyMap24NodePtr(std.map24_node_alloc* self, std.map24_node** _Ptr)
    {
    }

    internal static unsafe int* KeyOfMap24Value2(std.map24_value* _Val)
    {
      return (int*) _Val;
    }

    /// <summary>
    /// Swaps two bytes through a temporary; passing the same pointer twice leaves the byte
    /// unchanged.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
      sbyte saved = *_Left;
      *_Left = *_Right;
      *_Right = saved;
    }

    /// <summary>
    /// Unlike the smaller map, whose value destroy is empty, the larger map's value is passed to
    /// DeleteMap24Value with flag 0 for cleanup.
    /// </summary>
    internal static unsafe void DestroyMap24Value(std.map24_node_alloc* self, std.map24_value* _Ptr)
    {
      Module1.DeleteMap24Value(_Ptr, 0U);
    }

    /// <summary>
    /// Copies an 8-byte node pointer into _Ptr unless _Ptr is null.
    /// </summary>
    internal static unsafe void ConstructMap24NodePtr(std.map24_node_alloc* self, std.map24_node** _Ptr, std.map24_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe std.map12_node** Map12CompAllocToNodePtr2(std.map12_comp_alloc* self)
    {
      return (std.map12_node**) self;
    }

    internal static unsafe std.map12_node** Map12NodeLinks(std.map12_node* _Pnode)
    {
      return (std.map12_node**) _Pnode;
    }

    /// <summary>
    /// Second 8-byte field of the smaller map's head node.
    /// </summary>
    internal static unsafe std.map12_node** GetMap12Root(std.map12_tree* self)
    {
      return (std.map12_node**) (*(long*) self + 8L);
    }

    /// <summary>
    /// Same strict int comparison as CompareLessInt, used as the tree's key order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessMap12Tree(std.map12_tree* self, int* _Left, int* _Right)
    {
      return *_Left < *_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessMap24Tree(std.map24_tree* self, int* _Left, int* _Right)
    {
      return *_Left < *_Right;
    }

    internal static unsafe std.map12_node** Map12NodeLinks2(std.map12_node* _Pnode)
    {
      return (std.map12_node**) _Pnode;
    }

    internal static unsafe std.map12_data* Map12CompAllocToData2(std.map12_comp_alloc* self)
    {
      return (std.map12_data*) self;
    }

    internal static unsafe std.less_int* Map12CompAllocToLessInt2(std.map12_comp_alloc* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.less_int* Map24CompAllocToLessInt2(std.map24_comp_alloc* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.map12_alloc_pair* Map12CompPairToAllocPair2(std.map12_comp_pair* self)
    {
      return (std.map12_alloc_pair*) self;
    }

    internal static unsafe std.less_int* Map12CompPairToLessInt2(std.map12_comp_pair* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.map12_data* Map12AllocPairToData2(std.map12_alloc_pair* self)
    {
      return (std.map12_data*) self;
    }

    internal static unsafe std.less_int* Map24CompPairToLessInt2(std.map24_comp_pair* self)
    {
      return (std.less_int*) self;
    }

    internal static unsafe std.wchar_alloc* ForwardWcharAlloc2(std.wchar_alloc* _Arg)
    {
      return _Arg;
    }

    internal static unsafe void DestroyMap24NodePtrBase(std.map24_node_alloc_base* _Al, std.map24_node** _Ptr)
    {
    }

    internal static unsafe std.less_int* ForwardLessInt(std.less_int* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroArgs(std._Zero_then_variadic_args_t* _Arg)
    {
      return _Arg;
    }

    internal static unsafe sbyte* ForwardSbyte(sbyte* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Base-type destroy of a larger-map value; it also calls DeleteMap24Value with flag 0.
    /// </summary>
    internal static unsafe void DestroyMap24ValueBase(std.map24_node_alloc_base* _Al, std.map24_value* _Ptr)
    {
      Module1.DeleteMap24Value(_Ptr, 0U);
    }

    internal static unsafe std.map24_node** ForwardMap24NodePtr2(std.map24_node** _Arg)
    {
      return _Arg;
    }

    internal static unsafe void ConstructMap24NodePtrBase(std.map24_node_alloc_base* _Al, std.map24_node** _Ptr, std.map24_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe std.map24_node_alloc* PassMap24NodeAlloc(std.map24_node_alloc* self)
    {
      return self;
    }

    internal static unsafe std.wchar_alloc* CopyWcharAlloc(std.wchar_alloc* self, std.wchar_alloc* _Right)
    {
      return self;
    }

    internal static unsafe std.map24_node_alloc_base* PassMap24NodeAllocBase(std.map24_node_alloc_base* self)
    {
      return self;
    }

    internal static unsafe int* ForwardInt2(int* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Keeps only the address of the int, never its value, so the int must outlive the TokenHandle;
    /// GetTokenValue reads the same address back.
    /// </summary>
    internal static unsafe TokenHandle* InitTokenHandle(TokenHandle* self, int* value)
    {
      *(long*) self = (long) value;
      return self;
    }

    internal static unsafe std.empty_tuple* PassEmptyTuple2(std.empty_tuple* self)
    {
      return self;
    }

    internal static unsafe void DestroyMap24NodePtrBase2(std.map24_node_alloc_base* self, std.map24_node** _Ptr)
    {
    }

    /// <summary>
    /// Second base-type path into DeleteMap24Value with flag 0.
    /// </summary>
    internal static unsafe void DestroyMap24ValueBase2(std.map24_node_alloc_base* self, std.map24_value* _Ptr)
    {
      Module1.DeleteMap24Value(_Ptr, 0U);
    }

    internal static unsafe void ConstructMap24NodePtrBase2(std.map24_node_alloc_base* self, std.map24_node** _Ptr, std.map24_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    /// <summary>
    /// Frees the smaller map's head node as one 40-byte element.
    /// </summary>
    internal static unsafe void FreeMap12Head(std.map12_comp_alloc* self)
    {
      Module1.DeallocateElements((void*) *(long*) self, 1UL, 40UL);
    }

    /// <summary>
    /// Frees a single 40-byte node of the smaller map.
    /// </summary>
    internal static unsafe void FreeMap12Node(std.map12_comp_alloc* self, std.map12_node* _Pnode)
    {
      Module1.DeallocateElements((void*) _Pnode, 1UL, 40UL);
    }

    /// <summary>
    /// Releases _Count nodes of 40 bytes each.
    /// </summary>
    internal static unsafe void DeallocateMap12Nodes(std.map12_node_alloc* self, std.map12_node* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 40UL);
    }

    internal static unsafe std.map12_node_alloc* Map12CompAllocToNodeAlloc(std.map12_comp_alloc* self)
    {
      return (std.map12_node_alloc*) self;
    }

    /// <summary>
    /// The smaller map's head node pointer, reinterpreted as the link slot for the leftmost node.
    /// </summary>
    internal static unsafe std.map12_node** GetMap12Lmost(std.map12_tree* self)
    {
      return (std.map12_node**) *(long*) self;
    }

    internal static unsafe std.map12_node_alloc* Map12AllocPairToNodeAlloc(std.map12_alloc_pair* self)
    {
      return (std.map12_node_alloc*) self;
    }

    /// <summary>
    /// Advances in place through StepMap12UncheckedIterator, relying on the shared one-pointer
    /// layout.
    /// </summary>
    internal static unsafe std.map12_const_iterator* StepMap12ConstIterator(std.map12_const_iterator* self)
    {
      Module1.StepMap12UncheckedIterator((std.map12_unchecked_iterator*) self);
      return self;
    }

    internal static unsafe void DeallocateMap12NodesBase(std.map12_node_alloc_base* self, std.map12_node* _Ptr, ulong _Count)
    {
      Module1.DeallocateElements((void*) _Ptr, _Count, 40UL);
    }

    /// <summary>
    /// Third 8-byte field of the smaller map's head node, 16 bytes past the head pointer.
    /// </summary>
    internal static unsafe std.map12_node** GetMap12Rmost(std.map12_tree* self)
    {
      return (std.map12_node**) (*(long*) self + 16L);
    }

    /// <summary>
    /// Stores the address of the int, as InitTokenHandle does.
    /// </summary>
    internal static unsafe TokenHandle* InitTokenHandle2(TokenHandle* self, int* _This_arg)
    {
      *(long*) self = (long) _This_arg;
      return self;
    }

    internal static unsafe std.piecewise_construct_t* ForwardPiecewise(std.piecewise_construct_t* _Arg)
    {
      return _Arg;
    }

    internal static unsafe TokenHandle* ForwardTokenHandle(TokenHandle* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.empty_tuple* ForwardEmptyTuple(std.empty_tuple* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map24_iterator* ForwardMap24Iterator(std.map24_iterator* _Arg)
    {
      return _Arg;
    }

    internal static unsafe bool* ForwardBool(bool* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map24_iterator* ForwardMap24Iterator2(std.map24_iterator* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map12_iterator* ForwardMap12Iterator(std.map12_iterator* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map12_iterator* ForwardMap12Iterator2(std.map12_iterator* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map12_node** ForwardMap12NodePtr(std.map12_node** _Val)
    {
      return _Val;
    }

    internal static unsafe void DestroyMap12NodePtr(std.map12_node_alloc* self, std.map12_node** _Ptr)
    {
    }

    /// <summary>
    /// Smaller-map values need no cleanup, so destroying one does nothing; the node memory is
    /// released separately with its 40-byte size.
    /// </summary>
    internal static unsafe void DestroyMap12Value(std.map12_node_alloc* self, std.map12_value* _Ptr)
    {
    }

    /// <summary>
    /// Moves the iterator one step back in place through StepBackMap12UncheckedIterator.
    /// </summary>
    internal static unsafe std.map12_const_iterator* StepBackMap12ConstIterator(std.map12_const_iterator* self)
    {
      Module1.StepBackMap12UncheckedIterator((std.map12_unchecked_iterator*) self);
      return self;
    }

    /// <summary>
    /// Default constructor: a null node pointer, which is neither a valid node nor the head.
    /// </summary>
    internal static unsafe std.map12_const_iterator* InitMap12ConstIterator(std.map12_const_iterator* self)
    {
      *(long*) self = 0L;
      return self;
    }

    internal static unsafe void FreeMap12Node2(std.map12_comp_alloc* self, std.map12_node* _Pnode)
    {
      Module1.DeallocateElements((void*) _Pnode, 1UL, 40UL);
    }

    /// <summary>
    /// Frees one 40-byte node through the tree.
    /// </summary>
    internal static unsafe void FreeMap12TreeNode(std.map12_tree* self, std.map12_node* _Newnode)
    {
      Module1.DeallocateElements((void*) _Newnode, 1UL, 40UL);
    }

    /// <summary>
    /// Steps the larger map's const iterator backwards in place.
    /// </summary>
    internal static unsafe std.map24_const_iterator* StepBackMap24ConstIterator(std.map24_const_iterator* self)
    {
      Module1.StepBackMap24UncheckedIterator((std.map24_unchecked_iterator*) self);
      return self;
    }

    /// <summary>
    /// Sets the larger map's const iterator to a null node pointer.
    /// </summary>
    internal static unsafe std.map24_const_iterator* InitMap24ConstIterator(std.map24_const_iterator* self)
    {
      *(long*) self = 0L;
      return self;
    }

    /// <summary>
    /// Frees one 56-byte node of the larger map.
    /// </summary>
    internal static unsafe void FreeMap24Node2(std.map24_comp_alloc* self, std.map24_node* _Pnode)
    {
      Module1.DeallocateElements((void*) _Pnode, 1UL, 56UL);
    }

    internal static unsafe std.map12_unchecked_iterator* InitMap12UncheckedIterator(std.map12_unchecked_iterator* self)
    {
      *(long*) self = 0L;
      return self;
    }

    /// <summary>
    /// Requests _Count nodes of 40 bytes each from AllocateElements.
    /// </summary>
    internal static unsafe std.map12_node* AllocateMap12Nodes(std.map12_node_alloc* self, ulong _Count)
    {
      return (std.map12_node*) Module1.AllocateElements(_Count, 40UL, true);
    }

    internal static unsafe std.map24_unchecked_iterator* InitMap24UncheckedIterator(std.map24_unchecked_iterator* self)
    {
      *(long*) self = 0L;
      return self;
    }

    internal static unsafe std.map12_node* AllocateMap12NodesBase(std.map12_node_alloc_base* self, ulong _Count)
    {
      return (std.map12_node*) Module1.AllocateElements(_Count, 40UL, true);
    }

    internal static unsafe std.empty_tuple* InitEmptyTupleExact(std.empty_tuple* self, std._Exact_args_t unused)
    {
      return self;
    }

    /// <summary>
    /// Stores only the address of the int argument, so the tuple refers to the caller's int and
    /// does not copy it.
    /// </summary>
    internal static unsafe std.int_ref_tuple* InitIntRefTuple(std.int_ref_tuple* self, int* _Arg)
    {
      *(long*) self = (long) _Arg;
      return self;
    }

    /// <summary>
    /// Builds a larger-map value in place from its piecewise arguments by forwarding to
    /// ConstructMap24ValueBase2 through the base allocator type.
    /// </summary>
    internal static unsafe void ConstructMap24Value(std.map24_node_alloc* self, std.map24_value* _Ptr, std.piecewise_construct_t* _Args_1, TokenHandle* _Args_2, std.empty_tuple* _Args_3)
    {
      Module1.ConstructMap24ValueBase2((std.map24_node_alloc_base*) self, _Ptr, _Args_1, _Args_2, _Args_3);
    }

    internal static unsafe std.map24_value* ForwardMap24Value3(std.map24_value* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map12_value* ForwardMap12Value3(std.map12_value* _Arg)
    {
      return _Arg;
    }

    internal static unsafe void DestroyMap12NodePtrBase(std.map12_node_alloc_base* _Al, std.map12_node** _Ptr)
    {
    }

    internal static unsafe void DestroyMap12ValueBase(std.map12_node_alloc_base* _Al, std.map12_value* _Ptr)
    {
    }

    /// <summary>
    /// Placement copy of a smaller-map node pointer, skipped when _Ptr is null.
    /// </summary>
    internal static unsafe void ConstructMap12NodePtr(std.map12_node_alloc* self, std.map12_node** _Ptr, std.map12_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    /// <summary>
    /// Mutable iterators step backwards with the same unchecked routine as const ones.
    /// </summary>
    internal static unsafe std.map12_iterator* StepBackMap12Iterator(std.map12_iterator* self)
    {
      Module1.StepBackMap12UncheckedIterator((std.map12_unchecked_iterator*) self);
      return self;
    }

    /// <summary>
    /// ulong.MaxValue divided by the 40-byte node size, rounded down: 18446744073709551615 / 40 =
    /// 461168601842738790, so count × 40 cannot overflow.
    /// </summary>
    internal static unsafe ulong MaxSizeMap12Tree(std.map12_tree* self)
    {
      return 461168601842738790UL;
    }

    internal static unsafe std.map24_iterator* StepBackMap24Iterator(std.map24_iterator* self)
    {
      Module1.StepBackMap24UncheckedIterator((std.map24_unchecked_iterator*) self);
      return self;
    }

    /// <summary>
    /// ulong.MaxValue divided by the 56-byte node size: 18446744073709551615 / 56 =
    /// 329406144173384850, rounded down.
    /// </summary>
    internal static unsafe ulong MaxSizeMap24Tree(std.map24_tree* self)
    {
      return 329406144173384850UL;
    }

    /// <summary>
    /// Each smaller-map node-allocator limit repeats the 40-byte division.
    /// </summary>
    internal static unsafe ulong MaxSizeMap12NodeAlloc(std.map12_node_alloc* self, std._Nil unused)
    {
      return 461168601842738790UL;
    }

    internal static unsafe std.map12_node_alloc* Map12CompAllocToNodeAlloc2(std.map12_comp_alloc* self)
    {
      return (std.map12_node_alloc*) self;
    }

    /// <summary>
    /// Each larger-map node-allocator limit repeats the 56-byte division.
    /// </summary>
    internal static unsafe ulong MaxSizeMap24NodeAlloc(std.map24_node_alloc* self, std._Nil unused)
    {
      return 329406144173384850UL;
    }

    internal static unsafe std.map24_node_alloc* Map24CompAllocToNodeAlloc2(std.map24_comp_alloc* self)
    {
      return (std.map24_node_alloc*) self;
    }

    internal static unsafe std.map12_node_alloc* Map12AllocPairToNodeAlloc2(std.map12_alloc_pair* self)
    {
      return (std.map12_node_alloc*) self;
    }

    internal static unsafe ulong MaxSizeMap12NodeAllocBase(std.map12_node_alloc_base* _Al)
    {
      return 461168601842738790UL;
    }

    internal static unsafe std.map24_node_alloc* Map24AllocPairToNodeAlloc2(std.map24_alloc_pair* self)
    {
      return (std.map24_node_alloc*) self;
    }

    internal static unsafe ulong MaxSizeMap24NodeAllocBase(std.map24_node_alloc_base* _Al)
    {
      return 329406144173384850UL;
    }

    internal static unsafe ulong MaxSizeMap12NodeAllocBase2(std.map12_node_alloc_base* self)
    {
      return 461168601842738790UL;
    }

    internal static unsafe ulong MaxSizeMap24NodeAllocBase2(std.map24_node_alloc_base* self)
    {
      return 329406144173384850UL;
    }

    /// <summary>
    /// Base-type entry that forwards unchanged to ConstructMap24ValueBase2.
    /// </summary>
    internal static unsafe void ConstructMap24ValueBase(std.map24_node_alloc_base* _Al, std.map24_value* _Ptr, std.piecewise_construct_t* _Args_1, TokenHandle* _Args_2, std.empty_tuple* _Args_3)
    {
      Module1.ConstructMap24ValueBase2(_Al, _Ptr, _Args_1, _Args_2, _Args_3);
    }

    /// <summary>
    /// Returns the node and ignores the value pointer.
    /// </summary>
    internal static unsafe std.map24_node* ReturnMap24Node(std.map24_tree* self, std.map24_node* _Node, std.map24_value* unused)
    {
      return _Node;
    }

    internal static unsafe std.map12_node* ReturnMap12Node(std.map12_tree* self, std.map12_node* _Node, std.map12_value* unused)
    {
      return _Node;
    }

    internal static unsafe void DestroyMap12NodePtrBase2(std.map12_node_alloc_base* self, std.map12_node** _Ptr)
    {
    }

    internal static unsafe void DestroyMap12ValueBase2(std.map12_node_alloc_base* self, std.map12_value* _Ptr)
    {
    }

    internal static unsafe std.map12_node** ForwardMap12NodePtr2(std.map12_node** _Arg)
    {
      return _Arg;
    }

    internal static unsafe void ConstructMap12NodePtrBase(std.map12_node_alloc_base* _Al, std.map12_node** _Ptr, std.map12_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    internal static unsafe void ConstructMap12NodePtrBase2(std.map12_node_alloc_base* self, std.map12_node** _Ptr, std.map12_node** source)
    {
      if (_Ptr == null)
        return;
      *(long*) _Ptr = *(long*) source;
    }

    /// <summary>
    /// Creates the smaller map's head node through MakeMap12HeadNode and stores its address in the
    /// first 8 bytes of the compressed pair.
    /// </summary>
    internal static unsafe void AllocMap12Head(std.map12_comp_alloc* self)
    {
      *(long*) self = (long) Module1.MakeMap12HeadNode(self);
    }

    internal static unsafe TokenHandle* ForwardTokenHandle2(TokenHandle* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Reads back the int address that InitTokenHandle or InitTokenHandle2 stored in the handle's
    /// first 8 bytes.
    /// </summary>
    internal static unsafe int* GetTokenValue(TokenHandle* _Tuple)
    {
      return (int*) *(long*) _Tuple;
    }

    internal static unsafe int* ForwardInt3(int* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.map12_node_alloc* PassMap12NodeAlloc(std.map12_node_alloc* self)
    {
      return self;
    }

    internal static unsafe std.map12_node_alloc_base* PassMap12NodeAllocBase(std.map12_node_alloc_base* self)
    {
      return self;
    }
	
    /// <summary>
    /// Passes the file name through to OpenProjectFile, which gives the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UseProjectFile(SolviRo.CWorkProject* self, char* pFile)
    {
      return Module1.OpenProjectFile(self, pFile);
    }

    /// <summary>
    /// Returns the cached application wrapper when workApplication is already set. Otherwise it
    /// builds a new 24-byte wrapper, and the memory is freed only if the constructor throws. The new
    /// instance is not stored in workApplication here.
    /// </summary>
    internal static unsafe SolviRo.CWorkApplication* GetWorkApplication()
    {
      if (Module1.workApplication != null)
        return Module1.workApplication;
      SolviRo.CWorkApplication* application = (SolviRo.CWorkApplication*) Module1.@new(24UL);
      bool constructed = false;
      SolviRo.CWorkApplication* result;
      try
      {
        if (application != null)
        {
          result = Module1.InitWorkApplication(application);
          constructed = true;
        }
        else
        {
          result = (SolviRo.CWorkApplication*) 0;
          constructed = true;
        }
      }
      finally
      {
        // Gives the 24-byte block back only when InitWorkApplication threw, so a failed build does
        // not leak.
        if (!constructed)
          Module1.delete((void*) application, 24UL);
      }
      return result;
    }

    /// <summary>
    /// Returns the project ApplicationClass held by the root's GCHandle; ApplicationTarget below is
    /// the same lookup.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ApplicationClass GetApplication(ApplicationRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ApplicationClass) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe ApplicationClass ApplicationTarget(ApplicationRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (ApplicationClass) handle.Target;
    }

    /// <summary>
    /// Swaps the application object behind the existing handle without allocating a new one.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ApplicationRoot* SetApplication(ApplicationRoot* self, ApplicationClass value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Releases the application handle and zeroes the slot; the interop object can then be
    /// collected.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeApplication(ApplicationRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Keeps the application object reachable through a normal GCHandle stored in the root's first
    /// 8 bytes.
    /// </summary>
    internal static unsafe ApplicationRoot* InitApplicationRoot(ApplicationRoot* self, ApplicationClass value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the project-calendar exception object held by the root, using the
    /// Microsoft.Office.Interop.MSProject type rather than System.Exception.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Microsoft.Office.Interop.MSProject.Exception GetProjectException(ProjectExceptionRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Microsoft.Office.Interop.MSProject.Exception) handle.Target;
    }

    /// <summary>
    /// Frees the exception-object handle and clears the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeProjectException(ProjectExceptionRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the interop exception object.
    /// </summary>
    internal static unsafe ProjectExceptionRoot* InitProjectExceptionRoot(ProjectExceptionRoot* self, Microsoft.Office.Interop.MSProject.Exception value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the Calendar held by the root; CalendarTarget performs the same lookup.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Calendar GetCalendar(CalendarRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Calendar) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Calendar CalendarTarget(CalendarRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Calendar) handle.Target;
    }

    /// <summary>
    /// Releases the calendar handle and sets the slot to 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCalendar(CalendarRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Allocates the calendar handle and stores its value.
    /// </summary>
    internal static unsafe CalendarRoot* InitCalendarRoot(CalendarRoot* self, Calendar value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the WeekDay object held by the root's handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe WeekDay GetWeekDay(WeekDayRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (WeekDay) handle.Target;
    }

    /// <summary>
    /// Frees the week-day handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeWeekDay(WeekDayRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Keeps the week-day object alive through a new handle.
    /// </summary>
    internal static unsafe WeekDayRoot* InitWeekDayRoot(WeekDayRoot* self, WeekDay value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the Calendars collection; null after the parameterless InitCalendarsRoot until
    /// SetCalendars runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Calendars GetCalendars(CalendarsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Calendars) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Calendars CalendarsTarget(CalendarsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Calendars) handle.Target;
    }

    /// <summary>
    /// Points the existing handle at a different Calendars collection.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe CalendarsRoot* SetCalendars(CalendarsRoot* self, Calendars value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the collection handle and clears the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCalendars(CalendarsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the given Calendars collection.
    /// </summary>
    internal static unsafe CalendarsRoot* InitCalendarsRoot(CalendarsRoot* self, Calendars value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Creates a handle with a null target, so SetCalendars can be called later without allocating
    /// one.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe CalendarsRoot* InitCalendarsRoot(CalendarsRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the Exceptions collection held by the root.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Exceptions GetExceptions(ExceptionsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Exceptions) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Exceptions ExceptionsTarget(ExceptionsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Exceptions) handle.Target;
    }

    /// <summary>
    /// Replaces the Exceptions collection the handle refers to.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ExceptionsRoot* SetExceptions(ExceptionsRoot* self, Exceptions value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the Exceptions handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeExceptions(ExceptionsRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the given Exceptions collection.
    /// </summary>
    internal static unsafe ExceptionsRoot* InitExceptionsRoot(ExceptionsRoot* self, Exceptions value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Empty-target handle for an Exceptions root that is filled in later by SetExceptions.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ExceptionsRoot* InitExceptionsRoot(ExceptionsRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the WeekDays collection from the root; WeekDaysTarget is the same lookup.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe WeekDays GetWeekDays(WeekDaysRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (WeekDays) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe WeekDays WeekDaysTarget(WeekDaysRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (WeekDays) handle.Target;
    }

    /// <summary>
    /// Retargets the existing handle to another WeekDays collection.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe WeekDaysRoot* SetWeekDays(WeekDaysRoot* self, WeekDays value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the WeekDays handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeWeekDays(WeekDaysRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the given WeekDays collection.
    /// </summary>
    internal static unsafe WeekDaysRoot* InitWeekDaysRoot(WeekDaysRoot* self, WeekDays value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Empty-target handle for a WeekDays root, later set with SetWeekDays.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe WeekDaysRoot* InitWeekDaysRoot(WeekDaysRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the Project held by the root; ProjectTarget is identical.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Project GetProject(ProjectRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Project) handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Project ProjectTarget(ProjectRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Project) handle.Target;
    }

    /// <summary>
    /// Retargets the project handle in place.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ProjectRoot* SetProject(ProjectRoot* self, Project value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the project handle; after this the slot is 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeProject(ProjectRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Keeps the Project reachable through a handle in the root's first 8 bytes.
    /// </summary>
    internal static unsafe ProjectRoot* InitProjectRoot(ProjectRoot* self, Project value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the IEnumerator held by the root, or null when it was created empty.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IEnumerator GetEnumerator(EnumeratorRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (IEnumerator) handle.Target;
    }

    /// <summary>
    /// Replaces the enumerator behind the handle, for example when a new collection is walked.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe EnumeratorRoot* SetEnumerator(EnumeratorRoot* self, IEnumerator value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Frees the enumerator handle and clears the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeEnumerator(EnumeratorRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the given enumerator.
    /// </summary>
    internal static unsafe EnumeratorRoot* InitEnumeratorRoot(EnumeratorRoot* self, IEnumerator value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Empty-target handle, ready for a later SetEnumerator.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe EnumeratorRoot* InitEnumeratorRoot(EnumeratorRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Returns the project Task, with the interop namespace written out so it is not taken for
    /// System.Threading.Tasks.Task.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Microsoft.Office.Interop.MSProject.Task GetTask(TaskRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (Microsoft.Office.Interop.MSProject.Task) handle.Target;
    }

    /// <summary>
    /// Frees the task handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeTask(TaskRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Stores a handle to the project task.
    /// </summary>
    internal static unsafe TaskRoot* InitTaskRoot(TaskRoot* self, Microsoft.Office.Interop.MSProject.Task value)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(value);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Forwards to _localtime64_s and returns its error code, 0 on success, leaving _Tm filled in
    /// on success.
    /// </summary>
    internal static unsafe int LocalTime(tm* _Tm, long* _Time)
    {
      return Module1._localtime64_s(_Tm, _Time);
    }

    /// <summary>
    /// Values that are 0 or negative as an int pass through unchanged; positive codes keep their
    /// low 16 bits and are combined with 0x80070000 (-2147024896), so 534 becomes -2147024362.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
      return (int) (uint) ((int) x <= 0 ? (int) x : (int) x & (int) ushort.MaxValue | -2147024896);
    }

    /// <summary>
    /// Multiplies in 64 bits so overflow can be seen: 70000 × 70000 = 4900000000 exceeds
    /// uint.MaxValue, so the overflow HRESULT is returned and *piResult is left untouched.
    /// </summary>
    internal static unsafe int MultiplyUInt32Checked(uint* piResult, uint iLeft, uint iRight)
    {
      ulong product = (ulong) iLeft * (ulong) iRight;
      if (product > (ulong) uint.MaxValue)
        return HRESULT_FROM_WIN32(534U);
      *piResult = (uint) product;
      return 0;
    }

    /// <summary>
    /// Raises the exception with no argument array, passing 0 arguments and a null pointer.
    /// </summary>
    internal static unsafe void RaiseComException(uint dwExceptionCode, uint dwExceptionFlags)
    {
      Module1.RaiseException(dwExceptionCode, dwExceptionFlags, 0U, (ulong*) null);
    }

    /// <summary>
    /// Writes hr into the first 4 bytes of the exception object and returns it.
    /// </summary>
    internal static unsafe CAtlException* SetAtlExceptionHResult(CAtlException* self, int hr)
    {
      *(int*) self = hr;
      return self;
    }

    internal static unsafe void DestroyComCriticalSection(CComCriticalSection* self)
    {
    }

    /// <summary>
    /// Returns 0 on success; when EnterCriticalSectionChecked reports failure with 0, the thread's
    /// last error is converted with HRESULT_FROM_WIN32.
    /// </summary>
    internal static unsafe int EnterComCriticalSection(CComCriticalSection* self)
    {
      int hr = 0;
      if (Module1.EnterCriticalSectionChecked((_RTL_CRITICAL_SECTION*) self, 0U, 0U) == 0)
      {
        uint error = Module1.GetLastError();
        hr = Module1.HRESULT_FROM_WIN32(error);
      }
      return hr;
    }

    /// <summary>
    /// Deletes the critical section and always reports success with 0.
    /// </summary>
    internal static unsafe int DeleteComCriticalSection(CComCriticalSection* self)
    {
      Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*) self);
      return 0;
    }

    /// <summary>
    /// A null BSTR gives a null copy; otherwise the byte length is read and exactly that many bytes
    /// are copied, so an odd byte count or embedded zero characters are kept as they are.
    /// </summary>
    internal static unsafe char* AllocateComBstrCopy(CComBSTR* self)
    {
      ulong value = (ulong) (*(long*) self);
      char* copy;
      if (value == 0UL)
        copy = (char*) null;
      else if (value != 0UL)
      {
        char* source = (char*) *(long*) self;
        uint bytes = Module1.SysStringByteLen(source);
        copy = Module1.SysAllocStringByteLen((sbyte*) source, bytes);
      }
      else
        copy = Module1.SysAllocStringByteLen((sbyte*) null, 0U);
      return copy;
    }

    /// <summary>
    /// Only a null pointer counts as empty; an allocated BSTR of length 0 does not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsComBstrEmpty(CComBSTR* self)
    {
      return *(long*) self == 0L;
    }

    /// <summary>
    /// The CComVariant is treated as a VARIANT at its own address, and VariantCopy's HRESULT is
    /// returned.
    /// </summary>
    internal static unsafe int CopyComVariant(CComVariant* self, tagVARIANT* pSrc)
    {
      return Module1.VariantCopy((tagVARIANT*) self, pSrc);
    }

    /// <summary>
    /// Transfers ownership: the source is read before it is zeroed, so even when target and source
    /// are the same object the value survives.
    /// </summary>
    [SpecialName]
    internal static unsafe CHandle* MoveHandle(CHandle* target, CHandle* source)
    {
      long* sourceSlot = (long*) source;
      long value = *sourceSlot;
      *sourceSlot = 0L;
      *(long*) target = value;
      return target;
    }

    /// <summary>
    /// Stores the handle value; whatever self held before is overwritten without being closed, so
    /// the caller must have released it first.
    /// </summary>
    internal static unsafe void AttachHandle(CHandle* target, void* value)
    {
      *(long*) target = (long) value;
    }

    /// <summary>
    /// Gives ownership back to the caller: the handle value is returned and self is zeroed, so it
    /// will not close that handle.
    /// </summary>
    internal static unsafe void* ReleaseHandle(CHandle* self)
    {
      long* slot = (long*) self;
      long value = *slot;
      *slot = 0L;
      return (void*) value;
    }

    internal static unsafe CAtlReleaseManagedClassFactories* PassReleaseFactories(CAtlReleaseManagedClassFactories* self)
    {
      return self;
    }

    /// <summary>
    /// Registers DestroyAtlComModule to run when the module exits.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
      Module1._atexit_m((delegate*<void>) (&Module1.DestroyAtlComModule));
    }

    /// <summary>
    /// Stores the manager pointer in the first 8 bytes of the nil-string data.
    /// </summary>
    internal static unsafe void SetNilStringManager(CNilStringData* self, IAtlStringMgr* pMgr)
    {
      *(long*) self = (long) pMgr;
    }

    /// <summary>
    /// The string manager object starts with its interface, so the same address serves as the
    /// interface pointer.
    /// </summary>
    internal static unsafe IAtlStringMgr* StringMgrAsInterface(CAtlStringMgr* self)
    {
      return (IAtlStringMgr*) self;
    }

    /// <summary>
    /// Always reports true once CreateAtlComModule returns; any failure could only surface as an
    /// exception from that call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAtlInitialized()
    {
      Module1.CreateAtlComModule();
      return true;
    }

    /// <summary>
    /// Marks unload as done after the call to CreateAtlComModule.
    /// </summary>
    internal static unsafe void SetUnloadDone()
    {
      Module1.CreateAtlComModule();
      Module1.unloadDone = true;
    }

    /// <summary>
    /// Stores the 64-bit time value in self and returns self.
    /// </summary>
    internal static unsafe CTime* SetCTime(CTime* self, long time)
    {
      *(long*) self = time;
      return self;
    }

    internal static unsafe long GetCTimeValue(CTime* self)
    {
      return *(long*) self;
    }

    /// <summary>
    /// Copies the 8-byte span value and returns self for chaining.
    /// </summary>
    [SpecialName]
    internal static unsafe CFileTimeSpan* CopyFileTimeSpan(CFileTimeSpan* self, CFileTimeSpan* span)
    {
      *(long*) self = *(long*) span;
      return self;
    }

    /// <summary>
    /// Writes the converted date straight into self, whose first 8 bytes are the double, and
    /// returns SystemTimeToOleDate's result.
    /// </summary>
    internal static unsafe int SetOleDateTimeFromSystemTime(COleDateTime* self, _SYSTEMTIME* systimeSrc)
    {
      return Module1.SystemTimeToOleDate(systimeSrc, (double*) self);
    }

    /// <summary>
    /// The date is stored as a double in the first 8 bytes.
    /// </summary>
    internal static unsafe double GetOleDateTimeValue(COleDateTime* self)
    {
      return *(double*) self;
    }

    /// <summary>
    /// The string holds a pointer to its characters, and the header lies 24 bytes before them, so
    /// the header address is that pointer minus 24.
    /// </summary>
    internal static unsafe CStringData* GetStringDataHeader(CString* self)
    {
      return (CStringData*) (*(long*) self - 24L);
    }

    /// <summary>
    /// Raises the fixed HRESULT -2147024809 through ThrowHResult.
    /// </summary>
    internal static void ThrowAtlInvalidArg()
    {
      Module1.ThrowHResult(-2147024809);
    }

    /// <summary>
    /// Both lengths are turned into bytes before CopyBytesChecked: a 10-character destination and 4
    /// source characters become 20 and 8 bytes.
    /// </summary>
    internal static unsafe void CopyAtlChars(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
      Module1.CopyBytesChecked((void*) pchDest, nDestLen * 2UL, (void*) pchSrc, (ulong) nChars * 2UL);
    }

    /// <summary>
    /// Checks before adding so the sum never wraps: with tLeft = ulong.MaxValue - 1 and tRight = 2,
    /// 1 &lt; 2 gives the overflow HRESULT and *ptResult is unchanged.
    /// </summary>
    internal static unsafe int AddUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
      if (18446744073709551615UL - tLeft < tRight)
        return HRESULT_FROM_WIN32(534U);
      *(long*) ptResult = (long) (tLeft + tRight);
      return 0;
    }

    /// <summary>
    /// Every InitTraceCategory overload ignores the category name and returns self without writing
    /// to it.
    /// </summary>
    internal static unsafe mu* InitTraceCategory(mu* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe mw* InitTraceCategory(mw* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe my* InitTraceCategory(my* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe na* InitTraceCategory(na* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nc* InitTraceCategory(nc* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ne* InitTraceCategory(ne* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ng* InitTraceCategory(ng* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ni* InitTraceCategory(ni* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nk* InitTraceCategory(nk* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nm* InitTraceCategory(nm* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe no* InitTraceCategory(no* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nq* InitTraceCategory(nq* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ns* InitTraceCategory(ns* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nu* InitTraceCategory(nu* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe nw* InitTraceCategory(nw* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ny* InitTraceCategory(ny* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe oa* InitTraceCategory(oa* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe oc* InitTraceCategory(oc* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe oe* InitTraceCategory(oe* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe og* InitTraceCategory(og* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe oi* InitTraceCategory(oi* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe ok* InitTraceCategory(ok* self, char* pszCategoryName)
    {
      return self;
    }

    internal static unsafe om* InitTraceCategory(om* self, char* pszCategoryName)
    {
      return self;
    }

    /// <summary>
    /// Hands the holder to DestroyCriticalSectionHolder.
    /// </summary>
    internal static unsafe void FinalizeCriticalSectionHolder(CriticalSectionHolder* self)
    {
      Module1.DestroyCriticalSectionHolder(self);
    }

    /// <summary>
    /// A zero left operand returns 0 early, which also keeps the division below from dividing by
    /// zero.
    /// </summary>
    internal static unsafe int MultiplyUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
      if (tLeft == 0UL)
      {
        *(long*) ptResult = 0L;
        return 0;
      }
      // Overflow test by division: with tLeft = tRight = 4294967296, ulong.MaxValue / tLeft =
      // 4294967295 < 4294967296, so the product would wrap and the overflow HRESULT is returned.
      if (18446744073709551615UL / tLeft < tRight)
        return HRESULT_FROM_WIN32(534U);
      *(long*) ptResult = (long) (tLeft * tRight);
      return 0;
    }

    /// <summary>
    /// Only upward overflow is detected.
    /// </summary>
    internal static unsafe int AddInt32Checked(int* ptResult, int tLeft, int tRight)
    {
      // With tLeft = 2147483640 and tRight = 10, 2147483647 - 2147483640 = 7 < 10, so the overflow
      // HRESULT comes back and *ptResult is not written.
      if (tLeft >= 0 && 2147483647 - tLeft < tRight)
        return HRESULT_FROM_WIN32(534U);
      *ptResult = tLeft + tRight;
      return 0;
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign, which must be a power of two: 13 with alignment 8 gives
    /// 13 + 7 = 20, and 20 &amp; ~7 = 16.
    /// </summary>
    internal static int AlignUpInt32(int n, uint nAlign)
    {
      return n + (int) nAlign - 1 & ~((int) nAlign - 1);
    }

    /// <summary>
    /// Unsigned version of the pre-add check: when the room left above tLeft is smaller than
    /// tRight, the overflow HRESULT is returned.
    /// </summary>
    internal static unsafe int AddUInt32Checked(uint* ptResult, uint tLeft, uint tRight)
    {
      if (uint.MaxValue - tLeft < tRight)
        return HRESULT_FROM_WIN32(534U);
      *(int*) ptResult = (int) (tLeft + tRight);
      return 0;
    }

    /// <summary>
    /// Wraps both the failure that stopped loading and the one raised while cleaning up after it
    /// into a single exception.
    /// </summary>
    internal static void ThrowNestedLoadError(System.Exception innerException, System.Exception nestedException)
    {
      throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadError(string errorMessage)
    {
      throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadError(string errorMessage, System.Exception innerException)
    {
      throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the ModuleUninitializer's list; RegisterUnloadEvents uses this for
    /// OnUnloadEvent.
    /// </summary>
    internal static void RegisterUnloadHandler(EventHandler handler)
    {
      ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Returns true only when the stored value is greater than 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
      return Module1.__scrt_native_dllmain_reason > 1U;
    }

    /// <summary>
    /// Ignores cookie, keeps a boxed int alive with GC.KeepAlive and returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveHandle(void* cookie)
    {
      GC.KeepAlive(int.MaxValue);
      return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunManagedStartup()
    {
      // Managed start-up runs when the first condition holds and perProcessStartupDone is not yet
      // set, or when the second condition holds, nativeStartupDone is not set and native start-up
      // has not begun.
      return Module1.HasPerProcessStartup() && !Module1.perProcessStartupDone || Module1.HasNativeStartup() && !Module1.nativeStartupDone && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
    }

    /// <summary>
    /// Returns the isLoaded flag unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModuleLoaded()
    {
      return Module1.isLoaded;
    }

    /// <summary>
    /// The Reset methods put each guard, counter and progress field back to its starting value, so
    /// a later load begins from a clean state.
    /// </summary>
    internal static void ResetUnloadCount()
    {
      Module1.unloadEventCount = 0;
    }

    internal static void ResetExitGuardFlag()
    {
      Module1.exitGuardFlag = 0;
    }

    internal static void ResetLoadedFlag()
    {
      Module1.moduleLoaded = false;
    }

    internal static void ResetLoadProgress()
    {
      Module1.loadProgress = Progress.NotStarted;
    }

    internal static void ResetInitProgress()
    {
      Module1.initProgress = Progress.NotStarted;
    }

    internal static void ResetExitProgress()
    {
      Module1.exitProgress = Progress.NotStarted;
    }

    internal static void ResetUnloadProgress()
    {
      Module1.unloadProgress = Progress.NotStarted;
    }

    /// <summary>
    /// The message is set before RunDefaultDomainStartup, so if start-up throws, the catch in
    /// LoadModuleInternal reports this text.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultDomain(LanguageSupport* self)
    {
      Module1.SetErrorMessage((ErrorMessageRoot*) self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
      Module1.RunDefaultDomainStartup();
    }

    /// <summary>
    /// Sets the message before registration so a failure while adding the handler is reported with
    /// this text.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* self)
    {
      Module1.SetErrorMessage((ErrorMessageRoot*) self, "The C++ module failed to load during registration for the unload events.\n");
      Module1.RegisterUnloadHandler(new EventHandler(Module1.OnUnloadEvent));
    }

    /// <summary>
    /// Thin wrapper that runs the domain-level exit callback.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
      Module1._app_exit_callback();
    }

    /// <summary>
    /// Runs the module's exit callbacks and clears the start-up flags. Native CRT shutdown with
    /// _cexit happens only when nativeStartedHere shows this module started it, and the native
    /// state is then set back to uninitialized so a later load can start it again.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int RunExitCallback(void* cookie)
    {
      Module1._exit_callback();
      Module1.perProcessStartupDone = false;
      if (Module1.nativeStartedHere)
      {
        Module1._cexit();
        Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
        Module1.nativeStartedHere = false;
      }
      Module1.nativeStartupDone = false;
      return 0;
    }

    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnUnloadEvent(object sender, EventArgs e)
    {
      // Proceeds only when at least one unload event was counted and this call is the first to
      // turn exitGuardFlag from 0 to 1.
      if (Module1.unloadEventCount == 0 || Interlocked.Exchange(ref Module1.exitGuardFlag, 1) != 0)
        return;
      // Decrements the shared user count atomically; only the caller that brings it to 0 runs the
      // last-user teardown.
      bool lastUser = Interlocked.Decrement(ref Module1.userCount) == 0;
      // The domain exit callback runs for every user that unloads, before the last-user check.
      Module1.RunAppExitCallback();
      if (!lastUser)
        return;
      Module1.RunLastUserTeardown();
    }

    /// <summary>
    /// Cleanup after a failed load: repeats OnUnloadEvent's decrement and exit callback without the
    /// guard flag, and if the cleanup itself throws, both exceptions are reported together.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void HandleUnloadFailure(LanguageSupport* self, System.Exception innerException)
    {
      try
      {
        bool lastUser = Interlocked.Decrement(ref Module1.userCount) == 0;
        Module1.RunAppExitCallback();
        if (!lastUser)
          return;
        Module1.RunLastUserTeardown();
      }
      catch (System.Exception ex)
      {
        Module1.ThrowNestedLoadError(innerException, ex);
      }
      catch
      {
        Module1.ThrowNestedLoadError(innerException, null);
      }
    }

    /// <summary>
    /// Creates an empty GCHandle for the error message at the start of self; it must run before
    /// SetErrorMessage or GetErrorMessage read that slot.
    /// </summary>
    [SecurityCritical]
    internal static unsafe LanguageSupport* CreateLanguageSupport(LanguageSupport* self)
    {
      Module1.CreateErrorHandle((ErrorMessageRoot*) self);
      return self;
    }

    /// <summary>
    /// Frees the error-message handle created by CreateLanguageSupport.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* self)
    {
      Module1.FreeErrorHandle((ErrorMessageRoot*) self);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LoadModuleInternal(LanguageSupport* self)
    {
      bool registered = false;
      // The empty try with the work in finally makes the increment and the flag update run as one
      // step that a thread abort cannot split.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Module1.SetErrorMessage((ErrorMessageRoot*) self, "The C++ module failed to load.\n");
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
        }
        finally
        {
          Interlocked.Increment(ref Module1.userCount);
          registered = true;
        }
        // Each load step sets its own error message before it runs, so the message read in the
        // catch names the step that failed.
        Module1.RunLoadSteps(self);
      }
      catch (System.Exception ex)
      {
        // Only a user that was actually counted is undone; a failure before the increment skips
        // HandleUnloadFailure.
        if (registered)
          Module1.HandleUnloadFailure(self, ex);
        Module1.ThrowModuleLoadError(Module1.GetErrorMessage((ErrorMessageRoot*) self), ex);
      }
      catch
      {
        if (registered)
          Module1.HandleUnloadFailure(self, null);
        Module1.ThrowModuleLoadError(Module1.GetErrorMessage((ErrorMessageRoot*) self), null);
      }
    }

    /// <summary>
    /// The handle's target is the current load error message; it is null until SetErrorMessage
    /// runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(ErrorMessageRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      return (string) handle.Target;
    }

    /// <summary>
    /// Replaces the message behind the existing handle without allocating a new one.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ErrorMessageRoot* SetErrorMessage(ErrorMessageRoot* self, string value)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Target = value;
      return self;
    }

    /// <summary>
    /// Releases the message handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorHandle(ErrorMessageRoot* self)
    {
      long* slot = (long*) self;
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
      handle.Free();
      *slot = 0L;
    }

    /// <summary>
    /// Allocates the handle with a null target so later SetErrorMessage calls only swap the target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ErrorMessageRoot* CreateErrorHandle(ErrorMessageRoot* self)
    {
      IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
      long* slot = (long*) self;
      long address = (long) handlePtr.ToPointer();
      *slot = address;
      return self;
    }

    /// <summary>
    /// Widens the int count to ulong and calls the other __ehvec_dtor overload.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
      Module1.__ehvec_dtor(ptr, size, (ulong) count, destructor);
    }

    /// <summary>
    /// Returns the boxed GCHandle rebuilt from managedHandle, not its target, or null when no
    /// handle has been stored.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetManagedValue()
    {
      if (Module1.managedHandle != null)
      {
        IntPtr handlePtr = new IntPtr(Module1.managedHandle);
        return (ValueType) GCHandle.FromIntPtr(handlePtr);
      }
      return null;
    }

    /// <summary>
    /// Clears the stored pointer first, then passes the value on to StoreManagedHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetManagedValue(object value)
    {
      Module1.managedHandle = null;
      Module1.StoreManagedHandle(value);
    }

    /// <summary>
    /// True when GetManagedHandleTarget yields an object, meaning a lock object currently exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasManagedLock()
    {
      return Module1.GetManagedHandleTarget() != null;
    }

    /// <summary>
    /// The first call creates a fresh lock object and starts the depth at 0, so after the increment
    /// the depth is 1; nested calls only add 1.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void IncrementLockDepth()
    {
      if (!Module1.HasManagedLock())
      {
        Module1.SetManagedValue(new object());
        Module1.lockDepth = 0;
      }
      Module1.lockDepth = Module1.lockDepth + 1;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DecrementLockDepth()
    {
      // When the depth reaches zero the lock object is released through FreeManagedHandle. Calls
      // must pair with IncrementLockDepth, or the depth goes negative and the release never
      // happens.
      Module1.lockDepth = Module1.lockDepth - 1;
      if (Module1.lockDepth == 0)
        Module1.FreeManagedHandle();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterManagedLock()
    {
      // Monitor.Enter throws ArgumentNullException when there is no lock object, so
      // TryEnterManagedLock checks HasManagedLock first.
      Monitor.Enter(Module1.GetManagedHandleTarget());
    }

    /// <summary>
    /// Releases the monitor taken by EnterManagedLock; the calling thread must hold it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitManagedLock()
    {
      Monitor.Exit(Module1.GetManagedHandleTarget());
    }

    /// <summary>
    /// Takes the lock only when a lock object exists and reports whether it did.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterManagedLock()
    {
      bool entered = false;
      if (Module1.HasManagedLock())
      {
        Module1.EnterManagedLock();
        entered = true;
      }
      return entered;
    }

    /// <summary>
    /// Releases the lock only when a lock object exists and reports whether it did.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitManagedLock()
    {
      bool exited = false;
      if (Module1.HasManagedLock())
      {
        Module1.ExitManagedLock();
        exited = true;
      }
      return exited;
    }

    /// <summary>
    /// Raises the depth, creating the lock object if needed, and reports whether an object is
    /// present afterwards.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitManagedLock()
    {
      Module1.IncrementLockDepth();
      return Module1.HasManagedLock();
    }

    /// <summary>
    /// Pairs with InitManagedLock; the object is released when the depth returns to 0.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseManagedLock()
    {
      Module1.DecrementLockDepth();
    }

    /// <summary>
    /// Reserves 256 bytes for the exit list, room for 32 eight-byte function pointers, stores the
    /// start in encoded form and sets end equal to start so the list begins empty; 1 is returned
    /// only when the lock object exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
      bool expected = true;
      int result = 0;
      if (Module1.InitManagedLock() == expected)
      {
        IntPtr block = Marshal.AllocHGlobal(256);
        Module1.__onexitbegin_m = (delegate*<void>*) Module1.EncodePointer(block.ToPointer());
        Module1.__onexitend_m = Module1.__onexitbegin_m;
        Module1.__exit_list_size = 32UL;
        result = 1;
      }
      return result;
    }

    /// <summary>
    /// Sets up the per-domain exit list like _initatexit_m, but returns 1 even when no lock object
    /// exists and the list is left unset.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
      int result = 1;
      bool expected = true;
      if (Module1.InitManagedLock() == expected)
      {
        IntPtr block = Marshal.AllocHGlobal(256);
        Module1.__onexitbegin_app_domain = (delegate*<void>*) Module1.EncodePointer(block.ToPointer());
        Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
        Module1.__exit_list_size_app_domain = 32UL;
      }
      return result;
    }

    /// <summary>
    /// The module handle of the module that defines ThisModule, which ResolveMethodPointer uses for
    /// token lookup.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
      return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata token, resolves it to a method in this module and
    /// returns that method's native entry point.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
      ModuleHandle module = Module1.GetThisModuleHandle();
      RuntimeMethodHandle method = module.ResolveMethodHandle((int) (nint) methodToken);
      IntPtr pointer = method.GetFunctionPointer();
      return (delegate*<void*>) pointer.ToPointer();
    }
}
