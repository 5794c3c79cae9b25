/*
 * Serves /price/Discount by placing the Discounts component inside an HxCard, for Administration
 * users only. Blazor matches route templates without regard to case, so /price/discount reaches
 * this page too.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Price;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Price
{
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/price/Discount")]
    public class DiscountPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<Discounts>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
