/*
 * Serves /sale/viewer by rendering SalesControl in its Minimal display mode for a single note. The
 * note is chosen by the id query value, and it is open to the same four roles as the other sales
 * pages.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Sales.Control;
using WebApp.Support.Enums;

namespace WebApp.Pages.Components.Sales
{
    [Authorize(Roles = nameof(UserRole.Administration) + ", " +
                       nameof(UserRole.Sales) + ", " +
                       nameof(UserRole.Accounting) + ", " +
                       nameof(UserRole.Warehouse))]
    [Route("/sale/viewer")]
    public class SalesViewerPage : ComponentBase
    {
        /// <summary>
        /// Filled from the id query-string value on each navigation. When the URL has no id, the
        /// value is null, and it is passed on to SalesControl as NoteId unchanged.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "id")]
        public string Id { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SalesControl>(0);
            builder.AddAttribute(1, "DisplayMode", ComponentDisplayMode.Minimal);
            builder.AddAttribute(2, "NoteId", Id);
            builder.CloseComponent();
        }
    }
}
