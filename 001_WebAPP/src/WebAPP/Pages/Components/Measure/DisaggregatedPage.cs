/*
 * Serves /measure/disaggregated by placing the DisaggregatedMeasureValues component inside an
 * HxCard. Only the Administration role is admitted, and others see the Authorization view.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Measure;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Measure
{
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/measure/disaggregated")]
    public class DisaggregatedPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // The card body holds DisaggregatedMeasureValues.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<DisaggregatedMeasureValues>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
