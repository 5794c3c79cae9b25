/*
 * Serves /order/glass-fittings by rendering GlassFittingOrders directly, with no card around it,
 * for users in Administration or Warehouse. AuthorizeRouteView checks either role before the page
 * appears.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Order.GlassFitting;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Order
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/order/glass-fittings")]
    public class GlassFittingOrdersPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GlassFittingOrders>(0);
            builder.CloseComponent();
        }
    }
}
