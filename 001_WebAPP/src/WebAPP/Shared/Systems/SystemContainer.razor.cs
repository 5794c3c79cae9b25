/*
 * Renders a measurable system diagram onto an HTML canvas and reports the finished picture as
 * bytes. BuildRenderTree builds one of two layouts and captures the canvas component in either: a
 * card with the canvas, a remark badge and two selection buttons, or a bare canvas. After the
 * first render, a 2D context is created and DrawSystem paints the base images, then the component
 * images, then the measurement labels when no card is shown. Changes to the label values, guide
 * strings or guide flag trigger redraws through TryDrawSystem. Every completed draw reads the
 * canvas back through the JavaScript function toBase64 and raises SystemModelImage with the
 * decoded bytes.
 */
using WebApp.Support.Extensions;
using Blazor.Extensions;
using Blazor.Extensions.Canvas;
using Blazor.Extensions.Canvas.Canvas2D;
using Data.Support.Enums;
using Data.Support.Systems;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using Hx = Havit.Blazor.Components.Web.Bootstrap;
using SystemPosition = WebApp.Support.Systems.SystemPosition;

namespace WebApp.Shared.Systems;

/// <summary>
/// All drawing goes through the single _containerContext, and each draw step is awaited in turn.
/// The draw methods share the fields below.
/// </summary>
public class SystemContainer : ComponentBase
{
    /// <summary>
    /// Created once in OnAfterRenderAsync on the first render. Until then it is null, so any draw
    /// attempted earlier throws.
    /// </summary>
    private Canvas2DContext _containerContext = default!;
    /// <summary>
    /// Placeholder instance that is replaced by the BECanvas captured in BuildRenderTree.
    /// GetImageAsByteArray passes the id of its CanvasReference to JavaScript.
    /// </summary>
    private BECanvasComponent _container = new();

    /// <summary>
    /// Current label values by slot. DrawSystemLabels reads slots 0 to 7 by index, so the list must
    /// hold at least eight entries or the List indexer throws. After a parameter change, this field
    /// refers to the caller's list itself.
    /// </summary>
    private List<KeyValuePair<int, float?>> _labelSystems = default!;
    /// <summary>
    /// Guide text per slot, indexed by sm.Index in the same way as the label values. It is shown
    /// instead of the numbers while the guide is on.
    /// </summary>
    private List<KeyValuePair<int, string>> _stringSystemsMeasure = default!;
    /// <summary>
    /// Last ShowGuide value seen. OnParametersSetAsync compares against it so that it redraws only
    /// when the flag flips, and DrawSystemLabels reads it.
    /// </summary>
    private bool _showGuide;

    [Inject] public IJSRuntime JsRuntime { get; set; } = default!;
    [Inject] public ILocalizer Localizer { get; set; } = default!;

    [Parameter] [EditorRequired] public SystemModelC Model { get; set; } = default!;
    /// <summary>
    /// Source images, indexed either by the integer form of a CanvasContext (through ToInt) or by a
    /// label's Canvas value. Every index used must exist in this list.
    /// </summary>
    [Parameter] [EditorRequired] public List<BECanvasComponent> Canvas { get; set; } = default!;
    /// <summary>
    /// Enables or disables both footer buttons in the card layout.
    /// </summary>
    [Parameter] public bool Enable { get; set; }

    /// <summary>
    /// Label values from the caller. A sequence that differs from the current one replaces
    /// _labelSystems and triggers a redraw; null keeps the current values.
    /// </summary>
    [Parameter] public List<KeyValuePair<int, float?>>? LabelSystemsMeasure { get; set; }
    [Parameter] public List<KeyValuePair<int, string>>? StringSystemsMeasure { get; set; }
    /// <summary>
    /// Shows the guide strings instead of the numeric labels.
    /// </summary>
    [Parameter] public bool ShowGuide { get; set; }

    /// <summary>
    /// When true, every bar and every label text is drawn. When false, some subtype- and
    /// Uid-specific bars and texts are hidden, and several labels are derived from other slots.
    /// </summary>
    [Parameter] public bool FinishedMeasure { get; set; }
    /// <summary>
    /// Selects an alternate slot mapping for Type1Line, Type2Line, Type2Carpa and Type2BaulVela
    /// labels.
    /// </summary>
    [Parameter] public bool InOrder { get; set; }
    /// <summary>
    /// When true, the component renders inside a card and no labels are drawn. When false, it
    /// renders a bare canvas and DrawSystem adds the labels.
    /// </summary>
    [Parameter] public bool ShowCard { get; set; } = true;
    /// <summary>
    /// Draws label text in white instead of black.
    /// </summary>
    [Parameter] public bool WhiteAndBlack { get; set; }

    /// <summary>
    /// Receives the canvas contents, decoded from base64, after every completed draw.
    /// </summary>
    [Parameter] public EventCallback<byte[]> SystemModelImage { get; set; }
    /// <summary>
    /// Raised by the footer buttons with FinishedMeasure or GapMeasure, together with the model.
    /// </summary>
    [Parameter] public EventCallback<(SaleConcept, SystemModelC)> ModelSelected { get; set; }
    /// <summary>
    /// Raised with false before the first-render draw and with true after it.
    /// </summary>
    [Parameter] public EventCallback<bool> RenderCompleted { get; set; }
        
    /// <summary>
    /// Seeds eight slots, keyed 0 to 7, with null values and empty strings. This lets the label
    /// code index up to 7 before the caller supplies values. A caller list equal to this seed
    /// causes no redraw.
    /// </summary>
    protected override void OnInitialized()
    {
        _labelSystems = new List<KeyValuePair<int, float?>>();
        _stringSystemsMeasure = new List<KeyValuePair<int, string>>();

        for (var i = 0; i < 8; i++)
        {
            _labelSystems.Add(new KeyValuePair<int, float?>(i, null));
            _stringSystemsMeasure.Add(new KeyValuePair<int, string>(i, string.Empty));
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // If context creation or drawing throws, the later call with true is never reached.
            await RenderCompleted.InvokeAsync(false);
            // The context can only be created here. The canvas reference captured during rendering
            // exists only after the first render.
            _containerContext = await _container.CreateCanvas2DAsync();
            await DrawSystem();
            await RenderCompleted.InvokeAsync(true);
        }
    }

