/*
 * Builds a Blazor render tree in two parts. First it renders a visually hidden block of fixed-size
 * BECanvas components and captures each one into a fixed slot of the shared _canvas list. Then it
 * renders one SystemContainer per entry in _systemModels and passes each container that same list,
 * so the containers can reach every canvas through it. The two branches differ by whether a model
 * is selected. With no model and a zero id, the containers appear as cards in a responsive grid
 * that stays disabled until every container has reported back. Otherwise the containers render
 * without cards and receive the measurement inputs.
 */
using Blazor.Extensions;
using Blazor.Extensions.Canvas;
using Data.Support.Systems;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using WebApp.Support.Enums;

namespace WebApp.Shared.Systems;

public partial class SystemGenerator : ComponentBase
{
    /// <summary>
    /// Builds the markup for every render of this component. Nothing is emitted while _canvas is
    /// null, so the component stays empty until that list exists. Each canvas capture writes
    /// through the List indexer rather than adding, so _canvas must already hold at least 54
    /// entries: slots 0 to 53 are each assigned exactly once below, and any shorter list would
    /// throw ArgumentOutOfRangeException when a capture runs. The numeric first arguments are
    /// Blazor sequence numbers that the diff uses to match frames between renders, so they must
    /// stay unique and stable within this method.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // This guard also protects the second half. The containers receive _canvas as a parameter,
        // so they are never created without the list either.
        if (_canvas != null)
        {
            // The wrapper keeps the canvases in the DOM but hides them from view. Their pixel
            // sizes are set by the Width and Height parameters, not by layout, so hiding them does
            // not change their drawing surface.
            __builder.OpenElement(0, "div");
            // visually-hidden is a class name, not a display toggle. Removing it would show all 54
            // canvases on the page, but their captures and sizes would not change.
            __builder.AddAttribute(1, "class", "visually-hidden");
            // This is the only canvas with no wrapping div of its own. It sits directly inside the
            // hidden container and is the largest one, 1280 by 1280.
            __builder.OpenComponent<BECanvas>(2);
            // Width and Height are passed as long values. TypeCheck only enforces the parameter
            // type at compile time and does not change the number.
            __builder.AddAttribute(3, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1280L));
            __builder.AddAttribute(4, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1280L));
            // The capture runs when the renderer attaches the component instance. It replaces
            // whatever object slot 0 held before, so after each render the slot points at the live
            // canvas component.
            __builder.AddComponentReferenceCapture(5, (__value) => {
                _canvas[0] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            // Whitespace text between sibling elements. It has no effect on the canvases and only
            // keeps the DOM text nodes in step with the markup layout.
            __builder.AddMarkupContent(6, "\n        ");
            // Each remaining canvas gets its own div with an id. The ids are the hooks any
            // DOM-level lookup would use, while C# code reaches the same canvases through their
            // _canvas slots.
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "id", "canvas-base_regular");
            __builder.OpenComponent<BECanvas>(9);
            // 516 by 1016 is the portrait base size. Other canvases further down reuse 516 as a
            // width and 1016 as a length, so changing it here does not change them.
            __builder.AddAttribute(10, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddAttribute(11, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1016L));
            __builder.AddComponentReferenceCapture(12, (__value) => {
                _canvas[1] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(13, "\n        ");
            // The small base canvas is 300 by 815 and feeds slot 2. Its 300 width comes back in
            // every small variant below.
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "id", "canvas-base_small");
            __builder.OpenComponent<BECanvas>(16);
            __builder.AddAttribute(17, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(18, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(815L));
            __builder.AddComponentReferenceCapture(19, (__value) => {
                _canvas[2] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\n        ");
            // The left and right canvases share the same 300 by 925 size but have separate slots 3
            // and 4, so each can hold its own drawing.
            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "id", "canvas-base_left");
            __builder.OpenComponent<BECanvas>(23);
            __builder.AddAttribute(24, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(25, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(925L));
            __builder.AddComponentReferenceCapture(26, (__value) => {
                _canvas[3] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(27, "\n        ");
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "id", "canvas-base_right");
            __builder.OpenComponent<BECanvas>(30);
            __builder.AddAttribute(31, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(32, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(925L));
            __builder.AddComponentReferenceCapture(33, (__value) => {
                _canvas[4] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\n        ");
            __builder.OpenElement(35, "div");
            // The slot order does not follow the DOM order. This short regular canvas, 516 by 816,
            // is the fifth wrapped canvas in the markup but is captured into slot 8, because slots
            // 5 to 7 belong to the small_short and small_top variants further down. Code that
            // reads _canvas by index depends on this mapping, not on element order.
            __builder.AddAttribute(36, "id", "canvas-base_regular_short");
            __builder.OpenComponent<BECanvas>(37);
            __builder.AddAttribute(38, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddAttribute(39, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(816L));
            __builder.AddComponentReferenceCapture(40, (__value) => {
                _canvas[8] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(41, "\n        ");
            __builder.OpenElement(42, "div");
            // The top strips are 200 high. The single one matches the 516 regular width, and slot
            // 9 receives it.
            __builder.AddAttribute(43, "id", "canvas-base_regular_top_single");
            __builder.OpenComponent<BECanvas>(44);
            __builder.AddAttribute(45, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddAttribute(46, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(200L));
            __builder.AddComponentReferenceCapture(47, (__value) => {
                _canvas[9] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(48, "\n        ");
            __builder.OpenElement(49, "div");
            __builder.AddAttribute(50, "id", "canvas-base_regular_top_double");
            __builder.OpenComponent<BECanvas>(51);
            // 1032 is twice 516, so the double strip spans two regular widths side by side. It
            // goes into slot 10.
            __builder.AddAttribute(52, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1032L));
            __builder.AddAttribute(53, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(200L));
            __builder.AddComponentReferenceCapture(54, (__value) => {
                _canvas[10] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(55, "\n        ");
            __builder.OpenElement(56, "div");
            // This small_short canvas, 300 by 615, fills slot 5, which the regular_short canvas
            // above skipped.
            __builder.AddAttribute(57, "id", "canvas-base_small_short");
            __builder.OpenComponent<BECanvas>(58);
            __builder.AddAttribute(59, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(60, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(615L));
            __builder.AddComponentReferenceCapture(61, (__value) => {
                _canvas[5] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(62, "\n        ");
            __builder.OpenElement(63, "div");
            // Slots 6 and 7 hold the small top strips. The single strip is 300 wide and the double
            // is 600, which is 2 × 300.
            __builder.AddAttribute(64, "id", "canvas-base_small_top_single");
            __builder.OpenComponent<BECanvas>(65);
            __builder.AddAttribute(66, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(67, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(200L));
            __builder.AddComponentReferenceCapture(68, (__value) => {
                _canvas[6] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(69, "\n        ");
            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "id", "canvas-base_small_top_double");
            __builder.OpenComponent<BECanvas>(72);
            __builder.AddAttribute(73, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(600L));
            __builder.AddAttribute(74, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(200L));
            __builder.AddComponentReferenceCapture(75, (__value) => {
                _canvas[7] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(76, "\n        ");
            __builder.OpenElement(77, "div");
            // The rotated regular canvas swaps the base dimensions: 516 by 1016 becomes 1016 by
            // 516. It goes into slot 11.
            __builder.AddAttribute(78, "id", "canvas-base_regular_rotated");
            __builder.OpenComponent<BECanvas>(79);
            __builder.AddAttribute(80, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1016L));
            __builder.AddAttribute(81, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddComponentReferenceCapture(82, (__value) => {
                _canvas[11] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(83, "\n        ");
            __builder.OpenElement(84, "div");
            // The square canvas is 516 on each side and fills slot 12, which completes the base
            // canvases in slots 0 to 12.
            __builder.AddAttribute(85, "id", "canvas-base_regular_square");
            __builder.OpenComponent<BECanvas>(86);
            __builder.AddAttribute(87, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddAttribute(88, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddComponentReferenceCapture(89, (__value) => {
                _canvas[12] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(90, "\n        ");
            __builder.OpenElement(91, "div");
            // The clip canvases start here and take slots 13 to 20 in DOM order. Each is a small,
            // fixed-size surface, 60 by 52 for this first one.
            __builder.AddAttribute(92, "id", "canvas-clip");
            __builder.OpenComponent<BECanvas>(93);
            __builder.AddAttribute(94, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(60L));
            __builder.AddAttribute(95, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddComponentReferenceCapture(96, (__value) => {
                _canvas[13] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(97, "\n        ");
            __builder.OpenElement(98, "div");
            // The rotated clip keeps the 60 width but grows to 63 in height instead of swapping
            // dimensions. Its size does not follow from the unrotated one by a simple swap.
            __builder.AddAttribute(99, "id", "canvas-clip_rotated");
            __builder.OpenComponent<BECanvas>(100);
            __builder.AddAttribute(101, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(60L));
            __builder.AddAttribute(102, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(63L));
            __builder.AddComponentReferenceCapture(103, (__value) => {
                _canvas[14] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(104, "\n        ");
            __builder.OpenElement(105, "div");
            // Top and bottom clips share the size 52 by 60 but sit in separate slots 15 and 16, so
            // each can hold its own image.
            __builder.AddAttribute(106, "id", "canvas-clip_top");
            __builder.OpenComponent<BECanvas>(107);
            __builder.AddAttribute(108, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddAttribute(109, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(60L));
            __builder.AddComponentReferenceCapture(110, (__value) => {
                _canvas[15] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(111, "\n        ");
            __builder.OpenElement(112, "div");
            __builder.AddAttribute(113, "id", "canvas-clip_bottom");
            __builder.OpenComponent<BECanvas>(114);
            __builder.AddAttribute(115, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddAttribute(116, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(60L));
            __builder.AddComponentReferenceCapture(117, (__value) => {
                _canvas[16] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(118, "\n        ");
            __builder.OpenElement(119, "div");
            // The rotated top and bottom clips are both 52 by 71, in slots 17 and 18.
            __builder.AddAttribute(120, "id", "canvas-clip_top_rotated");
            __builder.OpenComponent<BECanvas>(121);
            __builder.AddAttribute(122, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddAttribute(123, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(71L));
            __builder.AddComponentReferenceCapture(124, (__value) => {
                _canvas[17] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(125, "\n        ");
            __builder.OpenElement(126, "div");
            __builder.AddAttribute(127, "id", "canvas-clip_bottom_rotated");
            __builder.OpenComponent<BECanvas>(128);
            __builder.AddAttribute(129, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddAttribute(130, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(71L));
            __builder.AddComponentReferenceCapture(131, (__value) => {
                _canvas[18] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(132, "\n        ");
            __builder.OpenElement(133, "div");
            // The v clip variants are 40 wide: 40 by 52 plain in slot 19 and 40 by 67 rotated in
            // slot 20.
            __builder.AddAttribute(134, "id", "canvas-clip_v");
            __builder.OpenComponent<BECanvas>(135);
            __builder.AddAttribute(136, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(40L));
            __builder.AddAttribute(137, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(52L));
            __builder.AddComponentReferenceCapture(138, (__value) => {
                _canvas[19] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(139, "\n        ");
            __builder.OpenElement(140, "div");
            __builder.AddAttribute(141, "id", "canvas-clip_v_rotated");
            __builder.OpenComponent<BECanvas>(142);
            __builder.AddAttribute(143, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(40L));
            __builder.AddAttribute(144, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(67L));
            __builder.AddComponentReferenceCapture(145, (__value) => {
                _canvas[20] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(146, "\n        ");
            __builder.OpenElement(147, "div");
            // The handle canvases use slots 21 and 22 for the 40-pixel and 45-pixel squares.
            __builder.AddAttribute(148, "id", "canvas-handle");
            __builder.OpenComponent<BECanvas>(149);
            __builder.AddAttribute(150, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(40L));
            __builder.AddAttribute(151, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(40L));
            __builder.AddComponentReferenceCapture(152, (__value) => {
                _canvas[21] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(153, "\n        ");
            __builder.OpenElement(154, "div");
            __builder.AddAttribute(155, "id", "canvas-handle_hole");
            __builder.OpenComponent<BECanvas>(156);
            __builder.AddAttribute(157, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(45L));
            __builder.AddAttribute(158, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(45L));
            __builder.AddComponentReferenceCapture(159, (__value) => {
                _canvas[22] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(160, "\n        ");
            __builder.OpenElement(161, "div");
            // The butterfly handle is the one canvas in this run that skips ahead, to slot 36. The
            // hinge and later canvases keep counting from 23, so slot 36 is left free for this 62
            // by 72 canvas.
            __builder.AddAttribute(162, "id", "canvas-handle_butterfly");
            __builder.OpenComponent<BECanvas>(163);
            __builder.AddAttribute(164, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(62L));
            __builder.AddAttribute(165, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(72L));
            __builder.AddComponentReferenceCapture(166, (__value) => {
                _canvas[36] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(167, "\n        ");
            __builder.OpenElement(168, "div");
            // The hinge group takes slots 23 to 27. The plain hinge is 82 by 107, and the two
            // bivel variants below turn that into 107 by 83.
            __builder.AddAttribute(169, "id", "canvas-hinge");
            __builder.OpenComponent<BECanvas>(170);
            __builder.AddAttribute(171, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(82L));
            __builder.AddAttribute(172, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(107L));
            __builder.AddComponentReferenceCapture(173, (__value) => {
                _canvas[23] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(174, "\n        ");
            __builder.OpenElement(175, "div");
            // The top and bottom bivel canvases share the same 107 by 83 size but keep separate
            // slots 24 and 25.
            __builder.AddAttribute(176, "id", "canvas-hinge_top_bivel");
            __builder.OpenComponent<BECanvas>(177);
            __builder.AddAttribute(178, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(107L));
            __builder.AddAttribute(179, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(83L));
            __builder.AddComponentReferenceCapture(180, (__value) => {
                _canvas[24] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(181, "\n        ");
            __builder.OpenElement(182, "div");
            __builder.AddAttribute(183, "id", "canvas-hinge_bottom_bivel");
            __builder.OpenComponent<BECanvas>(184);
            __builder.AddAttribute(185, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(107L));
            __builder.AddAttribute(186, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(83L));
            __builder.AddComponentReferenceCapture(187, (__value) => {
                _canvas[25] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(188, "\n        ");
            __builder.OpenElement(189, "div");
            // The rotated hinge and its inverse share the same 83 by 120 size. They differ only by
            // slot, 26 versus 27, so any code that draws into them must tell them apart by index.
            __builder.AddAttribute(190, "id", "canvas-hinge_rotated");
            __builder.OpenComponent<BECanvas>(191);
            __builder.AddAttribute(192, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(83L));
            __builder.AddAttribute(193, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(120L));
            __builder.AddComponentReferenceCapture(194, (__value) => {
                _canvas[26] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(195, "\n        ");
            __builder.OpenElement(196, "div");
            __builder.AddAttribute(197, "id", "canvas-hinge_rotated_inverse");
            __builder.OpenComponent<BECanvas>(198);
            __builder.AddAttribute(199, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(83L));
            __builder.AddAttribute(200, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(120L));
            __builder.AddComponentReferenceCapture(201, (__value) => {
                _canvas[27] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(202, "\n        ");
            __builder.OpenElement(203, "div");
            // Hydraulic pivot canvases take slots 28 to 31. The first two are 65-pixel squares for
            // the top and bottom parts.
            __builder.AddAttribute(204, "id", "canvas-hydraulic_pivot_1_top");
            __builder.OpenComponent<BECanvas>(205);
            __builder.AddAttribute(206, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(65L));
            __builder.AddAttribute(207, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(65L));
            __builder.AddComponentReferenceCapture(208, (__value) => {
                _canvas[28] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(209, "\n        ");
            __builder.OpenElement(210, "div");
            __builder.AddAttribute(211, "id", "canvas-hydraulic_pivot_1_bottom");
            __builder.OpenComponent<BECanvas>(212);
            __builder.AddAttribute(213, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(65L));
            __builder.AddAttribute(214, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(65L));
            __builder.AddComponentReferenceCapture(215, (__value) => {
                _canvas[29] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(216, "\n        ");
            __builder.OpenElement(217, "div");
            // The extra pivot canvas is the tall one at 100 by 206 and fills slot 30.
            __builder.AddAttribute(218, "id", "canvas-hydraulic_pivot_1_extra");
            __builder.OpenComponent<BECanvas>(219);
            __builder.AddAttribute(220, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(100L));
            __builder.AddAttribute(221, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(206L));
            __builder.AddComponentReferenceCapture(222, (__value) => {
                _canvas[30] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(223, "\n        ");
            __builder.OpenElement(224, "div");
            // The second pivot has only a bottom canvas, 122 by 75, in slot 31.
            __builder.AddAttribute(225, "id", "canvas-hydraulic_pivot_2_bottom");
            __builder.OpenComponent<BECanvas>(226);
            __builder.AddAttribute(227, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(122L));
            __builder.AddAttribute(228, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(75L));
            __builder.AddComponentReferenceCapture(229, (__value) => {
                _canvas[31] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(230, "\n        ");
            __builder.OpenElement(231, "div");
            // The perforation canvas is a 35-pixel square in slot 32.
            __builder.AddAttribute(232, "id", "canvas-perforation");
            __builder.OpenComponent<BECanvas>(233);
            __builder.AddAttribute(234, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(35L));
            __builder.AddAttribute(235, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(35L));
            __builder.AddComponentReferenceCapture(236, (__value) => {
                _canvas[32] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(237, "\n        ");
            __builder.OpenElement(238, "div");
            // The trolley canvases fill slots 33 to 35 in DOM order. The huatulco_1 canvas is the
            // wide one at 110 by 72, and the other two are 58 wide.
            __builder.AddAttribute(239, "id", "canvas-trolley_chetumal");
            __builder.OpenComponent<BECanvas>(240);
            __builder.AddAttribute(241, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(58L));
            __builder.AddAttribute(242, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(66L));
            __builder.AddComponentReferenceCapture(243, (__value) => {
                _canvas[33] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(244, "\n        ");
            __builder.OpenElement(245, "div");
            __builder.AddAttribute(246, "id", "canvas-trolley_huatulco_1");
            __builder.OpenComponent<BECanvas>(247);
            __builder.AddAttribute(248, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(110L));
            __builder.AddAttribute(249, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(72L));
            __builder.AddComponentReferenceCapture(250, (__value) => {
                _canvas[34] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(251, "\n        ");
            __builder.OpenElement(252, "div");
            __builder.AddAttribute(253, "id", "canvas-trolley_huatulco_2");
            __builder.OpenComponent<BECanvas>(254);
            __builder.AddAttribute(255, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(58L));
            __builder.AddAttribute(256, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(78L));
            __builder.AddComponentReferenceCapture(257, (__value) => {
                _canvas[35] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(258, "\n        ");
            __builder.OpenElement(259, "div");
            // The bar canvases take slots 37 to 53. Most share a thickness of 48, and their
            // lengths repeat the base sizes above. This horizontal regular bar is 516 long,
            // matching the regular width.
            __builder.AddAttribute(260, "id", "canvas-bar_regular_h");
            __builder.OpenComponent<BECanvas>(261);
            __builder.AddAttribute(262, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddAttribute(263, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(264, (__value) => {
                _canvas[37] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(265, "\n        ");
            __builder.OpenElement(266, "div");
            // The vertical regular bar is 48 by 1016, so its length matches the regular base
            // height. It goes into slot 38.
            __builder.AddAttribute(267, "id", "canvas-bar_regular_v");
            __builder.OpenComponent<BECanvas>(268);
            __builder.AddAttribute(269, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(270, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1016L));
            __builder.AddComponentReferenceCapture(271, (__value) => {
                _canvas[38] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(272, "\n        ");
            __builder.OpenElement(273, "div");
            // The horizontal small bar is 300 long, matching the small base width, and fills slot
            // 39.
            __builder.AddAttribute(274, "id", "canvas-bar_small_h");
            __builder.OpenComponent<BECanvas>(275);
            __builder.AddAttribute(276, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(277, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(278, (__value) => {
                _canvas[39] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(279, "\n        ");
            __builder.OpenElement(280, "div");
            // This element fills slot 40 with a 48 by 815 canvas. Its height equals the small base
            // canvas, not the 1016 of slot 38.
            __builder.AddAttribute(281, "id", "canvas-bar_regular_v");
            __builder.OpenComponent<BECanvas>(282);
            __builder.AddAttribute(283, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(284, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(815L));
            __builder.AddComponentReferenceCapture(285, (__value) => {
                _canvas[40] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(286, "\n        ");
            __builder.OpenElement(287, "div");
            // The l and r bars are 300 by 151, in slots 41 and 42. Apart from the slot, their only
            // difference is the id.
            __builder.AddAttribute(288, "id", "canvas-bar_regular_l");
            __builder.OpenComponent<BECanvas>(289);
            __builder.AddAttribute(290, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(291, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(151L));
            __builder.AddComponentReferenceCapture(292, (__value) => {
                _canvas[41] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(293, "\n        ");
            __builder.OpenElement(294, "div");
            __builder.AddAttribute(295, "id", "canvas-bar_regular_r");
            __builder.OpenComponent<BECanvas>(296);
            __builder.AddAttribute(297, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(300L));
            __builder.AddAttribute(298, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(151L));
            __builder.AddComponentReferenceCapture(299, (__value) => {
                _canvas[42] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(300, "\n        ");
            __builder.OpenElement(301, "div");
            // The small short bars use 615, the small_short base height, in slot 43, and 200, the
            // top strip height, in slot 44.
            __builder.AddAttribute(302, "id", "canvas-bar_small_short_v");
            __builder.OpenComponent<BECanvas>(303);
            __builder.AddAttribute(304, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(305, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(615L));
            __builder.AddComponentReferenceCapture(306, (__value) => {
                _canvas[43] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(307, "\n        ");
            __builder.OpenElement(308, "div");
            __builder.AddAttribute(309, "id", "canvas-bar_small_short_t");
            __builder.OpenComponent<BECanvas>(310);
            __builder.AddAttribute(311, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(312, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(200L));
            __builder.AddComponentReferenceCapture(313, (__value) => {
                _canvas[44] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(314, "\n        ");
            __builder.OpenElement(315, "div");
            __builder.AddAttribute(316, "id", "canvas-bar_regular_d");
            __builder.OpenComponent<BECanvas>(317);
            // 1032 is twice the 516 regular width, the same double width as the double top strip.
            // It goes into slot 45.
            __builder.AddAttribute(318, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1032L));
            __builder.AddAttribute(319, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(320, (__value) => {
                _canvas[45] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(321, "\n        ");
            __builder.OpenElement(322, "div");
            __builder.AddAttribute(323, "id", "canvas-bar_small_r_rotated");
            __builder.OpenComponent<BECanvas>(324);
            // The rotated small r bar is 48 by 831, in slot 46. Its length is not a swap of the
            // 300 by 151 r bar.
            __builder.AddAttribute(325, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(326, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(831L));
            __builder.AddComponentReferenceCapture(327, (__value) => {
                _canvas[46] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(328, "\n        ");
            __builder.OpenElement(329, "div");
            __builder.AddAttribute(330, "id", "canvas-bar_small_t_d");
            __builder.OpenComponent<BECanvas>(331);
            // The small top bars scale with the 300 small width: 600 for double in slot 47, 900
            // for triple in slot 48 and 1200 for quadruple in slot 49.
            __builder.AddAttribute(332, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(600L));
            __builder.AddAttribute(333, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(334, (__value) => {
                _canvas[47] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(335, "\n        ");
            __builder.OpenElement(336, "div");
            __builder.AddAttribute(337, "id", "canvas-bar_small_t_t");
            __builder.OpenComponent<BECanvas>(338);
            __builder.AddAttribute(339, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(900L));
            __builder.AddAttribute(340, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(341, (__value) => {
                _canvas[48] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(342, "\n        ");
            __builder.OpenElement(343, "div");
            __builder.AddAttribute(344, "id", "canvas-bar_small_t_q");
            __builder.OpenComponent<BECanvas>(345);
            __builder.AddAttribute(346, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1200L));
            __builder.AddAttribute(347, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(348, (__value) => {
                _canvas[49] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(349, "\n        ");
            __builder.OpenElement(350, "div");
            // The rotated double bars in slots 50 and 51 share the size 600 by 261 and differ only
            // in slot and id.
            __builder.AddAttribute(351, "id", "canvas-bar_small_l_rotated_double");
            __builder.OpenComponent<BECanvas>(352);
            __builder.AddAttribute(353, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(600L));
            __builder.AddAttribute(354, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(261L));
            __builder.AddComponentReferenceCapture(355, (__value) => {
                _canvas[50] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(356, "\n        ");
            __builder.OpenElement(357, "div");
            __builder.AddAttribute(358, "id", "canvas-bar_small_r_rotated_double");
            __builder.OpenComponent<BECanvas>(359);
            __builder.AddAttribute(360, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(600L));
            __builder.AddAttribute(361, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(261L));
            __builder.AddComponentReferenceCapture(362, (__value) => {
                _canvas[51] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(363, "\n        ");
            __builder.OpenElement(364, "div");
            // These rotated bars swap the dimensions of the unrotated ones: 516 by 48 becomes 48
            // by 516 in slot 52, and 48 by 1016 becomes 1016 by 48 in slot 53.
            __builder.AddAttribute(365, "id", "canvas-bar_regular_h_rotated");
            __builder.OpenComponent<BECanvas>(366);
            __builder.AddAttribute(367, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddAttribute(368, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(516L));
            __builder.AddComponentReferenceCapture(369, (__value) => {
                _canvas[52] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(370, "\n        ");
            __builder.OpenElement(371, "div");
            __builder.AddAttribute(372, "id", "canvas-bar_regular_v_rotated");
            __builder.OpenComponent<BECanvas>(373);
            __builder.AddAttribute(374, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(1016L));
            __builder.AddAttribute(375, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(48L));
            __builder.AddComponentReferenceCapture(376, (__value) => {
                _canvas[53] = (global::Blazor.Extensions.BECanvasComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            // Closes the hidden container opened before the first canvas, so every canvas above
            // stays inside it.
            __builder.CloseElement();

            // A null SystemModel together with a zero SystemModelId selects the list view. If
            // either one is set, for example SystemModelId 5 with a null model, the else branch
            // renders the detail form instead.
            if (SystemModel == null && SystemModelId == 0)
            {
                __builder.OpenElement(377, "div");
                // These are Bootstrap grid classes. The grid shows one card per row at md widths,
                // two at xl and three at xxl, with g-4 spacing between them.
                __builder.AddAttribute(378, "class", "row row-cols-md-1 row-cols-xl-2 row-cols-xxl-3 g-4");

                // With an empty _systemModels the grid div is still emitted but stays empty.
                foreach (var item in _systemModels)
                {
                    // The loop repeats the same sequence numbers on every pass. Because no key is
                    // set, Blazor matches containers between renders by their position in
                    // _systemModels, so reordering the list reuses the existing instances for
                    // different models.
                    __builder.OpenElement(379, "div");
                    __builder.AddAttribute(380, "class", "col d-flex justify-content-center");
                    __builder.OpenComponent<WebApp.Shared.Systems.SystemContainer>(381);
                    __builder.AddAttribute(382, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Support.Systems.SystemModelC>(item));
                    // Every container receives the same _canvas list instance. A slot filled by a
                    // capture above can therefore be read through any container's parameter,
                    // provided the container keeps using that same reference.
                    __builder.AddAttribute(383, "Canvas", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Blazor.Extensions.BECanvasComponent>>(_canvas));
                    // Each container reports through OnRenderCompleted. Because the callback is
                    // created with this as the receiver, handling it also re-renders this
                    // component, which recomputes Enable below.
                    __builder.AddAttribute(384, "RenderCompleted", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, OnRenderCompleted)));
                    // Forwards the container's pair of SaleConcept and model unchanged to this
                    // component's own ModelSelected callback, so a parent sees the selection
                    // directly.
                    __builder.AddAttribute(385, "ModelSelected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<(WebApp.Support.Enums.SaleConcept, Data.Support.Systems.SystemModelC)>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(WebApp.Support.Enums.SaleConcept, Data.Support.Systems.SystemModelC)>(this,
                        async i => await ModelSelected.InvokeAsync(i)
                    )));
                    // Enable is true only when _renderCompleted equals the number of models. For
                    // example, with 3 models and _renderCompleted at 2, all three cards get false.
                    // Once the count reaches 3, the next render passes true to every card
                    // together.
                    __builder.AddAttribute(386, "Enable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                        _renderCompleted == _systemModels.Count
                    ));
                    // InOrder is passed through unchanged to every container in both branches.
                    __builder.AddAttribute(387, "InOrder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                        InOrder
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }

                __builder.CloseElement();
            }
            else
            {
                // In the detail branch the containers are not wrapped in grid columns. Each model
                // in _systemModels gets a bare SystemContainer.
                foreach (var item in _systemModels)
                {
                    __builder.OpenComponent<WebApp.Shared.Systems.SystemContainer>(388);
                    __builder.AddAttribute(389, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Support.Systems.SystemModelC>(item));
                    __builder.AddAttribute(390, "Canvas", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Blazor.Extensions.BECanvasComponent>>(_canvas));
                    // ShowCard is fixed at false here, while the list branch leaves it unset and
                    // so at the container's own default.
                    __builder.AddAttribute(391, "ShowCard", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    // The measurement inputs differ in value type. Labels map an int key to a
                    // nullable float, so a key can be present with no value, while the string list
                    // maps the same kind of key to text.
                    __builder.AddAttribute(392, "LabelSystemsMeasure", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Int32, System.Nullable<System.Single>>>>(
                        LabelSystemsMeasure
                    ));
                    __builder.AddAttribute(393, "StringSystemsMeasure", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(
                        StringSystemsMeasure
                    ));
                    // FinishedMeasure and ShowGuide are passed straight from this component's
                    // parameters. A change in either one reaches the container on the next render
                    // of this component.
                    __builder.AddAttribute(394, "FinishedMeasure", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                        FinishedMeasure
                    ));
                    __builder.AddAttribute(395, "ShowGuide", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                        ShowGuide
                    ));
                    __builder.AddAttribute(396, "InOrder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                        InOrder
                    ));
                    // Completion is reported through the same OnRenderCompleted handler in both
                    // branches, so _renderCompleted is fed by whichever branch is showing.
                    __builder.AddAttribute(397, "RenderCompleted", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, OnRenderCompleted)));
                    // Forwards the container's image bytes unchanged to this component's
                    // SystemModelImage callback. The array is passed as the same reference.
                    __builder.AddAttribute(398, "SystemModelImage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<byte[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte[]>(this,
                        async i => await SystemModelImage.InvokeAsync(i)
                    )));
                    // Each capture overwrites _systemContainer. With more than one model in
                    // _systemModels, the field ends up referring to only one of the containers, so
                    // code that uses it should expect a single model in this branch.
                    __builder.AddComponentReferenceCapture(399, (__value) => {
                        _systemContainer = (WebApp.Shared.Systems.SystemContainer)__value;
                    }
                    );
                    __builder.CloseComponent();
                }
            }
        }
    }
}
