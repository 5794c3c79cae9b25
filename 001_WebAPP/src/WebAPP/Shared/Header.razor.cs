/*
 * Renders the site header bar: a logo link to the root with the library name, a spacer, optional
 * in-page navigation buttons, and a GitHub repository link. ShowMenuItems decides whether the
 * Install, Usage and Icons buttons are emitted; everything else is rendered on every pass. Nesting
 * comes from paired Open/Close calls, so the four closing calls at the end must balance the four
 * divs still open.
 */
using BlazorOcticons.Octicons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WebApp.Shared;

public class Header : ComponentBase
{
    /// <summary>
    /// Defaults to true, so pages that omit the parameter still get the navigation buttons.
    /// </summary>
    [Parameter]
    public bool ShowMenuItems { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mx-auto max-w-lg py-3 px-5 lg-px-4 md-px-3");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex flex-direction-row lg-pb-0 position-relative");
        // The high stacking order keeps the header above page content that overlaps it.
        builder.AddAttribute(4, "style", "z-index: 100");

        builder.OpenElement(5, "a");
        builder.AddAttribute(6, "href", "/");
        builder.AddAttribute(7, "class", "d-flex color-1");
        builder.OpenComponent<Logo>(8);
        builder.AddAttribute(9, "Size", 64);
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\n      ");
        builder.AddMarkupContent(11, "<div class=\"d-flex align-items-center justify-content-center px-3 sm-d-none\"><span class=\"fs-x-large fw-bold\">BlazorOcticons</span></div>");
        builder.CloseElement();

        // The empty flex-grow div takes up the free width, pushing the menu and GitHub link to the
        // right edge.
        builder.AddMarkupContent(12, "\n    <div class=\"flex-grow-1\"></div>\n      ");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex md-d-none");

        // Sequence numbers 15 to 17 belong only to this branch and the later elements keep their
        // own fixed numbers, so Blazor's diff can match those elements whether or not the buttons
        // render.
        if (ShowMenuItems)
        {
            // These buttons call the page's scrollToId JavaScript function through plain onclick
            // attributes rather than Blazor event handlers, jumping to the section with the
            // matching id.
            builder.AddMarkupContent(15, "<div class=\"d-flex align-items-center justify-content-center\"><a type=\"button\" class=\"d-flex px-3 lg-px-2 py-2 text-decoration-none br-2 scale-on-hover color-1 cursor-pointer\" onclick=\"scrollToId('install');\"><div class=\"d-flex align-items-center justify-content-center px-2\"><span class=\"fs-large fw-bold\">Install</span></div></a></div>\n          ");
            builder.AddMarkupContent(16, "<div class=\"d-flex align-items-center justify-content-center\"><a type=\"button\" class=\"d-flex px-3 lg-px-2 py-2 text-decoration-none br-2 scale-on-hover color-1 cursor-pointer\" onclick=\"scrollToId('usage');\"><div class=\"d-flex align-items-center justify-content-center px-2\"><span class=\"fs-large fw-bold\">Usage</span></div></a></div>\n          ");
            builder.AddMarkupContent(17, "<div class=\"d-flex align-items-center justify-content-center\"><a type=\"button\" class=\"d-flex px-3 lg-px-2 py-2 text-decoration-none br-2 scale-on-hover color-1 cursor-pointer\" onclick=\"scrollToId('icons');\"><div class=\"d-flex align-items-center justify-content-center px-2\"><span class=\"fs-large fw-bold\">Icons</span></div></a></div>");
        }

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "d-flex pl-3 align-items-center justify-content-center");

        builder.OpenElement(20, "a");
        builder.AddAttribute(21, "class", "d-flex px-3 py-2 text-decoration-none br-2 scale-on-hover shadow color-1");
        builder.AddAttribute(22, "href", "https://github.com/BlazorOcticons/BlazorOcticons");
        // Together with target _blank, opens the repository in a new tab without passing the
        // opener or referrer to that page.
        builder.AddAttribute(23, "rel", "noopener noreferrer nofollow");
        builder.AddAttribute(24, "target", "_blank");
        builder.OpenComponent<MarkGithub16>(25);
        builder.AddAttribute(26, "Color", "#702AF7");
        builder.AddAttribute(27, "Size", 24);
        builder.CloseComponent();
        builder.AddMarkupContent(28, "\n            ");
        builder.AddMarkupContent(29, "<div class=\"d-flex align-items-center justify-content-center px-2\"><span class=\"fs-large fw-bold\">Open source</span></div>");
        builder.CloseElement();

        // Closes, in order, the link wrapper, the menu container, the flex row and the outer div.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
