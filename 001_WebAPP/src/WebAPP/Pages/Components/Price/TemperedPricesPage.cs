/*
 * Serves /price/tempered by placing the TemperedPrices component inside an HxCard. Unlike the
 * other price pages, it also admits Sales and Accounting alongside Administration, and any one of
 * the three roles is enough.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Price;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Price
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting))]
    [Route("/price/tempered")]
    public class TemperedPricesPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // TemperedPrices is rendered as the card body.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<TemperedPrices>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
