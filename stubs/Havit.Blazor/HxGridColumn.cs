// Stands in for the Havit grid column: a column definition that registers with the enclosing HxGrid.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public class HxGridColumn<TItem> : ComponentBase, IDisposable
    {
        [CascadingParameter] public HxGrid<TItem> Grid { get; set; } = null!;

        [Parameter] public string? Id { get; set; }
        [Parameter] public string? HeaderText { get; set; }
        [Parameter] public RenderFragment<TItem>? ItemTemplate { get; set; }
        [Parameter] public Func<TItem, string>? ItemTextSelector { get; set; }
        [Parameter] public string? ItemCssClass { get; set; }
        /// <summary>The sort the data provider receives as request.Sorting[].SortString.</summary>
        [Parameter] public string? SortString { get; set; }
        /// <summary>The sort key that request.ApplyTo uses.</summary>
        [Parameter] public Expression<Func<TItem, IComparable>>? SortKeySelector { get; set; }
        [Parameter] public bool IsDefaultSortColumn { get; set; }
        [Parameter] public bool Visible { get; set; } = true;

        internal bool IsSortable => SortString != null || SortKeySelector != null;
        internal string? StateId => Id ?? SortString;

        private (bool, string?) _shown;

        protected override void OnInitialized()
        {
            _shown = (Visible, HeaderText);
            Grid.AddColumn(this);
        }

        protected override void OnParametersSet()
        {
            // A column that appears, hides or renames redraws the grid.
            if (_shown != (Visible, HeaderText))
            {
                _shown = (Visible, HeaderText);
                Grid.ColumnChanged();
            }
        }

        public void Dispose() => Grid?.RemoveColumn(this);
    }
}
