/*
 * Checks that each workbook Module1 creates saves in its own file format. A helper writes one
 * string cell, saves to memory and reopens the bytes with WorkbookFactory, which picks the
 * workbook type from the content. Each test then asserts that type and reads the cell back.
 */
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

// The module's state is shared by every test, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class WorkbookTests
{
    private static IWorkbook SavedAndOpenedAgain(SolviRo.IWorkbook* wrapper)
    {
        // Reads the workbook through the address of the workbook field in the CWorkbook that the
        // wrapper pointer refers to.
        IWorkbook workbook = Module1.GetWorkbook(&((SolviRo.CWorkbook*) wrapper)->workbook);
        workbook.CreateSheet("Sheet1").CreateRow(0).CreateCell(0).SetCellValue("value");
        MemoryStream stream = new MemoryStream();
        // True leaves the stream open so it can be read back.
        workbook.Write(stream, true);
        // Rewinds so the reopen reads from the first byte.
        stream.Position = 0;
        return WorkbookFactory.Create(stream);
    }

    [Fact]
    public void BinaryWorkbookHoldsAnHssfWorkbookThatSavesAsXls()
    {
        IWorkbook opened = SavedAndOpenedAgain(Module1.CreateBinaryWorkbook());
        Assert.IsType<HSSFWorkbook>(opened);
        Assert.Equal("value", opened.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
    }

    [Fact]
    public void XmlWorkbookHoldsAnXssfWorkbookThatSavesAsXlsx()
    {
        IWorkbook opened = SavedAndOpenedAgain(Module1.CreateXmlWorkbook());
        Assert.IsType<XSSFWorkbook>(opened);
        Assert.Equal("value", opened.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
    }
}
