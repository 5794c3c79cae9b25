/*
 * Serves /directory/customers by placing the Customers component inside an HxCard. The
 * comma-separated Roles value admits a user who holds any one of Administration, Sales or
 * Accounting, and AuthorizeRouteView enforces this before the page renders.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Directory;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Directories
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting))]
    [Route("/directory/customers")]
    public class CustomersPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // BodyTemplate is the card's body, so Customers is drawn inside the card.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<Customers>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
