/*
 * Checks the module's load and unload sequence, which records each phase in a Progress field and
 * counts users. A load step that fails throws ModuleLoadException naming that step and undoes the
 * user count. The unload event runs the exit callbacks once and tears the module down when the
 * last user leaves.
 */
using System;
using CrtImplementationDetails;
using Xunit;

public unsafe class ModuleLoadTests
{
    private static int exitCallbackRuns;

    private static void CountExitCallback()
    {
        exitCallbackRuns++;
    }

    [Fact]
    public void ModuleStartLoadedTheModule()
    {
        Assert.True(Module1.IsModuleLoaded());
        // After startup there is one user and one unload-event registration, and load, exit and
        // unload have all Finished.
        Assert.Equal(1, Module1.userCount);
        Assert.Equal(1, Module1.unloadEventCount);
        Assert.Equal(Progress.Finished, Module1.loadProgress);
        Assert.Equal(Progress.Finished, Module1.exitProgress);
        Assert.Equal(Progress.Finished, Module1.unloadProgress);
    }

    [Fact]
    public void FailedStepReportsItsMessageAndUndoesTheUserCount()
    {
        ModuleUninitializer uninitializer = ModuleUninitializer._ModuleUninitializer;
        Progress loaded = Module1.loadProgress;
        // With the uninitializer cleared, registering for unload events throws
        // NullReferenceException, which StartModule wraps with that step's message.
        ModuleUninitializer._ModuleUninitializer = null;
        try
        {
            ModuleLoadException error = Assert.Throws<ModuleLoadException>(Module1.StartModule);
            Assert.Equal("The C++ module failed to load during registration for the unload events.\n", error.Message);
            Assert.IsType<NullReferenceException>(error.InnerException);
            // The count is back to 1, so the failed attempt's increment was undone, and unload
            // progress stays Started at the step that failed.
            Assert.Equal(1, Module1.userCount);
            Assert.Equal(Progress.Started, Module1.unloadProgress);
        }
        finally
        {
            // The module's first load still stands.
            ModuleUninitializer._ModuleUninitializer = uninitializer;
            // The uninitializer and both progress fields are put back so later tests see the first
            // load as still in place.
            Module1.loadProgress = Module1.unloadProgress = loaded;
        }
    }

    [Fact]
    public void UnloadRunsTheExitCallbacksOnceThenTheLastUsersTeardown()
    {
        exitCallbackRuns = 0;
        Assert.Equal(0, Module1._atexit_m(&CountExitCallback));
        // The second event must not rerun the callbacks. After the last user leaves, the count is
        // 0, load progress is NotStarted and native startup is uninitialized again.
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Assert.Equal(1, exitCallbackRuns);
        Assert.Equal(0, Module1.userCount);
        Assert.False(Module1.IsModuleLoaded());
        Assert.Equal(Progress.NotStarted, Module1.loadProgress);
        Assert.Equal(__scrt_native_startup_state.uninitialized, Module1.__scrt_current_native_startup_state);

        // Loaded again, for the other tests and for the process's exit.
        Module1.ResetExitGuardFlag();
        Module1.StartModule();
        Assert.True(Module1.IsModuleLoaded());
        Assert.Equal(Progress.Finished, Module1.initProgress);
    }
}
