// Stand-in for Blazor.Extensions.Canvas: the <canvas> components (BECanvasComponent, BECanvas) and CreateCanvas2DAsync.
using Blazor.Extensions.Canvas.Canvas2D;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Blazor.Extensions
{
    public class BECanvasComponent : ComponentBase
    {
        internal const string ModulePath = "./_content/Blazor.Extensions.Canvas/canvas.js";

        [Parameter] public long Width { get; set; }
        [Parameter] public long Height { get; set; }

        [Inject] internal IJSRuntime JSRuntime { get; set; } = default!;

        /// <summary>The rendered &lt;canvas&gt; element.</summary>
        public ElementReference CanvasReference { get; private set; }

        public async Task<Canvas2DContext> CreateCanvas2DAsync()
        {
            var module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", ModulePath);
            return new Canvas2DContext(module, CanvasReference);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "canvas");
            builder.AddAttribute(1, "width", Width);
            builder.AddAttribute(2, "height", Height);
            builder.AddElementReferenceCapture(3, r => CanvasReference = r);
            builder.CloseElement();
        }
    }
}

namespace Blazor.Extensions.Canvas
{
    public class BECanvas : BECanvasComponent
    {
    }
}
