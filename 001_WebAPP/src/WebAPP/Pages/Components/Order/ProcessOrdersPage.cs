/*
 * Serves /order/process by placing the ProcessOrders component inside an HxCard. Any one of
 * Administration, Accounting or Operation grants access, and AuthorizeRouteView enforces this
 * before rendering.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Order.Process;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Order
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Accounting) + ", " +
                       nameof(UserRole.Operation))]
    [Route("/order/process")]
    public class ProcessOrdersPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // The card body holds ProcessOrders, which is named here by its full namespace.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<WebApp.Components.Order.Process.ProcessOrders>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
