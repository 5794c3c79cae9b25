// Stands in for the Havit Blazor grid's data-provider types (request, result, sorting, user state).
using System.Linq.Expressions;
using Havit.Collections;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public delegate Task<GridDataProviderResult<TItem>> GridDataProviderDelegate<TItem>(GridDataProviderRequest<TItem> request);

    /// <summary>One sort level of a grid request: the column's sort string (for server sorting) and key selector (for ApplyTo).</summary>
    public class SortingItem<TItem>
    {
        public string? SortString { get; init; }
        public Expression<Func<TItem, IComparable>>? SortKeySelector { get; init; }
        public SortDirection SortDirection { get; init; }
    }

    public class GridDataProviderRequest<TItem>
    {
        public int StartIndex { get; init; }
        /// <summary>Rows wanted; null means all rows.</summary>
        public int? Count { get; init; }
        public IReadOnlyList<SortingItem<TItem>> Sorting { get; init; } = Array.Empty<SortingItem<TItem>>();

        /// <summary>Sorts and pages the whole data set in memory as this request asks.</summary>
        public GridDataProviderResult<TItem> ApplyTo(IEnumerable<TItem>? data)
        {
            var items = (data ?? Enumerable.Empty<TItem>()).ToList();
            IOrderedEnumerable<TItem>? ordered = null;
            foreach (var sort in Sorting.Where(s => s.SortKeySelector != null))
            {
                var key = sort.SortKeySelector!.Compile();
                var descending = sort.SortDirection == SortDirection.Descending;
                ordered = ordered == null
                    ? (descending ? items.OrderByDescending(key) : items.OrderBy(key))
                    : (descending ? ordered.ThenByDescending(key) : ordered.ThenBy(key));
            }
            IEnumerable<TItem> page = ordered ?? (IEnumerable<TItem>)items;
            page = page.Skip(StartIndex);
            if (Count != null) page = page.Take(Count.Value);
            return new GridDataProviderResult<TItem> { Data = page.ToList(), TotalCount = items.Count };
        }
    }

    public class GridDataProviderResult<TItem>
    {
        public IEnumerable<TItem>? Data { get; init; }
        /// <summary>All rows the request matches (for paging); null means Data is all there is.</summary>
        public int? TotalCount { get; init; }
    }

    /// <summary>The page and sort a user picked in a grid; the app keeps it in local storage.</summary>
    public record GridUserState
    {
        public int PageIndex { get; init; }
        public string? SortColumnId { get; init; }
        public SortDirection SortDirection { get; init; }
    }
}
