/*
 * Renders the page for a user who is not yet authorized or not authorized at all. The browser
 * title is always set, then the page shows either a spinner with an authorizing message or a 401
 * panel with a sign-in button. The AuthorizationStatus parameter picks the branch, and all visible
 * text comes from the injected localizer. The sign-in button sends the user to the sign-in path
 * built from the current address.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Localization.Di;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.Auth;

public class Authorization : ComponentBase
{
    [Parameter]
    public AuthorizationStatus AuthorizationStatus { get; set; }
    
    [Inject] 
    private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private ILocalizer Loc { get; set; } = null!;

    /// <summary>
    /// Builds the component-level title key; any status other than Authorizing yields
    /// "Authorization_Unauthorized".
    /// </summary>
    private string GetTitle() => $"Authorization_{(AuthorizationStatus == AuthorizationStatus.Authorizing ? "Authorizing" : "Unauthorized")}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The page title is the shared AppTitle text formatted with the localized status title, so
        // both branches set the browser title the same way.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment) (titleBuilder =>
            titleBuilder.AddContent(2, (string) Loc.Shared["AppTitle", Loc.Component[GetTitle()]])));
        builder.CloseComponent();

        // Each sequence number below is fixed to its call site so Blazor's diff can match elements
        // across renders, and the two branches use separate ranges.
        if (AuthorizationStatus == AuthorizationStatus.Authorizing)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex m-3");
            builder.OpenComponent<HxSpinner>(5);
            builder.AddAttribute(6, "Type", SpinnerType.Grow);
            builder.AddAttribute(7, "Color", ThemeColor.Primary);
            builder.CloseComponent();
            builder.OpenElement(9, "h4");
            builder.AddAttribute(10, "class", "text-primary ms-2");
            builder.AddContent(11, (string) Loc.Auth["Authorizing_Text"]);
            builder.CloseElement();
            builder.CloseElement();
            // Returning here keeps the 401 panel and the sign-in button out of the authorizing
            // view.
            return;
        }

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-flex flex-column flex-lg-row mx-5 mt-5");
        builder.AddMarkupContent(14, "<div class=\"d-flex my-auto mt-5 mx-5 px-lg-auto\"><h1 class=\"text-primary mx-auto mb-4\" style=\"font-size: 15em;\">401</h1></div>");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "d-flex my-auto mx-5 flex-column");
        builder.OpenElement(17, "h1");
        builder.AddAttribute(18, "class", "text-primary");
        builder.AddContent(19, (string) Loc.Auth["NotAuthorized_Title"]);
        builder.CloseElement();
        builder.OpenElement(21, "h6");
        builder.AddAttribute(22, "class", "text-primary mt-4");
        builder.AddContent(23, (string) Loc.Auth["NotAuthorized_Text"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "d-flex justify-content-center mt-5 mt-lg-0 me-lg-5 justify-content-lg-end");
        builder.OpenComponent<HxButton>(27);
        builder.AddAttribute(28, "Text", (string) Loc.Auth["ButtonSignIn_Text"]);
        builder.AddAttribute(29, "Color", (ThemeColor?) ThemeColor.Primary);
        builder.AddAttribute(30, "Size", (ButtonSize?) ButtonSize.Large);
        builder.AddAttribute(31, "CssClass", "me-lg-5");
        // Navigation happens only when the button is clicked, and the current URI is passed to
        // ToUrl when the sign-in address is built.
        builder.AddAttribute(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this,
            () => NavigationManager.NavigateTo(NavigationPath.AuthSignIn.ToUrl(NavigationManager.Uri))));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
