using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Report;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Report
{
    /// <summary>
    /// Represents a page for handling customer reports. The page displays the customer
    /// report component inside a card. Access to this page is restricted
    /// to users with the 'Administration' role, and the page is accessible via the '/report/customers' route.
    /// </summary>
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/report/customers")]
    public class CustomerReportsPage : ComponentBase
    {
        /// <summary>
        /// The card's body holds the report. Sequence numbers 0 to 2 must stay unique across the
        /// outer builder and the body fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<CustomerReport>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
