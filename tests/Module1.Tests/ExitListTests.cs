/*
 * Checks the module's two exit lists and the managed lock. Each list stores handler pointers in
 * encoded form and runs them in reverse order of registration. Registration returns −1 until
 * _initatexit_m sets the list up, and running the callbacks tears the list down. Each test
 * therefore runs the callback first to start from a known state.
 */
using System.Text;
using System.Threading;
using Xunit;

public unsafe class ExitListTests
{
    private static readonly StringBuilder order = new StringBuilder();

    private static void First()
    {
        order.Append('F');
    }

    private static void Middle()
    {
        order.Append('M');
    }

    private static void Last()
    {
        order.Append('L');
    }

    [Fact]
    public void ModuleExitListGrowsAndRunsLastRegisteredFirstOnce()
    {
        // After this run the list is gone, so the next registration fails with −1 until the list
        // is set up again.
        Module1._exit_callback();
        Assert.Equal(-1, Module1._atexit_m(&First));
        Assert.Equal(1, Module1._initatexit_m());
        order.Clear();
        Assert.Equal(0, Module1._atexit_m(&First));
        for (int i = 0; i < 40; i++)
            Assert.Equal(0, Module1._atexit_m(&Middle));
        // RegisterExitHandler adds one entry of its own, so the list holds 1 + 40 + 1 + 1 = 43
        // entries.
        Module1.RegisterExitHandler();
        Assert.Equal(0, Module1._atexit_m(&Last));
        // Entries are 8-byte pointers, so the byte distance between the decoded end and begin,
        // divided by 8, gives the count. Capacity has grown to 64 to fit the 43 entries.
        long entries = ((long) Module1.DecodePointer(Module1.__onexitend_m) - (long) Module1.DecodePointer(Module1.__onexitbegin_m)) / 8L;
        Assert.Equal(43L, entries);
        Assert.Equal(64UL, Module1.__exit_list_size);
        Module1._exit_callback();
        // The second run calls nothing more, so each handler ran exactly once, last registered
        // first.
        Module1._exit_callback();
        Assert.Equal("L" + new string('M', 40) + "F", order.ToString());
        Assert.Equal(-1, Module1._atexit_m(&First));
        Assert.Equal(1, Module1._initatexit_m());
    }

    [Fact]
    public void AppDomainExitListIsSetUpAndRun()
    {
        Module1._app_exit_callback();
        Assert.Equal(1, Module1._initatexit_app_domain());
        Assert.True(Module1.__onexitbegin_app_domain != null);
        Assert.Equal(32UL, Module1.__exit_list_size_app_domain);
        Module1._app_exit_callback();
        Assert.True(Module1.__onexitbegin_app_domain == null);
        Assert.Equal(1, Module1._initatexit_app_domain());
    }

    [Fact]
    public void ManagedLockIsMadeByTheFirstHoldAndDroppedByTheLastRelease()
    {
        // Depth is forced to 1 so ReleaseManagedLock drops the lock object, and the old depth is
        // restored at the end for other tests.
        int depth = Module1.lockDepth;
        Module1.lockDepth = 1;
        Module1.ReleaseManagedLock();
        // With no lock object, enter and exit both fail; after InitManagedLock makes it, Monitor
        // sees it held until the exit.
        Assert.False(Module1.TryEnterManagedLock());
        Assert.False(Module1.TryExitManagedLock());
        Assert.True(Module1.InitManagedLock());
        Assert.True(Module1.TryEnterManagedLock());
        Assert.True(Monitor.IsEntered(Module1.GetManagedHandleTarget()));
        Assert.True(Module1.TryExitManagedLock());
        Assert.False(Monitor.IsEntered(Module1.GetManagedHandleTarget()));
        Module1.lockDepth = depth;
    }
}
