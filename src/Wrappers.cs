using System.Runtime.InteropServices;

namespace SolviRo;

/// <summary>
/// The workbook interface that native callers hold. Its vtable pointer comes first.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IWorkbook
{
}

/// <summary>
/// The 48-byte workbook wrapper. It starts with its IWorkbook part, so a CWorkbook* is an
/// IWorkbook*, and holds the NPOI workbook through its WorkbookRoot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct CWorkbook
{
    internal IWorkbook @base;
    internal WorkbookRoot workbook;
}

/// <summary>
/// The 24-byte wrapper of the MS Project application, held through its ApplicationRoot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CWorkApplication
{
    internal ApplicationRoot application;
}

/// <summary>
/// A project file opened in the work application, held through its ProjectRoot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CWorkProject
{
    internal ProjectRoot project;
}
