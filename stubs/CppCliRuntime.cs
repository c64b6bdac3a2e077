// Stand-in for the C++/CLI runtime that a mixed native/managed module is linked with: its start-up
// and exit-list details and the members of Module1 that drive them. Written from the module's
// callers for Linux, where no native entry point runs.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

namespace CrtImplementationDetails
{
    internal enum Progress
    {
      NotStarted,
      Started,
      Finished,
    }

    internal enum __scrt_native_startup_state
    {
      uninitialized,
      initializing,
      initialized,
    }

    /// <summary>
    /// Holds the error message slot (ErrorMessageRoot) of a load.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport
    {
    }

    /// <summary>
    /// The slot that holds a GCHandle of the error message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ErrorMessageRoot
    {
    }

    internal class ThisModule
    {
    }

    internal class ModuleLoadException : System.Exception
    {
      internal ModuleLoadException(string message)
        : base(message)
      {
      }

      internal ModuleLoadException(string message, System.Exception innerException)
        : base(message, innerException)
      {
      }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
      internal ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
        : base(message, innerException)
      {
        this.NestedException = nestedException;
      }

      internal System.Exception NestedException { get; }
    }

    internal class ModuleUninitializer
    {
      internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

      /// <summary>
      /// The handler runs when the process exits.
      /// </summary>
      internal void AddHandler(EventHandler handler)
      {
        AppDomain.CurrentDomain.ProcessExit += handler;
      }
    }
}

internal partial class Module1
{
    // Users of the loaded module.
    internal static int userCount;
    // Per-process start-up done.
    internal static bool perProcessStartupDone;
    // Native start-up done.
    internal static bool nativeStartupDone;
    // This module started the native runtime.
    internal static bool nativeStartedHere;
    // Module loaded.
    internal static bool isLoaded;
    // Set by SetUnloadDone.
    internal static bool unloadDone;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    // No native entry point runs here, so no reason was ever recorded.
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    // The module exit list: encoded begin, encoded end, and capacity in entries.
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_m;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_m;
    [FixedAddressValueType]
    internal static ulong __exit_list_size;

    // The module has per-process start-up work.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPerProcessStartup()
    {
      return true;
    }

    // The module has native start-up work.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNativeStartup()
    {
      return true;
    }

    /// <summary>
    /// Start-up in the default domain: native start-up first, then per-process start-up, each once.
    /// </summary>
    internal static void RunDefaultDomainStartup()
    {
      if (Module1.HasNativeStartup() && !Module1.nativeStartupDone && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
      {
        Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
        // No native initializers run on Linux.
        Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
        Module1.nativeStartedHere = true;
        Module1.nativeStartupDone = true;
      }
      if (!Module1.HasPerProcessStartup() || Module1.perProcessStartupDone)
        return;
      Module1._initatexit_m();
      Module1.perProcessStartupDone = true;
    }

    /// <summary>
    /// The load steps. Each stores the message to report if it fails and marks its Progress field
    /// Started, then Finished.
    /// </summary>
    internal static unsafe void RunLoadSteps(LanguageSupport* self)
    {
      Module1.loadProgress = Progress.Started;
      if (Module1.ShouldRunManagedStartup())
      {
        Module1.initProgress = Progress.Started;
        Module1.InitializeDefaultDomain(self);
        Module1.initProgress = Progress.Finished;
      }
      Module1.SetErrorMessage((ErrorMessageRoot*) self, "The C++ module failed to load while setting up the appdomain exit list.\n");
      Module1.exitProgress = Progress.Started;
      Module1._initatexit_app_domain();
      Module1.exitProgress = Progress.Finished;
      Module1.unloadProgress = Progress.Started;
      Module1.RegisterUnloadEvents(self);
      Module1.unloadProgress = Progress.Finished;
      Module1.unloadEventCount = 1;
      Module1.moduleLoaded = true;
      Module1.isLoaded = true;
      Module1.loadProgress = Progress.Finished;
    }

    /// <summary>
    /// The last user's teardown.
    /// </summary>
    internal static unsafe void RunLastUserTeardown()
    {
      Module1.RunExitCallback((void*) null);
      Module1.ResetLoadProgress();
      Module1.ResetInitProgress();
      Module1.ResetExitProgress();
      Module1.ResetUnloadProgress();
      Module1.isLoaded = false;
    }

    internal static unsafe void StoreManagedHandle(object value)
    {
      Module1.managedHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe object GetManagedHandleTarget()
    {
      return Module1.managedHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(Module1.managedHandle)).Target;
    }

    internal static unsafe void FreeManagedHandle()
    {
      GCHandle.FromIntPtr(new IntPtr(Module1.managedHandle)).Free();
      Module1.managedHandle = null;
    }

    /// <summary>
    /// Appends func to the module exit list under the managed lock, growing the block when it is
    /// full. Returns 0, or -1 when the list is not set up.
    /// </summary>
    internal static unsafe int _atexit_m(delegate*<void> func)
    {
      bool locked = Module1.TryEnterManagedLock();
      try
      {
        if (Module1.__onexitbegin_m == null)
          return -1;
        delegate*<void>* begin = (delegate*<void>*) Module1.DecodePointer((void*) Module1.__onexitbegin_m);
        delegate*<void>* end = (delegate*<void>*) Module1.DecodePointer((void*) Module1.__onexitend_m);
        ulong count = (ulong) (end - begin);
        if (count == Module1.__exit_list_size)
        {
          Module1.__exit_list_size = count * 2UL;
          begin = (delegate*<void>*) Marshal.ReAllocHGlobal((IntPtr) begin, (IntPtr) (long) (Module1.__exit_list_size * 8UL)).ToPointer();
          end = begin + count;
          Module1.__onexitbegin_m = (delegate*<void>*) Module1.EncodePointer((void*) begin);
        }
        *end = (delegate*<void>) Module1.EncodePointer((void*) func);
        Module1.__onexitend_m = (delegate*<void>*) Module1.EncodePointer((void*) (end + 1));
        return 0;
      }
      finally
      {
        if (locked)
          Module1.TryExitManagedLock();
      }
    }

    /// <summary>
    /// Runs an exit list, last registered first, each entry once; then frees its block, clears it
    /// and releases the managed lock that _initatexit_* took.
    /// </summary>
    private static unsafe void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
    {
      if (encodedBegin == null)
        return;
      delegate*<void>* begin = (delegate*<void>*) Module1.DecodePointer((void*) encodedBegin);
      delegate*<void>* entry = (delegate*<void>*) Module1.DecodePointer((void*) encodedEnd);
      while (--entry >= begin)
      {
        delegate*<void> encoded = *entry;
        *entry = null;
        if (encoded != null)
          ((delegate*<void>) Module1.DecodePointer((void*) encoded))();
      }
      Marshal.FreeHGlobal((IntPtr) begin);
      encodedBegin = null;
      encodedEnd = null;
      Module1.ReleaseManagedLock();
    }

    internal static unsafe void _exit_callback()
    {
      Module1.RunExitList(ref Module1.__onexitbegin_m, ref Module1.__onexitend_m);
    }

    internal static unsafe void _app_exit_callback()
    {
      Module1.RunExitList(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain);
    }
}
