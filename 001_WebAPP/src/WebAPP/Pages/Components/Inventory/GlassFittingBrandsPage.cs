/*
 * Serves /inventory/glass-fitting-brands by placing the GlassFittingBrands component inside an
 * HxCard. A user needs Administration or Warehouse, and AuthorizeRouteView checks this before
 * rendering.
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
                       nameof(UserRole.Warehouse))]
    [Route("/inventory/glass-fitting-brands")]
    public class GlassFittingBrandsPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // The card body holds GlassFittingBrands and nothing else.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<GlassFittingBrands>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
