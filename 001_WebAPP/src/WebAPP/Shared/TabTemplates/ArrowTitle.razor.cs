/*
 * Renders a tab title as spans, with an optional left-arrow icon in front of it. With the arrow,
 * the title gets only a right margin because the icon span sits to its left. Without the arrow,
 * margins on both sides keep the spacing even.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace WebApp.Shared.TabTemplates;

public class ArrowTitle : ComponentBase
{
    [Parameter, EditorRequired]
    public bool UseArrow { get; set; }
    
    [Parameter, EditorRequired]
    public string Title { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (UseArrow)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "ms-1 active");
            builder.AddAttribute(2, "style", "padding-top: 0.5rem");
            builder.OpenComponent<HxIcon>(3);
            builder.AddAttribute(4, "Icon", (IconBase) BootstrapIcon.ArrowLeft);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "style", "padding-top: 0.5rem; margin-right: 1rem");
            builder.AddContent(8, Title);
            builder.CloseElement();
            // Returning here stops the plain title span from rendering a second copy of Title.
            return;
        }

        // This padding-top matches the arrow branch so both variants line up vertically.
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "style", "padding-top: 0.5rem; margin-left: 1rem; margin-right: 1rem");
        builder.AddContent(11, Title);
        builder.CloseElement();
    }
}
