/*
 * Draws a set of fixed part shapes (frames, clips and others) onto 54 canvases and supplies the
 * system models the component lays out. OnInitialized creates the canvas components, and after the
 * first render each one gets a 2D context and every Draw method paints its own context once. After
 * drawing, the component either wraps the SystemModel parameter in a one-item list or loads all
 * models from ListService, narrows them by SystemType and SystemModelId, and hands the result back
 * to the parent through SystemModelsChanged. SetStyle turns DarkGray and TuftsBlue into Black when
 * BlackAndWhite is set. OnRenderCompleted counts finished child renders and tells the parent once
 * every model in _systemModels has reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazor.Extensions;
using Blazor.Extensions.Canvas.Canvas2D;
using Data.Models;
using Data.Support.Enums;
using Data.Support.Systems;
using Microsoft.AspNetCore.Components;
using WebApp.Services;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.Systems;

public partial class SystemGenerator : ComponentBase
{
    #region Declaration

    /// <summary>
    /// Holds the 54 canvas components created in OnInitialized; their 2D contexts are appended to
    /// _ctx in this list's order on the first render.
    /// </summary>
    private List<BECanvasComponent> _canvas;
    /// <summary>
    /// Counts the true reports received by OnRenderCompleted and is compared with
    /// _systemModels.Count to tell when every model has rendered; only OnInitialized sets it to 0.
    /// </summary>
    private int _renderCompleted;
    /// <summary>
    /// Target of GetImageAsByteArray; it must be assigned before that call, otherwise the call
    /// throws a NullReferenceException.
    /// </summary>
    private SystemContainer _systemContainer;

    [Inject]
    public IDataService DataService { get; set; }

    [Inject]
    public IListService ListService { get; set; }

    [Parameter]
    public SystemType SystemType { get; set; }

    [Parameter]
    public SystemModelC SystemModel { get; set; }

    [Parameter]
    public EventCallback<byte[]> SystemModelImage { get; set; }

    [Parameter]
    public int SystemModelId { get; set; }

    [Parameter]
    public List<SystemModelC> SystemModels { get; set; }

    [Parameter]
    public EventCallback<List<SystemModelC>> SystemModelsChanged { get; set; }

    [Parameter]
    public EventCallback<(SaleConcept concept, SystemModelC systemModelC)> ModelSelected { get; set; }

    [Parameter]
    public EventCallback<bool> RenderCompleted { get; set; }

    [Parameter]
    public List<KeyValuePair<int, float?>> LabelSystemsMeasure { get; set; }

    [Parameter]
    public List<KeyValuePair<int, string>> StringSystemsMeasure { get; set; }

    [Parameter]
    public bool ShowGuide { get; set; }

    [Parameter]
    public bool FinishedMeasure { get; set; }

    [Parameter]
    public bool InOrder { get; set; }

    [Parameter]
    public bool BlackAndWhite { get; set; }

    /// <summary>
    /// Hands image capture to _systemContainer and returns its bytes as they are.
    /// </summary>
    public async Task<byte[]> GetImageAsByteArray()
    {
        return await _systemContainer.GetImageAsByteArray();
    }
    #endregion

    #region Initialization

    protected override void OnInitialized()
    {
        _canvas = new List<BECanvasComponent>();

        // The count of 54 must cover the highest _ctx index any Draw method reads; the methods
        // here up to DrawClipRotated use indices 1 to 14.
        for (var i = 0; i < 54; i++)
        {
            _canvas.Add(new BECanvasComponent());
        }

        _renderCompleted = 0;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Contexts can only be created once the canvas elements have rendered, so this runs after
        // the first render; DrawComponents must come after the loop because every Draw method
        // indexes _ctx.
        if (firstRender)
        {
            // _canvas is set in OnInitialized, so the empty fallback only guards the loop against
            // null.
            foreach (var t in _canvas ?? new List<BECanvasComponent>())
            {
                _ctx.Add(await t.CreateCanvas2DAsync());
            }

            await DrawComponents();

            // Without a fixed SystemModel the component shows a list, so it loads all models and
            // then narrows them.
            if (SystemModel == null)
            {
                await ListService.GetSystemModels(true, false);

                // ListService.SystemModels is read only after a further fixed one-second wait that
                // follows the awaited load.
                await Task.Delay(1000);

                // Each source item is first paired with its SystemComponents and then copied into
                // a SystemModelC; a null Uid, Type, Subtype or Remark becomes -1 before
                // conversion, so a null Type, for example, reaches ToSystemType as -1.
                SystemModels = ListService.SystemModels
                    .Select(t => new
                    {
                        t,
                        t.SystemComponents
                    })
                    .Select(t => new SystemModelC {
                        Id = t.t.Id,
                        Uid = t.t.Uid ?? -1,
                        Type = (t.t.Type ?? -1).ToSystemType(),
                        SubType = (t.t.Subtype ?? -1).ToSystemSubType(),
                        Remark = (t.t.Remark ?? -1).ToSystemRemark(),
                        Name = t.t.Name,
                        Disabled = t.t.Disabled,
                        Components = t.SystemComponents,
                        ExactDimensions = t.t.ExactDimensions,
                        SystemModelId = t.t.SystemModelId,
                        SystemType = t.t.SystemType,
                        MainPage = t.t.MainPage,
                        ModelModifications = t.t.ModelModifications
                    })
                    .ToList();

                // SystemType.Normal means no type filter; any other value keeps only the models
                // whose SystemType equals it.
                if (SystemType != SystemType.Normal)
                {
                    SystemModels = SystemModels
                        .Where(t => t.SystemType == SystemType)
                        .ToList();
                }

                // An id of 0 turns this filter off; any other id keeps only the models with that
                // SystemModelId, which may leave none.
                if (SystemModelId != 0)
                {
                    SystemModels = SystemModels
                        .Where(t => t.SystemModelId == SystemModelId)
                        .ToList();
                }

                // The component draws from _systemModels, and the parent receives the same
                // filtered list so its bound SystemModels stays in step.
                _systemModels = SystemModels;

                await SystemModelsChanged
                    .InvokeAsync(SystemModels);
            }
            else
            {
                // A given SystemModel skips loading entirely and is shown on its own.
                _systemModels = new List<SystemModelC> {SystemModel};
            }

            // Requests a render so the markup picks up the new _systemModels.
            StateHasChanged();
        }
    }

    protected override void OnParametersSet()
    {
        // This runs only in list mode (no SystemModel and id 0): the list is emptied and then set
        // to SystemModels, with a render requested after each step, and a null SystemModels gives
        // an empty list. In the other modes the list set in OnAfterRenderAsync is kept.
        if (SystemModel == null && SystemModelId == 0)
        {
            _systemModels = new List<SystemModelC>();
            StateHasChanged();
            _systemModels = SystemModels ?? new List<SystemModelC>();
            StateHasChanged();
        }
    }

    #endregion

    #region Methods privates

    /// <summary>
    /// Styles the context at index (int)context, so a Draw method's CanvasContext value must map to
    /// the same index that method reads from _ctx, or the colour lands on a different canvas.
    /// </summary>
    private async Task SetStyle(CanvasContext context, CanvasStyle style)
    {
        var ctx = (int)context;

        // With BlackAndWhite on, DarkGray and TuftsBlue become Black; White and every other style
        // pass through unchanged, so the white backing strips of the clips stay white.
        var s = (style == CanvasStyle.DarkGray || style == CanvasStyle.TuftsBlue) && BlackAndWhite ? CanvasStyle.Black : style;

        // Fill and stroke get the same colour, so any outline stroked later matches its fill.
        await _ctx[ctx].SetFillStyleAsync(s.Value());
        await _ctx[ctx].SetStrokeStyleAsync(s.Value());
    }

    /// <summary>
    /// Paints every shape once, one awaited call after another; _ctx must already hold the
    /// contexts, which OnAfterRenderAsync adds just before calling this.
    /// </summary>
    private async Task DrawComponents()
    {
        await DrawBaseRegular();
        await DrawBaseSmall();
        await DrawBaseLeft();
        await DrawBaseRight();
        await DrawBaseSmallShort();
        await DrawBaseSmallTopSingle();
        await DrawBaseSmallTopDouble();
        await DrawBaseRegularShort();
        await DrawBaseRegularTopSingle();
        await DrawBaseRegularTopDouble();
        await DrawBaseRegularRotated();
        await DrawBaseRegularSquare();
        await DrawClip();
        await DrawClipRotated();
        await DrawClipTop();
        await DrawClipBottom();
        await DrawClipTopRotated();
        await DrawClipBottomRotated();
        await DrawClipV();
        await DrawClipVRotated();
        await DrawHandle();
        await DrawHandleHole();
        await DrawHandleButterfly();
        await DrawHinge();
        await DrawHingeTopBivel();
        await DrawHingeBottomBivel();
        await DrawHingeRotated();
        await DrawHingeRotatedInverse();
        await DrawHydraulicPivot1Top();
        await DrawHydraulicPivot1Bottom();
        await DrawHydraulicPivot1Extra();
        await DrawHydraulicPivot2Bottom();
        await DrawPerforation();
        await DrawTrolleyChetumal();
        await DrawTrolleyHuatulco1();
        await DrawTrolleyHuatulco2();
        await DrawBarRegularH();
        await DrawBarRegularV();
        await DrawBarSmallH();
        await DrawBarSmallV();
        await DrawBarSmallL();
        await DrawBarSmallR();
        await DrawBarSmallShortV();
        await DrawBarSmallShortT();
        await DrawBarRegularDouble();
        await DrawBarSmallRRotated();
        await DrawBarSmallTDouble();
        await DrawBarSmallTTriple();
        await DrawBarSmallTQuadruple();
        await DrawBarSmallLRotatedDouble();
        await DrawBarSmallRRotatedDouble();
        await DrawBarRegularHRotated();
        await DrawBarRegularVRotated();
    }

    /// <summary>
    /// Only true reports raise the count, but the parent is notified on every call, with true once
    /// the count equals _systemModels.Count. With 3 models, the third true call sends true; with no
    /// models even a false call sends true, because 0 equals 0.
    /// </summary>
    private async Task OnRenderCompleted(bool value)
    {
        if (value)
        {
            _renderCompleted++;
        }

        await RenderCompleted.InvokeAsync(_renderCompleted == _systemModels.Count);
        StateHasChanged();
    }

    /// <summary>
    /// Draws a 516 by 1016 frame with 8-unit walls. The outer rectangle runs down, right, up and
    /// left and the inner one runs the other way, so the default nonzero fill leaves the 500 by
    /// 1000 middle empty. The points at y 8 and 1008 on the outer edge add no corners.
    /// </summary>
    private async Task DrawBaseRegular()
    {
        var ctx = _ctx[1];

        await SetStyle(CanvasContext.BaseRegular, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(0, 0);
        await ctx.LineToAsync(0, 8);
        await ctx.LineToAsync(0, 1008);
        await ctx.LineToAsync(0, 1016);
        await ctx.LineToAsync(516, 1016);
        await ctx.LineToAsync(516, 1008);
        await ctx.LineToAsync(516, 8);
        await ctx.LineToAsync(516, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.MoveToAsync(508, 1008);
        await ctx.LineToAsync(8, 1008);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(508, 8);
        await ctx.LineToAsync(508, 1008);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// A 300 by 814.8342 frame, 8 units thick. The outer subpath is left open and the fill closes
    /// it, while the inner rectangle winds the opposite way to cut the hole.
    /// </summary>
    private async Task DrawBaseSmall()
    {
        var ctx = _ctx[2];

        await SetStyle(CanvasContext.BaseSmall, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(296, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 814.8342);
        await ctx.LineToAsync(300, 814.8342);
        await ctx.LineToAsync(300, 0);
        await ctx.MoveToAsync(8, 806.8342);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(292, 8);
        await ctx.LineToAsync(292, 806.8342);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// A slanted frame: the left edge spans y 0 to 814.8342 and the right edge y 109.43 to
    /// 924.2642, so the top and bottom drop 109.43 across the 300 width, and the inner edges keep
    /// the same slope 8 units in.
    /// </summary>
    private async Task DrawBaseLeft()
    {
        var ctx = _ctx[3];

        await SetStyle(CanvasContext.BaseLeft, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(0, 0);
        await ctx.LineToAsync(0, 814.8342);
        await ctx.LineToAsync(4, 816.2933);
        await ctx.LineToAsync(8, 817.7524);
        await ctx.LineToAsync(292, 921.3461);
        await ctx.LineToAsync(296, 922.8051);
        await ctx.LineToAsync(300, 924.2642);
        await ctx.LineToAsync(300, 109.43);
        await ctx.LineToAsync(296, 107.9709);
        await ctx.LineToAsync(292, 106.5118);
        await ctx.LineToAsync(8, 2.9181);
        await ctx.LineToAsync(4, 1.4591);
        await ctx.MoveToAsync(8, 809.7524);
        await ctx.LineToAsync(8, 10.9181);
        await ctx.LineToAsync(292, 114.5118);
        await ctx.LineToAsync(292, 913.3461);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// Mirror image of DrawBaseLeft: here the right edge spans y 0 to 814.8342 and the left edge
    /// 109.43 to 924.2642, so the slope rises from left to right.
    /// </summary>
    private async Task DrawBaseRight()
    {
        var ctx = _ctx[4];

        await SetStyle(CanvasContext.BaseRight, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(296, 1.4591);
        await ctx.LineToAsync(292, 2.9181);
        await ctx.LineToAsync(8, 106.5118);
        await ctx.LineToAsync(4, 107.9709);
        await ctx.LineToAsync(0, 109.43);
        await ctx.LineToAsync(0, 924.2642);
        await ctx.LineToAsync(4, 922.8051);
        await ctx.LineToAsync(8, 921.3461);
        await ctx.LineToAsync(292, 817.7524);
        await ctx.LineToAsync(296, 816.2933);
        await ctx.LineToAsync(300, 814.8342);
        await ctx.LineToAsync(300, 0);
        await ctx.MoveToAsync(8, 913.3461);
        await ctx.LineToAsync(8, 114.5118);
        await ctx.LineToAsync(292, 10.9181);
        await ctx.LineToAsync(292, 809.7524);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    private async Task DrawBaseSmallShort()
    {
        var ctx = _ctx[5];

        await SetStyle(CanvasContext.BaseSmallShort, CanvasStyle.DarkGray);
        await ctx.SaveAsync();
        await ctx.BeginPathAsync();
        // Shifts y by -200, so the path written from y 200 to 814.8 lands at 0 to 614.8 on the
        // canvas.
        await ctx.TransformAsync(1, 0, 0, 1, 0, -200);
        await ctx.MoveToAsync(292, 200);
        await ctx.LineToAsync(0, 200);
        await ctx.LineToAsync(0, 814.8);
        await ctx.LineToAsync(300, 814.8);
        await ctx.LineToAsync(300, 200);
        await ctx.MoveToAsync(292, 806.8);
        await ctx.LineToAsync(8, 806.8);
        await ctx.LineToAsync(8, 208);
        await ctx.LineToAsync(292, 208);
        // Points are transformed as they are added, so restoring before FillAsync resets the
        // transform but keeps the shifted path; the fill style was set before SaveAsync and is
        // unaffected.
        await ctx.RestoreAsync();
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// A 300 by 200.0851 frame, 8 units thick; DrawBaseSmallTopDouble draws the same frame 600
    /// wide.
    /// </summary>
    private async Task DrawBaseSmallTopSingle()
    {
        var ctx = _ctx[6];

        await SetStyle(CanvasContext.BaseSmallTopSingle, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(292, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 200.0851);
        await ctx.LineToAsync(300, 200.0851);
        await ctx.LineToAsync(300, 0);
        await ctx.MoveToAsync(292, 192.0851);
        await ctx.LineToAsync(8, 192.0851);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(292, 8);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    private async Task DrawBaseSmallTopDouble()
    {
        var ctx = _ctx[7];

        await SetStyle(CanvasContext.BaseSmallTopDouble, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(592, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 200.0851);
        await ctx.LineToAsync(600, 200.0851);
        await ctx.LineToAsync(600, 0);
        await ctx.MoveToAsync(592, 192.0851);
        await ctx.LineToAsync(8, 192.0851);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(592, 8);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// The first fill draws a frame from y -200 to 816 whose top bar, at -200 to -192, lies above
    /// the canvas, so only its sides and bottom show. The second fill adds a full 516 by 816 frame
    /// starting at y 0, which supplies the visible top edge.
    /// </summary>
    private async Task DrawBaseRegularShort()
    {
        var ctx = _ctx[8];

        await ctx.BeginBatchAsync();
        await SetStyle(CanvasContext.BaseRegularShort, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(0, -200);
        await ctx.LineToAsync(0, -192);
        await ctx.LineToAsync(0, 808);
        await ctx.LineToAsync(0, 816);
        await ctx.LineToAsync(516, 816);
        await ctx.LineToAsync(516, 808);
        await ctx.LineToAsync(516, -192);
        await ctx.LineToAsync(516, -200);
        await ctx.LineToAsync(0, -200);
        await ctx.MoveToAsync(508, 808);
        await ctx.LineToAsync(8, 808);
        await ctx.LineToAsync(8, -192);
        await ctx.LineToAsync(508, -192);
        await ctx.LineToAsync(508, 808);
        await ctx.FillAsync();
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(508, 0);
        await ctx.LineToAsync(8, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 8);
        await ctx.LineToAsync(0, 808);
        await ctx.LineToAsync(0, 816);
        await ctx.LineToAsync(8, 816);
        await ctx.LineToAsync(508, 816);
        await ctx.LineToAsync(516, 816);
        await ctx.LineToAsync(516, 808);
        await ctx.LineToAsync(516, 8);
        await ctx.LineToAsync(516, 0);
        await ctx.LineToAsync(508, 0);
        await ctx.MoveToAsync(508, 808);
        await ctx.LineToAsync(8, 808);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(508, 8);
        await ctx.LineToAsync(508, 808);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    /// <summary>
    /// Uses the same 516 width and 8-unit walls as DrawBaseRegular, cut to 200 high;
    /// DrawBaseRegularTopDouble widens it to 1032.
    /// </summary>
    private async Task DrawBaseRegularTopSingle()
    {
        var ctx = _ctx[9];

        await SetStyle(CanvasContext.BaseRegularTopSingle, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(508, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 200);
        await ctx.LineToAsync(516, 200);
        await ctx.LineToAsync(516, 0);
        await ctx.MoveToAsync(508, 192);
        await ctx.LineToAsync(8, 192);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(508, 8);
        await ctx.FillAsync();
    }

    private async Task DrawBaseRegularTopDouble()
    {
        var ctx = _ctx[10];

        await SetStyle(CanvasContext.BaseRegularTopDouble, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(1024, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 200);
        await ctx.LineToAsync(1032, 200);
        await ctx.LineToAsync(1032, 0);
        await ctx.MoveToAsync(1024, 192);
        await ctx.LineToAsync(8, 192);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(1024, 8);
        await ctx.FillAsync();
    }

    /// <summary>
    /// DrawBaseRegular's frame with width and height swapped: 1016 wide by 516 high.
    /// </summary>
    private async Task DrawBaseRegularRotated()
    {
        var ctx = _ctx[11];

        await SetStyle(CanvasContext.BaseRegularRotated, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(0, 516);
        await ctx.LineToAsync(1016, 516);
        await ctx.LineToAsync(1016, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.MoveToAsync(1008, 8);
        await ctx.LineToAsync(1008, 508);
        await ctx.LineToAsync(8, 508);
        await ctx.LineToAsync(8, 8);
        await ctx.FillAsync();
    }

    /// <summary>
    /// A 516 by 516 square frame with the same 8-unit walls.
    /// </summary>
    private async Task DrawBaseRegularSquare()
    {
        var ctx = _ctx[12];

        await SetStyle(CanvasContext.BaseRegularSquare, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(508, 0);
        await ctx.LineToAsync(0, 0);
        await ctx.LineToAsync(0, 516);
        await ctx.LineToAsync(516, 516);
        await ctx.LineToAsync(516, 0);
        await ctx.MoveToAsync(508, 508);
        await ctx.LineToAsync(8, 508);
        await ctx.LineToAsync(8, 8);
        await ctx.LineToAsync(508, 8);
        await ctx.FillAsync();
    }

    private async Task DrawClip()
    {
        var ctx = _ctx[13];

        await ctx.BeginBatchAsync();
        // A white strip 8.4805 wide, covering x 51.5195 to 60 and y 6 to 46, is filled first so
        // the gray outline drawn next sits on top of it.
        await SetStyle(CanvasContext.Clip, CanvasStyle.White);
        await ctx.BeginPathAsync();
        await ctx.RectAsync(51.5195, 6, 8.4805, 40);
        await ctx.FillAsync();
        await SetStyle(CanvasContext.Clip, CanvasStyle.DarkGray);
        await ctx.BeginPathAsync();
        // A single continuous outline. The inner curve runs from (60, 9.1384) left to (8.2281, 26)
        // and back to (60, 42.8616), then the outer curve returns from the bottom through (0, 26)
        // to the top. The implicit close turns this into a curved band 60 by 52, symmetric about y
        // 26.
        await ctx.MoveToAsync(60, 9.1384);
        await ctx.LineToAsync(59.5687, 9.266);
        await ctx.LineToAsync(59.5687, 9.2607);
        await ctx.BezierCurveToAsync(53.7387, 10.9475, 48.3359, 13.1565, 42.7343, 13.9407);
        await ctx.BezierCurveToAsync(37.06968, 14.746293, 31.318121, 14.725409, 25.6595, 13.8787);
        await ctx.BezierCurveToAsync(18.8944, 12.8249, 13.5563, 13.8687, 10.5313, 18.5056);
        await ctx.BezierCurveToAsync(9.098148, 20.748646, 8.302004, 23.339226, 8.2281, 26);
        await ctx.BezierCurveToAsync(8.302004, 28.660774, 9.098148, 31.251354, 10.5313, 33.4944);
        await ctx.BezierCurveToAsync(13.5563, 38.131, 18.8944, 39.1751, 25.6595, 38.1213);
        await ctx.BezierCurveToAsync(31.318121, 37.274591, 37.06968, 37.253707, 42.7343, 38.0593);
        await ctx.BezierCurveToAsync(48.3359, 38.8435, 53.7389, 41.0525, 59.5687, 42.7393);
        await ctx.LineToAsync(59.5687, 42.734);
        await ctx.LineToAsync(60, 42.8616);
        await ctx.LineToAsync(60, 52);
        await ctx.LineToAsync(51.9954, 52);
        await ctx.BezierCurveToAsync(51.8604, 49.756, 51.0565, 48.54, 48.2639, 47.7286);
        await ctx.BezierCurveToAsync(40.5072, 45.4749, 33.049, 43.95, 24.845, 46.1586);
        await ctx.BezierCurveToAsync(16.8757, 48.3035, 9.56, 45.8834, 4.51, 38.9779);
        await ctx.BezierCurveToAsync(1.655579, 35.246576, 0.074653, 30.697332, 0, 26);
        await ctx.BezierCurveToAsync(0.074653, 21.302668, 1.655579, 16.753424, 4.51, 13.0221);
        await ctx.BezierCurveToAsync(9.56, 6.1166, 16.8757, 3.6965, 24.845, 5.8414);
        await ctx.BezierCurveToAsync(33.049, 8.05, 40.5072, 6.5251, 48.2639, 4.2714);
        await ctx.BezierCurveToAsync(51.0565, 3.46, 51.86, 2.244, 51.9954, 0);
        await ctx.LineToAsync(60, 0);
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    private async Task DrawClipRotated()
    {
        var ctx = _ctx[14];

        await ctx.BeginBatchAsync();
        // Here the white strip is a parallelogram whose right edge sits 3.083 units higher than
        // its left, matching the tilted clip.
        await SetStyle(CanvasContext.ClipRotated, CanvasStyle.White);
        await ctx.BeginPathAsync();
        await ctx.MoveToAsync(59.851, 6);
        await ctx.LineToAsync(59.851, 46);
        await ctx.LineToAsync(51.372, 49.083);
        await ctx.LineToAsync(51.372, 9.083);
        await ctx.LineToAsync(59.851, 6);
        await ctx.FillAsync();
        await SetStyle(CanvasContext.ClipRotated, CanvasStyle.DarkGray);
        await ctx.SaveAsync();
        await ctx.BeginPathAsync();
        // Shifts the path by (-0.1489, 10.9043), so MoveTo(60, -10.9043) lands at (59.8511, 0) and
        // lines up with the strip's x of 59.851. As in DrawBaseSmallShort, the restore comes
        // before the fill so the shifted path is what gets filled.
        await ctx.TransformAsync(1, 0, 0, 1, -0.1489, 10.9043);
        await ctx.MoveToAsync(60, -10.9043);
        await ctx.LineToAsync(52.02, -8.0027);
        await ctx.BezierCurveToAsync(51.92, -5.6664, 51.1222, -4.1763, 48.3291, -2.3607);
        await ctx.BezierCurveToAsync(40.5484, 2.6683, 33.067, 6.8885, 24.8874, 7.6626);
        await ctx.BezierCurveToAsync(17.0074, 8.4279, 9.7251, 13.4756, 4.6374, 22.2254);
        await ctx.BezierCurveToAsync(1.6452, 27.4135, 0.1489, 32.3575, 0.1489, 36.8575);
        await ctx.BezierCurveToAsync(0.033591, 41.100148, 1.654926, 45.206058, 4.6378, 48.2253);
        await ctx.BezierCurveToAsync(9.6253, 53.3119, 16.9072, 53.0642, 24.8878, 48.0626);
        await ctx.BezierCurveToAsync(33.0678, 42.8885, 40.5488, 41.6683, 48.3295, 41.0392);
        await ctx.BezierCurveToAsync(51.1225, 40.8237, 51.9205, 41.8335, 52.0203, 43.9972);
        await ctx.LineToAsync(60, 41.0957);
        await ctx.LineToAsync(60, 31.7957);
        await ctx.LineToAsync(59.601, 31.8408);
        await ctx.LineToAsync(59.601, 31.8408);
        await ctx.BezierCurveToAsync(53.8154, 32.2444, 48.4288, 32.003, 42.8427, 33.2341);
        await ctx.BezierCurveToAsync(36.91843, 34.622432, 31.188942, 36.739248, 25.7851, 39.5362);
        await ctx.BezierCurveToAsync(19.1018, 43.0662, 13.7151, 43.9248, 10.7226, 40.4129);
        await ctx.BezierCurveToAsync(9.262586, 38.494607, 8.458219, 36.157617, 8.4283, 33.7471);
        await ctx.BezierCurveToAsync(8.546701, 30.830298, 9.33153, 27.979353, 10.7226, 25.4129);
        await ctx.BezierCurveToAsync(13.7152, 19.7248, 19.002, 16.7029, 25.7851, 15.3362);
        await ctx.BezierCurveToAsync(31.715698, 14.065093, 37.451556, 12.013176, 42.8427, 9.2341);
        await ctx.BezierCurveToAsync(48.4288, 6.403, 53.8154, 2.2444, 59.601, -1.5592);
        await ctx.LineToAsync(59.601, -1.5592);
        await ctx.LineToAsync(60, -1.8043);
        await ctx.RestoreAsync();
        await ctx.FillAsync();
        await ctx.EndBatchAsync();
    }

    #endregion
}
