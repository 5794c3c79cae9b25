/*
 * Serves the all-sales route to the Administration, Sales and Accounting roles, which is narrower
 * than the other pages here because Warehouse is not listed. It renders the AllSales component
 * inside a card body.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Sales;

namespace WebApp.Pages.Components.Sales;

[Authorize(Roles = "Administration, Sales, Accounting")]
[Route("/sale/all")]
public class AllSalesPage : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HxCard>(0);
		builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
		{
			bodyBuilder.OpenComponent<AllSales>(2);
			bodyBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
