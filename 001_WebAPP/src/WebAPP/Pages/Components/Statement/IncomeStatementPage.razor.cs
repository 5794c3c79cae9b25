/*
 * Serves the income-statement route to users in the Administration or Accounting roles by
 * rendering the IncomeStatement component and nothing else.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace WebApp.Pages.Components.Statement
{
    [Route("/statement/income-statement")]
    [Authorize(Roles = "Administration, Accounting")]
    public class IncomeStatementPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The constant sequence number 0 lets the renderer match this component across
            // re-renders.
            builder.OpenComponent<global::WebApp.Components.Statement.IncomeStatement>(0);
            builder.CloseComponent();
        }
    }
}
