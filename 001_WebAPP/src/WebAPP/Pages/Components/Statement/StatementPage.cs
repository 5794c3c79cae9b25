using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Statement
{
    /// <summary>
    /// A Blazor page component for managing and displaying statement information.
    /// This page is restricted to users with 'Administration' or 'Accounting' roles.
    /// It is routed at '/statement', and it utilizes the 'Statement' component within the Components namespace 
    /// to render the content of the statement page.
    /// </summary>
    [Authorize(Roles = nameof(UserRole.Administration) + ", " + nameof(UserRole.Accounting))]
    [Route("/statement")]
    public class StatementPage : ComponentBase
    {
        /// <summary>
        /// Renders the Statement component directly, without the HxCard wrapper that most pages
        /// use, so any card styling must come from the component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<WebApp.Components.Statement.Statement>(0);
            builder.CloseComponent();
        }
    }
}
