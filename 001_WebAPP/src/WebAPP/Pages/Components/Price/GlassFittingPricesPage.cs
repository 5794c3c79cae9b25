/*
 * Serves /price/glass-fittings by placing the GlassFittingPrices component inside an HxCard. Only
 * the Administration role is admitted.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Price;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Price
{
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/price/glass-fittings")]
    public class GlassFittingPricesPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // BodyTemplate supplies GlassFittingPrices as the card's content.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<GlassFittingPrices>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
