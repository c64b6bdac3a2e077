/*
 * Checks the roots through which native structs hold managed objects: workbook parts and project
 * interop objects. Each root type comes with Init, Get or Target, Free and sometimes Set
 * functions. Init fills a root from a value or leaves it empty, Get or Target returns the same
 * object, and Set replaces it. Free leaves the first 8 bytes zero. A copied root gets a value of
 * its own, so changing the copy does not touch the original.
 */
using System.Collections;
using Microsoft.Office.Interop.MSProject;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

public unsafe class GcRootTests
{
    // A root set up with a value gives it back, and a freed root is zeroed.
    private static void Held<TRoot, T>(T value, delegate*<TRoot*, T, TRoot*> init, delegate*<TRoot*, T> get, delegate*<TRoot*, void> free)
        where TRoot : unmanaged
    {
        // Init returns the root pointer it was given, which the test checks before reading the
        // value back.
        TRoot root;
        Assert.True(init(&root, value) == &root);
        // Assert.Same compares identity, so the root must give back the very object it was set up
        // with.
        Assert.Same(value, get(&root));
        free(&root);
        // A freed root reads as zero in its first 8 bytes, which is how these checks tell that
        // Free released it.
        Assert.Equal(0L, *(long*) &root);
    }

    // A root set up empty holds nothing until a value is set in it.
    private static void Settable<TRoot, T>(T value, delegate*<TRoot*, TRoot*> init, delegate*<TRoot*, T, TRoot*> set, delegate*<TRoot*, T> get, delegate*<TRoot*, void> free)
        where TRoot : unmanaged
    {
        TRoot root;
        init(&root);
        // A root set up empty gives null until Set stores a value.
        Assert.Null(get(&root));
        set(&root, value);
        Assert.Same(value, get(&root));
        free(&root);
        Assert.Equal(0L, *(long*) &root);
    }

    [Fact]
    public void WorkbookPartsAreHeldThroughTheirRoots()
    {
        // CreateXmlWorkbook returns a CWorkbook, and its workbook field is the root used below.
        WorkbookRoot* root = &((SolviRo.CWorkbook*) Module1.CreateXmlWorkbook())->workbook;
        IWorkbook workbook = Module1.GetWorkbook(root);
        WorkbookRoot copy;
        // The copy's first 8 bytes differ from the original's, so the copy holds its own root
        // value.
        Module1.CopyWorkbookRoot(&copy, root);
        Assert.NotEqual(*(long*) root, *(long*) &copy);
        // Setting a new workbook in the copy leaves the original root pointing at the first
        // workbook.
        Module1.SetWorkbook(&copy, new XSSFWorkbook());
        Assert.NotSame(workbook, Module1.WorkbookTarget(&copy));
        Assert.Same(workbook, Module1.WorkbookTarget(root));
        Module1.FreeWorkbook(&copy);
        // The same workbook then goes through a fresh root to check Init, Get and Free.
        Held<WorkbookRoot, IWorkbook>(workbook, &Module1.InitWorkbookRoot, &Module1.GetWorkbook, &Module1.FreeWorkbook);

        ISheet sheet = workbook.CreateSheet("Sheet1");
        IDrawing drawing = sheet.CreateDrawingPatriarch();
        IClientAnchor anchor = drawing.CreateAnchor(0, 0, 0, 0, 0, 0, 1, 1);
        // Fixed PNG bytes give AddPicture and CreatePicture real image data to hold.
        byte[] png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==");
        IPicture picture = drawing.CreatePicture(anchor, workbook.AddPicture(png, PictureType.PNG));
        IRow row = sheet.CreateRow(0);
        ICell cell = row.CreateCell(0);
        Held<SheetRoot, ISheet>(sheet, &Module1.InitSheetRoot, &Module1.GetSheet, &Module1.FreeSheet);
        Held<DrawingRoot, IDrawing>(drawing, &Module1.InitDrawingRoot, &Module1.GetDrawing, &Module1.FreeDrawing);
        // The anchor root is checked only through the empty-then-set path, with AnchorTarget as
        // its getter.
        Settable<AnchorRoot, IClientAnchor>(anchor, &Module1.InitAnchorRoot, &Module1.SetAnchor, &Module1.AnchorTarget, &Module1.FreeAnchor);
        Held<PictureRoot, IPicture>(picture, &Module1.InitPictureRoot, &Module1.GetPicture, &Module1.FreePicture);
        Held<RowRoot, IRow>(row, &Module1.InitRowRoot, &Module1.GetRow, &Module1.FreeRow);
        Held<CellRoot, ICell>(cell, &Module1.InitCellRoot, &Module1.CellTarget, &Module1.FreeCell);
        Held<CellStyleRoot, ICellStyle>(workbook.CreateCellStyle(), &Module1.InitCellStyleRoot, &Module1.CellStyleTarget, &Module1.FreeCellStyle);
        Held<FontRoot, IFont>(workbook.CreateFont(), &Module1.InitFontRoot, &Module1.FontTarget, &Module1.FreeFont);
    }

