/*
 * Renders a two-state badge in which each paired parameter holds a (First, Second) variant, and
 * Value picks Second when true or First when false for the tooltip text, icon, icon color and text
 * color. BuildRenderTree writes two nested divs, then either a tooltip wrapping the icon or the
 * icon alone, then the optional text. BuildIcon serves both icon paths, each passing its own
 * sequence base. ToBaseCss turns the chosen theme color into a Bootstrap text class.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
// ReSharper disable ClassNeverInstantiated.Global

namespace WebApp.Shared.StatusTemplates;

public class StatusBadge : ComponentBase
{
    [Parameter]
    public string Text { get; set; }

    [Parameter]
    public (string First, string Second)? Tooltip { get; set; }

    [Parameter]
    public (IconBase First, IconBase Second)? Icon { get; set; }

    [Parameter]
    public (ThemeColor First, ThemeColor Second)? IconColor { get; set; }

    [Parameter]
    public (ThemeColor First, ThemeColor Second)? TextColor { get; set; }

    [Parameter]
    public bool ShowingInGrid { get; set; }

    [Parameter]
    public bool Value { get; set; }

    /// <summary>
    /// None and null both yield an empty string, and any value not listed throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static string? ToBaseCss(ThemeColor? themeColor)
    {
        return themeColor switch
        {
            ThemeColor.None => string.Empty,
            ThemeColor.Primary => "text-primary",
            ThemeColor.Secondary => "text-secondary",
            ThemeColor.Success => "text-success",
            ThemeColor.Danger => "text-danger",
            ThemeColor.Warning => "text-warning",
            ThemeColor.Info => "text-info",
            ThemeColor.Light => "text-light",
            ThemeColor.Dark => "text-dark",
            ThemeColor.Link => "text-link",
            null => string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(themeColor), themeColor, null)
        };
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "h-100 my-auto");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex gap-2 h-100");

        // With Tooltip ("off", "on") and Value true this gives "on"; a null Tooltip gives null,
        // and the tooltip is skipped.
        string? tooltipText = Value ? Tooltip?.Second : Tooltip?.First;

        if (tooltipText != null)
        {
            builder.OpenComponent<HxTooltip>(4);
            builder.AddAttribute(5, "Text", tooltipText);
            builder.AddAttribute(6, "WrapperCssClass", "my-auto");
            // If Icon is null, the tooltip wraps a fallback message instead of an icon.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                if (Icon != null)
                {
                    // BuildIcon takes sequences 8 to 12 here, leaving 13 for the fallback and 14
                    // to 18 for the direct icon path.
                    BuildIcon(tooltipBuilder, 8);
                }
                else
                {
                    tooltipBuilder.AddMarkupContent(13, "<div>\n                        Icon is required when using a tooltip\n                    </div>");
                }
            }));
            builder.CloseComponent();
        }
        else if (Icon != null)
        {
            BuildIcon(builder, 14);
        }

        if (Text != null)
        {
            builder.OpenElement(19, "div");
            // A null TextColor makes ToBaseCss return an empty string, so the class starts with a
            // space: " d-flex align-items-center".
            builder.AddAttribute(20, "class", ToBaseCss(Value ? TextColor?.Second : TextColor?.First) + " d-flex align-items-center");
            // The MarkupString cast inserts Text as raw HTML rather than encoded text.
            builder.AddContent(21, (MarkupString)Text);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Uses five consecutive sequence numbers, from sequence to sequence + 4, so callers must keep
    /// that range free.
    /// </summary>
    private void BuildIcon(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "my-auto" + (ShowingInGrid ? " display-7" : string.Empty));
        builder.OpenComponent<HxIcon>(sequence + 2);
        builder.AddAttribute(sequence + 3, "Icon", Value ? Icon?.Second : Icon?.First);
        builder.AddAttribute(sequence + 4, "CssClass", ToBaseCss(Value ? IconColor?.Second : IconColor?.First) ?? "");
        builder.CloseComponent();
        builder.CloseElement();
    }
}
