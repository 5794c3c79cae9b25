// Stands in for the Havit input base: label, input group, two-way Value binding and EditContext validation.
using System.Collections;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    /// <summary>A form (HxFilterForm) that collects chips from its inputs.</summary>
    internal interface IChipHost
    {
        void Register(IChipSource source);
        void Unregister(IChipSource source);
    }

    internal interface IChipSource
    {
        ChipItem? GetChip();
    }

    public abstract class HxInputBase<TValue> : ComponentBase, IChipSource, IDisposable
    {
        [CascadingParameter] public EditContext? CascadedEditContext { get; set; }
        [CascadingParameter] internal IChipHost? ChipHost { get; set; }

        [Parameter] public TValue Value { get; set; } = default!;
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }
        [Parameter] public string? Label { get; set; }
        [Parameter] public bool? Enabled { get; set; }
        [Parameter] public string? CssClass { get; set; }
        [Parameter] public string? InputCssClass { get; set; }
        [Parameter] public string? Placeholder { get; set; }
        [Parameter] public string? InputGroupStartText { get; set; }
        [Parameter] public RenderFragment? InputGroupStartTemplate { get; set; }
        [Parameter] public InputSize? InputSize { get; set; }
        [Parameter] public ValidationMessageMode? ValidationMessageMode { get; set; }
        /// <summary>How the value shows as a chip of an HxFilterForm.</summary>
        [Parameter] public RenderFragment? ChipTemplate { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object>? AdditionalAttributes { get; set; }

        protected readonly string InputId = "hx" + Guid.NewGuid().ToString("N")[..8];
        private EditContext? _editContext;
        private ValidationMessageStore? _parsingErrors;
        private FieldIdentifier? _field;
        private IChipHost? _chipHost;

        /// <summary>
        /// A null Enabled counts as enabled, and this stub does not look at any enclosing form
        /// state, whereas Havit's inputs also take their enabled state from a cascading
        /// HxFormState.
        /// </summary>
        protected bool IsEnabled => Enabled ?? true;
        protected string InputClasses(string baseClass) =>
            Css.Join(baseClass, InputSize.Suffix(baseClass == "form-select" ? "form-select" : "form-control"), Messages.Any() ? "is-invalid" : null, InputCssClass, AdditionalAttributes.Class());

        private IEnumerable<string> Messages => _editContext != null && _field != null
            ? _editContext.GetValidationMessages(_field.Value) : Enumerable.Empty<string>();

        protected override void OnParametersSet()
        {
            if (ValueExpression != null) _field = FieldIdentifier.Create(ValueExpression);
            if (!ReferenceEquals(CascadedEditContext, _editContext))
            {
                if (_editContext != null) _editContext.OnValidationStateChanged -= ValidationStateChanged;
                _editContext = CascadedEditContext;
                _parsingErrors = _editContext == null ? null : new ValidationMessageStore(_editContext);
                if (_editContext != null) _editContext.OnValidationStateChanged += ValidationStateChanged;
            }
            if (_chipHost == null && ChipHost != null && ChipTemplate != null)
            {
                _chipHost = ChipHost;
                _chipHost.Register(this);
            }
        }

        private void ValidationStateChanged(object? sender, ValidationStateChangedEventArgs e) => InvokeAsync(StateHasChanged);

        /// <summary>Takes a new value: binds it back and lets the EditContext validate the field.</summary>
        protected async Task SetValueAsync(TValue value)
        {
            if (_field != null) _parsingErrors?.Clear(_field.Value);
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (_field != null) _editContext?.NotifyFieldChanged(_field.Value);
        }

        /// <summary>Reports text that could not be read as a value.</summary>
        protected void SetParsingError(string message)
        {
            if (_field == null || _parsingErrors == null) return;
            _parsingErrors.Clear(_field.Value);
            _parsingErrors.Add(_field.Value, message);
            _editContext!.NotifyValidationStateChanged();
        }

        protected string DisplayName => Label ?? _field?.FieldName ?? "value";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CssClass);
            if (!string.IsNullOrEmpty(Label) && !LabelAfterInput)
            {
                builder.OpenElement(2, "label");
                builder.AddAttribute(3, "class", "form-label");
                builder.AddAttribute(4, "for", InputId);
                builder.AddContent(5, Label);
                builder.CloseElement();
            }
            var grouped = InputGroupStartText != null || InputGroupStartTemplate != null;
            if (grouped)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", Css.Join("input-group", InputSize.Suffix("input-group")));
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "input-group-text");
                builder.AddContent(10, InputGroupStartText);
                builder.AddContent(11, InputGroupStartTemplate);
                builder.CloseElement();
            }
            builder.OpenRegion(12);
            BuildInput(builder);
            builder.CloseRegion();
            if (grouped) builder.CloseElement();
            if ((ValidationMessageMode ?? HxInputBase.Defaults.ValidationMessageMode) != Bootstrap.ValidationMessageMode.None)
            {
                foreach (var message in Messages)
                {
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "invalid-feedback d-block");
                    builder.AddContent(15, message);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        protected virtual bool LabelAfterInput => false;

        /// <summary>Renders the input element(s) itself.</summary>
        protected abstract void BuildInput(RenderTreeBuilder builder);

        /// <summary>Renders a plain &lt;input&gt; showing text and taking text on change.</summary>
        protected void BuildTextInput(RenderTreeBuilder builder, string type, string? text, Func<string?, Task> changed, string? inputMode = null)
        {
            builder.OpenElement(0, "input");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "type", type);
            builder.AddAttribute(3, "id", InputId);
            builder.AddAttribute(4, "class", InputClasses("form-control"));
            builder.AddAttribute(5, "placeholder", Placeholder);
            builder.AddAttribute(6, "disabled", !IsEnabled);
            builder.AddAttribute(7, "inputmode", inputMode);
            builder.AddAttribute(8, "value", text);
            builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => changed(e.Value?.ToString())));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }

        ChipItem? IChipSource.GetChip()
        {
            if (ChipTemplate == null || IsEmpty(Value)) return null;
            return new ChipItem { ChipTemplate = ChipTemplate, Remove = ResetModelValue };
        }

        protected virtual bool IsEmpty(TValue value) => value == null || (value is IEnumerable list && value is not string && !list.Cast<object>().Any());

        /// <summary>Puts the default value into the model member that ValueExpression names.</summary>
        private void ResetModelValue()
        {
            if (_field == null) return;
            // A list becomes an empty list rather than null.
            var empty = typeof(TValue) != typeof(string) && typeof(IEnumerable).IsAssignableFrom(typeof(TValue)) && typeof(TValue).GetConstructor(Type.EmptyTypes) != null
                ? (TValue)Activator.CreateInstance(typeof(TValue))! : default!;
            var model = _field.Value.Model;
            var type = model.GetType();
            var property = type.GetProperty(_field.Value.FieldName);
            if (property != null) property.SetValue(model, empty);
            else type.GetField(_field.Value.FieldName)?.SetValue(model, empty);
            Value = empty;
        }

        public virtual void Dispose()
        {
            if (_editContext != null) _editContext.OnValidationStateChanged -= ValidationStateChanged;
            _chipHost?.Unregister(this);
        }
    }
}
