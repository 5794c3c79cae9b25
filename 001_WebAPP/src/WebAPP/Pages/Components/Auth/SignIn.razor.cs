/*
 * Serves the /auth/sign-in route by rendering the SignIn component with the redirectUri query
 * value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace WebApp.Pages.Components.Auth;

[Route("/auth/sign-in")]
public class SignInPage:ComponentBase
{
    [Parameter]
    [SupplyParameterFromQuery(Name = "redirectUri")]
    public string Redirect
    {
        get;
        set;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WebApp.Components.Auth.SignIn>(0);
        // Passes the query value on unchanged, so a missing redirectUri reaches SignIn as null.
        builder.AddAttribute(1, nameof(WebApp.Components.Auth.SignIn.Redirect), Redirect);
        builder.CloseComponent();
    }
}
