/*
 * Renders a modal footer with an optional help button, a cancel button and an optional submit
 * button, all disabled while ShouldCall is false. The caller supplies the form id and both button
 * captions. IsEditable decides whether the submit button appears, so a read-only view shows only
 * cancel. Clicks are forwarded to the HelpButtonClicked and CancelButtonClicked callbacks.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Localization.Di;
using WebApp.Support;
using WebApp.Support.Enums;

namespace WebApp.Shared.ModalTemplates;

public class QuickViewModalFooter : ComponentBase
{
    [Inject]
    public ILocalizer Localizer { get; set; } = null!;

    [Parameter]
    [EditorRequired]
    public bool ShouldCall { get; set; }

    [Parameter]
    [EditorRequired]
    public string FormId { get; set; } = string.Empty;

    [Parameter]
    [EditorRequired]
    public bool IsEditable { get; set; }

    [Parameter]
    [EditorRequired]
    public string SubmitButtonText { get; set; } = string.Empty;


    [Parameter]
    [EditorRequired]
    public string CancelButtonText { get; set; } = string.Empty;

    [Parameter]
    public bool HasHelp { get; set; } = false;


    [Parameter]
    [EditorRequired]
    public EventCallback CancelButtonClicked { get; set; }

    [Parameter]
    public EventCallback HelpButtonClicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex w-100 justify-content-between");
        __builder.OpenElement(2, "div");

        if (HasHelp)
        {
            __builder.OpenComponent<HxButton>(3);
            __builder.AddAttribute(4, "Settings", Constants.ButtonSettingsMap[ButtonType.Help]);
            __builder.AddAttribute(5, "Tooltip", (string)Localizer.Shared["ButtonHelp_Tooltip"]);
            __builder.AddAttribute(6, "Enabled", (bool?)ShouldCall);
            // Besides Enabled, the handler checks ShouldCall again when the click is processed, so
            // a click handled after ShouldCall turned false never reaches HelpButtonClicked.
            __builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { if (ShouldCall) { await HelpButtonClicked.InvokeAsync(); } }));
            __builder.CloseComponent();
        }

        __builder.CloseElement();

        __builder.AddMarkupContent(8, "\n    ");

        // Cancel and submit share one right-aligned flex group with a gap, with cancel first. When
        // IsEditable is false, the group holds cancel alone.
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "d-flex justify-content-end gap-2");
        __builder.OpenComponent<HxButton>(11);
        __builder.AddAttribute(12, "Settings", Constants.ButtonSettingsMap[ButtonType.Cancel]);
        __builder.AddAttribute(13, "Text", CancelButtonText);
        __builder.AddAttribute(14, "Enabled", (bool?)ShouldCall);
        // The same ShouldCall recheck as on the help button guards CancelButtonClicked, so a
        // disabled footer cannot close or cancel the modal.
        __builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { if (ShouldCall) { await CancelButtonClicked.InvokeAsync(); } }));
        __builder.CloseComponent();

        if (IsEditable)
        {
            __builder.OpenComponent<HxSubmit>(16);
            __builder.AddAttribute(17, "Settings", Constants.ButtonSettingsMap[ButtonType.Submit]);
            __builder.AddAttribute(18, "Text", SubmitButtonText);
            // FormId ties this button to the form with that id elsewhere on the page, which lets
            // it submit a form it is not nested inside.
            __builder.AddAttribute(19, "FormId", FormId);
            __builder.AddAttribute(20, "Enabled", (bool?)ShouldCall);
            __builder.CloseComponent();
        }

        __builder.CloseElement();

        __builder.CloseElement();
    }
}
