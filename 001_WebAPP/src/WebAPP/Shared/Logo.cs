/*
 * Renders the logo image from img/logo.png with width and height both set to Size, which is 32
 * unless the parent passes another value. The alt text is fixed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace WebApp.Shared;

/// <summary>
/// The app's logo picture, Size pixels square.
/// </summary>
public class Logo : ComponentBase
{
    [Parameter] public int Size { get; set; } = 32;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "src", "img/logo.png");
        builder.AddAttribute(2, "alt", "Logo");
        builder.AddAttribute(3, "width", Size);
        builder.AddAttribute(4, "height", Size);
        builder.CloseElement();
    }
}
