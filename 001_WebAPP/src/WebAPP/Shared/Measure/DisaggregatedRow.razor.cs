/*
 * Renders a Blazor row of three ComplexInput components: a localized quantity field, then two
 * label/value pairs supplied by the parent. The outer div's class is "row" plus any extra CSS
 * class. Column classes stack each field full width on small screens and split them 2/5/5 from the
 * sm breakpoint up.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using WebApp.Localization.Di;
using WebApp.Shared.Controls;

namespace WebApp.Shared.Measure;

public class DisaggregatedRow : ComponentBase
{
    [Inject]
    public ILocalizer Localizer { get; set; } = null!;

    [Parameter, EditorRequired]
    public int Quantity { get; set; } = 0;

    [Parameter, EditorRequired]
    public string FirstLabel { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public string FirstValue { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public string SecondLabel { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public string SecondValue { get; set; } = string.Empty;

    [Parameter]
    public string? ContainerCssClass { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A null or whitespace ContainerCssClass adds no separating space, so "mt-2" gives "row
        // mt-2" while null gives "row".
        string rowClass = "row" + (string.IsNullOrWhiteSpace(ContainerCssClass) ? null : " ") + ContainerCssClass;
        // Looks the label up by key in the form localizer; the cast relies on LocalizedString
        // converting to its text.
        string quantityLabel = (string)((IStringLocalizer)Localizer.Form)["Label_Quantity"];

        // Sequence numbers are fixed per source position so render diffing can match frames across
        // renders; keep them unique and increasing.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", rowClass);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-12 col-sm-2 mb-3 mb-sm-0");
        builder.OpenComponent<ComplexInput>(4);
        builder.AddAttribute(5, "Label", quantityLabel);
        // The quantity is passed as text, so 0 shows "0".
        builder.AddAttribute(6, "Value", Quantity.ToString());
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(7, "\n    ");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "col-12 col-sm-5 mb-3 mb-sm-0");
        builder.OpenComponent<ComplexInput>(10);
        builder.AddAttribute(11, "Label", FirstLabel);
        builder.AddAttribute(12, "Value", FirstValue);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(13, "\n    ");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-12 col-sm-5");
        builder.OpenComponent<ComplexInput>(16);
        builder.AddAttribute(17, "Label", SecondLabel);
        builder.AddAttribute(18, "Value", SecondValue);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}
