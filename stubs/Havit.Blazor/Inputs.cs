// Stands in for the Havit text, number, date and checkbox inputs.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public class HxInputText : HxInputBase<string>
    {
        [Parameter] public InputType Type { get; set; } = InputType.Text;

        /// <summary>
        /// Every Type other than Password is rendered as type "text" in this stub, whereas the
        /// Havit input writes the chosen type, such as email, into the element.
        /// </summary>
        protected override void BuildInput(RenderTreeBuilder builder)
            => BuildTextInput(builder, Type == InputType.Password ? "password" : "text", Value, text => SetValueAsync(text ?? ""));
    }

    public class HxInputTextArea : HxInputBase<string>
    {
        protected override void BuildInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "textarea");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "id", InputId);
            builder.AddAttribute(3, "class", InputClasses("form-control"));
            builder.AddAttribute(4, "disabled", !IsEnabled);
            builder.AddAttribute(5, "value", Value);
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetValueAsync(e.Value?.ToString() ?? "")));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }
    }

    /// <summary>A number input (int, float, decimal..., nullable or not); text that is no number is a validation error.</summary>
    public class HxInputNumber<TValue> : HxInputBase<TValue>
    {
        [Parameter] public bool? ReadOnly { get; set; }
        /// <summary>Without decimals a fraction is rounded away.</summary>
        [Parameter] public bool? AllowDecimals { get; set; }

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            if (ReadOnly == true) (AdditionalAttributes ??= new())["readonly"] = true;
            var text = Convert.ToString(Value, CultureInfo.InvariantCulture);
            BuildTextInput(builder, "text", text, ParseAsync, AllowDecimals == false ? "numeric" : "decimal");
        }

        private async Task ParseAsync(string? text)
        {
            text = text?.Trim().Replace(',', '.');
            if (AllowDecimals == false && decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                text = Math.Round(number).ToString(CultureInfo.InvariantCulture);
            if (BindConverter.TryConvertTo<TValue>(text, CultureInfo.InvariantCulture, out var value))
                await SetValueAsync(value);
            else
                SetParsingError($"The {DisplayName} field must be a number.");
        }
    }

    /// <summary>A date input for DateTime or DateTime?.</summary>
    public class HxInputDate<TValue> : HxInputBase<TValue>
    {
        /// <summary>
        /// This stub accepts ShowClearButton, ShowPredefinedDates and ShowCalendarButtons but
        /// ignores them, and it renders a plain browser date input instead of the calendar dropdown
        /// that the Havit date input shows.
        /// </summary>
        [Parameter] public bool ShowClearButton { get; set; } = true;
        [Parameter] public bool ShowPredefinedDates { get; set; } = true;
        [Parameter] public bool ShowCalendarButtons { get; set; } = true;
        [Parameter] public bool AllowClear { get; set; } = true;
        [Parameter] public bool Autocomplete { get; set; }

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            var text = Value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null;
            if (!Autocomplete) (AdditionalAttributes ??= new())["autocomplete"] = "off";
            BuildTextInput(builder, "date", text, ParseAsync);
        }

        private async Task ParseAsync(string? text)
        {
            if (string.IsNullOrEmpty(text) && !AllowClear) return;
            if (BindConverter.TryConvertTo<TValue>(text, CultureInfo.InvariantCulture, out var value))
                await SetValueAsync(value);
            else
                SetParsingError($"The {DisplayName} field must be a date.");
        }
    }

    public class HxCheckbox : HxInputBase<bool>
    {
        [Parameter] public string? Text { get; set; }

        protected virtual string CheckCssClass => "form-check";

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CheckCssClass);
            builder.OpenElement(2, "input");
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.AddAttribute(4, "type", "checkbox");
            builder.AddAttribute(5, "id", InputId);
            builder.AddAttribute(6, "class", InputClasses("form-check-input"));
            builder.AddAttribute(7, "disabled", !IsEnabled);
            builder.AddAttribute(8, "checked", Value);
            builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetValueAsync(e.Value is bool b ? b : bool.TryParse(e.Value?.ToString(), out var v) && v)));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            if (Text != null)
            {
                builder.OpenElement(10, "label");
                builder.AddAttribute(11, "class", "form-check-label");
                builder.AddAttribute(12, "for", InputId);
                builder.AddContent(13, Text);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class HxSwitch : HxCheckbox
    {
        [Parameter] public string? Hint { get; set; }
        /// <summary>Puts the switch after its text.</summary>
        [Parameter] public bool Reverse { get; set; }

        protected override string CheckCssClass => Css.Join("form-check form-switch", Reverse ? "form-check-reverse" : null);

        protected override void BuildInput(RenderTreeBuilder builder)
        {
            base.BuildInput(builder);
            if (Hint != null)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "form-text");
                builder.AddContent(22, Hint);
                builder.CloseElement();
            }
        }
    }
}
