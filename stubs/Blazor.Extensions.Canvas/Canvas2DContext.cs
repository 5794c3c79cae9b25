// Stand-in for Blazor.Extensions.Canvas.Canvas2D: the 2D context calls the app makes, sent to wwwroot/canvas.js.
// Calls between BeginBatchAsync and EndBatchAsync are sent together in one interop call.
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Blazor.Extensions.Canvas.Canvas2D;

public enum TextAlign { Start, End, Left, Right, Center }

public enum TextBaseline { Alphabetic, Top, Hanging, Middle, Ideographic, Bottom }

public class Canvas2DContext
{
    private readonly IJSObjectReference _module;
    private readonly ElementReference _canvas;
    private readonly List<object[]> _batch = new();
    private int _batchDepth;

    internal Canvas2DContext(IJSObjectReference module, ElementReference canvas)
    {
        _module = module;
        _canvas = canvas;
    }

    private async Task Call(params object[] op)
    {
        _batch.Add(op);
        if (_batchDepth == 0)
        {
            await Flush();
        }
    }

    private async Task Flush()
    {
        if (_batch.Count == 0)
        {
            return;
        }

        var ops = _batch.ToArray();
        _batch.Clear();
        await _module.InvokeVoidAsync("draw", _canvas, ops);
    }

    private Task Set(string property, object value) => Call("=", property, value);

    public Task BeginBatchAsync()
    {
        _batchDepth++;
        return Task.CompletedTask;
    }

    public async Task EndBatchAsync()
    {
        if (_batchDepth > 0 && --_batchDepth == 0)
        {
            await Flush();
        }
    }

    public Task SetFillStyleAsync(string value) => Set("fillStyle", value);
    public Task SetStrokeStyleAsync(string value) => Set("strokeStyle", value);
    public Task SetFontAsync(string value) => Set("font", value);
    public Task SetTextAlignAsync(TextAlign value) => Set("textAlign", value.ToString().ToLowerInvariant());
    public Task SetTextBaselineAsync(TextBaseline value) => Set("textBaseline", value.ToString().ToLowerInvariant());

    public Task FillRectAsync(double x, double y, double width, double height) => Call("fillRect", x, y, width, height);
    public Task RectAsync(double x, double y, double width, double height) => Call("rect", x, y, width, height);
    public Task FillTextAsync(string text, double x, double y) => Call("fillText", text, x, y);
    public Task BeginPathAsync() => Call("beginPath");
    public Task MoveToAsync(double x, double y) => Call("moveTo", x, y);
    public Task LineToAsync(double x, double y) => Call("lineTo", x, y);
    public Task BezierCurveToAsync(double cp1X, double cp1Y, double cp2X, double cp2Y, double x, double y) => Call("bezierCurveTo", cp1X, cp1Y, cp2X, cp2Y, x, y);
    public Task ArcAsync(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise = false) => Call("arc", x, y, radius, startAngle, endAngle, anticlockwise);
    public Task FillAsync() => Call("fill");
    public Task StrokeAsync() => Call("stroke");
    public Task SaveAsync() => Call("save");
    public Task RestoreAsync() => Call("restore");
    public Task TranslateAsync(double x, double y) => Call("translate", x, y);
    public Task RotateAsync(double angle) => Call("rotate", angle);
    public Task ScaleAsync(double x, double y) => Call("scale", x, y);
    public Task TransformAsync(double m11, double m12, double m21, double m22, double dx, double dy) => Call("transform", m11, m12, m21, m22, dx, dy);
    public Task SetTransformAsync(double m11, double m12, double m21, double m22, double dx, double dy) => Call("setTransform", m11, m12, m21, m22, dx, dy);

    /// <summary>Draws another canvas (or image element) at (x, y).</summary>
    public Task DrawImageAsync(ElementReference image, double x, double y) => Call("drawImage", image, x, y);
}
