// Plays the native caller of the module: example <project file> <output folder>
using System;
using System.IO;
using NPOI.SS.UserModel;

unsafe
{
    // Both arguments are required: with fewer, indexing args throws IndexOutOfRangeException.
    string projectFile = args[0];
    string folder = args[1];
    Directory.CreateDirectory(folder);

    SaveWorkbook(Module1.CreateBinaryWorkbook(), Path.Combine(folder, "workbook.xls"));
    SaveWorkbook(Module1.CreateXmlWorkbook(), Path.Combine(folder, "workbook.xlsx"));

    SolviRo.CWorkApplication* first = Module1.GetWorkApplication();
    SolviRo.CWorkApplication* second = Module1.GetWorkApplication();
    // Compares the raw pointers, so it prints True only when both calls gave back the same
    // wrapper.
    Console.WriteLine("same work application: " + (first == second));

    SolviRo.CWorkProject project;
    bool opened;
    // Pinning keeps the string's chars at one address for the call. The char* points at its
    // null-terminated buffer.
    fixed (char* name = projectFile)
      opened = Module1.UseProjectFile(&project, name);
    // The project is read only when opening reported success.
    Console.WriteLine("project file opened: " + opened + (opened ? " (" + Module1.GetProject(&project.project).Name + ")" : ""));

    Console.WriteLine("module loaded: " + Module1.IsModuleLoaded());
}

static unsafe void SaveWorkbook(SolviRo.IWorkbook* wrapper, string path)
{
    // The cast holds because CWorkbook starts with its IWorkbook part.
    IWorkbook workbook = Module1.GetWorkbook(&((SolviRo.CWorkbook*) wrapper)->workbook);
    IRow row = workbook.CreateSheet("Sheet1").CreateRow(0);
    row.CreateCell(0).SetCellValue("Task");
    row.CreateCell(1).SetCellValue(42);
    row.CreateCell(2).SetCellValue(true);
    using (FileStream file = File.Create(path))
      workbook.Write(file);
    Console.WriteLine("saved " + path);
}
