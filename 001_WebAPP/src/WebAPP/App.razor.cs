/*
 * Builds the root of the component tree in code. Authentication state is cascaded to everything
 * below it. The router picks the page for the current URL and renders it through
 * AuthorizeRouteView with MainLayout. A Notification component sits beside the router, so it is
 * rendered on every route. AuthorizeRouteView checks pages that carry [Authorize], and the
 * Authorization component stands in while that check runs or when it fails.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using WebApp.Shared;
using WebApp.Shared.Auth;
using WebApp.Shared.Notifications;
using WebApp.Support.Enums;

namespace WebApp
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascading the authentication state here is what lets pages such as Index receive
            // Task<AuthenticationState> as a cascading parameter.
            builder.OpenComponent<CascadingAuthenticationState>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildRouter);
            builder.CloseComponent();
        }

        private static void BuildRouter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(2);
            builder.AddAttribute(3, "AppAssembly", typeof(App).Assembly);
            // The router calls Found with the matched RouteData on each navigation, and uses
            // NotFound for URLs that no [Route] in this assembly matches.
            builder.AddAttribute(4, "Found", (RenderFragment<RouteData>)BuildFound);
            builder.AddAttribute(14, "NotFound", (RenderFragment)BuildNotFound);
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\n    ");
            builder.OpenComponent<Notification>(24);
            builder.CloseComponent();
        }

        private static RenderFragment BuildFound(RouteData routeData) => builder =>
        {
            builder.OpenComponent<AuthorizeRouteView>(5);
            builder.AddAttribute(6, "RouteData", routeData);
            builder.AddAttribute(7, "DefaultLayout", typeof(MainLayout));
            builder.AddAttribute(8, "Authorizing",
                (RenderFragment)(authorizingBuilder =>
                    BuildAuthorization(authorizingBuilder, 9, AuthorizationStatus.Authorizing)));
            // The AuthenticationState handed in is discarded, so the denial view is the same for
            // every user.
            builder.AddAttribute(11, "NotAuthorized",
                (RenderFragment<AuthenticationState>)(_ => notAuthorizedBuilder =>
                    BuildAuthorization(notAuthorizedBuilder, 12, AuthorizationStatus.NotAuthorized)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Uses two consecutive sequence numbers: a call with 9 writes the component at 9 and its
        /// attribute at 10, which is why callers pass 9 and 12 and the numbers stay apart.
        /// </summary>
        private static void BuildAuthorization(RenderTreeBuilder builder, int sequence, AuthorizationStatus status)
        {
            builder.OpenComponent<Authorization>(sequence);
            builder.AddAttribute(sequence + 1, "AuthorizationStatus", status);
            builder.CloseComponent();
        }

        private static void BuildNotFound(RenderTreeBuilder builder)
        {
            // Sets the document title to "Not found" while the alert below is shown inside
            // MainLayout.
            builder.OpenComponent<PageTitle>(15);
            builder.AddAttribute(16, "ChildContent",
                (RenderFragment)(titleBuilder => titleBuilder.AddContent(17, "Not found")));
            builder.CloseComponent();
            builder.AddMarkupContent(18, "\n            ");
            builder.OpenComponent<LayoutView>(19);
            builder.AddAttribute(20, "Layout", typeof(MainLayout));
            builder.AddAttribute(21, "ChildContent",
                (RenderFragment)(layoutBuilder =>
                    layoutBuilder.AddMarkupContent(22, "<p role=\"alert\">Sorry, there's nothing at this address.</p>")));
            builder.CloseComponent();
        }
    }
}
