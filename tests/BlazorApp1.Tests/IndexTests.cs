/*
 * Renders the Index page with bUnit and checks its grid: the headings, the rows on the first and
 * last pages, sorting by Months, and the workbook passed to saveAsFile. xUnit creates a new
 * instance for each test, so each test starts on an unsorted first page. The export test loads the
 * passed bytes back into ClosedXML.
 */
using System.IO;
using System.Linq;
using Bunit;
using ClosedXML.Excel;
using Xunit;

namespace BlazorApp1.Tests
{
    public class IndexTests : BunitContext
    {
        private readonly IRenderedComponent<BlazorApp1.Pages.Index> page;

        public IndexTests()
        {
            // bUnit's JS interop is strict by default, so the export's saveAsFile call would throw
            // without this setup. The predicate accepts any arguments.
            JSInterop.SetupVoid("saveAsFile", _ => true);
            page = Render<BlazorApp1.Pages.Index>();
        }

        private string Months(int row)
        {
            // Row 0 is the heading row, so row 1 is the first data row. Child 5 is the sixth cell,
            // which holds Months.
            return page.FindAll("tr")[row].Children[5].TextContent;
        }

        [Fact]
        public void FirstPageShowsTwelveRowsUnderTheNineHeaders()
        {
            Assert.Equal(new[] { "Building", "Unit Name", "Client", "From", "To", "Months", "Rent", "Amount", "Tax" }, page.FindAll("th").Select(th => th.TextContent));
            Assert.Equal(13, page.FindAll("tr").Count);
        }

        [Fact]
        public void LastPageHoldsTheThreeRemainingRows()
        {
            page.FindAll("button").Single(button => button.TextContent == "7").Click();
            Assert.Equal(4, page.FindAll("tr").Count);
        }

        [Fact]
        public void HeaderClicksSortAscendingThenDescending()
        {
            page.FindAll("th")[5].Click();
            Assert.Equal("2", Months(1));
            page.FindAll("th")[5].Click();
            Assert.Equal("150", Months(1));
        }

        [Fact]
        public void ExportWritesTheSortedTableUnderTwoHeaderRows()
        {
            page.FindAll("th")[5].Click();
            page.FindAll("th")[5].Click();
            page.Find("#Grid_excelexport").Click();
            JSRuntimeInvocation invocation = JSInterop.VerifyInvoke("saveAsFile");
            Assert.Equal("Tax.xlsx", invocation.Arguments[0]);
            using (XLWorkbook workbook = new XLWorkbook(new MemoryStream((byte[])invocation.Arguments[1])))
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                Assert.True(sheet.Row(1).IsEmpty() && sheet.Row(2).IsEmpty());
                Assert.Equal("Building", sheet.Cell(3, 1).GetString());
                Assert.Equal("Tax", sheet.Cell(3, 9).GetString());
                Assert.Equal(150, sheet.Cell(4, 6).GetDouble());
                // After two blank rows and the headings on row 3, the 75 data rows run from row 4
                // to row 78. The descending sort puts 150 first and the smallest value, 2, last.
                Assert.Equal(2, sheet.Cell(78, 6).GetDouble());
                Assert.Equal(78, sheet.LastRowUsed().RowNumber());
            }
        }
    }
}
