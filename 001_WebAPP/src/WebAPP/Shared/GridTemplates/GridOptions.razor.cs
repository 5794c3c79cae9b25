/*
 * Renders the row-action buttons for one grid item inside a flex container. Visibility combines
 * the enabled options from the settings with the item's active state into four flags. Only five
 * exact flag combinations draw anything; any other combination leaves the container empty. Each
 * button takes its style from Constants.ButtonSettingsMap and a localized tooltip, and its click
 * forwards to the matching callback. An invisible button fills the second slot when only Update or
 * only Delete is shown.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Localization.Di;
using WebApp.Support;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.GridTemplates;

public class GridOptions<TItem> : ComponentBase
{
    [Inject]
    public ILocalizer Localizer { get; set; } = default!;

    [Parameter, EditorRequired]
    public TItem Item { get; set; } = default!;

    [Parameter, EditorRequired]
    public ComponentSettings? Settings { get; set; }

    [Parameter, EditorRequired]
    public bool ShouldCall { get; set; }

    [Parameter]
    public EventCallback PrintButtonClicked { get; set; }

    [Parameter]
    public EventCallback RestoreButtonClicked { get; set; }

    [Parameter]
    public EventCallback UpdateButtonClicked { get; set; }

    [Parameter]
    public EventCallback DeleteButtonClicked { get; set; }

    [Parameter]
    public EventCallback SavePriceButtonClicked { get; set; }

    /// <summary>
    /// The key is "Button" + option name + "_Tooltip", filled with four arguments. When Settings is
    /// null, the component preposition and singular become empty strings.
    /// </summary>
    private string Tooltip(GridOption option) => Localizer.Shared["Button" + option.GetName() + "_Tooltip", Settings?.Component.Preposition(Localizer, true) ?? string.Empty, Settings?.Component.Singular(Localizer, true) ?? string.Empty, option.PropertyName(Item, Localizer), option.PropertyValue(Item, Localizer)];

    /// <summary>
    /// Restore requires an inactive item, Update and SavePrice require an active one, and Delete
    /// ignores the state. A null Settings makes every flag false. Example: an inactive item with
    /// Restore, Update and Delete enabled gives (true, false, false, true), which draws Restore and
    /// Delete.
    /// </summary>
    private (bool Restore, bool Update, bool SavePrice, bool Delete) Visibility =>
    (
        Settings?.Grid.Options.Restore == true && !Item.IsActive(),
        Settings?.Grid.Options.Update == true && Item.IsActive(),
        Settings?.Grid.Options.SavePrice == true && Item.IsActive(),
        Settings?.Grid.Options.Delete == true
    );

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex gap-2");
        // Matching is exact, so an active item with Update, SavePrice and Delete all enabled gives
        // (false, true, true, true). That matches no case and renders no buttons.
        switch (Visibility)
        {
            case (true, false, false, true):
                AddButton(__builder, 2, ButtonType.Restore, GridOption.Restore, RestoreButtonClicked);
                __builder.AddMarkupContent(7, "\n            ");
                AddButton(__builder, 8, ButtonType.Delete, GridOption.Delete, DeleteButtonClicked);
                break;
            case (false, true, false, true):
                AddButton(__builder, 13, ButtonType.Update, GridOption.Update, UpdateButtonClicked);
                __builder.AddMarkupContent(18, "\n            ");
                AddButton(__builder, 19, ButtonType.Delete, GridOption.Delete, DeleteButtonClicked);
                break;
            case (false, false, false, true):
                AddInvisibleButton(__builder, 24);
                __builder.AddMarkupContent(27, "\n            ");
                AddButton(__builder, 28, ButtonType.Delete, GridOption.Delete, DeleteButtonClicked);
                break;
            case (false, true, false, false):
                AddButton(__builder, 33, ButtonType.Update, GridOption.Update, UpdateButtonClicked);
                __builder.AddMarkupContent(38, "\n            ");
                AddInvisibleButton(__builder, 39);
                break;
            case (false, false, true, false):
                AddButton(__builder, 42, ButtonType.SavePrice, GridOption.SavePrice, SavePriceButtonClicked);
                break;
        }
        __builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives each button its own sequence space starting at 0. This lets the helper be
    /// reused at different outer sequence numbers without clashing frame sequences.
    /// </summary>
    private void AddButton(RenderTreeBuilder builder, int sequence, ButtonType buttonType, GridOption option, EventCallback callback)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<HxButton>(0);
        builder.AddAttribute(1, "Settings", Constants.ButtonSettingsMap[buttonType]);
        builder.AddAttribute(2, "Tooltip", Tooltip(option));
        builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
        {
            // ShouldCall is read again at click time as well as for Enabled. A click arriving
            // after it turned false therefore does nothing.
            if (ShouldCall)
            {
                await callback.InvokeAsync();
            }
        }));
        builder.AddAttribute(4, "Enabled", ShouldCall);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// This button has no tooltip or click handler and is always disabled; it only occupies the
    /// slot of a missing button.
    /// </summary>
    private static void AddInvisibleButton(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<HxButton>(0);
        builder.AddAttribute(1, "Settings", Constants.ButtonSettingsMap[ButtonType.Invisible]);
        builder.AddAttribute(2, "Enabled", false);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
