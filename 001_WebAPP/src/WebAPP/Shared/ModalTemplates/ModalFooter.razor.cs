/*
 * Renders a modal footer with an optional help button on the left and a save submit button on the
 * right, built directly through the render tree builder. The submit button submits a fixed form id
 * and is enabled only while ShouldCall is true. The look of both buttons comes from
 * Constants.ButtonSettingsMap, keyed by ButtonType.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Localization.Di;
using WebApp.Support;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;

namespace WebApp.Shared.ModalTemplates;

public class ModalFooter : ComponentBase
{
    [Inject]
    public ILocalizer Localizer { get; set; } = null!;

    [Parameter]
    [EditorRequired]
    public ComponentSettings Settings { get; set; } = null!;

    [Parameter]
    [EditorRequired]
    public bool ShouldCall { get; set; }

    [Parameter]
    public bool HasHelp { get; set; } = false;

    [Parameter]
    public EventCallback HelpButtonClicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The integer arguments are sequence numbers the renderer uses to match nodes between
        // renders. They stay fixed inside the HasHelp branch, so toggling it adds or removes only
        // that button.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex w-100 justify-content-between gap-2");
        // The left div is always emitted, even when empty, so justify-content-between keeps the
        // submit button on the right.
        __builder.OpenElement(2, "div");

        if (HasHelp)
        {
            __builder.OpenComponent<HxButton>(3);
            __builder.AddAttribute(4, "Settings", Constants.ButtonSettingsMap[ButtonType.Help]);
            __builder.AddAttribute(5, "Tooltip", (string)Localizer.Shared["ButtonHelp_Tooltip"]);
            __builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HelpButtonClicked));
            __builder.CloseComponent();
        }

        __builder.CloseElement();

        __builder.AddMarkupContent(7, "\n    ");
        __builder.OpenElement(8, "div");
        __builder.OpenComponent<HxSubmit>(9);
        __builder.AddAttribute(10, "Settings", Constants.ButtonSettingsMap[ButtonType.Submit]);
        __builder.AddAttribute(11, "Text", (string)Localizer.Shared["ButtonSave_Text"]);
        __builder.AddAttribute(12, "FormId", "EnTEtermiKAdINdWInCE");
        __builder.AddAttribute(13, "Enabled", (bool?)ShouldCall);
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.CloseElement();
    }
}
