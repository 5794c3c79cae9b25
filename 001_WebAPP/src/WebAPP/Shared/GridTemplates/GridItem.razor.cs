/*
 * Renders one grid cell for a generic item as a span. Its class comes from the item's status and
 * active flag, and its content is the text the item's Selector returns for Property, inserted as
 * raw markup without HTML encoding.
 */
using Data.Models.Base;
using Data.Views.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.GridTemplates;

public class GridItem<TItem> : ComponentBase
{
    [Parameter, EditorRequired]
    public TItem Item { get; set; } = default!;

    [Parameter, EditorRequired]
    public string Property { get; set; } = string.Empty;

    [Inject]
    public ILocalizer Loc { get; set; } = default!;

    /// <summary>
    /// A view model has no status of its own, so its active flag picks Unchanged or Deleted. An
    /// item that is neither kind gets an empty class.
    /// </summary>
    private string CssClass
        => Item switch
        {
            IOrderModel orderModel => orderModel.ItemStatus.To<ItemStatus>().GetCss(orderModel.IsActive),
            IViewModel viewModel => (viewModel.IsActive ? ItemStatus.Unchanged : ItemStatus.Deleted).GetCss(viewModel.IsActive),
            _ => string.Empty
        };

    /// <summary>
    /// The cases are tried in order, so an item implementing several interfaces uses the
    /// database-model selector. An item matching none throws during rendering.
    /// </summary>
    private string Text
        => Item switch
        {
            IDatabaseModel dao => dao.Selector(Property, Loc),
            IOrderModel model => model.Selector(Property, Loc),
            IViewModel view => view.Selector(Property, Loc),
            _ => throw new ArgumentOutOfRangeException(nameof(Item), Item, null)
        };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddAttribute(1, "class", CssClass);
        __builder.AddContent(2, (MarkupString)Text);
        __builder.CloseElement();
    }
}
