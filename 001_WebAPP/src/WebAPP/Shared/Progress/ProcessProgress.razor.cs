/*
 * Renders a horizontal step indicator for an order's processes. OnInitialized picks the step
 * sequence from the concrete model type, marks each step by its position relative to
 * CurrentProcess and precomputes percentage widths. BuildRenderTree then draws a track whose inner
 * fill shows progress, followed by a list item per step whose CSS class comes from CssSelector.
 */
using Data.Views;
using Data.Views.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using static WebApp.Support.Extensions.Extensions;
using ProcessOrder = WebApp.Support.Enums.ProcessOrder;

namespace WebApp.Shared.Progress
{
    public class ProcessProgress : ComponentBase
    {
        [Inject] public ILocalizer Localizer { get; set; } = null!;

        private List<ProcessProgressModel> _processes = null!;

        private float _lineWidth;

        private float _itemWidth;

        private float _percent;

        [Parameter, EditorRequired] public IOrderDetailsView Model { get; set; } = null!;

        [Parameter, EditorRequired] public ProcessOrder? CurrentProcess { get; set; } = null!;

        protected override void OnInitialized()
        {
            // Glass-sheet orders use the parameterless GetProcessList from the statically imported
            // extensions instead of a method on the model; any other view type throws.
            IEnumerable<ProcessOrder> orders = Model switch
            {
                OrderCutToSizeDetailsView cts => cts.GetProcessList(),
                OrderGlassSheetDetailsView => GetProcessList(),
                OrderMeasureDetailsView measure => measure.GetProcessList(),
                _ => throw new ArgumentOutOfRangeException(nameof(Model), Model, null)
            };

            _processes = orders
                .Select(i => new ProcessProgressModel
                {
                    Process = i,
                    Status = ProcessStatus.Idle
                })
                .ToList();

            // A null CurrentProcess or one absent from the list gives -1, so no step matches below
            // and every step stays Idle.
            var currentIndex = _processes.FindIndex(i => i.Process == CurrentProcess);

            // Steps before the current one become Success, the current one Current, and later ones
            // Idle.
            _processes
                .Select((item, index) => new
                {
                    Item = item,
                    Index = index
                })
                .ToList()
                .ForEach(i => i.Item.Status = i.Index < currentIndex
                    ? ProcessStatus.Success
                    : i.Index == currentIndex
                        ? ProcessStatus.Current
                        : ProcessStatus.Idle);

            // When the current step is the final one, it is shown as finished rather than in
            // progress.
            if (currentIndex == _processes.Count - 1)
            {
                _processes.Last().Status = ProcessStatus.Success;
            }

            _itemWidth = 100 / (float)_processes.Count;
            _lineWidth = 100 - _itemWidth;
            // Fill is the fraction of gaps passed between steps. With 4 steps and current index 2:
            // 100 / 3 * 2 ≈ 66.67. One step or index 0 or -1 gives 0.
            _percent = _processes.Count > 1 && currentIndex > 0
                ? 100 / ((float)_processes.Count - 1) * currentIndex
                : 0;
        }

        /// <summary>
        /// Maps a step's status to a class suffix with a leading space so it can be appended
        /// directly to "step".
        /// </summary>
        private static string CssSelector(ProcessProgressModel value) => value.Status switch
        {
            ProcessStatus.Current => " current",
            ProcessStatus.Disabled => " disabled",
            ProcessStatus.Idle => string.Empty,
            ProcessStatus.Success => " success",
            _ => throw new ArgumentOutOfRangeException(nameof(value.Status), value.Status, null)
        };

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "progress-wrapper");
            __builder.AddAttribute(2, "b-zfoambu1d7");
            __builder.OpenElement(3, "div");
            // Invariant formatting keeps the decimal point a dot whatever the culture, so the CSS
            // width stays valid.
            __builder.AddAttribute(4, "style", (string)FormattableString.Invariant($"width: {_lineWidth}%;"));
            __builder.AddAttribute(5, "b-zfoambu1d7");
            __builder.OpenElement(6, "div");
            // This width is relative to the enclosing track, not to the wrapper.
            __builder.AddAttribute(7, "style", (string)FormattableString.Invariant($"width: {_percent}%;"));
            __builder.AddAttribute(8, "b-zfoambu1d7");
            __builder.CloseElement();
            __builder.CloseElement();
            if (_processes != null)
            {
                __builder.OpenElement(9, "ul");
                __builder.AddAttribute(10, "b-zfoambu1d7");
                foreach (ProcessProgressModel item in _processes)
                {
                    __builder.OpenElement(11, "li");
                    __builder.AddAttribute(12, "class", "step" + CssSelector(item));
                    __builder.AddAttribute(13, "style", (string)FormattableString.Invariant($"width: {_itemWidth}%;"));
                    __builder.AddAttribute(14, "b-zfoambu1d7");
                    __builder.AddContent(15, item.Process.ToString(Localizer, true));
                    __builder.CloseElement();
                }

                __builder.CloseElement();
            }

            __builder.CloseElement();
        }

        private class ProcessProgressModel
        {
            public ProcessOrder Process { get; init; }

            public ProcessStatus Status { get; set; }
        }
    }
}
