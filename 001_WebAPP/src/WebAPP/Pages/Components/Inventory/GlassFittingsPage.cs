/*
 * Serves /inventory/glass-fittings by placing the GlassFittings component inside an HxCard. Any
 * one of Administration, Sales, Accounting or Warehouse grants access, because the comma-separated
 * Roles value is an either-or list.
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
    [Route("/inventory/glass-fittings")]
    public class GlassFittingsPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // BodyTemplate supplies GlassFittings as the card's content.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<GlassFittings>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
