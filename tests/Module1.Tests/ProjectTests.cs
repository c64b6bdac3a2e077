/*
 * Checks the shared work application and UseProjectFile, which returns true and holds the opened
 * project only when the named file exists.
 */
using System.IO;
using Microsoft.Office.Interop.MSProject;
using Xunit;

public unsafe class ProjectTests
{
    private static bool Use(SolviRo.CWorkProject* project, string name)
    {
        fixed (char* file = name)
            return Module1.UseProjectFile(project, file);
    }

    [Fact]
    public void WorkApplicationIsMadeOnceAndHoldsMsProject()
    {
        SolviRo.CWorkApplication* application = Module1.GetWorkApplication();
        // A second call returns the same pointer, so the work application is made only once.
        Assert.True(application == Module1.GetWorkApplication());
        Assert.IsType<ApplicationClass>(Module1.GetApplication(&application->application));
    }

    [Fact]
    public void ProjectFileThatExistsIsOpenedAndHeld()
    {
        string file = Path.GetTempFileName();
        SolviRo.CWorkProject project;
        Assert.True(Use(&project, file));
        // The held project's Name is the file name without its directory.
        Assert.Equal(Path.GetFileName(file), Module1.GetProject(&project.project).Name);
        File.Delete(file);
    }

    [Fact]
    public void MissingOrEmptyProjectFileIsRefused()
    {
        SolviRo.CWorkProject project;
        Assert.False(Use(&project, Path.Combine(Path.GetTempPath(), "no-such-project.mpp")));
        // An empty name is refused the same way as a missing file.
        Assert.False(Use(&project, ""));
    }
}
