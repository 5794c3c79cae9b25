// Stands in for the Havit select, multi-select, date-range and file inputs.
using System.Globalization;
using Havit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    /// <summary>Picks one item of Data; the value is ValueSelector(item), or the item itself.</summary>
    public class HxSelect<TValue, TItem> : HxInputBase<TValue>
    {
        [Parameter] public IEnumerable<TItem>? Data { get; set; }
        [Parameter] public Func<TItem, string>? TextSelector { get; set; }
        [Parameter] public Func<TItem, TValue>? ValueSelector { get; set; }
        /// <summary>Offers an empty choice (NullText); by default when TValue can be null.</summary>
        [Parameter] public bool? Nullable { get; set; }
        [Parameter] public string? NullText { get; set; }
        /// <summary>Shown while Data is null.</summary>
        [Parameter] public string? NullDataText { get; set; }
        [Parameter] public bool AutoSort { get; set; } = true;

        private List<TItem> _items = new();

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // Items are sorted by their display text only; the library's HxSelect also takes a
            // SortKeySelector for the sort order, which this stub does not have.
            _items = Data == null ? new() : AutoSort ? Data.OrderBy(Text).ToList() : Data.ToList();
        }

        private string Text(TItem item) => TextSelector != null ? TextSelector(item) ?? "" : item?.ToString() ?? "";
        private TValue ValueOf(TItem item) => ValueSelector != null ? ValueSelector(item) : item is TValue v ? v : default!;
        private bool IsNullable => Nullable ?? (default(TValue) == null);

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            var selected = _items.FindIndex(i => EqualityComparer<TValue>.Default.Equals(ValueOf(i), Value));
            builder.OpenElement(0, "select");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "id", InputId);
            builder.AddAttribute(3, "class", InputClasses("form-select"));
            builder.AddAttribute(4, "disabled", !IsEnabled || Data == null);
            builder.AddAttribute(5, "value", selected.ToString(CultureInfo.InvariantCulture));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => PickAsync(e.Value?.ToString())));
            builder.SetUpdatesAttributeName("value");
            if (Data == null)
            {
                builder.OpenElement(7, "option");
                builder.AddAttribute(8, "value", "-1");
                builder.AddContent(9, NullDataText);
                builder.CloseElement();
            }
            else if (IsNullable || selected < 0)
            {
                builder.OpenElement(10, "option");
                builder.AddAttribute(11, "value", "-1");
                builder.AddContent(12, NullText);
                builder.CloseElement();
            }
            for (var i = 0; i < _items.Count; i++)
            {
                builder.OpenElement(13, "option");
                builder.AddAttribute(14, "value", i.ToString(CultureInfo.InvariantCulture));
                builder.AddAttribute(15, "selected", i == selected);
                builder.AddContent(16, Text(_items[i]));
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private Task PickAsync(string? index)
        {
            var i = int.TryParse(index, out var n) ? n : -1;
            return SetValueAsync(i >= 0 && i < _items.Count ? ValueOf(_items[i]) : default!);
        }
    }

    /// <summary>Picks any number of items of Data as a list of their values.</summary>
    public class HxMultiSelect<TValue, TItem> : HxInputBase<List<TValue>>
    {
        [Parameter] public IEnumerable<TItem>? Data { get; set; }
        [Parameter] public Func<TItem, string>? TextSelector { get; set; }
        [Parameter] public Func<TItem, TValue>? ValueSelector { get; set; }
        /// <summary>Shown when nothing is picked.</summary>
        [Parameter] public string? EmptyText { get; set; }
        [Parameter] public string? NullDataText { get; set; }
        [Parameter] public bool AutoSort { get; set; } = true;

        private bool _open;

        private string Text(TItem item) => TextSelector != null ? TextSelector(item) ?? "" : item?.ToString() ?? "";
        private TValue ValueOf(TItem item) => ValueSelector != null ? ValueSelector(item) : item is TValue v ? v : default!;
        private bool IsPicked(TItem item) => Value?.Contains(ValueOf(item)) == true;

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            var items = Data == null ? new List<TItem>() : AutoSort ? Data.OrderBy(Text).ToList() : Data.ToList();
            var picked = items.Where(IsPicked).Select(Text).ToList();
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dropdown");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "id", InputId);
            builder.AddAttribute(5, "class", InputClasses("form-select text-start"));
            builder.AddAttribute(6, "disabled", !IsEnabled || Data == null);
            // The list opens and closes only when this button is clicked, tracked in _open, so
            // ticking items or clicking elsewhere leaves it open; the library's multi-select sits
            // in a Bootstrap dropdown that also closes on an outside click.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => _open = !_open));
            builder.AddContent(8, Data == null ? NullDataText : picked.Count == 0 ? EmptyText : string.Join(", ", picked));
            builder.CloseElement();
            builder.OpenElement(9, "ul");
            builder.AddAttribute(10, "class", Css.Join("dropdown-menu w-100", _open ? "show" : null));
            foreach (var item in items)
            {
                builder.OpenElement(11, "li");
                builder.AddAttribute(12, "class", "dropdown-item");
                builder.OpenElement(13, "label");
                builder.AddAttribute(14, "class", "form-check");
                builder.OpenElement(15, "input");
                builder.AddAttribute(16, "type", "checkbox");
                builder.AddAttribute(17, "class", "form-check-input");
                builder.AddAttribute(18, "checked", IsPicked(item));
                builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ToggleAsync(item)));
                builder.SetUpdatesAttributeName("checked");
                builder.CloseElement();
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "form-check-label");
                builder.AddContent(22, Text(item));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private Task ToggleAsync(TItem item)
        {
            var value = ValueOf(item);
            var list = Value?.ToList() ?? new List<TValue>();
            if (!list.Remove(value)) list.Add(value);
            return SetValueAsync(list);
        }
    }

    public class HxInputDateRange : HxInputBase<DateTimeRange>
    {
        public static InputDateRangeSettings Defaults { get; } = new();

        [Parameter] public IEnumerable<InputDateRangePredefinedRangesItem>? PredefinedDateRanges { get; set; }
        [Parameter] public DateTime? MaxDate { get; set; }
        [Parameter] public Func<CalendarDateCustomizationRequest, CalendarDateCustomizationResult>? CalendarDateCustomizationProvider { get; set; }
        [Parameter] public bool? ShowClearButton { get; set; }

        protected override bool IsEmpty(DateTimeRange value) => value.StartDate == null && value.EndDate == null;

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-group");
            BuildDate(builder, 2, Value.StartDate, d => Value with { StartDate = d } );
            BuildDate(builder, 3, Value.EndDate, d => Value with { EndDate = d });
            if (ShowClearButton ?? Defaults.ShowClearButton)
                BuildButton(builder, 4, "×", default);
            foreach (var range in PredefinedDateRanges ?? Enumerable.Empty<InputDateRangePredefinedRangesItem>())
                BuildButton(builder, 5, range.Label, range.DateRange);
            builder.CloseElement();
        }

        private void BuildDate(RenderTreeBuilder builder, int seq, DateTime? date, Func<DateTime?, DateTimeRange> with)
        {
            builder.OpenRegion(seq);
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "date");
            builder.AddAttribute(2, "class", InputClasses("form-control"));
            builder.AddAttribute(3, "disabled", !IsEnabled);
            builder.AddAttribute(4, "max", MaxDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(5, "value", date?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => PickAsync(e.Value?.ToString(), with)));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildButton(RenderTreeBuilder builder, int seq, string text, DateTimeRange range)
        {
            builder.OpenRegion(seq);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", "btn btn-outline-secondary");
            builder.AddAttribute(3, "disabled", !IsEnabled);
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create(this, () => SetValueAsync(range)));
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>A day past MaxDate or one the customization provider disables is refused.</summary>
        private async Task PickAsync(string? text, Func<DateTime?, DateTimeRange> with)
        {
            // Text that does not parse becomes null and clears that end of the range; the
            // library's date-range input reports a parsing error for unreadable text instead.
            DateTime? date = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
            // The provider is asked only after a day has been entered, and only its Enabled flag
            // is read; the library shows a calendar dropdown that uses the provider up front to
            // disable days and to apply their CssClass.
            if (date != null && (date > MaxDate || CalendarDateCustomizationProvider?.Invoke(new CalendarDateCustomizationRequest { Date = date.Value })?.Enabled == false))
            {
                SetParsingError($"{date:d} cannot be picked.");
                return;
            }
            await SetValueAsync(with(date));
        }
    }

    /// <summary>A labelled file input that hands the picked files to OnChange.</summary>
    public class HxInputFile : ComponentBase
    {
        [Parameter] public string? Label { get; set; }
        [Parameter] public string? Accept { get; set; }
        [Parameter] public EventCallback<InputFileChangeEventArgs> OnChange { get; set; }

        private readonly string _id = "hx" + Guid.NewGuid().ToString("N")[..8];

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            if (Label != null)
            {
                builder.OpenElement(1, "label");
                builder.AddAttribute(2, "class", "form-label");
                builder.AddAttribute(3, "for", _id);
                builder.AddContent(4, Label);
                builder.CloseElement();
            }
            // Renders Blazor's own InputFile and passes the picked files straight to OnChange, so
            // nothing is uploaded; the library's HxInputFile can also upload the files to a URL
            // and report progress.
            builder.OpenComponent<InputFile>(5);
            builder.AddAttribute(6, "id", _id);
            builder.AddAttribute(7, "class", "form-control");
            builder.AddAttribute(8, "accept", Accept);
            builder.AddAttribute(10, "OnChange", OnChange);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
