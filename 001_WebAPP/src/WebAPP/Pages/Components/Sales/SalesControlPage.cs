using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Sales.Control;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Sales
{
    /// <summary>
    /// Represents a page for handling sales control within the application.
    /// Users must be authorized with the roles Administration, Sales, Accounting, or Warehouse to access this page.
    /// </summary>
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/sale/control")]
    public class SalesControlPage : ComponentBase
    {
        /// <summary>
        /// Renders SalesControl at full size with no parameters, unlike SalesViewerPage, which
        /// reuses it in minimal mode for one note.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SalesControl>(0);
            builder.CloseComponent();
        }
    }
}
