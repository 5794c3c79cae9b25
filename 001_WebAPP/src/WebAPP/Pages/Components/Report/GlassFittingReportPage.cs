/*
 * Serves /report/glass-fittings by placing the GlassFittingReport component inside an HxCard.
 * Users need Administration or Warehouse, and AuthorizeRouteView checks this.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Report;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Report
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/report/glass-fittings")]
    public class GlassFittingReportPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // The card body holds GlassFittingReport.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<GlassFittingReport>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
