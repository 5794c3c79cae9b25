/*
 * Serves /price/frosted-glasses by placing the FrostedGlassPrices component inside an HxCard. Only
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
    [Route("/price/frosted-glasses")]
    public class FrostedGlassPricesPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // The card body holds FrostedGlassPrices and nothing else.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<FrostedGlassPrices>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
