/*
 * Serves /price/finishes by rendering the FinishesPrices component directly, with no card. Only
 * Administration users pass the authorization check.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Price;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Price
{
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/price/finishes")]
    public class FinishesPricesPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FinishesPrices>(0);
            builder.CloseComponent();
        }
    }
}