    /// <summary>
    /// Each of the three checks may redraw, so one parameter update can draw up to three times. On
    /// the very first parameter set the context does not exist yet, so these draws fail inside
    /// TryDrawSystem and are dropped. The first-render draw then uses the values stored here.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // SequenceEqual compares the pairs one by one, by key and by value.
        if (LabelSystemsMeasure is not null && !LabelSystemsMeasure.SequenceEqual(_labelSystems))
        {
            _labelSystems = LabelSystemsMeasure;
            await TryDrawSystem();
        }

        if (StringSystemsMeasure is not null && !StringSystemsMeasure.SequenceEqual(_stringSystemsMeasure))
        {
            _stringSystemsMeasure = StringSystemsMeasure;
            await TryDrawSystem();
        }

        if (_showGuide != ShowGuide)
        {
            _showGuide = ShowGuide;
            await TryDrawSystem();
        }
    }

    /// <summary>
    /// Three subtypes get a 1380-pixel square canvas and all others a 1280-pixel one. Half the
    /// difference centres the 1280-based coordinates: 1380 gives (1380 - 1280) / 2 = 50, and 1280
    /// gives 0.
    /// </summary>
    private int ContainerDimension()
    {
        return Model.SubType switch
        {
            SystemSubType.Type2Baul or SystemSubType.Type2BaulVela or SystemSubType.Collections => 1380,
            _ => 1280
        };
    }

    /// <summary>
    /// Runs a full draw and discards any exception from it, so a redraw caused by a parameter
    /// change does not fail the component's update.
    /// </summary>
    private async Task TryDrawSystem()
    {
        try
        {
            await DrawSystem();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The order of layers matters. Background, base images, components and labels are each painted
    /// over the earlier ones, and the export comes last so it captures them all.
    /// </summary>
    private async Task DrawSystem()
    {
        // cBase lists the base images for the subtype. The i-th coordinate from Coordinates()
        // pairs with the i-th entry, so this list must be at least as long as the coordinate list.
        var cBase = Model.SubType.CanvasCtx();
        var i = 0;

        // Example: a 1380 canvas gives an offset of 50, which shifts every base image 50 pixels
        // right and down.
        var offset = (ContainerDimension() - 1280) / 2d;

        // Paints the canvas white before drawing, so the previous picture does not show through a
        // redraw.
        await _containerContext.SetFillStyleAsync(CanvasStyle.White.Value());
        await _containerContext.FillRectAsync(0, 0, ContainerDimension() - 8, ContainerDimension() - 8);

        foreach (var ck in Model.SubType.Coordinates())
        {
            await _containerContext.DrawImageAsync(Canvas[cBase[i++].ToInt()].CanvasReference, ck.X + offset, ck.Y + offset);
        }

        // Components are drawn in list order, and each call resets the transform when it finishes.
        foreach (var component in Model.Components)
        {
            await DrawComponent(Model.Type, Model.SubType, component);
        }

        // Labels are drawn only on the bare canvas. The card layout shows the diagram without
        // measurements.
        if (ShowCard == false)
        {
            await DrawSystemLabels();
        }

        // The exported bytes include everything drawn above.
        await SystemModelImage.InvokeAsync(await GetImageAsByteArray());
    }

    /// <summary>
    /// Writes one label per entry returned by MeasureLabels, each with an optional bar image and
    /// rotated text. The value starts as the slot at sm.Index and is then remapped by subtype, Uid,
    /// InOrder and FinishedMeasure; several cases derive it from two slots. Nullable arithmetic
    /// makes a derived value null whenever one of its inputs is null, and a null value is shown as
    /// the Not_Applicable text.
    /// </summary>
    private async Task DrawSystemLabels()
    {
        var offset = (ContainerDimension() - 1280) / 2d;
        // Local copy of the field's reference. The Uid 56 branch below replaces it with a new
        // list, so the swap leaves the stored values unchanged.
        var _labelSystems = this._labelSystems;

        // Text is centred both horizontally and vertically on its point, so drawing at (0, 0)
        // after the translation centres each label on its anchor.
        await _containerContext.SetFontAsync("36px Verdana");
        await _containerContext.SetTextBaselineAsync(TextBaseline.Middle);
        await _containerContext.SetTextAlignAsync(TextAlign.Center);
        await _containerContext.SetFillStyleAsync(CanvasStyle.Black.Value());

        // For Type2Line, Uid 56 rotates slots 2, 3 and 4. Slot 2 takes the old 4, slot 3 the old
        // 2, and slot 4 the old 3. This writes into a copy used for this draw only.
        if (Model.SubType == SystemSubType.Type2Line)
        {
            // Because && binds tighter than ||, this is true when slots 4 and 5 are both null, or
            // when Uid is 56. The inner check then limits the swap to Uid 56.
            if (_labelSystems[4].Value is null && _labelSystems[5].Value is null || Model.Uid == 56)
            {
                if (Model.Uid == 56)
                {
                    var swapDef = _labelSystems[2];
                    var swapGhi = _labelSystems[3];
                    var swapJkl = _labelSystems[4];
                    _labelSystems = new List<KeyValuePair<int, float?>>(_labelSystems);

                    _labelSystems[2] = new KeyValuePair<int, float?>(2, swapJkl.Value);
                    _labelSystems[3] = new KeyValuePair<int, float?>(3, swapDef.Value);
                    _labelSystems[4] = new KeyValuePair<int, float?>(4, swapGhi.Value);
                }
            }
        }

        foreach (var sm in Model.SubType.MeasureLabels(Model.Uid, FinishedMeasure))
        {
            // Every bar-hiding condition below also requires FinishedMeasure to be false, so once
            // the measurement is finished every bar is drawn.
            var showBar = true;

            switch (Model.SubType)
            {
                // Both case labels share the body. In each switch, the first case whose pattern
                // and when guard match is the one that runs.
                case SystemSubType.Type2Baul when sm.Index == 4 && !FinishedMeasure:
                case SystemSubType.ColPosteUnPost when (sm.Index == 2 && !FinishedMeasure) || (sm.Index == 0 && !FinishedMeasure):
                    showBar = false;
                    break;
            }

            switch (Model.Type)
            {
                // These cases check the subtype inside guards on Model.Type.
                case SystemType.Six when Model.SubType == SystemSubType.Type1Line && sm.Index == 2 && !FinishedMeasure:
                case SystemType.Seven when Model.SubType == SystemSubType.Gazebo && !FinishedMeasure && sm.Index == 2:
                case SystemType.Seven when Model.SubType == SystemSubType.Gazebo && !FinishedMeasure && sm.Index == 5:
                    showBar = false;
                    break;
            }

            switch (Model.SubType)
            {
                // Collections hides the bars at indices 2, 4, 5 and 7 while measuring.
                case SystemSubType.Collections when (!FinishedMeasure && sm.Index == 4) || (!FinishedMeasure && sm.Index == 7) || (!FinishedMeasure && sm.Index == 2) || (!FinishedMeasure && sm.Index == 5):
                case SystemSubType.Carpa when !FinishedMeasure && sm.Index == 0:
                    showBar = false;
                    break;
            }

            // The checks by Uid only ever set showBar to false, so their order does not change the
            // result.
            if (Model.Uid == 64 && sm.Index == 2 && !FinishedMeasure) showBar = false;
            if (Model.Uid == 27 && !FinishedMeasure && sm.Index == 1) showBar = false;
            if (Model.Uid == 27 && !FinishedMeasure && sm.Index == 4) showBar = false;
            if (Model.Uid == 27 && !FinishedMeasure && sm.Index == 5) showBar = false;
            if (Model.Uid == 28 && !FinishedMeasure && sm.Index == 6) showBar = false;
            if (Model.Uid == 56 && !FinishedMeasure && sm.Index == 2) showBar = false;
            if (Model.Uid == 56 && !FinishedMeasure && sm.Index == 3) showBar = false;
            if (Model.Uid == 50 && !FinishedMeasure && sm.Index == 2) showBar = false;
            // `is 41 or 43 or 46 or 49` binds before &&, so this applies to any of those four
            // Uids.
            if (Model.Uid is 41 or 43 or 46 or 49 && !FinishedMeasure && sm.Index == 0) showBar = false;
            if (Model.Uid is 41 or 43 or 46 or 49 && !FinishedMeasure && sm.Index == 5) showBar = false;
            if (Model.SubType == SystemSubType.Arbolito && !FinishedMeasure && sm.Index == 4) showBar = false;

            // Uids 48, 51, 52 and 55 hide the bar at index 2 while measuring.
            if (Model.Uid == 48 || Model.Uid == 55 || Model.Uid == 51 || Model.Uid == 52)
                if (sm.Index == 2 && !FinishedMeasure) showBar = false;
            if (Model.Uid == 29)
                if (sm.Index is 5 or 0 && !FinishedMeasure) showBar = false;
            if (Model.SubType == SystemSubType.Type1BaulPalapa)
                if (sm.Index == 3 && !FinishedMeasure) showBar = false;

            // The bar is drawn before Save, in untransformed space at XBar and YBar, with no
            // container offset added.
            if (showBar)
                await _containerContext.DrawImageAsync(Canvas[sm.Canvas].CanvasReference, sm.XBar, sm.YBar);

            // Save and Restore bracket the translate and rotate, so each label starts from the
            // untransformed state. Without them, translations and rotations would add up across
            // labels.
            await _containerContext.SaveAsync();

            // The anchor gets the same centring offset as the base images.
            await _containerContext.TranslateAsync(sm.X + offset, sm.Y + offset);
            // Rotation is applied about the translated anchor, so the text turns around its own
            // centre.
            await _containerContext.RotateAsync(sm.Radians);

            // This overrides the black fill set before the loop.
            await _containerContext.SetFillStyleAsync((WhiteAndBlack ? CanvasStyle.White : CanvasStyle.Black).Value());

            // A label that defines NullIndex falls back to that slot when its own slot is empty.
            // Example: if index 5 is null and NullIndex 3 holds 2.4, the label shows 2.4.
            var label = sm.NullIndex.HasValue && _labelSystems[sm.Index].Value is null ? _labelSystems[sm.NullIndex!.Value].Value : _labelSystems[sm.Index].Value;

            // Type1Line with slot 3 empty, in InOrder mode: index 2 shows slot 0 minus slot 2 (4.0
            // - 1.5 = 2.5), index 0 shows slot 2, and index 3 shows slot 1. Otherwise, indices 0
            // and 2 keep their own slots and index 3 shows slot 1.
            if (Model.SubType == SystemSubType.Type1Line)
            {
                if (_labelSystems[3].Value is null)
                {
                    if (InOrder)
                    {
                        label = sm.Index switch
                        {
                            2 => (_labelSystems[0].Value - _labelSystems[2].Value),
                            0 => _labelSystems[2].Value,
                            3 => _labelSystems[1].Value,
                            _ => label
                        };
                    }
                    else
                    {
                        label = sm.Index switch
                        {
                            2 => _labelSystems[2].Value,
                            0 => _labelSystems[0].Value,
                            3 => _labelSystems[1].Value,
                            _ => label
                        };
                    }
                }
            }

            // Type2Line other than Uid 56. In InOrder mode, index 2 shows half the difference of
            // slots 2 and 0: (5.0 - 3.0) / 2 = 1.0. The next switch then handles indices 3 and 4
            // depending on whether slot 3 is filled.
            if (Model.SubType == SystemSubType.Type2Line && Model.Uid != 56)
            {
                if (InOrder && sm.Index == 2)
                {
                    label = sm.Index switch
                    {
                        2 => (_labelSystems[2].Value - _labelSystems[0].Value) / 2,
                        _ => label
                    };
                }

                // With slot 3 filled, index 3 shows slot 1 while measuring and slot 3 when
                // finished, and index 4 shows slot 3 then slot 4. With slot 3 empty, index 4 shows
                // (slot 0 - slot 2) / 2.
                label = sm.Index switch
                {
                    3 when _labelSystems[3].Value is not null => (!FinishedMeasure) ? _labelSystems[1].Value : _labelSystems[3].Value,
                    4 when _labelSystems[3].Value is null => (_labelSystems[0].Value - _labelSystems[2].Value) / 2,
                    4 when _labelSystems[3].Value is not null && !FinishedMeasure => _labelSystems[3].Value,
                    4 when _labelSystems[3].Value is not null => _labelSystems[4].Value,
                    _ => label
                };
            }
            else if (Model.Uid != 56 && sm.Index == 4)
            {
                // For subtypes other than Type2Line, and only when Uid is not 56, index 4 starts
                // as slot 0. The switches below may still override it.
                label = _labelSystems[0].Value;
            }

            // Only the first matching case runs, so case order sets precedence. For Type2Carpa,
            // InOrder index 2 wins over the slot-based cases. For Type2BaulVela, the two InOrder
            // cases are tried before the null checks.
            switch (Model.SubType)
            {
                // In InOrder mode, index 2 shows slot 2 minus slot 0, for example 5.0 - 3.0 = 2.0.
                case SystemSubType.Type2Carpa when InOrder && sm.Index == 2:
                    label = sm.Index switch
                    {
                        2 => _labelSystems[2].Value - _labelSystems[0].Value,
                        _ => label
                    };
                    break;
                // When slots 4 and 5 are both filled, index 3 shows slot 4. Uids 19 and 50
                // exchange slots 1 and 3 between indices 1 and 4. All other models reverse slots 0
                // and 2 between indices 0 and 2, and move slot 3 to index 4.
                case SystemSubType.Type2Carpa when _labelSystems[4].Value is not null && _labelSystems[5].Value is not null:
                    if (sm.Index == 3)
                        label = _labelSystems[4].Value;

                    if (Model.Uid == 19 || Model.Uid == 50)
                    {
                        label = sm.Index switch
                        {
                            1 => _labelSystems[3].Value,
                            4 => _labelSystems[1].Value,
                            _ => label
                        };
                    }
                    else
                    {
                        label = sm.Index switch
                        {
                            0 => _labelSystems[2].Value,
                            1 => _labelSystems[1].Value,
                            2 => _labelSystems[0].Value,
                            4 => _labelSystems[3].Value,
                            _ => label
                        };
                    }
                    break;
                // Fallback for Type2Carpa when neither case above matched.
                case SystemSubType.Type2Carpa:
                    if (sm.Index == 4)
                        label = _labelSystems[1].Value;
                    if (Model.Uid == 50 && sm.Index == 3)
                        label = _labelSystems[2].Value;
                    break;

                // In InOrder mode with slot 4 filled, index 6 is derived as slot 0 minus slot 2
                // (6.0 - 2.5 = 3.5). The other indices reorder existing slots.
                case SystemSubType.Type2BaulVela when InOrder && _labelSystems[4].Value is not null:
                    label = sm.Index switch
                    {
                        0 => _labelSystems[2].Value,
                        1 => _labelSystems[1].Value,
                        2 => _labelSystems[0].Value,
                        3 => _labelSystems[1].Value,
                        4 => _labelSystems[7].Value,
                        5 => _labelSystems[1].Value,
                        6 => _labelSystems[0].Value - _labelSystems[2].Value,
                        7 => _labelSystems[3].Value,
                        _ => label
                    };
                    break;
                // In InOrder mode without slot 4, index 6 is slot 3 minus slot 5, and it is null
                // when either slot is empty.
                case SystemSubType.Type2BaulVela when InOrder:
                    label = sm.Index switch
                    {
                        0 => _labelSystems[2].Value,
                        1 => _labelSystems[1].Value,
                        2 => _labelSystems[0].Value,
                        3 => _labelSystems[1].Value,
                        4 => _labelSystems[2].Value,
                        5 => _labelSystems[6].Value,
                        6 => _labelSystems[3].Value - _labelSystems[5].Value,
                        7 => _labelSystems[6].Value,
                        _ => label
                    };
                    break;
                // Reached only when InOrder is false, since both InOrder cases come first.
                case SystemSubType.Type2BaulVela when _labelSystems[3].Value is null:
                    label = sm.Index switch
                    {
                        3 => _labelSystems[1].Value,
                        4 => _labelSystems[0].Value,
                        5 => _labelSystems[2].Value,
                        6 => _labelSystems[1].Value,
                        _ => label
                    };
                    break;
                // Applies only to the four listed Uids, and only after the slot 3 check above has
                // failed.
                case SystemSubType.Type2BaulVela when _labelSystems[5].Value is null && (Model.Uid == 49 || Model.Uid == 41 || Model.Uid == 46 || Model.Uid == 43):
                    label = sm.Index switch
                    {
                        4 => _labelSystems[2].Value,
                        7 => _labelSystems[3].Value,
                        _ => label
                    };
                    break;
                // With slot 5 filled, indices 3, 5 and 7 read different slots before and after the
                // measure is finished.
                case SystemSubType.Type2BaulVela when _labelSystems[5].Value is not null:
                    label = sm.Index switch
                    {
                        7 => (!FinishedMeasure) ? _labelSystems[5].Value : _labelSystems[7].Value,
                        5 => (!FinishedMeasure) ? _labelSystems[3].Value : _labelSystems[5].Value,
                        3 => (!FinishedMeasure) ? _labelSystems[5].Value : _labelSystems[3].Value,
                        4 => _labelSystems[4].Value,
                        _ => label
                    };
                    break;

                // Type2Baul: indices 0 and 2 keep their own slots, whatever NullIndex chose.
                case SystemSubType.Type2Baul when sm.Index == 0:
                    label = _labelSystems[0].Value;
                    break;
                case SystemSubType.Type2Baul when sm.Index == 2:
                    label = _labelSystems[2].Value;
                    break;
                case SystemSubType.Type2Baul when sm.Index == 4:
                    // While measuring, this is half of slot 2 (3.0 gives 1.5). The text for this
                    // index is skipped further down until the measure is finished.
                    label = (!FinishedMeasure ? (_labelSystems[2].Value / 2) : _labelSystems[4].Value);
                    break;
                case SystemSubType.Type2Baul when sm.Index == 6:
                    // While measuring, this is (slot 0 - slot 2) / 2, for example (5.0 - 3.0) / 2
                    // = 1.0.
                    label = !FinishedMeasure ? (_labelSystems[0].Value - _labelSystems[2].Value) / 2 : _labelSystems[6].Value;
                    break;

                // Arbolito while measuring: index 7 is slot 1 minus slot 3, and indices 0 and 5
                // both show (slot 0 - slot 2) / 2. Once finished, index 5 reads slot 4 and index 4
                // reads slot 5.
                case SystemSubType.Arbolito when sm.Index == 7:
                    label = !FinishedMeasure ? _labelSystems[1].Value - _labelSystems[3].Value : _labelSystems[7].Value;
                    break;
                case SystemSubType.Arbolito when (sm.Index == 0):
                    label = !FinishedMeasure ? (_labelSystems[0].Value - _labelSystems[2].Value) / 2 : _labelSystems[0].Value;
                    break;
                case SystemSubType.Arbolito when sm.Index == 5:
                    label = !FinishedMeasure ? (_labelSystems[0].Value - _labelSystems[2].Value) / 2 : _labelSystems[4].Value;
                    break;
                case SystemSubType.Arbolito when sm.Index == 4:
                    label = !FinishedMeasure ? _labelSystems[1].Value : _labelSystems[5].Value;
                    break;
                case SystemSubType.Arbolito when sm.Index == 2:
                    label = !FinishedMeasure ? _labelSystems[0].Value : _labelSystems[2].Value;
                    break;

                // With slot 3 empty, index 3 becomes slot 1 minus slot 2, and indices 1 and 2
                // exchange slots.
                case SystemSubType.PalapasIguales when _labelSystems[3].Value is null:
                    label = sm.Index switch
                    {
                        3 => _labelSystems[1].Value - _labelSystems[2].Value,
                        1 => _labelSystems[2].Value,
                        2 => _labelSystems[1].Value,
                        _ => label
                    };
                    break;

                // With slots 4 and 5 both empty, indices 0 and 2 each show half of slot 0 (8.0
                // gives 4.0), and index 5 shows slot 1 minus slot 2.
                case SystemSubType.ColPosteUnPost when _labelSystems[5].Value is null && _labelSystems[4].Value is null:
                    label = sm.Index switch
                    {
                        3 => _labelSystems[1].Value,
                        5 => _labelSystems[1].Value - _labelSystems[2].Value,
                        1 => _labelSystems[2].Value,
                        4 => _labelSystems[0].Value,
                        0 => (_labelSystems[0].Value / 2),
                        2 => (_labelSystems[0].Value / 2),
                        _ => label
                    };
                    break;
                case SystemSubType.ColPosteUnPost when _labelSystems[5].Value is not null && sm.Index == 4:
                    label = _labelSystems[4].Value;
                    break;

                // With slots 4 and 5 both empty, index 4 is half of slot 0 minus slot 2, for
                // example (7.0 - 3.0) / 2 = 2.0.
                case SystemSubType.Type1BaulPalapa when _labelSystems[4].Value is null && _labelSystems[5].Value is null:
                    label = (sm.Index) switch
                    {
                        4 => (_labelSystems[0].Value - _labelSystems[2].Value) / 2,
                        2 => _labelSystems[2].Value,
                        0 => _labelSystems[0].Value,
                        3 => _labelSystems[1].Value,
                        _ => label
                    };
                    break;
            }

            // Runs after the previous switch, so its assignments win. For Type1BaulPalapa with
            // slot 3 filled, index 4 shows slot 3 while measuring even if it was derived above.
            switch (Model.SubType)
            {
                case SystemSubType.Type1BaulPalapa:
                    if (_labelSystems[3].Value is not null && sm.Index == 4)
                        label = (!FinishedMeasure) ? _labelSystems[3].Value : _labelSystems[4].Value;
                    break;
                // Carpa with slot 2 empty: indices 0 and 2 both show slot 0.
                case SystemSubType.Carpa when _labelSystems[2].Value is null:
                    label = sm.Index switch
                    {
                        3 => _labelSystems[1].Value,
                        0 or 2 => _labelSystems[0].Value,
                        _ => label
                    };
                    break;
                case SystemSubType.Gazebo when _labelSystems[4].Value is null:
                    label = sm.Index switch
                    {
                        1 => _labelSystems[3].Value,
                        3 => _labelSystems[1].Value,
                        4 => _labelSystems[2].Value,
                        _ => label
                    };
                    break;
                case SystemSubType.Gazebo when _labelSystems[3].Value is not null && sm.Index == 4:
                    label = _labelSystems[4].Value;
                    break;
                // Collections: this case wins while slot 4 is empty. Otherwise, index 0 is half of
                // slot 0 (6.0 gives 3.0).
                case SystemSubType.Collections when _labelSystems[4].Value is null:
                    label = sm.Index switch
                    {
                        6 => _labelSystems[0].Value,
                        3 => _labelSystems[1].Value,
                        1 => _labelSystems[3].Value,
                        0 => _labelSystems[2].Value,
                        _ => label
                    };
                    break;
                case SystemSubType.Collections:
                    label = sm.Index switch
                    {
                        0 => _labelSystems[0].Value / 2,
                        4 => _labelSystems[4].Value,
                        _ => label
                    };
                    break;
            }

            // Type2Baul index 4 gets no text at all while measuring.
            if (Model.SubType != SystemSubType.Type2Baul || sm.Index != 4 || FinishedMeasure)
            {
                // As with the bars, every condition below requires FinishedMeasure to be false.
                // These lists are kept separately from the bar lists and differ for some Uids, so
                // a text and its bar are hidden independently.
                var showText = true;

                switch (Model.Type)
                {
                    case SystemType.Six when Model.SubType == SystemSubType.Type1Line && sm.Index == 2 && !FinishedMeasure:
                    case SystemType.Seven when Model.SubType == SystemSubType.Gazebo && !FinishedMeasure && sm.Index == 2:
                    case SystemType.Seven when Model.SubType == SystemSubType.Gazebo && !FinishedMeasure && sm.Index == 5:
                        showText = false;
                        break;
                }

                switch (Model.SubType)
                {
                    case SystemSubType.Collections when (!FinishedMeasure && sm.Index == 4) || (!FinishedMeasure && sm.Index == 7) || (!FinishedMeasure && sm.Index == 2) || (!FinishedMeasure && sm.Index == 5):
                    case SystemSubType.Carpa when !FinishedMeasure && sm.Index == 0:
                        showText = false;
                        break;
                }

                // Each case label with a when guard is tested in turn, and any match hides the
                // text.
                switch (Model.Uid)
                {
                    case 27 when !FinishedMeasure && sm.Index == 1:
                    case 27 when !FinishedMeasure && sm.Index == 4:
                    case 27 when !FinishedMeasure && sm.Index == 5:
                    case 28 when !FinishedMeasure && sm.Index == 6:
                    case 29 when !FinishedMeasure && sm.Index is 4 or 5 or 0:
                    case 56 when !FinishedMeasure && sm.Index == 2:
                    case 56 when !FinishedMeasure && sm.Index == 3:
                    case 50 when !FinishedMeasure && sm.Index == 2:
                    case 41 or 43 or 46 or 49 when !FinishedMeasure && sm.Index == 2:
                    case 41 or 43 or 46 or 49 when !FinishedMeasure && sm.Index == 5:
                    case 48 or 51 or 52 or 55 when sm.Index == 2 && !FinishedMeasure:
                    case 64 when sm.Index == 2 && !FinishedMeasure:
                        showText = false;
                        break;
                }

                // Type1BaulPalapa index 3 also has no text while measuring.
                if (showText && (Model.SubType != SystemSubType.Type1BaulPalapa || FinishedMeasure || sm.Index != 3))
                {
                    // With the guide on, the guide string for the index replaces the number.
                    // Otherwise the number is formatted; a null value shows the localized
                    // Not_Applicable text, or an empty string if that is null.
                    await _containerContext.FillTextAsync(!_showGuide ? label?.Formatted() ?? Localizer.Shared["Not_Applicable"] ?? "" : _stringSystemsMeasure[sm.Index].Value, 0, 0);
                }
            }

            // Undoes this label's translate and rotate before the next entry.
            await _containerContext.RestoreAsync();
        }

        // Leaves the fill style set to the label colour after the loop.
        await _containerContext.SetFillStyleAsync((WhiteAndBlack ? CanvasStyle.White : CanvasStyle.Black).Value());
        
        // Requests a re-render of the component once the labels are drawn.
        StateHasChanged();
    }

    /// <summary>
    /// Draws one component image at the position returned by CalculateCoords. Mirrored placements
    /// flip the x axis with ScaleAsync(-1, 1) and rewrite x so the image keeps its on-screen span.
    /// Example: with x = 100 and width 40, drawing at -140 under the flip covers pixels 100 to 140,
    /// mirrored. The transform is then reset to identity so the flip does not carry into the next
    /// component.
    /// </summary>
    private async Task DrawComponent(SystemType systemType, SystemSubType systemSubType, SystemComponentC component)
    {
        (double x, double y) = CalculateCoords(component, systemSubType);

        if (component.Position == SystemComponentPosition.Left)
        {
            await _containerContext.ScaleAsync(-1, 1);
            x *= -1;
            x -= Canvas[component.CanvasCtx(systemType, systemSubType).ToInt()].Width;
        }

        // At most one mirroring applies per component: Left excludes the end positions, and a
        // single component type cannot be both Hinge and Perforation.
        if (component.Position is SystemComponentPosition.TopEnd or SystemComponentPosition.FloorEnd)
        {
            switch (systemSubType)
            {
                // Hinges on a truss at an end are mirrored for these three subtypes.
                case SystemSubType.Type1BaulPalapa or SystemSubType.Type2Carpa or SystemSubType.Type2BaulVela
                    when component.Type == SystemComponentType.Hinge && component.Base == SystemComponentBase.Truss:
                    await _containerContext.ScaleAsync(-1, 1);
                    x *= -1;
                    x -= Canvas[component.CanvasCtx(systemType, systemSubType).ToInt()].Width;
                    break;
            }

            // Perforations are mirrored only for the percents S1 and S2.
            if (component.Type == SystemComponentType.Perforation)
            {
                switch (component.Percent)
                {
                    case SystemComponentPositionPercent.S1 or SystemComponentPositionPercent.S2:

                        await _containerContext.ScaleAsync(-1, 1);
                        x *= -1;
                        x -= Canvas[component.CanvasCtx(systemType, systemSubType).ToInt()].Width;
                        break;
                }
            }
        }

        await _containerContext.DrawImageAsync(Canvas[component.CanvasCtx(systemType, systemSubType).ToInt()].CanvasReference, x, y);

        // Resets to identity, which also clears any transform that was active before the call.
        await _containerContext.SetTransformAsync(1, 0, 0, 1, 0, 0);
    }

    /// <summary>
    /// Returns the top-left corner of a component image in container pixels. It takes the base's
    /// coordinate, the base image size (kw, kh) and the component image size (cw, ch), then slides
    /// the component along an edge: along the width for end positions, along the height for side
    /// positions. A percent value p places the component's centre at (p + 1) / 20 of the edge.
    /// Example: with kw = 400 and p = 4, 400 / 20 * 5 = 100 from the base's left, minus half the
    /// component width.
    /// </summary>
    private (double, double) CalculateCoords(SystemComponentC component, SystemSubType systemSubType)
    {
        var coordinate = Model.SubType.Coordinates().FirstOrDefault(i => i.Base == component.Base);

        // A base missing from the subtype's coordinates falls back to Structure at (0, 0). The
        // base size is still looked up by component.Base.
        coordinate ??= new SystemPosition { Base = SystemComponentBase.Structure, X = default, Y = default };

        double x, y;

        var ks = coordinate;

        // The base image size comes from the subtype's canvas list at the index for this base.
        var (kw, kh) = Model.SubType.CanvasCtx()[Model.SubType.ToIndex(component.Base)].Dimensions();
        var (cw, ch) = component.CanvasCtx(Model.Type, Model.SubType).Dimensions();

        // Same centring offset as in DrawSystem: 50 for the larger canvas, 0 otherwise.
        var tds = (ContainerDimension() - 1280) / 2d;

        if (component.Position is SystemComponentPosition.TopEnd or SystemComponentPosition.FloorEnd)
        {
            x = ks.X + (kw / 20 * ((int)component.Percent + 1)) - cw / 2d + tds;
            // TopEnd aligns the image's top with the base's top. FloorEnd aligns the image's
            // bottom with the base's bottom, at ks.Y + kh - ch.
            y = (component.Position == SystemComponentPosition.TopEnd ? ks.Y : ks.Y + kh - ch) + tds;

            // Fixed nudges per component image. The clip offsets grow with the percent value:
            // ClipTopRotated with value 4 moves down 4 * 5.275 - 2 = 19.1 pixels.
            switch (component.CanvasCtx(Model.Type, systemSubType))
            {
                case CanvasContext.ClipTopRotated:
                    y += ((int)component.Percent * 5.275 - 2);
                    break;
                case CanvasContext.ClipBottomRotated:
                    y += ((int)component.Percent * 5.45 + 15);
                    if ((Model.Type == SystemType.Eight && component.Base == SystemComponentBase.Truss))
                        y += 44;
                    break;
                case CanvasContext.HingeBottomBivel:
                    y += (0.32);
                    break;
                case CanvasContext.HydraulicPivot1Top or CanvasContext.HydraulicPivot1Bottom
                    when (Model.SubType == SystemSubType.Type2Baul || Model.SubType == SystemSubType.Type1Line || Model.SubType == SystemSubType.Type2Carpa):
                    x += 7.5;
                    if (Model.SubType == SystemSubType.Type2Carpa && component.Base == SystemComponentBase.UpperBase &&
                        component.Position == SystemComponentPosition.FloorEnd)
                        x += (component.Percent == SystemComponentPositionPercent.S1) ? (-26) : (23);
                    if ((Model.SubType == SystemSubType.Type2Line && component.Base == SystemComponentBase.Structure) ||
                        (Model.SubType == SystemSubType.Type2Line && component.Base == SystemComponentBase.UpperBase))
                        x += (12);
                    break;
                case CanvasContext.HydraulicPivot2Bottom when (Model.SubType == SystemSubType.Type2Baul || Model.SubType == SystemSubType.Type2Carpa):
                    x += 11;
                    break;
                // Perforations move 30 pixels inward from their edge. On lower bases and trusses
                // of Type2Baul and Type2Line, the percent-based shift is taken off and 100 is
                // added.
                case CanvasContext.Perforation:
                    y += (component.Position == SystemComponentPosition.TopEnd ? 30 : -30);
                    if (systemSubType == SystemSubType.Type2Baul || systemSubType == SystemSubType.Type2Line)
                    {
                        switch (component.Base)
                        {
                            case SystemComponentBase.LowerBase or SystemComponentBase.Truss:
                                y -= (int)component.Percent * 5.275 - 2;
                                y += (100);
                                break;
                        }
                    }

                    break;
                case CanvasContext.TrolleyChetumal:
                    y -= 14;
                    break;
                case CanvasContext.TrolleyHuatulco1:
                    y -= 20;
                    break;
                case CanvasContext.TrolleyHuatulco2:
                    y -= 20;
                    break;
            }

            // Crossed bars move 70 pixels inward from their edge, after any per-image nudge.
            if (component.Type == SystemComponentType.CrossedBars)
            {
                y += (component.Position == SystemComponentPosition.TopEnd ? 70 : -70);
            }
        }
        else
        {
            // Side components: Left aligns with the base's left edge; otherwise the image's right
            // edge meets the base's right edge.
            x = (component.Position == SystemComponentPosition.Left ? ks.X : ks.X + kw - cw) + tds;
            y = ks.Y + (kh / 20 * ((int)component.Percent + 1)) - ch / 2d + tds;

            switch (Model.SubType)
            {
                // && binds tighter than ||, so this case matches either of the two base and
                // position pairs.
                case SystemSubType
                    .Type2Baul when ks.Base == SystemComponentBase.LowerBase && component.Position == SystemComponentPosition.Left ||
                                    ks.Base == SystemComponentBase.Truss && component.Position == SystemComponentPosition.FloorEnd:
                    y += 90;
                    break;
                case SystemSubType.Type2Carpa when ks.Base == SystemComponentBase.Truss && component.Position == SystemComponentPosition.FloorEnd:
                    x -= 2;
                    y += 90;
                    break;
                case SystemSubType.ColgantePuebla when ks.Base == SystemComponentBase.Truss && component.Position == SystemComponentPosition.FloorEnd:
                    x -= 2;
                    y += 72;
                    break;
            }

            // Only these four component types are handled on a side. Any other type here throws
            // ArgumentOutOfRangeException.
            switch (component.Type)
            {
                case SystemComponentType.Column:
                    if (component.Position == SystemComponentPosition.FloorEnd && component.Base != SystemComponentBase.Truss)
                        y += 4.5;
                    if (component.Position == SystemComponentPosition.FloorEnd && component.Base == SystemComponentBase.Truss &&
                        Model.SubType == SystemSubType.ColgantePuebla)
                        y -= 4.5;
                    if (Model.Type == SystemType.Four && component.Position == SystemComponentPosition.FloorEnd && Model.SubType == SystemSubType.Gazebo)
                        y += 5.5;
                    if (Model.SubType == SystemSubType.Gazebo && component.Base == SystemComponentBase.Truss)
                        y += 5.5;
                    if ((systemSubType == SystemSubType.Gazebo && component.Base == SystemComponentBase.UpperBase) ||
                        (systemSubType == SystemSubType.Gazebo && component.Base == SystemComponentBase.Truss))
                        y -= 18;
                    break;
                // PlankPerforation, Hinge and PerforatedCrossedBars move inward from their side:
                // right for Left and left otherwise.
                case SystemComponentType.PlankPerforation:
                    x += (60 * (component.Position == SystemComponentPosition.Left ? 1 : -1));
                    break;
                case SystemComponentType.Hinge:
                    x += (200 * (component.Position == SystemComponentPosition.Left ? 1 : -1));
                    break;
                case SystemComponentType.PerforatedCrossedBars:
                    x += (60 * (component.Position == SystemComponentPosition.Left ? 1 : -1));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        return (x, y);
    }
    
    /// <summary>
    /// Also callable from outside the component. It asks JavaScript for the canvas content as
    /// base64, using the canvas element id, and decodes it. Convert.FromBase64String throws
    /// FormatException on text that is not valid base64.
    /// </summary>
    public async Task<byte[]> GetImageAsByteArray()
    {
        var base64 = await JsRuntime.InvokeAsync<string>("toBase64", _container.CanvasReference.Id);
        return Convert.FromBase64String(base64);
    }

    /// <summary>
    /// Sequence numbers are fixed literals for each source position, which Blazor's diffing uses to
    /// match nodes between renders. Both branches capture the canvas into _container.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ShowCard)
        {
            builder.OpenComponent<Hx.HxCard>(0);
            builder.AddAttribute(1, "BodyCssClass", "bg-white p-0 pt-2");
            builder.AddAttribute(2, "FooterCssClass", "bg-white d-flex flex-column gap-2");
            builder.AddAttribute(3, "style", "max-width: 320px; min-width: 320px");
            builder.AddAttribute(4, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddContent(5, Model.ToString(Localizer, false));
            }));
            builder.AddAttribute(6, "BodyTemplate", (RenderFragment)(body =>
            {
                body.OpenElement(7, "div");
                body.AddAttribute(8, "id", "canvas-container");
                body.AddAttribute(9, "class", "mt-auto position-relative");

                // The badge appears only when the model has a remark.
                if (Model.Remark != SystemRemark.None)
                {
                    body.OpenElement(10, "span");
                    body.AddAttribute(11, "class", "badge bg-danger position-absolute top-0 end-0 me-2");
                    body.AddContent(12, Model.Remark.ToString(Localizer, true));
                    body.CloseElement();
                }

                body.OpenComponent<BECanvas>(13);
                // The canvas size matches ContainerDimension, so the 50-pixel offset keeps the
                // diagram centred on the larger canvas.
                body.AddAttribute(14, "Width", (long)ContainerDimension());
                body.AddAttribute(15, "Height", (long)ContainerDimension());
                // Reassigns _container on every render of this fragment. After the first render it
                // points at the live canvas used by OnAfterRenderAsync.
                body.AddComponentReferenceCapture(16, value => _container = (BECanvas)value);
                body.CloseComponent();

                body.CloseElement();
            }));
            builder.AddAttribute(17, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenComponent<Hx.HxButton>(18);
                footer.AddAttribute(19, "Color", (Hx.ThemeColor?)Hx.ThemeColor.Primary);
                footer.AddAttribute(20, "Text", (string)Localizer.Shared["ButtonFinishedMeasure_Text"]);
                footer.AddAttribute(21, "Enabled", (bool?)Enable);
                // Each button reports its SaleConcept together with the model. Creating the
                // callback with this as receiver re-renders this component after the parent's
                // handler runs.
                footer.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () => await ModelSelected.InvokeAsync((SaleConcept.FinishedMeasure, Model))));
                footer.CloseComponent();

                footer.OpenComponent<Hx.HxButton>(24);
                footer.AddAttribute(25, "Color", (Hx.ThemeColor?)Hx.ThemeColor.Primary);
                footer.AddAttribute(26, "Text", (string)Localizer.Shared["ButtonGapMeasure_Text"]);
                footer.AddAttribute(27, "Enabled", (bool?)Enable);
                footer.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () => await ModelSelected.InvokeAsync((SaleConcept.GapMeasure, Model))));
                footer.CloseComponent();
            }));
            builder.CloseComponent();
            // Returning here keeps the bare-canvas markup below from also rendering.
            return;
        }

        // Bare layout: the canvas alone, with labels drawn by DrawSystem because ShowCard is
        // false.
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "id", "canvas-container-no-card");
        builder.OpenComponent<BECanvas>(31);
        builder.AddAttribute(32, "Width", (long)ContainerDimension());
        builder.AddAttribute(33, "Height", (long)ContainerDimension());
        builder.AddComponentReferenceCapture(34, value => _container = (BECanvas)value);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
