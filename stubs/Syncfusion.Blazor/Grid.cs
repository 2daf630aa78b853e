// Stand-in for the vendor's Blazor grid, which is not served here; written from Index's calls and comments,
// not recalled from the vendor's code.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;

namespace Syncfusion.Blazor.Grids
{
    public class GridEvents<TValue> : ComponentBase
    {
        [CascadingParameter]
        private SfGrid<TValue> Grid { get; set; }

        [Parameter]
        public EventCallback<ClickEventArgs> OnToolbarClick { get; set; }

        protected override void OnInitialized()
        {
            Grid.Events = this;
        }
    }

    public class GridColumns : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    public class GridColumn : ComponentBase
    {
        [CascadingParameter]
        private List<GridColumn> Columns { get; set; }

        [Parameter]
        public string Field { get; set; }

        [Parameter]
        public string HeaderText { get; set; }

        [Parameter]
        public string Format { get; set; }

        [Parameter]
        public ColumnType Type { get; set; }

        [Parameter]
        public TextAlign TextAlign { get; set; }

        protected override void OnInitialized()
        {
            Columns.Add(this);
        }
    }

    public enum ColumnType
    {
        String,
        Date
    }

    /// <summary>
    /// Only Left and Right exist here, whereas the vendor's TextAlign also offers Center and
    /// Justify.
    /// </summary>
    public enum TextAlign
    {
        Left,
        Right
    }

    public class ExcelExportProperties
    {
        public ExcelHeader Header { get; set; }
        public string FileName { get; set; }
    }

    public class ExcelHeader
    {
        public int HeaderRows { get; set; }
        public List<ExcelRow> Rows { get; set; }
    }

    public class ExcelRow
    {
        public List<ExcelCell> Cells { get; set; }
        public int Index { get; set; }
    }

    /// <summary>
    /// This class has no members here, unlike the vendor's ExcelCell, which carries a cell's value
    /// and styling.
    /// </summary>
    public class ExcelCell
    {
    }
}

namespace Syncfusion.Blazor.Navigations
{
    public class ClickEventArgs
    {
        public ToolbarItem Item { get; set; }
    }

    public class ToolbarItem
    {
        public string Id { get; set; }
    }
}
