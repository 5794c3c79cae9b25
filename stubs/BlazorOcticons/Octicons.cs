// Stand-in for BlazorOcticons: the octicon components the app renders (Size and Color parameters), each an inline SVG.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorOcticons.Octicons;

public abstract class OcticonBase : ComponentBase
{
    [Parameter] public int Size { get; set; } = 16;
    [Parameter] public string Color { get; set; } = "currentColor";

    protected abstract string PathData { get; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(2, "viewBox", "0 0 16 16");
        builder.AddAttribute(3, "width", Size);
        builder.AddAttribute(4, "height", Size);
        builder.AddAttribute(5, "fill", Color);
        builder.OpenElement(6, "path");
        builder.AddAttribute(7, "fill-rule", "evenodd");
        builder.AddAttribute(8, "d", PathData);
        builder.CloseElement();
        builder.CloseElement();
    }
}

public class ChevronRight16 : OcticonBase
{
    protected override string PathData => "M5.5 2.5 L11 8 L5.5 13.5 L4.5 12.5 L9 8 L4.5 3.5 Z";
}

public class Copy16 : OcticonBase
{
    protected override string PathData => "M1.5 4h2v1.5h-2v9h9v-2H12v2a1.5 1.5 0 0 1-1.5 1.5h-9A1.5 1.5 0 0 1 0 14.5v-9A1.5 1.5 0 0 1 1.5 4ZM5.5 0h9A1.5 1.5 0 0 1 16 1.5v9a1.5 1.5 0 0 1-1.5 1.5h-9A1.5 1.5 0 0 1 4 10.5v-9A1.5 1.5 0 0 1 5.5 0Zm0 1.5v9h9v-9Z";
}

public class CheckCircle16 : OcticonBase
{
    protected override string PathData => "M8 0a8 8 0 1 1 0 16A8 8 0 0 1 8 0Zm0 1.5a6.5 6.5 0 1 0 0 13 6.5 6.5 0 0 0 0-13Zm3.3 4.2-4.1 4.6-2.5-2.4-1 1.1 3.6 3.4 5.1-5.7Z";
}

public class MarkGithub16 : OcticonBase
{
    protected override string PathData => "M8 0a8 8 0 0 0-2.5 15.6c.4 0 .5-.2.5-.4v-1.5c-2.2.5-2.7-1-2.7-1-.4-.9-.9-1.2-.9-1.2-.7-.5.1-.5.1-.5.8.1 1.2.8 1.2.8.7 1.3 1.9.9 2.3.7.1-.5.3-.9.5-1.1-1.8-.2-3.6-.9-3.6-4 0-.9.3-1.6.8-2.1-.1-.2-.4-1 .1-2.1 0 0 .7-.2 2.2.8a7.6 7.6 0 0 1 4 0c1.5-1 2.2-.8 2.2-.8.4 1.1.2 1.9.1 2.1.5.6.8 1.3.8 2.1 0 3.1-1.9 3.8-3.6 4 .3.3.6.8.6 1.5v2.2c0 .2.1.5.6.4A8 8 0 0 0 8 0Z";
}
