/*
 * Shows a paged, sortable Syncfusion grid of rental rows at the site root and lets the user
 * download those rows as an Excel file. The markup is built in code in BuildRenderTree, where
 * eight columns are bound by property name to RentalsView. OnInitialized fills Rentals with
 * generated rows before the first render. A toolbar click reaches ToolbarClickHandler, which uses
 * the grid reference captured during rendering to start the export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;


namespace BlazorApp1.Pages
{
    [Route("/")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the grid has
        /// rendered once; the toolbar handler can only run after that point.
        /// </summary>
        private SfGrid<RentalsView> DefaultGrid;
        /// <summary>
        /// Row shape for the grid; each Field string in BuildRenderTree must match one of these
        /// property names exactly, or that column shows nothing.
        /// </summary>
        public class RentalsView
        {
            public int? OrderID { get; set; }
            public string BuildingName { get; set; }
            public string UnitName { get; set; }
            public string ClientName { get; set; }
            public string Tax { get; set; }
            public DateTime? FromDate { get; set; }
            public DateTime? ToDate { get; set; }
            public double? TotalMonths { get; set; }
            public double? Rent { get; set; }
            public double? Amount { get; set; }
        }
        /// <summary>
        /// Null until OnInitialized runs; it is handed to the grid as its DataSource on every
        /// render.
        /// </summary>
        public List<RentalsView> Rentals { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can match frames across renders;
        /// gaps are harmless, but numbers must not be computed or reused in the same fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<RentalsView>>(0);
            builder.AddAttribute(1, "ID", "Grid");
            builder.AddAttribute(2, "DataSource", Rentals);
            builder.AddAttribute(3, "AllowPaging", true);
            builder.AddAttribute(4, "AllowSorting", true);
            // Adds the built-in Excel export button; the id of its toolbar item is what
            // ToolbarClickHandler compares against.
            builder.AddAttribute(5, "Toolbar", new List<string>() { "ExcelExport" });
            builder.AddAttribute(6, "AllowExcelExport", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEvents<RentalsView>>(8);
                // Passing this as the receiver makes the component re-render after the handler's
                // task completes.
                gridBuilder.AddAttribute(9, "OnToolbarClick", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(11);
                gridBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(13);
                    columnsBuilder.AddAttribute(14, "Field", "BuildingName");
                    columnsBuilder.AddAttribute(15, "HeaderText", "Building");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(17);
                    columnsBuilder.AddAttribute(18, "Field", "UnitName");
                    columnsBuilder.AddAttribute(19, "HeaderText", "Unit Name");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(21);
                    columnsBuilder.AddAttribute(22, "Field", "ClientName");
                    columnsBuilder.AddAttribute(23, "HeaderText", "Client");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(25);
                    columnsBuilder.AddAttribute(26, "Field", "FromDate");
                    columnsBuilder.AddAttribute(27, "HeaderText", "From");
                    columnsBuilder.AddAttribute(28, "Format", "d");
                    // Date type together with the "d" format shows only the short date, dropping
                    // the time part that DateTime.Now carries.
                    columnsBuilder.AddAttribute(29, "Type", ColumnType.Date);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(31);
                    columnsBuilder.AddAttribute(32, "Field", "ToDate");
                    columnsBuilder.AddAttribute(33, "HeaderText", "To");
                    columnsBuilder.AddAttribute(34, "Format", "d");
                    columnsBuilder.AddAttribute(35, "Type", ColumnType.Date);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(37);
                    columnsBuilder.AddAttribute(38, "Field", "TotalMonths");
                    columnsBuilder.AddAttribute(39, "HeaderText", "Months");
                    columnsBuilder.AddAttribute(40, "TextAlign", TextAlign.Right);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(42);
                    columnsBuilder.AddAttribute(43, "Field", "Rent");
                    columnsBuilder.AddAttribute(44, "HeaderText", "Rent");
                    columnsBuilder.AddAttribute(45, "TextAlign", TextAlign.Right);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(47);
                    columnsBuilder.AddAttribute(48, "Field", "Amount");
                    columnsBuilder.AddAttribute(49, "HeaderText", "Amount");
                    columnsBuilder.AddAttribute(50, "TextAlign", TextAlign.Right);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(52);
                    // Tax holds text such as "5%", so this column sorts as text even though it is
                    // right-aligned like the numeric columns.
                    columnsBuilder.AddAttribute(53, "Field", "Tax");
                    columnsBuilder.AddAttribute(54, "HeaderText", "Tax");
                    columnsBuilder.AddAttribute(55, "TextAlign", TextAlign.Right);
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Stores the rendered grid instance in DefaultGrid so code outside the markup can call
            // methods on it.
            builder.AddComponentReferenceCapture(56, value => DefaultGrid = (SfGrid<RentalsView>)value);
            builder.CloseComponent();
        }

        public async Task ToolbarClickHandler(ClickEventArgs args)
        {

            // The compared id begins with the grid ID "Grid" set in BuildRenderTree, so renaming
            // the grid ID requires changing this string too; clicks on other items do nothing.
            if (args.Item.Id == "Grid_excelexport")
            {
                ExcelExportProperties ExportProperties = new ExcelExportProperties();
                ExcelHeader header = new ExcelHeader();
                // Reserves two rows above the exported data, while only one row, with an empty
                // cell list, is defined.
                header.HeaderRows = 2;
                List<ExcelRow> HeaderContent = new List<ExcelRow>
                {
                    new ExcelRow
                    {
                        Cells = new List<ExcelCell>(),
                        Index = 1,
                    }
                };

                header.Rows = HeaderContent;
                ExportProperties.Header = header;
                ExportProperties.FileName = "Tax.xlsx";

                // Export runs on the captured grid instance with the header and file name set
                // above.
                await this.DefaultGrid.ExportToExcelAsync(ExportProperties);
            }
        }
        protected override void OnInitialized()
        {
            // Builds 75 rows for x from 1 to 75; for example, x = 1 gives OrderID 1001,
            // TotalMonths 2, a FromDate one day back and a ToDate one day ahead, and x = 75 gives
            // OrderID 1075 and TotalMonths 150. Each row's building name is picked at random from
            // five values.
            this.Rentals = Enumerable.Range(1, 75).Select(x => new RentalsView
            {
                OrderID = 1000 + x,
                BuildingName = new[] { "ALFKI", "ANANTR", "ANTON", "BLONP", "BOLID" }[new Random().Next(5)],
                TotalMonths = 2 * x,
                UnitName = "US",
                ClientName = "Anton",
                FromDate = DateTime.Now.AddDays(-x),
                ToDate = DateTime.Now.AddDays(x),
                Rent = 3000,
                Amount = 123000,
                Tax = "5%",
            }).ToList();
        }
    }
}
