/*
 * Serves /sale/all by placing the Sales component inside an HxCard. Any one of Administration,
 * Sales, Accounting or Warehouse grants access.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Sales
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/sale/all")]
    public class SalesPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                // The name is spelled out in full because no using imports
                // WebApp.Components.Sales, and a bare Sales inside this namespace names the
                // enclosing namespace.
                bodyBuilder.OpenComponent<WebApp.Components.Sales.Sales>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
