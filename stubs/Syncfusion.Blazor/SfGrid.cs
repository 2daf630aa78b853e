// Stand-in for the vendor's Blazor grid, which is not served here; written from Index's calls and comments,
// not recalled from the vendor's code.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>
    /// A table of DataSource under a toolbar, showing pages of 12 rows with a pager and sorting on a header click.
    /// </summary>
    public class SfGrid<TValue> : ComponentBase
    {
        private const int PageSize = 12;
        private readonly List<GridColumn> columns = new List<GridColumn>();
        private string sortField;
        private bool descending;
        private int page = 1;

        [Inject]
        private IJSRuntime JS { get; set; }

        [Parameter]
        public string ID { get; set; }

        [Parameter]
        public IEnumerable<TValue> DataSource { get; set; }

        [Parameter]
        public bool AllowPaging { get; set; }

        [Parameter]
        public bool AllowSorting { get; set; }

        [Parameter]
        public List<string> Toolbar { get; set; }

        [Parameter]
        public bool AllowExcelExport { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        internal GridEvents<TValue> Events { get; set; }

        /// <summary>
        /// Hands the browser, through its saveAsFile function, a workbook of the columns' headers under
        /// Header.HeaderRows blank rows, then every row of DataSource in the current sort order.
        /// </summary>
        public async Task ExportToExcelAsync(ExcelExportProperties properties)
        {
            if (!AllowExcelExport)
            {
                return;
            }
            using (XLWorkbook workbook = new XLWorkbook())
            using (MemoryStream stream = new MemoryStream())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Sheet1");
                // Only HeaderRows is read from Header, and that many rows are left blank above the
                // column headings. Header.Rows is ignored here, whereas the vendor's grid writes
                // the cells of those header rows into that space. With no Header, the headings go
                // on row 1.
                int top = properties.Header == null ? 1 : properties.Header.HeaderRows + 1;
                List<TValue> rows = Sorted().ToList();
                for (int c = 0; c < columns.Count; c++)
                {
                    sheet.Cell(top, c + 1).Value = columns[c].HeaderText;
                    for (int r = 0; r < rows.Count; r++)
                    {
                        sheet.Cell(top + r + 1, c + 1).Value = XLCellValue.FromObject(Value(rows[r], columns[c].Field));
                    }
                }
                workbook.SaveAs(stream);
                await JS.InvokeVoidAsync("saveAsFile", properties.FileName, stream.ToArray());
            }
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<List<GridColumn>>>(0);
            builder.AddAttribute(1, "Value", columns);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<CascadingValue<SfGrid<TValue>>>(4);
                inner.AddAttribute(5, "Value", this);
                inner.AddAttribute(6, "IsFixed", true);
                inner.AddAttribute(7, "ChildContent", ChildContent);
                inner.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "id", ID);
            foreach (string item in Toolbar ?? new List<string>())
            {
                ClickEventArgs args = new ClickEventArgs { Item = new ToolbarItem { Id = ID + "_" + item.ToLower() } };
                builder.OpenElement(10, "button");
                builder.AddAttribute(11, "id", args.Item.Id);
                builder.AddAttribute(12, "onclick", EventCallback.Factory.Create(this, () => Events.OnToolbarClick.InvokeAsync(args)));
                builder.AddContent(13, item);
                builder.CloseElement();
            }
            builder.OpenElement(14, "table");
            builder.OpenElement(15, "tr");
            foreach (GridColumn column in columns)
            {
                builder.OpenElement(16, "th");
                builder.AddAttribute(17, "style", "text-align:" + column.TextAlign);
                builder.AddAttribute(18, "onclick", EventCallback.Factory.Create(this, () => Sort(column.Field)));
                builder.AddContent(19, column.HeaderText);
                builder.CloseElement();
            }
            builder.CloseElement();
            IEnumerable<TValue> rows = AllowPaging ? Sorted().Skip((page - 1) * PageSize).Take(PageSize) : Sorted();
            foreach (TValue row in rows)
            {
                builder.OpenElement(20, "tr");
                foreach (GridColumn column in columns)
                {
                    builder.OpenElement(21, "td");
                    builder.AddAttribute(22, "style", "text-align:" + column.TextAlign);
                    builder.AddContent(23, string.Format("{0:" + column.Format + "}", Value(row, column.Field)));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            // A button is listed for every page, whereas the vendor's pager shows a limited run of
            // page numbers, eight by default, together with navigation buttons.
            for (int p = 1; AllowPaging && p <= (DataSource.Count() + PageSize - 1) / PageSize; p++)
            {
                int target = p;
                builder.OpenElement(24, "button");
                builder.AddAttribute(25, "onclick", EventCallback.Factory.Create(this, () => page = target));
                builder.AddContent(26, p);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void Sort(string field)
        {
            if (AllowSorting)
            {
                descending = field == sortField && !descending;
                sortField = field;
            }
        }

        private IEnumerable<TValue> Sorted()
        {
            if (sortField == null)
            {
                return DataSource;
            }
            return descending ? DataSource.OrderByDescending(row => Value(row, sortField)) : DataSource.OrderBy(row => Value(row, sortField));
        }

        private static object Value(TValue row, string field)
        {
            return typeof(TValue).GetProperty(field).GetValue(row);
        }
    }
}
