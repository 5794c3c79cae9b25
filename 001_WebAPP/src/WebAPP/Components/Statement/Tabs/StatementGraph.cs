/*
 * Once, on initialization, loads StatementDateView rows sorted by Date ascending, passing 31 as
 * the count argument. Every render then draws each row as its date, a bar and the amount in
 * currency. The bar's width is that row's total as a percentage of the largest total. A null
 * result, or a result with no items, leaves an empty list and draws an empty graph.
 */
using Data.Views;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Localization.Di;
using WebApp.Services;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement.Tabs;

/// <summary>
/// The summary's graph: one bar per day of the income statement by date, scaled to the largest total.
/// </summary>
public class StatementGraph : ComponentBase
{
    [Inject] private IDataService DataService { get; set; }
    [Inject] private ILocalizer Loc { get; set; }

    private List<StatementDateView> _items = [];

    protected override async Task OnInitializedAsync() =>
        _items = (await DataService.Get<StatementDateView>($"{nameof(StatementDateView.Date)};ASC", 31))?.Items?.ToList() ?? [];

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // On an empty list, Max of the nullable totals returns null, which becomes 0 and then 1,
        // so the division below never divides by zero. With totals 250 and 1000, max is 1000.
        var max = Math.Max(_items.Max(i => i.Total) ?? 0, 1);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "statement-graph d-flex flex-column gap-1");
        foreach (var item in _items)
        {
            // Each row reuses the same sequence numbers, as the body of a loop in a render tree
            // may.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex align-items-center gap-2");
            builder.OpenElement(4, "small");
            builder.AddAttribute(5, "class", "text-nowrap");
            builder.AddContent(6, $"{item.Date:d}");
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "bg-primary rounded");
            // The cast truncates: 250 against 1000 gives 25%, and 333 gives 33%. A null total
            // draws a zero-width bar.
            builder.AddAttribute(9, "style", $"height: 1rem; width: {(int)(100 * (item.Total ?? 0) / max)}%");
            builder.CloseElement();
            builder.OpenElement(10, "small");
            builder.AddContent(11, item.Total.ToCurrency(Loc));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
