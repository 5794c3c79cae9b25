/*
 * Serves /payroll by rendering the Payrolls component directly, without a card. Only
 * Administration or Accounting users pass the router's authorization check.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

using WebApp.Components.Payroll;

namespace WebApp.Pages.Components.Payroll
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Accounting))]
    [Route("/payroll")]
    public class PayrollsPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Payrolls>(0);
            builder.CloseComponent();
        }
    }
}
