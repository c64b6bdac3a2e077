using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.MSProject;
using NPOI.SS.UserModel;

internal partial class Module1
{
    // The work application, once GetWorkApplication has made it.
    [FixedAddressValueType]
    internal static unsafe SolviRo.CWorkApplication* workApplication;

    /// <summary>
    /// The CWorkbook constructor: holds the workbook through the WorkbookRoot.
    /// </summary>
    internal static unsafe SolviRo.CWorkbook* InitWorkbook(SolviRo.CWorkbook* self, IWorkbook workbook)
    {
      Module1.InitWorkbookRoot(&self->workbook, workbook);
      return self;
    }

    /// <summary>
    /// The CWorkApplication constructor: starts MS Project, holds it through the ApplicationRoot,
    /// and records the new wrapper in workApplication, since GetWorkApplication does not.
    /// </summary>
    internal static unsafe SolviRo.CWorkApplication* InitWorkApplication(SolviRo.CWorkApplication* self)
    {
      Module1.InitApplicationRoot(&self->application, new ApplicationClass());
      Module1.workApplication = self;
      return self;
    }

    /// <summary>
    /// Opens the named file in the work application and holds the opened project through the
    /// ProjectRoot. False when the file did not open.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OpenProjectFile(SolviRo.CWorkProject* self, char* pFile)
    {
      ApplicationClass application = Module1.GetApplication(&Module1.GetWorkApplication()->application);
      if (!application.FileOpenEx(new string(pFile)))
        return false;
      Module1.InitProjectRoot(&self->project, application.ActiveProject);
      return true;
    }
}