    [Fact]
    public void ProjectPartsAreHeldThroughTheirRoots()
    {
        // The application root inside the shared work application is read. A second root is set up
        // empty, given the same application, and freed back to zero.
        ApplicationRoot* root = &Module1.GetWorkApplication()->application;
        ApplicationClass application = Module1.ApplicationTarget(root);
        ApplicationRoot copy;
        Module1.InitApplicationRoot(&copy, null);
        Module1.SetApplication(&copy, application);
        Assert.Same(application, Module1.GetApplication(&copy));
        Module1.FreeApplication(&copy);
        Assert.Equal(0L, *(long*) &copy);

        Held<ProjectExceptionRoot, Microsoft.Office.Interop.MSProject.Exception>(new Microsoft.Office.Interop.MSProject.Exception(), &Module1.InitProjectExceptionRoot, &Module1.GetProjectException, &Module1.FreeProjectException);
        Held<CalendarRoot, Calendar>(new Calendar(), &Module1.InitCalendarRoot, &Module1.CalendarTarget, &Module1.FreeCalendar);
        Held<WeekDayRoot, WeekDay>(new WeekDay(), &Module1.InitWeekDayRoot, &Module1.GetWeekDay, &Module1.FreeWeekDay);
        Held<CalendarsRoot, Calendars>(new Calendars(), &Module1.InitCalendarsRoot, &Module1.GetCalendars, &Module1.FreeCalendars);
        // Calendars, Exceptions and WeekDays roots each have both a Get and a Set with Target, so
        // each is checked both ways.
        Settable<CalendarsRoot, Calendars>(new Calendars(), &Module1.InitCalendarsRoot, &Module1.SetCalendars, &Module1.CalendarsTarget, &Module1.FreeCalendars);
        Held<ExceptionsRoot, Exceptions>(new Exceptions(), &Module1.InitExceptionsRoot, &Module1.GetExceptions, &Module1.FreeExceptions);
        Settable<ExceptionsRoot, Exceptions>(new Exceptions(), &Module1.InitExceptionsRoot, &Module1.SetExceptions, &Module1.ExceptionsTarget, &Module1.FreeExceptions);
        Held<WeekDaysRoot, WeekDays>(new WeekDays(), &Module1.InitWeekDaysRoot, &Module1.GetWeekDays, &Module1.FreeWeekDays);
        Settable<WeekDaysRoot, WeekDays>(new WeekDays(), &Module1.InitWeekDaysRoot, &Module1.SetWeekDays, &Module1.WeekDaysTarget, &Module1.FreeWeekDays);
        Held<ProjectRoot, Project>(new Project("plan.mpp"), &Module1.InitProjectRoot, &Module1.ProjectTarget, &Module1.FreeProject);
        ProjectRoot project;
        Module1.InitProjectRoot(&project, null);
        // The project set in the root must be the one GetProject returns, as shown by its Name.
        Module1.SetProject(&project, new Project("plan.mpp"));
        Assert.Equal("plan.mpp", Module1.GetProject(&project).Name);
        Module1.FreeProject(&project);
        // Only identity is compared, so an empty array's enumerator is enough.
        IEnumerator enumerator = new int[0].GetEnumerator();
        Held<EnumeratorRoot, IEnumerator>(enumerator, &Module1.InitEnumeratorRoot, &Module1.GetEnumerator, &Module1.FreeEnumerator);
        Settable<EnumeratorRoot, IEnumerator>(enumerator, &Module1.InitEnumeratorRoot, &Module1.SetEnumerator, &Module1.GetEnumerator, &Module1.FreeEnumerator);
        Held<TaskRoot, Task>(new Task(), &Module1.InitTaskRoot, &Module1.GetTask, &Module1.FreeTask);
    }
}
