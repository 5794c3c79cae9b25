/*
 * Renders a clickable box showing the package install command, copies that command to the browser
 * clipboard through a JavaScript function, and briefly swaps the copy icon for a green check. A
 * click sets the Copied state, awaits the JS copy, waits two seconds, then puts the earlier state
 * back. The wait uses the token from _cts, which Dispose cancels, so removing the component ends a
 * pending wait.
 */
using BlazorOcticons.Octicons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace WebApp.Shared;

public class Clipboard : ComponentBase, IDisposable
{
    [Inject]
    private IJSRuntime _jsRuntime { get; set; } = null!;

    private readonly CancellationTokenSource _cts = new();
    /// <summary>
    /// Immutable state, so a with-copy replaces it and the earlier value can be saved and restored
    /// as a whole.
    /// </summary>
    private record State(bool Copied = false);
    private State _state = new(Copied: false);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "py-2 lg-py-0");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex p-3 text-decoration-none color-black dark br-3 w-fit-content sm-p-2 sm-br-2 cursor-pointer big-shadow");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyToClipboard));

        builder.OpenComponent<ChevronRight16>(5);
        builder.AddAttribute(6, "Size", 24);
        builder.AddAttribute(7, "Color", "#ccc");
        builder.CloseComponent();

        builder.AddMarkupContent(8, "\n    ");
        builder.AddMarkupContent(9, "<div class=\"d-flex align-items-center justify-content-center pl-2 pr-3 sm-pr-2\"><span class=\"fs-large fw-bold code grey sm-fs-medium\"><span class=\"dotnet\">dotnet</span> add package BlazorOcticons</span></div>");

        // Idle shows the grey copy icon; during the two seconds after a click the green check is
        // shown instead.
        if (!_state.Copied)
        {
            builder.OpenComponent<Copy16>(10);
            builder.AddAttribute(11, "Size", 24);
            builder.AddAttribute(12, "Color", "#ccc");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<CheckCircle16>(13);
            builder.AddAttribute(14, "Size", 24);
            builder.AddAttribute(15, "Color", "#8BC34A");
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task CopyToClipboard()
    {
        var temp = _state;
        // Set before the first await because Blazor re-renders when the event handler yields, so
        // the check icon appears while the copy and delay are still pending.
        _state = _state with { Copied = true };
        await _jsRuntime.InvokeVoidAsync("clipboardCopy.copyText", "dotnet add package BlazorOcticons");
        await Task.Delay(TimeSpan.FromSeconds(2), _cts.Token);
        // Restores the saved state; Blazor re-renders again when the handler completes, bringing
        // back the copy icon.
        _state = temp;
    }

    public void Dispose()
    {
        _cts.Cancel();
        _cts.Dispose();
    }
}
