// Stand-in for the MS Project interop assembly: no NuGet package serves it, and MS Project itself
// can't run on Linux. Plain: it holds only the members that the module calls.
using System.IO;

namespace Microsoft.Office.Interop.MSProject;

internal class ApplicationClass
{
    internal Project ActiveProject { get; private set; }

    /// <summary>
    /// Opens a file that exists, which then becomes the active project; false for one that doesn't.
    /// </summary>
    internal bool FileOpenEx(object Name)
    {
      string path = (string) Name;
      if (!File.Exists(path))
        return false;
      this.ActiveProject = new Project(Path.GetFileName(path));
      return true;
    }
}

internal class Project
{
    internal Project(string name)
    {
      this.Name = name;
    }

    internal string Name { get; }
}

internal class Task
{
}

internal class Calendar
{
}

internal class Calendars
{
}

internal class WeekDay
{
}

internal class WeekDays
{
}

internal class Exception
{
}

internal class Exceptions
{
}
