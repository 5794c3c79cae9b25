/*
 * Serves /inventory/glass-sheets by placing the GlassSheets component inside an HxCard. Access is
 * open to any one of Administration, Sales, Accounting or Warehouse, and the router's
 * AuthorizeRouteView applies the check.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Inventory;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Inventory
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/inventory/glass-sheets")]
    public class GlassSheetsPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // GlassSheets is rendered inside the card body.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<GlassSheets>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
