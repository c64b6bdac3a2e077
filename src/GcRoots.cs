/*
 * Declares empty structs whose StructLayout Size of 8 gives each one the width of a single
 * pointer-sized handle value. A wrapper can then embed one slot per managed object at a fixed
 * offset. The structs have no fields, so code reaches a slot only through its address, as in
 * &self->workbook. Each kind of object gets its own pointer type.
 */
using System.Runtime.InteropServices;

// GC roots: each is the 8-byte slot that holds a GCHandle of one managed object, set up by its
// Init*Root helper, read by Get*, and released by Free*.

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct WorkbookRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct SheetRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawingRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AnchorRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PictureRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RowRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CellRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CellStyleRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct FontRoot
{
}

/// <summary>
/// CWorkApplication begins with this slot. InitWorkApplication fills it with the MS Project
/// application.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ApplicationRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ProjectExceptionRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CalendarRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct WeekDayRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CalendarsRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ExceptionsRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct WeekDaysRoot
{
}

/// <summary>
/// This is CWorkProject's only field. OpenProjectFile fills it only after FileOpenEx has opened the
/// file.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ProjectRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct EnumeratorRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TaskRoot
{
}
