/*
 * Renders one cell of an order grid, choosing the markup from the property shown, the display
 * mode, and the order's status and stock. In minimal mode, Id becomes a status-coloured pill
 * inside a tooltip naming the status. Quantity becomes a warning pill with an out-of-stock tooltip
 * when stock falls short. Every other case is a status-styled span in minimal mode or bare markup
 * otherwise. The private properties are computed only when BuildRenderTree's chosen branch reads
 * them, so their exceptions surface only for that branch.
 */
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.GridTemplates;

public class GridItemOrder : ComponentBase
{
    [Parameter, EditorRequired]
    public IOrderModel Model { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public ComponentDisplayMode DisplayMode { get; set; }
    
    [Parameter, EditorRequired]
    public string Property { get; set; } = string.Empty;

    [Inject]
    public ILocalizer Loc { get; set; } = default!;

    private string Text => Model.Selector(Property, Loc);

    /// <summary>
    /// The localization key is the status name from GetName(true, false), with "-Inactive" appended
    /// when the order is inactive. An active and an inactive order with the same status therefore
    /// show different tooltip texts.
    /// </summary>
    private string Tooltip => (string)Loc.Enum[Model.ItemStatus.To<ItemStatus>().GetName(true, false) + (!Model.IsActive ? "-Inactive" : string.Empty)];

    /// <summary>
    /// The localized plural component name is passed as the format argument to the out-of-stock
    /// label. Order types other than fittings and sheets pass an empty string, but those types
    /// never report unavailability.
    /// </summary>
    private string TooltipAvailability => Loc.Form["Label_OutOfStock", Model switch
    {
        OrderGlassFitting => Component.GlassFittings.Plural(Loc, true),
        OrderGlassSheet => Component.GlassSheets.Plural(Loc, true),
        _ => string.Empty
    }];

    /// <summary>
    /// A status value outside the four listed ones throws, which aborts rendering of the Id badge.
    /// </summary>
    private ThemeColor ThemeColor
        => Model.ItemStatus.To<ItemStatus>() switch
        {
            ItemStatus.Unchanged => ThemeColor.Secondary,
            ItemStatus.Added => ThemeColor.Success,
            ItemStatus.Modified => ThemeColor.Info,
            ItemStatus.Deleted => ThemeColor.Danger,
            _ => throw new ArgumentOutOfRangeException(nameof(Model.ItemStatus), Model.ItemStatus, null)
        };

    private string CssClass => Model.ItemStatus.To<ItemStatus>().GetCss(Model.IsActive);

    /// <summary>
    /// A missing linked fitting or sheet counts as zero stock. For example, quantity 3 with no
    /// GlassSheet gives 3 &lt;= 0, so the cell shows the out-of-stock badge, while quantity 0 still
    /// counts as available. Cut-to-size and measure orders are always available, and any other
    /// model type throws, but only when Property is "Quantity".
    /// </summary>
    private bool Availability
        => Model switch
        {
            OrderCutToSize => true,
            OrderGlassFitting orderGlassFitting => orderGlassFitting.Quantity <= (orderGlassFitting.GlassFitting?.Stock ?? 0),
            OrderGlassSheet orderGlassSheet => orderGlassSheet.Quantity <= (orderGlassSheet.GlassSheet?.Stock ?? 0),
            OrderMeasure => true,
            _ => throw new ArgumentOutOfRangeException(nameof(Model), Model, null)
        };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        switch (Property)
        {
            // The when guard limits the badge to Minimal mode. Id in any other mode falls through
            // to the default branch as plain text.
            case "Id" when DisplayMode == ComponentDisplayMode.Minimal:
                __builder.OpenComponent<HxTooltip>(0);
                __builder.AddAttribute(1, "Text", Tooltip);
                __builder.AddAttribute(2, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<HxBadge>(3);
                    tooltipBuilder.AddAttribute(4, "Type", BadgeType.RoundedPill);
                    tooltipBuilder.AddAttribute(5, "Color", ThemeColor);
                    // The badge content is the same raw-markup Text that the span branches use, so
                    // the badge shows the Id value itself.
                    tooltipBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(7, (MarkupString)Text)));
                    tooltipBuilder.CloseComponent();
                }));
                __builder.CloseComponent();
                break;
            case "Quantity":
                switch (Availability)
                {
                    case false:
                        __builder.OpenComponent<HxTooltip>(8);
                        __builder.AddAttribute(9, "Text", TooltipAvailability);
                        __builder.AddAttribute(10, "ChildContent", (RenderFragment)(tooltipBuilder =>
                        {
                            tooltipBuilder.OpenComponent<HxBadge>(11);
                            tooltipBuilder.AddAttribute(12, "Type", BadgeType.RoundedPill);
                            // The warning colour with dark text replaces the status colour, so an
                            // out-of-stock quantity is highlighted whatever the order's status is.
                            tooltipBuilder.AddAttribute(13, "Color", ThemeColor.Warning);
                            tooltipBuilder.AddAttribute(14, "TextColor", ThemeColor.Dark);
                            tooltipBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(16, (MarkupString)Text)));
                            tooltipBuilder.CloseComponent();
                        }));
                        __builder.CloseComponent();
                        break;
                    case true:
                        switch (DisplayMode)
                        {
                            case ComponentDisplayMode.Minimal:
                                __builder.OpenElement(17, "span");
                                __builder.AddAttribute(18, "class", CssClass);
                                __builder.AddContent(19, (MarkupString)Text);
                                __builder.CloseElement();
                                break;
                            default:
                                // Outside Minimal mode the text is emitted with no wrapping
                                // element, so no status class applies.
                                __builder.AddContent(20, (MarkupString)Text);
                                break;
                        }
                        break;
                }
                break;
            default:
                switch (DisplayMode)
                {
                    case ComponentDisplayMode.Minimal:
                        __builder.OpenElement(21, "span");
                        __builder.AddAttribute(22, "class", CssClass);
                        __builder.AddContent(23, (MarkupString)Text);
                        __builder.CloseElement();
                        break;
                    default:
                        __builder.AddContent(24, (MarkupString)Text);
                        break;
                }
                break;
        }
    }
}
