/*
 * Two helpers each open a Havit Bootstrap input component. The component's generic value type
 * comes from the value the caller binds. Each helper passes label, options, value, change callback
 * and value expression as attributes, then closes the component. Every attribute uses the sequence
 * number the caller hands in, so the render tree's positions stay the same from one render to the
 * next.
 */
using System.Linq.Expressions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace __Blazor.WebApp.Components.Statement.Tabs.IncomeStatementDate;

/// <summary>
/// The generic-input helpers IncomeStatementDate's compiled markup calls, as the Razor compiler
/// writes them beside a component whose input type is inferred from its bound value.
/// </summary>
internal static class TypeInference
{
    /// <summary>
    /// TValue is fixed by the value argument; valueChanged and valueExpression must share it, which
    /// is how the number input gets its type.
    /// </summary>
    public static void CreateHxInputNumber_0<TValue>(RenderTreeBuilder builder, int seq, int s0, string label, int s1, bool? allowDecimals,
        int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression)
    {
        builder.OpenComponent<HxInputNumber<TValue>>(seq);
        builder.AddAttribute(s0, "Label", label);
        builder.AddAttribute(s1, "AllowDecimals", allowDecimals);
        builder.AddAttribute(s2, "Value", value);
        builder.AddAttribute(s3, "ValueChanged", valueChanged);
        // ValueExpression tells the input which field it edits, so validation messages can be tied
        // to that field.
        builder.AddAttribute(s4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    public static void CreateHxInputDate_1<TValue>(RenderTreeBuilder builder, int seq, int s0, string label, int s1, string allowDecimals,
        int s2, bool? showPredefinedDates, int s3, TValue value, int s4, EventCallback<TValue> valueChanged, int s5, Expression<Func<TValue>> valueExpression)
    {
        builder.OpenComponent<HxInputDate<TValue>>(seq);
        builder.AddAttribute(s0, "Label", label);
        builder.AddAttribute(s1, "AllowDecimals", allowDecimals);
        builder.AddAttribute(s2, "ShowPredefinedDates", showPredefinedDates);
        builder.AddAttribute(s3, "Value", value);
        builder.AddAttribute(s4, "ValueChanged", valueChanged);
        builder.AddAttribute(s5, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }
}
