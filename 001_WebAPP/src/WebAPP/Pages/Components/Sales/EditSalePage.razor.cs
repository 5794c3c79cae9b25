/*
 * Serves the sale edit route to four roles. It reads the sale id from the query string and hands
 * it to SalesControl, with no card wrapper around it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Sales.Control;

namespace WebApp.Pages.Components.Sales;

[Authorize(Roles = "Administration, Sales, Accounting, Warehouse")]
[Route("/sale/edit")]
public class EditSalePage : ComponentBase
{
    /// <summary>
    /// The value comes from the "id" query parameter, and stays null when the URL has none.
    /// </summary>
    [Parameter, SupplyParameterFromQuery(Name = "id")] public string? Id { get; set; } = default;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SalesControl>(0);
        builder.AddAttribute(1, "NoteId", Id);
        // This passes false here, so SalesControl is given the edit mode rather than its
        // sales-control mode.
        builder.AddAttribute(2, "IsSalesControl", false);
        builder.CloseComponent();
    }
}
